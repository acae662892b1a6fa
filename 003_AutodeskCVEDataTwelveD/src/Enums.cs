/*
 * Defines the shared enumerations used to read and convert survey and design data. They cover the
 * token kinds a parser can assign while scanning a file, the application a build targets,
 * horizontal and vertical alignment segment kinds, vertical interpolation, breakline handling and
 * the value type of a named attribute. The enums hold no behaviour. They tag values so that the
 * code which scans, classifies and converts data agrees on one set of cases.
 */
namespace Autodesk.CVE.Data.TwelveD
{
	/// <summary>Build target type.</summary>
	public enum BuildTargetType
	{
		/// <summary>Autodesk Civil 3D.</summary>
		AutodeskCivil3D,
		/// <summary>Cintos Dynamite.</summary>
		Dynamite
	}

	/// <summary>Format token kind.</summary>
	public enum FormatTokenKind
	{
		/// <summary>
		/// No FormatTokenKind member has an explicit value, so each takes the next integer from 0
		/// in declaration order. Unknown is 0, which also makes it the value of an uninitialised
		/// field or of default(FormatTokenKind). Inserting, removing or reordering a member shifts
		/// the number of every later member, which matters wherever a kind is cast to or stored as
		/// an integer.
		/// </summary>
		Unknown,
		/// <summary>
		/// The lexical kinds start here and run through Value.
		/// </summary>
		WhiteSpace,
		EOL,
		EOF,
		Word,
		Number,
		QuotedString,
		Symbol,
		DataBlockStart,
		DataBlockEnd,
		Comment,
		Value,

		/// <summary>
		/// The keyword kinds for top-level objects start here and run through KeywordAttributes.
		/// </summary>
		KeywordModel,
		KeywordString,
		KeywordTin,
		KeywordFullTin,
		KeywordSuperTin,
		KeywordAttributes,

		/// <summary>
		/// The block keyword kinds start here. Each group in this enum is declared as one
		/// contiguous run, so its integer values form an unbroken range, and moving a member out of
		/// its run breaks any comparison made over that range.
		/// </summary>
		KeywordDataBlock,
		KeywordPointsBlock,
		KeywordTrianglesBlock,
		KeywordColorsBlock,
		KeywordInputBlock,
		KeywordModelsBlock,
		KeywordHipDataBlock,
		KeywordVipDataBlock,
		KeywordPitDataBlock,
		KeywordPipeDataBlock,
		KeywordPropertyControlDataBlock,
		KeywordPropertyControlDataDataBlock,
		KeywordHouseConnectionDataBlock,
		KeywordHorizontalDataBlock,
		KeywordVerticalDataBlock,
		KeywordIntervalDataBlock,
		KeywordGeometryDataBlock,
		KeywordGeometryDataStraightBlock,
		KeywordGeometryDataArcBlock,
		KeywordGeometryDataSpiralBlock,
		KeywordGeometryDataCurveBlock,
		KeywordGeometryDataParabolaBlock,

		/// <summary>
		/// The data block keyword kinds start here and run through KeywordDiameterDataBlock.
		/// </summary>
		Keyword2DDataBlock,
		Keyword3DDataBlock,
		KeywordRadiusDataBlock,
		KeywordMajorDataBlock,
		KeywordColorDataBlock,
		KeywordPointDataBlock,
		KeywordSymbolValueDataBlock,
		KeywordDiameterDataBlock,

		/// <summary>
		/// The keyword kinds for culvert, properties and nulling blocks start here.
		/// </summary>
		KeywordCulvertValueDataBlock,
		KeywordCulvertDataBlock,
		KeywordPropertiesDataBlock,
		KeywordNullingBlock,

		/// <summary>
		/// StringTypeDefinitionUnsupported comes first among the string type kinds, ahead of the
		/// specific types declared after it.
		/// </summary>
		StringTypeDefinitionUnsupported,
		StringTypeDefinition2D,
		StringTypeDefinition3D,
		StringTypeDefinition4D,
		StringTypeDefinitionAlignment,
		StringTypeDefinitionArc,
		StringTypeDefinitionCircle,
		StringTypeDefinitionDrainage,
		StringTypeDefinitionFace,
		StringTypeDefinitionFeature,
		StringTypeDefinitionInterface,
		StringTypeDefinitionPipe,
		StringTypeDefinitionPipeline,
		StringTypeDefinitionPlotFrame,
		StringTypeDefinitionPolyline,
		StringTypeDefinitionText,

