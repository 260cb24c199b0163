/*
 * Connects a Qt positioning dialog and its settings widget to Revit project storage, and also
 * carries the load, unload and exit bookkeeping of the C++ module. Native objects are reached
 * through raw pointers at fixed offsets. The dialog holds its element tree widget at +36 and its
 * settings widget at +40, and the settings widget keeps a GCHandle slot at +48 whose target is the
 * current PositioningSettings. Settings go from the ProjectInformation entity into that handle
 * when the widget initializes, and go back out through WritePositioningSettings and
 * SavePositioningSettings. Exit callbacks are kept in growable, encoded pointer arrays and are
 * appended under a lock. IncrementLockDepth creates that lock's object, and DecrementLockDepth
 * releases it when its depth counter returns to zero.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1 {
    [System.Diagnostics.DebuggerStepThrough, System.Security.SecurityCritical]
    internal static unsafe void FreeHandle(ValueTypeRoot* c) {
        // Only the low 32 bits of the slot are read as the handle value.
        IntPtr intPtr = new IntPtr(*(int*)c);
        GCHandle gCHandle = (GCHandle)intPtr;
        // The slot is zeroed after freeing, so a stale handle value is not left behind for a later
        // read.
        gCHandle.Free();
        *(int*)c = 0;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe System.ValueType GetHandleTarget(ValueTypeRoot* c) {
        // The target is cast to ValueType, so a target of another type throws
        // InvalidCastException, and a handle with no target yields null.
        IntPtr intPtr = new IntPtr(*(int*)c);
        GCHandle gCHandle = (GCHandle)intPtr;
        return (System.ValueType)gCHandle.Target;
    }

    internal static unsafe int ProcessWidgetMetaCall(VelsaTix.Toolbox.Positioning.PositioningSettingsWidget* c, QMetaObject.Call f, int r, void** s) {
        // The base widget first handles the indices it owns and returns the index relative to this
        // class. A negative result means the call was consumed and is passed straight back.
        r = Module1.WidgetMetacall((QWidget*)c, f, r, s);
        if (r < 0) {
            return r;
        }
        // Only method invocations are dispatched here; other call kinds return the base result
        // unchanged.
        if (f == QMetaObject.Call.InvokeMetaMethod) {
            if (r < 5) {
                Module1.PositioningSettingsWidget_qt_static_metacall((QObject*)c, QMetaObject.Call.InvokeMetaMethod, r, s);
            }
            // Subtracting the five local methods rebases the index for any derived class. For
            // example, a remaining index of 3 invokes local method 3 and returns -2, while 6
            // invokes nothing and returns 1.
            r = r - 5;
        }
        return r;
    }

    internal static unsafe int ProcessDialogMetaCall(VelsaTix.Toolbox.Positioning.PositioningDialog* c, QMetaObject.Call f, int r, void** s) {
        // The same dispatch as ProcessWidgetMetaCall, layered on the native dialog base, with two
        // local methods.
        r = Module1.RevitNativeDialogMetacall((BrareRio.UI.Qt.RevitNativeDialog*)c, f, r, s);
        if (r < 0) {
            return r;
        }
        if (f == QMetaObject.Call.InvokeMetaMethod) {
            if (r < 2) {
                Module1.PositioningDialog_qt_static_metacall((QObject*)c, QMetaObject.Call.InvokeMetaMethod, r, s);
            }
            // For example, index 1 invokes local method 1 and returns -1, while index 4 is passed
            // on as 2.
            r = r - 2;
        }
        return r;
    }

    /// <summary>
    /// Returns null both when the project information element has no valid entity for the
    /// POSITIONING schema and when any step throws. Callers treat null as "nothing stored".
    /// </summary>
    internal static VelsaTix.Toolbox.Positioning.PositioningSettings LoadPositioningSettings() {
        VelsaTix.Toolbox.Positioning.PositioningSettings result;
        try {
            Autodesk.Revit.DB.ExtensibleStorage.Schema schema = BrareRio.SchemaProvider.instance().getSchema(BrareRio.SchemaProvider.Schema.POSITIONING);
            Autodesk.Revit.DB.ExtensibleStorage.Entity entity = BrareRio.Application.instance().RevitDocument.ProjectInformation.GetEntity(schema);
            if (!entity.IsValid()) {
                result = null;
            } else {
                // The entity's PositioningSettings field holds a Base64 string that LabUtils
                // deserializes back into the settings object.
                result = BrareRio.DBUtils.LabUtils.DeserializeFromBase64<VelsaTix.Toolbox.Positioning.PositioningSettings>(entity.Get<string>("PositioningSettings"));
            }
        } catch (System.Exception ex) {
            // A failure raises an assertion and is logged, then falls back to null instead of
            // propagating.
            BrareRio.Debug.rvt_assert(false);
            BrareRio.Application.instance().logError("Failed to load Positioning settings from NOD.", ex);
            result = null;
        }
        return result;
    }

    internal static void SavePositioningSettings(VelsaTix.Toolbox.Positioning.PositioningSettings settings) {
        try {
            Autodesk.Revit.DB.ExtensibleStorage.Schema schema = BrareRio.SchemaProvider.instance().getSchema(BrareRio.SchemaProvider.Schema.POSITIONING);
            // A new entity is built each time, and SetEntity replaces any entity of the same
            // schema already on the element. This changes the document, so Revit requires an open
            // transaction; otherwise the exception is caught and logged here.
            Autodesk.Revit.DB.ExtensibleStorage.Entity entity = new Autodesk.Revit.DB.ExtensibleStorage.Entity(schema);
            string value = BrareRio.DBUtils.LabUtils.SerializeToBase64<VelsaTix.Toolbox.Positioning.PositioningSettings>(settings);
            entity.Set<string>("PositioningSettings", value);
            BrareRio.Application.instance().RevitDocument.ProjectInformation.SetEntity(entity);
        } catch (System.Exception ex) {
            // Errors are asserted and logged but not rethrown, so the caller gets no signal that
            // the save failed.
            BrareRio.Debug.rvt_assert(false);
            BrareRio.Application.instance().logError("Failed to save Positioning settings to NOD.", ex);
        }
    }

    internal static unsafe void ReleaseDialog(VelsaTix.Toolbox.Positioning.PositioningDialog* c) {
        Module1.DestroyRevitNativeDialog((BrareRio.UI.Qt.RevitNativeDialog*)c);
    }

    internal static unsafe void ApplyDialogModel(VelsaTix.Toolbox.Positioning.PositioningDialog* c, System.Collections.Generic.IList<BrareRio.DBUtils.ElementTreeNode> model) {
        // The tree widget at dialog offset 36 receives the full model. The category table in the
        // settings widget at offset 40 is then rebuilt from the category nodes of the same list.
        Module1.SetModel((VelsaTix.Toolbox.Positioning.ElementTreeWidget*)(*(int*)((nint)c + 36)), model);
        System.Collections.Generic.HashSet<Autodesk.Revit.DB.BuiltInCategory> cats = Module1.CollectCategories(c, model);
        Module1.PopulateCategoryList((VelsaTix.Toolbox.Positioning.PositioningSettingsWidget*)(*(int*)((nint)c + 40)), cats);
    }

    internal static unsafe VelsaTix.Toolbox.Positioning.PositioningSettings ReadDialogSettings(VelsaTix.Toolbox.Positioning.PositioningDialog* c) {
        // WritePositioningSettings runs before the handle at widget offset 48 is read, so the
        // returned object reflects whatever that call stores there.
        Module1.WritePositioningSettings((VelsaTix.Toolbox.Positioning.PositioningSettingsWidget*)(*(int*)((nint)c + 40)));
        return Module1.GetHandleSettings((SettingsRoot*)(*(int*)((nint)c + 40) + 48));
    }

    internal static unsafe System.Collections.Generic.IList<BrareRio.DBUtils.ElementTreeNode> GetDialogModel(VelsaTix.Toolbox.Positioning.PositioningDialog* c) {
        return Module1.GetElements((VelsaTix.Toolbox.Positioning.ElementTreeWidget*)(*(int*)((nint)c + 36)));
    }

    internal static unsafe void RefreshDialogCategories(VelsaTix.Toolbox.Positioning.PositioningDialog* c) {
        // The elements are re-read from the tree widget rather than taken from a parameter, so the
        // table follows the tree's current contents.
        System.Collections.Generic.IList<BrareRio.DBUtils.ElementTreeNode> value = Module1.GetElements((VelsaTix.Toolbox.Positioning.ElementTreeWidget*)(*(int*)((nint)c + 36)));
        System.Collections.Generic.HashSet<Autodesk.Revit.DB.BuiltInCategory> cats = Module1.CollectCategories(c, value);
        Module1.PopulateCategoryList((VelsaTix.Toolbox.Positioning.PositioningSettingsWidget*)(*(int*)((nint)c + 40)), cats);
    }

    /// <summary>
    /// Only top-level entries are examined, because the list is iterated without descending into
    /// children. Duplicate categories collapse in the set, and an empty model yields an empty set.
    /// </summary>
    internal static unsafe System.Collections.Generic.HashSet<Autodesk.Revit.DB.BuiltInCategory> CollectCategories(VelsaTix.Toolbox.Positioning.PositioningDialog* c, System.Collections.Generic.IList<BrareRio.DBUtils.ElementTreeNode> model) {
        System.Collections.Generic.HashSet<Autodesk.Revit.DB.BuiltInCategory> hashSet = new System.Collections.Generic.HashSet<Autodesk.Revit.DB.BuiltInCategory>();
        System.Collections.Generic.IEnumerator<BrareRio.DBUtils.ElementTreeNode> enumerator = model.GetEnumerator();
        try {
            while (enumerator.MoveNext()) {
                // The as-cast yields null for node types other than CategoryNode, and those nodes
                // are skipped.
                BrareRio.DBUtils.CategoryNode categoryNode = (object)enumerator.Current as BrareRio.DBUtils.CategoryNode;
                if (categoryNode != null) {
                    hashSet.Add(categoryNode.getCategory());
                }
            }
        } finally {
            if (enumerator != null) {
                enumerator.Dispose();
            }
        }
        return hashSet;
    }

    internal static unsafe void PopulateCategoryList(VelsaTix.Toolbox.Positioning.PositioningSettingsWidget* c, System.Collections.Generic.HashSet<Autodesk.Revit.DB.BuiltInCategory> cats) {
        // The table is at widget offset 40. Sorting is switched off while rows are inserted,
        // because an enabled QTableWidget re-sorts rows as items are set, which would move rows
        // during the fill.
        Module1.SetSortingEnabled((QTableWidget*)(*(int*)((nint)c + 40)), false);
        Module1.ClearContents((QTableWidget*)(*(int*)((nint)c + 40)));
        // clearContents removes items but keeps the rows, so the row count is also set to zero
        // before refilling.
        Module1.SetRowCount((QTableWidget*)(*(int*)((nint)c + 40)), 0);
        System.Collections.Generic.HashSet<Autodesk.Revit.DB.BuiltInCategory>.Enumerator enumerator = cats.GetEnumerator();
        if (enumerator.MoveNext()) {
            do {
                Autodesk.Revit.DB.BuiltInCategory current = enumerator.Current;
                Module1.AddCategoryRow(c, current);
            } while (enumerator.MoveNext());
        }
        // HashSet order is unspecified, so the table is sorted ascending on column 1 after
        // filling; an empty set leaves an empty table.
        Module1.SortByColumn((QTableWidget*)(*(int*)((nint)c + 40)), 1, Qt.SortOrder.AscendingOrder);
        Module1.SetSortingEnabled((QTableWidget*)(*(int*)((nint)c + 40)), true);
    }

    internal static unsafe VelsaTix.Toolbox.Positioning.PositioningSettings ReadWidgetSettings(VelsaTix.Toolbox.Positioning.PositioningSettingsWidget* c) {
        return Module1.GetHandleSettings((SettingsRoot*)((nint)c + 48));
    }

    /// <summary>
    /// The handle at offset 48 must already be allocated by AllocateSettingsHandle, because
    /// SetHandleTarget reads it.
    /// </summary>
    internal static unsafe void InitializeWidgetSettings(VelsaTix.Toolbox.Positioning.PositioningSettingsWidget* c) {
        VelsaTix.Toolbox.Positioning.PositioningSettings value = Module1.LoadPositioningSettings();
        if (value != null) {
            Module1.SetHandleTarget((SettingsRoot*)((nint)c + 48), value);
        } else {
            Module1.SetHandleTarget((SettingsRoot*)((nint)c + 48), new VelsaTix.Toolbox.Positioning.PositioningSettings());
            Module1.ResetColumnWidths(c);
        }
    }

    internal static unsafe void SaveWidgetSettings(VelsaTix.Toolbox.Positioning.PositioningSettingsWidget* c) {
        // WritePositioningSettings runs first; then the object held in the widget's handle is
        // persisted to the project.
        Module1.WritePositioningSettings(c);
        Module1.SavePositioningSettings(Module1.GetHandleSettings((SettingsRoot*)((nint)c + 48)));
    }

    /// <summary>
    /// Scope 0 enables the check box at widget offset 36. Scope 1 checks it and disables it so the
    /// user cannot clear it. Any other value asserts and changes nothing.
    /// </summary>
    internal static unsafe void ApplyWidgetScope(VelsaTix.Toolbox.Positioning.PositioningSettingsWidget* c, int scope) {
        byte b;
        if (*(int*)((nint)c + 36) == 0) {
            b = 0;
        } else {
            b = 1;
        }
        // The pointer is asserted non-null and then also tested, so a null pointer only triggers
        // the assertion and the method returns without touching a control.
        BrareRio.Debug.rvt_assert(b != 0);
        uint num = (uint)(*(int*)((nint)c + 36));
        if (num != 0u) {
            if (scope != 0) {
                if (scope != 1) {
                    BrareRio.Debug.rvt_assert(false);
                } else {
                    Module1.SetChecked((QCheckBox*)num, true);
                    Module1.SetEnabled((QCheckBox*)(*(int*)((nint)c + 36)), false);
                }
            } else {
                Module1.SetEnabled((QCheckBox*)num, true);
            }
        }
    }

    internal static unsafe void UpdateWidgetVisibility(VelsaTix.Toolbox.Positioning.PositioningSettingsWidget* c) {
        // The box at offset 32 depends on the box at offset 28. It is enabled only while 28 is
        // checked; otherwise it is unchecked and disabled, so this call never leaves it checked
        // while unavailable.
        if (Module1.IsChecked((QCheckBox*)(*(int*)((nint)c + 28)))) {
            Module1.SetEnabled((QCheckBox*)(*(int*)((nint)c + 32)), true);
        } else {
            Module1.SetChecked((QCheckBox*)(*(int*)((nint)c + 32)), false);
            Module1.SetEnabled((QCheckBox*)(*(int*)((nint)c + 32)), false);
        }
    }

    internal static unsafe void ReleaseItemDelegate(VelsaTix.Toolbox.Positioning.TableItemDelegate* c) {
        Module1.DestroyItemDelegate((QItemDelegate*)c);
    }

    /// <summary>
    /// Allocates an empty normal GCHandle and stores it in the slot. SetHandleTarget and
    /// GetHandleSettings need it to exist, and FreeSettingsHandle must later free it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough, System.Security.SecuritySafeCritical]
    internal static unsafe SettingsRoot* AllocateSettingsHandle(SettingsRoot* c) {
        IntPtr intPtr = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(void**)c = intPtr.ToPointer();
        return c;
    }

    [System.Diagnostics.DebuggerStepThrough, System.Security.SecurityCritical]
    internal static unsafe void FreeSettingsHandle(SettingsRoot* c) {
        IntPtr intPtr = new IntPtr(*(int*)c);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)c = 0;
    }

    /// <summary>
    /// Retargets the existing handle, which keeps the settings object reachable by the garbage
    /// collector until the handle is freed or retargeted.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough, System.Security.SecurityCritical]
    internal static unsafe SettingsRoot* SetHandleTarget(SettingsRoot* c, VelsaTix.Toolbox.Positioning.PositioningSettings t) {
        IntPtr intPtr = new IntPtr(*(int*)c);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Target = t;
        return c;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe VelsaTix.Toolbox.Positioning.PositioningSettings GetHandleSettings(SettingsRoot* c) {
        IntPtr intPtr = new IntPtr(*(int*)c);
        GCHandle gCHandle = (GCHandle)intPtr;
        return (VelsaTix.Toolbox.Positioning.PositioningSettings)gCHandle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe VelsaTix.Toolbox.Positioning.PositioningSettings PeekHandleSettings(SettingsRoot* c) {
        IntPtr intPtr = new IntPtr(*(int*)c);
        GCHandle gCHandle = (GCHandle)intPtr;
        return (VelsaTix.Toolbox.Positioning.PositioningSettings)gCHandle.Target;
    }

    internal static unsafe void RegisterExitCallback() {
        // OnModuleExit is added to the process exit list through _atexit_m, so it runs when that
        // list is processed at exit.
        _atexit_m((delegate*<void>)(&Module1.OnModuleExit));
    }

    internal static bool IsNativeLoaded() {
        // The result is false only when the dllmain reason is 0 or 1 and the vcclrit reason equals
        // uint.MaxValue; every other combination gives true.
        return Module1.__native_dllmain_reason == uint.MaxValue || Module1.__native_vcclrit_reason != uint.MaxValue || (Module1.__native_dllmain_reason != 1u && Module1.__native_dllmain_reason != 0u);
    }

    internal static void ThrowHandlerFailure(System.Exception _Inner, System.Exception nestedException) {
        // Carries both the exception that failed the load and the one raised while handling it.
        throw new CrtImplementationDetails.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", _Inner, nestedException);
    }

    internal static void ThrowModuleLoadError(string errorMessage) {
        throw new CrtImplementationDetails.ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadErrorWithCause(string errorMessage, System.Exception _Inner) {
        throw new CrtImplementationDetails.ModuleLoadException(errorMessage, _Inner);
    }

    internal static void RegisterUnloadHandler(System.EventHandler handler) {
        CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Guid ConvertToGuid(_GUID* guid) {
        // Reads the 16-byte _GUID layout field by field: a 32-bit value at offset 0, 16-bit values
        // at offsets 4 and 6, and single bytes at offsets 8 to 15. These are passed in order to
        // the matching Guid constructor, in the machine's native byte order.
        System.Guid result = new System.Guid((uint)(*(int*)guid), *(ushort*)((byte*)guid + 4), *(ushort*)((byte*)guid + 6), *((byte*)guid + 8), *((byte*)guid + 9), *((byte*)guid + 10), *((byte*)guid + 11), *((byte*)guid + 12), *((byte*)guid + 13), *((byte*)guid + 14), *((byte*)guid + 15));
        return result;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe int KeepAliveCookie(void* cookie) {
        // The cookie is ignored and the result is always 0.
        System.GC.KeepAlive((object)int.MaxValue);
        return 0;
    }

    [System.Security.SecuritySafeCritical]
    internal static bool ShouldRunStartup() {
        // True when native startup is needed and not yet done. It is also true when CRT startup is
        // needed, not yet done, and the native startup state is still uninitialized.
        return (Module1.NeedsNativeStartup() && !Module1.s_nativeStarted) || (Module1.NeedsCrtStartup() && !Module1.s_crtStarted && Module1.__native_startup_state == Module1.__enative_startup_state.__uninitialized);
    }

    internal static bool GetInitializedFlag() {
        return Module1.s_initialized;
    }

    /// <summary>
    /// This and the following reset methods each return one piece of load or unload state to its
    /// starting value. Resetting s_unloadGuard lets OnUnloadRequested act again.
    /// </summary>
    internal static void ResetUnloadCounter() {
        Module1.s_unloadCounter = 0;
    }

    internal static void ResetUnloadGuard() {
        Module1.s_unloadGuard = 0;
    }

    internal static void ClearPendingFlag() {
        Module1.s_pendingFlag = false;
    }

    internal static void ResetLoadProgress() {
        Module1.s_loadProgress = CrtImplementationDetails.Progress.State.idle;
    }

    internal static void ResetInitProgress() {
        Module1.s_initProgress = CrtImplementationDetails.Progress.State.idle;
    }

    internal static void ResetCleanupProgress() {
        Module1.s_cleanupProgress = CrtImplementationDetails.Progress.State.idle;
    }

    internal static void ResetShutdownProgress() {
        Module1.s_shutdownProgress = CrtImplementationDetails.Progress.State.idle;
    }

    [System.Security.SecurityCritical]
    internal static unsafe void FailAppDomainInit(CrtImplementationDetails.LanguageSupport* c) {
        // The context message is set before the step runs, so a failure inside it is reported with
        // this text when LoadNativeModule's handler reads GetContextMessage.
        Module1.SetContextMessage((StringRoot*)c, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        Module1.InitializeDefaultDomain();
    }

    [System.Diagnostics.DebuggerStepThrough, System.Security.SecurityCritical]
    internal static unsafe void RegisterUnloadEvents(CrtImplementationDetails.LanguageSupport* c) {
        // OnUnloadRequested is registered with the module uninitializer, and the message is set
        // first for the same reporting reason.
        Module1.SetContextMessage((StringRoot*)c, "The C++ module failed to load during registration for the unload events.\n");
        Module1.RegisterUnloadHandler(new System.EventHandler(Module1.OnUnloadRequested));
    }

    [System.Security.SecurityCritical]
    internal static void InvokeAppExitCallback() {
        _app_exit_callback();
    }

    [System.Security.SecurityCritical]
    internal static unsafe int RunExitCleanup(void* cookie) {
        // Exit callbacks run first. If a C runtime exit is pending, _cexit then runs and the
        // startup state returns to uninitialized, so a later ShouldRunStartup can see startup as
        // not done; both started flags end false.
        _exit_callback();
        Module1.s_nativeStarted = false;
        if (Module1.s_cexitPending) {
            _cexit();
            Module1.__native_startup_state = Module1.__enative_startup_state.__uninitialized;
            Module1.s_cexitPending = false;
        }
        Module1.s_crtStarted = false;
        return 0;
    }

    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success), System.Security.SecurityCritical, System.Runtime.ConstrainedExecution.PrePrepareMethod]
    internal static void OnUnloadRequested(object source, System.EventArgs arguments) {
        // The interlocked exchange lets only the first caller through while the counter is
        // nonzero. For example, with two domains counted, the count drops to 1 and the exit
        // callback runs, but the default domain is not cleaned up.
        if (Module1.s_unloadCounter != 0 && System.Threading.Interlocked.Exchange(ref Module1.s_unloadGuard, 1) == 0) {
            bool flag = System.Threading.Interlocked.Decrement(ref Module1.s_appDomainCount) == 0;
            Module1.InvokeAppExitCallback();
            if (flag) {
                Module1.CleanupDefaultDomain();
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough, System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success), System.Security.SecurityCritical]
    internal static unsafe void HandleUnloadFailure(CrtImplementationDetails.LanguageSupport* c, System.Exception _Inner) {
        try {
            // This undoes the domain count increment made in LoadNativeModule.
            bool flag = System.Threading.Interlocked.Decrement(ref Module1.s_appDomainCount) == 0;
            Module1.InvokeAppExitCallback();
            if (flag) {
                Module1.CleanupDefaultDomain();
            }
        } catch (System.Exception nestedException) {
            // Any exception raised here is rethrown together with the original load exception. A
            // non-CLS exception is passed on as a null nested exception.
            Module1.ThrowHandlerFailure(_Inner, nestedException);
        } catch {
            Module1.ThrowHandlerFailure(_Inner, null);
        }
    }

    [System.Security.SecurityCritical]
    internal static unsafe CrtImplementationDetails.LanguageSupport* CreateLanguageContext(CrtImplementationDetails.LanguageSupport* c) {
        Module1.AllocateContextHandle((StringRoot*)c);
        return c;
    }

    [System.Security.SecurityCritical]
    internal static unsafe void DestroyLanguageContext(CrtImplementationDetails.LanguageSupport* c) {
        Module1.FreeContextHandle((StringRoot*)c);
    }

    [System.Diagnostics.DebuggerStepThrough, System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success), System.Security.SecurityCritical]
    internal static unsafe void LoadNativeModule(CrtImplementationDetails.LanguageSupport* c) {
        bool flag = false;
        // The increment sits in the finally of an empty try inside a constrained region, so a
        // thread abort cannot fall between incrementing and setting the flag. The flag tells the
        // catch blocks whether that increment must be undone.
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try {
            Module1.SetContextMessage((StringRoot*)c, "The C++ module failed to load.\n");
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try {
            } finally {
                System.Threading.Interlocked.Increment(ref Module1.s_appDomainCount);
                flag = true;
            }
            Module1.InitializeLanguageSupport(c);
        } catch (System.Exception _Inner) {
            if (flag) {
                Module1.HandleUnloadFailure(c, _Inner);
            }
            // The thrown ModuleLoadException carries the context message most recently set by
            // whichever step failed.
            Module1.ThrowModuleLoadErrorWithCause(Module1.GetContextMessage((StringRoot*)c), _Inner);
        } catch {
            if (flag) {
                Module1.HandleUnloadFailure(c, null);
            }
            Module1.ThrowModuleLoadErrorWithCause(Module1.GetContextMessage((StringRoot*)c), null);
        }
    }

    [System.Diagnostics.DebuggerStepThrough, System.Security.SecuritySafeCritical]
    internal static unsafe StringRoot* AllocateContextHandle(StringRoot* c) {
        // Holds the context's message string; it is created empty and later retargeted by
        // SetContextMessage.
        IntPtr intPtr = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(void**)c = intPtr.ToPointer();
        return c;
    }

    [System.Diagnostics.DebuggerStepThrough, System.Security.SecurityCritical]
    internal static unsafe void FreeContextHandle(StringRoot* c) {
        IntPtr intPtr = new IntPtr(*(int*)c);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)c = 0;
    }

    [System.Diagnostics.DebuggerStepThrough, System.Security.SecurityCritical]
    internal static unsafe StringRoot* SetContextMessage(StringRoot* c, string t) {
        // Only the target changes, so the handle allocated by AllocateContextHandle must still be
        // live.
        IntPtr intPtr = new IntPtr(*(int*)c);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Target = t;
        return c;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe string GetContextMessage(StringRoot* c) {
        IntPtr intPtr = new IntPtr(*(int*)c);
        GCHandle gCHandle = (GCHandle)intPtr;
        return (string)gCHandle.Target;
    }

    [System.Diagnostics.DebuggerStepThrough, System.Security.SecurityCritical]
    internal static unsafe System.ValueType GetThreadBufferValue() {
        // Rebuilds a GCHandle from the stored pointer and returns it boxed. If no pointer is
        // stored, it returns null.
        if (Module1.s_threadBuffer != null) {
            IntPtr intPtr = new IntPtr(Module1.s_threadBuffer);
            return (System.ValueType)System.Runtime.InteropServices.GCHandle.FromIntPtr(intPtr);
        }
        return null;
    }

    [System.Diagnostics.DebuggerStepThrough, System.Security.SecurityCritical]
    internal static unsafe void SetThreadBufferValue(object value) {
        // The stored pointer is cleared before AllocateThreadBufferHandle stores a handle for the
        // new value.
        Module1.s_threadBuffer = null;
        Module1.AllocateThreadBufferHandle(value);
    }

    [System.Diagnostics.DebuggerStepThrough, System.Security.SecuritySafeCritical]
    internal static bool HasLockObject() {
        return Module1.GetLockObject() != null;
    }

    /// <summary>
    /// On first use, when no lock object exists, a new object becomes the lock and the depth
    /// restarts at 0; each call then adds one. For example, two calls from empty give depth 2, and
    /// only the second DecrementLockDepth releases the object.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough, System.Security.SecurityCritical]
    internal static void IncrementLockDepth() {
        if (!Module1.HasLockObject()) {
            Module1.SetThreadBufferValue(new object());
            Module1.s_lockDepth = 0;
        }
        Module1.s_lockDepth++;
    }

    [System.Diagnostics.DebuggerStepThrough, System.Security.SecurityCritical]
    internal static void DecrementLockDepth() {
        Module1.s_lockDepth--;
        if (Module1.s_lockDepth == 0) {
            Module1.ReleaseLockObject();
        }
    }

    [System.Diagnostics.DebuggerStepThrough, System.Security.SecurityCritical]
    internal static void EnterLock() {
        // Monitor.Enter throws ArgumentNullException if no lock object exists, so TryEnterLock
        // checks for the object first.
        System.Threading.Monitor.Enter(Module1.GetLockObject());
    }

    [System.Diagnostics.DebuggerStepThrough, System.Security.SecurityCritical]
    internal static void ExitLock() {
        System.Threading.Monitor.Exit(Module1.GetLockObject());
    }

    /// <summary>
    /// Returns false without blocking when there is no lock object; otherwise it waits for the
    /// monitor and returns true.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough, System.Security.SecurityCritical]
    internal static bool TryEnterLock() {
        bool result = false;
        if (Module1.HasLockObject()) {
            Module1.EnterLock();
            result = true;
        }
        return result;
    }

    [System.Diagnostics.DebuggerStepThrough, System.Security.SecurityCritical]
    internal static bool TryExitLock() {
        bool result = false;
        if (Module1.HasLockObject()) {
            Module1.ExitLock();
            result = true;
        }
        return result;
    }

    [System.Diagnostics.DebuggerStepThrough, System.Security.SecurityCritical]
    internal static bool EnterLockAndCheck() {
        Module1.IncrementLockDepth();
        return Module1.HasLockObject();
    }

    [System.Diagnostics.DebuggerStepThrough, System.Security.SecurityCritical]
    internal static void LeaveLockScope() {
        Module1.DecrementLockDepth();
    }

    /// <summary>
    /// Appends func to an encoded array of function pointers. The caller's variables hold the
    /// encoded begin and end pointers and the capacity in four-byte entries. Returns 0 on success,
    /// and -1 when func is null, no lock object exists, or memory runs out.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static unsafe int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e) {
        bool flag = true;
        delegate*<void> added = null;
        if (func == null) {
            return -1;
        }
        int result = -1;
        if (Module1.TryEnterLock() == flag) {
            try {
                try {
                    // Both bounds are stored encoded and must be decoded before any arithmetic.
                    delegate*<void>* begin = (delegate*<void>*)Module1.DecodePointer((void*)(*(int*)__ponexitbegin_e));
                    delegate*<void>* end = (delegate*<void>*)Module1.DecodePointer((void*)(*(int*)__ponexitend_e));
                    // This is the number of bytes in use; shifting it right by 2 gives the number
                    // of used entries.
                    int byteCount = (int)((nint)end - (nint)begin);
                    // The array grows only when the used entries reach the capacity. For example,
                    // capacity 32 with 32 entries (128 bytes) triggers growth.
                    if (*__pexit_list_size - 1u < (uint)byteCount >> 2) {
                        try {
                            uint currentBytes = *__pexit_list_size * 4u;
                            uint growth;
                            // The size doubles, but it grows by at most 2048 bytes. For example,
                            // 128 bytes becomes 256 and capacity 32 becomes 64; from 512 entries
                            // on, each growth adds 512 entries.
                            if (currentBytes < 2048u) {
                                growth = currentBytes;
                            } else {
                                growth = 2048u;
                            }
                            IntPtr block = Marshal.ReAllocHGlobal(new IntPtr((void*)begin), new IntPtr((int)(currentBytes + growth)));
                            // The reallocation may move the block, so end is recomputed from the
                            // new base plus the bytes in use.
                            end = (delegate*<void>*)((nint)block.ToPointer() + byteCount);
                            begin = (delegate*<void>*)block.ToPointer();
                            uint count = *__pexit_list_size;
                            uint extra;
                            if (512u < count) {
                                extra = 512u;
                            } else {
                                extra = count;
                            }
                            *__pexit_list_size = count + extra;
                        } catch (System.OutOfMemoryException) {
                            // If the large growth fails, a smaller attempt adds only 8 bytes, two entries.
                            IntPtr block = Marshal.ReAllocHGlobal(new IntPtr((void*)begin), new IntPtr((int)(*__pexit_list_size * 4u + 8u)));
                            // This fallback keeps the offset of end relative to the new block.
                            end = (delegate*<void>*)((nint)block.ToPointer() - (nint)begin + (nint)end);
                            begin = (delegate*<void>*)block.ToPointer();
                            *__pexit_list_size = *__pexit_list_size + 2u;
                        }
                    }
                    *end = func;
                    // Advances past the four-byte entry just written.
                    end = (delegate*<void>*)((nint)end + 4);
                    // This marks success and is set only after the entry is stored. An
                    // OutOfMemoryException before this point leaves the result at -1.
                    added = func;
                    *(int*)__ponexitbegin_e = (int)Module1.EncodePointer((void*)begin);
                    *(int*)__ponexitend_e = (int)Module1.EncodePointer((void*)end);
                } catch (System.OutOfMemoryException) {
                }
            } finally {
                // The monitor is exited even when growth fails, so a failed append never leaves
                // the lock held.
                Module1.TryExitLock();
            }
            if (added != null) {
                result = 0;
            }
        }
        return result;
    }

    [System.Diagnostics.DebuggerStepThrough, System.Security.SecurityCritical]
    internal static unsafe int _initatexit_m() {
        bool flag = true;
        int result = 0;
        if (Module1.EnterLockAndCheck() == flag) {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            Module1.s_onExitBegin = (delegate*<void>*)Module1.EncodePointer(intPtr.ToPointer());
            Module1.s_onExitEnd = Module1.s_onExitBegin;
            Module1.s_exitListSize = 32u;
            result = 1;
        }
        return result;
    }

    [System.Diagnostics.DebuggerStepThrough, System.Security.SecurityCritical]
    internal static unsafe int _initatexit_app_domain() {
        bool flag = true;
        if (Module1.EnterLockAndCheck() == flag) {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            Module1.__onexitbegin_app_domain = (delegate*<void>*)Module1.EncodePointer(intPtr.ToPointer());
            Module1.__onexitend_app_domain = Module1.__onexitbegin_app_domain;
            Module1.__exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static System.ModuleHandle GetThisModuleHandle() {
        return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
    }

    [System.Security.SecurityCritical, System.Diagnostics.DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken) {
        IntPtr intPtr = Module1.GetThisModuleHandle().ResolveMethodHandle((int)methodToken).GetFunctionPointer();
        return (delegate*<void*>)intPtr.ToPointer();
    }
}
