/*
 * Describes a COM baseline that yields its alignment, a processed flag, and its main and offset
 * feature-line objects, all read-only. Gap members keep each getter at its native slot.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Autodesk.BELRETEC.Interop.Roadway;

[ComImport]
[Guid("E934000A-008B-4186-8DF9-3D5372B7DC57")]
[TypeIdentifier]
public interface IBelretecBaseline : IBelretecBaseBaseline
{
	[SpecialName]
	void _VtblGap1_2();

	[DispId(30006502)]
	global::Autodesk.BELRETEC.Interop.Land.BelretecAlignment Alignment
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(30006502)]
		[return: MarshalAs(UnmanagedType.Interface)]
		get;
	}

	/// <summary>
	/// Six skipped slots separate the Alignment getter from IsProcessed; changing this count
	/// misroutes every later call.
	/// </summary>
	[SpecialName]
	void _VtblGap2_6();

	[DispId(30004803)]
	bool IsProcessed
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(30004803)]
		get;
	}

	[SpecialName]
	void _VtblGap3_2();

	[DispId(30004804)]
	BelretecBaselineFeatureLinesCol OffsetBaselineFeatureLinesCol
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(30004804)]
		[return: MarshalAs(UnmanagedType.Interface)]
		get;
	}

	[DispId(30004805)]
	BelretecBaselineFeatureLines MainBaselineFeatureLines
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(30004805)]
		[return: MarshalAs(UnmanagedType.Interface)]
		get;
	}
}
