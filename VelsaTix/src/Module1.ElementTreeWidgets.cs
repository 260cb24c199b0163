using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using Autodesk.Revit.DB;
using SofDb = BrareRio.DBUtils;

internal partial class Module1
{
    #region FilterWidgetManager

    /// <summary>
    /// Forwards a meta call to the base object and invokes the manager's own meta methods.
    /// </summary>
    internal static unsafe Int32 InvokeMetaCallOnFilterWidgetManager(VelsaTix.UI.detail.FilterWidgetManager* c, QMetaObject.Call f, Int32 r, void** s)
    {
        // Qt meta-call convention: the base class handles the indices it owns first and returns
        // what is left. A negative result means the call was fully handled, so it is passed up
        // unchanged.
        r = Module1.ObjectMetacall((QObject*)c, f, r, s);
        if (r < 0)
        {
            return r;
        }

        // Other call kinds return the base result unchanged, because this class adds no properties
        // to offset.
        if (f == QMetaObject.Call.InvokeMetaMethod)
        {
            // This class owns two meta methods, numbered 0 and 1 after the base indices are
            // removed. Only those two are dispatched here.
            if (r < 2)
            {
                Module1.FilterWidgetManager_qt_static_metacall((QObject*)c, QMetaObject.Call.InvokeMetaMethod, r, s);
            }

            // The result is reduced by this class's method count for every InvokeMetaMethod call,
            // dispatched or not, so a derived class sees indices relative to its own methods. For
            // example, 3 left after the base returns 1.
            r = r - 2;
        }

        return r;
    }

    /// <summary>
    /// Clears the manager's flag byte.
    /// </summary>
    internal static unsafe void ClearFilterManagerFlag(VelsaTix.UI.detail.FilterWidgetManager* c)
    {
        *(SByte*)((nint)c + 28) = 0;
    }

    #endregion

    #region ElementTreeFilterWidget

    /// <summary>
    /// Forwards a meta call to the base widget and invokes the widget's own meta methods.
    /// </summary>
    internal static unsafe Int32 InvokeMetaCallOnElementTreeFilterWidget(VelsaTix.UI.ElementTreeFilterWidget* c, QMetaObject.Call f, Int32 r, void** s)
    {
        r = Module1.WidgetMetacall((QWidget*)c, f, r, s);
        if (r < 0)
        {
            return r;
        }

        if (f == QMetaObject.Call.InvokeMetaMethod)
        {
            // This widget owns three meta methods (0 to 2), one more than the manager and the
            // dialogs.
            if (r < 3)
            {
                Module1.ElementTreeFilterWidget_qt_static_metacall((QObject*)c, QMetaObject.Call.InvokeMetaMethod, r, s);
            }

            // Subtracting 3 keeps derived indices aligned. For example, 4 left after the base
            // becomes 1.
            r = r - 3;
        }

        return r;
    }

    #endregion

    #region ElementTreeWidget

    /// <summary>
    /// Sets the list of root nodes shown by the tree widget.
    /// </summary>
    internal static unsafe void SetModel(VelsaTix.UI.ElementTreeWidget* c, IList<SofDb.ElementTreeNode> model)
    {
        // The node list handle sits at offset 36 of the widget. The list is stored before
        // UpdateElementTree is called.
        Module1.SetNodeList((NodeListHandle*)((nint)c + 36), model);
        Module1.UpdateElementTree(c);
    }

    /// <summary>
    /// Sets a single root node shown by the tree widget.
    /// </summary>
    internal static unsafe void SetModel(VelsaTix.UI.ElementTreeWidget* c, SofDb.ElementTreeNode model)
    {
        // A single root is wrapped in a one-element list, so both overloads store the same kind of
        // value.
        List<SofDb.ElementTreeNode> m = new List<SofDb.ElementTreeNode>();
        m.Add(model);

        Module1.SetNodeList((NodeListHandle*)((nint)c + 36), m);
        Module1.UpdateElementTree(c);
    }

    /// <summary>
    /// Returns the node filter manager of the tree widget.
    /// </summary>
    internal static unsafe SofDb.ElementTreeNodeFilterManager GetFilterManager(VelsaTix.UI.ElementTreeWidget* c)
    {
        // The filter manager handle sits at offset 32 of the widget.
        return Module1.ReadFilterManager((FilterManagerHandle*)((nint)c + 32));
    }

    #endregion

    #region ElementTreeWidgetItem

    /// <summary>
    /// Returns the element tree node of the item.
    /// </summary>
    internal static unsafe SofDb.ElementTreeNode GetItemNode(VelsaTix.UI.ElementTreeWidgetItem* c)
    {
        // The node handle sits at offset 32 of the item.
        return Module1.ReadItemNode((ItemNodeHandle*)((nint)c + 32));
    }

