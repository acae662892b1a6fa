namespace Autodesk.CVE.Data.TwelveDExport
{
    /// <summary>
    /// Indicates the 12d element type.
    /// </summary>
    public enum TwelveDElementType
    {
        /// <summary>
        /// Undefined 12d element type. Used for invalid/unknown element types.
        /// </summary>
        Undefined,

        /// <summary>
        /// 12d geometry object type.
        /// </summary>
        TwelveDSuperAlignmentStringHorizontal,

        /// <summary>
        /// 12d geometry object type.
        /// </summary>
        TwelveDSuperAlignmentStringVertical,

        /// <summary>
        /// 12d geometry object type.
        /// </summary>
        TwelveDSuperString,

        /// <summary>
        /// 12d geometry object type.
        /// </summary>
        TwelveDTinString,

        /// <summary>
        /// 12d geometry object type.
        /// </summary>
        TwelveDDrainageString,
    }

    /// <summary>
    /// Indicates the type of customized text attribute.
    /// </summary>
    public enum NamedAttributeType
    {
        /// <summary>
        /// An unknown type.
        /// </summary>
        Unknown,

        /// <summary>
        /// An integer attribute type.
        /// </summary>
        Integer,

        /// <summary>
        /// A floating point (double) attribute type.
        /// </summary>
        Real,

        /// <summary>
        /// A text attribute type.
        /// </summary>
        Text,

        /// <summary>
        /// A Uid attribute type.
        /// </summary>
        Uid
    }

    /// <summary>
    /// Enumeration denoting the type of break line.
    /// </summary>
    public enum BreaklineType
    {
        /// <summary>
        /// Not a breakline.
        /// </summary>
        None,

        /// <summary>
        /// 3d line breakline.
        /// </summary>
        Line,

        /// <summary>
        /// 3d cloud of points breakline.
        /// </summary>
        Point,
    }

    /// <summary>
    /// Horizontal alignment element entity constraint type.
    /// </summary>
    public enum TwelveDHorizontalAlignmentEntityConstraintType
    {
        /// <summary>
        /// This enumeration represents an invalid (or unknown) constraint type.
        /// </summary>
        Invalid,

        /// <summary>
        /// This enumeration represents a fixed constraint type.
        /// </summary>
        Fixed,

        /// <summary>
        /// This enumeration represents a floating constraint type.
        /// </summary>
        Floating,

        /// <summary>
        /// This enumeration represents a free constraint type.
        /// </summary>
        Free
    }

    /// <summary>
    /// Indicates where a 12d import/export error originated.
    /// </summary>
    public enum TwelveDErrorReason
    {
        /// <summary>
        /// The origin of the error is unknown.
        /// </summary>
        Unknown,

        /// <summary>
        /// The error occurred while parsing a format option.
        /// </summary>
        FormatParser,

        /// <summary>
        /// The error occurred while parsing an order option.
        /// </summary>
        OrderParser,

        /// <summary>
        /// The error occurred while parsing an angle option.
        /// </summary>
        AngleParser,

        /// <summary>
        /// The error occurred while parsing a string option.
        /// </summary>
        StringParser,

        /// <summary>
        /// The error occurred while parsing a triangulation option.
        /// </summary>
        TriangulationParser,

        /// <summary>
        /// The error occurred in the 12d reader.
        /// </summary>
        TwelveDReader,

        /// <summary>
        /// The error occurred in the 12d writer.
        /// </summary>
        TwelveDWriter,

        /// <summary>
        /// The error occurred in a 12d model.
        /// </summary>
        TwelveDModel,

        /// <summary>
        /// The error occurred in a 12d element.
        /// </summary>
        TwelveDElement,

        /// <summary>
        /// The error occurred in 12d geometry.
        /// </summary>
        TwelveDGeometry,
    }
}
