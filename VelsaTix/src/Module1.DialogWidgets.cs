/*
 * Bridges several Qt dialogs and widgets to managed Revit data through static helpers that take a
 * raw native object pointer as their first argument. The meta-call routines let the Qt base class
 * consume its method indices first, then dispatch the remaining index to each class's own static
 * handler and rebase the index by that class's method count. Managed objects such as element maps,
 * dimension lists, string lists and tree nodes are reached from native records through a GCHandle
 * whose integer value sits in the record's first eight bytes. A record's handle is allocated
 * before it is set or read, and it is freed last, which also zeroes the slot. GroupElementsByType
 * sorts structural family instances into a two-level dictionary, the tree-item helpers push a
 * parent's check state down to its direct children or derive it from them, and ComputeTableSize
 * sizes a table from its row heights.
 */
using System;
using System.Collections.Generic;

using System.Runtime.InteropServices;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

using BrareRio.DBUtils;

using VelsaTix.Toolbox.ConstraintSetter;

internal partial class Module1
{
    /// <summary>
    /// Copies UTF-16 characters from the buffer GetBuffer returns into a new managed string; the
    /// String(char*) constructor stops at the first null character, so the buffer must be
    /// null-terminated.
    /// </summary>
    internal static unsafe global::System.String ToManagedString(global::QString* qstring)
    {
        return new global::System.String((global::System.Char*)GetBuffer(qstring));
    }

    /// <summary>
    /// The QWidget base consumes its own method indices first, and a negative result means the call
    /// is already handled, so it is returned as is. For InvokeMetaMethod the remaining index covers
    /// this widget's two methods: a remaining 1 dispatches method 1 and returns -1, while a
    /// remaining 5 is not dispatched and returns 3 for any class further down. Other call kinds
    /// pass the base result through unchanged.
    /// </summary>
    internal static unsafe global::System.Int32 ElementsWidgetMetaCall(global::VelsaTix.Toolbox.ConstraintSetter.ElementsWidget* c, global::QMetaObject.Call f, global::System.Int32 r, void** s)
    {
        r = QWidget_qt_metacall((global::QWidget*)c, f, r, s);
        if (r < 0) return r;
        if (f == global::QMetaObject.Call.InvokeMetaMethod)
        {
            if (r < 2)
                ElementsWidget_qt_static_metacall((global::QObject*)c, global::QMetaObject.Call.InvokeMetaMethod, r, s);
            r -= 2;
        }

        return r;
    }

    /// <summary>
    /// Same index scheme on a QGroupBox base with one method of its own: a remaining 0 runs method
    /// 0 and returns -1, and any larger index drops by 1.
    /// </summary>
    internal static unsafe global::System.Int32 ConstraintsGroupMetaCall(global::VelsaTix.Toolbox.ConstraintSetter.ConstraintsWidgetGroup* c, global::QMetaObject.Call f, global::System.Int32 r, void** s)
    {
        r = QGroupBox_qt_metacall((global::QGroupBox*)c, f, r, s);
        if (r < 0) return r;
        if (f == global::QMetaObject.Call.InvokeMetaMethod)
        {
            if (r < 1)
                ConstraintsWidgetGroup_qt_static_metacall((global::QObject*)c, global::QMetaObject.Call.InvokeMetaMethod, r, s);
            r -= 1;
        }

        return r;
    }

    /// <summary>
    /// Has an empty body, so any meta-call routed here has no effect.
    /// </summary>
    internal static unsafe void EmptyMetaCall(global::QObject* c, global::QMetaObject.Call f, global::System.Int32 r, void** s)
    {
    }

    /// <summary>
    /// Only forwards to the QWidget base, so no method index is claimed at this level and the base
    /// result passes through unchanged.
    /// </summary>
    internal static unsafe global::System.Int32 ConstraintsWidgetMetaCall(global::VelsaTix.Toolbox.ConstraintSetter.ConstraintsWidget* c, global::QMetaObject.Call f, global::System.Int32 r, void** s)
    {
        r = QWidget_qt_metacall((global::QWidget*)c, f, r, s);
        return r;
    }

    /// <summary>
    /// Routes through the RevitNativeDialog base first, then dispatches remaining indices 0 and 1
    /// to this dialog's own methods and subtracts 2 from whatever is left.
    /// </summary>
    internal static unsafe global::System.Int32 NativeDialogMetaCall(global::VelsaTix.Toolbox.ConstraintSetter.NativeDialog* c, global::QMetaObject.Call f, global::System.Int32 r, void** s)
    {
        r = BrareRio_UI_Qt_RevitNativeDialog_qt_metacall((global::BrareRio.UI.Qt.RevitNativeDialog*)c, f, r, s);
        if (r < 0) return r;
        if (f == global::QMetaObject.Call.InvokeMetaMethod)
        {
            if (r < 2)
                NativeDialog_qt_static_metacall((global::QObject*)c, global::QMetaObject.Call.InvokeMetaMethod, r, s);
            r -= 2;
        }

        return r;
    }

