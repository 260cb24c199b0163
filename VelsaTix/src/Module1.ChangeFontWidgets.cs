/*
 * Stores managed objects (a Revit Document, filter and material dictionaries, a
 * FamilyDocumentCollector) inside native records, and routes Qt meta-calls and destruction for
 * several dialogs and widgets. Each record's first 8 bytes hold a GCHandle written as a long.
 * Allocate methods fill that slot, getters cast the slot back to a GCHandle and cast its Target to
 * the expected type, and free methods release the handle and zero the slot. A record must be
 * allocated before it is read and freed exactly once. The dispatch methods call a base routine
 * first and then handle the dialog's own meta-methods.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using VelsaTix.Toolbox;
using VelsaTix.Toolbox.ChangeFontCmd;
using VelsaTix.Toolbox.FamilyGenerator;
using VelsaTix.Toolbox.Formwork;
using VelsaTix.UI;
using VelsaTix.UI.detail;
using BrareRio.DBUtils;
using BrareRio.UI.Qt;
using BrareRio.Utils;
using std;

internal partial class Module1
{
	/// <summary>
	/// Native deallocator that the release helpers below pass raw pointers to; it takes only the
	/// pointer.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void delete(void* pointer);

	[SecuritySafeCritical]
	internal unsafe static IElementTreeNodeFilter UnwrapElementTreeNodeFilter(OpaqueRecord10* handle)
	{
		IntPtr pIElementTreeNodeFilter;
		GCHandle gCHandle;
		// Reads the 8-byte slot as a handle value; the cast on the return line throws
		// InvalidCastException if the target is not an IElementTreeNodeFilter.
		pIElementTreeNodeFilter = new IntPtr(*(long*)handle);
		gCHandle = (GCHandle)pIElementTreeNodeFilter;
		return (IElementTreeNodeFilter)gCHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeObjectHandle(OpaqueRecord11* handle)
	{
		IntPtr pDictionary;
		GCHandle gCHandle;
		pDictionary = new IntPtr(*(long*)handle);
		gCHandle = (GCHandle)pDictionary;
		// After Free the slot is zeroed, so a second free call fails on the zero handle instead of
		// releasing it twice.
		gCHandle.Free();
		*(long*)handle = 0L;
	}

	[SecuritySafeCritical]
	internal unsafe static Dictionary<string, IElementFilterDefinition> UnwrapFilterDefinitions(OpaqueRecord11* handle)
	{
		IntPtr pDictionary;
		GCHandle gCHandle;
		pDictionary = new IntPtr(*(long*)handle);
		gCHandle = (GCHandle)pDictionary;
		return (Dictionary<string, IElementFilterDefinition>)gCHandle.Target;
	}

	/// <summary>
	/// The count argument is ignored and the whole block goes to the native delete.
	/// </summary>
	internal unsafe static void ReleaseFilterWidgetManagerPointer(NativeRefCopier* _This, FilterWidgetManager** _Ptr, ulong __unnamed001)
	{
		Module1.delete((void*)_Ptr);
	}

	/// <summary>
	/// Reinterprets the node pointer with no offset, so both pointers hold the same address.
	/// </summary>
	internal unsafe static TreeNodeStorage._Node** ToNodeDoublePointer(TreeNodeStorage._Node* _Pnode)
	{
		return (TreeNodeStorage._Node**)_Pnode;
	}

	internal unsafe static void ReleaseNode(NodeAllocator* _This, TreeNodeStorage._Node* _Ptr, ulong __unnamed001)
	{
		Module1.delete((void*)_Ptr);
	}

	/// <summary>
	/// Copies the 8-byte pointer stored at _Src into the slot at _Pdest; with a null destination
	/// nothing is copied.
	/// </summary>
	internal unsafe static void CopyConstructTreeWidgetItem(NativeRefCopierWide* _Alval, QTreeWidgetItem** _Pdest, QTreeWidgetItem** _Src)
	{
		bool flag;
		flag = false;
		try
		{
			if (_Pdest == null)
			{
				flag = true;
			}
			else
			{
				*(long*)_Pdest = *(long*)_Src;
				// Both paths set the flag, so the cleanup in the finally block runs only if the
				// copy throws.
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				Module1.delete((void*)_Pdest, (void*)_Pdest);
			}
		}
	}

	/// <summary>
	/// Placement form with an empty body, so the cleanup call in CopyConstructTreeWidgetItem
	/// releases nothing.
	/// </summary>
	internal unsafe static void delete(void* pointer, void* place)
	{
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeDictionaryHandle(OpaqueRecord13* handle)
	{
		IntPtr pDictionary;
		GCHandle gCHandle;
		pDictionary = new IntPtr(*(long*)handle);
		gCHandle = (GCHandle)pDictionary;
		gCHandle.Free();
		*(long*)handle = 0L;
	}

	internal unsafe static void DisposeSimpleProfile(ELBENOR_CSimpleProfile* profile)
	{
	}

	/// <summary>
	/// Example: if the base call returns 1 for InvokeMetaMethod, 1 &lt; 2 so clu runs with id 1 and
	/// -1 is returned. A base result of 3 becomes 1 for a further class, and a negative result is
	/// passed through unchanged.
	/// </summary>
	internal unsafe static int DispatchSectionTypeDialogMessage(SectionTypeDialog* dialog, QMetaObject.Call call, int id, void** arguments)
	{
		id = Module1.cxm((RevitNativeDialog*)dialog, call, id, arguments);
		if (id >= 0)
		{
			if (call == QMetaObject.Call.InvokeMetaMethod)
			{
				if (id < 2)
				{
					Module1.clu((QObject*)dialog, QMetaObject.Call.InvokeMetaMethod, id, arguments);
				}
				id = id + -2;
			}
		}
		return id;
	}

	internal unsafe static void SetMaterialComboFilter(MaterialCombo* combo, IList<StructuralMaterialType> filter)
	{
		Module1.cml(combo, filter);
	}

	/// <summary>
	/// GCHandle.Alloc makes a normal handle that keeps the Document alive until FreeDocumentHandle
	/// releases it; the record pointer is returned so the call can be chained.
	/// </summary>
	internal unsafe static OpaqueRecord01* AllocateDocumentHandle(OpaqueRecord01* handle, Document _this)
	{
		IntPtr pDocument;
		pDocument = (IntPtr)GCHandle.Alloc(_this);
		*(long*)handle = pDocument.ToInt64();
		return handle;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeDocumentHandle(OpaqueRecord01* handle)
	{
		IntPtr pDocument;
		GCHandle gCHandle;
		pDocument = new IntPtr(*(long*)handle);
		gCHandle = (GCHandle)pDocument;
		gCHandle.Free();
		*(long*)handle = 0L;
	}

	[SecuritySafeCritical]
	internal unsafe static Document GetDocumentFromHandle(OpaqueRecord01* handle)
	{
		IntPtr pDocument;
		GCHandle gCHandle;
		pDocument = new IntPtr(*(long*)handle);
		gCHandle = (GCHandle)pDocument;
		return (Document)gCHandle.Target;
	}

	/// <summary>
	/// Same scheme for the category-to-material dictionary; release it with FreeDictionaryHandle,
	/// which reads the same record type.
	/// </summary>
	internal unsafe static OpaqueRecord13* AllocateCategoryMaterialHandle(OpaqueRecord13* handle, Dictionary<CategoryScope, Material> materials)
	{
		IntPtr pDictionary;
		pDictionary = (IntPtr)GCHandle.Alloc(materials);
		*(long*)handle = pDictionary.ToInt64();
		return handle;
	}

	[SecuritySafeCritical]
	internal unsafe static Dictionary<CategoryScope, Material> GetCategoryMaterialMap(OpaqueRecord13* handle)
	{
		IntPtr pDictionary;
		GCHandle gCHandle;
		pDictionary = new IntPtr(*(long*)handle);
		gCHandle = (GCHandle)pDictionary;
		return (Dictionary<CategoryScope, Material>)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal unsafe static Dictionary<CategoryScope, Material> GetCategoryMaterialLookup(OpaqueRecord13* handle)
	{
		IntPtr pDictionary;
		GCHandle gCHandle;
		pDictionary = new IntPtr(*(long*)handle);
		gCHandle = (GCHandle)pDictionary;
		return (Dictionary<CategoryScope, Material>)gCHandle.Target;
	}

	/// <summary>
	/// Accepts a meta-call and does nothing, so no slot is invoked and nothing is returned.
	/// </summary>
	internal unsafe static void NoOpMetaCall(QObject* target, QMetaObject.Call call, int id, void** arguments)
	{
	}

	/// <summary>
	/// Only the base dispatch runs; this widget adds no meta-methods, so the id is not offset.
	/// </summary>
	internal unsafe static int DispatchFontPropertyWidgetMessage(FontPropertyWidget* widget, QMetaObject.Call call, int id, void** arguments)
	{
		id = Module1.cxq((QWidget*)widget, call, id, arguments);
		return id;
	}

	internal unsafe static int DispatchChangeFontDialogMessage(ChangeFontDialog* dialog, QMetaObject.Call call, int id, void** arguments)
	{
		id = Module1.cxm((RevitNativeDialog*)dialog, call, id, arguments);
		if (id >= 0)
		{
			if (call == QMetaObject.Call.InvokeMetaMethod)
			{
				if (id < 2)
				{
					Module1.cnb((QObject*)dialog, QMetaObject.Call.InvokeMetaMethod, id, arguments);
				}
				id = id + -2;
			}
		}
		return id;
	}

	internal unsafe static void OnFontTreeCurrentItemChanged(ChangeFontDialog* dialog, ElementTreeWidgetItem* current, ElementTreeWidgetItem* previous)
	{
	}

	internal unsafe static void DestroyFontPropertyWidget(FontPropertyWidget* widget)
	{
		Module1.cxj((QWidget*)widget);
	}

	/// <summary>
	/// Allocating with a null target reserves a valid handle in the slot, so
	/// SetFamilyCollectorHandleTarget can fill it later without a new allocation.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static OpaqueRecord02* AllocateEmptyFamilyCollectorHandle(OpaqueRecord02* handle)
	{
		IntPtr pFamilyDocumentCollector;
		pFamilyDocumentCollector = (IntPtr)GCHandle.Alloc(null);
		*(long*)handle = pFamilyDocumentCollector.ToInt64();
		return handle;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeFamilyCollectorHandle(OpaqueRecord02* handle)
	{
		IntPtr pFamilyDocumentCollector;
		GCHandle gCHandle;
		pFamilyDocumentCollector = new IntPtr(*(long*)handle);
		gCHandle = (GCHandle)pFamilyDocumentCollector;
		gCHandle.Free();
		*(long*)handle = 0L;
	}

	/// <summary>
	/// Replaces the target of the existing handle in place; the slot must already hold a live
	/// handle, because a zero slot makes the cast throw.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static OpaqueRecord02* SetFamilyCollectorHandleTarget(OpaqueRecord02* handle, FamilyDocumentCollector _Right)
	{
		IntPtr pFamilyDocumentCollector;
		GCHandle gCHandle;
		pFamilyDocumentCollector = new IntPtr(*(long*)handle);
		gCHandle = (GCHandle)pFamilyDocumentCollector;
		gCHandle.Target = _Right;
		return handle;
	}

	[SecuritySafeCritical]
	internal unsafe static FamilyDocumentCollector GetFamilyDocumentCollector(OpaqueRecord02* handle)
	{
		IntPtr pFamilyDocumentCollector;
		GCHandle gCHandle;
		pFamilyDocumentCollector = new IntPtr(*(long*)handle);
		gCHandle = (GCHandle)pFamilyDocumentCollector;
		return (FamilyDocumentCollector)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal unsafe static FamilyDocumentCollector ReadFamilyDocumentCollector(OpaqueRecord02* handle)
	{
		IntPtr pFamilyDocumentCollector;
		GCHandle gCHandle;
		pFamilyDocumentCollector = new IntPtr(*(long*)handle);
		gCHandle = (GCHandle)pFamilyDocumentCollector;
		return (FamilyDocumentCollector)gCHandle.Target;
	}

	/// <summary>
	/// This dialog has one own meta-method: only id 0 is invoked, and 1 is subtracted so a base
	/// result of 0 becomes -1.
	/// </summary>
	internal unsafe static int DispatchFormworkDialogMessage(FormworkDlg* dialog, QMetaObject.Call call, int id, void** arguments)
	{
		id = Module1.cxm((RevitNativeDialog*)dialog, call, id, arguments);
		if (id >= 0)
		{
			if (call == QMetaObject.Call.InvokeMetaMethod)
			{
				if (id < 1)
				{
					Module1.cob((QObject*)dialog, QMetaObject.Call.InvokeMetaMethod, id, arguments);
				}
				id = id + -1;
			}
		}
		return id;
	}

	internal unsafe static void DestroyFormworkDialog(FormworkDlg* dialog)
	{
		Module1.cuy((RevitNativeDialog*)dialog);
	}

	/// <summary>
	/// Returns true for every collector, dialog and whereTo value.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CanHandleTreeDialog(MyOptionCollector* collector, ELBENOR_QT_TreeDialog* treeDialog, int whereTo)
	{
		return true;
	}

	internal unsafe static void DestroyOptionCollector(MyOptionCollector* collector)
	{
		// The collector is passed to den as its option-collector type.
		Module1.den((ELBENOR_QT_OptionCollector*)collector);
	}
}
