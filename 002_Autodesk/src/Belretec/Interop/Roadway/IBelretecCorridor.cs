/*
 * Describes a COM corridor exposing handle, layer, description, name and display name strings, a
 * reference-object check, its baselines and an out-of-date flag. Layer, description and name can
 * be set, and the rest are read-only. Up to Name, the member layout matches the pipe-network
 * interface slot for slot, including the 14-slot and 33-slot gaps.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Autodesk.BELRETEC.Interop.Land;

namespace Autodesk.BELRETEC.Interop.Roadway;

[ComImport]
[Guid("E9340015-008B-4186-8DF9-3D5372B7DC57")]
[TypeIdentifier]
public interface IBelretecCorridor : IBelretecEntity
{
	[DispId(1024)]
	string Handle
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1024)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get;
	}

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

	[DispId(10000052)]
	string DisplayName
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(10000052)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get;
	}

	/// <summary>
	/// The DisplayName getter plus this two-slot gap fill the same three slots that the
	/// pipe-network interface skips with one gap, so IsReferenceObject sits at the same offset in
	/// both.
	/// </summary>
	[SpecialName]
	void _VtblGap3_2();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(10000054)]
	bool IsReferenceObject();

	[SpecialName]
	void _VtblGap4_7();

	[DispId(30002602)]
	BelretecBaselines Baselines
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(30002602)]
		[return: MarshalAs(UnmanagedType.Interface)]
		get;
	}

	[SpecialName]
	void _VtblGap5_6();

	[DispId(30002608)]
	bool OutOfDate
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(30002608)]
		get;
	}
}
