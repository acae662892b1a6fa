/*
 * Wraps a single read-only feature-line collection. The one-slot gap before it keeps the getter at
 * its native vtable position.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Autodesk.BELRETEC.Interop.Roadway;

[ComImport]
[Guid("E9340029-008B-4186-8DF9-3D5372B7DC57")]
[TypeIdentifier]
public interface IBelretecBaselineFeatureLines
{
	[SpecialName]
	void _VtblGap1_1();

	[DispId(30008401)]
	BelretecFeatureLinesCol FeatureLinesCol
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(30008401)]
		[return: MarshalAs(UnmanagedType.Interface)]
		get;
	}
}