    /// <summary>
    /// Adds an item for each visible child node.
    /// </summary>
    internal static unsafe void AddVisibleChildItems(VelsaTix.UI.ElementTreeWidgetItem* c)
    {
        // When the node hides its children, no child items are created at all, not even for
        // visible children.
        if (Module1.ReadItemNodeCopy((ItemNodeHandle*)((nint)c + 32)).getVisualizationSettings().HideChildren)
        {
            return;
        }

        foreach (SofDb.ElementTreeNode child_element in Module1.ReadItemNodeCopy((ItemNodeHandle*)((nint)c + 32)).getChildren())
        {
            // A single hidden child is skipped, but its siblings are still added.
            if (child_element.getVisualizationSettings().Hide)
            {
                continue;
            }

            // 36 bytes are reserved for one item.
            VelsaTix.UI.ElementTreeWidgetItem* _element_widget_item = (VelsaTix.UI.ElementTreeWidgetItem*)Module1.@new(36u);
            VelsaTix.UI.ElementTreeWidgetItem* returnValue;
            try
            {
                if (_element_widget_item != null)
                {
                    returnValue = Module1.ConstructElementTreeWidgetItem(_element_widget_item, child_element);
                }
                else
                {
                    returnValue = null;
                }
            }
            catch
            {
                Module1.delete((void*)_element_widget_item);
                throw;
            }

            // The new item is attached under this item in the order of getChildren.
            Module1.AddChildItem((QTreeWidgetItem*)c, (QTreeWidgetItem*)returnValue);
        }
    }

    /// <summary>
    /// Stores the data and passes the check state of the first column on to the children.
    /// </summary>
    internal static unsafe void OnItemDataChanged(VelsaTix.UI.ElementTreeWidgetItem* c, Int32 column, Int32 role, QVariant* value)
    {
        // The value is stored first, so the item's own state is already updated before any child
        // is touched.
        Module1.SetTreeItemData((QTreeWidgetItem*)c, column, role, value);

        // inheritance checkboxes
        if (role == (Int32)Qt.ItemDataRole.CheckStateRole && column == 0)
        {
            // The new check state is read back from the stored value, so it matches exactly what
            // was written.
            switch (Module1.VariantToInt(value, null))
            {
            // Partially checked leaves the children as they are.
            case (Int32)Qt.CheckState.Unchecked:
                for (Int32 i = 0; i < Module1.TreeItemChildCount((QTreeWidgetItem*)c); ++i)
                {
                    Module1.SetTreeItemCheckState(Module1.TreeItemChild((QTreeWidgetItem*)c, i), 0, Qt.CheckState.Unchecked);
                }
                break;
            case (Int32)Qt.CheckState.Checked:
                for (Int32 i = 0; i < Module1.TreeItemChildCount((QTreeWidgetItem*)c); ++i)
                {
                    Module1.SetTreeItemCheckState(Module1.TreeItemChild((QTreeWidgetItem*)c, i), 0, Qt.CheckState.Checked);
                }
                break;
            default:
                break;
            }
        }
    }

    /// <summary>
    /// Computes the check state from the check states of the children.
    /// </summary>
    internal static unsafe Qt.CheckState ComputeItemCheckState(VelsaTix.UI.ElementTreeWidgetItem* c)
    {
        Boolean all_checked = true;
        Boolean none_checked = true;
        Int32 checked_count = 0;
        // A partially checked child clears both all_checked and none_checked.
        for (Int32 i = 0; i < Module1.TreeItemChildCount((QTreeWidgetItem*)c); ++i)
        {
            Qt.CheckState state = Module1.TreeItemCheckState(Module1.TreeItemChild((QTreeWidgetItem*)c, i), 0);
            if (state != Qt.CheckState.Checked)
            {
                all_checked = false;
            }
            if (state != Qt.CheckState.Unchecked)
            {
                checked_count++;
                none_checked = false;
            }

            // As soon as the children are seen to be mixed, the result is fixed, and the rest are
            // not read.
            if (!all_checked && !none_checked)
            {
                return Qt.CheckState.PartiallyChecked;
            }
        }

        // An item with no children also ends here and reports Unchecked.
        if (checked_count == 0)
        {
            return Qt.CheckState.Unchecked;
        }

        // This is reached only if every child is checked.
        if (all_checked)
        {
            return Qt.CheckState.Checked;
        }

        return Qt.CheckState.PartiallyChecked;
    }

    /// <summary>
    /// Checks or unchecks all children.
    /// </summary>
    internal static unsafe void SetAllChildrenChecked(VelsaTix.UI.ElementTreeWidgetItem* c, Boolean @checked)
    {
        // The state applies to column 0 only, the same column that OnItemDataChanged passes on.
        for (Int32 i = 0; i < Module1.TreeItemChildCount((QTreeWidgetItem*)c); ++i)
        {
            var child = Qt.CheckState.Unchecked;
            if (@checked)
            {
                child = Qt.CheckState.Checked;
            }

            Module1.SetTreeItemCheckState(Module1.TreeItemChild((QTreeWidgetItem*)c, i), 0, child);
        }
    }

    #endregion

    #region Managed handles

    #region ItemNodeHandle

    /// <summary>
    /// Frees the handle of the item's node.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeItemNodeHandle(ItemNodeHandle* c)
    {
        // The slot holds a 32-bit GCHandle value. Freeing must happen exactly once per handle. The
        // slot is zeroed afterwards to mark it as released.
        IntPtr tmp_ptr = new IntPtr(*(Int32*)(c));
        var tmp_handle = (GCHandle)tmp_ptr;
        tmp_handle.Free();
        *(Int32*)(c) = 0;
    }

    /// <summary>
    /// Returns the node held by the handle.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe SofDb.ElementTreeNode ReadItemNode(ItemNodeHandle* c)
    {
        IntPtr tmp_ptr = new IntPtr(*(Int32*)(c));
        var tmp_handle = (GCHandle)tmp_ptr;
        return (SofDb.ElementTreeNode)tmp_handle.Target;
    }