		/// <summary>
		/// The two Super string type kinds are kept together after the ordinary string type kinds.
		/// </summary>
		StringTypeDefinitionSuper,
		StringTypeDefinitionSuperAlignment,

		/// <summary>
		/// The key/value pair kinds start here and make up the largest group in the enum.
		/// </summary>
		KeyValPairValue,
		KeyValPairNull,
		KeyValPairColour,
		KeyValPairStyle,
		KeyValPairBreakline,

		/// <summary>
		/// This sub-group begins with KeyValPairName and continues through KeyValPairCover.
		/// </summary>
		KeyValPairName,
		KeyValPairModel,
		KeyValPairTimeCreated,
		KeyValPairTimeUpdated,
		KeyValPairId,
		KeyValPairFunctionId,
		KeyValPairChainage,
		KeyValPairX,
		KeyValPairY,
		KeyValPairZ,
		KeyValPairClosed,
		KeyValPairBulge,
		KeyValPairText,
		KeyValPairTextColor,
		KeyValPairTextStyle,
		KeyValPairWeight,
		KeyValPairAngle,
		KeyValPairOffset,
		KeyValPairRaise,
		KeyValPairSlant,
		KeyValPairXFactor,
		KeyValPairWorldSize,
		KeyValPairPaperSize,
		KeyValPairScreenSize,
		KeyValPairJustify,
		KeyValPairInterval,
		KeyValPairRadius,
		KeyValPairCenterX,
		KeyValPairCenterY,
		KeyValPairCenterZ,
		KeyValPairStartX,
		KeyValPairStartY,
		KeyValPairStartZ,
		KeyValPairEndX,
		KeyValPairEndY,
		KeyValPairEndZ,
		KeyValPairHatchMode,
		KeyValPairHatchAngle,
		KeyValPairHatchDistance,
		KeyValPairHatchColor,
		KeyValPairEdgeColor,
		KeyValPairFillMode,
		KeyValPairEdgeMode,
		KeyValPairDiameter,
		KeyValPairTitleFile,
		KeyValPairBorder,
		KeyValPairViewport,
		KeyValPairUseTitleFile,
		KeyValPairPlotterName,
		KeyValPairTitle1,
		KeyValPairTitle2,
		KeyValPairPlotFile,
		KeyValPairTextSize,
		KeyValPairSheetCode,
		KeyValPairWidth,
		KeyValPairHeight,
		KeyValPairScale,
		KeyValPairRotation,
		KeyValPairOriginX,
		KeyValPairOriginY,
		KeyValPairLeftMargin,
		KeyValPairRightMargin,
		KeyValPairTopMargin,
		KeyValPairBottomMargin,
		KeyValPairPlotter,
		KeyValPairPreserveStrings,
		KeyValPairRemoveBubbles,
		KeyValPairWeedTin,
		KeyValPairTriangleData,
		KeyValPairSortTin,
		KeyValPairCellMethod,
		KeyValPairDrawMode,
		KeyValPairSpiralType,
		KeyValPairSpil1,
		KeyValPairSpil2,
		KeyValPairVipTypeParabola,
		KeyValPairVipTypeCircle,
		KeyValPairLength,
		KeyValPairOutfall,
		KeyValPairFlowDirection,
		KeyValPairRoadName,
		KeyValPairType,
		KeyValPairFloating,
		KeyValPairRoadChainage,
		KeyValPairIp,
		KeyValPairRatio,
		KeyValPairDepth,
		KeyValPairUsLevel,
		KeyValPairDsLevel,
		KeyValPairUsHgl,
		KeyValPairDsHgl,
		KeyValPairHgl,
		KeyValPairFlowVelocity,
		KeyValPairFlowVolume,
		KeyValPairMaterial,
		KeyValPairBush,
		KeyValPairHcb,
		KeyValPairGrade,
		KeyValPairLevel,
		KeyValPairStartLevel,
		KeyValPairAdoptedLevel,
		KeyValPairSide,
		KeyValPairCover,

