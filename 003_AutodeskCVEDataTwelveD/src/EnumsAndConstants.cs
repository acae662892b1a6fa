/*
 * Declares enumerations with no logic; in each, the first member is zero, so an unassigned field
 * of that type reads as that member.
 */
using System;

namespace Autodesk.CVE.Data.TwelveD
{
	/// <summary>
	/// Reasons that might gneerate a TwelveDFormatException
	/// </summary>
	public enum TwelveDFormatExceptionReason
	{
		Unknown,
		Reader,
		Parser,
		Tokenizer,
		Model,
		Element,
		Geometry,
	}

	/// <summary>
	/// Definitions for all known String element types
	/// </summary>
	public enum StringElementType
	{
		/// <summary>
		/// Values follow declared order, for example String2D is 1 and FullTin is 20, so inserting
		/// a kind mid-list shifts all later values.
		/// </summary>
		Undefined,
		String2D,
		String3D,
		String4D,
		Alignment,
		Arc,
		Circle,
		Drainage,
		Face,
		Feature,
		Interface,
		Pipe,
		Pipeline,
		Polyline,
		Text,
		Super,
		SuperAlignment,
		Tin,
		SuperTin,
		Plot,
		FullTin,
	}

	/// <summary>
	/// Possible 12d model file (.12da) states
	/// </summary>
	public enum StringModelStatus
	{
		/// <summary>
		/// Later members count up from zero, making Ok equal to 5.
		/// </summary>
		Empty = 0,
		AllInvalid,
		AllUnsupported,
		AllUnavailable,
		Mixed,
		Ok,
	}

	/// <summary>
	/// the geometry type of a 12daMesh
	/// </summary>
	public enum SurfaceMode
	{
		Undefined,
		Cut,
		Surface,
		Fill,
	}

	public enum TextJustification
	{
		Default,
		Top,
		Middle,
		BottomLeft,
		Center,
		Right,
	}

	public enum SpiralType
	{
		Unknown,
		Clothoid,
	}

	/// <summary>
	/// possible 12d unit types
	/// </summary>
	public enum SpaceUnitType
	{
		Undefined,
		World,
		Paper,
		Screen,
	}
}