    /// <summary>
    /// Returns the node held by the handle.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe SofDb.ElementTreeNode ReadItemNodeCopy(ItemNodeHandle* c)
    {
        IntPtr tmp_ptr = new IntPtr(*(Int32*)(c));
        var tmp_handle = (GCHandle)tmp_ptr;
        return (SofDb.ElementTreeNode)tmp_handle.Target;
    }

    #endregion

    #region FilterManagerHandle

    /// <summary>
    /// Frees the handle of the filter manager.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeFilterManagerHandle(FilterManagerHandle* c)
    {
        IntPtr tmp_ptr = new IntPtr(*(Int32*)(c));
        var tmp_handle = (GCHandle)tmp_ptr;
        tmp_handle.Free();
        *(Int32*)(c) = 0;
    }

    /// <summary>
    /// Returns the filter manager held by the handle.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe SofDb.ElementTreeNodeFilterManager ReadFilterManager(FilterManagerHandle* c)
    {
        IntPtr tmp_ptr = new IntPtr(*(Int32*)(c));
        var tmp_handle = (GCHandle)tmp_ptr;
        return (SofDb.ElementTreeNodeFilterManager)tmp_handle.Target;
    }

    /// <summary>
    /// Returns the filter manager held by the handle.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe SofDb.ElementTreeNodeFilterManager ReadFilterManagerCopy(FilterManagerHandle* c)
    {
        IntPtr tmp_ptr = new IntPtr(*(Int32*)(c));
        var tmp_handle = (GCHandle)tmp_ptr;
        return (SofDb.ElementTreeNodeFilterManager)tmp_handle.Target;
    }

    #endregion

    #region NodeListHandle

    /// <summary>
    /// Allocates an empty handle for a node list.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe NodeListHandle* AllocNodeListHandle(NodeListHandle* c)
    {
        // A handle with a null target is allocated up front, so SetNodeList can later assign a
        // target without allocating.
        IntPtr tmp_ptr = (IntPtr)GCHandle.Alloc(null);
        *(Int32*)(c) = (Int32)tmp_ptr;

        return c;
    }

    /// <summary>
    /// Frees the handle of the node list.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeNodeListHandle(NodeListHandle* c)
    {
        IntPtr tmp_ptr = new IntPtr(*(Int32*)(c));
        var tmp_handle = (GCHandle)tmp_ptr;
        tmp_handle.Free();
        *(Int32*)(c) = 0;
    }

    /// <summary>
    /// Stores a node list in the handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe NodeListHandle* SetNodeList(NodeListHandle* c, IList<SofDb.ElementTreeNode> t)
    {
        IntPtr tmp_ptr = new IntPtr(*(Int32*)(c));
        var tmp_handle = (GCHandle)tmp_ptr;
        // Only the target is replaced. The handle itself stays the same, so its value stored in
        // native memory remains valid.
        tmp_handle.Target = t;
        return c;
    }

    /// <summary>
    /// Stores the node list of another handle in the handle.
    /// </summary>
    internal static unsafe NodeListHandle* SetNodeList(NodeListHandle* c, NodeListHandle* r)
    {
        // The list is read from the other handle first, and both handles then refer to the same
        // list object.
        IList<SofDb.ElementTreeNode> t = Module1.GetNodeList(r);
        IntPtr tmp_ptr = new IntPtr(*(Int32*)(c));
        var tmp_handle = (GCHandle)tmp_ptr;
        tmp_handle.Target = t;

        return c;
    }

    /// <summary>
    /// Returns the node list held by the handle.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IList<SofDb.ElementTreeNode> GetNodeList(NodeListHandle* c)
    {
        IntPtr tmp_ptr = new IntPtr(*(Int32*)(c));
        var tmp_handle = (GCHandle)tmp_ptr;
        return (IList<SofDb.ElementTreeNode>)tmp_handle.Target;
    }

    #endregion

    #region FilterHandle

    /// <summary>
    /// Allocates an empty handle for a node filter.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe FilterHandle* AllocFilterHandle(FilterHandle* c)
    {
        // The target is empty until SetFilter stores a filter.
        IntPtr tmp_ptr = (IntPtr)GCHandle.Alloc(null);
        *(Int32*)(c) = (Int32)tmp_ptr;
        return c;
    }

    /// <summary>
    /// Frees the handle of the node filter.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeFilterHandle(FilterHandle* c)
    {
        IntPtr tmp_ptr = new IntPtr(*(Int32*)(c));
        var tmp_handle = (GCHandle)tmp_ptr;
        tmp_handle.Free();
        *(Int32*)(c) = 0;
    }

    /// <summary>
    /// Stores a node filter in the handle.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe FilterHandle* SetFilter(FilterHandle* c, SofDb.IElementTreeNodeFilter t)
    {
        IntPtr tmp_ptr = new IntPtr(*(Int32*)(c));
        var tmp_handle = (GCHandle)tmp_ptr;
        tmp_handle.Target = t;
        return c;
    }

    /// <summary>
    /// Returns the node filter held by the handle.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe SofDb.IElementTreeNodeFilter GetFilter(FilterHandle* c)
    {
        IntPtr tmp_ptr = new IntPtr(*(Int32*)(c));
        var tmp_handle = (GCHandle)tmp_ptr;
        return (SofDb.IElementTreeNodeFilter)tmp_handle.Target;
    }

    #endregion

    #region FilterDefinitionMapHandle

