/*
 * Static helpers that work on a native formwork dialog through raw pointers. DispatchMetaCall
 * passes Qt meta-calls to the base dialog first, then handles one method slot of its own.
 * PushDataToDialog and ReadDataFromDialog copy the same five values between a DialogData object
 * and child widgets found at fixed byte offsets.
 */
using System;
using VelsaTix.Toolbox;
using VelsaTix.Toolbox.Formwork;
using BrareRio.UI;
using BrareRio.UI.Qt;

internal partial class Module1
{
    internal static unsafe int DispatchMetaCall(FormworkDlg* c, QMetaObject.Call f, Int32 r, void** s)
    {
        // The base dialog uses up its own method indices and returns what remains; a negative
        // result means the call is already handled.
        r = RevitNativeDialogMetacall((RevitNativeDialog*)c, f, r, s);
        if ((r < 0))
            return r;
        if ((f == QMetaObject.Call.InvokeMetaMethod))
        {
            // After the base's indices, only index 0 belongs here: r=0 invokes it and returns -1,
            // while r=3 becomes 2 for a subclass.
            if ((r < 1))
                FormworkDlg_qt_static_metacall((QObject*)c, QMetaObject.Call.InvokeMetaMethod, r, s);
            r = (r - 1);
        }
        return r;
    }

    internal static unsafe void ReleaseDialog(FormworkDlg* c)
    {
        DestroyRevitNativeDialog((RevitNativeDialog*)c);
    }

    internal static unsafe void PushDataToDialog(FormworkDlg* c, DialogData data)
    {
        // Offsets 44–56 hold the four numeric edits and 60 holds the selection widget;
        // ReadDataFromDialog reads the same offsets.
        SetDoubleEditValue(*(SOF_QT_DoubleEdit**)((byte*)c + 44), data.WallsMinimunValue);
        SetDoubleEditValue(*(SOF_QT_DoubleEdit**)((byte*)c + 48), data.FloorsMinimunValue);
        SetDoubleEditValue(*(SOF_QT_DoubleEdit**)((byte*)c + 52), data.BeamsMinimunValue);
        SetDoubleEditValue(*(SOF_QT_DoubleEdit**)((byte*)c + 56), data.AngleTolerance);
        Int32 scope;
        if ((data.SelectedElementsOnly != false))
            scope = 1;
        else
            scope = 0;
        SetSelectionScope(*(ElementSelectionWidget**)((byte*)c + 60), (ElementSelectionWidget.Scope)scope);
    }

    internal static unsafe void ReadDataFromDialog(FormworkDlg* c, DialogData data)
    {
        data.WallsMinimunValue = DoubleEditValue(*(SOF_QT_DoubleEdit**)((byte*)c + 44));
        data.FloorsMinimunValue = DoubleEditValue(*(SOF_QT_DoubleEdit**)((byte*)c + 48));
        data.BeamsMinimunValue = DoubleEditValue(*(SOF_QT_DoubleEdit**)((byte*)c + 52));
        data.AngleTolerance = DoubleEditValue(*(SOF_QT_DoubleEdit**)((byte*)c + 56));
        // Any scope other than SC_SELECTION reads back as false.
        Boolean scope = GetSelectionScope(*(ElementSelectionWidget**)((byte*)c + 60)) == ElementSelectionWidget.Scope.SC_SELECTION;
        data.SelectedElementsOnly = scope;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CanNavigateTree(MyOptionCollector* c, SOF_QT_TreeDialog* treeDialog, Int32 whereTo)
    {
        // Every target is accepted; whereTo is not checked.
        return true;
    }

    internal static unsafe void ReleaseOptionCollector(MyOptionCollector* c)
    {
        DestroyOptionCollector((SOF_QT_OptionCollector*)c);
    }

}
