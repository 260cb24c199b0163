/*
 * Bridges managed code to native C++, Qt and Win32 code that runs inside Revit. A long run of
 * extern declarations is followed by static helpers that read and write native objects through
 * fixed byte offsets: short-buffer wide and narrow strings, vectors, deques, tree nodes and a
 * stream buffer. Dialog helpers chain Qt meta-call dispatch from base classes to derived ones, and
 * hide a dialog while the user picks in the Revit main window, using a guard flag to record who
 * hid it. GCHandle wrappers let native structs hold Revit XYZ and UIDocument objects and
 * load-failure messages. Module startup and shutdown code counts loads in akk, keeps exit-callback
 * lists whose begin and end pointers are stored only in encoded form, and protects them with a
 * lock object that is created when first needed and counted in akx.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using l;
using elbenor.smartassert;
using BrareRio.Threading;
using BrareRio.UI;
using BrareRio.UI.Qt;
using std;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Threading;
using System.Diagnostics;

internal partial class Module1
{
	/// <summary>
	/// Once-flag for domain unload. OnDomainUnload swaps in 1 with Interlocked.Exchange and runs
	/// cleanup only when the old value was 0, and bln puts it back to 0. FixedAddressValueType
	/// keeps each of these statics at one address for its whole lifetime, which the interlocked
	/// calls on this field rely on.
	/// </summary>
	[FixedAddressValueType]
	internal static int ajp;

	/// <summary>
	/// Progress state that bls resets to its default value.
	/// </summary>
	[FixedAddressValueType]
	internal static l.Progress.State ajs;

	/// <summary>
	/// Flag that blo clears.
	/// </summary>
	[FixedAddressValueType]
	internal static bool aju;

	/// <summary>
	/// Progress state that blq resets to its default value.
	/// </summary>
	[FixedAddressValueType]
	internal static l.Progress.State ajx;

	/// <summary>
	/// Gate for domain-unload cleanup: OnDomainUnload does nothing while this is 0, and blm sets it
	/// to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int ajz;

	/// <summary>
	/// Progress state that blp resets to its default value.
	/// </summary>
	[FixedAddressValueType]
	internal static l.Progress.State akc;

	/// <summary>
	/// Progress state that blr resets to its default value.
	/// </summary>
	[FixedAddressValueType]
	internal static l.Progress.State akf;

	/// <summary>
	/// Capacity of the app-domain exit list, counted in 4-byte entries. _initatexit_app_domain
	/// starts it at 32 to match its 128-byte block, and _atexit_helper raises it when the list
	/// grows.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// Begin pointer of the app-domain exit list. It is stored in encoded form, so any code that
	/// reads it must pass it through DecodePointer first.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// End pointer of the same list, also encoded. It starts equal to the begin pointer, and the
	/// number of entries is the distance between the two divided by 4.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// GCHandle value that bmt turns back into a handle. Null means no handle, and bmu sets it to
	/// null before it calls bmv.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* akw;

	/// <summary>
	/// Number of nested users of the lock object. bmz raises it and bna lowers it, and bna calls
	/// bmx when it reaches 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int akx;

	/// <summary>
	/// Win32 function that undoes EncodePointer. _atexit_helper decodes both list pointers before
	/// it reads or extends the list. The reliability contract promises that the call neither
	/// corrupts state nor fails, so it may be used inside constrained regions.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[SecurityCritical]
	public static extern unsafe void* DecodePointer(void* Ptr);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_encoded_null")]
	[ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	[SecurityCritical]
	public static extern unsafe void* _encoded_null();

	/// <summary>
	/// Counterpart of DecodePointer. The exit-list initializers and _atexit_helper store only
	/// encoded begin and end pointers, so every write goes through this function and every read
	/// must be decoded.
	/// </summary>
	[ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[SecurityCritical]
	public static extern unsafe void* EncodePointer(void* Ptr);

	/// <summary>
	/// With ThisCall, the first pointer argument is passed as the native object instance; this
	/// holds for every ThisCall declaration below. MethodImplOptions.Unmanaged marks the body as
	/// native code, and SuppressUnmanagedCodeSecurity skips the permission stack walk on each call.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern bg* bnj(bg* P0, int P1);

	/// <summary>
	/// anr compares the pointer this returns against bom and refuses a put-back when bom is not
	/// past it. apb frees the block that starts at this pointer when the buffer is owned.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern char* bnk(ci* P0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern char* bnl(ci* P0);

	/// <summary>
	/// ans treats the returned pointer as the end of the readable characters: while bom is below
	/// it, the character at bom is returned directly.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern char* bnm(ci* P0);

	/// <summary>
	/// Takes three pointers for one area. ans passes the start, the current position and a new end,
	/// and apb passes three nulls to clear the area.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void bnn(ci* P0, char* P1, char* P2, char* P3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern char* bno(ci* P0);

	/// <summary>
	/// apb calls this two-pointer form with two nulls to clear the second area of the stream
	/// buffer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern void bnp(ci* P0, char* P1, char* P2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void bnp(ci* P0, char* P1, char* P2, char* P3);

	/// <summary>
	/// The return value is marshaled as a 2-byte unsigned value, which is the size of one UTF-16
	/// unit.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U2)]
	internal unsafe static extern char bnq(cj* P0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern cj* bnr(cj* P0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern bg* bns(bg* P0, ci* P1, [MarshalAs(UnmanagedType.U1)] bool P2, int P3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ci* bnt(ci* P0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern long bnu(de* P0, sbyte* P1, long P2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern long bnv(ci* P0, char* P1, long P2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte bnw(df* P0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int bnx(de* P0, sbyte P1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void bny(bf* P0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern de* bnz(df* P0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void boa(df* P0, int P1, [MarshalAs(UnmanagedType.U1)] bool P2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern bf* bob(bf* P0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern bf* boc(df* P0);

	/// <summary>
	/// arw passes both deques to this call before it copies any of the four words from the source.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern void bod(_Container_base12* P0, _Container_base12* P1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U2)]
	internal unsafe static extern char boe(ee* P0, sbyte P1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void bof(_Container_base12* P0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern _Container_base12* bog(_Container_base12* P0);

	/// <summary>
	/// The vector helpers in this class call this on a container before its block is freed or taken
	/// over, for example in aoo, apl, awl and bco.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern void boh(_Container_base0* P0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern long boi(ios_base* P0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern long boi(ios_base* P0, long P1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern ushort boj(ci* P0, [MarshalAs(UnmanagedType.U2)] char P1);

	/// <summary>
	/// The int argument is signed, and anr uses the same kind of call through bol with -1.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void bok(ci* P0, int P1);

	/// <summary>
	/// anr calls this with -1 to move the read position back one character before it stores the
	/// put-back character there.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern void bol(ci* P0, int P1);

	/// <summary>
	/// Returns the char pointer that anr and ans use as the current read position. Both check it
	/// for null before they use it.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern char* bom(ci* P0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern char* bon(ci* P0);

	/// <summary>
	/// ans reads this as the current write position and uses it to extend the read end. apb uses it
	/// to decide whether to call bno or bnm.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern char* boo(ci* P0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern void bop(ci* P0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void boq(bg* P0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern void bor(_Container_base12* P0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern sbyte* boe(ee* P0, sbyte* P1, sbyte* P2, char* P3);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern uint bos(locale.id* P0);

	/// <summary>
	/// The only Cdecl declaration in this group that takes a locale. Both of its arguments are
	/// pointers the caller owns.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint bot(locale.facet** P0, locale* P1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern bad_cast* bou(bad_cast* P0, sbyte* P1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern locale* bov(ios_base* P0, locale* P1);

	/// <summary>
	/// Cdecl with no arguments. The bool result is marshaled as one byte.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool bow();

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int box(ios_base* P0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void boy(bg* P0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ci* boz(cj* P0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void bpa(cj* P0, int P1, [MarshalAs(UnmanagedType.U1)] bool P2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern bg* bpb(bg* P0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern bg* bpc(cj* P0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool bpd(ios_base* P0);

	/// <summary>
	/// Win32 conversion from UTF-16 to a multibyte code page. StdCall matches the Win32 API. The
	/// arguments are the code page, the flags, the source text and its length, the output buffer
	/// and its size in bytes, then the default character and the used-default flag.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int WideCharToMultiByte(uint P0, uint P1, char* P2, int P3, sbyte* P4, int P5, sbyte* P6, int* P7);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void bpe(cj* P0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void bpf(sbyte* P0);

	/// <summary>
	/// Used by asx, bdx, auo and avb. The size is a byte count, and overlapping ranges are allowed.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* memmove(void* P0, void* P1, uint P2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void bpg(sbyte* P0);

	/// <summary>
	/// Native allocation. bms calls it with 8 to get one facet-list node. The verbatim identifier
	/// is needed because new is a C# keyword.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void* @new(uint P0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern exception* bph(exception* P0, sbyte** P1);

	/// <summary>
	/// auz calls this to destroy a runtime_error through its exception base.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern void bpi(exception* P0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern exception* bph(exception* P0, exception* P1);

	/// <summary>
	/// Cdecl entry points of the C runtime's C++ exception support. _CxxThrowException below uses
	/// StdCall instead.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void __CxxUnregisterExceptionObject(void* P0, int P1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe static extern int __CxxQueryExceptionSize();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __CxxDetectRethrow(void* P0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __CxxRegisterExceptionObject(void* P0, void* P1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int __CxxExceptionFilter(void* P0, void* P1, int P2, void* P3);

	/// <summary>
	/// Raises a native C++ exception from an object pointer and its throw-info descriptor.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void _CxxThrowException(void* P0, _s__ThrowInfo* P1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern locale.facet* bpj(locale.facet* P0);

	/// <summary>
	/// bgz and biy call this with a pointer that they read out of a native object.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void bpk(void* P0);

	/// <summary>
	/// Native delete. Every block freed in this class goes through it; the two-argument managed
	/// overload further down is a different method.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe static extern void delete(void* P0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern locale._Locimp* bpl();

	/// <summary>
	/// bmo calls this with fiber id 0 inside a finally block before it walks the facet list, and
	/// calls bpn with the same id afterwards. The two calls must always be paired.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern void bpm(int P0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void bpn(int P0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void bpo(locale.facet* P0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern locale._Locimp* bpp();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* bpq(uint P0);

	/// <summary>
	/// bco calls this with the emptied destination and the source before it takes over the source's
	/// three pointers.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void bpr(_Container_base0* P0, _Container_base0* P1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern bool bps(type_info* P0, type_info* P1);

	/// <summary>
	/// Win32 StdCall. The int argument is the show command, and the result tells whether the window
	/// was visible before the call.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal unsafe static extern int ShowWindow(HWND__* P0, int P1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern QString* bpt(QString* P0, sbyte* P1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool bpu(QString* P0, QString* P1, Qt.CaseSensitivity P2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern void bpv(QString* P0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe static extern QString* bpw(QString* P0, char* P1, int P2);

	/// <summary>
	/// Win32: copies up to P2 UTF-16 units of a window's title into P1, including the terminator,
	/// and returns the number of units copied without the terminator.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int GetWindowTextW(HWND__* P0, char* P1, int P2);

	/// <summary>
	/// Returns the title length without the terminator, so a buffer passed to GetWindowTextW needs
	/// one more unit than this value.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int GetWindowTextLengthW(HWND__* P0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void bpx(QGridLayout* P0, QWidget* P1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern ELBENOR_QT_PushButton* bpy(ELBENOR_QT_PushButton* P0, QString* P1, QWidget* P2, sbyte* P3);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void bpz(QAbstractButton* P0, [MarshalAs(UnmanagedType.U1)] bool P1);

	/// <summary>
	/// Qt helper that records the source location of a SIGNAL or SLOT string for diagnostic
	/// messages and returns the same string.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern sbyte* qFlagLocation(sbyte* P0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool bqa(QObject* P0, sbyte* P1, QObject* P2, sbyte* P3, Qt.ConnectionType P4);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void bqb(QButtonGroup* P0, QAbstractButton* P1, int P2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern QButtonGroup* bqc(QButtonGroup* P0, QObject* P1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void bpx(QGridLayout* P0, QWidget* P1, int P2, int P3, np* P4);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern ELBENOR_QT_RadioButton* bqd(ELBENOR_QT_RadioButton* P0, QString* P1, QWidget* P2, sbyte* P3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void bqe(QLayout* P0, int P1, int P2, int P3, int P4);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern ELBENOR_QT_GridLayout* bqf(ELBENOR_QT_GridLayout* P0, QWidget* P1, sbyte* P2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern QWidget* bqg(QWidget* P0, QWidget* P1, ni* P2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe static extern void bqh(QObject* P0, QMetaObject* P1, int P2, void** P3);

	/// <summary>
	/// DispatchElementSelectionWidgetMessage calls this first. Its result is the id left over after
	/// the base classes have taken their own ids.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int bqi(QWidget* P0, QMetaObject.Call P1, int P2, void** P3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* bqj(QWidget* P0, sbyte* P1);

	/// <summary>
	/// Reports a failed Qt assertion: the condition text, the file name and the line number.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void qt_assert(sbyte* P0, sbyte* P1, int P2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern QObject* bqk(QMetaObject* P0, QObject* P1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void bql(QWidget* P0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void bqm(ELBENOR_QT_Dialog* P0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern QString* bqn(QMetaObject* P0, QString* P1, sbyte* P2, sbyte* P3, int P4);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern QString* bqo(QMetaObject* P0, QString* P1, sbyte* P2, sbyte* P3, int P4);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern QString* bqn(QMetaObject* P0, QString* P1, sbyte* P2, sbyte* P3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern QString* bqo(QMetaObject* P0, QString* P1, sbyte* P2, sbyte* P3);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void bqp(nw* P0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern QWinWidget* bqq(QWinWidget* P0, HWND__* P1, QObject* P2, ni* P3);

	/// <summary>
	/// HideForPicking, ConstructDialogHider and HideDialogAgain call this just before they move
	/// focus to the main window.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void HideWidget(QWidget* P0);

	/// <summary>
	/// ShowAfterPicking, ReleaseDialogHider and ShowHiddenDialog call this just before brw.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ShowWidget(QWidget* P0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern void bqt(QProgressDialog* P0, int P1, int P2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void bqu(QProgressDialog* P0, QString* P1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void bqv(QObject* P0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void bqw(QWidget* P0, QString* P1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern QProgressDialog* bqx(QProgressDialog* P0, QString* P1, QString* P2, int P3, int P4, QWidget* P5, ni* P6);

	/// <summary>
	/// Win32 StdCall. It removes an item from a menu; the last argument says whether the second one
	/// is a command id or a position.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int DeleteMenu(HMENU__* P0, uint P1, uint P2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern HWND__* bqy(QWidget* P0);

	/// <summary>
	/// Win32. With a zero second argument it returns a handle to the window's menu for editing; a
	/// nonzero value resets the menu to its default instead.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern HMENU__* GetSystemMenu(HWND__* P0, int P1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void bqz(QWidget* P0, ni* P1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void bra(QProgressDialog* P0, QPushButton* P1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void brb(QProgressDialog* P0, int P1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern void brc(QWidget* P0, Qt.WindowModality P1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern QProgressDialog* bqx(QProgressDialog* P0, QWidget* P1, ni* P2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern QString* brd(QString* P0, ushort* P1, int P2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern QString* bpt(QString* P0, QString.Null* P1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void bre(int P0, QString* P1, QWidget* P2, sbyte* P3);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int brf(QWidget* P0, QString* P1, QString* P2, int P3, int P4, int P5);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int brg(QWidget* P0, QString* P1, QString* P2, QString* P3, QString* P4, QString* P5, int P6, int P7);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int brh(QWidget* P0, QString* P1, QString* P2, QString* P3, QString* P4, QString* P5, int P6, int P7);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int bri(QWidget* P0, QString* P1, QString* P2, QString* P3, QString* P4, QString* P5, int P6, int P7);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void brj(QTranslator* P0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern QCoreApplication* brk();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern QString* bpt(QString* P0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool brl(QTranslator* P0, QString* P1, QString* P2, QString* P3, QString* P4);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern QTranslator* brm(QTranslator* P0, QObject* P1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void elbenor_t_assert_app();

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void brn(QByteArray* P0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern QByteArray* bro(QString* P0, QByteArray* P1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* brp(QByteArray* P0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void elbenor_t_app_name(sbyte* P0);

	/// <summary>
	/// QStringToString reads the pointer returned here as a null-terminated run of UTF-16 units.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern ushort* StringUtf16(QString* P0);

	/// <summary>
	/// ExecRevitNativeDialog calls this in a loop. The int returned is the dialog's result code for
	/// that run.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int ExecDialog(QDialog* P0);

	/// <summary>
	/// bjq calls this base method after it sets the finished flag.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void brs(QDialog* P0);

	/// <summary>
	/// bjp calls this base method after it sets the finished flag.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void brt(QDialog* P0);

	/// <summary>
	/// RevitNativeDialogDone passes its result code straight through to this call after it sets the
	/// finished flag.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern void DoneDialog(QDialog* P0, int P1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool brv(QString* P0);

	/// <summary>
	/// Each time a hidden dialog is shown again, this is called right after ShowWidget.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void brw(QWidget* P0);

	/// <summary>
	/// Win32. Gives keyboard focus to a window of the calling thread and returns the window that
	/// had focus before, or null.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern HWND__* SetFocus(HWND__* P0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void brx(ELBENOR_QT_Dialog* P0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern QString* bry(QString* P0, QString* P1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern ELBENOR_QT_Dialog* brz(ELBENOR_QT_Dialog* P0, QWidget* P1, sbyte* P2, ni* P3);

	/// <summary>
	/// First step of DispatchRevitNativeDialogMessage. It returns the id left over for the
	/// RevitNativeDialog level.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int bsa(ELBENOR_QT_Dialog* P0, QMetaObject.Call P1, int P2, void** P3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void* bsb(ELBENOR_QT_Dialog* P0, sbyte* P1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void** bsc(QListData* P0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern QListData.Data* bsd(QListData* P0, int P1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern void** bse(QListData* P0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe static extern void qFree(void* P0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool bsf(QBasicAtomicInt* P0, int P1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void** bsg(QListData* P0, int P1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void qt_assert_x(sbyte* P0, sbyte* P1, sbyte* P2, int P3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int bsh(QListData* P0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool bsi(QListData* P0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern QString* bsj(QLineEdit* P0, QString* P1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern double bsk(QString* P0, bool* P1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int bsl(QButtonGroup* P0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern oi* bsm(QButtonGroup* P0, oi* P1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern QPushButton* bsn(ELBENOR_QT_Ok* P0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern QPushButton* bso(ELBENOR_QT_Ok* P0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern ELBENOR_QT_Ok* bsp(ELBENOR_QT_Ok* P0, QWidget* P1, int P2, sbyte* P3);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void bsq(QWidget* P0, [MarshalAs(UnmanagedType.U1)] bool P1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern void bsr(QLineEdit* P0, QValidator* P1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern ELBENOR_QT_LineEdit* bss(ELBENOR_QT_LineEdit* P0, QString* P1, QWidget* P2, sbyte* P3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern QLabel* bst(QLabel* P0, QString* P1, QWidget* P2, ni* P3);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern QDoubleValidator* bsu(QDoubleValidator* P0, QObject* P1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern ELBENOR_QT_HBoxLayout* bsv(ELBENOR_QT_HBoxLayout* P0, QWidget* P1, sbyte* P2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern ELBENOR_QT_GroupBox* bsw(ELBENOR_QT_GroupBox* P0, QWidget* P1, sbyte* P2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern void bsx(QBoxLayout* P0, QWidget* P1, int P2, np* P3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ELBENOR_QT_VBoxLayout* bsy(ELBENOR_QT_VBoxLayout* P0, QWidget* P1, sbyte* P2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void elbenor_connect(QObject* P0, sbyte* P1, QObject* P2, sbyte* P3, Qt.ConnectionType P4);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	internal unsafe static extern void bsz(ELBENOR_QT_Dialog* P0, QString* P1);

	/// <summary>
	/// bku frees the shared list data only when this call returns false.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool bta(QBasicAtomicInt* P0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool elbenor_qt_executeAcrobat(QString* P0, int P1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern QChar* btb(QChar* P0, QLatin1Char P1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern QString* btc(QString* P0, sbyte* P1, sbyte* P2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern QString* btd(QString* P0, QString* P1, QString* P2, int P3, QChar* P4);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* _getFiberPtrId();

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void _amsg_exit(int P0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern void __security_init_cookie();

	/// <summary>
	/// Win32 StdCall. The argument is a time in milliseconds.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint P0);

	/// <summary>
	/// C runtime cleanup that runs exit-time work and returns without ending the process. bmb calls
	/// it only when akn says this module started the runtime.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* P0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void terminate();

	/// <summary>
	/// Runs ann and then bpe on the part of the object that starts 80 bytes in. Both calls receive
	/// the same address, viewed as two different pointer types.
	/// </summary>
	internal unsafe static void alj(bd* P0)
	{
		// Offsets here and below are byte counts from the start of the native object.
		bd* a = (bd*)((int)P0 + 80);
		ann(a);
		bpe((cj*)a);
	}

	/// <summary>
	/// Forwards to ana with the same address viewed as bo.
	/// </summary>
	internal unsafe static void alk(be* P0)
	{
		ana((bo*)P0);
	}

	/// <summary>
	/// Offset 0 of the context is the narrow string that alt also returns. P1 is given to avb's
	/// four-argument form with 0 and uint.MaxValue as its position arguments.
	/// </summary>
	internal unsafe static void alm(SmartAssertContext* P0, bb* P1)
	{
		avb((bb*)P0, P1, 0u, uint.MaxValue);
	}

	/// <summary>
	/// Writes the int slot at offset 28, which alu reads back.
	/// </summary>
	internal unsafe static void aln(SmartAssertContext* P0, int P1)
	{
		*(int*)((int)P0 + 28) = P1;
	}

	internal unsafe static void alo(SmartAssertContext* P0, bb* _Pmessage, bb* _Pfunction)
	{
	}

	/// <summary>
	/// The word at offset 16 of a wide string is its length. Only a message with a nonzero length
	/// is appended to the vector at offset 48, so empty messages never reach it.
	/// </summary>
	internal unsafe static void alp(SmartAssertContext* P0, ba* _Pmessage)
	{
		if (*(int*)((int)_Pmessage + 16) != 0)
		{
			anc((bh*)((int)P0 + 48), _Pmessage);
		}
	}

	/// <summary>
	/// Offset 92 is the level slot that GetAssertionLevel reads. The enum is stored as its int
	/// value.
	/// </summary>
	internal unsafe static void SetAssertionLevel(SmartAssertContext* P0, AssertionLevel P1)
	{
		*(int*)((int)P0 + 92) = (int)P1;
	}

	/// <summary>
	/// Because the narrow string sits at offset 0, the context pointer is also the string pointer;
	/// no offset is added.
	/// </summary>
	internal unsafe static bb* alt(SmartAssertContext* P0)
	{
		return (bb*)P0;
	}

	/// <summary>
	/// Reads the int that aln stores.
	/// </summary>
	internal unsafe static int alu(SmartAssertContext* P0)
	{
		return *(int*)((int)P0 + 28);
	}

	/// <summary>
	/// Returns the address of the embedded member at offset 32 rather than a copy, so writes
	/// through it change the context.
	/// </summary>
	internal unsafe static be* alv(SmartAssertContext* P0)
	{
		return (be*)((int)P0 + 32);
	}

	/// <summary>
	/// Address of the 28-byte-element vector at offset 48 that alp appends to.
	/// </summary>
	internal unsafe static bh* alw(SmartAssertContext* P0)
	{
		return (bh*)((int)P0 + 48);
	}

	/// <summary>
	/// Address of the wide string at offset 64 inside the context.
	/// </summary>
	internal unsafe static ba* alx(SmartAssertContext* P0)
	{
		return (ba*)((int)P0 + 64);
	}

	/// <summary>
	/// The cast does no range check, so any int stored at offset 92 comes back as an enum value,
	/// named or not.
	/// </summary>
	internal unsafe static AssertionLevel GetAssertionLevel(SmartAssertContext* P0)
	{
		return (AssertionLevel)(*(int*)((int)P0 + 92));
	}

	/// <summary>
	/// Forwards to anh with the same address viewed as bt.
	/// </summary>
	internal unsafe static void amf(bj* P0)
	{
		anh((bt*)P0);
	}

	internal unsafe static void ami(bk* P0)
	{
	}

	internal unsafe static void amj(bl* P0)
	{
	}

	/// <summary>
	/// Sets the static flag sm and does nothing else.
	/// </summary>
	internal static void amm()
	{
		sm = true;
	}

	/// <summary>
	/// Fills a SmartAssert in place: the narrow string at offset 8 gets P1 through avb's
	/// four-argument form, and the int at offset 36 gets P2. It returns P0 so the call can serve as
	/// a constructor.
	/// </summary>
	internal unsafe static SmartAssert* amn(SmartAssert* P0, bb* P1, int P2)
	{
		avb((bb*)((int)P0 + 8), P1, 0u, uint.MaxValue);
		*(int*)((int)P0 + 36) = P2;
		return P0;
	}

	internal unsafe static void amx(bm* P0)
	{
	}

	/// <summary>
	/// Releases the vector through aoo, which destroys every element, frees the block and zeroes
	/// all three pointers.
	/// </summary>
	internal unsafe static void anb(bh* P0)
	{
		aoo(P0);
	}

	/// <summary>
	/// Appends a copy of a 28-byte wide string element. If the value lives inside this vector's own
	/// storage, its index is taken before any growth, because growing moves the buffer and would
	/// leave the pointer dangling. For example, a value at begin+56 is index 2, and it is read
	/// again at new begin + 2*28.
	/// </summary>
	internal unsafe static void anc(bh* P0, ba* _Val)
	{
		// Word 0 of the vector is the begin pointer, word 4 the end pointer and word 8 the end of
		// capacity.
		uint num2 = (uint)(*(int*)((int)P0 + 4));
		// Unsigned comparison of the value's address with begin and end: inside means begin is at
		// or below it and end is above it.
		bool inside = (uint)_Val < num2 && (uint)(*(int*)P0) <= (uint)_Val;
		if (inside)
		{
			// The offset is divided by the 28-byte element size. The index, unlike the pointer,
			// stays valid after a reallocation.
			int num3 = ((int)_Val - *(int*)P0) / 28;
			// Same full-capacity test as in the other branch. aon may move the block, which is why
			// the index was taken first.
			if (num2 == (uint)(*(int*)((int)P0 + 8)))
			{
				aon(P0, 1u);
			}
			// The source address is rebuilt from the begin pointer, which may now be new. Example:
			// index 2 with begin at 1000 gives 1056.
			ba* ptr4 = (ba*)(num3 * 28 + *(int*)P0);
			// The new element is built in the free slot at the current end.
			ba* ptr = (ba*)(*(int*)((int)P0 + 4));
			bool flag = false;
			try
			{
				// Placement construction starts the new slot as an empty short string (capacity 7,
				// size 0, terminator 0) before copying into it. The end pointer is advanced only
				// after the copy has succeeded.
				if (ptr != null)
				{
					*(int*)((int)ptr + 20) = 7;
					*(int*)((int)ptr + 16) = 0;
					*(short*)ptr = 0;
					// The copy is made with auo's four-argument form, with 0 and uint.MaxValue as
					// its position arguments.
					auo(ptr, ptr4, 0u, uint.MaxValue);
				}
				flag = true;
			}
			finally
			{
				// Reached only when the copy threw. The exception then leaves the method before
				// the end pointer is advanced, so the vector keeps its old size.
				if (!flag)
				{
					delete(ptr, ptr);
				}
			}
			*(int*)((int)P0 + 4) = *(int*)((int)P0 + 4) + 28;
		}
		else
		{
			// Growth happens only when the end pointer has reached the capacity pointer. In that
			// case exactly one more element is requested.
			if (num2 == (uint)(*(int*)((int)P0 + 8)))
			{
				aon(P0, 1u);
			}
			// A source outside the vector is not moved by growth, so its pointer can be used
			// directly.
			ba* ptr2 = (ba*)(*(int*)((int)P0 + 4));
			bool flag2 = false;
			try
			{
				if (ptr2 != null)
				{
					*(int*)((int)ptr2 + 20) = 7;
					*(int*)((int)ptr2 + 16) = 0;
					*(short*)ptr2 = 0;
					auo(ptr2, _Val, 0u, uint.MaxValue);
				}
				flag2 = true;
			}
			finally
			{
				if (!flag2)
				{
					delete(ptr2, ptr2);
				}
			}
			*(int*)((int)P0 + 4) = *(int*)((int)P0 + 4) + 28;
		}
	}

	/// <summary>
	/// Copies the pointer word at offset 4 into the caller's result slot and returns that slot, in
	/// the out-parameter style these helpers share.
	/// </summary>
	internal unsafe static bs* anf(br* P0, bs* _Result)
	{
		*(int*)_Result = *(int*)((int)P0 + 4);
		return _Result;
	}

	internal unsafe static bu* ani(bt* P0, bu* _Result)
	{
		*(int*)_Result = *(int*)((int)P0 + 4);
		return _Result;
	}

	/// <summary>
	/// Builds a three-word iterator: word 0 is the container pointer, word 4 is cleared, and word 8
	/// is the front offset read from offset 12.
	/// </summary>
	internal unsafe static bm* ank(bv* P0, bm* _Result)
	{
		uint num = (uint)(*(int*)((int)P0 + 12));
		*(int*)((int)_Result + 4) = 0;
		*(int*)_Result = *(int*)P0;
		*(int*)((int)_Result + 8) = (int)num;
		return _Result;
	}

	/// <summary>
	/// Same iterator, placed at the front offset plus the count at offset 16. With offset 3 and
	/// count 5 the position is 8.
	/// </summary>
	internal unsafe static bm* anl(bv* P0, bm* _Result)
	{
		uint num2 = (uint)(*(int*)((int)P0 + 16) + *(int*)((int)P0 + 12));
		*(int*)((int)_Result + 4) = 0;
		*(int*)_Result = *(int*)P0;
		*(int*)((int)_Result + 8) = (int)num2;
		return _Result;
	}

	/// <summary>
	/// Puts a character back into the stream buffer. 65535 is the wide end-of-file value. A
	/// character that differs from the one before the read position is refused only when mode bit 2
	/// is set. On success, the read position moves back one. The character is stored unless it is
	/// end-of-file, in which case 0 is returned.
	/// </summary>
	internal unsafe static ushort anr(bw* P0, ushort _Meta)
	{
		// A put-back needs a read position that is not null and lies past the start that bnk
		// reports.
		if (bom((ci*)P0) != null && bom((ci*)P0) > bnk((ci*)P0))
		{
			bool mismatch = false;
			// End-of-file skips the comparison, so it can always be put back while there is room.
			if (_Meta != 65535)
			{
				char* ptr = bom((ci*)P0) - 1;
				// A different character is still accepted while mode bit 2 is clear; it then
				// overwrites the character before the read position.
				if (_Meta != *(ushort*)ptr && (*(int*)((int)P0 + 64) & 2) != 0)
				{
					mismatch = true;
				}
			}
			if (!mismatch)
			{
				// The position moves back first, so the store below lands on the slot just before
				// the old position.
				bol((ci*)P0, -1);
				if (_Meta != 65535)
				{
					*(ushort*)bom((ci*)P0) = _Meta;
				}
				// Example: putting back 'A' returns 65, and putting back 65535 returns 0.
				int num;
				if (_Meta != 65535)
				{
					num = _Meta;
				}
				else
				{
					num = 0;
				}
				return (ushort)num;
			}
		}
		// Reached when there is no room before the read position or when a mismatch was refused.
		return 65535;
	}

	/// <summary>
	/// Peeks the next character. When the read area is exhausted and mode bit 4 is clear, the read
	/// end is extended up to the high-water mark at offset 60, which first catches up with the
	/// current write position. This lets text written but not yet read become readable. 65535 means
	/// there is nothing left.
	/// </summary>
	internal unsafe static ushort ans(bw* P0)
	{
		// With no read position there is nothing to peek.
		if (bom((ci*)P0) == null)
		{
			return 65535;
		}
		// A character still in the read area is returned without moving the position.
		if (bom((ci*)P0) < bnm((ci*)P0))
		{
			return *(ushort*)bom((ci*)P0);
		}
		// While mode bit 4 is set, the read end stays fixed, so text that was written but not read
		// stays hidden.
		if ((*(int*)((int)P0 + 64) & 4) == 0 && boo((ci*)P0) != null)
		{
			// The read end is extended only when the write position or the stored mark at offset
			// 60 lies beyond the read position.
			if (boo((ci*)P0) > bom((ci*)P0) || *(char**)((int)P0 + 60) > bom((ci*)P0))
			{
				// The mark at offset 60 only moves forward: it is raised to the write position
				// when that one is further on.
				if (*(char**)((int)P0 + 60) < boo((ci*)P0))
				{
					*(int*)((int)P0 + 60) = (int)boo((ci*)P0);
				}
				// Keeps the start and the current position and moves the end to the mark, then
				// reads at the unchanged position.
				bnn((ci*)P0, bnk((ci*)P0), bom((ci*)P0), *(char**)((int)P0 + 60));
				return *(ushort*)bom((ci*)P0);
			}
		}
		return 65535;
	}

	/// <summary>
	/// Calls apd on the same object and returns it, so the call can be chained.
	/// </summary>
	internal unsafe static ao* anv(ao* P0)
	{
		apd((bz*)P0);
		return P0;
	}

	/// <summary>
	/// Builds the same three-word iterator as ank for this container type: container pointer, a
	/// cleared word, and the front offset from offset 12.
	/// </summary>
	internal unsafe static bk* anw(bq* P0, bk* _Result)
	{
		uint num = (uint)(*(int*)((int)P0 + 12));
		*(int*)((int)_Result + 4) = 0;
		*(int*)_Result = *(int*)P0;
		*(int*)((int)_Result + 8) = (int)num;
		return _Result;
	}

	internal unsafe static bl* anw(bq* P0, bl* _Result)
	{
		uint num = (uint)(*(int*)((int)P0 + 12));
		*(int*)((int)_Result + 4) = 0;
		*(int*)_Result = *(int*)P0;
		*(int*)((int)_Result + 8) = (int)num;
		return _Result;
	}

	/// <summary>
	/// The position is the front offset plus the count, as in anl. Offset 6 with count 2 gives 8.
	/// </summary>
	internal unsafe static bk* anx(bq* P0, bk* _Result)
	{
		uint num = (uint)(*(int*)((int)P0 + 16) + *(int*)((int)P0 + 12));
		*(int*)((int)_Result + 4) = 0;
		*(int*)_Result = *(int*)P0;
		*(int*)((int)_Result + 8) = (int)num;
		return _Result;
	}

	internal unsafe static bl* anx(bq* P0, bl* _Result)
	{
		uint num = (uint)(*(int*)((int)P0 + 16) + *(int*)((int)P0 + 12));
		*(int*)((int)_Result + 4) = 0;
		*(int*)_Result = *(int*)P0;
		*(int*)((int)_Result + 8) = (int)num;
		return _Result;
	}

	/// <summary>
	/// Two iterators are equal when their first words are equal; the other words are not compared.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool aoa(ap* P0, ap* _Right)
	{
		return *(int*)P0 == *(int*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool aob(aq* P0, aq* _Right)
	{
		return *(int*)P0 == *(int*)_Right;
	}

	/// <summary>
	/// Forwards to aoi with the same address viewed as ch.
	/// </summary>
	internal unsafe static void aoc(ca* P0)
	{
		aoi((ch*)P0);
	}

	/// <summary>
	/// Resets a narrow string to empty: the heap buffer is freed when the capacity is 16 or more,
	/// and capacity 15, length 0 and a terminator are restored.
	/// </summary>
	internal unsafe static void aof(cd* P0)
	{
		// The capacity field is at offset 20. At 15 or below the text sits in the first 16 bytes
		// of the object: 15 characters plus the terminator.
		cd* ptr = (cd*)((int)P0 + 20);
		if (16 <= (uint)(*(int*)ptr))
		{
			delete((void*)(*(int*)P0));
		}
		*(int*)ptr = 15;
		*(int*)((int)P0 + 16) = 0;
		*(sbyte*)P0 = 0;
	}

	/// <summary>
	/// Copies the pointer word at offset 4 into the result slot and returns the slot.
	/// </summary>
	internal unsafe static cl* aoj(bo* P0, cl* _Result)
	{
		*(int*)_Result = *(int*)((int)P0 + 4);
		return _Result;
	}

	/// <summary>
	/// Frees the block whose pointer is at offset 4. The field keeps its old value afterwards.
	/// </summary>
	internal unsafe static void aok(cn* P0)
	{
		delete((void*)(*(int*)((int)P0 + 4)));
	}

	/// <summary>
	/// A node's payload starts 12 bytes in, after the three link pointers at offsets 0, 4 and 8.
	/// </summary>
	internal unsafe static ba* aol(cm._Node* P0)
	{
		return (ba*)((int)P0 + 12);
	}

	/// <summary>
	/// Less-than over wide strings, comparing the whole left string against the right one. The
	/// right side's characters are inline when its capacity is below 8.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool aom(au* P0, ba* _Left, ba* _Right)
	{
		char* ptr;
		uint num = (uint)(*(int*)((int)_Right + 16));
		// A capacity of 8 or more means the text is on the heap and word 0 points to it. Otherwise
		// the text starts at word 0 itself.
		if (8 <= (uint)(*(int*)((int)_Right + 20)))
		{
			ptr = (char*)(*(int*)_Right);
		}
		else
		{
			ptr = (char*)((int)_Right);
		}
		return atc(_Left, 0u, (uint)(*(int*)((int)_Left + 16)), ptr, num) < 0;
	}

	/// <summary>
	/// Destroys every 28-byte element, freeing its heap buffer when the capacity is 8 or more, and
	/// then frees the block. The three pointers are zeroed even when there was no block, so a
	/// repeated call is harmless.
	/// </summary>
	internal unsafe static void aoo(bh* P0)
	{
		// A null begin means no block was ever allocated. Only the zeroing at the end runs.
		if (*(int*)P0 != 0)
		{
			// boh receives the container while its block is still in place.
			boh((_Container_base0*)P0);
			ba* ptr = (ba*)(*(int*)((int)P0 + 4));
			ba* ptr2 = (ba*)(*(int*)P0);
			if (ptr2 != ptr)
			{
				do
				{
					// An element whose capacity is 8 or more owns a heap buffer, which is freed
					// before the element is reset.
					if (8 <= (uint)(*(int*)((int)ptr2 + 20)))
					{
						delete((void*)(*(int*)ptr2));
					}
					*(int*)((int)ptr2 + 20) = 7;
					*(int*)((int)ptr2 + 16) = 0;
					*(short*)ptr2 = 0;
					// Moves on by the 28-byte element size until the end pointer is reached.
					ptr2 = (ba*)((int)ptr2 + 28);
				}
				while (ptr2 != ptr);
			}
			// The block is freed after all the elements, because the elements live inside it.
			delete((void*)(*(int*)P0));
		}
		*(int*)P0 = 0;
		*(int*)((int)P0 + 4) = 0;
		*(int*)((int)P0 + 8) = 0;
	}

	/// <summary>
	/// Frees the block whose pointer is at offset 4, without clearing the field.
	/// </summary>
	internal unsafe static void aop(cq* P0)
	{
		delete((void*)(*(int*)((int)P0 + 4)));
	}

	/// <summary>
	/// Payload address of a node of this tree type, 12 bytes after its links.
	/// </summary>
	internal unsafe static AssertionLevel* aoq(cp._Node* P0)
	{
		return (AssertionLevel*)((int)P0 + 12);
	}

	/// <summary>
	/// Orders levels by their int values, so lower levels sort first. Equal values give false, as a
	/// strict ordering requires.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool aor(av* P0, AssertionLevel* _Left, AssertionLevel* _Right)
	{
		int num;
		if (*(int*)_Left < *(int*)_Right)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		return ((byte)num != 0) ? true : false;
	}

	internal unsafe static void aos(cs* P0)
	{
		delete((void*)(*(int*)((int)P0 + 4)));
	}

	/// <summary>
	/// Payload address, 12 bytes into the node.
	/// </summary>
	internal unsafe static bb* aot(ct._Node* P0)
	{
		return (bb*)((int)P0 + 12);
	}

	/// <summary>
	/// Same ordering as aom for narrow strings, where the inline limit is 16.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool aou(aw* P0, bb* _Left, bb* _Right)
	{
		sbyte* ptr;
		uint num = (uint)(*(int*)((int)_Right + 16));
		// For narrow strings, a capacity below 16 keeps up to 15 bytes plus the terminator inside
		// the object.
		if (16 <= (uint)(*(int*)((int)_Right + 20)))
		{
			ptr = (sbyte*)(*(int*)_Right);
		}
		else
		{
			ptr = (sbyte*)((int)_Right);
		}
		return auk(_Left, 0u, (uint)(*(int*)((int)_Left + 16)), ptr, num) < 0;
	}

	/// <summary>
	/// Frees the buffer only when mode bit 1 marks it as owned, then clears the get and put areas
	/// and the high-water mark. The owned bit is cleared last, so a second call frees nothing.
	/// </summary>
	internal unsafe static void apb(bw* P0)
	{
		if ((*(int*)((int)P0 + 64) & 1) != 0)
		{
			if (boo((ci*)P0) != null)
			{
				bno((ci*)P0);
			}
			else
			{
				bnm((ci*)P0);
			}
			bnk((ci*)P0);
			// The block freed is the one whose start bnk reports, so it must have come from native
			// new.
			delete((void*)bnk((ci*)P0));
		}
		// Both areas are cleared whether or not a block was freed.
		bnn((ci*)P0, null, null, null);
		bnp((ci*)P0, null, null);
		*(int*)((int)P0 + 60) = 0;
		*(int*)((int)P0 + 64) = *(int*)((int)P0 + 64) & -2;
	}

	/// <summary>
	/// Equality of the first words only.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool apc(ao* P0, ao* _Right)
	{
		return *(int*)P0 == *(int*)_Right;
	}

	/// <summary>
	/// Reads word 0 of the object as a node pointer.
	/// </summary>
	internal unsafe static cm._Node* ape(bz* P0)
	{
		return (cm._Node*)(*(int*)P0);
	}

	internal unsafe static ap* aph(ap* P0)
	{
		aqq((cc*)P0);
		return P0;
	}

	internal unsafe static cp._Node* api(cc* P0)
	{
		return (cp._Node*)(*(int*)P0);
	}

	internal unsafe static ct._Node* apk(cw* P0)
	{
		return (ct._Node*)(*(int*)P0);
	}

	/// <summary>
	/// Releases a vector without destroying its elements: boh runs, the block is freed, and all
	/// three pointers are then set to zero.
	/// </summary>
	internal unsafe static void apl(cx* P0)
	{
		if (*(int*)P0 != 0)
		{
			boh((_Container_base0*)P0);
			delete((void*)(*(int*)P0));
		}
		*(int*)P0 = 0;
		*(int*)((int)P0 + 4) = 0;
		*(int*)((int)P0 + 8) = 0;
	}

	/// <summary>
	/// Byte 69 of this node type is the sentinel flag that ari stops on.
	/// </summary>
	internal unsafe static sbyte* app(cm._Node* P0)
	{
		return (sbyte*)((int)P0 + 69);
	}

	/// <summary>
	/// Link at offset 0, the chain that ari follows in its loop.
	/// </summary>
	internal unsafe static cm._Node** apq(cm._Node* P0)
	{
		return (cm._Node**)P0;
	}

	internal unsafe static cm._Node** apr(cm._Node* P0)
	{
		return (cm._Node**)((int)P0 + 4);
	}

	/// <summary>
	/// Link at offset 8, the subtree that ari recurses into.
	/// </summary>
	internal unsafe static cm._Node** aps(cm._Node* P0)
	{
		return (cm._Node**)((int)P0 + 8);
	}

	/// <summary>
	/// Payload at offset 12, which ari destroys with aoi before it frees the node.
	/// </summary>
	internal unsafe static ca* apt(cm._Node* P0)
	{
		return (ca*)((int)P0 + 12);
	}

	/// <summary>
	/// Frees the node block with native delete.
	/// </summary>
	internal unsafe static void apv(cy* P0, cm._Node* _Ptr, uint _Count)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Destroys the 28-byte elements in the range from first up to last without freeing the block
	/// itself.
	/// </summary>
	internal unsafe static void apx(bh* P0, ba* _First, ba* _Last)
	{
		ba* ptr = _First;
		if (_First != _Last)
		{
			do
			{
				// The capacity is at offset 20. At 8 or more the element's text is on the heap.
				if (8 <= (uint)(*(int*)((int)ptr + 20)))
				{
					delete((void*)(*(int*)ptr));
				}
				*(int*)((int)ptr + 20) = 7;
				*(int*)((int)ptr + 20 - 4) = 0;
				*(short*)ptr = 0;
				// Steps 28 bytes at a time. First and last must be a whole number of elements
				// apart, or the loop never meets last.
				ptr = (ba*)((int)ptr + 28);
			}
			while (ptr != _Last);
		}
	}

	internal unsafe static void apy(ce* P0, ba* _Ptr, uint _Count)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Link at offset 0 of this node type.
	/// </summary>
	internal unsafe static cp._Node** aqc(cp._Node* P0)
	{
		return (cp._Node**)P0;
	}

	/// <summary>
	/// Payload at offset 12.
	/// </summary>
	internal unsafe static cb* aqd(cp._Node* P0)
	{
		return (cb*)((int)P0 + 12);
	}

	internal unsafe static void aqe(cz* P0, cp._Node* _Ptr, uint _Count)
	{
		delete((void*)_Ptr);
	}

	internal unsafe static cd* aqi(ct._Node* P0)
	{
		return (cd*)((int)P0 + 12);
	}

	internal unsafe static void aqj(da* P0, ct._Node* _Ptr, uint _Count)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Builds an iterator from the container pointer and the position word at offset 8 of _Where. A
	/// null container leaves word 0 as 0.
	/// </summary>
	internal unsafe static bk* aqk(bq* _Myoff, bk* _Result, bl* _Where)
	{
		uint num = (uint)(*(int*)((int)_Where + 8));
		*(int*)_Result = 0;
		*(int*)((int)_Result + 4) = 0;
		if (_Myoff != null)
		{
			*(int*)_Result = *(int*)_Myoff;
		}
		*(int*)((int)_Result + 8) = (int)num;
		return _Result;
	}

	/// <summary>
	/// Removes the front element of a deque. The front offset wraps to 0 when it reaches the map
	/// size times 4, which is four elements per block. For example, with map size 8 it wraps at 32.
	/// When the count reaches zero the offset is reset, so an empty deque always starts at 0.
	/// </summary>
	internal unsafe static void aql(bq* P0)
	{
		// The count is at offset 16. An empty deque is left untouched.
		uint num = (uint)(*(int*)((int)P0 + 16));
		if (num != 0)
		{
			*(int*)((int)P0 + 12) = *(int*)((int)P0 + 12) + 1;
			uint num2 = (uint)(*(int*)((int)P0 + 12));
			if ((uint)(*(int*)((int)P0 + 8) << 2) <= num2)
			{
				*(int*)((int)P0 + 12) = 0;
			}
			// The count drops only after the front offset has moved or wrapped.
			uint num3 = num - 1;
			*(int*)((int)P0 + 16) = (int)num3;
			if (num3 == 0)
			{
				*(int*)((int)P0 + 12) = 0;
			}
		}
	}

	/// <summary>
	/// Removes the back element. Only the count changes, except that an empty deque resets its
	/// front offset to 0.
	/// </summary>
	internal unsafe static void aqm(bq* P0)
	{
		// Same count word at offset 16 as in aql. The front offset does not move, because elements
		// leave from the back.
		uint num = (uint)(*(int*)((int)P0 + 16));
		if (num != 0)
		{
			uint num2 = num - 1;
			*(int*)((int)P0 + 16) = (int)num2;
			if (num2 == 0)
			{
				*(int*)((int)P0 + 12) = 0;
			}
		}
	}

	/// <summary>
	/// Follows the header pointer at offset 4 and returns the address of the word 4 bytes into that
	/// header.
	/// </summary>
	internal unsafe static cm._Node** aqt(bo* P0)
	{
		return (cm._Node**)(*(int*)((int)P0 + 4) + 4);
	}

	/// <summary>
	/// Byte 68 of the node, the byte just before the sentinel byte that ari reads.
	/// </summary>
	internal unsafe static sbyte* aqu(cm._Node* P0)
	{
		return (sbyte*)((int)P0 + 68);
	}

	internal unsafe static cp._Node** aqv(br* P0)
	{
		return (cp._Node**)(*(int*)((int)P0 + 4) + 4);
	}

	/// <summary>
	/// Bytes 40 and 41 of this node type hold its flag bytes.
	/// </summary>
	internal unsafe static sbyte* aqw(cp._Node* P0)
	{
		return (sbyte*)((int)P0 + 40);
	}

	internal unsafe static sbyte* aqx(cp._Node* P0)
	{
		return (sbyte*)((int)P0 + 41);
	}

	internal unsafe static cp._Node** aqy(cp._Node* P0)
	{
		return (cp._Node**)((int)P0 + 4);
	}

	internal unsafe static cp._Node** aqz(cp._Node* P0)
	{
		return (cp._Node**)((int)P0 + 8);
	}

	/// <summary>
	/// Follows the header pointer at offset 4 and returns the address 4 bytes into the header.
	/// </summary>
	internal unsafe static ct._Node** arb(bt* P0)
	{
		return (ct._Node**)(*(int*)((int)P0 + 4) + 4);
	}

	/// <summary>
	/// Byte 44 of this node type; arr reads the sentinel at 45.
	/// </summary>
	internal unsafe static sbyte* arc(ct._Node* P0)
	{
		return (sbyte*)((int)P0 + 44);
	}

	internal unsafe static sbyte* ard(ct._Node* P0)
	{
		return (sbyte*)((int)P0 + 45);
	}

	internal unsafe static ct._Node** are(ct._Node* P0)
	{
		return (ct._Node**)P0;
	}

	internal unsafe static ct._Node** arf(ct._Node* P0)
	{
		return (ct._Node**)((int)P0 + 4);
	}

	internal unsafe static ct._Node** arg(ct._Node* P0)
	{
		return (ct._Node**)((int)P0 + 8);
	}

	/// <summary>
	/// Frees a tree subtree. It recurses into the right child and loops down the left chain, so the
	/// recursion depth follows only right branches. A nonzero byte at offset 69 marks the sentinel
	/// node, where the walk stops. Each payload is destroyed before its node is freed.
	/// </summary>
	internal unsafe static void ari(bo* _Myoff, cm._Node* _Rootnode)
	{
		cm._Node* ptr = _Rootnode;
		// A root that is itself the sentinel ends the walk at once.
		if (*(sbyte*)((int)_Rootnode + 69) == 0)
		{
			do
			{
				// The right subtree goes first, through the link at offset 8.
				ari(_Myoff, (cm._Node*)(*(int*)((int)ptr + 8)));
				// The next node is read before this node is freed.
				ptr = (cm._Node*)(*(int*)ptr);
				// The payload at offset 12 is destroyed by aoi before the node's own block is
				// freed.
				ca* ptr2 = (ca*)((int)_Rootnode + 12);
				aoi((ch*)ptr2);
				delete((void*)_Rootnode);
				_Rootnode = ptr;
			}
			while (*(sbyte*)((int)ptr + 69) == 0);
		}
	}

	/// <summary>
	/// Address 8 bytes into the header that offset 4 points to.
	/// </summary>
	internal unsafe static cp._Node** aro(br* P0)
	{
		return (cp._Node**)(*(int*)((int)P0 + 4) + 8);
	}

	/// <summary>
	/// Same subtree walk as ari, for the node type whose sentinel byte is at offset 45. The payload
	/// is a narrow string whose heap buffer is freed when its capacity is 16 or more.
	/// </summary>
	internal unsafe static void arr(bt* _Myoff, ct._Node* _Rootnode)
	{
		ct._Node* ptr = _Rootnode;
		if (*(sbyte*)((int)_Rootnode + 45) == 0)
		{
			do
			{
				arr(_Myoff, (ct._Node*)(*(int*)((int)ptr + 8)));
				ptr = (ct._Node*)(*(int*)ptr);
				cd* ptr2 = (cd*)((int)_Rootnode + 12);
				cd* ptr3 = (cd*)((int)ptr2 + 20);
				if (16 <= (uint)(*(int*)ptr3))
				{
					delete((void*)(*(int*)ptr2));
				}
				*(int*)ptr3 = 15;
				*(int*)((int)ptr2 + 16) = 0;
				*(sbyte*)ptr2 = 0;
				// The node is freed only after its left link has been saved in ptr.
				delete((void*)_Rootnode);
				_Rootnode = ptr;
			}
			while (*(sbyte*)((int)ptr + 45) == 0);
		}
	}

	/// <summary>
	/// Moves deque state: the four words after the proxy are copied, and the source is zeroed so it
	/// owns nothing.
	/// </summary>
	internal unsafe static void arw(bq* P0, bq* _Right)
	{
		if (P0 != _Right)
		{
			// aqn clears this deque's old contents before the take-over, so nothing it held is
			// lost or kept.
			aqn(P0);
			// bod receives both objects before any word is copied.
			bod((_Container_base12*)P0, (_Container_base12*)_Right);
			*(int*)((int)P0 + 4) = *(int*)((int)_Right + 4);
			*(int*)((int)P0 + 8) = *(int*)((int)_Right + 8);
			*(int*)((int)P0 + 12) = *(int*)((int)_Right + 12);
			*(int*)((int)P0 + 16) = *(int*)((int)_Right + 16);
			*(int*)((int)_Right + 4) = 0;
			*(int*)((int)_Right + 8) = 0;
			*(int*)((int)_Right + 12) = 0;
			*(int*)((int)_Right + 16) = 0;
		}
	}

	/// <summary>
	/// Calls arz on the same object and returns it.
	/// </summary>
	internal unsafe static aq* arx(aq* P0)
	{
		arz((cw*)P0);
		return P0;
	}

	/// <summary>
	/// Returns the same address under a different type; nothing is copied.
	/// </summary>
	internal unsafe static ba* ash(ca* _Val)
	{
		return (ba*)_Val;
	}

	internal unsafe static AssertionLevel* asi(cb* _Val)
	{
		return (AssertionLevel*)_Val;
	}

	internal unsafe static bb* asj(cd* _Val)
	{
		return (bb*)_Val;
	}

	/// <summary>
	/// Forwards the range to aub with the allocator part at offset 12. The tag is an empty value
	/// that only selects the overload.
	/// </summary>
	internal unsafe static ba* asm(bh* P0, ba* _First, ba* _Last, ba* _Ptr)
	{
		_Nonscalar_ptr_iterator_tag tag = default(_Nonscalar_ptr_iterator_tag);
		return aub(_First, _Last, _Ptr, (ce*)((int)P0 + 12), 0, tag);
	}

	/// <summary>
	/// Swaps two bytes through a temporary. Passing the same pointer twice leaves the byte as it
	/// was.
	/// </summary>
	internal unsafe static void asp(sbyte* P0, sbyte* P1)
	{
		sbyte b = *P0;
		*P0 = *P1;
		*P1 = b;
	}

	internal unsafe static ca* asq(ca* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Destroys the payload at _Pdest through aoi.
	/// </summary>
	internal unsafe static void asr(ck* P0, ca* _Pdest)
	{
		aoi((ch*)_Pdest);
	}

	internal unsafe static cb* ast(cb* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Destroys the payload at _Pdest through aoe.
	/// </summary>
	internal unsafe static void asu(co* P0, cb* _Pdest)
	{
		aoe((cb*)_Pdest);
	}

	internal unsafe static cd* asv(cd* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Resets a narrow string in place: frees its heap buffer at capacity 16 or more, then restores
	/// capacity 15, length 0 and a terminator.
	/// </summary>
	internal unsafe static void asw(cr* P0, cd* _Pdest)
	{
		cd* ptr = (cd*)((int)_Pdest + 20);
		if (16 <= (uint)(*(int*)ptr))
		{
			delete((void*)(*(int*)_Pdest));
		}
		*(int*)ptr = 15;
		*(int*)((int)_Pdest + 16) = 0;
		*(sbyte*)_Pdest = 0;
	}

	/// <summary>
	/// Copies the UTF-16 units from first up to last into _Ptr and returns the address just past
	/// them. The byte count rounds down to whole units: first 1000 and last 1010 give 5 units, 10
	/// bytes, and a result of _Ptr + 10.
	/// </summary>
	internal unsafe static char* asx(cx* P0, char* _First, char* _Last, char* _Ptr)
	{
		uint num = (uint)(((int)_Last - (int)_First >> 1) * 2);
		return (char*)((int)memmove((void*)_Ptr, (void*)_First, num) + (int)num);
	}

	/// <summary>
	/// Shrinks or changes the capacity of a wide string. Nothing happens when the requested
	/// capacity is below the current length or equal to the current capacity. The length is kept,
	/// and the terminator is rewritten at the new buffer, because the reallocation may move between
	/// the inline buffer and the heap.
	/// </summary>
	internal unsafe static void asy(ba* P0, uint _Newcap)
	{
		uint num = (uint)(*(int*)((int)P0 + 16));
		// Example: length 5 with capacity 7 and a request of 20 reallocates; a request of 3 is
		// ignored because it is below the length.
		if (num <= _Newcap && *(int*)((int)P0 + 20) != (int)_Newcap)
		{
			uint num2 = num;
			// Only when avi returns true is the length restored and the terminator written.
			if (avi((ba*)P0, _Newcap, true))
			{
				*(int*)((int)P0 + 16) = (int)num2;
				char* ptr;
				// The terminator goes at index length in whichever buffer is now active. Length 5
				// writes it at byte 10.
				if (8 <= (uint)(*(int*)((int)P0 + 20)))
				{
					ptr = (char*)(*(int*)P0);
				}
				else
				{
					ptr = (char*)P0;
				}
				*(short*)((int)(num2 * 2) + (int)ptr) = 0;
			}
		}
	}

	/// <summary>
	/// Calls atk on the same object and returns it.
	/// </summary>
	internal unsafe static ao* atg(ao* P0)
	{
		atk((bz*)P0);
		return P0;
	}

	internal unsafe static ap* ath(ap* P0)
	{
		atl((cc*)P0);
		return P0;
	}

	internal unsafe static aq* ati(aq* P0)
	{
		atm((cw*)P0);
		return P0;
	}

	/// <summary>
	/// Builds the payload at _Pdest from the source through auh, given the 28-byte range that
	/// starts at _Src. A null _Pdest skips construction. The flag makes the finally block reach the
	/// placement delete only after a throw.
	/// </summary>
	internal unsafe static void atx(ck* P0, ca* _Pdest, ca* _Src)
	{
		ca* ptr = _Pdest;
		bool flag = false;
		try
		{
			if (_Pdest != null)
			{
				auh((ch*)_Pdest, (ba*)_Src, (ba*)((int)_Src + 28));
			}
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	/// <summary>
	/// Forwards to auf with the same pointers.
	/// </summary>
	internal unsafe static void aty(co* P0, cb* _Pdest, cf* _Src)
	{
		auf(P0, (cb*)_Pdest, (cf*)_Src);
	}

	internal unsafe static void atz(co* P0, cb* _Pdest, cb* _Src)
	{
		aud(P0, (cb*)_Pdest, (cb*)_Src);
	}

	internal unsafe static void aua(cr* P0, cd* _Pdest, cd* _Src)
	{
		aue(P0, (cd*)_Pdest, (cd*)_Src);
	}

	/// <summary>
	/// Resets a wide string in place: frees its heap buffer at capacity 8 or more, then restores
	/// capacity 7, length 0 and a terminator.
	/// </summary>
	internal unsafe static void auc(ce* P0, ba* _Pdest)
	{
		if (8 <= (uint)(*(int*)((int)_Pdest + 20)))
		{
			delete((void*)(*(int*)_Pdest));
		}
		*(int*)((int)_Pdest + 20) = 7;
		*(int*)((int)_Pdest + 16) = 0;
		*(short*)_Pdest = 0;
	}

	/// <summary>
	/// Starts _Pdest as an empty short wide string and then move-assigns _Src into it through auo,
	/// so _Src ends up empty.
	/// </summary>
	internal unsafe static void aug(ce* P0, ba* _Pdest, ba* _Src)
	{
		ba* ptr = _Pdest;
		bool flag = false;
		try
		{
			if (_Pdest != null)
			{
				*(int*)((int)_Pdest + 20) = 7;
				*(int*)((int)_Pdest + 16) = 0;
				*(short*)_Pdest = 0;
				auo((ba*)_Pdest, (ba*)_Src);
			}
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	/// <summary>
	/// Compares up to the given count of UTF-16 units as unsigned values. It returns -1 or 1 at the
	/// first difference and 0 when equal or when the count is 0.
	/// </summary>
	internal unsafe static int aui(char* _First1, char* _First2, uint _Count)
	{
		char* ptr = _First1;
		char* ptr2 = _First2;
		uint num = _Count;
		// Example: "ab" against "ac" stops at the second unit, where 'b' is below 'c', and returns
		// -1.
		while (0 < num)
		{
			if (*(ushort*)ptr != *(ushort*)ptr2)
			{
				int num2 = -1;
				// Equal units were ruled out just above, so "greater or equal" here can only mean
				// greater.
				if ((uint)(*(ushort*)ptr) >= (uint)(*(ushort*)ptr2))
				{
					num2 = -num2;
				}
				return num2;
			}
			ptr = (char*)((int)ptr + 2);
			ptr2 = (char*)((int)ptr2 + 2);
			num--;
		}
		return 0;
	}

	/// <summary>
	/// Placement delete for the construct helpers. It is called when construction throws and
	/// releases nothing.
	/// </summary>
	internal unsafe static void delete(void* _Ptr, void* _Alptr)
	{
	}

	/// <summary>
	/// Compares bytes as unsigned. A count of 0 returns 0 without reading either pointer.
	/// </summary>
	internal unsafe static int auj(sbyte* _First1, sbyte* _First2, uint _Count)
	{
		uint num = _Count;
		sbyte* ptr = _First2;
		int result = 0;
		if (_Count != 0)
		{
			// The first pair is loaded before the loop. Later pairs are read through ptr, which
			// walks the second string, and num2, which holds the distance to the first string.
			byte b = *(byte*)_First1;
			byte b2 = *(byte*)_First2;
			int num2 = (int)_First1 - (int)_First2;
			while (true)
			{
				if ((uint)b < (uint)b2)
				{
					result = -1;
					break;
				}
				if ((uint)b > (uint)b2)
				{
					result = 1;
					break;
				}
				// Stops after the last pair when all pairs matched, leaving result 0. Example:
				// count 3 with "abc" against "abd" returns -1 on the third pair.
				if (num == 1)
				{
					break;
				}
				num--;
				ptr = (sbyte*)((int)ptr + 1);
				b = *(byte*)(num2 + (int)ptr);
				b2 = *(byte*)ptr;
			}
		}
		return result;
	}

	/// <summary>
	/// Move-assigns a wide string. A short source (capacity below 8) is copied inline, including
	/// its terminator, so length 3 copies 3*2+2 = 8 bytes. A long source hands over its heap
	/// pointer instead. In both cases the source is left as an empty short string so it cannot free
	/// the moved buffer. Self-move does nothing.
	/// </summary>
	internal unsafe static ba* auo(ba* P0, ba* _Right)
	{
		if (P0 != _Right)
		{
			// This string's own heap buffer is released before anything is copied in, so it cannot
			// leak.
			if (8 <= (uint)(*(int*)((int)P0 + 20)))
			{
				delete((void*)(*(int*)P0));
			}
			*(int*)((int)P0 + 20) = 7;
			*(int*)((int)P0 + 16) = 0;
			*(short*)P0 = 0;
			if ((uint)(*(int*)((int)_Right + 20)) < 8)
			{
				// Copies the length in units times 2, plus the 2-byte terminator.
				memmove((void*)P0, (void*)_Right, (uint)(*(int*)((int)_Right + 16) * 2 + 2));
			}
			else
			{
				*(int*)P0 = *(int*)_Right;
				*(int*)_Right = 0;
			}
			*(int*)((int)P0 + 16) = *(int*)((int)_Right + 16);
			*(int*)((int)P0 + 20) = *(int*)((int)_Right + 20);
			*(int*)((int)_Right + 20) = 7;
			*(int*)((int)_Right + 16) = 0;
			*(short*)_Right = 0;
		}
		return P0;
	}

	/// <summary>
	/// Hands the facet to bms, which pushes it onto the list that bmo destroys when the app domain
	/// exits.
	/// </summary>
	internal unsafe static void aus(locale.facet* P0)
	{
		bms(P0);
	}

	internal unsafe static void auu(_Bool_struct* P0)
	{
	}

	/// <summary>
	/// Destroys the runtime_error through its exception base with bpi.
	/// </summary>
	internal unsafe static void auz(runtime_error* P0)
	{
		bpi((exception*)P0);
	}

	/// <summary>
	/// Move assignment for the narrow string. The short limit is capacity 16, so length 5 copies 6
	/// bytes including the terminator.
	/// </summary>
	internal unsafe static bb* avb(bb* P0, bb* _Right)
	{
		if (P0 != _Right)
		{
			// The old heap buffer is freed first. 16 is the capacity threshold for narrow strings.
			if (16 <= (uint)(*(int*)((int)P0 + 20)))
			{
				delete((void*)(*(int*)P0));
			}
			*(int*)((int)P0 + 20) = 15;
			*(int*)((int)P0 + 16) = 0;
			*(sbyte*)P0 = 0;
			if ((uint)(*(int*)((int)_Right + 20)) < 16)
			{
				memmove((void*)P0, (void*)_Right, (uint)(*(int*)((int)_Right + 16) + 1));
			}
			else
			{
				*(int*)P0 = *(int*)_Right;
				*(int*)_Right = 0;
			}
			*(int*)((int)P0 + 16) = *(int*)((int)_Right + 16);
			*(int*)((int)P0 + 20) = *(int*)((int)_Right + 20);
			*(int*)((int)_Right + 20) = 15;
			*(int*)((int)_Right + 16) = 0;
			*(sbyte*)_Right = 0;
		}
		return P0;
	}

	/// <summary>
	/// Tells whether a pointer points into this wide string's current characters, from the first
	/// one up to but not including the terminator. A null pointer gives false. The storage base
	/// depends on whether the buffer is inline or on the heap.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ave(ba* P0, char* _Ptr)
	{
		if (_Ptr != null)
		{
			char* ptr;
			uint num = (uint)(*(int*)((int)P0 + 20));
			if (8 <= num)
			{
				ptr = (char*)(*(int*)P0);
			}
			else
			{
				ptr = (char*)P0;
			}
			// Lower bound: the pointer may not come before the first character.
			if (_Ptr >= ptr)
			{
				if (8 <= num)
				{
					ptr = (char*)(*(int*)P0);
				}
				else
				{
					ptr = (char*)P0;
				}
				// Upper bound in bytes is the base plus length times 2. With length 3 at base
				// 1000, address 1004 is inside and 1006 is not.
				if ((uint)(*(int*)((int)P0 + 16) * 2 + (int)ptr) > (uint)_Ptr)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Resets a narrow string to an empty short string, freeing a heap buffer at capacity 16 or
	/// more.
	/// </summary>
	internal unsafe static void avj(bb* P0)
	{
		if (16 <= (uint)(*(int*)((int)P0 + 20)))
		{
			delete((void*)(*(int*)P0));
		}
		*(int*)((int)P0 + 20) = 15;
		*(int*)((int)P0 + 16) = 0;
		*(sbyte*)P0 = 0;
	}

	/// <summary>
	/// Same containment test as ave for the narrow string, with the inline limit of 16.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool avk(bb* P0, sbyte* _Ptr)
	{
		if (_Ptr != null)
		{
			sbyte* ptr;
			uint num = (uint)(*(int*)((int)P0 + 20));
			if (16 <= num)
			{
				ptr = (sbyte*)(*(int*)P0);
			}
			else
			{
				ptr = (sbyte*)P0;
			}
			if (_Ptr >= ptr)
			{
				if (16 <= num)
				{
					ptr = (sbyte*)(*(int*)P0);
				}
				else
				{
					ptr = (sbyte*)P0;
				}
				// Narrow units are 1 byte wide, so the end is the base plus the length.
				if ((uint)(*(int*)((int)P0 + 16) + (int)ptr) > (uint)_Ptr)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Frees a character block with native delete.
	/// </summary>
	internal unsafe static void avs(dc* P0, char* _Ptr, uint _Count)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Sets the length and writes a terminator after it. The caller must make sure the capacity
	/// already covers the new size.
	/// </summary>
	internal unsafe static void avt(ba* P0, uint _Newsize)
	{
		*(int*)((int)P0 + 16) = (int)_Newsize;
		// Example: a new size of 4 writes the terminator at byte 8 of the active buffer.
		char* ptr;
		if (8 <= (uint)(*(int*)((int)P0 + 20)))
		{
			ptr = (char*)(*(int*)P0);
		}
		else
		{
			ptr = (char*)P0;
		}
		*(short*)((int)(_Newsize * 2) + (int)ptr) = 0;
	}

	/// <summary>
	/// Resets a wide string to an empty short string, freeing a heap buffer at capacity 8 or more.
	/// </summary>
	internal unsafe static void avv(ba* P0)
	{
		if (8 <= (uint)(*(int*)((int)P0 + 20)))
		{
			delete((void*)(*(int*)P0));
		}
		*(int*)((int)P0 + 20) = 7;
		*(int*)((int)P0 + 16) = 0;
		*(short*)P0 = 0;
	}

	/// <summary>
	/// Runs awe on the member that starts 4 bytes in.
	/// </summary>
	internal unsafe static void awc(boost._bi.fx* P0)
	{
		awe((boost._bi.fz*)((int)P0 + 4));
	}

	/// <summary>
	/// Releases a vector of 24-byte vertex records. bbs releases each record's own vector before
	/// the outer block is freed, and all three pointers end as zero.
	/// </summary>
	internal unsafe static void awl(gf* P0)
	{
		if (*(int*)P0 != 0)
		{
			boh((_Container_base0*)P0);
			_Nonscalar_ptr_iterator_tag tag = default(_Nonscalar_ptr_iterator_tag);
			bbs((boost.detail.gw.config.stored_vertex*)(*(int*)P0), (boost.detail.gw.config.stored_vertex*)(*(int*)((int)P0 + 4)), (gx*)((int)P0 + 12), tag);
			delete((void*)(*(int*)P0));
		}
		*(int*)P0 = 0;
		*(int*)((int)P0 + 4) = 0;
		*(int*)((int)P0 + 8) = 0;
	}

	/// <summary>
	/// Same release for a vector whose 16-byte elements are vectors themselves: awx releases each
	/// inner vector before the outer block is freed.
	/// </summary>
	internal unsafe static void awm(gd* P0)
	{
		if (*(int*)P0 != 0)
		{
			boh((_Container_base0*)P0);
			awx((gd*)P0, (gc*)(*(int*)P0), (gc*)(*(int*)((int)P0 + 4)));
			delete((void*)(*(int*)P0));
		}
		*(int*)P0 = 0;
		*(int*)((int)P0 + 4) = 0;
		*(int*)((int)P0 + 8) = 0;
	}

	/// <summary>
	/// Same self-aliasing append as anc, for 16-byte elements. The index is computed with a shift
	/// by 4, so a value at begin+32 is index 2.
	/// </summary>
	internal unsafe static void awn(gd* P0, gc* _Val)
	{
		uint num2 = (uint)(*(int*)((int)P0 + 4));
		bool inside = (uint)_Val < num2 && (uint)(*(int*)P0) <= (uint)_Val;
		if (inside)
		{
			int num3 = (int)_Val - *(int*)P0 >> 4;
			if (num2 == (uint)(*(int*)((int)P0 + 8)))
			{
				awr((gd*)P0, 1u);
			}
			// The source address is rebuilt from the possibly new begin pointer. Index 2 with
			// begin 2000 gives 2032.
			gc* ptr3 = (gc*)(num3 * 16 + *(int*)P0);
			gc* ptr = (gc*)(*(int*)((int)P0 + 4));
			bool flag = false;
			try
			{
				if (ptr != null)
				{
					// bcg builds the new element at the end from the saved source.
					bcg(ptr, ptr3);
				}
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					delete(ptr, ptr);
				}
			}
			*(int*)((int)P0 + 4) = *(int*)((int)P0 + 4) + 16;
		}
		else
		{
			if (num2 == (uint)(*(int*)((int)P0 + 8)))
			{
				awr((gd*)P0, 1u);
			}
			gc* ptr2 = (gc*)(*(int*)((int)P0 + 4));
			bool flag2 = false;
			try
			{
				if (ptr2 != null)
				{
					bcg(ptr2, _Val);
				}
				flag2 = true;
			}
			finally
			{
				if (!flag2)
				{
					delete(ptr2, ptr2);
				}
			}
			*(int*)((int)P0 + 4) = *(int*)((int)P0 + 4) + 16;
		}
	}

	/// <summary>
	/// Releases a vector's block after boh and zeroes its three pointers. A null begin skips the
	/// free.
	/// </summary>
	internal unsafe static void awo(gc* P0)
	{
		if (*(int*)P0 != 0)
		{
			boh((_Container_base0*)P0);
			delete((void*)(*(int*)P0));
		}
		*(int*)P0 = 0;
		*(int*)((int)P0 + 4) = 0;
		*(int*)((int)P0 + 8) = 0;
	}

	/// <summary>
	/// Inequality of the first words only.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool awp(fm* P0, fm* _Right)
	{
		return *(int*)P0 != *(int*)_Right;
	}

	/// <summary>
	/// Frees the block whose pointer is word 0.
	/// </summary>
	internal unsafe static void awq(gt* P0)
	{
		delete((void*)(*(int*)P0));
	}

	internal unsafe static void aws(gc* P0)
	{
		if (*(int*)P0 != 0)
		{
			boh((_Container_base0*)P0);
			delete((void*)(*(int*)P0));
		}
		*(int*)P0 = 0;
		*(int*)((int)P0 + 4) = 0;
		*(int*)((int)P0 + 8) = 0;
	}

	internal unsafe static void awu(gu* P0, gv._Node* _Ptr, uint _Count)
	{
		delete((void*)_Ptr);
	}

	internal unsafe static void awv(gx* P0, boost.detail.gw.config.stored_vertex* _Ptr, uint _Count)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Each 16-byte element holds a vector in its first 12 bytes. Every inner vector is freed and
	/// zeroed, and the walk steps 16 bytes each time.
	/// </summary>
	internal unsafe static void awx(gd* P0, gc* _First, gc* _Last)
	{
		gc* ptr = _First;
		if (_First != _Last)
		{
			do
			{
				if (*(int*)ptr != 0)
				{
					boh((_Container_base0*)ptr);
					delete((void*)(*(int*)ptr));
				}
				*(int*)ptr = 0;
				*(int*)((int)ptr + 8 - 4) = 0;
				*(int*)((int)ptr + 8) = 0;
				ptr = (gc*)((int)ptr + 16);
			}
			while (ptr != _Last);
		}
	}

	internal unsafe static void awy(gq* P0, gc* _Val, uint _Maxcount)
	{
		delete((void*)_Val);
	}

	internal unsafe static void awz(gz* P0, boost.detail.ex* _Ptr, uint _Count)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Builds the element at _Pdest from _Src through bcg. A null _Pdest skips construction, and a
	/// throw reaches only the placement delete.
	/// </summary>
	internal unsafe static void axe(gq* _Alval, gc* _Pdest, gc* _Src)
	{
		gc* ptr = _Pdest;
		bool flag = false;
		try
		{
			if (_Pdest != null)
			{
				bcg((gc*)_Pdest, (gc*)_Src);
			}
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	internal unsafe static void axf(gq* _Alval, gc* _Pdest, gc* _Src)
	{
		gc* ptr = (gc*)_Pdest;
		gc* ptr2 = _Pdest;
		bool flag = false;
		try
		{
			if (_Pdest != null)
			{
				bcg((gc*)_Pdest, (gc*)_Src);
			}
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr2, (void*)ptr);
			}
		}
	}

	/// <summary>
	/// Forwards the range to bdo with the allocator part at offset 12 and an overload-selecting
	/// tag.
	/// </summary>
	internal unsafe static gc* axg(gd* P0, gc* _First, gc* _Last, gc* _Ptr)
	{
		_Nonscalar_ptr_iterator_tag tag = default(_Nonscalar_ptr_iterator_tag);
		return bdo((gc*)_First, (gc*)_Last, (gc*)_Ptr, (gq*)((int)P0 + 12), 0, tag);
	}

	/// <summary>
	/// Returns its argument unchanged.
	/// </summary>
	internal unsafe static elbenor.graph.fg* axi(elbenor.graph.fg* P0)
	{
		return P0;
	}

	internal unsafe static void axl(hi* P0)
	{
		axw((hp*)P0);
	}

	/// <summary>
	/// Same release as awl for 20-byte vertex records; bds walks them.
	/// </summary>
	internal unsafe static void axu(ho* P0)
	{
		if (*(int*)P0 != 0)
		{
			boh((_Container_base0*)P0);
			_Nonscalar_ptr_iterator_tag tag = default(_Nonscalar_ptr_iterator_tag);
			bds((boost.detail.ix.config.stored_vertex*)(*(int*)P0), (boost.detail.ix.config.stored_vertex*)(*(int*)((int)P0 + 4)), (iy*)((int)P0 + 12), tag);
			delete((void*)(*(int*)P0));
		}
		*(int*)P0 = 0;
		*(int*)((int)P0 + 4) = 0;
		*(int*)((int)P0 + 8) = 0;
	}

	/// <summary>
	/// Copies the pointer word at offset 4 into the result slot and returns the slot.
	/// </summary>
	internal unsafe static hq* axx(hp* P0, hq* _Result)
	{
		*(int*)_Result = *(int*)((int)P0 + 4);
		return _Result;
	}

	internal unsafe static ez* axz(hr* P0, ez* _Result)
	{
		*(int*)_Result = *(int*)((int)P0 + 4);
		return _Result;
	}

	internal unsafe static ez* bvi(hr* P0, ez* _Result)
	{
		*(int*)_Result = *(int*)((int)P0 + 4);
		return _Result;
	}

	/// <summary>
	/// Reads the node pointer held by the iterator and skips the 12 bytes of links to reach the
	/// stored vector.
	/// </summary>
	internal unsafe static gc* ayc(ez* P0)
	{
		return (gc*)(*(int*)P0 + 12);
	}

	/// <summary>
	/// Calls ayt on the same object and returns it, so the call can be chained.
	/// </summary>
	internal unsafe static ez* ayd(ez* P0)
	{
		ayt((fk*)P0);
		return P0;
	}

	internal unsafe static fc* aye(fc* P0)
	{
		ayv((ht*)P0);
		return P0;
	}

	/// <summary>
	/// Runs axm on the member that starts 4 bytes in.
	/// </summary>
	internal unsafe static void ayf(hx* P0)
	{
		axm((hj*)((int)P0 + 4));
	}

	internal unsafe static void ayg(hu* P0)
	{
		axm((hj*)((int)P0 + 4));
	}

	internal unsafe static void ayl(ia* P0)
	{
		delete((void*)(*(int*)P0));
	}

	internal unsafe static void aym(ih* P0)
	{
		delete((void*)(*(int*)((int)P0 + 4)));
	}

	/// <summary>
	/// Payload at offset 12 of this node type, read as an unsigned int.
	/// </summary>
	internal unsafe static uint* ayn(ig._Node* P0)
	{
		return (uint*)((int)P0 + 12);
	}

	/// <summary>
	/// An unsigned comparison, so values above int.MaxValue still sort after smaller ones.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ayo(ff* P0, uint* _Left, uint* _Right)
	{
		return (uint)(*(int*)_Left) < (uint)(*(int*)_Right);
	}

	internal unsafe static void ayp(ik* P0)
	{
		delete((void*)(*(int*)((int)P0 + 4)));
	}

	internal unsafe static gc* ayq(ij._Node* P0)
	{
		return (gc*)((int)P0 + 12);
	}

	internal unsafe static void ayr(il* P0)
	{
		delete((void*)(*(int*)P0));
	}

	/// <summary>
	/// Equality of the first words only.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ays(ez* P0, ez* _Right)
	{
		return *(int*)P0 == *(int*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ayu(fc* P0, fc* _Right)
	{
		return *(int*)P0 == *(int*)_Right;
	}

	internal unsafe static ig._Node* ayw(ht* P0)
	{
		return (ig._Node*)(*(int*)P0);
	}

	internal unsafe static void ayy(iu* P0)
	{
		delete((void*)(*(int*)((int)P0 + 4)));
	}

	internal unsafe static void azc(iv* P0, iw._Node* _Ptr, uint _Count)
	{
		delete((void*)_Ptr);
	}

	internal unsafe static void azd(iy* P0, boost.detail.ix.config.stored_vertex* _Ptr, uint _Count)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Byte 33 of this node type. bag returns byte 32 next to it.
	/// </summary>
	internal unsafe static sbyte* azg(ig._Node* P0)
	{
		return (sbyte*)((int)P0 + 33);
	}

	internal unsafe static ig._Node** azh(ig._Node* P0)
	{
		return (ig._Node**)P0;
	}

	internal unsafe static ig._Node** azi(ig._Node* P0)
	{
		return (ig._Node**)((int)P0 + 4);
	}

	internal unsafe static ig._Node** azj(ig._Node* P0)
	{
		return (ig._Node**)((int)P0 + 8);
	}

	/// <summary>
	/// Payload at offset 12, viewed as hu.
	/// </summary>
	internal unsafe static hu* azk(ig._Node* P0)
	{
		return (hu*)((int)P0 + 12);
	}

	internal unsafe static void azm(ja* P0, ig._Node* _Ptr, uint _Count)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Byte 29 of this node type, the sentinel byte that bah stops on.
	/// </summary>
	internal unsafe static sbyte* azp(ij._Node* P0)
	{
		return (sbyte*)((int)P0 + 29);
	}

	internal unsafe static ij._Node** azq(ij._Node* P0)
	{
		return (ij._Node**)P0;
	}

	internal unsafe static ij._Node** azr(ij._Node* P0)
	{
		return (ij._Node**)((int)P0 + 4);
	}

	internal unsafe static ij._Node** azs(ij._Node* P0)
	{
		return (ij._Node**)((int)P0 + 8);
	}

	internal unsafe static void azu(jb* P0, ij._Node* _Ptr, uint _Count)
	{
		delete((void*)_Ptr);
	}

	internal unsafe static void azv(jc* P0, jd._Node* _Ptr, uint _Count)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Builds the node value with bar and passes it, in place of _Val, to another azx overload with
	/// the same result, side flag and place node. Returns the caller's result slot.
	/// </summary>
	internal unsafe static fe* azx(hv* P0, fe* _Result, [MarshalAs(UnmanagedType.U1)] bool _Addleft, je._Node* _Wherenode, uint* _Val)
	{
		azx((hv*)P0, (fe*)_Result, (bool)_Addleft, (je._Node*)_Wherenode, bar((iu*)P0, (uint*)_Val));
		return _Result;
	}

	/// <summary>
	/// Address 4 bytes into the header that offset 4 points to.
	/// </summary>
	internal unsafe static je._Node** azy(hv* P0)
	{
		return (je._Node**)(*(int*)((int)P0 + 4) + 4);
	}

	/// <summary>
	/// Byte 17 of this node type, the sentinel byte that bbb stops on.
	/// </summary>
	internal unsafe static sbyte* baa(je._Node* P0)
	{
		return (sbyte*)((int)P0 + 17);
	}

	internal unsafe static je._Node** bab(je._Node* P0)
	{
		return (je._Node**)P0;
	}

	internal unsafe static je._Node** bac(je._Node* P0)
	{
		return (je._Node**)((int)P0 + 8);
	}

	internal unsafe static void bad(jf* P0, je._Node* _Ptr, uint _Count)
	{
		delete((void*)_Ptr);
	}

	internal unsafe static ig._Node** baf(hp* P0)
	{
		return (ig._Node**)(*(int*)((int)P0 + 4) + 4);
	}

	internal unsafe static sbyte* bag(ig._Node* P0)
	{
		return (sbyte*)((int)P0 + 32);
	}

	/// <summary>
	/// Same subtree walk, sentinel byte at offset 29. Each payload is a vector whose buffer is
	/// released and whose three pointers are zeroed.
	/// </summary>
	internal unsafe static void bah(hr* _Myoff, ij._Node* _Rootnode)
	{
		gc* ptr;
		ij._Node* ptr2 = _Rootnode;
		if (*(sbyte*)((int)_Rootnode + 29) == 0)
		{
			do
			{
				// The right subtree goes first. The left link at offset 0 is saved before the node
				// is freed.
				bah(_Myoff, (ij._Node*)(*(int*)((int)ptr2 + 8)));
				ptr2 = (ij._Node*)(*(int*)ptr2);
				ptr = (gc*)((int)_Rootnode + 12);
				// A null begin means the payload vector never had a block, so only the zeroing
				// runs.
				if (*(int*)ptr != 0)
				{
					boh((_Container_base0*)ptr);
					delete((void*)(*(int*)ptr));
				}
				*(int*)ptr = 0;
				*(int*)((int)ptr + 4) = 0;
				*(int*)((int)ptr + 8) = 0;
				delete((void*)_Rootnode);
				_Rootnode = ptr2;
			}
			while (*(sbyte*)((int)ptr2 + 29) == 0);
		}
	}

	/// <summary>
	/// Address 8 bytes into the header; bak returns the address 4 bytes in.
	/// </summary>
	internal unsafe static ij._Node** baj(hr* P0)
	{
		return (ij._Node**)(*(int*)((int)P0 + 4) + 8);
	}

	internal unsafe static ij._Node** bak(hr* P0)
	{
		return (ij._Node**)(*(int*)((int)P0 + 4) + 4);
	}

	internal unsafe static sbyte* bam(ij._Node* P0)
	{
		return (sbyte*)((int)P0 + 28);
	}

	internal unsafe static gc* ban(ij._Node* P0)
	{
		return (gc*)((int)P0 + 12);
	}

	/// <summary>
	/// Reads word 0 of the iterator as a node pointer.
	/// </summary>
	internal unsafe static ij._Node* bap(fk* P0)
	{
		return (ij._Node*)(*(int*)P0);
	}

	internal unsafe static sbyte* bas(je._Node* P0)
	{
		return (sbyte*)((int)P0 + 16);
	}

	internal unsafe static je._Node** bat(je._Node* P0)
	{
		return (je._Node**)((int)P0 + 4);
	}

	internal unsafe static ig._Node** bax(hp* P0)
	{
		return (ig._Node**)(*(int*)((int)P0 + 4) + 8);
	}

	internal unsafe static gc* bba(gc* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Same walk for nodes with no payload to destroy. The sentinel byte is at offset 17.
	/// </summary>
	internal unsafe static void bbb(hv* _Myoff, je._Node* _Rootnode)
	{
		je._Node* ptr = _Rootnode;
		if (*(sbyte*)((int)_Rootnode + 17) == 0)
		{
			do
			{
				bbb(_Myoff, (je._Node*)(*(int*)((int)ptr + 8)));
				ptr = (je._Node*)(*(int*)ptr);
				delete((void*)_Rootnode);
				_Rootnode = ptr;
			}
			while (*(sbyte*)((int)ptr + 17) == 0);
		}
	}

	/// <summary>
	/// bdm builds the node from _Val, and bck receives it with false as its last argument. The
	/// caller's result slot is returned.
	/// </summary>
	internal unsafe static jk* bbm(hr* P0, jk* _Result, gc* _Val)
	{
		bck((hr*)P0, (jk*)_Result, bdm((ik*)P0, (gc*)_Val), false);
		return _Result;
	}

	/// <summary>
	/// Steps 24 bytes per vertex record. Only the vector in each record's first 12 bytes is
	/// released; the records stay in place.
	/// </summary>
	internal unsafe static void bbs(boost.detail.gw.config.stored_vertex* _First, boost.detail.gw.config.stored_vertex* _Last, gx* _Al, _Nonscalar_ptr_iterator_tag __formal)
	{
		if (_First != _Last)
		{
			do
			{
				if (*(int*)_First != 0)
				{
					boh((_Container_base0*)_First);
					delete((void*)(*(int*)_First));
				}
				*(int*)_First = 0;
				*(int*)((int)_First + 4) = 0;
				*(int*)((int)_First + 8) = 0;
				_First = (boost.detail.gw.config.stored_vertex*)((int)_First + 24);
			}
			while (_First != _Last);
		}
	}

	/// <summary>
	/// Returns the same address viewed as an unsigned int.
	/// </summary>
	internal unsafe static uint* bbw(hu* _Val)
	{
		return (uint*)_Val;
	}

	/// <summary>
	/// Forwards the range to bew with the allocator part at offset 12.
	/// </summary>
	internal unsafe static boost.detail.gw.config.stored_vertex* bbx(gf* P0, boost.detail.gw.config.stored_vertex* _First, boost.detail.gw.config.stored_vertex* _Last, boost.detail.gw.config.stored_vertex* _Ptr)
	{
		_Nonscalar_ptr_iterator_tag tag = default(_Nonscalar_ptr_iterator_tag);
		return bew(_First, _Last, _Ptr, (gx*)((int)P0 + 12), 0, tag);
	}

	internal unsafe static boost.detail.ex* bby(gc* P0, boost.detail.ex* _First, boost.detail.ex* _Last, boost.detail.ex* _Ptr)
	{
		_Nonscalar_ptr_iterator_tag tag = default(_Nonscalar_ptr_iterator_tag);
		return bex(_First, _Last, _Ptr, (gz*)((int)P0 + 12), 0, tag);
	}

	internal unsafe static gc* bbz(gc* _Val)
	{
		return (gc*)_Val;
	}

	/// <summary>
	/// Releases the vector at _Pdest and leaves its three pointers zeroed.
	/// </summary>
	internal unsafe static void bca(gq* _Alval, gc* _Pdest)
	{
		if (*(int*)_Pdest != 0)
		{
			boh((_Container_base0*)_Pdest);
			delete((void*)(*(int*)_Pdest));
		}
		*(int*)_Pdest = 0;
		*(int*)((int)_Pdest + 4) = 0;
		*(int*)((int)_Pdest + 8) = 0;
	}

	internal unsafe static hu* bcd(hu* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Runs axm on the member 4 bytes into _Pdest.
	/// </summary>
	internal unsafe static void bce(ib* _Alval, hu* _Pdest)
	{
		axm((hj*)((int)_Pdest + 4));
	}

	/// <summary>
	/// Copies one 32-bit value into _Dest unless _Dest is null.
	/// </summary>
	internal unsafe static void bcf(im* P0, uint* _Dest, uint* _Source)
	{
		uint* ptr = (uint*)_Dest;
		uint* ptr2 = _Dest;
		bool flag = false;
		try
		{
			if (_Dest != null)
			{
				*(int*)_Dest = *(int*)_Source;
			}
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr2, (void*)ptr);
			}
		}
	}

	/// <summary>
	/// Releases this vector's block and zeroes its three pointers.
	/// </summary>
	internal unsafe static void bcn(jo* P0)
	{
		if (*(int*)P0 != 0)
		{
			boh((_Container_base0*)P0);
			delete((void*)(*(int*)P0));
		}
		*(int*)P0 = 0;
		*(int*)((int)P0 + 4) = 0;
		*(int*)((int)P0 + 8) = 0;
	}

	/// <summary>
	/// Move-assigns a vector: this one is released, the debug container proxy is moved, the three
	/// pointers are taken over, and the source's pointers are zeroed.
	/// </summary>
	internal unsafe static void bco(gc* P0, gc* _Right)
	{
		if (P0 != _Right)
		{
			if (*(int*)P0 != 0)
			{
				boh((_Container_base0*)P0);
				delete((void*)(*(int*)P0));
			}
			*(int*)P0 = 0;
			*(int*)((int)P0 + 4) = 0;
			*(int*)((int)P0 + 8) = 0;
			// bpr receives both containers after this one has been emptied and before its pointers
			// are taken over.
			bpr((_Container_base0*)P0, (_Container_base0*)_Right);
			*(int*)P0 = *(int*)_Right;
			*(int*)((int)P0 + 4) = *(int*)((int)_Right + 4);
			*(int*)((int)P0 + 8) = *(int*)((int)_Right + 8);
			*(int*)_Right = 0;
			*(int*)((int)_Right + 4) = 0;
			*(int*)((int)_Right + 8) = 0;
		}
	}

	/// <summary>
	/// Calls bdc on the same object and returns it.
	/// </summary>
	internal unsafe static ez* bcw(ez* P0)
	{
		bdc((fk*)P0);
		return P0;
	}

	internal unsafe static fc* bcx(fc* P0)
	{
		bdd((ht*)P0);
		return P0;
	}

	internal unsafe static void bdb(im* P0, uint* _Ptr, uint _Count)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Passes the stored tx value to bep as the not-found marker.
	/// </summary>
	internal unsafe static void bdk(boost.hh* g, uint s, boost.jt* @params)
	{
		boost.detail.error_property_not_found notFound = tx;
		bep(g, s, @params, notFound);
	}

	internal unsafe static void bdn(gx* _Alval, boost.detail.gw.config.stored_vertex* _Pdest)
	{
		if (*(int*)_Pdest != 0)
		{
			boh((_Container_base0*)_Pdest);
			delete((void*)(*(int*)_Pdest));
		}
		*(int*)_Pdest = 0;
		*(int*)((int)_Pdest + 4) = 0;
		*(int*)((int)_Pdest + 8) = 0;
	}

	/// <summary>
	/// Same walk as bbs for 20-byte vertex records.
	/// </summary>
	internal unsafe static void bds(boost.detail.ix.config.stored_vertex* _First, boost.detail.ix.config.stored_vertex* _Last, iy* _Al, _Nonscalar_ptr_iterator_tag __formal)
	{
		if (_First != _Last)
		{
			do
			{
				if (*(int*)_First != 0)
				{
					boh((_Container_base0*)_First);
					delete((void*)(*(int*)_First));
				}
				*(int*)_First = 0;
				*(int*)((int)_First + 4) = 0;
				*(int*)((int)_First + 8) = 0;
				_First = (boost.detail.ix.config.stored_vertex*)((int)_First + 20);
			}
			while (_First != _Last);
		}
	}

	/// <summary>
	/// Forwards to bfu with the iterators passed by value and the allocator part at offset 12.
	/// </summary>
	internal unsafe static boost.detail.ex* bdt(gc* P0, fm _First, fm _Last, boost.detail.ex* _Ptr)
	{
		_Nonscalar_ptr_iterator_tag tag = default(_Nonscalar_ptr_iterator_tag);
		return bfu(_First, _Last, _Ptr, (gz*)((int)P0 + 12), tag);
	}

	internal unsafe static boost.detail.ix.config.stored_vertex* bdv(ho* P0, boost.detail.ix.config.stored_vertex* _First, boost.detail.ix.config.stored_vertex* _Last, boost.detail.ix.config.stored_vertex* _Ptr)
	{
		_Nonscalar_ptr_iterator_tag tag = default(_Nonscalar_ptr_iterator_tag);
		return bfw(_First, _Last, _Ptr, (iy*)((int)P0 + 12), 0, tag);
	}

	/// <summary>
	/// Same copy as asx for 4-byte units. Pointers 12 bytes apart give 3 elements and a result of
	/// _Ptr + 12.
	/// </summary>
	internal unsafe static uint* bdx(jo* P0, uint* _First, uint* _Last, uint* _Ptr)
	{
		uint num = (uint)(((int)_Last - (int)_First >> 2) * 4);
		return (uint*)((int)memmove((void*)_Ptr, (void*)_First, num) + (int)num);
	}

	internal unsafe static void bdz(ju* P0)
	{
		if (*(int*)P0 != 0)
		{
			boh((_Container_base0*)P0);
			delete((void*)(*(int*)P0));
		}
		*(int*)P0 = 0;
		*(int*)((int)P0 + 4) = 0;
		*(int*)((int)P0 + 8) = 0;
	}

	/// <summary>
	/// Releases the vector held at the start of a vertex record and zeroes its three pointers.
	/// </summary>
	internal unsafe static void bea(boost.detail.gw.config.stored_vertex* P0)
	{
		if (*(int*)P0 != 0)
		{
			boh((_Container_base0*)P0);
			delete((void*)(*(int*)P0));
		}
		*(int*)P0 = 0;
		*(int*)((int)P0 + 4) = 0;
		*(int*)((int)P0 + 8) = 0;
	}

	internal unsafe static void beb(jv* P0)
	{
		if (*(int*)P0 != 0)
		{
			boh((_Container_base0*)P0);
			delete((void*)(*(int*)P0));
		}
		*(int*)P0 = 0;
		*(int*)((int)P0 + 4) = 0;
		*(int*)((int)P0 + 8) = 0;
	}

	/// <summary>
	/// Vector assignment for 8-byte elements, in three cases. An empty source clears this vector. A
	/// source that fits within the current size is copied over the existing elements. A source that
	/// fits within the capacity copies onto the existing elements and constructs the rest after
	/// them. Only a source larger than the capacity frees the block and allocates a new one.
	/// </summary>
	internal unsafe static jv* bec(jv* P0, jv* _Right)
	{
		if (P0 != _Right)
		{
			boh((_Container_base0*)P0);
			int num = *(int*)_Right;
			int num2 = *(int*)((int)_Right + 4);
			// Source element count, found from the byte span and shifted by 3 for 8-byte elements.
			int num3 = num2 - num >> 3;
			if (num3 == 0)
			{
				bei((jv*)P0);
			}
			else
			{
				int num4 = *(int*)P0;
				// Current size of this vector in elements.
				int num5 = *(int*)((int)P0 + 4) - num4 >> 3;
				if ((uint)num3 <= (uint)num5)
				{
					// Case 1: bfa copies the whole source over the front, and the end becomes
					// begin plus the source count times 8.
					bfa((boost.detail.jw*)num, (boost.detail.jw*)num2, (boost.detail.jw*)num4);
					*(int*)((int)P0 + 4) = (*(int*)((int)_Right + 4) - *(int*)_Right >> 3) * 8 + *(int*)P0;
				}
				else if ((uint)num3 <= (uint)(*(int*)((int)P0 + 8) - num4 >> 3))
				{
					// Case 2: the first num5 source elements overwrite the existing ones, and ptr
					// marks where the rest begin. Example: size 2, capacity 5 and a 4-element
					// source copy two and let bfb build two more after them.
					boost.detail.jw* ptr = (boost.detail.jw*)(num5 * 8 + num);
					bfa((boost.detail.jw*)num, ptr, (boost.detail.jw*)num4);
					*(int*)((int)P0 + 4) = (int)bfb((jv*)P0, ptr, (boost.detail.jw*)(*(int*)((int)_Right + 4)), (boost.detail.jw*)(*(int*)((int)P0 + 4)));
				}
				else
				{
					// Case 3: the old block is freed before bej allocates room for the new count.
					if (num4 != 0)
					{
						delete((void*)num4);
					}
					uint num7 = (uint)(*(int*)((int)_Right + 4) - *(int*)_Right >> 3);
					// The end pointer is set only when bej reports success.
					if (bej((jv*)P0, num7))
					{
						*(int*)((int)P0 + 4) = (int)bfb((jv*)P0, (boost.detail.jw*)(*(int*)_Right), (boost.detail.jw*)(*(int*)((int)_Right + 4)), (boost.detail.jw*)(*(int*)P0));
					}
				}
			}
		}
		return P0;
	}

	/// <summary>
	/// Inequality of the first words only.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bee(ft* P0, ft* _Right)
	{
		return *(int*)P0 != *(int*)_Right;
	}

	internal unsafe static void bek(jv* P0)
	{
		if (*(int*)P0 != 0)
		{
			boh((_Container_base0*)P0);
			delete((void*)(*(int*)P0));
		}
		*(int*)P0 = 0;
		*(int*)((int)P0 + 4) = 0;
		*(int*)((int)P0 + 8) = 0;
	}

	internal unsafe static void bel(ka* P0, boost.detail.jw* _Dest, uint _Count)
	{
		delete((void*)_Dest);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bem(fs* P0, fs* _Right)
	{
		return *(int*)P0 != *(int*)_Right;
	}

	/// <summary>
	/// The three pointers are zeroed before moving, because bco releases the destination first and
	/// would otherwise free garbage.
	/// </summary>
	internal unsafe static void ber(gq* _Alval, gc* _Pdest, gc* _Src)
	{
		gc* ptr = _Pdest;
		bool flag = false;
		try
		{
			if (_Pdest != null)
			{
				*(int*)_Pdest = 0;
				*(int*)((int)_Pdest + 4) = 0;
				*(int*)((int)_Pdest + 8) = 0;
				bco((gc*)_Pdest, (gc*)_Src);
			}
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	/// <summary>
	/// Builds the value at _Pdest from _Src through bgo. A null _Pdest skips construction.
	/// </summary>
	internal unsafe static void beu(ib* _Alval, hu* _Pdest, hx* _Src)
	{
		hu* ptr = (hu*)_Pdest;
		hu* ptr2 = _Pdest;
		bool flag = false;
		try
		{
			if (_Pdest != null)
			{
				bgo((hu*)_Pdest, (hx*)_Src);
			}
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr2, (void*)ptr);
			}
		}
	}

	/// <summary>
	/// Builds the value at _Pdest from _Src through bfz. A null _Pdest skips construction.
	/// </summary>
	internal unsafe static void bev(ib* _Alval, hu* _Pdest, hu* _Src)
	{
		hu* ptr = (hu*)_Pdest;
		hu* ptr2 = _Pdest;
		bool flag = false;
		try
		{
			if (_Pdest != null)
			{
				bfz((hu*)_Pdest, (hu*)_Src);
			}
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr2, (void*)ptr);
			}
		}
	}

	internal unsafe static void bey(iy* _Alval, boost.detail.ix.config.stored_vertex* _Pdest)
	{
		if (*(int*)_Pdest != 0)
		{
			boh((_Container_base0*)_Pdest);
			delete((void*)(*(int*)_Pdest));
		}
		*(int*)_Pdest = 0;
		*(int*)((int)_Pdest + 4) = 0;
		*(int*)((int)_Pdest + 8) = 0;
	}

	/// <summary>
	/// Forwards the range to bgp with the allocator part at offset 12.
	/// </summary>
	internal unsafe static boost.detail.jw* bfb(jv* P0, boost.detail.jw* _First, boost.detail.jw* _Last, boost.detail.jw* _Ptr)
	{
		_Nonscalar_ptr_iterator_tag tag = default(_Nonscalar_ptr_iterator_tag);
		return bgp(_First, _Last, _Ptr, (ka*)((int)P0 + 12), tag);
	}

	/// <summary>
	/// Runs bfg on the member that starts 8 bytes in.
	/// </summary>
	internal unsafe static void bfe(boost.kd* P0)
	{
		bfg((boost.ke*)((int)P0 + 8));
	}

	internal unsafe static void bff(boost.detail.ix.config.stored_vertex* P0)
	{
		if (*(int*)P0 != 0)
		{
			boh((_Container_base0*)P0);
			delete((void*)(*(int*)P0));
		}
		*(int*)P0 = 0;
		*(int*)((int)P0 + 4) = 0;
		*(int*)((int)P0 + 8) = 0;
	}

	internal unsafe static void bfi(jx* P0)
	{
		if (*(int*)P0 != 0)
		{
			boh((_Container_base0*)P0);
			delete((void*)(*(int*)P0));
		}
		*(int*)P0 = 0;
		*(int*)((int)P0 + 4) = 0;
		*(int*)((int)P0 + 8) = 0;
	}

	/// <summary>
	/// Same three-case assignment as bec, for the other 8-byte element type.
	/// </summary>
	internal unsafe static jx* bfj(jx* P0, jx* _Right)
	{
		if (P0 != _Right)
		{
			boh((_Container_base0*)P0);
			int num = *(int*)_Right;
			int num2 = *(int*)((int)_Right + 4);
			int num3 = num2 - num >> 3;
			if (num3 == 0)
			{
				bfm((jx*)P0);
			}
			else
			{
				int num4 = *(int*)P0;
				int num5 = *(int*)((int)P0 + 4) - num4 >> 3;
				if ((uint)num3 <= (uint)num5)
				{
					bfx((boost.detail.jy*)num, (boost.detail.jy*)num2, (boost.detail.jy*)num4);
					*(int*)((int)P0 + 4) = (*(int*)((int)_Right + 4) - *(int*)_Right >> 3) * 8 + *(int*)P0;
				}
				else if ((uint)num3 <= (uint)(*(int*)((int)P0 + 8) - num4 >> 3))
				{
					// Example: size 1, capacity 4 and a 3-element source copy one element over the
					// front and let bfy build two after it.
					boost.detail.jy* ptr = (boost.detail.jy*)(num5 * 8 + num);
					bfx((boost.detail.jy*)num, ptr, (boost.detail.jy*)num4);
					*(int*)((int)P0 + 4) = (int)bfy((jx*)P0, ptr, (boost.detail.jy*)(*(int*)((int)_Right + 4)), (boost.detail.jy*)(*(int*)((int)P0 + 4)));
				}
				else
				{
					if (num4 != 0)
					{
						delete((void*)num4);
					}
					uint num7 = (uint)(*(int*)((int)_Right + 4) - *(int*)_Right >> 3);
					if (bfn((jx*)P0, num7))
					{
						*(int*)((int)P0 + 4) = (int)bfy((jx*)P0, (boost.detail.jy*)(*(int*)_Right), (boost.detail.jy*)(*(int*)((int)_Right + 4)), (boost.detail.jy*)(*(int*)P0));
					}
				}
			}
		}
		return P0;
	}

	internal unsafe static void bfo(jx* P0)
	{
		if (*(int*)P0 != 0)
		{
			boh((_Container_base0*)P0);
			delete((void*)(*(int*)P0));
		}
		*(int*)P0 = 0;
		*(int*)((int)P0 + 4) = 0;
		*(int*)((int)P0 + 8) = 0;
	}

	internal unsafe static void bfp(kf* P0, boost.detail.jy* _Ptr, uint _Count)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Builds the node value with beg and passes it, in place of _Val, to another bct overload.
	/// Returns the caller's result slot.
	/// </summary>
	internal unsafe static ez* bct(hr* P0, ez* _Result, [MarshalAs(UnmanagedType.U1)] bool _Addleft, ij._Node* _Wherenode, gc* _Val)
	{
		bct((hr*)P0, (ez*)_Result, (bool)_Addleft, (ij._Node*)_Wherenode, beg((ik*)P0, (gc*)_Val));
		return _Result;
	}

	internal unsafe static boost.detail.jy* bfy(jx* P0, boost.detail.jy* _First, boost.detail.jy* _Last, boost.detail.jy* _Ptr)
	{
		_Nonscalar_ptr_iterator_tag tag = default(_Nonscalar_ptr_iterator_tag);
		return bhh(_First, _Last, _Ptr, (kf*)((int)P0 + 12), tag);
	}

	internal unsafe static boost.detail.jw* bga(jv* P0, fs _First, fs _Last, boost.detail.jw* _Ptr)
	{
		_Nonscalar_ptr_iterator_tag tag = default(_Nonscalar_ptr_iterator_tag);
		return bhi(_First, _Last, _Ptr, (ka*)((int)P0 + 12), tag);
	}

	internal unsafe static boost.detail.jy* bgu(jx* P0, ft _First, ft _Last, boost.detail.jy* _Ptr)
	{
		_Nonscalar_ptr_iterator_tag tag = default(_Nonscalar_ptr_iterator_tag);
		return bhu(_First, _Last, _Ptr, (kf*)((int)P0 + 12), tag);
	}

	internal unsafe static boost.detail.jw* bgw(jv* P0, boost.detail.jw* _First, boost.detail.jw* _Last, boost.detail.jw* _Ptr)
	{
		_Nonscalar_ptr_iterator_tag tag = default(_Nonscalar_ptr_iterator_tag);
		return bhv(_First, _Last, _Ptr, (ka*)((int)P0 + 12), 0, tag);
	}

	/// <summary>
	/// Passes the pointer stored at offset 12 to bpk.
	/// </summary>
	internal unsafe static void bgz(boost.detail.kl* P0)
	{
		bpk(*(void**)((int)P0 + 12));
	}

	internal unsafe static boost.detail.jy* bhm(jx* P0, boost.detail.jy* _First, boost.detail.jy* _Last, boost.detail.jy* _Ptr)
	{
		_Nonscalar_ptr_iterator_tag tag = default(_Nonscalar_ptr_iterator_tag);
		return bhy(_First, _Last, _Ptr, (kf*)((int)P0 + 12), 0, tag);
	}

	/// <summary>
	/// Same front removal as aql for this deque type: the offset at 12 moves forward and wraps at
	/// the map size times 4, the count at 16 drops, and an empty deque starts again at 0.
	/// </summary>
	internal unsafe static void bho(boost.ki* P0)
	{
		uint num = (uint)(*(int*)((int)P0 + 16));
		if (num != 0)
		{
			*(int*)((int)P0 + 12) = *(int*)((int)P0 + 12) + 1;
			uint num2 = (uint)(*(int*)((int)P0 + 12));
			if ((uint)(*(int*)((int)P0 + 8) << 2) <= num2)
			{
				*(int*)((int)P0 + 12) = 0;
			}
			uint num3 = num - 1;
			*(int*)((int)P0 + 16) = (int)num3;
			if (num3 == 0)
			{
				*(int*)((int)P0 + 12) = 0;
			}
		}
	}

	/// <summary>
	/// Builds a three-word iterator from the container and the front offset at offset 12, with word
	/// 4 cleared.
	/// </summary>
	internal unsafe static kn* bhq(kj* P0, kn* _Result)
	{
		uint num = (uint)(*(int*)((int)P0 + 12));
		*(int*)((int)_Result + 4) = 0;
		*(int*)_Result = *(int*)P0;
		*(int*)((int)_Result + 8) = (int)num;
		return _Result;
	}

	internal unsafe static void bib(my* P0)
	{
		delete((void*)(*(int*)P0));
	}

	/// <summary>
	/// Passes the widget to bql.
	/// </summary>
	internal unsafe static void bii(ElementSelectionWidget* P0)
	{
		bql((QWidget*)P0);
	}

	/// <summary>
	/// This is a meta-call chain. The base class consumes its own ids and returns what is left, and
	/// a negative value means the call was already handled. This class owns 3 method ids. Ids 0 to
	/// 2 are dispatched here, and the rest are shifted down by 3 for a derived class.
	/// </summary>
	internal unsafe static int DispatchElementSelectionWidgetMessage(ElementSelectionWidget* P0, QMetaObject.Call _CallType, int _CallId, void** _CallParams)
	{
		// The base class runs first. A negative result stops the chain at this level.
		int num = bqi((QWidget*)P0, _CallType, _CallId, _CallParams);
		if (num < 0)
		{
			return num;
		}
		// Other call kinds, such as property access, pass through with the id unchanged.
		if (_CallType == QMetaObject.Call.InvokeMetaMethod)
		{
			if (num < 3)
			{
				// bik receives a local id from 0 to 2.
				bik((QObject*)P0, QMetaObject.Call.InvokeMetaMethod, num, _CallParams);
			}
			// Example: the base leaves 4, which is not one of ours, and 1 is passed on.
			num -= 3;
		}
		return num;
	}

	/// <summary>
	/// Reads the scope from the int at offset 24 with no range check.
	/// </summary>
	internal unsafe static ElementSelectionWidget.Scope GetElementSelectionScope(ElementSelectionWidget* P0)
	{
		return (ElementSelectionWidget.Scope)(*(int*)((int)P0 + 24));
	}

	/// <summary>
	/// Passes the pointer stored in word 0 to bpk.
	/// </summary>
	internal unsafe static void biy(msclr.interop.details.nj* P0)
	{
		bpk(*(void**)P0);
	}

	/// <summary>
	/// Sets the single word to 0 and returns the same object.
	/// </summary>
	internal unsafe static np* bja(np* A, void** _Ptr)
	{
		*(int*)A = 0;
		return A;
	}

	internal unsafe static ni* bjb(ni* A, void** _Ptr)
	{
		*(int*)A = 0;
		return A;
	}

	/// <summary>
	/// Copies UTF-16 text up to the first null character. Any text after an embedded null is lost.
	/// </summary>
	internal unsafe static string QStringToString(QString* qstring)
	{
		// The managed string is a copy, so it stays valid after the QString changes or is
		// destroyed.
		return new string((char*)StringUtf16(qstring));
	}

	/// <summary>
	/// Same chain as DispatchElementSelectionWidgetMessage, but this dialog class owns 5 method
	/// ids. For example, id 6 left by the base becomes 1 for the next class.
	/// </summary>
	internal unsafe static int DispatchRevitNativeDialogMessage(RevitNativeDialog* P0, QMetaObject.Call _CallType, int _CallId, void** _CallParams)
	{
		int num = bsa((ELBENOR_QT_Dialog*)P0, _CallType, _CallId, _CallParams);
		if (num < 0)
		{
			return num;
		}
		// Only method invocations are counted down; other call kinds return the base's id as is.
		if (_CallType == QMetaObject.Call.InvokeMetaMethod)
		{
			if (num < 5)
			{
				// bjf receives a local id from 0 to 4.
				bjf((QObject*)P0, QMetaObject.Call.InvokeMetaMethod, num, _CallParams);
			}
			num -= 5;
		}
		return num;
	}

	/// <summary>
	/// Hides the dialog and then gives keyboard focus to the host main window, so the user can pick
	/// in the view at once. The order matters: focusing before hiding would let the dialog keep the
	/// focus.
	/// </summary>
	internal unsafe static void HideForPicking(RevitNativeDialog* P0)
	{
		HideWidget((QWidget*)P0);
		// The main window handle comes from RevitProcess.instance() and is converted to the Win32
		// handle type.
		SetFocus((HWND__*)RevitProcess.instance().getMainWindowHandle());
	}

	/// <summary>
	/// Shows the dialog again and then raises or activates it, the reverse of HideForPicking.
	/// </summary>
	internal unsafe static void ShowAfterPicking(RevitNativeDialog* P0)
	{
		ShowWidget((QWidget*)P0);
		// brw runs after the widget is visible again.
		brw((QWidget*)P0);
	}

	/// <summary>
	/// The finished flag is set before the base done call so that the exec loop in
	/// ExecRevitNativeDialog stops after this return. Without it the dialog would simply be shown
	/// again.
	/// </summary>
	internal unsafe static void RevitNativeDialogDone(RevitNativeDialog* P0, int _Result)
	{
		*(sbyte*)((int)P0 + 24) = 1;
		DoneDialog((QDialog*)P0, _Result);
	}

	/// <summary>
	/// The finished flag is set before the base call for the same reason as in
	/// RevitNativeDialogDone, so the exec loop treats this as the real end.
	/// </summary>
	internal unsafe static void bjp(RevitNativeDialog* P0)
	{
		*(sbyte*)((int)P0 + 24) = 1;
		brt((QDialog*)P0);
	}

	/// <summary>
	/// The finished flag is set before the base call for the same reason as in
	/// RevitNativeDialogDone, so the exec loop treats this as the real end.
	/// </summary>
	internal unsafe static void bjq(RevitNativeDialog* P0)
	{
		*(sbyte*)((int)P0 + 24) = 1;
		brs((QDialog*)P0);
	}

	/// <summary>
	/// Runs the modal loop until one of the done, accept or reject wrappers sets the byte at offset
	/// 24. An exec that returns only because the dialog was hidden for picking does not end the
	/// dialog; it is entered again. The flag is cleared first so that a finish from an earlier run
	/// does not end this one at once.
	/// </summary>
	internal unsafe static int ExecRevitNativeDialog(RevitNativeDialog* P0)
	{
		*(sbyte*)((int)P0 + 24) = 0;
		int result;
		do
		{
			// Each pass keeps the latest exec result. Only the result of the pass that ended with
			// the flag set is returned.
			result = ExecDialog((QDialog*)P0);
		}
		while (*(sbyte*)((int)P0 + 24) == 0);
		return result;
	}

	/// <summary>
	/// Returns the address of the embedded ManualFile at offset 28, not a copy.
	/// </summary>
	internal unsafe static RevitNativeDialog.ManualFile* GetManualFile(RevitNativeDialog* P0)
	{
		return (RevitNativeDialog.ManualFile*)((int)P0 + 28);
	}

	/// <summary>
	/// Builds a scope guard over a dialog. The byte at offset 4 records whether this guard did the
	/// hiding. It is cleared first so that a guard built with hide false never shows the dialog on
	/// release.
	/// </summary>
	internal unsafe static DialogHider* ConstructDialogHider(DialogHider* P0, RevitNativeDialog* dlg, [MarshalAs(UnmanagedType.U1)] bool hide)
	{
		*(int*)P0 = (int)dlg;
		*(sbyte*)((int)P0 + 4) = 0;
		if (hide)
		{
			// Same hide-then-focus steps as HideForPicking.
			HideWidget((QWidget*)dlg);
			SetFocus((HWND__*)RevitProcess.instance().getMainWindowHandle());
			*(sbyte*)((int)P0 + 4) = 1;
		}
		return P0;
	}

	/// <summary>
	/// Restores the dialog only if this guard hid it. The flag is then cleared, so a second release
	/// does nothing.
	/// </summary>
	internal unsafe static void ReleaseDialogHider(DialogHider* P0)
	{
		if (*(sbyte*)((int)P0 + 4) != 0)
		{
			RevitNativeDialog* ptr = (RevitNativeDialog*)(*(int*)P0);
			ShowWidget((QWidget*)ptr);
			brw((QWidget*)ptr);
			*(sbyte*)((int)P0 + 4) = 0;
		}
	}

	/// <summary>
	/// Shows the dialog again without checking the flag, and marks the guard as not hidden.
	/// </summary>
	internal unsafe static void ShowHiddenDialog(DialogHider* P0)
	{
		RevitNativeDialog* ptr = (RevitNativeDialog*)(*(int*)P0);
		ShowWidget((QWidget*)ptr);
		brw((QWidget*)ptr);
		*(sbyte*)((int)P0 + 4) = 0;
	}

	/// <summary>
	/// Hides the dialog again through an existing guard and marks it hidden, so a later release
	/// shows it.
	/// </summary>
	internal unsafe static void HideDialogAgain(DialogHider* P0)
	{
		HideWidget((QWidget*)(*(int*)P0));
		SetFocus((HWND__*)RevitProcess.instance().getMainWindowHandle());
		*(sbyte*)((int)P0 + 4) = 1;
	}

	/// <summary>
	/// Frees the handle and zeroes the stored value so that a second release cannot free it again.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeXYZHandle(msclr.oc* P0)
	{
		IntPtr intPtr = new IntPtr(*(int*)P0);
		// The stored word is the IntPtr form of a GCHandle, and the cast rebuilds the handle from
		// it.
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(int*)P0 = 0;
	}

	/// <summary>
	/// Same release as FreeXYZHandle for the handle that holds a UIDocument. The word is zeroed
	/// after the free.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeUIDocumentHandle(msclr.od* P0)
	{
		IntPtr intPtr = new IntPtr(*(int*)P0);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(int*)P0 = 0;
	}

	/// <summary>
	/// Sits on top of the dialog chain in DispatchRevitNativeDialogMessage and owns 2 ids. The
	/// count must match the number of declared slots and signals, or the ids seen by derived
	/// classes shift.
	/// </summary>
	internal unsafe static int DispatchDirectionPickerDialogMessage(DirectionPickerDialog* P0, QMetaObject.Call _CallType, int _CallId, void** _CallParams)
	{
		// The chain has three levels: bsa, then RevitNativeDialog's 5 ids, then these 2. Example:
		// the base leaves 6, RevitNativeDialog leaves 1, and bkc receives id 1.
		int num = DispatchRevitNativeDialogMessage((RevitNativeDialog*)P0, _CallType, _CallId, _CallParams);
		if (num < 0)
		{
			return num;
		}
		if (_CallType == QMetaObject.Call.InvokeMetaMethod)
		{
			if (num < 2)
			{
				bkc((QObject*)P0, QMetaObject.Call.InvokeMetaMethod, num, _CallParams);
			}
			num -= 2;
		}
		return num;
	}

	/// <summary>
	/// The widget pointer at offset 40 may be null; in that case nothing happens. Otherwise the
	/// widget is enabled only when the result is 2 and disabled for any other value.
	/// </summary>
	internal unsafe static void bkj(DirectionPickerDialog* P0, int _Result)
	{
		uint num = (uint)(*(int*)((int)P0 + 40));
		if (num != 0)
		{
			bsq((QWidget*)num, _Result == 2);
		}
	}

	/// <summary>
	/// Returns the stored direction scaled to unit length. A zero-length stored vector has no
	/// defined direction.
	/// </summary>
	internal unsafe static Autodesk.Revit.DB.XYZ GetPickedDirection(DirectionPickerDialog* P0)
	{
		// The handle word is at offset 56. Normalize returns a new XYZ and leaves the stored one
		// as it was.
		return GetXYZFromHandle((msclr.oc*)((int)P0 + 56)).Normalize();
	}

	/// <summary>
	/// Changes what an existing handle refers to; no handle is allocated here, so the word must
	/// already hold one. Returns the same struct pointer.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static msclr.oc* SetXYZHandleTarget(msclr.oc* P0, Autodesk.Revit.DB.XYZ t)
	{
		IntPtr intPtr = new IntPtr(*(int*)P0);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = t;
		return P0;
	}

	/// <summary>
	/// Casts the target. A null target gives null, and a target of another type throws
	/// InvalidCastException.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static Autodesk.Revit.DB.XYZ GetXYZFromHandle(msclr.oc* P0)
	{
		IntPtr intPtr = new IntPtr(*(int*)P0);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (Autodesk.Revit.DB.XYZ)gCHandle.Target;
	}

	/// <summary>
	/// Reads the UIDocument target of the handle in word 0, with the same cast rules as
	/// GetXYZFromHandle.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static UIDocument GetUIDocumentFromHandle(msclr.od* P0)
	{
		IntPtr intPtr = new IntPtr(*(int*)P0);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (UIDocument)gCHandle.Target;
	}

	/// <summary>
	/// Same read as GetUIDocumentFromHandle.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static UIDocument ReadUIDocumentFromHandle(msclr.od* P0)
	{
		IntPtr intPtr = new IntPtr(*(int*)P0);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (UIDocument)gCHandle.Target;
	}

	/// <summary>
	/// Calls bsi, a bool-returning Qt list-data query, on the list and returns its result.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bkt(oi* P0)
	{
		return bsi((QListData*)P0);
	}

	/// <summary>
	/// Frees the shared list data only when the atomic release call returns false, meaning no other
	/// holder is left.
	/// </summary>
	internal unsafe static void bku(oi* P0)
	{
		if (!bta((QBasicAtomicInt*)(*(int*)P0)))
		{
			// qFree releases the block that the list word points to.
			qFree((void*)(*(int*)P0));
		}
	}

	/// <summary>
	/// Answers true when no DllMain reason was recorded or when a vcclrit reason exists. Otherwise
	/// it is true only for a reason other than 1 (process attach) and 0 (process detach).
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool bkz()
	{
		int num;
		if (__native_dllmain_reason == uint.MaxValue)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		if ((byte)num == 0)
		{
			return true;
		}
		int num2;
		if (__native_vcclrit_reason == uint.MaxValue)
		{
			num2 = 0;
		}
		else
		{
			num2 = 1;
		}
		if ((byte)num2 != 0)
		{
			return true;
		}
		// Example: reason 2 gives true, and reasons 0 and 1 give false.
		return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
	}

	/// <summary>
	/// Always throws. Both exceptions travel in one ModuleLoadExceptionHandlerException, so neither
	/// is lost.
	/// </summary>
	internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
	{
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	/// <summary>
	/// Always throws a ModuleLoadException with the given message.
	/// </summary>
	internal static void ThrowModuleLoadException(string errorMessage)
	{
		throw new ModuleLoadException(errorMessage);
	}

	/// <summary>
	/// Always throws, keeping innerException as the cause.
	/// </summary>
	internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
	{
		throw new ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// Adds the handler to the module uninitializer's list; bly registers OnDomainUnload this way.
	/// </summary>
	internal static void AddModuleUninitializerHandler(EventHandler handler)
	{
		ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// Builds a managed Guid from the native layout: a 4-byte field, two 2-byte fields and 8 single
	/// bytes.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static Guid ToManagedGuid(_GUID* P0)
	{
		// The 2-byte fields go through short and then ushort, which keeps their bit pattern, so
		// 0xFFFF stays 65535.
		return new Guid((uint)(*(int*)P0), (ushort)(*(short*)((int)P0 + 4)), (ushort)(*(short*)((int)P0 + 6)), *(byte*)((int)P0 + 8), *(byte*)((int)P0 + 9), *(byte*)((int)P0 + 10), *(byte*)((int)P0 + 11), *(byte*)((int)P0 + 12), *(byte*)((int)P0 + 13), *(byte*)((int)P0 + 14), *(byte*)((int)P0 + 15));
	}

	/// <summary>
	/// Always returns 0.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static int blg(void* P0)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// True when the native side still needs initializing: either the first test holds and akh is
	/// clear, or the second holds, akj is clear and no native startup has begun.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	[SecuritySafeCritical]
	internal static bool blj()
	{
		int num;
		if ((blh() && !akh) || (bli() && !akj && __native_startup_state == default(__enative_startup_state)))
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		return (byte)num != 0;
	}

	/// <summary>
	/// Returns the current value of aki.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool blk()
	{
		return aki;
	}

	/// <summary>
	/// Clearing ajz makes later domain-unload events skip their cleanup.
	/// </summary>
	internal static void blm()
	{
		ajz = 0;
	}

	/// <summary>
	/// Reopens the once-flag, so a later unload event can run its cleanup again.
	/// </summary>
	internal static void bln()
	{
		ajp = 0;
	}

	internal static void blo()
	{
		aju = false;
	}

	internal static void blp()
	{
		akc = default(l.Progress.State);
	}

	internal static void blq()
	{
		ajx = default(l.Progress.State);
	}

	internal static void blr()
	{
		akf = default(l.Progress.State);
	}

	internal static void bls()
	{
		ajs = default(l.Progress.State);
	}

	/// <summary>
	/// The failure message is set on the handle before bll runs, so it is the text stored if bll
	/// throws.
	/// </summary>
	[SecurityCritical]
	internal unsafe static void blu(LanguageSupport* P0)
	{
		SetStringHandleTarget((ot*)P0, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		bll();
	}

	/// <summary>
	/// Sets its own failure message before registering OnDomainUnload, following the same pattern.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void bly(LanguageSupport* P0)
	{
		SetStringHandleTarget((ot*)P0, "The C++ module failed to load during registration for the unload events.\n");
		AddModuleUninitializerHandler(new EventHandler(OnDomainUnload));
	}

	/// <summary>
	/// Runs the app-domain exit callbacks through _app_exit_callback.
	/// </summary>
	[SecurityCritical]
	internal static void bma()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs the exit callbacks and then, only if this module started the native C runtime, shuts it
	/// down and resets the startup state. This keeps a runtime it did not start from being torn
	/// down.
	/// </summary>
	[SecurityCritical]
	internal unsafe static int bmb(void* P0)
	{
		_exit_callback();
		akh = false;
		if (akn)
		{
			_cexit();
			__native_startup_state = default(__enative_startup_state);
			akn = false;
		}
		// akj is cleared whether or not the runtime was shut down.
		akj = false;
		return 0;
	}

	/// <summary>
	/// Runs domain-unload cleanup at most once. ajz must be nonzero and the exchange on ajp guards
	/// against a second event. Only the call that brings the count akk to zero runs the
	/// process-wide part in bmc.
	/// </summary>
	[PrePrepareMethod]
	[ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	[SecurityCritical]
	internal static void OnDomainUnload(object source, EventArgs arguments)
	{
		if (ajz != 0 && Interlocked.Exchange(ref ajp, 1) == 0)
		{
			// The decrement happens before bma, but its result is kept, so bmc runs only after bma
			// has finished.
			bool num = Interlocked.Decrement(ref akk) == 0;
			bma();
			if (num)
			{
				bmc();
			}
		}
	}

	/// <summary>
	/// Undoes a partial load after a failure. If this cleanup throws as well, both exceptions are
	/// reported together.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	internal unsafe static void CleanupAfterLoadFailure(LanguageSupport* P0, Exception innerException)
	{
		try
		{
			bool num = Interlocked.Decrement(ref akk) == 0;
			bma();
			if (num)
			{
				bmc();
			}
		}
		catch (Exception nestedException)
		{
			ThrowNestedModuleLoadException(innerException, nestedException);
		}
		catch
		{
			// This catch takes throws that are not Exception objects, so there is no nested
			// exception to pass and null is used.
			ThrowNestedModuleLoadException(innerException, null);
		}
	}

	/// <summary>
	/// Allocates the empty string handle that will hold the current failure message.
	/// </summary>
	[SecurityCritical]
	internal unsafe static LanguageSupport* ConstructLanguageSupport(LanguageSupport* P0)
	{
		AllocateStringHandle((ot*)P0);
		return P0;
	}

	/// <summary>
	/// Frees the message handle and zeroes its word.
	/// </summary>
	[SecurityCritical]
	internal unsafe static void DestroyLanguageSupport(LanguageSupport* P0)
	{
		FreeStringHandle((ot*)P0);
	}

	/// <summary>
	/// The count is raised in a finally block inside a constrained region, so the increment and the
	/// flag cannot be split by an asynchronous abort. The catch blocks rely on the flag to undo the
	/// increment only when it happened.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	internal unsafe static void bmh(LanguageSupport* P0)
	{
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			// The general message is in place before the count is raised.
			SetStringHandleTarget((ot*)P0, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref akk);
				flag = true;
			}
			// blz does the load work. A throw from it reaches the catch blocks with the flag
			// already set.
			blz(P0);
		}
		catch (Exception innerException)
		{
			if (flag)
			{
				CleanupAfterLoadFailure(P0, innerException);
			}
			// Rethrows as ModuleLoadException with whichever message was set last.
			ThrowModuleLoadException(GetStringFromHandle((ot*)P0), innerException);
		}
		catch
		{
			if (flag)
			{
				CleanupAfterLoadFailure(P0, null);
			}
			ThrowModuleLoadException(GetStringFromHandle((ot*)P0), null);
		}
	}

	/// <summary>
	/// Allocates a handle with no target yet. SetStringHandleTarget sets the message string on it later.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static ot* AllocateStringHandle(ot* P0)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc((object)null);
		*(int*)P0 = (int)intPtr.ToPointer();
		return P0;
	}

	/// <summary>
	/// Frees the handle and zeroes its word, so the stored value no longer names a live handle.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeStringHandle(ot* P0)
	{
		IntPtr intPtr = new IntPtr(*(int*)P0);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(int*)P0 = 0;
	}

	/// <summary>
	/// Replaces the handle's target with the message text and returns the same struct pointer.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static ot* SetStringHandleTarget(ot* P0, string t)
	{
		IntPtr intPtr = new IntPtr(*(int*)P0);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = t;
		return P0;
	}

	/// <summary>
	/// Returns null when no message has been set since the handle was allocated.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static string GetStringFromHandle(ot* P0)
	{
		IntPtr intPtr = new IntPtr(*(int*)P0);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (string)gCHandle.Target;
	}

	/// <summary>
	/// Pops and destroys every registered locale facet while holding the lock taken by bpm. The
	/// lock is taken inside a finally block so it is always paired with bpn, and it is released
	/// only if it was taken.
	/// </summary>
	internal unsafe static void bmo()
	{
		bool flag = false;
		int _Fiber = 0;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				bpm(_Fiber);
				flag = true;
			}
			// Each node's first word links to the next node. The head moves on before the node is
			// destroyed.
			while (aks != null)
			{
				_Fac_node* ptr = aks;
				aks = (_Fac_node*)(*(int*)aks);
				// Kind 1 makes bmp free the node after destroying it.
				bmp(ptr, 1u);
			}
		}
		finally
		{
			if (flag)
			{
				bpn(_Fiber);
			}
		}
	}

	/// <summary>
	/// Bit 1 of the kind selects whether the node memory is freed after destruction.
	/// </summary>
	internal unsafe static void* bmp(_Fac_node* _Left, uint _Kind)
	{
		// bmn runs on the node before any memory is freed.
		bmn((_Fac_node*)_Left);
		if ((_Kind & 1) != 0)
		{
			delete((void*)_Left);
		}
		// Returns the same address even when it was freed, so the caller must not use it
		// afterwards.
		return (void*)_Left;
	}

	/// <summary>
	/// Registers bmr as an app-domain exit callback, so the facet list is emptied when the domain
	/// exits.
	/// </summary>
	internal unsafe static void bmq()
	{
		_atexit_m_appdomain((delegate*<void>)(&bmr));
	}

	internal static void bmr()
	{
		bmo();
	}

	/// <summary>
	/// Pushes an 8-byte node, holding the next link and the facet, onto the head of the list that
	/// bmo empties at unload. If allocation returns null, the head becomes null.
	/// </summary>
	internal unsafe static void bms(locale.facet* _Fac)
	{
		_Fac_node* ptr = (_Fac_node*)@new(8u);
		bool flag = false;
		_Fac_node* ptr2;
		try
		{
			if (ptr != null)
			{
				*(int*)ptr = (int)aks;
				*(int*)((int)ptr + 4) = (int)_Fac;
				ptr2 = ptr;
			}
			else
			{
				ptr2 = null;
			}
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete((void*)ptr);
			}
		}
		aks = ptr2;
	}

	/// <summary>
	/// The handle is boxed as ValueType, so null can stand for no handle.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static ValueType bmt()
	{
		if (akw != null)
		{
			IntPtr intPtr = (IntPtr)akw;
			return GCHandle.FromIntPtr(intPtr);
		}
		return null;
	}

	/// <summary>
	/// Clears akw before bmv stores the new value.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void bmu(object value)
	{
		akw = null;
		bmv(value);
	}

	/// <summary>
	/// True exactly when bmw returns an object.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool bmy()
	{
		int num;
		if (bmw() == null)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		return (byte)num != 0;
	}

	/// <summary>
	/// Counts nested users of the lock object and creates the object on first use. The count
	/// restarts at 0 so that the first call leaves it at 1.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void bmz()
	{
		if (!bmy())
		{
			bmu(new object());
			akx = 0;
		}
		akx++;
	}

	/// <summary>
	/// The object is released when the last user leaves. Unbalanced calls would drive the count
	/// below zero.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void bna()
	{
		akx--;
		if (akx == 0)
		{
			bmx();
		}
	}

	/// <summary>
	/// Enters the monitor of the lock object from bmw. Each call must be matched by bnc.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void bnb()
	{
		Monitor.Enter(bmw());
	}

	/// <summary>
	/// Exits the monitor that bnb entered.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void bnc()
	{
		Monitor.Exit(bmw());
	}

	/// <summary>
	/// Takes the lock only if the lock object exists, and reports whether it did, so the caller
	/// releases only what it took.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool bnd()
	{
		bool result = false;
		if (bmy())
		{
			bnb();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Exits the monitor only if the lock object exists, and reports whether it did.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool bne()
	{
		bool result = false;
		if (bmy())
		{
			bnc();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Adds a user of the lock object and reports whether the object now exists.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool bnf()
	{
		bmz();
		return bmy();
	}

	/// <summary>
	/// Drops one user through bna.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void bng()
	{
		bna();
	}

	/// <summary>
	/// Adds a function to an encoded exit list. Both list pointers are decoded before use and
	/// encoded again afterwards. When the list is full, the byte size grows by itself, but by at
	/// most 2048 bytes. For example, 32 entries (128 bytes) become 256 bytes and a size of 64. On
	/// failure a smaller growth is tried. The result is 0 only if the function was stored. A null
	/// function or an unavailable lock gives -1.
	/// </summary>
	[SecurityCritical]
	internal unsafe static int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
	{
		bool isLocked = true;
		delegate*<void> registered = null;
		if (func == null)
		{
			return -1;
		}
		// Registration goes ahead only when the lock was taken.
		if (bnd() == isLocked)
		{
			try
			{
				try
				{
					delegate*<void>* ptr = (delegate*<void>*)DecodePointer(*__ponexitbegin_e);
					delegate*<void>* ptr2 = (delegate*<void>*)DecodePointer(*__ponexitend_e);
					// Used bytes. The list is full when the used entries, bytes divided by 4, have
					// reached the size: with size 32, 32 entries trigger growth and 31 do not.
					int num = (int)((byte*)ptr2 - (byte*)ptr);
					if (*__pexit_list_size - 1 < (uint)num >> 2)
					{
						try
						{
							// num2 is the current byte size, and the growth is num2 capped at 2048
							// bytes.
							uint num2 = *__pexit_list_size * 4;
							uint num3 = (num2 >= 2048u) ? 2048u : num2;
							IntPtr num6 = Marshal.ReAllocHGlobal(new IntPtr((void*)ptr), new IntPtr((int)(num2 + num3)));
							ptr2 = (delegate*<void>*)((byte*)num6.ToPointer() + num);
							ptr = (delegate*<void>*)num6.ToPointer();
							uint num10 = *__pexit_list_size;
							// The entry count grows by the same amount, capped at 512 entries. 32
							// becomes 64, and 600 becomes 1112.
							uint num11 = (num10 <= 512u) ? num10 : 512u;
							*__pexit_list_size = num10 + num11;
						}
						catch (OutOfMemoryException)
						{
							// The fallback asks for just 2 more entries, 8 bytes.
							IntPtr p = Marshal.ReAllocHGlobal(new IntPtr((void*)ptr), new IntPtr((int)(*__pexit_list_size * 4 + 8)));
							// The end pointer is moved onto the new block by its offset from the
							// old begin.
							ptr2 = (delegate*<void>*)((byte*)p.ToPointer() - (byte*)ptr + (byte*)ptr2);
							ptr = (delegate*<void>*)p.ToPointer();
							*__pexit_list_size = *__pexit_list_size + 2;
						}
					}
					*ptr2 = func;
					// The end pointer moves past the new entry before both pointers are encoded
					// again.
					ptr2 = (delegate*<void>*)((int)ptr2 + 4);
					registered = func;
					*__ponexitbegin_e = (delegate*<void>*)EncodePointer(ptr);
					*__ponexitend_e = (delegate*<void>*)EncodePointer(ptr2);
				}
				catch (OutOfMemoryException)
				{
				}
			}
			finally
			{
				bne();
			}
			// registered stays null when out-of-memory was caught, so -1 is returned.
			if (registered != null)
			{
				return 0;
			}
		}
		return -1;
	}

	/// <summary>
	/// The first list holds 32 entries of 4 bytes, which is 128 bytes. The begin and end pointers
	/// start equal because the list is empty.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		bool flag = true;
		int result = 0;
		if (bnf() == flag)
		{
			IntPtr num = Marshal.AllocHGlobal(128);
			aku = (delegate*<void>*)EncodePointer(num.ToPointer());
			akv = aku;
			akt = 32u;
			// Returns 1 only when the lock object is available. Otherwise the lists are not set up
			// and 0 is returned.
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Same setup for the app-domain list, but it returns 1 even when the lock object is missing.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static int _initatexit_app_domain()
	{
		bool flag = true;
		if (bnf() == flag)
		{
			IntPtr num = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(num.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	/// <summary>
	/// Module handle of the module that defines ThisModule.
	/// </summary>
	[DebuggerStepThrough]
	internal static ModuleHandle bnh()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// Treats the pointer value as a metadata method token, resolves it in this module and returns
	/// the method's native entry point. The token must belong to this module.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> bni(delegate*<void*> methodToken)
	{
		RuntimeMethodHandle runtimeMethodHandle = bnh().ResolveMethodHandle((int)methodToken);
		IntPtr intPtr = runtimeMethodHandle.GetFunctionPointer();
		return (delegate*<void*>)intPtr.ToPointer();
	}
}
