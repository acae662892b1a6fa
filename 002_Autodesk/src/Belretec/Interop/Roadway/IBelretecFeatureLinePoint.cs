/*
 * Describes a COM feature-line point with a read-only station, a break flag, and an XYZ value
 * returned as a VARIANT that callers must cast themselves.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Autodesk.BELRETEC.Interop.Roadway;

[ComImport]
[Guid("E9340024-008B-4186-8DF9-3D5372B7DC57")]
[TypeIdentifier]
public interface IBelretecFeatureLinePoint
{
	[SpecialName]
	void _VtblGap1_1();

	[DispId(30007901)]
	double Station
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(30007901)]
		get;
	}

	[DispId(30007902)]
	object XYZ
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(30007902)]
		[return: MarshalAs(UnmanagedType.Struct)]
		get;
	}

	[DispId(30007903)]
	bool IsBreak
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(30007903)]
		get;
	}
}
