/*
 * Exposes a COM object's handle, layer, description and name as BSTR strings, a reference-object
 * check, and its pipe and structure collections as interface pointers. Only the layer, description
 * and name can be set. Calls go through fixed vtable slots, so the gap members and accessors must
 * keep their declared order. The DispIds also allow late-bound access.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Autodesk.BELRETEC.Interop.Pipe;

[ComImport]
[Guid("E9360029-008B-4186-8DF9-3D5372B7DC57")]
[TypeIdentifier]
public interface IBelretecPipeNetwork : global::Autodesk.BELRETEC.Interop.Land.IBelretecEntity
{
	[DispId(1024)]
	string Handle
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1024)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get;
	}

	/// <summary>
	/// Reserves 14 slots after the Handle getter so the Layer accessors land at their native
	/// positions; renaming or dropping it shifts every later call.
	/// </summary>
	[SpecialName]
	void _VtblGap1_14();

	[DispId(1281)]
	string Layer
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1281)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get;
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1281)]
		[param: In]
		[param: MarshalAs(UnmanagedType.BStr)]
		set;
	}

	[SpecialName]
	void _VtblGap2_33();

	[DispId(65536)]
	string Description
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(65536)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get;
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(65536)]
		[param: In]
		[param: MarshalAs(UnmanagedType.BStr)]
		set;
	}

	[DispId(10000051)]
	string Name
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(10000051)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get;
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(10000051)]
		[param: In]
		[param: MarshalAs(UnmanagedType.BStr)]
		set;
	}

	[SpecialName]
	void _VtblGap3_3();

	/// <summary>
	/// Unlike the properties, which take one slot per accessor, this method occupies a single slot
	/// and returns a bool.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(10000054)]
	bool IsReferenceObject();

	[SpecialName]
	void _VtblGap4_3();

	[DispId(1500)]
	BelretecPipes Pipes
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1500)]
		[return: MarshalAs(UnmanagedType.Interface)]
		get;
	}

	[DispId(1501)]
	BelretecStructures Structures
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1501)]
		[return: MarshalAs(UnmanagedType.Interface)]
		get;
	}
}