    /// <summary>
    /// Frees the handle of the filter definition map.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeFilterDefinitionMapHandle(FilterDefinitionMapHandle* c)
    {
        IntPtr tmp_ptr = new IntPtr(*(Int32*)(c));
        var tmp_handle = (GCHandle)tmp_ptr;
        tmp_handle.Free();
        *(Int32*)(c) = 0;
    }

    /// <summary>
    /// Returns the filter definitions held by the handle.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Dictionary<string, VelsaTix.UI.IElementFilterDefinition> GetFilterDefinitionMap(FilterDefinitionMapHandle* c)
    {
        IntPtr tmp_ptr = new IntPtr(*(Int32*)(c));
        var tmp_handle = (GCHandle)tmp_ptr;
        return (Dictionary<string, VelsaTix.UI.IElementFilterDefinition>)tmp_handle.Target;
    }

    #endregion

    #endregion

    #region Native containers

    /// <summary>
    /// Appends a pointer to the vector, growing it when full.
    /// </summary>
    internal static unsafe void AppendPointer(std.PointerVector* c, VelsaTix.UI.detail.FilterWidgetManager** _Val)
    {
        // The value is copied out of the vector's own storage, because growing may move that
        // storage. The position is saved as an index before growth and turned back into an address
        // afterwards.
        var tmp_last_pos = (VelsaTix.UI.detail.FilterWidgetManager**)*(Int32*)((nint)c + 4);
        // This branch runs when _Val points inside [begin, end), that is, at an element of this
        // same vector.
        if (_Val < tmp_last_pos && (VelsaTix.UI.detail.FilterWidgetManager**)*(Int32*)(c) <= _Val)
        {
            // Element index of _Val. For example, _Val at begin+8 bytes gives index 2, with 4-byte
            // pointers.
            Int32 tmp_pos_diff = (Int32)(((nint)_Val - *(Int32*)(c)) >> 2);
            // Storage is full when the end equals the capacity end.
            if ((Int32)tmp_last_pos == *(Int32*)((nint)c + 8))
            {
                Module1.ReservePointerVector(c, 1u);
            }

            // The address is rebuilt from the index against the possibly new begin, so a
            // reallocation cannot leave it pointing into freed storage.
            var tmp_source = (VelsaTix.UI.detail.FilterWidgetManager**)(tmp_pos_diff * 4 + *(Int32*)(c));
            var tmp_dest = (VelsaTix.UI.detail.FilterWidgetManager**)*(Int32*)((nint)c + 4);
            try
            {
                if (tmp_dest != null)
                {
                    *(Int32*)tmp_dest = *(Int32*)tmp_source;
                }
            }
            catch
            {
                Module1.delete((void*)tmp_dest, (void*)tmp_dest);
                throw;
            }
            *(Int32*)((nint)c + 4) += 4;
        }
        else
        {
            // If _Val points outside the vector, it stays valid across growth and is read
            // directly.
            if ((Int32)tmp_last_pos == *(Int32*)((nint)c + 8))
            {
                Module1.ReservePointerVector(c, 1u);
            }

            var tmp_dest = (VelsaTix.UI.detail.FilterWidgetManager**)*(Int32*)((nint)c + 4);
            try
            {
                if (tmp_dest != null)
                {
                    *(Int32*)tmp_dest = *(Int32*)_Val;
                }
            }
            catch
            {
                Module1.delete((void*)tmp_dest, (void*)tmp_dest);
                throw;
            }
            *(Int32*)((nint)c + 4) += 4;
        }
    }

    /// <summary>
    /// Releases the storage of the vector and resets it.
    /// </summary>
    internal static unsafe void ReleasePointerVector(std.PointerVector* c)
    {
        // An empty vector has a null begin. Nothing is released then, but all three pointers are
        // still reset to zero.
        if (*(Int32*)(c) != 0)
        {
            Module1.OrphanAllIterators((std._Container_base0*)c);
            // The storage pointed to by begin is released after OrphanAllIterators is called.
            Module1.delete((void*)*(Int32*)(c));
        }

        *(Int32*)(c) = 0;
        *(Int32*)((nint)c + 4) = 0;
        *(Int32*)((nint)c + 8) = 0;
    }

    /// <summary>
    /// Releases the storage of the vector data.
    /// </summary>
    internal static unsafe void ReleasePointerVectorData(std.PointerVectorData* c)
    {
        Module1.delete((void*)*(Int32*)((nint)c + 4));
    }

    /// <summary>
    /// Frees a pointer block.
    /// </summary>
    internal static unsafe void DeallocatePointer(std.NativeHandleBase* c, VelsaTix.UI.detail.FilterWidgetManager** _Ptr, UInt32 count)
    {
        Module1.delete((void*)_Ptr);
    }

    /// <summary>
    /// Returns the address of the node's nil flag.
    /// </summary>
    internal static unsafe SByte* GetNodeIsNilFlag(std.go._Node* _Pnode)
    {
        // Offset 17 is the byte that DestroyTree tests to stop its walk.
        return (SByte*)((nint)_Pnode + 17);
    }

    /// <summary>
    /// Returns the node as the address of its first link.
    /// </summary>
    internal static unsafe std.go._Node** AsNodeLinkHead(std.go._Node* _Pnode)
    {
        return (std.go._Node**)_Pnode;
    }

    /// <summary>
    /// Returns the address of the node's link at offset 4.
    /// </summary>
    internal static unsafe std.go._Node** GetNodeLeftLink(std.go._Node* _Pnode)
    {
        return (std.go._Node**)((nint)_Pnode + 4);
    }

