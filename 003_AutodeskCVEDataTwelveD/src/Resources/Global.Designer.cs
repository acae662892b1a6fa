namespace Autodesk.CVE.Data.TwelveD.Resources;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
internal class Global
{
    
    private static global::System.Resources.ResourceManager? resourceMan;
    
    private static global::System.Globalization.CultureInfo? resourceCulture;
    
    internal Global()
    {
    }
    
    /// <summary>
    /// Returns the cached ResourceManager instance used by this class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager
    {
        get
        {
            if ((resourceMan is null))
            {
                var temp = new global::System.Resources.ResourceManager("Autodesk.CVE.Data.TwelveD.Resources.Global", typeof(Global).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
    }
    
    /// <summary>
    ///   Overrides the current thread's CurrentUICulture property for all
    ///   resource lookups using this strongly typed resource class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo? Culture
    {
        get
        {
            return resourceCulture;
        }
        set
        {
            resourceCulture = value;
        }
    }

    internal static string CannotBuildClosedTwoPoints {
        get {
            return ResourceManager.GetString("CannotBuildClosedTwoPoints", resourceCulture)!;
        }
    }

    internal static string CannotBuildFewerThanThreePoints {
        get {
            return ResourceManager.GetString("CannotBuildFewerThanThreePoints", resourceCulture)!;
        }
    }

    internal static string CannotBuildFewerThanTwoPoints {
        get {
            return ResourceManager.GetString("CannotBuildFewerThanTwoPoints", resourceCulture)!;
        }
    }

    internal static string CannotBuildZeroFaces {
        get {
            return ResourceManager.GetString("CannotBuildZeroFaces", resourceCulture)!;
        }
    }

    internal static string DefaultNamelessElementName {
        get {
            return ResourceManager.GetString("DefaultNamelessElementName", resourceCulture)!;
        }
    }

    internal static string DefaultOrphanModelName {
        get {
            return ResourceManager.GetString("DefaultOrphanModelName", resourceCulture)!;
        }
    }

    internal static string ElmErrArcHasMissingData {
        get {
            return ResourceManager.GetString("ElmErrArcHasMissingData", resourceCulture)!;
        }
    }

    internal static string ElmErrCircleHasMissingData {
        get {
            return ResourceManager.GetString("ElmErrCircleHasMissingData", resourceCulture)!;
        }
    }

    internal static string ElmErrDrainageHasMissingXyzData {
        get {
            return ResourceManager.GetString("ElmErrDrainageHasMissingXyzData", resourceCulture)!;
        }
    }

    internal static string ElmErrDrainageHouseConnectionHasMissingXyzData {
        get {
            return ResourceManager.GetString("ElmErrDrainageHouseConnectionHasMissingXyzData", resourceCulture)!;
        }
    }

    internal static string ElmErrDrainagePropertyControlHasMissingXyzData {
        get {
            return ResourceManager.GetString("ElmErrDrainagePropertyControlHasMissingXyzData", resourceCulture)!;
        }
    }

    internal static string ElmErrFeatureHasMissingData {
        get {
            return ResourceManager.GetString("ElmErrFeatureHasMissingData", resourceCulture)!;
        }
    }

    internal static string ElmErrFullTinNullingFaceCountMismatch {
        get {
            return ResourceManager.GetString("ElmErrFullTinNullingFaceCountMismatch", resourceCulture)!;
        }
    }

    internal static string ElmErrPlotHasMissingData {
        get {
            return ResourceManager.GetString("ElmErrPlotHasMissingData", resourceCulture)!;
        }
    }

    internal static string ElmErrReachedEOFBeforeDataBlockEnd {
        get {
            return ResourceManager.GetString("ElmErrReachedEOFBeforeDataBlockEnd", resourceCulture)!;
        }
    }

    internal static string ElmErrStringClosedTwoPoints {
        get {
            return ResourceManager.GetString("ElmErrStringClosedTwoPoints", resourceCulture)!;
        }
    }

    internal static string ElmErrStringContainsHorGeometryCurves {
        get {
            return ResourceManager.GetString("ElmErrStringContainsHorGeometryCurves", resourceCulture)!;
        }
    }

    internal static string ElmErrStringContainsUnknownHorGeometryType {
        get {
            return ResourceManager.GetString("ElmErrStringContainsUnknownHorGeometryType", resourceCulture)!;
        }
    }

    internal static string ElmErrStringContainsUnknownVerGeometryType {
        get {
            return ResourceManager.GetString("ElmErrStringContainsUnknownVerGeometryType", resourceCulture)!;
        }
    }

    internal static string ElmErrStringFewerThanThreeOrMoreThanFourPoints {
        get {
            return ResourceManager.GetString("ElmErrStringFewerThanThreeOrMoreThanFourPoints", resourceCulture)!;
        }
    }

    internal static string ElmErrStringFewerThanThreeRecords {
        get {
            return ResourceManager.GetString("ElmErrStringFewerThanThreeRecords", resourceCulture)!;
        }
    }

    internal static string ElmErrStringFewerThanTwoRecords {
        get {
            return ResourceManager.GetString("ElmErrStringFewerThanTwoRecords", resourceCulture)!;
        }
    }

    internal static string ElmErrStringHasNoPipes {
        get {
            return ResourceManager.GetString("ElmErrStringHasNoPipes", resourceCulture)!;
        }
    }

    internal static string ElmErrStringHasNoPits {
        get {
            return ResourceManager.GetString("ElmErrStringHasNoPits", resourceCulture)!;
        }
    }

    internal static string ElmErrStringHasNoRecords {
        get {
            return ResourceManager.GetString("ElmErrStringHasNoRecords", resourceCulture)!;
        }
    }

    internal static string ElmErrStringHasNoVisibleSegments {
        get {
            return ResourceManager.GetString("ElmErrStringHasNoVisibleSegments", resourceCulture)!;
        }
    }

    internal static string ElmErrStringHasSegmentVisibleDataMismatch {
        get {
            return ResourceManager.GetString("ElmErrStringHasSegmentVisibleDataMismatch", resourceCulture)!;
        }
    }

    internal static string ElmErrStringHasSingleRecords {
        get {
            return ResourceManager.GetString("ElmErrStringHasSingleRecords", resourceCulture)!;
        }
    }

    internal static string ElmErrStringHasUnrecognizedBreaklineType {
        get {
            return ResourceManager.GetString("ElmErrStringHasUnrecognizedBreaklineType", resourceCulture)!;
        }
    }

    internal static string ElmErrStringHasVertexVisibleDataMismatch {
        get {
            return ResourceManager.GetString("ElmErrStringHasVertexVisibleDataMismatch", resourceCulture)!;
        }
    }

    internal static string ElmErrStringHorGeometryArcMissingData {
        get {
            return ResourceManager.GetString("ElmErrStringHorGeometryArcMissingData", resourceCulture)!;
        }
    }

    internal static string ElmErrStringHorGeometryParabolaMissingData {
        get {
            return ResourceManager.GetString("ElmErrStringHorGeometryParabolaMissingData", resourceCulture)!;
        }
    }

    internal static string ElmErrStringHorGeometrySpiralMissingData {
        get {
            return ResourceManager.GetString("ElmErrStringHorGeometrySpiralMissingData", resourceCulture)!;
        }
    }

    internal static string ElmErrStringHorizontalInvalid {
        get {
            return ResourceManager.GetString("ElmErrStringHorizontalInvalid", resourceCulture)!;
        }
    }

    internal static string ElmErrStringHorizontalInvalidMissing {
        get {
            return ResourceManager.GetString("ElmErrStringHorizontalInvalidMissing", resourceCulture)!;
        }
    }

    internal static string ElmErrStringMismatchHorGeometryRecords {
        get {
            return ResourceManager.GetString("ElmErrStringMismatchHorGeometryRecords", resourceCulture)!;
        }
    }

    internal static string ElmErrStringMismatchPipeAndData {
        get {
            return ResourceManager.GetString("ElmErrStringMismatchPipeAndData", resourceCulture)!;
        }
    }

    internal static string ElmErrStringMismatchPitAndData {
        get {
            return ResourceManager.GetString("ElmErrStringMismatchPitAndData", resourceCulture)!;
        }
    }

    internal static string ElmErrStringMismatchVerGeometryRecords {
        get {
            return ResourceManager.GetString("ElmErrStringMismatchVerGeometryRecords", resourceCulture)!;
        }
    }

    internal static string ElmErrStringVerGeometryArcMissingData {
        get {
            return ResourceManager.GetString("ElmErrStringVerGeometryArcMissingData", resourceCulture)!;
        }
    }

    internal static string ElmErrTextHasMissingData {
        get {
            return ResourceManager.GetString("ElmErrTextHasMissingData", resourceCulture)!;
        }
    }

    internal static string ElmErrTinColorFaceCountMismatch {
        get {
            return ResourceManager.GetString("ElmErrTinColorFaceCountMismatch", resourceCulture)!;
        }
    }

    internal static string ElmErrTinHasNoFaces {
        get {
            return ResourceManager.GetString("ElmErrTinHasNoFaces", resourceCulture)!;
        }
    }

    internal static string ElmErrTinHasNoPoints {
        get {
            return ResourceManager.GetString("ElmErrTinHasNoPoints", resourceCulture)!;
        }
    }

    internal static string ElmTypeNameString2D {
        get {
            return ResourceManager.GetString("ElmTypeNameString2D", resourceCulture)!;
        }
    }

    internal static string ElmTypeNameString3D {
        get {
            return ResourceManager.GetString("ElmTypeNameString3D", resourceCulture)!;
        }
    }

    internal static string ElmTypeNameString4D {
        get {
            return ResourceManager.GetString("ElmTypeNameString4D", resourceCulture)!;
        }
    }

    internal static string ElmTypeNameStringAlignment {
        get {
            return ResourceManager.GetString("ElmTypeNameStringAlignment", resourceCulture)!;
        }
    }

    internal static string ElmTypeNameStringArc {
        get {
            return ResourceManager.GetString("ElmTypeNameStringArc", resourceCulture)!;
        }
    }

    internal static string ElmTypeNameStringCircle {
        get {
            return ResourceManager.GetString("ElmTypeNameStringCircle", resourceCulture)!;
        }
    }

    internal static string ElmTypeNameStringDrainage {
        get {
            return ResourceManager.GetString("ElmTypeNameStringDrainage", resourceCulture)!;
        }
    }

    internal static string ElmTypeNameStringFace {
        get {
            return ResourceManager.GetString("ElmTypeNameStringFace", resourceCulture)!;
        }
    }

    internal static string ElmTypeNameStringFeature {
        get {
            return ResourceManager.GetString("ElmTypeNameStringFeature", resourceCulture)!;
        }
    }

    internal static string ElmTypeNameStringFullTin {
        get {
            return ResourceManager.GetString("ElmTypeNameStringFullTin", resourceCulture)!;
        }
    }

    internal static string ElmTypeNameStringInterface {
        get {
            return ResourceManager.GetString("ElmTypeNameStringInterface", resourceCulture)!;
        }
    }

    internal static string ElmTypeNameStringPipe {
        get {
            return ResourceManager.GetString("ElmTypeNameStringPipe", resourceCulture)!;
        }
    }

    internal static string ElmTypeNameStringPipeline {
        get {
            return ResourceManager.GetString("ElmTypeNameStringPipeline", resourceCulture)!;
        }
    }

    internal static string ElmTypeNameStringPlot {
        get {
            return ResourceManager.GetString("ElmTypeNameStringPlot", resourceCulture)!;
        }
    }

    internal static string ElmTypeNameStringPolyline {
        get {
            return ResourceManager.GetString("ElmTypeNameStringPolyline", resourceCulture)!;
        }
    }

    internal static string ElmTypeNameStringSuper {
        get {
            return ResourceManager.GetString("ElmTypeNameStringSuper", resourceCulture)!;
        }
    }

    internal static string ElmTypeNameStringSuperAlignment {
        get {
            return ResourceManager.GetString("ElmTypeNameStringSuperAlignment", resourceCulture)!;
        }
    }

    internal static string ElmTypeNameStringSuperTin {
        get {
            return ResourceManager.GetString("ElmTypeNameStringSuperTin", resourceCulture)!;
        }
    }

    internal static string ElmTypeNameStringText {
        get {
            return ResourceManager.GetString("ElmTypeNameStringText", resourceCulture)!;
        }
    }

    internal static string ElmTypeNameStringTin {
        get {
            return ResourceManager.GetString("ElmTypeNameStringTin", resourceCulture)!;
        }
    }

    internal static string ElmTypeNameStringUndefined {
        get {
            return ResourceManager.GetString("ElmTypeNameStringUndefined", resourceCulture)!;
        }
    }

    internal static string ErrModelHasNoAvailalbeElements {
        get {
            return ResourceManager.GetString("ErrModelHasNoAvailalbeElements", resourceCulture)!;
        }
    }

    internal static string ErrModelHasNoElements {
        get {
            return ResourceManager.GetString("ErrModelHasNoElements", resourceCulture)!;
        }
    }

    internal static string ErrModelHasNoSupportedElements {
        get {
            return ResourceManager.GetString("ErrModelHasNoSupportedElements", resourceCulture)!;
        }
    }

    internal static string ErrModelHasNoValidElements {
        get {
            return ResourceManager.GetString("ErrModelHasNoValidElements", resourceCulture)!;
        }
    }

    internal static string ExCannotCreateFileStream {
        get {
            return ResourceManager.GetString("ExCannotCreateFileStream", resourceCulture)!;
        }
    }

    internal static string ExCannotGetNextToken {
        get {
            return ResourceManager.GetString("ExCannotGetNextToken", resourceCulture)!;
        }
    }

    internal static string ExceptionElementDimensionOutOfBounds {
        get {
            return ResourceManager.GetString("ExceptionElementDimensionOutOfBounds", resourceCulture)!;
        }
    }

    internal static string ExceptionErrorArgumentInfoNull {
        get {
            return ResourceManager.GetString("ExceptionErrorArgumentInfoNull", resourceCulture)!;
        }
    }

    internal static string ExceptionErrorInformationAccess {
        get {
            return ResourceManager.GetString("ExceptionErrorInformationAccess", resourceCulture)!;
        }
    }

    internal static string ExceptionErrorPermissionDenied {
        get {
            return ResourceManager.GetString("ExceptionErrorPermissionDenied", resourceCulture)!;
        }
    }

    internal static string ExceptionErrorSerializationInfoNull {
        get {
            return ResourceManager.GetString("ExceptionErrorSerializationInfoNull", resourceCulture)!;
        }
    }

    internal static string ExceptionModelDimensionOutOfBounds {
        get {
            return ResourceManager.GetString("ExceptionModelDimensionOutOfBounds", resourceCulture)!;
        }
    }

    internal static string ExFailedToReadEntireFile {
        get {
            return ResourceManager.GetString("ExFailedToReadEntireFile", resourceCulture)!;
        }
    }

    internal static string TokErrBooleanConversionFailure {
        get {
            return ResourceManager.GetString("TokErrBooleanConversionFailure", resourceCulture)!;
        }
    }

    internal static string TokErrCorruptBooleanValueInStringData {
        get {
            return ResourceManager.GetString("TokErrCorruptBooleanValueInStringData", resourceCulture)!;
        }
    }

    internal static string TokErrCorruptColorValueInStringData {
        get {
            return ResourceManager.GetString("TokErrCorruptColorValueInStringData", resourceCulture)!;
        }
    }

    internal static string TokErrCorruptNumericalValueInStringData {
        get {
            return ResourceManager.GetString("TokErrCorruptNumericalValueInStringData", resourceCulture)!;
        }
    }

    internal static string TokErrCorruptNumericalValueInStringDataSpil1 {
        get {
            return ResourceManager.GetString("TokErrCorruptNumericalValueInStringDataSpil1", resourceCulture)!;
        }
    }

    internal static string TokErrCorruptNumericalValueInStringDataSpil2 {
        get {
            return ResourceManager.GetString("TokErrCorruptNumericalValueInStringDataSpil2", resourceCulture)!;
        }
    }

    internal static string TokErrCorruptStringData {
        get {
            return ResourceManager.GetString("TokErrCorruptStringData", resourceCulture)!;
        }
    }

    internal static string TokErrFailedToReadStringData {
        get {
            return ResourceManager.GetString("TokErrFailedToReadStringData", resourceCulture)!;
        }
    }

    internal static string TokErrNaN {
        get {
            return ResourceManager.GetString("TokErrNaN", resourceCulture)!;
        }
    }

    internal static string TokErrNotDataBlockStart {
        get {
            return ResourceManager.GetString("TokErrNotDataBlockStart", resourceCulture)!;
        }
    }

    internal static string TokErrNotFoundDataEndInModel {
        get {
            return ResourceManager.GetString("TokErrNotFoundDataEndInModel", resourceCulture)!;
        }
    }

    internal static string TokErrNotFoundDataEndInString {
        get {
            return ResourceManager.GetString("TokErrNotFoundDataEndInString", resourceCulture)!;
        }
    }

    internal static string TokErrNotFoundDataEndInSuperTin {
        get {
            return ResourceManager.GetString("TokErrNotFoundDataEndInSuperTin", resourceCulture)!;
        }
    }

    internal static string TokErrNotFoundDataEndInTin {
        get {
            return ResourceManager.GetString("TokErrNotFoundDataEndInTin", resourceCulture)!;
        }
    }

    internal static string TokErrNotFoundNameInModel {
        get {
            return ResourceManager.GetString("TokErrNotFoundNameInModel", resourceCulture)!;
        }
    }

    internal static string TokErrNotFoundNameInString {
        get {
            return ResourceManager.GetString("TokErrNotFoundNameInString", resourceCulture)!;
        }
    }

    internal static string TokErrNotFoundNameInSuperTin {
        get {
            return ResourceManager.GetString("TokErrNotFoundNameInSuperTin", resourceCulture)!;
        }
    }

    internal static string TokErrNotFoundNameInTin {
        get {
            return ResourceManager.GetString("TokErrNotFoundNameInTin", resourceCulture)!;
        }
    }

    internal static string TokErrNotStringConvertible {
        get {
            return ResourceManager.GetString("TokErrNotStringConvertible", resourceCulture)!;
        }
    }

    internal static string TokErrNotWordOrQuotedString {
        get {
            return ResourceManager.GetString("TokErrNotWordOrQuotedString", resourceCulture)!;
        }
    }

    internal static string TokErrNumberConversionFailure {
        get {
            return ResourceManager.GetString("TokErrNumberConversionFailure", resourceCulture)!;
        }
    }

    internal static string TokErrUnexpectedEOF {
        get {
            return ResourceManager.GetString("TokErrUnexpectedEOF", resourceCulture)!;
        }
    }

    internal static string TokErrUnexpectedEOFInModel {
        get {
            return ResourceManager.GetString("TokErrUnexpectedEOFInModel", resourceCulture)!;
        }
    }

    internal static string TokErrUnexpectedEOFInString {
        get {
            return ResourceManager.GetString("TokErrUnexpectedEOFInString", resourceCulture)!;
        }
    }

    internal static string TokErrUnexpectedEOFInSuperTin {
        get {
            return ResourceManager.GetString("TokErrUnexpectedEOFInSuperTin", resourceCulture)!;
        }
    }

    internal static string TokErrUnexpectedEOFInTin {
        get {
            return ResourceManager.GetString("TokErrUnexpectedEOFInTin", resourceCulture)!;
        }
    }

    internal static string TokErrUnrecognizedTokenInAttributes {
        get {
            return ResourceManager.GetString("TokErrUnrecognizedTokenInAttributes", resourceCulture)!;
        }
    }

    internal static string TokErrUnrecognizedTokenInAttributesGroup {
        get {
            return ResourceManager.GetString("TokErrUnrecognizedTokenInAttributesGroup", resourceCulture)!;
        }
    }

    internal static string TokErrUnrecognizedTokenInRoot {
        get {
            return ResourceManager.GetString("TokErrUnrecognizedTokenInRoot", resourceCulture)!;
        }
    }

    internal static string TokErrUnrecognizedTokenInString {
        get {
            return ResourceManager.GetString("TokErrUnrecognizedTokenInString", resourceCulture)!;
        }
    }

    internal static string TokErrUnrecognizedTokenInStringData {
        get {
            return ResourceManager.GetString("TokErrUnrecognizedTokenInStringData", resourceCulture)!;
        }
    }

    internal static string TokErrUnrecognizedWordInAttributes {
        get {
            return ResourceManager.GetString("TokErrUnrecognizedWordInAttributes", resourceCulture)!;
        }
    }

    internal static string TokErrUnrecognizedWordInAttributesGroup {
        get {
            return ResourceManager.GetString("TokErrUnrecognizedWordInAttributesGroup", resourceCulture)!;
        }
    }

    internal static string TokErrUnrecognizedWordInRoot {
        get {
            return ResourceManager.GetString("TokErrUnrecognizedWordInRoot", resourceCulture)!;
        }
    }

    internal static string TokErrUnrecognizedWordInString {
        get {
            return ResourceManager.GetString("TokErrUnrecognizedWordInString", resourceCulture)!;
        }
    }

    internal static string TokErrUnsupportedStringTypeFound {
        get {
            return ResourceManager.GetString("TokErrUnsupportedStringTypeFound", resourceCulture)!;
        }
    }
}
