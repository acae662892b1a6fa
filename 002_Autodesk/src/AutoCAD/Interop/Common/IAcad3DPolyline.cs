/*
 * Describes a COM entity interface whose only declared member is a read-write Coordinates value.
 * The value is exchanged as a VARIANT, so callers must cast the returned object themselves.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Autodesk.AutoCAD.Interop.Common;

[ComImport]
[Guid("4FF5B8FF-5D51-4A3F-9332-36811EBD7235")]
[TypeIdentifier]
public interface IAcad3DPolyline : IAcadEntity
{
	[SpecialName]
	void _VtblGap1_50();

	[DispId(1)]
	object Coordinates
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		[return: MarshalAs(UnmanagedType.Struct)]
		get;
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		[param: In]
		[param: MarshalAs(UnmanagedType.Struct)]
		set;
	}
}