    /// <summary>
    /// Returns the address of the node's link at offset 8.
    /// </summary>
    internal static unsafe std.go._Node** GetNodeRightLink(std.go._Node* _Pnode)
    {
        return (std.go._Node**)((nint)_Pnode + 8);
    }

    /// <summary>
    /// Frees a tree node.
    /// </summary>
    internal static unsafe void DeallocateNode(std.TreeNodeAllocator* c, std.go._Node* _Ptr, UInt32 count)
    {
        Module1.delete((void*)_Ptr);
    }

    /// <summary>
    /// Returns the address of the node's value.
    /// </summary>
    internal static unsafe SByte* GetNodeValueAddress(std.go._Node* _Pnode)
    {
        // The value begins at offset 16, directly before the nil flag at offset 17.
        return (SByte*)((nint)_Pnode + 16u);
    }

    /// <summary>
    /// Frees the subtree below the given node.
    /// </summary>
    internal static unsafe void DestroyTree(std.TreeBase* c, std.go._Node* _Rootnode)
    {
        std.go._Node* tmp_zero_node;
        tmp_zero_node = _Rootnode;
        // The byte at offset 17 is the nil flag of the sentinel node, and the walk stops on
        // reaching it.
        while (*(SByte*)((nint)_Rootnode + 17) == 0)
        {
            // The subtree at offset 8 is freed by recursion, and the loop then continues with the
            // link at offset 0. This way, recursion only goes down one side of the tree.
            DestroyTree(c, (std.go._Node*)*(Int32*)((nint)tmp_zero_node + 8));
            // The next node is read before the current one is deleted, because its memory holds
            // the link.
            tmp_zero_node = (std.go._Node*)*(Int32*)(tmp_zero_node);
            Module1.delete((void*)_Rootnode);
            _Rootnode = tmp_zero_node;
        }
    }

    /// <summary>
    /// Returns the address of the head node's link.
    /// </summary>
    internal static unsafe std.go._Node** GetTreeHeadLink(std.TreeBase* c)
    {
        // The head node pointer sits at offset 4 of the tree, and its link at offset 4 of the head
        // node.
        return (std.go._Node**)(*(Int32*)((nint)c + 4) + 4);
    }

    /// <summary>
    /// Copies a range of pointers and returns the end of the destination.
    /// </summary>
    internal static unsafe VelsaTix.UI.detail.FilterWidgetManager** CopyPointerRange(std.PointerVector* c, VelsaTix.UI.detail.FilterWidgetManager** _First, VelsaTix.UI.detail.FilterWidgetManager** _Last, VelsaTix.UI.detail.FilterWidgetManager** _Ptr)
    {
        UInt32 tmp_size;
        // Byte count of the range. For example, 3 pointers give (12 >> 2) * 4 = 12 bytes.
        tmp_size = (UInt32)(Int32)((((nint)_Last - (nint)_First) >> 2) * 4);

        // memmove is used, so overlapping source and destination ranges are allowed. It returns
        // the destination, and the byte count is added to give one past the last copied pointer.
        return (VelsaTix.UI.detail.FilterWidgetManager**)((nint)Module1.memmove((void*)_Ptr, (void*)_First, tmp_size) + (Int32)tmp_size);
    }

    /// <summary>
    /// Swaps two bytes.
    /// </summary>
    internal static unsafe void SwapBytes(SByte* _Left, SByte* _Right)
    {
        SByte tmp_tmp_object;

        tmp_tmp_object = *(SByte*)(_Left);
        *(SByte*)(_Left) = *(SByte*)(_Right);
        *(SByte*)(_Right) = tmp_tmp_object;
    }

    /// <summary>
    /// Stores a tree item pointer in the destination slot.
    /// </summary>
    internal static unsafe void ConstructTreeItemSlot(std.NativeHandleView* _Alval, QTreeWidgetItem** _Pdest, QTreeWidgetItem** _Src)
    {
        // If _Pdest is null, nothing is written.
        try
        {
            if (_Pdest != null)
            {
                *(Int32*)(_Pdest) = *(Int32*)(_Src);
            }
        }
        catch
        {
            Module1.delete((void*)_Pdest, (void*)_Pdest);
            throw;
        }
    }

    /// <summary>
    /// Placement delete; frees nothing.
    /// </summary>
    internal static unsafe void delete(void* pointer, void* place)
    {
    }

    /// <summary>
    /// Releases the storage of the value vector and resets it.
    /// </summary>
    internal static unsafe void ReleaseValueVector(std.ValueVector* c)
    {
        if (*(Int32*)(c) != 0)
        {
            Module1.OrphanAllIterators((std._Container_base0*)c);
            Module1.delete((void*)*(Int32*)(c));
        }

        *(Int32*)(c) = 0;
        *(Int32*)((nint)c + 4) = 0;
        *(Int32*)((nint)c + 8) = 0;
    }

    #endregion

    #region MaterialMapHandle

    /// <summary>
    /// Frees the handle of the material map.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeMaterialMapHandle(MaterialMapHandle* c)
    {
        IntPtr tmp_ptr = new IntPtr(*(Int32*)(c));
        var tmp_handle = (GCHandle)tmp_ptr;
        tmp_handle.Free();
        *(Int32*)(c) = 0;
    }

