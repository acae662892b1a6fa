/*
 * Describes an enumerable COM collection of feature lines with a count and an indexed Item method.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Autodesk.BELRETEC.Interop.Roadway;

[ComImport]
[Guid("E9340027-008B-4186-8DF9-3D5372B7DC57")]
[DefaultMember("Item")]
[TypeIdentifier]
public interface IBelretecFeatureLines : IEnumerable
{
	[SpecialName]
	void _VtblGap1_2();

	[DispId(30008202)]
	int Count
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(30008202)]
		get;
	}

	/// <summary>
	/// DispId 0 marks Item as the default member, matching DefaultMember. The index travels as a
	/// VARIANT, so the COM side decides which index types it accepts.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(0)]
	[return: MarshalAs(UnmanagedType.Interface)]
	BelretecFeatureLine Item([In][MarshalAs(UnmanagedType.Struct)] object varIndex);
}