    /// <summary>
    /// Rebuilds the map from scratch: it is cleared first, so its previous contents are lost even
    /// when the element list is empty. Each FamilyInstance is filed under its StructuralType and
    /// then under the runtime .NET type of its Symbol. Every instance whose symbol has the same CLR
    /// type therefore shares one list. The lists hold the instances themselves, in input order, and
    /// elements that are not family instances are skipped.
    /// </summary>
    internal static unsafe void GroupElementsByType(global::VelsaTix.Toolbox.ConstraintSetter.ElementsWidget* c, global::System.Collections.Generic.IList<global::Autodesk.Revit.DB.Element> elements, global::System.Collections.Generic.Dictionary<global::Autodesk.Revit.DB.Structure.StructuralType, global::System.Collections.Generic.Dictionary<global::System.Type, global::System.Collections.Generic.IList<global::Autodesk.Revit.DB.Element>>> map)
    {
        var categoryMap = default(global::System.Collections.Generic.Dictionary<global::System.Type, global::System.Collections.Generic.IList<global::Autodesk.Revit.DB.Element>>);
        var structuralType = default(global::Autodesk.Revit.DB.Structure.StructuralType);
        var instance = default(global::Autodesk.Revit.DB.FamilyInstance);

        map.Clear();

        foreach (var e in elements) // map elements to the dictionary
        {
            try
            {
                // The as-cast yields null for any other element type, so the check below skips
                // such elements instead of throwing.
                instance = e as global::Autodesk.Revit.DB.FamilyInstance;

                if (instance == null)
                    continue;

                var symbol = instance.Symbol;
                structuralType = instance.StructuralType;

                switch (structuralType)
                {
                    case global::Autodesk.Revit.DB.Structure.StructuralType.NonStructural:
                    case global::Autodesk.Revit.DB.Structure.StructuralType.UnknownFraming:
                        continue; // don't register non-structural or unknown framing instances.
                }

                // The inner dictionary for a structural type is created on first use, so a
                // structural type only becomes a key once an instance of that type gets past the
                // filter above.
                if (!map.TryGetValue(structuralType, out categoryMap))
                {
                    categoryMap = new global::System.Collections.Generic.Dictionary<global::System.Type, global::System.Collections.Generic.IList<global::Autodesk.Revit.DB.Element>>();
                    map.Add(structuralType, categoryMap);
                }

                // The key is the .NET type of the symbol object, not a Revit category or family;
                // for example two beams whose symbols are both plain FamilySymbol objects end up
                // in the same list.
                var type = symbol.GetType();
                var symbols = default(global::System.Collections.Generic.IList<global::Autodesk.Revit.DB.Element>);
                if (!categoryMap.TryGetValue(type, out symbols))
                {
                    symbols = new global::System.Collections.Generic.List<global::Autodesk.Revit.DB.Element>();
                    categoryMap.Add(type, symbols);
                }

                symbols.Add(instance);
            }
            catch (global::System.ArgumentException)
            {
                // An ArgumentException while handling one element skips only that element.
                // Dictionary entries already added for it before the throw are kept, and other
                // exception types propagate to the caller.
                continue;
            }
        }
    }

    /// <summary>
    /// Hands the object to the QGroupBox base reset through a pointer cast; nothing else is reset
    /// here.
    /// </summary>
    internal static unsafe void ResetGroupBox(global::VelsaTix.Toolbox.ConstraintSetter.ConstraintsWidgetGroup* c)
    {
        QGroupBox_Reset((global::QGroupBox*)c);
    }

    internal static unsafe void ResetWidget(global::VelsaTix.Toolbox.ConstraintSetter.ConstraintsWidget* c)
    {
        QWidget_Reset((global::QWidget*)c);
    }