    /// <summary>
    /// Releases a profile; nothing to do.
    /// </summary>
    internal static unsafe void ReleaseProfile(SelbeTor* c)
    {
    }

    #endregion

    #region SectionTypeDialog

    /// <summary>
    /// Forwards a meta call to the base dialog and invokes the dialog's own meta methods.
    /// </summary>
    internal static unsafe Int32 InvokeMetaCallOnSectionTypeDialog(VelsaTix.Toolbox.FamilyGenerator.SectionTypeDialog* c, QMetaObject.Call f, Int32 r, void** s)
    {
        r = Module1.RevitNativeDialogMetacall((BrareRio.UI.Qt.RevitNativeDialog*)c, f, r, s);
        if (r < 0)
        {
            return r;
        }

        if (f == QMetaObject.Call.InvokeMetaMethod)
        {
            // The section type dialog owns two meta methods. Any change to their number must also
            // change the subtraction below.
            if (r < 2)
            {
                Module1.SectionTypeDialog_qt_static_metacall((QObject*)c, QMetaObject.Call.InvokeMetaMethod, r, s);
            }

            r = r - 2;
        }

        return r;
    }

    /// <summary>
    /// Returns the selected section type.
    /// </summary>
    internal static unsafe VelsaTix.Toolbox.FamilyGenerator.SectionTypeDialog.SectionType GetSectionType(VelsaTix.Toolbox.FamilyGenerator.SectionTypeDialog* c)
    {
        // The section type is stored as a 32-bit value at offset 68 and cast to the enum without a
        // range check.
        return (VelsaTix.Toolbox.FamilyGenerator.SectionTypeDialog.SectionType)(*(Int32*)((nint)c + 68));
    }

    /// <summary>
    /// Returns the selected materials by category scope.
    /// </summary>
    internal static unsafe Dictionary<VelsaTix.Toolbox.FamilyGenerator.CategoryScope, Autodesk.Revit.DB.Material> GetMaterialsByScope(VelsaTix.Toolbox.FamilyGenerator.SectionTypeDialog* c)
    {
        // The material map handle sits at offset 72 of the dialog.
        return Module1.GetMaterialMap((MaterialMapHandle*)((nint)c + 72));
    }

    #endregion

    #region MaterialCombo

    /// <summary>
    /// Restricts the combo to the given material types.
    /// </summary>
    internal static unsafe void FilterMaterialCombo(VelsaTix.Toolbox.FamilyGenerator.MaterialCombo* c, IList<Autodesk.Revit.DB.Structure.StructuralMaterialType> filter)
    {
        Module1.FilterMaterialComboItems(c, filter);
    }

    #region DocumentHandle

    /// <summary>
    /// Allocates a handle for the document.
    /// </summary>
    internal static unsafe DocumentHandle* AllocDocumentHandle(DocumentHandle* c, Document t)
    {
        // The document stays reachable through this handle until FreeDocumentHandle is called.
        IntPtr tmp_ptr = (IntPtr)GCHandle.Alloc(t);
        *(Int32*)(c) = (Int32)tmp_ptr;

        return c;
    }

    /// <summary>
    /// Frees the handle of the document.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeDocumentHandle(DocumentHandle* c)
    {
        IntPtr tmp_ptr = new IntPtr(*(Int32*)(c));
        var tmp_handle = (GCHandle)tmp_ptr;
        tmp_handle.Free();
        *(Int32*)(c) = 0;
    }

    /// <summary>
    /// Returns the document held by the handle.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Document GetDocument(DocumentHandle* c)
    {
        IntPtr tmp_ptr = new IntPtr(*(Int32*)(c));
        var tmp_handle = (GCHandle)tmp_ptr;
        return (Document)tmp_handle.Target;
    }

    #endregion

    #region MaterialMapHandle

    /// <summary>
    /// Allocates a handle for the material map.
    /// </summary>
    internal static unsafe MaterialMapHandle* AllocMaterialMapHandle(MaterialMapHandle* c, Dictionary<VelsaTix.Toolbox.FamilyGenerator.CategoryScope, Autodesk.Revit.DB.Material> t)
    {
        // The dictionary is held by the handle. GetMaterialsByScope returns this same object.
        IntPtr tmp_ptr = (IntPtr)GCHandle.Alloc(t);
        *(Int32*)(c) = (Int32)tmp_ptr;

        return c;
    }

    /// <summary>
    /// Returns the material map held by the handle.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Dictionary<VelsaTix.Toolbox.FamilyGenerator.CategoryScope, Autodesk.Revit.DB.Material> GetMaterialMap(MaterialMapHandle* c)
    {
        IntPtr tmp_ptr = new IntPtr(*(Int32*)(c));
        var tmp_handle = (GCHandle)tmp_ptr;
        return (Dictionary<VelsaTix.Toolbox.FamilyGenerator.CategoryScope, Autodesk.Revit.DB.Material>)tmp_handle.Target;
    }

    /// <summary>
    /// Returns the material map held by the handle.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Dictionary<VelsaTix.Toolbox.FamilyGenerator.CategoryScope, Autodesk.Revit.DB.Material> GetMaterialMapCopy(MaterialMapHandle* c)
    {
        IntPtr tmp_ptr = new IntPtr(*(Int32*)(c));
        var tmp_handle = (GCHandle)tmp_ptr;
        return (Dictionary<VelsaTix.Toolbox.FamilyGenerator.CategoryScope, Autodesk.Revit.DB.Material>)tmp_handle.Target;
    }

