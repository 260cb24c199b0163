/*
 * Declares the native entry points and fixed-address static state through which managed code
 * drives a Qt widget toolkit, a set of custom dialog, layout and selection widgets, and the C++
 * and Windows runtime. Most instance-style entries use thiscall with the object pointer first, and
 * the Construct entries initialise storage the caller supplies and hand back that same pointer.
 * Functions that return a Qt value type such as QString, QVariant or QSize write into a result
 * buffer the caller passes and return it, so the caller owns and must destroy each result.
 * Widgets, items and layouts given to a parent or container are then freed by that parent under
 * Qt's ownership rules. Free-standing value objects each need exactly one call to their matching
 * destroy entry.
 */
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using Autodesk.Revit.UI;
using ProgressState = b.Progress.State;

internal partial class Module1
{
  /// <summary>
  /// FixedAddressValueType pins this static to one address for its whole lifetime, so native code
  /// may keep a pointer to it across garbage collections. Like any static int it starts at 0, and
  /// reads and writes are plain memory accesses.
  /// </summary>
  [FixedAddressValueType]
  internal static int ErrorCount;

  /// <summary>
  /// Holds a value of the ProgressState alias at a fixed address. It starts at that type's default
  /// value until code assigns it.
  /// </summary>
  [FixedAddressValueType]
  internal static ProgressState CurrentProgress;

  /// <summary>
  /// Fixed-address bool that starts false, like every static, until code sets it.
  /// </summary>
  [FixedAddressValueType]
  internal static bool IsInitialized;

  /// <summary>
  /// A second ProgressState slot, separate from the others of the same type; it starts at the
  /// type's default value.
  /// </summary>
  [FixedAddressValueType]
  internal static ProgressState PreviousProgress;

  /// <summary>
  /// Fixed-address int that starts at 0.
  /// </summary>
  [FixedAddressValueType]
  internal static int RetryCount;

  /// <summary>
  /// Another independent ProgressState slot at a fixed address.
  /// </summary>
  [FixedAddressValueType]
  internal static ProgressState PendingProgress;

  /// <summary>
  /// Another independent ProgressState slot; writes to one of these four fields never affect the
  /// others.
  /// </summary>
  [FixedAddressValueType]
  internal static ProgressState LastProgress;

  /// <summary>
  /// Unsigned count at a fixed address; it starts at zero, as the two function-pointer fields below
  /// start null.
  /// </summary>
  [FixedAddressValueType]
  internal static uint __exit_list_size_app_domain;

  /// <summary>
  /// delegate*&lt;void&gt;* points at an array of unmanaged-callable function pointers that take no
  /// arguments and return nothing; reading or calling through it needs an unsafe context, and
  /// stepping it must stay inside the block it points into.
  /// </summary>
  [FixedAddressValueType]
  internal static unsafe delegate*<void>* __onexitbegin_app_domain;

  /// <summary>
  /// Same function-pointer array type as the field above and also null at start; subtracting one
  /// from the other only gives an element count when both point into the same block.
  /// </summary>
  [FixedAddressValueType]
  internal static unsafe delegate*<void>* __onexitend_app_domain;

  /// <summary>
  /// Untyped pointer that starts null; any reader must cast it to the same layout its writer used,
  /// because nothing in the type records that layout.
  /// </summary>
  [FixedAddressValueType]
  internal static unsafe void* SharedBuffer;

  /// <summary>
  /// Fixed-address int that starts at 0.
  /// </summary>
  [FixedAddressValueType]
  internal static int Generation;