    /// <summary>
    /// Creates a GCHandle with no target and stores its integer value in the record's first eight
    /// bytes. SetElementMap and GetElementMap can then be called on the record, and GetElementMap
    /// returns null until a map is set.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Security.SecuritySafeCriticalAttribute()]
    internal static unsafe global::OpaqueRecord12* AllocElementMapHandle(global::OpaqueRecord12* c)
    {
        var handle = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)c = handle.ToInt64();
        return c;
    }

    /// <summary>
    /// Frees the handle held in the record and zeroes the slot. Any later get, set or second free
    /// on the record converts a zero IntPtr to GCHandle, which throws InvalidOperationException.
    /// Until the free, the handle keeps its target reachable for the garbage collector.
    /// </summary>
    [global::System.Security.SecurityCriticalAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static unsafe void FreeElementMapHandle(global::OpaqueRecord12* c)
    {
        var handle = new global::System.IntPtr(*(long*)c);
        var handle2 = (global::System.Runtime.InteropServices.GCHandle)handle;
        handle2.Free();
        *(long*)c = 0L;
    }

    /// <summary>
    /// Replaces the target of the existing handle instead of allocating a new one, so the record
    /// keeps the same stored value and the previous map is no longer referenced through it. The
    /// record must already hold a live handle.
    /// </summary>
    [global::System.Security.SecurityCriticalAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static unsafe global::OpaqueRecord12* SetElementMap(global::OpaqueRecord12* c, global::System.Collections.Generic.Dictionary<global::Autodesk.Revit.DB.Structure.StructuralType, global::System.Collections.Generic.Dictionary<global::System.Type, global::System.Collections.Generic.IList<global::Autodesk.Revit.DB.Element>>> t)
    {
        var handle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)c);
        handle.Target = t;
        return c;
    }

    /// <summary>
    /// Casts the handle's target back to the nested map; a null target comes back as null, and a
    /// target of another type throws InvalidCastException.
    /// </summary>
    [global::System.Security.SecuritySafeCriticalAttribute()]
    internal static unsafe global::System.Collections.Generic.Dictionary<global::Autodesk.Revit.DB.Structure.StructuralType, global::System.Collections.Generic.Dictionary<global::System.Type, global::System.Collections.Generic.IList<global::Autodesk.Revit.DB.Element>>> GetElementMap(global::OpaqueRecord12* c)
    {
        var handle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)c);
        return (global::System.Collections.Generic.Dictionary<global::Autodesk.Revit.DB.Structure.StructuralType, global::System.Collections.Generic.Dictionary<global::System.Type, global::System.Collections.Generic.IList<global::Autodesk.Revit.DB.Element>>>)handle.Target;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot, following the same rule as the other Free helpers, for
    /// a record whose target is read back as a boxed value.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Security.SecurityCriticalAttribute()]
    internal static unsafe void FreeValueHandle(global::OpaqueRecord03* c)
    {
        var handle = new global::System.IntPtr(*(long*)c);
        var handle2 = (global::System.Runtime.InteropServices.GCHandle)handle;
        handle2.Free();
        *(long*)c = 0L;
    }

    /// <summary>
    /// Returns the handle's target as a boxed value; a null target returns null, and a
    /// reference-type target throws InvalidCastException.
    /// </summary>
    [global::System.Security.SecuritySafeCriticalAttribute()]
    internal static unsafe global::System.ValueType GetHandleValue(global::OpaqueRecord03* c)
    {
        var handle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)c);
        return (global::System.ValueType)handle.Target;
    }

    /// <summary>
    /// Writes 0 into the first four bytes of the record and returns the same pointer so the call
    /// can be chained; no other bytes are changed.
    /// </summary>
    internal static unsafe global::NativeIntBoxC* InitCounterHandle(global::NativeIntBoxC* c, void** f)
    {
        *(int*)c = 0;
        return c;
    }

    /// <summary>
    /// Zeroes the first four bytes in the same way as InitCounterHandle, for a different record
    /// type.
    /// </summary>
    internal static unsafe global::NativeIntBoxA* InitIndexHandle(global::NativeIntBoxA* c, void** f)
    {
        *(int*)c = 0;
        return c;
    }

    /// <summary>
    /// Uses the RevitNativeDialog base and claims eight method indices of its own. A remaining
    /// index from 0 to 7 is dispatched; for example 7 runs the last method and returns -1, while 10
    /// is not dispatched and returns 2.
    /// </summary>
    internal static unsafe global::System.Int32 DimensioningDialogMetaCall(global::VelsaTix.Toolbox.Dimensioning.DimensioningDialog* c, global::QMetaObject.Call f, global::System.Int32 r, void** s)
    {
        r = BrareRio_UI_Qt_RevitNativeDialog_qt_metacall((global::BrareRio.UI.Qt.RevitNativeDialog*)c, f, r, s);
        if (r < 0) return r;
        if (f == global::QMetaObject.Call.InvokeMetaMethod)
        {
            if (r < 8)
                DimensioningDialog_qt_static_metacall((global::QObject*)c, global::QMetaObject.Call.InvokeMetaMethod, r, s);
            r -= 8;
        }
        return r;
    }

    /// <summary>
    /// Delegates to the table widget's base reset through a pointer cast.
    /// </summary>
    internal static unsafe void ResetDimensionTable(global::VelsaTix.Toolbox.Dimensioning.DimensionTableWidget* c)
    {
        SOF_QT_TableWidget_Reset((global::SOF_QT_TableWidget*)c);
    }

    /// <summary>
    /// Starts from the scroll area's size hint, keeps its width, and replaces its height with the
    /// summed row heights times 1.3, truncated toward zero. For example, rows of 20 and 25 pixels
    /// sum to 45, and 45 * 1.3 = 58.5 becomes 58. With no rows the height is 0. The result is
    /// written into the caller's QSize and the same pointer is returned.
    /// </summary>
    internal static unsafe global::QSize* ComputeTableSize(global::VelsaTix.Toolbox.Dimensioning.DimensionTableWidget* c, global::QSize* f)
    {
        QAbstractScrollArea_sizeHint((global::QAbstractScrollArea*)c, f);
        var number = default(System.Int32);
        var number2 = default(System.Int32);
        number2 = 0;
        // The row count is checked before the do-while so that an empty table never asks for the
        // height of row 0; the loop re-reads rowCount on each pass.
        if (0 < QTableWidget_rowCount((global::QTableWidget*)c))
        {
            do
            {
                number = number + QTableView_rowHeight((global::QTableView*)c, number2);
                number2++;
            } while (number2 < QTableWidget_rowCount((global::QTableWidget*)c));
        }
        *QSize_rheight(f) = (int)(number * 1.3);
        return f;
    }

    /// <summary>
    /// Allocates the handle with the given DialogData as its target at once, unlike the helpers
    /// that start with no target. The DialogData stays reachable through the handle until
    /// FreeDialogDataHandle runs.
    /// </summary>
    internal static unsafe global::OpaqueRecord04* AllocDialogDataHandle(global::OpaqueRecord04* c, global::VelsaTix.Toolbox.Dimensioning.DialogData t)
    {
        var handle = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(long*)c = handle.ToInt64();
        return c;
    }

    /// <summary>
    /// Frees the DialogData handle and zeroes the slot, so later reads of this record throw instead
    /// of reaching a freed handle.
    /// </summary>
    [global::System.Security.SecurityCriticalAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static unsafe void FreeDialogDataHandle(global::OpaqueRecord04* c)
    {
        var handle = new global::System.IntPtr(*(long*)c);
        var handle2 = (global::System.Runtime.InteropServices.GCHandle)handle;
        handle2.Free();
        *(long*)c = 0L;
    }

    /// <summary>
    /// Reads back the DialogData that AllocDialogDataHandle stored, by casting the handle target.
    /// </summary>
    [global::System.Security.SecuritySafeCriticalAttribute()]
    internal static unsafe global::VelsaTix.Toolbox.Dimensioning.DialogData GetDialogData(global::OpaqueRecord04* c)
    {
        var handle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)c);
        return (global::VelsaTix.Toolbox.Dimensioning.DialogData)handle.Target;
    }

    /// <summary>
    /// Stores a handle to the given MainDialog in the record at allocation time; the dialog stays
    /// reachable from the handle until FreeMainDialogHandle frees it.
    /// </summary>
    internal static unsafe global::OpaqueRecord05* AllocMainDialogHandle(global::OpaqueRecord05* c, global::VelsaTix.Toolbox.Dimensioning.MainDialog t)
    {
        var handle = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(long*)c = handle.ToInt64();
        return c;
    }

    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Security.SecurityCriticalAttribute()]
    internal static unsafe void FreeMainDialogHandle(global::OpaqueRecord05* c)
    {
        var handle = new global::System.IntPtr(*(long*)c);
        var handle2 = (global::System.Runtime.InteropServices.GCHandle)handle;
        handle2.Free();
        *(long*)c = 0L;
    }

    /// <summary>
    /// Starts the record with an empty handle; SetDimensionTypeSequence fills it later, and both
    /// readers return null until then.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Security.SecuritySafeCriticalAttribute()]
    internal static unsafe global::OpaqueRecord14* AllocDimensionTypeSequenceHandle(global::OpaqueRecord14* c)
    {
        var handle = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)c = handle.ToInt64();
        return c;
    }

    [global::System.Security.SecurityCriticalAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static unsafe void FreeDimensionTypeSequenceHandle(global::OpaqueRecord14* c)
    {
        var handle = new global::System.IntPtr(*(long*)c);
        var handle2 = (global::System.Runtime.InteropServices.GCHandle)handle;
        handle2.Free();
        *(long*)c = 0L;
    }

    /// <summary>
    /// Swaps the handle's target to the given list. The list is held by reference, so later changes
    /// to it are seen by both readers.
    /// </summary>
    [global::System.Security.SecurityCriticalAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static unsafe global::OpaqueRecord14* SetDimensionTypeSequence(global::OpaqueRecord14* c, global::System.Collections.Generic.IList<global::Autodesk.Revit.DB.DimensionType> t)
    {
        var handle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)c);
        handle.Target = t;
        return c;
    }

    /// <summary>
    /// GetDimensionTypeSequence and ReadDimensionTypeSequence perform the same cast of the same
    /// handle target and return the same object.
    /// </summary>
    [global::System.Security.SecuritySafeCriticalAttribute()]
    internal static unsafe global::System.Collections.Generic.IList<global::Autodesk.Revit.DB.DimensionType> GetDimensionTypeSequence(global::OpaqueRecord14* c)
    {
        var handle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)c);
        return (global::System.Collections.Generic.IList<global::Autodesk.Revit.DB.DimensionType>)handle.Target;
    }

    [global::System.Security.SecuritySafeCriticalAttribute()]
    internal static unsafe global::System.Collections.Generic.IList<global::Autodesk.Revit.DB.DimensionType> ReadDimensionTypeSequence(global::OpaqueRecord14* c)
    {
        var handle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)c);
        return (global::System.Collections.Generic.IList<global::Autodesk.Revit.DB.DimensionType>)handle.Target;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot, in the same way as the other Free helpers, for the
    /// Dimension list record.
    /// </summary>
    [global::System.Security.SecurityCriticalAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static unsafe void FreeDimensionListHandle(global::OpaqueRecord18* c)
    {
        var handle = new global::System.IntPtr(*(long*)c);
        var handle2 = (global::System.Runtime.InteropServices.GCHandle)handle;
        handle2.Free();
        *(long*)c = 0L;
    }

    /// <summary>
    /// Casts the handle target to the list of DialogData.Dimension entries; ReadDimensionList
    /// returns the same object.
    /// </summary>
    [global::System.Security.SecuritySafeCriticalAttribute()]
    internal static unsafe global::System.Collections.Generic.List<global::VelsaTix.Toolbox.Dimensioning.DialogData.Dimension> GetDimensionList(global::OpaqueRecord18* c)
    {
        var handle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)c);
        return (global::System.Collections.Generic.List<global::VelsaTix.Toolbox.Dimensioning.DialogData.Dimension>)handle.Target;
    }

    [global::System.Security.SecuritySafeCriticalAttribute()]
    internal static unsafe global::System.Collections.Generic.List<global::VelsaTix.Toolbox.Dimensioning.DialogData.Dimension> ReadDimensionList(global::OpaqueRecord18* c)
    {
        var handle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)c);
        return (global::System.Collections.Generic.List<global::VelsaTix.Toolbox.Dimensioning.DialogData.Dimension>)handle.Target;
    }

    /// <summary>
    /// Frees the dimension type list handle and zeroes the slot.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Security.SecurityCriticalAttribute()]
    internal static unsafe void FreeDimensionTypeListHandle(global::OpaqueRecord17* c)
    {
        var handle = new global::System.IntPtr(*(long*)c);
        var handle2 = (global::System.Runtime.InteropServices.GCHandle)handle;
        handle2.Free();
        *(long*)c = 0L;
    }

    /// <summary>
    /// Casts the handle target to a list of DimensionType; ReadDimensionTypeList does the same cast
    /// and returns the same list.
    /// </summary>
    [global::System.Security.SecuritySafeCriticalAttribute()]
    internal static unsafe global::System.Collections.Generic.List<global::Autodesk.Revit.DB.DimensionType> GetDimensionTypeList(global::OpaqueRecord17* c)
    {
        var handle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)c);
        return (global::System.Collections.Generic.List<global::Autodesk.Revit.DB.DimensionType>)handle.Target;
    }

    [global::System.Security.SecuritySafeCriticalAttribute()]
    internal static unsafe global::System.Collections.Generic.List<global::Autodesk.Revit.DB.DimensionType> ReadDimensionTypeList(global::OpaqueRecord17* c)
    {
        var handle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)c);
        return (global::System.Collections.Generic.List<global::Autodesk.Revit.DB.DimensionType>)handle.Target;
    }

    /// <summary>
    /// Stores the flag's underlying integer value in the first four bytes of the record and returns
    /// the pointer for chaining; combined flags keep their bit pattern.
    /// </summary>
    internal static unsafe global::NativeIntBoxF* StoreImageFlag(global::NativeIntBoxF* c, global::Qt.ImageConversionFlag f)
    {
        *(int*)c = (System.Int32)f;
        return c;
    }

    /// <summary>
    /// The table-widget base handles its indices first. This widget has one method of its own at
    /// remaining index 0, and every larger index is reduced by 1.
    /// </summary>
    internal static unsafe int TaggingTableMetaCall(global::VelsaTix.Toolbox.ElementTagger.TaggingTableWidget* c, global::QMetaObject.Call f, global::System.Int32 r, void** s)
    {
        r = SOF_QT_TableWidget_qt_metacall((global::SOF_QT_TableWidget*)c, f, r, s);
        if (r < 0) return r;
        if (f == global::QMetaObject.Call.InvokeMetaMethod)
        {
            if (r < 1)
                TaggingTableWidget_qt_static_metacall((global::QObject*)c, global::QMetaObject.Call.InvokeMetaMethod, r, s);
            r -= 1;
        }
        return r;
    }

    /// <summary>
    /// Three methods of its own follow the RevitNativeDialog base: remaining indices 0 to 2 are
    /// dispatched and come back as -3 to -1.
    /// </summary>
    internal static unsafe int ElementTaggerMetaCall(global::VelsaTix.Toolbox.ElementTagger.ElementTaggerDlg* c, global::QMetaObject.Call f, global::System.Int32 r, void** s)
    {
        r = BrareRio_UI_Qt_RevitNativeDialog_qt_metacall((global::BrareRio.UI.Qt.RevitNativeDialog*)c, f, r, s);
        if (r < 0) return r;
        if (f == global::QMetaObject.Call.InvokeMetaMethod)
        {
            if (r < 3)
                ElementTaggerDlg_qt_static_metacall((global::QObject*)c, global::QMetaObject.Call.InvokeMetaMethod, r, s);
            r -= 3;
        }

        return r;
    }

    /// <summary>
    /// Has an empty body, so any call reaching it does nothing.
    /// </summary>
    internal static unsafe void EmptyObjectMetaCall(global::QObject* c, global::QMetaObject.Call f, global::System.Int32 r, void** s)
    {
    }

    /// <summary>
    /// Only the QItemDelegate base handles the call; the delegate claims no method indices of its
    /// own at this level.
    /// </summary>
    internal static unsafe int TableItemDelegateMetaCall(global::VelsaTix.Toolbox.ElementTagger.TableItemDelegate* c, global::QMetaObject.Call f, global::System.Int32 r, void** s)
    {
        r = QItemDelegate_qt_metacall((global::QItemDelegate*)c, f, r, s);
        return r;
    }

    /// <summary>
    /// Delegates to the table widget's base reset through a pointer cast.
    /// </summary>
    internal static unsafe void ResetTaggingTable(global::VelsaTix.Toolbox.ElementTagger.TaggingTableWidget* c)
    {
        SOF_QT_TableWidget_Reset((global::SOF_QT_TableWidget*)c);
    }

    /// <summary>
    /// Stores a handle to the given string list at allocation. SetStringList can later point the
    /// same handle at another list without changing the stored value.
    /// </summary>
    internal static unsafe global::OpaqueRecord19* AllocStringListHandle(global::OpaqueRecord19* c, global::System.Collections.Generic.List<string> t)
    {
        var handle = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(long*)c = handle.ToInt64();
        return c;
    }

    [global::System.Security.SecurityCriticalAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static unsafe void FreeStringListHandle(global::OpaqueRecord19* c)
    {
        var handle = new global::System.IntPtr(*(long*)c);
        var handle2 = (global::System.Runtime.InteropServices.GCHandle)handle;
        handle2.Free();
        *(long*)c = 0L;
    }

    /// <summary>
    /// Requires a live handle from AllocStringListHandle; after FreeStringListHandle the zeroed
    /// slot makes the cast throw.
    /// </summary>
    [global::System.Security.SecurityCriticalAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static unsafe global::OpaqueRecord19* SetStringList(global::OpaqueRecord19* c, global::System.Collections.Generic.List<string> t)
    {
        var handle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)c);
        handle.Target = t;
        return c;
    }

    /// <summary>
    /// Returns the current list by reference, or null if the target was set to null.
    /// </summary>
    [global::System.Security.SecuritySafeCriticalAttribute()]
    internal static unsafe global::System.Collections.Generic.List<string> GetStringList(global::OpaqueRecord19* c)
    {
        var handle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)c);
        return (global::System.Collections.Generic.List<string>)handle.Target;
    }

    [global::System.Security.SecurityCriticalAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static unsafe void FreeElementListHandle(global::OpaqueRecord15* c)
    {
        var handle = new global::System.IntPtr(*(long*)c);
        var handle2 = (global::System.Runtime.InteropServices.GCHandle)handle;
        handle2.Free();
        *(long*)c = 0L;
    }

    /// <summary>
    /// Returns the element list held by the record's handle, cast to IList of Element.
    /// </summary>
    [global::System.Security.SecuritySafeCriticalAttribute()]
    internal static unsafe global::System.Collections.Generic.IList<global::Autodesk.Revit.DB.Element> GetElementList(global::OpaqueRecord15* c)
    {
        var handle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)c);
        return (global::System.Collections.Generic.IList<global::Autodesk.Revit.DB.Element>)handle.Target;
    }

    /// <summary>
    /// Three methods of its own follow the RevitNativeDialog base, with the same rebasing as
    /// ElementTaggerMetaCall.
    /// </summary>
    internal static unsafe int ViewSelectionMetaCall(global::VelsaTix.Toolbox.ElementTagger.ViewSelectionDialogNative* c, global::QMetaObject.Call f, global::System.Int32 r, void** s)
    {
        r = BrareRio_UI_Qt_RevitNativeDialog_qt_metacall((global::BrareRio.UI.Qt.RevitNativeDialog*)c, f, r, s);
        if (r < 0) return r;
        if (f == global::QMetaObject.Call.InvokeMetaMethod)
        {
            if (r < 3)
                ViewSelectionDialogNative_qt_static_metacall((global::QObject*)c, global::QMetaObject.Call.InvokeMetaMethod, r, s);
            r -= 3;
        }
        return r;
    }

    internal static unsafe void ResetViewSelection(global::VelsaTix.Toolbox.ElementTagger.ViewSelectionDialogNative* c)
    {
        BrareRio_UI_Qt_RevitNativeDialog_Reset((global::BrareRio.UI.Qt.RevitNativeDialog*)c);
    }

    /// <summary>
    /// Reads the native pointer in the record's first eight bytes and passes it to qFree only when
    /// ListData_deref returns false; when it returns true the block is left allocated. The slot
    /// itself is not cleared either way.
    /// </summary>
    internal static unsafe void ReleaseNativeBuffer(global::ListModelIndex* c)
    {
        if (!ListData_deref(*(long*)c))
            qFree(*(long*)c);
    }

    /// <summary>
    /// Nine methods of its own sit on a QWidget base. Remaining indices 0 to 8 are dispatched, for
    /// example 4 returns -5, while 12 is not dispatched and returns 3 for any class below.
    /// </summary>
    internal static unsafe global::System.Int32 ElementTreeMetaCall(global::VelsaTix.UI.ElementTreeWidget* c, global::QMetaObject.Call f, global::System.Int32 r, void** s)
    {
        r = QWidget_qt_metacall((global::QWidget*)c, f, r, s);
        if (r < 0) return r;
        if (f == global::QMetaObject.Call.InvokeMetaMethod)
        {
            if (r < 9)
                ElementTreeWidget_qt_static_metacall((global::QObject*)c, global::QMetaObject.Call.InvokeMetaMethod, r, s);
            r -= 9;
        }
        return r;
    }

    /// <summary>
    /// The QObject base handles its indices first, then this manager's two own methods at remaining
    /// indices 0 and 1.
    /// </summary>
    internal static unsafe global::System.Int32 FilterManagerMetaCall(global::VelsaTix.UI.detail.FilterWidgetManager* c, global::QMetaObject.Call f, global::System.Int32 r, void** s)
    {
        r = QObject_qt_metacall((global::QObject*)c, f, r, s);
        if (r < 0) return r;
        if (f == global::QMetaObject.Call.InvokeMetaMethod)
        {
            if (r < 2)
                FilterWidgetManager_qt_static_metacall((global::QObject*)c, global::QMetaObject.Call.InvokeMetaMethod, r, s);
            r -= 2;
        }
        return r;
    }

    /// <summary>
    /// Three methods of its own follow the QWidget base, rebased by 3.
    /// </summary>
    internal static unsafe global::System.Int32 ElementTreeFilterMetaCall(global::VelsaTix.UI.ElementTreeFilterWidget* c, global::QMetaObject.Call f, global::System.Int32 r, void** s)
    {
        r = QWidget_qt_metacall((global::QWidget*)c, f, r, s);
        if (r < 0) return r;
        if (f == global::QMetaObject.Call.InvokeMetaMethod)
        {
            if (r < 3)
                ElementTreeFilterWidget_qt_static_metacall((global::QObject*)c, global::QMetaObject.Call.InvokeMetaMethod, r, s);
            r -= 3;
        }
        return r;
    }

    /// <summary>
    /// Stores the value through the base QTreeWidgetItem setData first, so the item's own data
    /// changes for every role and column. Only a check-state change in column 0 is pushed to the
    /// children, and only Checked or Unchecked values do that. The loops here touch direct children
    /// only.
    /// </summary>
    internal static unsafe void SetDataAndPropagateCheck(global::VelsaTix.UI.ElementTreeWidgetItem* c, global::System.Int32 column, global::System.Int32 role, global::QVariant* value)
    {
        QTreeWidgetItem_setData((global::QTreeWidgetItem*)c, column, role, value);
        // 10 is the value of Qt's CheckStateRole.
        const int CheckStateRole = 10;
        if (role == CheckStateRole && column == 0)
        {
            // Converts the variant to an int without asking for a success flag. Qt's CheckState
            // values are Unchecked 0, PartiallyChecked 1 and Checked 2, so a negative value
            // matches no state and nothing is propagated.
            var i = QVariant_toInt(value, null);

            if (i >= 0)
            {
                // A value above PartiallyChecked must also equal Checked to act; for example 3
                // passes this test but matches no state and changes no child.
                if (i > (int)global::Qt.CheckState.PartiallyChecked)
                {
                    if (i == (int)global::Qt.CheckState.Checked)
                    {
                        // The child count is re-read on each pass; with no children nothing
                        // happens.
                        for (int x = 0; x < QTreeWidgetItem_childCount((global::QTreeWidgetItem*)c); ++x)
                        {
                            QTreeWidgetItem_setCheckState(QTreeWidgetItem_child((global::QTreeWidgetItem*)c, x), 0, global::Qt.CheckState.Checked);
                        }
                    }
                }
                else if (i == (int)global::Qt.CheckState.Unchecked)
                {
                    // Unchecked marks every direct child Unchecked; PartiallyChecked leaves them
                    // as they are.
                    for (int x = 0; x < QTreeWidgetItem_childCount((global::QTreeWidgetItem*)c); ++x)
                    {
                        QTreeWidgetItem_setCheckState(QTreeWidgetItem_child((global::QTreeWidgetItem*)c, x), 0, global::Qt.CheckState.Unchecked);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Derives a parent's check state from its direct children. A partially checked child makes the
    /// result partial. For example, with 3 children of which 1 is checked, the result is
    /// PartiallyChecked. With no children, num is 0 and fullUncheck stays true, so the result is
    /// Unchecked.
    /// </summary>
    internal static unsafe global::Qt.CheckState ComputeAggregateCheckState(global::VelsaTix.UI.ElementTreeWidgetItem* c)
    {
        // Both flags start true, so an item with no children falls through to Unchecked; num
        // counts the children that are Checked or PartiallyChecked.
        var fullCheck = true;
        var fullUncheck = true;
        var num = 0;
        for (int x = 0; x < QTreeWidgetItem_childCount((global::QTreeWidgetItem*)c); ++x)
        {
            var state = QTreeWidgetItem_checkState(QTreeWidgetItem_child((global::QTreeWidgetItem*)c, x), 0);
            if (state != global::Qt.CheckState.Unchecked)
            {
                ++num;
                fullUncheck = false;
            }
            if (state != global::Qt.CheckState.Checked)
                fullCheck = false;

            // Once the children are seen to be mixed, the result can only be PartiallyChecked,
            // so scanning stops early.
            if (!fullCheck && !fullUncheck)
                break;
        }

        // This branch is taken when some but not all children are set, which also covers an early
        // break. The num != 0 test keeps all-unchecked children out of it.
        if (num != QTreeWidgetItem_childCount((global::QTreeWidgetItem*)c) && num != 0)
            return global::Qt.CheckState.PartiallyChecked;
        // This branch is taken when every child is Checked. The num != 0 test keeps a childless
        // item from being reported Checked, since fullCheck stays true when there are no children.
        if (fullCheck && num != 0)
            return global::Qt.CheckState.Checked;

        // Reached when num equals the child count or is zero. Example: one PartiallyChecked child
        // gives num 1, equal to the count, with both flags false, so the result is
        // PartiallyChecked; children that are all Unchecked keep fullUncheck true and give
        // Unchecked.
        return fullUncheck ? global::Qt.CheckState.Unchecked : global::Qt.CheckState.PartiallyChecked;
    }

    /// <summary>
    /// Sets every direct child to Checked or Unchecked from the flag, never to PartiallyChecked; an
    /// item with no children is left unchanged.
    /// </summary>
    internal static unsafe void SetChildrenChecked(global::VelsaTix.UI.ElementTreeWidgetItem* c, global::System.Boolean @checked)
    {
        for (int x = 0; x < QTreeWidgetItem_childCount((global::QTreeWidgetItem*)c); ++x)
        {
            var state = @checked ? global::Qt.CheckState.Checked : global::Qt.CheckState.Unchecked;
            QTreeWidgetItem_setCheckState(QTreeWidgetItem_child((global::QTreeWidgetItem*)c, x), 0, state);
        }
    }

    /// <summary>
    /// Frees the tree node handle and zeroes the slot, so a later read throws instead of reaching a
    /// freed handle.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Security.SecurityCriticalAttribute()]
    internal static unsafe void FreeElementTreeNodeHandle(global::OpaqueRecord08* c)
    {
        var handle = new global::System.IntPtr(*(long*)c);
        var handle2 = (global::System.Runtime.InteropServices.GCHandle)handle;
        handle2.Free();
        *(long*)c = 0L;
    }

    /// <summary>
    /// GetElementTreeNode and ReadElementTreeNode cast the same handle target and return the same
    /// node object.
    /// </summary>
    [global::System.Security.SecuritySafeCriticalAttribute()]
    internal static unsafe global::BrareRio.DBUtils.ElementTreeNode GetElementTreeNode(global::OpaqueRecord08* c)
    {
        var handle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)c);
        return (global::BrareRio.DBUtils.ElementTreeNode)handle.Target;
    }

    [global::System.Security.SecuritySafeCriticalAttribute()]
    internal static unsafe global::BrareRio.DBUtils.ElementTreeNode ReadElementTreeNode(global::OpaqueRecord08* c)
    {
        var handle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)c);
        return (global::BrareRio.DBUtils.ElementTreeNode)handle.Target;
    }

    /// <summary>
    /// Frees the filter manager handle and zeroes the slot.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Security.SecurityCriticalAttribute()]
    internal static unsafe void FreeFilterManagerHandle(global::OpaqueRecord09* c)
    {
        var handle = new global::System.IntPtr(*(long*)c);
        var handle2 = (global::System.Runtime.InteropServices.GCHandle)handle;
        handle2.Free();
        *(long*)c = 0L;
    }

    /// <summary>
    /// Returns the filter manager held by the handle; ReadFilterManager performs the identical
    /// cast.
    /// </summary>
    [global::System.Security.SecuritySafeCriticalAttribute()]
    internal static unsafe global::BrareRio.DBUtils.ElementTreeNodeFilterManager GetFilterManager(global::OpaqueRecord09* c)
    {
        var handle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)c);
        return (global::BrareRio.DBUtils.ElementTreeNodeFilterManager)handle.Target;
    }

    [global::System.Security.SecuritySafeCriticalAttribute()]
    internal static unsafe global::BrareRio.DBUtils.ElementTreeNodeFilterManager ReadFilterManager(global::OpaqueRecord09* c)
    {
        var handle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)c);
        return (global::BrareRio.DBUtils.ElementTreeNodeFilterManager)handle.Target;
    }

    /// <summary>
    /// Starts the node-list record with an empty handle, which SetElementTreeNodeList or
    /// CopyElementTreeNodeList fills later.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Security.SecuritySafeCriticalAttribute()]
    internal static unsafe global::OpaqueRecord16* AllocElementTreeNodeListHandle(global::OpaqueRecord16* c)
    {
        var handle = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)c = handle.ToInt64();
        return c;
    }

    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Security.SecurityCriticalAttribute()]
    internal static unsafe void FreeElementTreeNodeListHandle(global::OpaqueRecord16* c)
    {
        var handle = new global::System.IntPtr(*(long*)c);
        var handle2 = (global::System.Runtime.InteropServices.GCHandle)handle;
        handle2.Free();
        *(long*)c = 0L;
    }

    /// <summary>
    /// Points the existing handle at the given list by reference, replacing any list it held
    /// before.
    /// </summary>
    [global::System.Security.SecurityCriticalAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static unsafe global::OpaqueRecord16* SetElementTreeNodeList(global::OpaqueRecord16* c, global::System.Collections.Generic.IList<global::BrareRio.DBUtils.ElementTreeNode> t)
    {
        var handle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)c);
        handle.Target = t;
        return c;
    }

    /// <summary>
    /// Makes the first record's handle refer to the same list object that the second record's
    /// handle holds. The list is shared, not duplicated, so a change made through either record is
    /// seen through the other. Both records must hold live handles, and a null target in the second
    /// record leaves the first one null as well.
    /// </summary>
    internal static unsafe global::OpaqueRecord16* CopyElementTreeNodeList(global::OpaqueRecord16* c, global::OpaqueRecord16* r)
    {
        var list = GetElementTreeNodeList(r);
        var handle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)c);
        handle.Target = list;
        return c;
    }

    [global::System.Security.SecuritySafeCriticalAttribute()]
    internal static unsafe global::System.Collections.Generic.IList<global::BrareRio.DBUtils.ElementTreeNode> GetElementTreeNodeList(global::OpaqueRecord16* c)
    {
        var handle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)c);
        return (global::System.Collections.Generic.IList<global::BrareRio.DBUtils.ElementTreeNode>)handle.Target;
    }

    /// <summary>
    /// Starts the filter record with an empty handle, which SetElementTreeFilter fills later.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Security.SecuritySafeCriticalAttribute()]
    internal static unsafe global::OpaqueRecord10* AllocFilterHandle(global::OpaqueRecord10* c)
    {
        var handle = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)c = handle.ToInt64();
        return c;
    }

    [global::System.Security.SecurityCriticalAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static unsafe void FreeFilterHandle(global::OpaqueRecord10* c)
    {
        var handle = new global::System.IntPtr(*(long*)c);
        var handle2 = (global::System.Runtime.InteropServices.GCHandle)handle;
        handle2.Free();
        *(long*)c = 0L;
    }

    /// <summary>
    /// Points the handle at the given filter object; the record holds one filter at a time, and a
    /// later call replaces it.
    /// </summary>
    [global::System.Security.SecurityCriticalAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static unsafe global::OpaqueRecord10* SetElementTreeFilter(global::OpaqueRecord10* c, global::BrareRio.DBUtils.IElementTreeNodeFilter t)
    {
        var handle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)c);
        handle.Target = t;
        return c;
    }
}
