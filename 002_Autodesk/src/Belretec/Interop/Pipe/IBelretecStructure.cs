/*
 * Describes a COM pipe-network part exposing its name, position, part family, size name, connected
 * pipe count and dimensions. The dimensions are read-only doubles. Sump elevation, sump depth and
 * rim elevation also accept values through setters marked In. Every member maps to a fixed vtable
 * slot, and gap members skip the slots in between, so the declaration order must stay as it is.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Autodesk.BELRETEC.Interop.Land;

namespace Autodesk.BELRETEC.Interop.Pipe;

[ComImport]
[Guid("E9360019-008B-4186-8DF9-3D5372B7DC57")]
[TypeIdentifier]
public interface IBelretecStructure : IBelretecPipeNetworkPart
{
	/// <summary>
	/// Skips 52 slots for members not declared here, so the Name getter lands at its native offset.
	/// </summary>
	[SpecialName]
	void _VtblGap1_52();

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
	void _VtblGap2_7();

	[DispId(10000076)]
	BelretecGeoEntityPosition Position
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(10000076)]
		[return: MarshalAs(UnmanagedType.Interface)]
		get;
	}

	[SpecialName]
	void _VtblGap3_8();

	[DispId(1608)]
	BelretecPartFamily PartFamily
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1608)]
		[return: MarshalAs(UnmanagedType.Interface)]
		get;
	}

	[SpecialName]
	void _VtblGap4_1();

	[DispId(1610)]
	string PartSizeName
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get;
	}

	[SpecialName]
	void _VtblGap5_10();

	/// <summary>
	/// Returns only the number of connected pipes as a 32-bit int; no accessor for the pipes
	/// themselves is declared in this interface.
	/// </summary>
	[DispId(2004)]
	int ConnectedPipesCount
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2004)]
		get;
	}

	[SpecialName]
	void _VtblGap6_16();

	[DispId(2021)]
	double StructureDiameterOrWidth
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2021)]
		get;
	}

	[DispId(2022)]
	double StructureInnerDiameterOrWidth
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2022)]
		get;
	}

	/// <summary>
	/// Skips exactly one slot, so StructureInnerLength keeps its offset after
	/// StructureInnerDiameterOrWidth even though no member with DispId 2023 is declared.
	/// </summary>
	[SpecialName]
	void _VtblGap7_1();

	[DispId(2024)]
	double StructureInnerLength
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2024)]
		get;
	}

	[DispId(2025)]
	double StructureHeight
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2025)]
		get;
	}

	[DispId(2026)]
	double SumpElevation
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2026)]
		get;
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2026)]
		[param: In]
		set;
	}

	[SpecialName]
	void _VtblGap8_6();

	[DispId(2031)]
	double SumpDepth
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2031)]
		get;
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2031)]
		[param: In]
		set;
	}

	[DispId(2032)]
	double RimElevation
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2032)]
		get;
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2032)]
		[param: In]
		set;
	}
}