    #endregion

    #endregion

    #region FontPropertyWidget

    /// <summary>
    /// Meta call handler that does nothing.
    /// </summary>
    internal static unsafe void HandleMetaCallNoOp(QObject* c, QMetaObject.Call f, Int32 r, void** s)
    {
    }

    /// <summary>
    /// Forwards a meta call to the base widget.
    /// </summary>
    internal static unsafe Int32 InvokeMetaCallOnFontPropertyWidget(VelsaTix.Toolbox.ChangeFontCmd.FontPropertyWidget* c, QMetaObject.Call f, Int32 r, void** s)
    {
        // This widget adds no meta methods of its own, so the base result is returned without any
        // offset.
        r = Module1.WidgetMetacall((QWidget*)c, f, r, s);
        return r;
    }

    /// <summary>
    /// Destroys the widget.
    /// </summary>
    internal static unsafe void DestroyFontPropertyWidget(VelsaTix.Toolbox.ChangeFontCmd.FontPropertyWidget* c)
    {
        Module1.DestroyWidget((QWidget*)c);
    }

    #endregion

    #region ChangeFontDialog

    /// <summary>
    /// Forwards a meta call to the base dialog and invokes the dialog's own meta methods.
    /// </summary>
    internal static unsafe Int32 InvokeMetaCallOnChangeFontDialog(VelsaTix.Toolbox.ChangeFontCmd.ChangeFontDialog* c, QMetaObject.Call f, Int32 r, void** s)
    {
        r = Module1.RevitNativeDialogMetacall((BrareRio.UI.Qt.RevitNativeDialog*)c, f, r, s);
        if (r < 0)
        {
            return r;
        }

        if (f == QMetaObject.Call.InvokeMetaMethod)
        {
            // The change font dialog owns two meta methods, handled the same way as in the section
            // type dialog.
            if (r < 2)
            {
                Module1.ChangeFontDialog_qt_static_metacall((QObject*)c, QMetaObject.Call.InvokeMetaMethod, r, s);
            }

            r = r - 2;
        }

        return r;
    }

    /// <summary>
    /// Builds the element trees of dimensions, text elements, tags, symbols and title blocks.
    /// </summary>
    internal static unsafe IList<SofDb.ElementTreeNode> BuildElementTree(VelsaTix.Toolbox.ChangeFontCmd.ChangeFontDialog* c)
    {
        // A new collector is stored on every call, replacing any earlier one held by the handle.
        Module1.SetCollector((CollectorHandle*)((nint)c + 52), new VelsaTix.Toolbox.ChangeFontCmd.FamilyDocumentCollector());
        // The collector is armed for the whole tree building and disarmed after the last tree is
        // created.
        Module1.GetActiveCollector((CollectorHandle*)((nint)c + 52)).arm();

        // The roots are added in a fixed order: dimensions, text elements, tags, symbols, title
        // blocks.
        List<SofDb.ElementTreeNode> model = new List<SofDb.ElementTreeNode>();

        VelsaTix.Toolbox.ChangeFontCmd.DimensionTreeCreator dimension_tree_creator = new VelsaTix.Toolbox.ChangeFontCmd.DimensionTreeCreator();

        // Each tree is built from the document held at offset 48 of the dialog.
        SofDb.ElementTreeNode dimension_root = dimension_tree_creator.createTree(Module1.GetDocument((DocumentHandle*)((nint)c + 48)));

        // A creator may return null. In that case its root is left out, so the model can hold
        // fewer than five roots, or none.
        if (dimension_root != null)
        {
            model.Add(dimension_root);
        }

        SofDb.ElementTreeNode text_element_root = new VelsaTix.Toolbox.ChangeFontCmd.TextElementTreeCreator().createTree(Module1.GetDocument((DocumentHandle*)((nint)c + 48)));

        if (text_element_root != null)
        {
            model.Add(text_element_root);
        }

        SofDb.ElementTreeNode tag_root = new VelsaTix.Toolbox.ChangeFontCmd.TagTreeCreator().createTree(Module1.GetDocument((DocumentHandle*)((nint)c + 48)));

        if (tag_root != null)
        {
            model.Add(tag_root);
        }

        SofDb.ElementTreeNode symbol_root = new VelsaTix.Toolbox.ChangeFontCmd.SymbolTreeCreator().createTree(Module1.GetDocument((DocumentHandle*)((nint)c + 48)));

        if (symbol_root != null)
        {
            model.Add(symbol_root);
        }

        SofDb.ElementTreeNode title_block_root = new VelsaTix.Toolbox.ChangeFontCmd.TitleBlockTreeCreator().createTree(Module1.GetDocument((DocumentHandle*)((nint)c + 48)));

        if (title_block_root != null)
        {
            model.Add(title_block_root);
        }

        Module1.GetActiveCollector((CollectorHandle*)((nint)c + 52)).disarm();

        return model;
    }