		/// <summary>
		/// This sub-group begins with KeyValPairBoundary and ends with KeyValPairStartChainage.
		/// </summary>
		KeyValPairBoundary,
		KeyValPairLabelStyle,
		KeyValPairValidHorizontal,
		KeyValPairValidVertical,
		KeyValPairSyncVertical,
		KeyValPairDesignRules,
		KeyValPairDesignSpeed,
		KeyValPairStartChainage,

		/// <summary>
		/// This sub-group begins with KeyValPairChordArc and ends with KeyValPairLeading.
		/// </summary>
		KeyValPairChordArc,
		KeyValPairDistance,
		KeyValPairMajor,
		KeyValPairL1,
		KeyValPairR1,
		KeyValPairA1,
		KeyValPairL2,
		KeyValPairR2,
		KeyValPairA2,
		KeyValPairLeading,

		KeyValPairDiameterValue,
		KeyValPairSegmentTinableValue,

		/// <summary>
		/// This sub-group begins with KeyValPairViewName and ends with KeyValPairSegmentTextValue.
		/// </summary>
		KeyValPairViewName,
		KeyValPairViewSize,
		KeyValPairVertexVisibleValue,
		KeyValPairSegmentVisibleValue,
		KeyValPairVertexTinableValue,
		KeyValPairVertexTextValue,
		KeyValPairSegmentTextValue,

		/// <summary>
		/// This sub-group begins with KeyValPairHorizontalIpsOnly and ends with KeyValPairMValue,
		/// the last of the key/value pair kinds.
		/// </summary>
		KeyValPairHorizontalIpsOnly,
		KeyValPairVerticalIpsOnly,
		KeyValPairStart,
		KeyValPairEnd,
		KeyValPairXOrigin,
		KeyValPairYOrigin,
		KeyValPairMValue,

		/// <summary>
		/// These four kinds are declared in the same order as Integer, Real, Text and Uid in
		/// NamedAttributeType, but their integer values are far larger, so converting between the
		/// two enums needs an explicit mapping rather than a cast.
		/// </summary>
		AttributeTypeInteger,
		AttributeTypeReal,
		AttributeTypeText,
		AttributeTypeUid,
		/// <summary>
		/// The attribute grouping kinds follow and close the enum.
		/// </summary>
		AttributesGroup,
		AttributesGroupName,
		AttributeName,
		AttributeValue
	}

	/// <summary>Geometic model horizontal alignment type final segment.</summary>
	public enum AlignmentGeoHorType
	{
		/// <summary>Unknown.</summary>
		Unknown = 0,
		/// <summary>Straight.</summary>
		Straight = 1,
		/// <summary>Arc.</summary>
		Arc = 2,
		/// <summary>Spiral.</summary>
		Spiral = 3,
		/// <summary>Curve.</summary>
		Curve = 4
	}

	/// <summary>Geometic model vertical alignment type final segment.</summary>
	public enum AlignmentGeoVerType
	{
		/// <summary>Unknown.</summary>
		Unknown = 0,
		/// <summary>Straight.</summary>
		Straight = 1,
		/// <summary>Arc.</summary>
		Arc = 2,
		/// <summary>Parabola.</summary>
		Parabola = 3
	}

	/// <summary>Vertical interpolation type.</summary>
	public enum AlignmentVipType
	{
		/// <summary>Unknown.</summary>
		Unknown = 0,
		/// <summary>Parabola.</summary>
		Parabola = 1,
		/// <summary>Circle.</summary>
		Circle = 2
	}

	/// <summary>Breakline type.</summary>
	public enum BreaklineType
	{
		/// <summary>None.</summary>
		None,
		/// <summary>Line.</summary>
		Line,
		/// <summary>Point.</summary>
		Point
	}

	/// <summary>Named attribute type.</summary>
	public enum NamedAttributeType
	{
		/// <summary>
		/// Unknown is 0, which is also default(NamedAttributeType), so an attribute whose type was
		/// never assigned reads as Unknown. The explicit values keep each type's number fixed even
		/// if members are reordered.
		/// </summary>
		Unknown = 0,
		Integer = 1,
		Real = 2,
		Text = 3,
		Uid = 4,
	}
}
