/*
 * Three check states, numbered 0, 1 and 2 in declaration order.
 */
namespace Autodesk.Civil.TwelveDExport;

internal enum ProspectorNodeState
{
	Checked,
	UnChecked,
	TriState
}
