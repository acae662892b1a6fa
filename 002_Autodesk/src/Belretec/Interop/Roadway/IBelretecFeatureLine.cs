/*
 * Describes a COM feature line that exposes a read-only code name as a BSTR and its points as an
 * interface pointer, after one reserved slot.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Autodesk.BELRETEC.Interop.Roadway;

[ComImport]
[Guid("E9340026-008B-4186-8DF9-3D5372B7DC57")]
[TypeIdentifier]
public interface IBelretecFeatureLine
{
	[SpecialName]
	void _VtblGap1_1();

	[DispId(30008101)]
	string CodeName
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(30008101)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get;
	}

	[DispId(30008102)]
	BelretecFeatureLinePoints FeatureLinePoints
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(30008102)]
		[return: MarshalAs(UnmanagedType.Interface)]
		get;
	}
}
