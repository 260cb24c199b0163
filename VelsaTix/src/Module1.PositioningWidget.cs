/*
 * Groups static helpers for a positioning dialog hosted in Revit: a category filter, Qt meta-call
 * dispatch for the settings widget and the dialog, and helpers that keep GCHandles inside native
 * records so native structures can refer to managed values such as PositioningSettings. Each
 * handle is stored as a 64-bit value in the first eight bytes of its record, so allocation must
 * come before any get, set or free, and free zeroes the slot. The other members track native
 * module startup and teardown through shared static flags and counters. DomainUnload uses
 * Interlocked operations so its exit work runs once, and ctt is reached only when the bza counter
 * drops to zero.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Threading;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using VelsaTix.Toolbox.Positioning;
using b;
using i;
using r;
using BrareRio;
using BrareRio.DBUtils;
using BrareRio.UI.Qt;

internal class Module1
{
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSupportedCategory(BuiltInCategory cat)
    {
        // Switches on the raw integer value. The listed values return false and any other value,
        // including one with no named enum member, returns true.
        switch ((int)cat)
        {
            case -2009645:
            case -2009609:
            case -2009015:
            case -2009014:
            case -2008148:
            case -2008147:
            case -2008146:
            case -2008145:
            case -2008143:
            case -2008142:
            case -2008120:
            case -2008119:
            case -2008106:
            case -2008040:
            case -2008037:
            case -2006070:
            case -2006040:
            case -2006020:
            case -2005100:
            case -2003331:
            case -2003101:
            case -2003100:
            case -2003000:
            case -2001267:
            case -2001220:
            case -2000924:
            case -2000710:
            case -2000700:
            case -2000570:
            case -2000549:
            case -2000547:
            case -2000501:
            case -2000500:
            case -2000400:
            case -2000341:
            case -2000310:
            case -2000304:
            case -2000302:
            case -2000279:
            case -2000278:
            case -2000269:
            case -2000267:
            case -2000262:
            case -2000201:
            case -2000198:
            case -2000197:
            case -2000196:
            case -2000112:
            case -2000111:
            case -2000110:
                return false;
            default:
                return true;
        }
    }

    /// <summary>
    /// Boxes t into a normal GCHandle and writes the handle's IntPtr as a long into the record. The
    /// boxed value stays alive until FreeValueHandle runs, so each allocation needs exactly one
    /// matching free.
    /// </summary>
    internal static unsafe OpaqueRecord06* AllocValueHandle(OpaqueRecord06* c, ValueType t)
    {
        IntPtr t2 = (IntPtr)GCHandle.Alloc(t);
        *(long*)c = t2.ToInt64();
        return c;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeValueHandle(OpaqueRecord06* c)
    {
        // The slot must hold a live handle from AllocValueHandle. Converting the zero left behind
        // by an earlier free throws InvalidOperationException.
        IntPtr c2 = new IntPtr(*(long*)c);
        GCHandle value = (GCHandle)c2;
        // The slot is zeroed after Free, so a later read fails at the conversion instead of using
        // a released handle.
        value.Free();
        *(long*)c = 0L;
    }

    [SecuritySafeCritical]
    internal static unsafe ValueType GetValueHandleTarget(OpaqueRecord06* c)
    {
        IntPtr c2 = new IntPtr(*(long*)c);
        GCHandle value = (GCHandle)c2;
        // The target comes back as a boxed ValueType, and the caller has to unbox it to the
        // concrete struct type.
        return (ValueType)value.Target;
    }

    internal static unsafe int PositioningSettingsWidgetMetacall(PositioningSettingsWidget* c, QMetaObject.Call f, int r, void** s)
    {
        // This follows the Qt metacall convention. The base call cxq handles the indices that
        // belong to QWidget and returns the remainder, and a negative result means the call was
        // already handled.
        r = cxq((QWidget*)c, f, r, s);
        if (r < 0)
        {
            return r;
        }

        if (f == QMetaObject.Call.InvokeMetaMethod)
        {
            // For InvokeMetaMethod, the first five remaining indices belong to this widget and go
            // to cpj. Subtracting 5 passes the rest on. For example, r=7 skips cpj and returns 2,
            // while r=3 calls cpj and returns -2.
            if (r < 5)
            {
                cpj((QObject*)c, QMetaObject.Call.InvokeMetaMethod, r, s);
            }

            r -= 5;
        }

        return r;
    }

    internal static unsafe int PositioningDialogMetacall(PositioningDialog* c, QMetaObject.Call f, int r, void** s)
    {
        r = cxm((RevitNativeDialog*)c, f, r, s);
        if (r < 0)
        {
            return r;
        }

        if (f == QMetaObject.Call.InvokeMetaMethod)
        {
            // This dialog owns two method indices. For example, r=1 is passed to cpo and returns
            // -1, while r=4 skips cpo and returns 2 for a derived class.
            if (r < 2)
            {
                cpo((QObject*)c, QMetaObject.Call.InvokeMetaMethod, r, s);
            }

            r -= 2;
        }

        return r;
    }

    internal static unsafe void DisposePositioningDialog(PositioningDialog* c)
    {
        cuy((RevitNativeDialog*)c);
    }

    internal static unsafe System.Collections.Generic.HashSet<BuiltInCategory> CollectCategories(PositioningDialog* c, System.Collections.Generic.IList<ElementTreeNode> model)
    {
        // Keeps only the CategoryNode entries of the model and collects their distinct categories.
        // Other node kinds are skipped, and an empty model gives an empty set.
        System.Collections.Generic.HashSet<BuiltInCategory> hashSet = new System.Collections.Generic.HashSet<BuiltInCategory>();
        foreach (ElementTreeNode item in model)
        {
            if (item is CategoryNode categoryNode)
            {
                hashSet.Add(categoryNode.getCategory());
            }
        }

        return hashSet;
    }

    internal static unsafe void DisposeTableItemDelegate(TableItemDelegate* c)
    {
        cyc((QItemDelegate*)c);
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe OpaqueRecord07* AllocSettingsHandle(OpaqueRecord07* c)
    {
        // Allocates a handle with a null target so the slot exists before SetSettingsHandleTarget
        // fills it. GetSettingsHandleTarget returns null until then.
        IntPtr t = (IntPtr)GCHandle.Alloc(null);
        *(long*)c = t.ToInt64();
        return c;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeSettingsHandle(OpaqueRecord07* c)
    {
        IntPtr c2 = new IntPtr(*(long*)c);
        GCHandle value = (GCHandle)c2;
        value.Free();
        *(long*)c = 0L;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe OpaqueRecord07* SetSettingsHandleTarget(OpaqueRecord07* c, PositioningSettings t)
    {
        IntPtr c2 = new IntPtr(*(long*)c);
        GCHandle value = (GCHandle)c2;
        // Replaces the target in place. The handle value in the record does not change, so native
        // holders of the slot need no update.
        value.Target = t;
        return c;
    }

    [SecuritySafeCritical]
    internal static unsafe PositioningSettings GetSettingsHandleTarget(OpaqueRecord07* c)
    {
        IntPtr c2 = new IntPtr(*(long*)c);
        GCHandle value = (GCHandle)c2;
        return (PositioningSettings)value.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe PositioningSettings PeekSettingsHandleTarget(OpaqueRecord07* c)
    {
        // Uses the same code as GetSettingsHandleTarget and returns null if no settings were set.
        IntPtr c2 = new IntPtr(*(long*)c);
        GCHandle value = (GCHandle)c2;
        return (PositioningSettings)value.Target;
    }

    internal static unsafe void RegisterExitHandler()
    {
        // Registers csp with _atexit_m so that it runs at exit.
        _atexit_m(&csp);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsOutsideDllMain()
    {
        // Returns true when the DllMain reason is still uint.MaxValue, when
        // __native_vcclrit_reason has been set, or when the recorded reason is neither 1 nor 0.
        // Reason 0 or 1 with no vcclrit reason gives false.
        return __native_dllmain_reason == uint.MaxValue || __native_vcclrit_reason != uint.MaxValue || (__native_dllmain_reason != 1u && __native_dllmain_reason != 0);
    }

    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
    {
        throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void ThrowModuleLoadException(string errorMessage)
    {
        throw new ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
    {
        throw new ModuleLoadException(errorMessage, innerException);
    }

    internal static void RegisterModuleUninitializer(EventHandler handler)
    {
        ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    [SecuritySafeCritical]
    internal static unsafe int KeepAliveCallback(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        // Always returns 0.
        return 0;
    }

    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsNativeInitialization()
    {
        // Because && binds tighter than ||, this reads as (csy() && !byw) || (csz() && !byz && the
        // state is uninitialized).
        return csy() && !byw || csz() && !byz && __native_startup_state == __enative_startup_state.__uninitialized;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsRuntimeInitialized()
    {
        return byy;
    }

    internal static void ResetPendingCount()
    {
        // Each Reset method below puts one static field back to its starting value, which is zero,
        // false or Progress.State.Uninitialized.
        PendingCount = 0;
    }

    internal static void ResetRetryCount()
    {
        RetryCount = 0;
    }

    internal static void ResetIsReady()
    {
        IsReady = false;
    }

    internal static void ResetCurrentProgressState()
    {
        CurrentProgressState = Progress.State.Uninitialized;
    }

    internal static void ResetLastProgressState()
    {
        LastProgressState = Progress.State.Uninitialized;
    }

    internal static void ResetTargetProgressState()
    {
        TargetProgressState = Progress.State.Uninitialized;
    }

    internal static void ResetPreviousProgressState()
    {
        PreviousProgressState = Progress.State.Uninitialized;
    }

    [SecurityCritical]
    internal static unsafe void InitializeDefaultDomain(LanguageSupport* c)
    {
        // The failure message is stored in the record before ctc runs, so it is already set if ctc
        // throws.
        SetHandleTarget((OpaqueRecord20*)c, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        ctc();
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void InitializeUninitializer(LanguageSupport* c)
    {
        // The message for unload registration is stored first, then DomainUnload is registered
        // with the module uninitializer.
        SetHandleTarget((OpaqueRecord20*)c, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(DomainUnload);
    }

    [SecurityCritical]
    internal static void InvokeAppExitCallback()
    {
        _app_exit_callback();
    }

    [SecurityCritical]
    internal static unsafe int NativeExitCallback(void* cookie)
    {
        // Clears byw after the exit callback. If bzd is set, it runs _cexit and puts the startup
        // state back to uninitialized so NeedsNativeInitialization can report true again.
        _exit_callback();
        byw = false;
        if (bzd)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            bzd = false;
        }
        byz = false;
        return 0;
    }

    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    internal static void DomainUnload(object source, EventArgs arguments)
    {
        // Acts only when PendingCount is nonzero. Exchange sets RetryCount to 1, and only the
        // caller that saw 0 enters, so repeated unload events run this body once until
        // ResetRetryCount clears it.
        if (PendingCount != 0 && Interlocked.Exchange(ref RetryCount, 1) == 0)
        {
            // bza is decremented atomically, so exactly one caller sees zero. That caller runs ctt
            // after its own app exit callback.
            bool isLastAppDomain = Interlocked.Decrement(ref bza) == 0;
            InvokeAppExitCallback();
            if (isLastAppDomain)
            {
                ctt();
            }
        }
    }
}
