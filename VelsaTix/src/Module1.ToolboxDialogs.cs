/*
 * Connects Qt widget structs used by several toolbox dialogs (constraint setting, dimensioning,
 * element tagging and view selection) to the managed Revit data they show. Managed objects are
 * reached from native structs through GCHandle slots kept as 32-bit integers. Allocate or set
 * routines create a handle, get routines cast its Target back, and free routines release it and
 * zero the slot, so a slot must be allocated before it is read and freed only once. Meta-call
 * dispatchers let the base class consume its own method indices first, invoke the class's own low
 * indices, and then subtract the class's method count so the index stays relative for derived
 * classes. The remaining routines move dialog state between widgets and data objects.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1 {

 /// <summary>
 /// Builds the managed string by reading the UTF-16 buffer from GetUtf16 up to its first null
 /// character, so the buffer must be null-terminated.
 /// </summary>
 internal static unsafe string ToManagedString(QString* qstring)
{
    return new string((char*)GetUtf16(qstring));
}

/// <summary>
/// The base widget call runs first and returns the index rebased past the base class's methods; a
/// negative result means the base consumed the call and it is returned at once. Only for
/// InvokeMetaMethod are the two lowest remaining indices this class's own: r=1 invokes the second
/// method and returns -1, while r=5 is left alone and returns 3 for the next level. Other call
/// kinds pass through with r unchanged.
/// </summary>
internal static unsafe int DispatchElementsWidgetMetaCall(VelsaTix.Toolbox.ConstraintSetter.ElementsWidget* c, QMetaObject.Call f, int r, void** s)
{
    r = WidgetMetacall((QWidget*)c, f, r, s);
    if (r < 0 ) {
        return r;
    }
    if ((f == QMetaObject.Call.InvokeMetaMethod)) {
        
        if (r < 2 ) {
            InvokeElementsWidgetMethod((QObject*)c, QMetaObject.Call.InvokeMetaMethod, r, s);
        }
        // Subtracting happens even when the method was invoked here, so a handled call always
        // leaves a negative index.
        r -= 2;
    }
    return r;
}

/// <summary>
/// Same dispatch pattern on a group-box base with one own method: r=0 invokes it and returns -1,
/// and r=3 returns 2.
/// </summary>
internal static unsafe int DispatchConstraintsWidgetGroupMetaCall(VelsaTix.Toolbox.ConstraintSetter.ConstraintsWidgetGroup* c, QMetaObject.Call f, int r, void** s)
{
    r = GroupBoxMetacall((QGroupBox*)c, f, r, s);
    if (r < 0 ) {
        return r;
    }
    if ((f == QMetaObject.Call.InvokeMetaMethod)) {
        
        if (r < 1 ) {
            InvokeConstraintsWidgetGroupMethod((QObject*)c, QMetaObject.Call.InvokeMetaMethod, r, s);
        }
        r -= 1;
    }
    return r;
}

/// <summary>
/// Ignores every argument and does nothing for any call kind.
/// </summary>
internal static unsafe void HandleBaseMetaCall(QObject* c, QMetaObject.Call f, int r, void** s)
{
}

/// <summary>
/// Declares no methods of its own, so the base widget's rebased index is returned unchanged for
/// every call kind.
/// </summary>
internal static unsafe int DispatchConstraintsWidgetMetaCall(VelsaTix.Toolbox.ConstraintSetter.ConstraintsWidget* c, QMetaObject.Call f, int r, void** s)
{
    r = WidgetMetacall((QWidget*)c, f, r, s);
    return r;
}

/// <summary>
/// Dispatches through the native dialog base and owns two methods: r=0 or r=1 are invoked here, and
/// every InvokeMetaMethod result is lowered by 2.
/// </summary>
internal static unsafe int DispatchNativeDialogMetaCall(VelsaTix.Toolbox.ConstraintSetter.NativeDialog* c, QMetaObject.Call f, int r, void** s)
{
    r = RevitNativeDialogMetacall((BrareRio.UI.Qt.RevitNativeDialog*)c, f, r, s);
    if (r < 0 ) {
        return r;
    }
    if ((f == QMetaObject.Call.InvokeMetaMethod)) {
        
        if (r < 2 ) {
            InvokeNativeDialogMethod((QObject*)c, QMetaObject.Call.InvokeMetaMethod, r, s);
        }
        r -= 2;
    }
    return r;
}

/// <summary>
/// Rebuilds map as structural type, then the runtime class of the instance's FamilySymbol, then the
/// instances. Elements that are not FamilyInstance are skipped. For example, two beams and one
/// column whose symbols share a class give map[Beam][thatClass] = [b1, b2] and
/// map[Column][thatClass] = [c1]. The key is the symbol's CLR type and not the symbol itself, so
/// different symbols of the same class share one list.
/// </summary>
internal static unsafe void GroupElementsByStructuralType(VelsaTix.Toolbox.ConstraintSetter.ElementsWidget* c, System.Collections.Generic.IList<Autodesk.Revit.DB.Element> elements, System.Collections.Generic.Dictionary<Autodesk.Revit.DB.Structure.StructuralType, System.Collections.Generic.Dictionary<Type, System.Collections.Generic.IList<Autodesk.Revit.DB.Element>>> map)
{
    System.Collections.Generic.Dictionary<Type, System.Collections.Generic.IList<Autodesk.Revit.DB.Element>> dictionary;
    System.Collections.Generic.List<Autodesk.Revit.DB.Element> list;
    Autodesk.Revit.DB.Structure.StructuralType item;
    
    dictionary = null;
    list = null;
    // Clearing first means groups from an earlier call never mix with the new result; inner
    // dictionaries are always created anew.
    map.Clear();
    System.Collections.Generic.IEnumerator<Autodesk.Revit.DB.Element> enumerator = elements.GetEnumerator();
    try
    {
        while (enumerator.MoveNext()) {
            Autodesk.Revit.DB.FamilyInstance element;
            Autodesk.Revit.DB.Element element2 = enumerator.Current;
            
            // An ArgumentException raised while reading this element skips only that element, and
            // the loop goes on with the next.
            try
            {
                element = element2 as Autodesk.Revit.DB.FamilyInstance;
                if ((element != null)) {
                    Autodesk.Revit.DB.FamilySymbol symbol = element.Symbol;
                    item = element.StructuralType;
                    switch (item)
                    {
                    // These two kinds are excluded before any map entry is made, so they never
                    // leave an empty bucket. The continue applies to the enclosing while loop.
                    case Autodesk.Revit.DB.Structure.StructuralType.NonStructural:
                    case Autodesk.Revit.DB.Structure.StructuralType.UnknownFraming:
                        continue;
                    }
                    if (!map.TryGetValue(item, out dictionary)) {
                        dictionary = new System.Collections.Generic.Dictionary<Type, System.Collections.Generic.IList<Autodesk.Revit.DB.Element>>();
                        map.Add(item, dictionary);
                    }
                    System.Collections.Generic.IList<Autodesk.Revit.DB.Element> list2 = list;
                    // TryGetValue writes list2 on both outcomes. On a miss, a new list is
                    // registered under the symbol's type and then used for the add.
                    if (!dictionary.TryGetValue(symbol.GetType(), out list2)) {
                        list = new System.Collections.Generic.List<Autodesk.Revit.DB.Element>();
                        dictionary.Add(symbol.GetType(), list);
                        list2 = list;
                    }
                    list2.Add(element);
                }
            }
            catch (System.ArgumentException)
            {
                continue;
            }
        }
    }
    finally
    {
        // The enumerator is disposed even when the loop leaves by an exception that is not caught
        // above.
        if (enumerator != null) {
            enumerator.Dispose();
        }
    }
}

/// <summary>
/// Scope 1 selects the one-set map, and any other value selects the all-set map, which matches the
/// branch in SetScope.
/// </summary>
internal static unsafe System.Collections.Generic.Dictionary<Autodesk.Revit.DB.Structure.StructuralType, System.Collections.Generic.Dictionary<Type, System.Collections.Generic.IList<Autodesk.Revit.DB.Element>>> GetScopedElementMap(VelsaTix.Toolbox.ConstraintSetter.ElementsWidget* c)
{
    
    if (c->scope == 1) {
        return GetHandleTarget(&(c->oneSetMap));
    }
    return GetHandleTarget(&(c->allSetMap));
}

internal static unsafe void SetScope(VelsaTix.Toolbox.ConstraintSetter.ElementsWidget* c, int scope)
{
    // The scope is stored before the tree is populated, so GetScopedElementMap returns the same
    // map that the tree shows.
    c->scope = scope;
    if (scope == 1) {
        PopulateElementTree(c, GetHandleTarget(&(c->oneSetMap)));
    }
    else {
        PopulateElementTree(c, GetHandleTarget(&(c->allSetMap)));
    }
}

internal static unsafe void DestroyGroupWidget(VelsaTix.Toolbox.ConstraintSetter.ConstraintsWidgetGroup* c)
{
    DestroyGroupBox((QGroupBox*)c);
}

internal static unsafe void DestroyWidget(VelsaTix.Toolbox.ConstraintSetter.ConstraintsWidget* c)
{
    DestroyWidget((QWidget*)c);
}

/// <summary>
/// Start and end go to separate button models. The two values are not compared or ordered here.
/// </summary>
internal static unsafe void SetConstraintRange(VelsaTix.Toolbox.ConstraintSetter.ConstraintsWidget* c, VelsaTix.Toolbox.ConstraintSetter.ConstraintData* start, VelsaTix.Toolbox.ConstraintSetter.ConstraintData* end)
{
    
    SetButtonConstraint(c->startButtonModel, start);
    SetButtonConstraint(c->endButtonModel, end);
}

/// <summary>
/// Pages switch by comparing item pointers. The rel item shows relWidgetIndex and the can item
/// shows canWidgetIndex. Any other item, including a null current, leaves the stacked widget where
/// it was, and previous is not used.
/// </summary>
internal static unsafe void OnCurrentItemChanged(VelsaTix.Toolbox.ConstraintSetter.NativeDialog* c, QListWidgetItem* current, QListWidgetItem* previous)
{
    
    if ((current != (QListWidgetItem*)((uint)(c->relConstraintsLisItem)))) {
        if ((current == (QListWidgetItem*)((uint)(c->canConstraintsLisItem)))) {
            SetStackedWidgetIndex(c->modeSettingsWidget, c->canWidgetIndex);
        }
    }
    else {
        
        SetStackedWidgetIndex(c->modeSettingsWidget, c->relWidgetIndex);
    }
}

[System.Diagnostics.DebuggerStepThrough]
[System.Security.SecuritySafeCritical]
internal static unsafe HandleSlot* AllocateEmptyHandle(HandleSlot* c)
{
    // Allocates a normal handle with no target yet, so SetHandleTarget can fill it later.
    // GetHandleTarget returns null until then. The handle value goes into the slot's first 32
    // bits.
    IntPtr value = (IntPtr)GCHandle.Alloc((object)null);
    (*(int*)c) = (int)value.ToPointer();
    return c;
}

[System.Security.SecurityCritical]
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe void FreeHandle(HandleSlot* c)
{
    // Rebuilds the GCHandle from the stored integer, frees it and zeroes the slot. After this the
    // slot must be allocated again before any read, set or free.
    IntPtr value = new IntPtr((*(int*)c));
    GCHandle value2 = (GCHandle)value;
    value2.Free();
    (*(int*)c) = 0;
}

[System.Security.SecurityCritical]
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe HandleSlot* SetHandleTarget(HandleSlot* c, System.Collections.Generic.Dictionary<Autodesk.Revit.DB.Structure.StructuralType, System.Collections.Generic.Dictionary<Type, System.Collections.Generic.IList<Autodesk.Revit.DB.Element>>> t)
{
    IntPtr value = new IntPtr((*(int*)c));
    GCHandle value2 = (GCHandle)value;
    // Only the target changes, so the handle value in the slot stays the same and every reader of
    // the slot sees the new map.
    value2.Target = t;
    return c;
}

[System.Security.SecuritySafeCritical]
internal static unsafe System.Collections.Generic.Dictionary<Autodesk.Revit.DB.Structure.StructuralType, System.Collections.Generic.Dictionary<Type, System.Collections.Generic.IList<Autodesk.Revit.DB.Element>>> GetHandleTarget(HandleSlot* c)
{
    IntPtr value = new IntPtr((*(int*)c));
    GCHandle value2 = (GCHandle)value;
    // Returns null if no target was ever set. A target of another type makes the cast throw
    // InvalidCastException.
    return (System.Collections.Generic.Dictionary<Autodesk.Revit.DB.Structure.StructuralType, System.Collections.Generic.Dictionary<Type, System.Collections.Generic.IList<Autodesk.Revit.DB.Element>>>)value2.Target;
}

[System.Diagnostics.DebuggerStepThrough]
[System.Security.SecurityCritical]
internal static unsafe void FreeValueHandle(ValueTypeHandleSlot* c)
{
    // Same release sequence as the other free routines, here for a slot that holds a boxed value.
    IntPtr value = new IntPtr((*(int*)c));
    GCHandle value2 = (GCHandle)value;
    value2.Free();
    (*(int*)c) = 0;
}

[System.Security.SecuritySafeCritical]
internal static unsafe System.ValueType GetValueTypeTarget(ValueTypeHandleSlot* c)
{
    IntPtr value = new IntPtr((*(int*)c));
    GCHandle value2 = (GCHandle)value;
    // The target comes back boxed as ValueType, and callers unbox it to the concrete struct.
    return (System.ValueType)value2.Target;
}

/// <summary>
/// Zeroes only the first 32 bits and ignores f. The slot is returned so the call can be chained.
/// </summary>
internal static unsafe PointerSlot* ResetPointerSlot(PointerSlot* c, void** f)
{
    (*(int*)c) = 0;
    return c;
}

/// <summary>
/// Same as ResetPointerSlot: f is ignored and the slot's first 32 bits are set to zero.
/// </summary>
internal static unsafe ResettableSlot* ResetValueSlot(ResettableSlot* c, void** f)
{
    (*(int*)c) = 0;
    return c;
}

/// <summary>
/// The dimensioning dialog owns eight methods above the native dialog base: r=7 is invoked here and
/// returns -1, and r=8 is not handled and returns 0.
/// </summary>
internal static unsafe int DispatchDimensioningDialogMetaCall(VelsaTix.Toolbox.Dimensioning.DimensioningDialog* c, QMetaObject.Call f, int r, void** s)
{
    r = RevitNativeDialogMetacall((BrareRio.UI.Qt.RevitNativeDialog*)c, f, r, s);
    if (r < 0 ) {
        return r;
    }
    if ((f == QMetaObject.Call.InvokeMetaMethod)) {
        
        if (r < 8 ) {
            InvokeDimensioningDialogMethod((QObject*)c, QMetaObject.Call.InvokeMetaMethod, r, s);
        }
        r -= 8;
    }
    return r;
}

internal static unsafe void ApplyDefaultDimensionSelection(VelsaTix.Toolbox.Dimensioning.DimensioningDialog* c)
{
    // Adds one row that pairs the first available dimension with the first dimension type. Both
    // lists must be non-empty or the index 0 lookup fails.
    AddDimensionRow(c, GetDialogData(&(c->data)).AvailableDimensions[0], GetDimensionTypeListValue(&(c->textTypes))[0]);
}

internal static unsafe void ResetDimensionSelection(VelsaTix.Toolbox.Dimensioning.DimensioningDialog* c)
{
    // Clears the profile list first, then sets row 0 as current.
    ClearListWidget(c->profileNameView);
    SetListWidgetCurrentRow(c->profileNameView, 0);
}

internal static unsafe void LoadPreset(VelsaTix.Toolbox.Dimensioning.DimensioningDialog* c, int idx)
{
    // A missing preset trips the debug assertion and returns before the list widget is touched, so
    // the current rows stay.
    VelsaTix.Toolbox.Dimensioning.DialogData.Preset preset = GetPreset(c, idx);
    if (((object)(preset)) == null) {
        BrareRio.Debug.rvt_assert(false);
        return;
    }
    ClearListWidget(c->profileNameView);
    SetListWidgetCurrentRow(c->profileNameView, 0);
    System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<VelsaTix.Toolbox.Dimensioning.DialogData.Dimension, string>>.Enumerator enumerator = preset.Dimensions.GetEnumerator();
    // The leading MoveNext guards the do-while, so an empty preset leaves the list cleared with no
    // rows. Rows follow the preset's order.
    if (enumerator.MoveNext()) {
        do {
            System.Collections.Generic.KeyValuePair<VelsaTix.Toolbox.Dimensioning.DialogData.Dimension, string> keyValuePair = enumerator.Current;
            VelsaTix.Toolbox.Dimensioning.DialogData.Dimension key = keyValuePair.Key;
            string value = keyValuePair.Value;
            // The stored string is resolved to a DimensionType in the active Revit document. If
            // nothing is found, the first text type is used instead. For example, pairs (d1,
            // found) and (d2, missing) give rows d1 with its stored type and d2 with textTypes[0].
            Autodesk.Revit.DB.DimensionType element = BrareRio.DBUtils.DocumentHelper.getElement<Autodesk.Revit.DB.DimensionType>(BrareRio.Application.instance().RevitDocument, value);
            if (((object)(element)) == null) {
                element = GetDimensionTypeListValue(&(c->textTypes))[0];
            }
            AddDimensionRow(c, key, element);
        } while (enumerator.MoveNext());
    }
}

internal static unsafe void SetDimensions(VelsaTix.Toolbox.Dimensioning.TableItemDelegate* c, System.Collections.Generic.IList<VelsaTix.Toolbox.Dimensioning.DialogData.Dimension> dimensions)
{
    DimensionListHandle* ptr = &(c->dimensionList);
    // The list held by the handle is refilled in place rather than replaced, so anyone already
    // holding it sees the new contents. AddRange copies the elements, so later changes to
    // dimensions do not show here.
    System.Collections.Generic.List<VelsaTix.Toolbox.Dimensioning.DialogData.Dimension> value = GetDimensionListStorage(ptr);
    value.Clear();
    value.AddRange((System.Collections.Generic.IEnumerable<VelsaTix.Toolbox.Dimensioning.DialogData.Dimension>)dimensions);
}

internal static unsafe void SetDimensionTypes(VelsaTix.Toolbox.Dimensioning.TableItemDelegate* c, System.Collections.Generic.IList<Autodesk.Revit.DB.DimensionType> types)
{
    DimensionTypeListHandle* ptr = &(c->dimensionTypeList);
    // Same in-place refill for the delegate's dimension type list.
    System.Collections.Generic.List<Autodesk.Revit.DB.DimensionType> value = GetDimensionTypeListStorage(ptr);
    value.Clear();
    value.AddRange((System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.DimensionType>)types);
}

internal static unsafe void DestroyTableWidget(VelsaTix.Toolbox.Dimensioning.DimensionTableWidget* c)
{
    DestroyTableWidgetBase((QUANETIA_TableWidget*)c);
}

/// <summary>
/// Keeps the scroll area's height hint and replaces the width with the sum of column widths times
/// 1.3, truncated toward zero. For example, columns of 100, 80 and 50 give 230 × 1.3 = 299. With no
/// columns, the width is 0.
/// </summary>
internal static unsafe QSize* ComputeSizeHint(VelsaTix.Toolbox.Dimensioning.DimensionTableWidget* c, QSize* f)
{
    ScrollAreaSizeHint((QAbstractScrollArea*)c, f);
    int result;
    int num = 0;
    result = 0;
    // The column count is read again on each pass, and the guard skips the loop when there are no
    // columns.
    if ((result < GetColumnCount((QTableWidget*)c))) {
        do {
            num += GetColumnWidth((QTableView*)c, result);
            result++;
        } while ((result < GetColumnCount((QTableWidget*)c)));
    }
    (*(int*)GetWidthRef(f)) = (int)(num * 1.3);
    return f;
}

/// <summary>
/// Allocates a new normal handle that keeps t alive and writes it over the slot. The slot should
/// not already hold a live handle, because its old value is not freed here.
/// </summary>
internal static unsafe DialogDataHandle* SetDialogDataHandle(DialogDataHandle* c, VelsaTix.Toolbox.Dimensioning.DialogData t)
{
    IntPtr value = (IntPtr)GCHandle.Alloc((object)t);
    (*(int*)c) = (int)value.ToPointer();
    return c;
}

[System.Security.SecurityCritical]
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe void FreeDialogDataHandle(DialogDataHandle* c)
{
    // Frees the handle that keeps the DialogData alive and zeroes the slot.
    IntPtr value = new IntPtr((*(int*)c));
    GCHandle value2 = (GCHandle)value;
    value2.Free();
    (*(int*)c) = 0;
}

[System.Security.SecuritySafeCritical]
internal static unsafe VelsaTix.Toolbox.Dimensioning.DialogData GetDialogData(DialogDataHandle* c)
{
    IntPtr value = new IntPtr((*(int*)c));
    GCHandle value2 = (GCHandle)value;
    // Casts the slot's target back to DialogData. Callers such as ApplyDefaultDimensionSelection
    // read it directly.
    return (VelsaTix.Toolbox.Dimensioning.DialogData)value2.Target;
}

internal static unsafe MainDialogHandle* SetMainDialogHandle(MainDialogHandle* c, VelsaTix.Toolbox.Dimensioning.MainDialog t)
{
    // Same allocation pattern as SetDialogDataHandle, here keeping a MainDialog alive.
    IntPtr value = (IntPtr)GCHandle.Alloc((object)t);
    (*(int*)c) = (int)value.ToPointer();
    return c;
}

[System.Diagnostics.DebuggerStepThrough]
[System.Security.SecurityCritical]
internal static unsafe void FreeMainDialogHandle(MainDialogHandle* c)
{
    IntPtr value = new IntPtr((*(int*)c));
    GCHandle value2 = (GCHandle)value;
    value2.Free();
    (*(int*)c) = 0;
}

[System.Security.SecuritySafeCritical]
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe DimensionTypeSequenceHandle* AllocateDimensionTypeHandle(DimensionTypeSequenceHandle* c)
{
    // Creates an empty handle. SetDimensionTypeList later gives it a list, and the getters return
    // null before that.
    IntPtr value = (IntPtr)GCHandle.Alloc((object)null);
    (*(int*)c) = (int)value.ToPointer();
    return c;
}

[System.Diagnostics.DebuggerStepThrough]
[System.Security.SecurityCritical]
internal static unsafe void FreeDimensionTypeHandle(DimensionTypeSequenceHandle* c)
{
    IntPtr value = new IntPtr((*(int*)c));
    GCHandle value2 = (GCHandle)value;
    value2.Free();
    (*(int*)c) = 0;
}

[System.Security.SecurityCritical]
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe DimensionTypeSequenceHandle* SetDimensionTypeList(DimensionTypeSequenceHandle* c, System.Collections.Generic.IList<Autodesk.Revit.DB.DimensionType> t)
{
    IntPtr value = new IntPtr((*(int*)c));
    GCHandle value2 = (GCHandle)value;
    // Replaces only the target. The slot keeps the same handle value.
    value2.Target = t;
    return c;
}

[System.Security.SecuritySafeCritical]
internal static unsafe System.Collections.Generic.IList<Autodesk.Revit.DB.DimensionType> GetDimensionTypeListValue(DimensionTypeSequenceHandle* c)
{
    IntPtr value = new IntPtr((*(int*)c));
    GCHandle value2 = (GCHandle)value;
    return (System.Collections.Generic.IList<Autodesk.Revit.DB.DimensionType>)value2.Target;
}

[System.Security.SecuritySafeCritical]
internal static unsafe System.Collections.Generic.IList<Autodesk.Revit.DB.DimensionType> GetDimensionTypeListView(DimensionTypeSequenceHandle* c)
{
    IntPtr value = new IntPtr((*(int*)c));
    GCHandle value2 = (GCHandle)value;
    return (System.Collections.Generic.IList<Autodesk.Revit.DB.DimensionType>)value2.Target;
}

[System.Diagnostics.DebuggerStepThrough]
[System.Security.SecurityCritical]
internal static unsafe void FreeDimensionListHandle(DimensionListHandle* c)
{
    // Releases the dimension list handle and zeroes the slot, so GetDimensionList must not be
    // called again until it is reallocated.
    IntPtr value = new IntPtr((*(int*)c));
    GCHandle value2 = (GCHandle)value;
    value2.Free();
    (*(int*)c) = 0;
}

[System.Security.SecuritySafeCritical]
internal static unsafe System.Collections.Generic.List<VelsaTix.Toolbox.Dimensioning.DialogData.Dimension> GetDimensionList(DimensionListHandle* c)
{
    IntPtr value = new IntPtr((*(int*)c));
    GCHandle value2 = (GCHandle)value;
    return (System.Collections.Generic.List<VelsaTix.Toolbox.Dimensioning.DialogData.Dimension>)value2.Target;
}

[System.Security.SecuritySafeCritical]
internal static unsafe System.Collections.Generic.List<VelsaTix.Toolbox.Dimensioning.DialogData.Dimension> GetDimensionListStorage(DimensionListHandle* c)
{
    IntPtr value = new IntPtr((*(int*)c));
    GCHandle value2 = (GCHandle)value;
    return (System.Collections.Generic.List<VelsaTix.Toolbox.Dimensioning.DialogData.Dimension>)value2.Target;
}

[System.Diagnostics.DebuggerStepThrough]
[System.Security.SecurityCritical]
internal static unsafe void FreeDimensionTypeListHandle(DimensionTypeListHandle* c)
{
    // Frees the dimension type list handle and zeroes the slot.
    IntPtr value = new IntPtr((*(int*)c));
    GCHandle value2 = (GCHandle)value;
    value2.Free();
    (*(int*)c) = 0;
}

[System.Security.SecuritySafeCritical]
internal static unsafe System.Collections.Generic.List<Autodesk.Revit.DB.DimensionType> GetDimensionTypeListTarget(DimensionTypeListHandle* c)
{
    IntPtr value = new IntPtr((*(int*)c));
    GCHandle value2 = (GCHandle)value;
    return (System.Collections.Generic.List<Autodesk.Revit.DB.DimensionType>)value2.Target;
}

[System.Security.SecuritySafeCritical]
internal static unsafe System.Collections.Generic.List<Autodesk.Revit.DB.DimensionType> GetDimensionTypeListStorage(DimensionTypeListHandle* c)
{
    // Returns the same list object as GetDimensionTypeListTarget, and SetDimensionTypes refills it
    // in place.
    IntPtr value = new IntPtr((*(int*)c));
    GCHandle value2 = (GCHandle)value;
    return (System.Collections.Generic.List<Autodesk.Revit.DB.DimensionType>)value2.Target;
}

/// <summary>
/// Stores the flag's integer value in the holder's first 32 bits and returns the holder for
/// chaining.
/// </summary>
internal static unsafe ImageFlagsHolder* SetImageFlags(ImageFlagsHolder* c, Qt.ImageConversionFlag f)
{
    (*(int*)c) = (int)f;
    return c;
}

/// <summary>
/// Returns a new list of top-level nodes, each made by clone(), in input order. The input list is
/// not changed, and empty input gives an empty list.
/// </summary>
internal static System.Collections.Generic.IList<BrareRio.DBUtils.ElementTreeNode> CloneElementTree(System.Collections.Generic.IList<BrareRio.DBUtils.ElementTreeNode> tree)
{
    System.Collections.Generic.List<BrareRio.DBUtils.ElementTreeNode> list = new System.Collections.Generic.List<BrareRio.DBUtils.ElementTreeNode>();
    System.Collections.Generic.IEnumerator<BrareRio.DBUtils.ElementTreeNode> enumerator = tree.GetEnumerator();
    try
    {
        while (enumerator.MoveNext()) {
            BrareRio.DBUtils.ElementTreeNode current = enumerator.Current;
            list.Add(current.clone());
        }
    }
    finally
    {
        if (enumerator != null) {
            enumerator.Dispose();
        }
    }
    return list;
}

/// <summary>
/// The tagging table owns one method above the table widget base: r=0 is invoked and returns -1.
/// </summary>
internal static unsafe int DispatchTaggingTableWidgetMetaCall(VelsaTix.Toolbox.ElementTagger.TaggingTableWidget* c, QMetaObject.Call f, int r, void** s)
{
    r = TableWidgetBaseMetaCall((QUANETIA_TableWidget*)c, f, r, s);
    if (r < 0 ) {
        return r;
    }
    if ((f == QMetaObject.Call.InvokeMetaMethod)) {
        
        if (r < 1 ) {
            InvokeTaggingTableWidgetMethod((QObject*)c, QMetaObject.Call.InvokeMetaMethod, r, s);
        }
        r -= 1;
    }
    return r;
}

/// <summary>
/// The tagger dialog owns three methods: r from 0 to 2 are invoked here, and every InvokeMetaMethod
/// result is lowered by 3.
/// </summary>
internal static unsafe int DispatchElementTaggerDlgMetaCall(VelsaTix.Toolbox.ElementTagger.ElementTaggerDlg* c, QMetaObject.Call f, int r, void** s)
{
    r = RevitNativeDialogMetacall((BrareRio.UI.Qt.RevitNativeDialog*)c, f, r, s);
    if (r < 0 ) {
        return r;
    }
    if ((f == QMetaObject.Call.InvokeMetaMethod)) {
        
        if (r < 3 ) {
            InvokeElementTaggerDlgMethod((QObject*)c, QMetaObject.Call.InvokeMetaMethod, r, s);
        }
        r -= 3;
    }
    return r;
}

/// <summary>
/// Ignores every argument and does nothing.
/// </summary>
internal static unsafe void HandleBaseObjectMetaCall(QObject* c, QMetaObject.Call f, int r, void** s)
{
}

/// <summary>
/// The delegate declares no methods of its own, so the item delegate base's result is returned as
/// is.
/// </summary>
internal static unsafe int DispatchTableItemDelegateMetaCall(VelsaTix.Toolbox.ElementTagger.TableItemDelegate* c, QMetaObject.Call f, int r, void** s)
{
    r = ItemDelegateMetacall((QItemDelegate*)c, f, r, s);
    return r;
}

/// <summary>
/// Maps an element's category to the category of tags placed on it. Several entries are written as
/// numeric BuiltInCategory values instead of named members. Any category not listed, including an
/// invalid one, maps to OST_InvalidCategory.
/// </summary>
internal static Autodesk.Revit.DB.BuiltInCategory MapToTagCategory(Autodesk.Revit.DB.BuiltInCategory elementCategory)
{
    switch (elementCategory)
    {
    case Autodesk.Revit.DB.BuiltInCategory.OST_GenericModel:
        return (Autodesk.Revit.DB.BuiltInCategory)(-2005013);
    case Autodesk.Revit.DB.BuiltInCategory.OST_StructuralFoundation:
        return Autodesk.Revit.DB.BuiltInCategory.OST_StructuralFoundationTags;
    case Autodesk.Revit.DB.BuiltInCategory.OST_StructuralColumns:
        return Autodesk.Revit.DB.BuiltInCategory.OST_StructuralColumnTags;
    case Autodesk.Revit.DB.BuiltInCategory.OST_StructuralFraming:
        return Autodesk.Revit.DB.BuiltInCategory.OST_StructuralFramingTags;
    case (Autodesk.Revit.DB.BuiltInCategory)(-2000175):
        return (Autodesk.Revit.DB.BuiltInCategory)(-2000917);
    case Autodesk.Revit.DB.BuiltInCategory.OST_Stairs:
        return (Autodesk.Revit.DB.BuiltInCategory)(-2005023);
    case Autodesk.Revit.DB.BuiltInCategory.OST_Floors:
        return (Autodesk.Revit.DB.BuiltInCategory)(-2005026);
    case Autodesk.Revit.DB.BuiltInCategory.OST_Walls:
        return (Autodesk.Revit.DB.BuiltInCategory)(-2005011);
    }
    return Autodesk.Revit.DB.BuiltInCategory.OST_InvalidCategory;
}

internal static int PackTagAlignment(VelsaTix.Toolbox.ElementTagger.HorizontalTagAlignment horizontal, VelsaTix.Toolbox.ElementTagger.VerticalTagAlignment vertical)
{
    // Packs horizontal into bits 8 and up and vertical into the low byte. For example, horizontal
    // 2 and vertical 1 give 2<<8 | 1 = 513. Vertical must stay within 0..255, or its extra bits
    // merge into the horizontal part.
    return (int)((int)(horizontal) << 8 | (int)(vertical));
}

/// <summary>
/// Reverses PackTagAlignment: 513 &gt;&gt; 8 gives horizontal 2, and 513 &amp; 255 gives vertical
/// 1.
/// </summary>
internal static unsafe void UnpackTagAlignment(int packed, VelsaTix.Toolbox.ElementTagger.HorizontalTagAlignment* horizontal, VelsaTix.Toolbox.ElementTagger.VerticalTagAlignment* vertical)
{
    (*(int*)horizontal) = packed >> 8;
    (*(int*)vertical) = packed & 255;
}

internal static unsafe void LoadDialogData(VelsaTix.Toolbox.ElementTagger.ElementTaggerDlg* c, VelsaTix.Toolbox.ElementTagger.DialogData data)
{
    // Pushes the saved settings into the widgets: category settings, element scope, view mode and
    // conceal mode.
    SetCategorySettings(c->profileComboBox, data.CategorySettings);
    BrareRio.UI.ElementSelectionWidget.Scope selected;
    if (data.SelectedElementsOnly) {
        selected = BrareRio.UI.ElementSelectionWidget.Scope.SelectedElements;
    }
    else {
        selected = BrareRio.UI.ElementSelectionWidget.Scope.AllElements;
    }
    SetSelectionScope(c->elementSelector, selected);
    VelsaTix.Toolbox.ElementTagger.ElementTaggerDlg.ViewMode radioChild;
    // Only the view mode comes from ViewGUIDs; a non-empty list selects SelectedViews. The GUIDs
    // themselves are not copied into the dialog's viewGUIDs slot here.
    if ((data.ViewGUIDs.Count != 0)) {
        radioChild = VelsaTix.Toolbox.ElementTagger.ElementTaggerDlg.ViewMode.SelectedViews;
    }
    else {
        radioChild = VelsaTix.Toolbox.ElementTagger.ElementTaggerDlg.ViewMode.CurrentView;
    }
    // The enum's integer value is used as the button id, so ViewMode and ConcealMode values must
    // match the ids registered in each button group.
    SetButtonChecked(GetGroupButton(c->viewModeButtonGroup, (int)radioChild), true);
    VelsaTix.Toolbox.ElementTagger.ElementTaggerDlg.ConcealMode concealMode;
    if (data.IgnoreConcealedElements) {
        concealMode = VelsaTix.Toolbox.ElementTagger.ElementTaggerDlg.ConcealMode.IgnoreConcealed;
    }
    else {
        concealMode = VelsaTix.Toolbox.ElementTagger.ElementTaggerDlg.ConcealMode.TagAll;
    }
    SetButtonChecked(GetGroupButton(c->concealModeButtonGroup, (int)concealMode), true);
}

/// <summary>
/// Reverses LoadDialogData by reading each widget back into data.
/// </summary>
internal static unsafe void SaveDialogData(VelsaTix.Toolbox.ElementTagger.ElementTaggerDlg* c, VelsaTix.Toolbox.ElementTagger.DialogData data)
{
    data.CategorySettings = GetCategorySettings(c->profileComboBox);
    System.Collections.Generic.List<string> viewGUIDsList;
    bool ignoreConcealed;
    bool toggleChecked = (GetSelectionScope(c->elementSelector) == BrareRio.UI.ElementSelectionWidget.Scope.SelectedElements);
    data.SelectedElementsOnly = toggleChecked;
    int value = GetCheckedId(c->viewModeButtonGroup);
    // Id 0 saves an empty list for the current view. Any other id stores the list object held by
    // the viewGUIDs slot itself, not a copy.
    if ((value == 0)) {
        viewGUIDsList = new System.Collections.Generic.List<string>();
    }
    else {
        viewGUIDsList = GetViewGuidList(&(c->viewGUIDs));
    }
    data.ViewGUIDs = viewGUIDsList;
    // Id 1 means concealed elements are ignored. These literal ids must match the ViewMode and
    // ConcealMode values that LoadDialogData checks.
    ignoreConcealed = (GetCheckedId(c->concealModeButtonGroup) == 1);
    data.IgnoreConcealedElements = ignoreConcealed;
}

/// <summary>
/// Opens a modal view picker seeded with the current GUID list. Any result other than Accepted
/// returns and leaves the slot unchanged. The using block disposes the dialog on both paths.
/// </summary>
internal static unsafe void EditViewSelection(VelsaTix.Toolbox.ElementTagger.ElementTaggerDlg* c)
{
    using (VelsaTix.Toolbox.ElementTagger.ViewSelectionDialog dialog = new VelsaTix.Toolbox.ElementTagger.ViewSelectionDialog()) {
        ViewGuidListHandle* ptr = &(c->viewGUIDs);
        VelsaTix.Toolbox.ElementTagger.ViewSelectionDialogData viewData = new VelsaTix.Toolbox.ElementTagger.ViewSelectionDialogData {ViewGUIDs = GetViewGuidList(ptr)
        };
        dialog.setData(viewData);
        if ((dialog.exec() != BrareRio.UI.Qt.Result.Accepted)) {
            return;
        }
        dialog.getData(ref viewData);
        // The slot's target is replaced with the list the picker returned. A DialogData saved
        // earlier keeps the list object it already had.
        UpdateViewGuidList(ptr, viewData.ViewGUIDs);
    }
}

internal static unsafe void SetSelectionMode(VelsaTix.Toolbox.ElementTagger.ElementTaggerDlg* c, int mode)
{
    // Only mode 1 enables the GUID list widget, and every other mode disables it.
    bool flag = mode == 1;
    SetWidgetEnabled(c->viewGUIDsList, flag);
}

internal static unsafe void DestroyTaggingTableWidget(VelsaTix.Toolbox.ElementTagger.TaggingTableWidget* c)
{
    DestroyTableWidgetBase((QUANETIA_TableWidget*)c);
}

internal static unsafe ViewGuidListHandle* SetViewGuidList(ViewGuidListHandle* c, System.Collections.Generic.List<string> t)
{
    // Allocates a normal handle that keeps t alive. The slot must not already hold a live handle.
    IntPtr value = (IntPtr)GCHandle.Alloc((object)t);
    (*(int*)c) = (int)value.ToPointer();
    return c;
}

[System.Diagnostics.DebuggerStepThrough]
[System.Security.SecurityCritical]
internal static unsafe void FreeViewGuidList(ViewGuidListHandle* c)
{
    // Frees the GUID list handle and zeroes the slot.
    IntPtr value = new IntPtr((*(int*)c));
    GCHandle value2 = (GCHandle)value;
    value2.Free();
    (*(int*)c) = 0;
}

[System.Diagnostics.DebuggerStepThrough]
[System.Security.SecurityCritical]
internal static unsafe ViewGuidListHandle* UpdateViewGuidList(ViewGuidListHandle* c, System.Collections.Generic.List<string> t)
{
    // Replaces the target without reallocating, so the handle value in the slot stays the same.
    IntPtr value = new IntPtr((*(int*)c));
    GCHandle value2 = (GCHandle)value;
    value2.Target = t;
    return c;
}

[System.Security.SecuritySafeCritical]
internal static unsafe System.Collections.Generic.List<string> GetViewGuidList(ViewGuidListHandle* c)
{
    IntPtr value = new IntPtr((*(int*)c));
    GCHandle value2 = (GCHandle)value;
    // Returns the live list held by the slot. SaveDialogData and EditViewSelection both pass this
    // object along directly.
    return (System.Collections.Generic.List<string>)value2.Target;
}

[System.Diagnostics.DebuggerStepThrough]
[System.Security.SecurityCritical]
internal static unsafe void FreeElementListHandle(ElementListHandle* c)
{
    // Frees the element list handle and zeroes the slot.
    IntPtr value = new IntPtr((*(int*)c));
    GCHandle value2 = (GCHandle)value;
    value2.Free();
    (*(int*)c) = 0;
}

[System.Security.SecuritySafeCritical]
internal static unsafe System.Collections.Generic.IList<Autodesk.Revit.DB.Element> GetElementList(ElementListHandle* c)
{
    IntPtr value = new IntPtr((*(int*)c));
    GCHandle value2 = (GCHandle)value;
    // Returns null if the handle was allocated with no target.
    return (System.Collections.Generic.IList<Autodesk.Revit.DB.Element>)value2.Target;
}

/// <summary>
/// The view selection dialog owns three methods: r from 0 to 2 are invoked here, and every
/// InvokeMetaMethod result is lowered by 3.
/// </summary>
internal static unsafe int DispatchViewSelectionDialogMetaCall(VelsaTix.Toolbox.ElementTagger.ViewSelectionDialogNative* c, QMetaObject.Call f, int r, void** s)
{
    r = RevitNativeDialogMetacall((BrareRio.UI.Qt.RevitNativeDialog*)c, f, r, s);
    if (r < 0 ) {
        return r;
    }
    if ((f == QMetaObject.Call.InvokeMetaMethod)) {
        
        if (r < 3 ) {
            InvokeViewSelectionDialogMethod((QObject*)c, QMetaObject.Call.InvokeMetaMethod, r, s);
        }
        r -= 3;
    }
    return r;
}

internal static unsafe void DestroyViewSelectionDialog(VelsaTix.Toolbox.ElementTagger.ViewSelectionDialogNative* c)
{
    // Destruction is passed to the native dialog base, since this type adds nothing of its own to
    // tear down.
    DestroyRevitNativeDialog((BrareRio.UI.Qt.RevitNativeDialog*)c);
}

internal static unsafe void FreeNativeBuffer(NativeBufferHandle* c)
{
    // The buffer is released with qFree only when DecrementReference returns false. When it
    // returns true, the buffer stays allocated.
    if (!DecrementReference(c->data)) {
        qFree(c->data);
    }
}

/// <summary>
/// The element tree widget owns nine methods: r=8 is invoked and returns -1, and r=9 is not handled
/// and returns 0.
/// </summary>
internal static unsafe int DispatchElementTreeWidgetMetaCall(VelsaTix.UI.ElementTreeWidget* c, QMetaObject.Call f, int r, void** s)
{
    r = WidgetMetacall((QWidget*)c, f, r, s);
    if (r < 0 ) {
        return r;
    }
    if ((f == QMetaObject.Call.InvokeMetaMethod)) {
        
        if (r < 9 ) {
            InvokeElementTreeWidgetMethod((QObject*)c, QMetaObject.Call.InvokeMetaMethod, r, s);
        }
        r -= 9;
    }
    return r;
}
}