  /// <summary>
  /// Windows API that reverses EncodePointer for the current process. Decoding a value that was
  /// never encoded, or was encoded in another process, yields an unrelated address. The reliability
  /// contract lets this be called inside constrained execution regions.
  /// </summary>
  [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  [SecurityCritical]
  [SuppressUnmanagedCodeSecurity]
  public static extern unsafe void* DecodePointer(void* Ptr);

  /// <summary>
  /// Returns, from the MSVCR100 runtime, the encoded form of a null pointer. A slot holding encoded
  /// pointers has to be compared with this value rather than with zero, because encoding null does
  /// not in general give zero.
  /// </summary>
  [DllImport("MSVCR100.dll", EntryPoint = "_encoded_null", CallingConvention = CallingConvention.Cdecl)]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  [SecurityCritical]
  [SuppressUnmanagedCodeSecurity]
  public static extern unsafe void* _encoded_null();

  /// <summary>
  /// Windows API that mixes a pointer with a per-process secret, so the stored value is not a
  /// usable address until DecodePointer reverses it. Encoding and decoding must happen in the same
  /// process.
  /// </summary>
  [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
  [SecurityCritical]
  [SuppressUnmanagedCodeSecurity]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  public static extern unsafe void* EncodePointer(void* Ptr);

  /// <summary>
  /// Cdecl call that returns a QString through the buffer in p0 and also returns p0; p1 and p2 are
  /// narrow, null-terminated C strings that must stay alive for the call. SetLastError makes the
  /// marshaller save the thread's last Win32 error right after the call, readable through
  /// Marshal.GetLastWin32Error. SuppressUnmanagedCodeSecurity skips the per-call permission stack
  /// walk. The result must later go to DestroyString.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QString* Translate(QString* p0, sbyte* p1, sbyte* p2);

  /// <summary>
  /// Destroy entries take only the object pointer and run its destructor in place. For a QString
  /// this drops its share of the implicitly shared text, so each constructed QString gets exactly
  /// one call.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void DestroyString(QString* p0);

  /// <summary>
  /// Returns a pointer into the string's own null-terminated UTF-16 buffer. The pointer is valid
  /// only while this QString lives and is unchanged, so copy the characters out before calling
  /// DestroyString.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ushort* StringUtf16(QString* p0);

  /// <summary>
  /// Cdecl free function taking a raw block. It runs no destructor, so any object built in the
  /// block must be destroyed first.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void FreeMemory(void* p0);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern void elbenor_put_ctrl(int p0, int p1);

  /// <summary>
  /// Runs the dialog's destructor on the object at p0; how the storage around it was obtained
  /// decides how it is released.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void DestroyRevitNativeDialog(BrareRio.UI.Qt.RevitNativeDialog* p0);

  /// <summary>
  /// The widget must already have been added through AddStackedWidget; Qt ignores a widget that is
  /// not in the stack and leaves the current page unchanged.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetStackedCurrentWidget(QStackedWidget* p0, QWidget* p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QPushButton* GetOkButton(ELBENOR_QT_Ok* p0);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QPushButton* GetCancelButton(ELBENOR_QT_Ok* p0);

  /// <summary>
  /// Constructor convention: p0 is uninitialised storage at least as large as the native object,
  /// the constructor runs on it, and the same pointer comes back. p1 is the parent widget, and p3
  /// is a narrow C string.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ELBENOR_QT_Ok* ConstructOk(ELBENOR_QT_Ok* p0, QWidget* p1, int p2, sbyte* p3);

  /// <summary>
  /// Appends a page and returns its zero-based index, so the first page added returns 0 and the
  /// third returns 2. The stack reparents the widget and owns it from then on.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int AddStackedWidget(QStackedWidget* p0, QWidget* p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QStackedWidget* ConstructStackedWidget(QStackedWidget* p0, QWidget* p1);

  /// <summary>
  /// Horizontal policy first, then vertical; swapping the two makes a widget stretch along the
  /// wrong axis.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetSizePolicy(QWidget* p0, QSizePolicy.Policy p1, QSizePolicy.Policy p2);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetCurrentListItem(QListWidget* p0, QListWidgetItem* p1);

  /// <summary>
  /// When p2 is a list widget, the new item is appended to it and the list owns it. With a null
  /// list the caller owns the item until it is inserted. p3 is the item type; values from 1000 up
  /// are reserved for custom item types.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QListWidgetItem* ConstructListWidgetItem(QListWidgetItem* p0, QString* p1, QListWidget* p2, int p3);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QListWidget* ConstructListWidget(QListWidget* p0, QWidget* p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe BrareRio.UI.Qt.RevitNativeDialog* ConstructRevitNativeDialog(BrareRio.UI.Qt.RevitNativeDialog* p0, sbyte* p1, QWidget* p2);

  /// <summary>
  /// MarshalAs U1 passes the managed bool as one byte to match the C++ bool the native method
  /// expects, instead of the default four-byte Win32 BOOL.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetWidgetVisible(QWidget* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

  /// <summary>
  /// The return is read as a one-byte bool, because only the low byte of the native return register
  /// is meaningful for a C++ bool.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static extern unsafe bool IsButtonChecked(QAbstractButton* p0);

  /// <summary>
  /// Member function returning a QVariant: p0 is the combo box, p1 the caller's result storage
  /// (also returned), p2 the row and p3 the role. Data added with AddComboBoxItem sits under Qt's
  /// user role, 32. An out-of-range row gives an invalid variant. The result must go through
  /// DisposeVariant.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QVariant* ComboBoxItemData(QComboBox* p0, QVariant* p1, int p2, int p3);

  /// <summary>
  /// When p1 is not null it receives false if the value cannot convert, and the result is then 0.
  /// Passing null skips that report, so a stored 0 and a failed conversion look the same.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int VariantToInt(QVariant* p0, bool* p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int ComboBoxCount(QComboBox* p0);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ELBENOR_QT_CheckBox* ConstructCheckBox(ELBENOR_QT_CheckBox* p0, QString* p1, QWidget* p2, sbyte* p3);

  /// <summary>
  /// Index -1 clears the selection. A change of index emits currentIndexChanged, so handlers
  /// connected in the same thread run inside this call unless signals are blocked.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetComboBoxIndex(QComboBox* p0, int p1);

  /// <summary>
  /// Appends p1 as the visible text and p2 as user data. The combo box keeps its own copies, so the
  /// caller still destroys its QString and QVariant afterwards.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void AddComboBoxItem(QComboBox* p0, QString* p1, QVariant* p2);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QComboBox* ConstructComboBox(QComboBox* p0, QWidget* p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetGroupBoxTitle(QGroupBox* p0, QString* p1);

  /// <summary>
  /// Builds an untitled group box; SetGroupBoxTitle can add the title later. The titled overload
  /// further down does both in one step.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QGroupBox* ConstructGroupBox(QGroupBox* p0, QWidget* p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void DestroyDialogHider(BrareRio.UI.Qt.DialogHider* p0);

  /// <summary>
  /// Each object built here needs one DestroyDialogHider on the same storage. The dialog is passed
  /// in at construction together with a one-byte bool.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe BrareRio.UI.Qt.DialogHider* ConstructDialogHider(BrareRio.UI.Qt.DialogHider* p0, BrareRio.UI.Qt.RevitNativeDialog* p1, [MarshalAs(UnmanagedType.U1)] bool p2);

  /// <summary>
  /// QString::arg for an unsigned number. p0 is the template, p1 receives the new string, p2 is the
  /// value, p3 the field width, p4 the base and p5 the fill character. The lowest-numbered %n
  /// marker is replaced, so "%1" with 5, width 3, base 10 and fill '0' yields "005". A negative
  /// width pads on the right instead.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QString* StringArg(QString* p0, QString* p1, uint p2, int p3, int p4, QChar* p5);

  /// <summary>
  /// Same parameter layout for a signed value; with base 16, 255 becomes "ff".
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QString* StringArg(QString* p0, QString* p1, int p2, int p3, int p4, QChar* p5);

  /// <summary>
  /// Builds the QChar fill character the arg overloads take by pointer; the QLatin1Char argument is
  /// passed by value as a single Latin-1 byte.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QChar* ConstructChar(QChar* p0, QLatin1Char p1);

  /// <summary>
  /// Substitutes the text in p2 with field width p3 and fill p4. When the template has no %n marker
  /// left, Qt returns it unchanged and prints a warning.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QString* StringArg(QString* p0, QString* p1, QString* p2, int p3, QChar* p4);

  /// <summary>
  /// Item with text p1 and type p2. The item is not in any table until SetTableItem places it.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ELBENOR_QT_TableWidgetItem* ConstructTableWidgetItem(ELBENOR_QT_TableWidgetItem* p0, QString* p1, int p2);

  /// <summary>
  /// The table takes ownership of the item and deletes any item already in that cell; an item
  /// already owned by a table cannot be placed again. Row and column must lie inside the current
  /// counts, so SetRowCount and SetColumnCount come first.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetTableItem(QTableWidget* p0, int p1, int p2, QTableWidgetItem* p3);

  /// <summary>
  /// Wraps an int. Pair every Construct Variant call with one DisposeVariant on the same storage.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QVariant* ConstructVariant(QVariant* p0, int p1);

  /// <summary>
  /// Destructor for a QVariant built in caller storage; the variant's contents are released, not
  /// the storage.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void DisposeVariant(QVariant* p0);

  /// <summary>
  /// Setting any state makes the item show a check box. Qt's values are 0 for unchecked, 1 for
  /// partially checked and 2 for checked.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetItemCheckState(QTableWidgetItem* p0, Qt.CheckState p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetItemFlags(QTableWidgetItem* p0, df* p1);

  /// <summary>
  /// Empty item with type p1 only; text can be set later with SetItemText.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ELBENOR_QT_TableWidgetItem* ConstructTableWidgetItem(ELBENOR_QT_TableWidgetItem* p0, int p1);

  /// <summary>
  /// Deletes the row's items and shifts later rows up one. Removing rows 2 and 3 in ascending order
  /// therefore removes old rows 2 and 4, because old row 3 has become row 2; remove from the
  /// highest index down.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void RemoveTableRow(QTableWidget* p0, int p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void ClearTable(QTableWidget* p0);

  /// <summary>
  /// Part of the runtime support that lets managed code catch native C++ exceptions; each
  /// successful register call is balanced by one unregister on the same buffer.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

  /// <summary>
  /// Returns the byte size of the buffer that __CxxRegisterExceptionObject needs; allocate that
  /// many bytes before registering.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern int __CxxQueryExceptionSize();

  /// <summary>
  /// Reports whether the exception in flight is a rethrow of the one currently being handled, which
  /// decides whether handling starts anew.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int __CxxDetectRethrow(void* p0);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

  /// <summary>
  /// Decides whether a native C++ exception matches a catch clause, returning an exception-filter
  /// result code.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void DestroyGroupBox(QGroupBox* p0);

  /// <summary>
  /// Chooses whether clicks select single items, whole rows or whole columns.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetSelectionBehavior(QAbstractItemView* p0, QAbstractItemView.SelectionBehavior p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetShowGrid(QTableView* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

  /// <summary>
  /// Enabling sorting sorts at once and re-sorts whenever an item changes, so rows can move while a
  /// table is being filled. Turning it off while populating and on afterwards keeps the row and
  /// column indices used during filling stable.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetSortingEnabled(QTableView* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

  /// <summary>
  /// Returns the view's own header object, which the view owns; do not destroy it.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QHeaderView* HorizontalHeader(QTableView* p0);

  /// <summary>
  /// Makes the last visible section absorb leftover width, so the columns always span the full
  /// view.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetStretchLastSection(QHeaderView* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QHeaderView* VerticalHeader(QTableView* p0);

  /// <summary>
  /// Resizes the widget to its size hint at the moment of the call; later content changes do not
  /// resize it again.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void AdjustWidgetSize(QWidget* p0);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QTableWidgetItem* ConstructBaseTableWidgetItem(QTableWidgetItem* p0, QString* p1, int p2);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QTableWidgetItem* ConstructBaseTableWidgetItem(QTableWidgetItem* p0, int p1);

  /// <summary>
  /// The table takes ownership of the header item, so the caller must not destroy it afterwards.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetHorizontalHeaderItem(QTableWidget* p0, int p1, QTableWidgetItem* p2);

  /// <summary>
  /// Pixel size given to every section that has no explicit size.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetDefaultSectionSize(QHeaderView* p0, int p1);

  /// <summary>
  /// Per-section resize mode; p1 is the logical section index. The overload further down applies
  /// one mode to all sections.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetResizeMode(QHeaderView* p0, int p1, QHeaderView.ResizeMode p2);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetHorizontalHeader(QTableView* p0, QHeaderView* p1);

  /// <summary>
  /// Qt orientation values are 1 for horizontal and 2 for vertical; p2 is the parent widget.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QHeaderView* ConstructHeaderView(QHeaderView* p0, Qt.Orientation p1, QWidget* p2);

  /// <summary>
  /// Shrinking the count deletes the items in the removed columns.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetColumnCount(QTableWidget* p0, int p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ELBENOR_QT_TableWidget* ConstructTableWidget(ELBENOR_QT_TableWidget* p0, QWidget* p1, sbyte* p2);

  /// <summary>
  /// Nests layout p1 inside p0 with stretch factor p2; the outer layout takes ownership of the
  /// inner one, which must not already have a parent.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void AddLayout(QBoxLayout* p0, QLayout* p1, int p2);

  /// <summary>
  /// Adds an expanding spacer. With stretch 0 it only takes space when no other item stretches,
  /// while equal non-zero factors split free space evenly, so stretch 1 beside a widget with
  /// stretch 1 gives each half of the extra width.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void AddStretch(QBoxLayout* p0, int p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ELBENOR_QT_PushButton* ConstructPushButton(ELBENOR_QT_PushButton* p0, QString* p1, QWidget* p2, sbyte* p3);

  /// <summary>
  /// Has no effect unless the button is checkable. A real change of state emits toggled, so
  /// connected handlers run during the call.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetButtonChecked(QAbstractButton* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

  /// <summary>
  /// Passes a SIGNAL or SLOT method string through, recording the source location Qt reports when a
  /// connection fails, and returns the same pointer. Signal strings carry the prefix '2' and slot
  /// strings '1', so the clicked() signal is written "2clicked()".
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe sbyte* qFlagLocation(sbyte* p0);

  /// <summary>
  /// QObject::connect with string signatures. It returns false when either object is null or a
  /// signature does not match, and nothing is connected then. p4 picks the connection type; Qt's
  /// automatic type runs the slot synchronously when sender and receiver live in the same thread.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static extern unsafe bool Connect(QObject* p0, sbyte* p1, QObject* p2, sbyte* p3, Qt.ConnectionType p4);

  /// <summary>
  /// Adds a button with id p2. The group only tracks buttons and does not take ownership of them.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void AddGroupButton(QButtonGroup* p0, QAbstractButton* p1, int p2);

  /// <summary>
  /// A button group is a QObject, not a widget, so p1 can be any QObject that should delete the
  /// group along with itself.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QButtonGroup* ConstructButtonGroup(QButtonGroup* p0, QObject* p1);

  /// <summary>
  /// Adds p1 to the box layout with stretch p2. The widget is reparented to the widget the layout
  /// is installed on.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void AddLayoutWidget(QBoxLayout* p0, QWidget* p1, int p2, PointerSlot* p3);

  /// <summary>
  /// Radio buttons are auto-exclusive among siblings with the same parent widget, even without a
  /// button group.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ELBENOR_QT_RadioButton* ConstructRadioButton(ELBENOR_QT_RadioButton* p0, QString* p1, QWidget* p2, sbyte* p3);

  /// <summary>
  /// Converts a null-terminated narrow string into a new QString in p0. A null pointer gives a null
  /// string.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QString* ConstructString(QString* p0, sbyte* p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QGroupBox* ConstructGroupBox(QGroupBox* p0, QString* p1, QWidget* p2);

  /// <summary>
  /// Without a parent widget, the layout is not installed anywhere until it is nested in another
  /// layout or set on a widget.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ELBENOR_QT_HBoxLayout* ConstructHBoxLayout(ELBENOR_QT_HBoxLayout* p0);

  /// <summary>
  /// With a non-null parent widget, the new layout becomes that widget's top-level layout.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ELBENOR_QT_VBoxLayout* ConstructVBoxLayout(ELBENOR_QT_VBoxLayout* p0, QWidget* p1, sbyte* p2);

  /// <summary>
  /// Returns a raw block of p0 bytes in which a native object can be constructed in place; the size
  /// must cover the whole native object.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void* AllocateMemory(uint p0);

  /// <summary>
  /// Releases a block without running a destructor, so the matching Destroy entry has to run first.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void delete(void* p0);

  /// <summary>
  /// Destroying a widget also destroys its child widgets, so children must not be destroyed again
  /// afterwards.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void DestroyWidget(QWidget* p0);

  /// <summary>
  /// With a non-null parent the widget becomes a child that is destroyed with the parent. With a
  /// null parent it is a top-level window that the caller owns.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QWidget* ConstructWidget(QWidget* p0, QWidget* p1, ResettableSlot* p2);

  /// <summary>
  /// Copies p2 UTF-16 units from p1 into a new string in p0; a p2 of -1 reads up to the first zero
  /// unit. A managed string's characters can be passed with its Length, because a C# char is one
  /// UTF-16 unit.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QString* StringFromUtf16(QString* p0, ushort* p1, int p2);

  /// <summary>
  /// Builds a null string, for which both isNull and isEmpty hold.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QString* ConstructString(QString* p0, QString.Null* p1);

  /// <summary>
  /// Qt metacall chaining: p2 is the method or property id and p3 the argument array. Each class
  /// level handles the ids in its own range and returns p2 minus the count it owns, so a negative
  /// result means the call was consumed.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int RevitNativeDialogMetacall(BrareRio.UI.Qt.RevitNativeDialog* p0, QMetaObject.Call p1, int p2, void** p3);

  /// <summary>
  /// Returns the object adjusted to the class named by the narrow string p1, or null when the
  /// object does not inherit that class.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void* RevitNativeDialogMetacast(BrareRio.UI.Qt.RevitNativeDialog* p0, sbyte* p1);

  /// <summary>
  /// Group-box level of the same metacall chain, with the same id arithmetic.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int GroupBoxMetacall(QGroupBox* p0, QMetaObject.Call p1, int p2, void** p3);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void* GroupBoxMetacast(QGroupBox* p0, sbyte* p1);

  /// <summary>
  /// Widget level of the metacall chain; ids it does not own are returned reduced by its own method
  /// count.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int WidgetMetacall(QWidget* p0, QMetaObject.Call p1, int p2, void** p3);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void* WidgetMetacast(QWidget* p0, sbyte* p1);

  /// <summary>
  /// Reports a failed assertion with its text, file name and line number, then by default aborts
  /// through Qt's fatal message handler.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void qt_assert(sbyte* p0, sbyte* p1, int p2);

  /// <summary>
  /// Returns p1 when the object inherits the class this meta-object describes, and null otherwise.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QObject* MetaObjectCast(QMetaObject* p0, QObject* p1);

  /// <summary>
  /// Translation through a meta-object; the result is written into p1, which the caller destroys.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QString* MetaObjectTranslate(QMetaObject* p0, QString* p1, sbyte* p2, sbyte* p3);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int* SizeReference(QSize* p0);

  /// <summary>
  /// Returns 0 for a hidden column.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int ColumnWidth(QTableView* p0, int p1);

  /// <summary>
  /// Writes the size hint into p1 and returns p1.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QSize* ScrollAreaSizeHint(QAbstractScrollArea* p0, QSize* p1);

  /// <summary>
  /// Applies one resize mode to every section of the header at once.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetResizeMode(QHeaderView* p0, QHeaderView.ResizeMode p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void DestroyTableWidget(ELBENOR_QT_TableWidget* p0);

  /// <summary>
  /// Runtime dynamic_cast. p0 is the object, p1 the offset of its virtual table pointer, p2 and p3
  /// the source and target type descriptors, and p4 is non-zero for a reference cast. A failed
  /// pointer cast returns null, while a failed reference cast throws a C++ bad_cast instead of
  /// returning.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void* __RTDynamicCast(void* p0, int p1, void* p2, void* p3, int p4);

  /// <summary>
  /// Base delegate behaviour that copies the editor's value into the model at the index. An
  /// override that handles only some columns can call this for the others.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetModelData(QItemDelegate* p0, QWidget* p1, QAbstractItemModel* p2, QModelIndex* p3);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetFocusPolicy(QWidget* p0, Qt.FocusPolicy p1);

  /// <summary>
  /// Base delegate editor creation; the editor returned is parented to p1, which owns it.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QWidget* CreateEditor(QItemDelegate* p0, QWidget* p1, QStyleOptionViewItem* p2, QModelIndex* p3);

  /// <summary>
  /// Returns -1 for an invalid index.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int IndexColumn(QModelIndex* p0);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void DestroyItemDelegate(QItemDelegate* p0);

  /// <summary>
  /// Item views do not take ownership of delegates, so the parent passed here, or an explicit
  /// DestroyItemDelegate, is what frees the delegate.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QItemDelegate* ConstructItemDelegate(QItemDelegate* p0, QObject* p1);

  /// <summary>
  /// Converts into p1 and returns p1; an invalid variant gives an empty string.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QString* VariantToString(QVariant* p0, QString* p1);

  /// <summary>
  /// p2 is the value, p3 the field width, p4 a format character such as 'f', 'e' or 'g', p5 the
  /// precision and p6 the fill. "%1" with 3.14159, format 'f' and precision 2 yields "3.14".
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QString* StringArg(QString* p0, QString* p1, double p2, int p3, sbyte p4, int p5, QChar* p6);

  /// <summary>
  /// Same p1 success report as VariantToInt; a failed conversion returns 0.0.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe double VariantToDouble(QVariant* p0, bool* p1);

  /// <summary>
  /// Compares UTF-16 content, so a null string and an empty string compare equal.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static extern unsafe bool StringEquals(QString* p0, QString* p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void DestroySignalBlocker(ELBENOR_QT_SignalBlocker* p0);

  /// <summary>
  /// Each blocker built here needs one DestroySignalBlocker on the same storage, taken on the
  /// QObject passed in p1.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ELBENOR_QT_SignalBlocker* ConstructSignalBlocker(ELBENOR_QT_SignalBlocker* p0, QObject* p1);

  /// <summary>
  /// Removing the current item moves the current index and emits currentIndexChanged.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void RemoveComboBoxItem(QComboBox* p0, int p1);

  /// <summary>
  /// Returns the index of the matching text, or -1 when nothing matches.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int FindComboBoxText(QComboBox* p0, QString* p1, er* p2);

  /// <summary>
  /// Runs a modal box and returns the button pressed; p4 is the default button. It blocks in a
  /// local event loop, so other events and slots can run before it returns.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QMessageBox.StandardButton ShowMessageBox(QWidget* p0, QString* p1, QString* p2, es* p3, QMessageBox.StandardButton p4);

  /// <summary>
  /// Returns true for a null string as well as for "".
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static extern unsafe bool IsStringEmpty(QString* p0);

  /// <summary>
  /// Writes the text into p1; with no current item the result is empty.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QString* ComboBoxCurrentText(QComboBox* p0, QString* p1);

  /// <summary>
  /// Static modal input dialog. p0 receives the text, p1 is the parent, p2 the title, p3 the label,
  /// p4 the echo mode, p5 the initial text, p6 receives true for OK and false for Cancel, and p7
  /// holds window flags. On cancel the result is a null string, so test p6 rather than the text.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QString* GetInputText(QString* p0, QWidget* p1, QString* p2, QString* p3, QLineEdit.EchoMode p4, QString* p5, bool* p6, ResettableSlot* p7);

  /// <summary>
  /// Returns null for an empty cell or an out-of-range position.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QTableWidgetItem* TableItem(QTableWidget* p0, int p1, int p2);

  /// <summary>
  /// Replaces the text of the item in place; the item keeps its check state and flags.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetItemText(QTableWidgetItem* p0, QString* p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int TableRowCount(QTableWidget* p0);

  /// <summary>
  /// Shrinking deletes the items in the removed rows. Growing adds empty rows whose cells return
  /// null from TableItem until they are filled.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetRowCount(QTableWidget* p0, int p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int TableColumnCount(QTableWidget* p0);

  /// <summary>
  /// Sizes each column once from its current contents; rows added later do not resize the columns
  /// again.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void ResizeColumnsToContents(QTableView* p0);

  /// <summary>
  /// Button getter taking the same container pointer as the OK and Cancel getters above.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QPushButton* GetApplyButton(ELBENOR_QT_Ok* p0);

  /// <summary>
  /// No value gives an invalid variant, which converts to 0, 0.0 or an empty string.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QVariant* ConstructVariant(QVariant* p0);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QVariant* ConstructVariant(QVariant* p0, double p1);

  /// <summary>
  /// The returned model belongs to the combo box and must not be destroyed by the caller.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QAbstractItemModel* ComboBoxModel(QComboBox* p0);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QVariant* ConstructVariant(QVariant* p0, QString* p1);

  /// <summary>
  /// An index equal to or beyond the count appends. Inserting at or before the current index shifts
  /// the current index down with it.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void InsertComboBoxItem(QComboBox* p0, int p1, QString* p2, QVariant* p3);

  /// <summary>
  /// Returns -1 when the box is empty or nothing is selected.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int ComboBoxCurrentIndex(QComboBox* p0);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ELBENOR_QT_HBoxLayout* ConstructHBoxLayout(ELBENOR_QT_HBoxLayout* p0, QWidget* p1, sbyte* p2);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ELBENOR_QT_GroupBox* ConstructTitledGroupBox(ELBENOR_QT_GroupBox* p0, QString* p1, QWidget* p2, sbyte* p3);

  /// <summary>
  /// Adds a fixed gap of p1 pixels that does not grow with the layout.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void AddSpacing(QBoxLayout* p0, int p1);

  /// <summary>
  /// Takes the same arguments as Connect but returns nothing, so a failed connection is not
  /// reported to the caller.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void elbenor_connect(QObject* p0, sbyte* p1, QObject* p2, sbyte* p3, Qt.ConnectionType p4);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void DestroyIcon(QIcon* p0);

  /// <summary>
  /// Builds a pixmap from an array of C strings in XPM layout: a header line with width, height,
  /// colour count and characters per pixel, then one line per colour, then one line per pixel row.
  /// The array must hold as many lines as the header announces.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QPixmap* ConstructPixmap(QPixmap* p0, sbyte** p1);

  /// <summary>
  /// The icon keeps its own shared copy of the pixmap, so the pixmap can be destroyed right after
  /// this call.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QIcon* ConstructIcon(QIcon* p0, QPixmap* p1);

  /// <summary>
  /// The button keeps a copy of the icon, so the caller's icon can be destroyed afterwards.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetButtonIcon(QAbstractButton* p0, QIcon* p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ELBENOR_QT_PushButton* ConstructPushButton(ELBENOR_QT_PushButton* p0, QWidget* p1, sbyte* p2);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ELBENOR_QT_VBoxLayout* ConstructVBoxLayout(ELBENOR_QT_VBoxLayout* p0);

  /// <summary>
  /// The view does not take ownership of the delegate, so the delegate has to stay alive for as
  /// long as the view uses it.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetItemDelegate(QAbstractItemView* p0, QAbstractItemDelegate* p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void DestroyPixmap(QPixmap* p0);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void DestroyImage(QImage* p0);

  /// <summary>
  /// A null format pointer lets Qt detect the format from the file. A failure to load leaves a null
  /// image rather than raising an error.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QImage* ConstructImage(QImage* p0, QString* p1, sbyte* p2);

  /// <summary>
  /// Static conversion that writes the pixmap into p0 and returns it; the image can be destroyed
  /// afterwards.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QPixmap* PixmapFromImage(QPixmap* p0, QImage* p1, ImageFlagsHolder* p2);

  /// <summary>
  /// The label keeps a copy of the pixmap, so the caller's pixmap can be destroyed after this call.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetLabelPixmap(QLabel* p0, QPixmap* p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QLabel* ConstructLabel(QLabel* p0, QWidget* p1, ResettableSlot* p2);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe BrareRio.UI.Qt.RevitNativeDialog.ManualFile* GetManualFile(BrareRio.UI.Qt.RevitNativeDialog* p0);

  /// <summary>
  /// Replaces the string's contents with the narrow string p1 and returns p0.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QString* AssignString(QString* p0, sbyte* p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetDialogTitle(ELBENOR_QT_Dialog* p0, QString* p1);

  /// <summary>
  /// Searches role p2 for a value equal to p1 and returns the row, or -1 when nothing matches.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int FindComboBoxData(QComboBox* p0, QVariant* p1, int p2, er* p3);

  /// <summary>
  /// Returns null for an invalid index.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QAbstractItemModel* IndexModel(QModelIndex* p0);

  /// <summary>
  /// Base delegate behaviour that loads the model's value at the index into the editor.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetEditorData(QItemDelegate* p0, QWidget* p1, QModelIndex* p2);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QVariant* ConstructVariant(QVariant* p0, sbyte* p1);

  /// <summary>
  /// The line edit does not take ownership of the validator, so the validator's parent or an
  /// explicit destroy frees it.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetValidator(QLineEdit* p0, QValidator* p1);

  /// <summary>
  /// Maximum number of digits allowed after the decimal point.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetValidatorDecimals(QDoubleValidator* p0, int p1);

  /// <summary>
  /// Input below the bottom is not Acceptable, so the line edit does not emit returnPressed or
  /// editingFinished while it holds such text.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetValidatorBottom(QDoubleValidator* p0, double p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QDoubleValidator* ConstructDoubleValidator(QDoubleValidator* p0, QObject* p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ELBENOR_QT_LineEdit* ConstructLineEdit(ELBENOR_QT_LineEdit* p0, QWidget* p1, sbyte* p2);

  /// <summary>
  /// Writes the item's flags into p1 and returns p1.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe df* ItemFlags(QTableWidgetItem* p0, df* p1);

  /// <summary>
  /// Writes the item's text into p1 and returns p1.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QString* ItemText(QTableWidgetItem* p0, QString* p1);

  /// <summary>
  /// Parses with the C locale: "2.5" gives 2.5 with p1 set true, while "2,5" or "abc" give 0.0 with
  /// p1 set false.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe double StringToDouble(QString* p0, bool* p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe Qt.CheckState ItemCheckState(QTableWidgetItem* p0);

  /// <summary>
  /// Static number formatting into p0. With format 'f' and precision 2, 3.14159 becomes "3.14";
  /// with 'g' and precision 6, 1234567 becomes "1.23457e+06".
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QString* NumberToString(QString* p0, double p1, sbyte p2, int p3);

  /// <summary>
  /// A column delegate takes precedence over the view-wide delegate for that column; the view does
  /// not take ownership of it either.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetColumnItemDelegate(QAbstractItemView* p0, int p1, QAbstractItemDelegate* p2);

  /// <summary>
  /// p1 is a combination of Qt alignment flags, so right alignment 0x2 with vertical centring 0x80
  /// is passed as 0x82.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetTextAlignment(QTableWidgetItem* p0, int p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QIcon* ConstructIcon(QIcon* p0, QString* p1);

  /// <summary>
  /// The item keeps a copy of the icon.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetItemIcon(QTableWidgetItem* p0, QIcon* p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void DestroyUpdateBlocker(ELBENOR_QT_UpdateBlocker* p0);

  /// <summary>
  /// Each blocker built on a table needs one DestroyUpdateBlocker on the same storage.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ELBENOR_QT_UpdateBlocker* ConstructUpdateBlocker(ELBENOR_QT_UpdateBlocker* p0, ELBENOR_QT_TableWidget* p1);

  /// <summary>
  /// Returns -1 when no button in the group is checked.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int CheckedButtonId(QButtonGroup* p0);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe BrareRio.UI.ElementSelectionWidget.Scope GetSelectionScope(BrareRio.UI.ElementSelectionWidget* p0);

  /// <summary>
  /// Returns null when no button in the group has id p1.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QAbstractButton* GroupButton(QButtonGroup* p0, int p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetSelectionScope(BrareRio.UI.ElementSelectionWidget* p0, BrareRio.UI.ElementSelectionWidget.Scope p1);

  /// <summary>
  /// Overload without an explicit parent widget; the overload further down also takes one.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe BrareRio.UI.ElementSelectionWidget* ConstructElementSelectionWidget(BrareRio.UI.ElementSelectionWidget* p0, BrareRio.UI.Qt.RevitNativeDialog* p1, BrareRio.UI.ElementSelectionWidget.ControlFlag p2);

  /// <summary>
  /// Appends the narrow string and returns p0, so several appends can be chained on one string.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QString* AppendString(QString* p0, sbyte* p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QString* AppendString(QString* p0, QString* p1);

  /// <summary>
  /// Builds a null string.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QString* ConstructString(QString* p0);

  /// <summary>
  /// Delegate level of the metacall chain, with the same id arithmetic.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int ItemDelegateMetacall(QItemDelegate* p0, QMetaObject.Call p1, int p2, void** p3);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void* ItemDelegateMetacast(QItemDelegate* p0, sbyte* p1);

  /// <summary>
  /// Table-widget level of the metacall chain.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int TableWidgetMetacall(ELBENOR_QT_TableWidget* p0, QMetaObject.Call p1, int p2, void** p3);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void* TableWidgetMetacast(ELBENOR_QT_TableWidget* p0, sbyte* p1);

  /// <summary>
  /// Raises a native C++ exception with object p0 and throw descriptor p1; it never returns
  /// normally, and StdCall matches the runtime's declaration.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

  /// <summary>
  /// Returns the address of the first element slot, while ListDataEnd returns one past the last. A
  /// loop from begin to end therefore visits ListDataSize slots, and in a list of pointers each
  /// slot holds the pointer itself.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void** ListDataBegin(QListData* p0);

  /// <summary>
  /// Gives the list private data before it is modified when the data is shared; p1 is the capacity
  /// to allocate.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QListData.Data* DetachListData(QListData* p0, int p1);

  /// <summary>
  /// End address for the begin-to-end walk; it is one past the last slot and is never dereferenced.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void** ListDataEnd(QListData* p0);

  /// <summary>
  /// Frees a block from Qt's allocator; no destructors run.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void qFree(void* p0);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static extern unsafe bool CompareAndSwapInt(QBasicAtomicInt* p0, int p1);

  /// <summary>
  /// Address of the slot at index p1; the caller keeps 0 &lt;= p1 &lt; ListDataSize.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void** ListDataAt(QListData* p0, int p1);

  /// <summary>
  /// Like qt_assert but reports a location p0, a message p1, a file p2 and a line p3.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void qt_assert_x(sbyte* p0, sbyte* p1, sbyte* p2, int p3);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int ListDataSize(QListData* p0);

  /// <summary>
  /// Returns -1 when p1 is not in the group.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int GroupButtonId(QButtonGroup* p0, QAbstractButton* p1);

  /// <summary>
  /// Writes the list of buttons into p1 and returns p1; the list's slots can be walked with the
  /// ListData entries.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe NativeBufferHandle* GroupButtons(QButtonGroup* p0, NativeBufferHandle* p1);

  /// <summary>
  /// Groups are exclusive by default. In an exclusive group at most one button is checked, and
  /// clicking the checked one does not uncheck it.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetGroupExclusive(QButtonGroup* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

  /// <summary>
  /// When true, the scroll area resizes the inner widget to fill the viewport, and scroll bars
  /// appear only below the widget's minimum size.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetWidgetResizable(QScrollArea* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

  /// <summary>
  /// The scroll area takes ownership of the widget. The widget's layout must be set before this
  /// call, or the widget stays invisible.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetScrollAreaWidget(QScrollArea* p0, QWidget* p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QScrollArea* ConstructScrollArea(QScrollArea* p0, QWidget* p1);

  /// <summary>
  /// Atomically increments and returns true when the new value is non-zero.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static extern unsafe bool ReferenceAtomic(QBasicAtomicInt* p0);

  /// <summary>
  /// Copies p2 bytes from p1 to p0 even when the ranges overlap, and returns p0.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void* memmove(void* p0, void* p1, uint p2);

  /// <summary>
  /// Copy-constructs a std::exception into p0 from p1.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe std.exception* ConstructException(std.exception* p0, std.exception* p1);

  /// <summary>
  /// Constructs a std::exception whose message is the C string that p1 points to.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe std.exception* ConstructException(std.exception* p0, sbyte** p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void DestroyException(std.exception* p0);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QtSharedPointer.ExternalRefCountData* GetRefCountData(QObject* p0);

  /// <summary>
  /// Throws a C++ length error carrying the message p0; it does not return.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void ThrowLengthError(sbyte* p0);

  /// <summary>
  /// Throws a C++ out-of-range error carrying the message p0; it does not return.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void ThrowOutOfRange(sbyte* p0);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void OrphanAllIterators(std._Container_base0* p0);

  /// <summary>
  /// Atomically compares the value with p1.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static extern unsafe bool AtomicEquals(QBasicAtomicInt* p0, int p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ELBENOR_QT_GridLayout* ConstructGridLayout(ELBENOR_QT_GridLayout* p0);

  /// <summary>
  /// Removes every item, and the current index becomes -1.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void ClearComboBox(QComboBox* p0);

  /// <summary>
  /// Places p1 at row p2 and column p3 with alignment p4. Cells can be filled in any order, and the
  /// grid grows to fit.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void AddGridWidget(QGridLayout* p0, QWidget* p1, int p2, int p3, PointerSlot* p4);

  /// <summary>
  /// Adds row and column spans: row 1, column 0 with spans 1 and 2 covers cells (1,0) and (1,1).
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void AddGridWidget(QGridLayout* p0, QWidget* p1, int p2, int p3, int p4, int p5, PointerSlot* p6);

  /// <summary>
  /// Deletion happens once control returns to the event loop, and repeated calls before then still
  /// delete only once. Without a running event loop the object is not deleted.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void DeleteLater(QObject* p0);

  /// <summary>
  /// Plain QObject with parent p1, which then deletes it with itself.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QObject* ConstructObject(QObject* p0, QObject* p1);

  /// <summary>
  /// The parent item takes ownership of the child, which is appended after the existing children.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void AddChildItem(QTreeWidgetItem* p0, QTreeWidgetItem* p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetTreeItemFlags(QTreeWidgetItem* p0, df* p1);

  /// <summary>
  /// Sets the text of column p1 of the item.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetTreeItemText(QTreeWidgetItem* p0, int p1, QString* p2);

  /// <summary>
  /// Removes the item from its parent or tree and also destroys all of its children.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void DestroyTreeItem(QTreeWidgetItem* p0);

  /// <summary>
  /// p1 is the item type; values from 1000 up are reserved for custom types.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QTreeWidgetItem* ConstructTreeItem(QTreeWidgetItem* p0, int p1);

  /// <summary>
  /// Stores p3 at column p1 under role p2, where Qt's user role is 32.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetTreeItemData(QTreeWidgetItem* p0, int p1, int p2, QVariant* p3);

  /// <summary>
  /// Setting a state on column p1 makes that column show a check box.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetTreeItemCheckState(QTreeWidgetItem* p0, int p1, Qt.CheckState p2);

  /// <summary>
  /// A disabled action ignores triggers and appears greyed out.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetActionEnabled(QAction* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

  /// <summary>
  /// Has no effect unless the action is checkable.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetActionChecked(QAction* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static extern unsafe bool IsActionChecked(QAction* p0);

  /// <summary>
  /// Writes into p1 the screen position of widget-local point p2 and returns p1. A widget whose
  /// origin is at screen (100,200) maps local (10,5) to (110,205).
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QPoint* MapToGlobal(QWidget* p0, QPoint* p1, QPoint* p2);

  /// <summary>
  /// Shows the menu at global position p1 and returns at once; the chosen action fires later
  /// through its signals. p2 picks the action placed under the cursor and may be null.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void PopupMenu(QMenu* p0, QPoint* p1, QAction* p2);

  /// <summary>
  /// Returns null when p1 is out of range.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QTreeWidgetItem* TreeItemChild(QTreeWidgetItem* p0, int p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int TreeItemChildCount(QTreeWidgetItem* p0);

  /// <summary>
  /// Writes into p1 the data of column p2 under role p3 and returns p1.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QVariant* TreeItemData(QTreeWidgetItem* p0, QVariant* p1, int p2, int p3);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe Qt.CheckState TreeItemCheckState(QTreeWidgetItem* p0, int p1);

  /// <summary>
  /// Returns null when p1 is out of range.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QTreeWidgetItem* TopLevelItem(QTreeWidget* p0, int p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int TopLevelItemCount(QTreeWidget* p0);

  /// <summary>
  /// Returns null when no item is current.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QTreeWidgetItem* CurrentTreeItem(QTreeWidget* p0);

  /// <summary>
  /// Sorts by column p1 in order p2, where 0 is ascending and 1 descending.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SortTreeItems(QTreeWidget* p0, int p1, Qt.SortOrder p2);

  /// <summary>
  /// The tree takes ownership of the item.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void AddTopLevelItem(QTreeWidget* p0, QTreeWidgetItem* p1);

  /// <summary>
  /// Destroys every item, so any item pointers held elsewhere stop being valid.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void ClearTreeWidget(QTreeWidget* p0);

  /// <summary>
  /// The widget does not take ownership of the action; its QObject parent frees it.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void AddAction(QWidget* p0, QAction* p1);

  /// <summary>
  /// Action with text p1, owned by the QObject parent p2.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QAction* ConstructAction(QAction* p0, QString* p1, QObject* p2);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QMenu* ConstructMenu(QMenu* p0, QWidget* p1);

  /// <summary>
  /// With Qt's custom policy the widget emits customContextMenuRequested with a widget-local
  /// position, which goes through MapToGlobal before PopupMenu.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetContextMenuPolicy(QWidget* p0, Qt.ContextMenuPolicy p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetHeaderHidden(QTreeView* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

  /// <summary>
  /// Sets how many columns each tree row has; text or data in columns beyond the count is not
  /// shown.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetTreeColumnCount(QTreeWidget* p0, int p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetTreeSortingEnabled(QTreeWidget* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QTreeWidget* ConstructTreeWidget(QTreeWidget* p0, QWidget* p1);

  /// <summary>
  /// Margins are given in pixels in the order left, top, right, bottom.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetContentsMargins(QLayout* p0, int p1, int p2, int p3, int p4);

  /// <summary>
  /// QObject level of the metacall chain, below all the widget levels.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int ObjectMetacall(QObject* p0, QMetaObject.Call p1, int p2, void** p3);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void* ObjectMetacast(QObject* p0, sbyte* p1);

  /// <summary>
  /// Emits a signal. p2 is the signal's index local to class p1, and p3[0] is reserved for a return
  /// value while p3[1] onward point at each argument, so a signal with one int argument passes
  /// {null, &amp;value}.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void ActivateSignal(QObject* p0, QMetaObject* p1, int p2, void** p3);

  /// <summary>
  /// Parses in base p2 and reports success through p1: "ff" in base 16 gives 255. Base 0 follows C
  /// prefixes, so "0x1A" gives 26; a failure returns 0 with p1 set false.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int ParseStringToInt(QString* p0, bool* p1, int p2);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static extern unsafe bool IsAtomicNonZero(QBasicAtomicInt* p0);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe char* GetCStringBuffer(ATL.hj* p0);

  /// <summary>
  /// Copies p2 wide characters, which are 16-bit on Windows, into a new string in p0; -1 reads up
  /// to the terminating zero.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QString* StringFromWCharArray(QString* p0, char* p1, int p2);

  /// <summary>
  /// Copy-constructs p0 from p1. The two share data until one is modified, and each needs its own
  /// DestroyString.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QString* CopyString(QString* p0, QString* p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int ProfileEntryCount(ELBENOR_CSimpleProfile* p0);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe CStringList* ConstructStringList(CStringList* p0, int p1);

  /// <summary>
  /// Each string list built with ConstructStringList needs one call here on the same storage.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void DestroyStringList(CStringList* p0);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ATL.hk* ConstructCString(ATL.hk* p0, sbyte* p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ATL.hk* ConstructCString(ATL.hk* p0);

  /// <summary>
  /// Each ConstructCString overload needs one DestroyCString on the same storage.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void DestroyCString(ATL.hk* p0);

  /// <summary>
  /// Stores p2 for row p1 under role p3.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetComboBoxItemData(ELBENOR_QT4_ComboBox* p0, int p1, QVariant* p2, int p3);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void ClearComboBox4(ELBENOR_QT4_ComboBox* p0);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ELBENOR_QT4_ComboBox* ConstructComboBox4(ELBENOR_QT4_ComboBox* p0, QWidget* p1, sbyte* p2);

  /// <summary>
  /// Returns null when no item is current.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QListWidgetItem* CurrentListItem(QListWidget* p0);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetCurrentListRow(QListWidget* p0, int p1);

  /// <summary>
  /// Stretch factors share extra width in proportion: columns with stretch 1 and 2 get one third
  /// and two thirds of it.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetGridColumnStretch(QGridLayout* p0, int p1, int p2);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ELBENOR_QT_ListWidgetItem* ConstructCustomListWidgetItem(ELBENOR_QT_ListWidgetItem* p0, QString* p1, ELBENOR_QT_ListWidget* p2, int p3);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ELBENOR_QT_ListWidget* ConstructCustomListWidget(ELBENOR_QT_ListWidget* p0, QWidget* p1, sbyte* p2);

  /// <summary>
  /// Returns the red component in the range 0 to 255; a colour built from 0xFF336699 gives 51.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int GetColorRed(QColor* p0);

  /// <summary>
  /// Green component, 0 to 255; 0xFF336699 gives 102.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int GetColorGreen(QColor* p0);

  /// <summary>
  /// Writes the button's colour into p1 and returns p1.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QColor* ColorButtonColor(ELBENOR_QT_ColorButton* p0, QColor* p1);

  /// <summary>
  /// Blue component, 0 to 255; 0xFF336699 gives 153.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int GetColorBlue(QColor* p0);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe double DoubleSpinBoxValue(QDoubleSpinBox* p0);

  /// <summary>
  /// Builds the colour from a packed 0xAARRGGBB value, taking its red, green and blue bytes.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QColor* ConstructColor(QColor* p0, uint p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetColorButtonColor(ELBENOR_QT_ColorButton* p0, QColor* p1);

  /// <summary>
  /// Lowering the maximum below the current value also lowers the value.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetDoubleSpinBoxMaximum(QDoubleSpinBox* p0, double p1);

  /// <summary>
  /// Row counterpart of SetGridColumnStretch, with the same proportional sharing.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetGridRowStretch(QGridLayout* p0, int p1, int p2);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int GridRowCount(QGridLayout* p0);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QColor* ConstructColor(QColor* p0, Qt.GlobalColor p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ELBENOR_QT_ColorButton* ConstructColorButton(ELBENOR_QT_ColorButton* p0, QColor* p1, QWidget* p2, sbyte* p3);

  /// <summary>
  /// The prefix is only displayed before the number and is not part of the value.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetDoubleSpinBoxPrefix(QDoubleSpinBox* p0, QString* p1);

  /// <summary>
  /// The value is clamped to the current range: with maximum 100, setting 150 gives 100, so set the
  /// range before the value.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetDoubleSpinBoxValue(QDoubleSpinBox* p0, double p1);

  /// <summary>
  /// Starts with the range 0 to 99.99 and 2 decimals until changed.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QDoubleSpinBox* ConstructDoubleSpinBox(QDoubleSpinBox* p0, QWidget* p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetComboBoxEditable(QComboBox* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QFontComboBox* ConstructFontComboBox(QFontComboBox* p0, QWidget* p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ELBENOR_QT_CheckBox* ConstructCheckBox(ELBENOR_QT_CheckBox* p0, QWidget* p1, sbyte* p2);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ELBENOR_QT_GridLayout* ConstructGridLayout(ELBENOR_QT_GridLayout* p0, QWidget* p1, sbyte* p2);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetRevitDialogOption(BrareRio.UI.Qt.RevitNativeDialog* p0, int p1);

  /// <summary>
  /// Position and size in pixels, in the order x, y, width, height, relative to the parent.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetWidgetGeometry(QWidget* p0, int p1, int p2, int p3, int p4);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ELBENOR_QT_Label* ConstructCustomLabel(ELBENOR_QT_Label* p0, QString* p1, QWidget* p2, sbyte* p3, ResettableSlot* p4);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe double DoubleEditValue(ELBENOR_QT_DoubleEdit* p0);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetDoubleEditValue(ELBENOR_QT_DoubleEdit* p0, double p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetDoubleEditDecimals(ELBENOR_QT_DoubleEdit* p0, int p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ELBENOR_QT_DoubleEdit* ConstructDoubleEdit(ELBENOR_QT_DoubleEdit* p0, QWidget* p1, sbyte* p2);

  /// <summary>
  /// Returns a one-byte bool, read back as such through the U1 return marshaling.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static extern unsafe bool elbenor_t_optionDialog(QWidget* p0, QString* p1, int p2);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void DestroyOptionCollector(ELBENOR_QT_OptionCollector* p0);

  /// <summary>
  /// Each collector built here needs one DestroyOptionCollector on the same storage.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ELBENOR_QT_OptionCollector* ConstructOptionCollector(ELBENOR_QT_OptionCollector* p0, int p1);

  /// <summary>
  /// Writes the current text into p1 and returns p1.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QString* LineEditText(QLineEdit* p0, QString* p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetLineEditText(QLineEdit* p0, QString* p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetIntValidatorBottom(QIntValidator* p0, int p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe QIntValidator* ConstructIntValidator(QIntValidator* p0, QObject* p1);

  /// <summary>
  /// Runs a modal box with up to three button texts p3 to p5 and returns an int; it blocks in a
  /// local event loop until the box closes.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int ShowMessageBoxWithButtons(QWidget* p0, QString* p1, QString* p2, QString* p3, QString* p4, QString* p5, int p6, int p7);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SortTableByColumn(QTableWidget* p0, int p1);

  /// <summary>
  /// Sorts by column p1 in order p2, where 0 is ascending and 1 descending.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SortTableView(QTableView* p0, int p1, Qt.SortOrder p2);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetTableWidgetSortable(ELBENOR_QT_TableWidget* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe BrareRio.UI.ElementSelectionWidget* ConstructElementSelectionWidget(BrareRio.UI.ElementSelectionWidget* p0, QWidget* p1, BrareRio.UI.Qt.RevitNativeDialog* p2, BrareRio.UI.ElementSelectionWidget.ControlFlag p3);

  /// <summary>
  /// Minimum width in pixels for column p1, which holds even when its widgets ask for less.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetGridColumnMinimumWidth(QGridLayout* p0, int p1, int p2);

  /// <summary>
  /// Sets the stretch factor of the item at position p1 in the box layout.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetLayoutStretch(QBoxLayout* p0, int p1, int p2);

  /// <summary>
  /// Windows API that releases a critical section no thread owns; afterwards the section must not
  /// be entered or deleted again.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

  /// <summary>
  /// Without DllImport, the extern body comes from native code in the same module, and PreserveSig
  /// keeps the signature as declared.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void* _getFiberPtrId();

  /// <summary>
  /// Runtime fatal-error exit: it reports error code p0 and ends the process without returning.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern void _amsg_exit(int p0);

  /// <summary>
  /// Sets the stack buffer-overrun check cookie; this must happen before any function relying on
  /// that cookie is entered.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void __security_init_cookie();

  /// <summary>
  /// Suspends the calling thread for p0 milliseconds; 0 gives up the rest of its time slice to
  /// other ready threads.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern void Sleep(uint p0);

  /// <summary>
  /// Runs the runtime's termination routines and flushes its streams without ending the process.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern void _cexit();

  /// <summary>
  /// Exception filter consulted while native frames unwind; it returns a filter result code.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

  /// <summary>
  /// Calls the C++ terminate handler, which by default aborts the process; it does not return.
  /// </summary>
  [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern void terminate();
}