    /// <summary>
    /// Creates the font size and font filter definitions for the given model.
    /// </summary>
    internal static unsafe IList<VelsaTix.UI.IElementFilterDefinition> CreateFilterDefinitions(VelsaTix.Toolbox.ChangeFontCmd.ChangeFontDialog* c, IList<SofDb.ElementTreeNode> model)
    {
        // All definitions share the same model list, and they are returned in the order they are
        // added.
        List<VelsaTix.UI.IElementFilterDefinition> filter_list = new List<VelsaTix.UI.IElementFilterDefinition>();

        filter_list.Add(new VelsaTix.UI.StringParameterFilterDefinition(BuiltInParameter.TEXT_FONT, model));

        VelsaTix.UI.DoubleParameterFilterDefinition font_size_filter = new VelsaTix.UI.DoubleParameterFilterDefinition(BuiltInParameter.TEXT_SIZE, model);
        // This filter shows values in millimetres. mm2ft converts user input to the parameter
        // value, and ft2mm converts back for display.
        font_size_filter.ToParameterUnitConversion = new VelsaTix.UI.DoubleParameterFilterDefinition.UnitConversionDelegate(BrareRio.Utils.Units.mm2ft);
        font_size_filter.FromParameterUnitConversion = new VelsaTix.UI.DoubleParameterFilterDefinition.UnitConversionDelegate(BrareRio.Utils.Units.ft2mm);
        filter_list.Add(font_size_filter);

        // Unlike the font size filter, no unit conversion is set on this one.
        filter_list.Add(new VelsaTix.UI.DoubleParameterFilterDefinition(BuiltInParameter.TEXT_WIDTH_SCALE, model));

        filter_list.Add(new VelsaTix.UI.BoolParameterFilterDefinition(BuiltInParameter.TEXT_STYLE_BOLD, model));

        filter_list.Add(new VelsaTix.UI.BoolParameterFilterDefinition(BuiltInParameter.TEXT_STYLE_ITALIC, model));

        filter_list.Add(new VelsaTix.UI.BoolParameterFilterDefinition(BuiltInParameter.TEXT_STYLE_UNDERLINE, model));

        filter_list.Add(new VelsaTix.UI.BoolParameterFilterDefinition(BuiltInParameter.LEADER_LINE_STYLE_SHOW, model));

        return filter_list;
    }

    /// <summary>
    /// Reacts to a change of the current item; nothing to do.
    /// </summary>
    internal static unsafe void OnCurrentItemChanged(VelsaTix.Toolbox.ChangeFontCmd.ChangeFontDialog* c, VelsaTix.UI.ElementTreeWidgetItem* current, VelsaTix.UI.ElementTreeWidgetItem* previous)
    {
    }

    /// <summary>
    /// Closes the collected family documents and finishes the dialog.
    /// </summary>
    internal static unsafe void CloseFamilyDocuments(VelsaTix.Toolbox.ChangeFontCmd.ChangeFontDialog* c, Int32 r)
    {
        // The collector is only set once BuildElementTree has run. Before that, no documents are
        // closed.
        if (Module1.GetCollector((CollectorHandle*)((nint)c + 52)) != null)
        {
            foreach (Document document in Module1.GetActiveCollector((CollectorHandle*)((nint)c + 52)).getFamilyDocuments())
            {
                try
                {
                    // false closes the family document without saving it.
                    document.Close(false);
                }
                catch (Exception close_exception)
                {
                    BrareRio.Debug.rvt_assert(false);
                    BrareRio.Application.instance().logError("ChangeFontDialog: Failed to close family document.", close_exception);
                }
            }
        }

        // The base dialog finish runs in every case, after all closes have been attempted.
        Module1.RevitNativeDialogDone((BrareRio.UI.Qt.RevitNativeDialog*)c, r);
    }

    #region CollectorHandle

    /// <summary>
    /// Allocates an empty handle for a family document collector.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe CollectorHandle* AllocCollectorHandle(CollectorHandle* c)
    {
        // The handle starts empty. BuildElementTree stores a collector into it, so GetCollector
        // returns null until then.
        IntPtr tmp_ptr = (IntPtr)GCHandle.Alloc(null);
        *(Int32*)(c) = (Int32)tmp_ptr;
        return c;
    }

    /// <summary>
    /// Frees the handle of the collector.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeCollectorHandle(CollectorHandle* c)
    {
        IntPtr tmp_ptr = new IntPtr(*(Int32*)(c));
        var tmp_handle = (GCHandle)tmp_ptr;
        tmp_handle.Free();
        *(Int32*)(c) = 0;
    }

    /// <summary>
    /// Stores a collector in the handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe CollectorHandle* SetCollector(CollectorHandle* c, VelsaTix.Toolbox.ChangeFontCmd.FamilyDocumentCollector t)
    {
        IntPtr tmp_ptr = new IntPtr(*(Int32*)(c));
        var tmp_handle = (GCHandle)tmp_ptr;
        tmp_handle.Target = t;
        return c;
    }

    /// <summary>
    /// Returns the collector held by the handle.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe VelsaTix.Toolbox.ChangeFontCmd.FamilyDocumentCollector GetCollector(CollectorHandle* c)
    {
        IntPtr tmp_ptr = new IntPtr(*(Int32*)(c));
        var tmp_handle = (GCHandle)tmp_ptr;
        return (VelsaTix.Toolbox.ChangeFontCmd.FamilyDocumentCollector)tmp_handle.Target;
    }

    /// <summary>
    /// Returns the collector held by the handle.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe VelsaTix.Toolbox.ChangeFontCmd.FamilyDocumentCollector GetActiveCollector(CollectorHandle* c)
    {
        IntPtr tmp_ptr = new IntPtr(*(Int32*)(c));
        var tmp_handle = (GCHandle)tmp_ptr;
        return (VelsaTix.Toolbox.ChangeFontCmd.FamilyDocumentCollector)tmp_handle.Target;
    }

    #endregion

    #endregion
}
