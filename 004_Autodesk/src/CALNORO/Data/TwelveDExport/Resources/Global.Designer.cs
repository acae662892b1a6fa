namespace Autodesk.CALNORO.Data.TwelveDExport.Resources
{
    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Global
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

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
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("Autodesk.CALNORO.Data.TwelveDExport.Resources.Global", typeof(Global).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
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

        internal static string CannotBuildClosedTwoPoints
        {
            get { return ResourceManager.GetString("CannotBuildClosedTwoPoints", resourceCulture); }
        }

        internal static string CannotBuildFewerThanTwoHCodes
        {
            get { return ResourceManager.GetString("CannotBuildFewerThanTwoHCodes", resourceCulture); }
        }

        internal static string CannotBuildFewerThanTwoPoints
        {
            get { return ResourceManager.GetString("CannotBuildFewerThanTwoPoints", resourceCulture); }
        }

        internal static string CannotBuildFirstNoHCode
        {
            get { return ResourceManager.GetString("CannotBuildFirstNoHCode", resourceCulture); }
        }

        internal static string CannotBuildUnknownTarget
        {
            get { return ResourceManager.GetString("CannotBuildUnknownTarget", resourceCulture); }
        }

        internal static string CannotBuildZeroPoints
        {
            get { return ResourceManager.GetString("CannotBuildZeroPoints", resourceCulture); }
        }

        internal static string CannotBuildZeroSegments
        {
            get { return ResourceManager.GetString("CannotBuildZeroSegments", resourceCulture); }
        }

        internal static string ErrElementHasInvalidOptions
        {
            get { return ResourceManager.GetString("ErrElementHasInvalidOptions", resourceCulture); }
        }

        internal static string ErrElementHasNoFormatOption
        {
            get { return ResourceManager.GetString("ErrElementHasNoFormatOption", resourceCulture); }
        }

        internal static string ErrElementReadFailed
        {
            get { return ResourceManager.GetString("ErrElementReadFailed", resourceCulture); }
        }

        internal static string ErrFoundInvalidModel
        {
            get { return ResourceManager.GetString("ErrFoundInvalidModel", resourceCulture); }
        }

        internal static string ErrFoundNamelessModel
        {
            get { return ResourceManager.GetString("ErrFoundNamelessModel", resourceCulture); }
        }

        internal static string ErrModelHasNoAvailalbeElements
        {
            get { return ResourceManager.GetString("ErrModelHasNoAvailalbeElements", resourceCulture); }
        }

        internal static string ErrModelHasNoElements
        {
            get { return ResourceManager.GetString("ErrModelHasNoElements", resourceCulture); }
        }

        internal static string ErrModelHasNoSupportedElements
        {
            get { return ResourceManager.GetString("ErrModelHasNoSupportedElements", resourceCulture); }
        }

        internal static string ErrModelHasNoValidElements
        {
            get { return ResourceManager.GetString("ErrModelHasNoValidElements", resourceCulture); }
        }

        internal static string ErrOptionAngleCondensedToZero
        {
            get { return ResourceManager.GetString("ErrOptionAngleCondensedToZero", resourceCulture); }
        }

        internal static string ErrOptionAngleUnsupported
        {
            get { return ResourceManager.GetString("ErrOptionAngleUnsupported", resourceCulture); }
        }

        internal static string ErrOptionDuplicateDimensions
        {
            get { return ResourceManager.GetString("ErrOptionDuplicateDimensions", resourceCulture); }
        }

        internal static string ErrOptionFormatBraceMismatch
        {
            get { return ResourceManager.GetString("ErrOptionFormatBraceMismatch", resourceCulture); }
        }

        internal static string ErrOptionFormatBraceRemovalToZero
        {
            get { return ResourceManager.GetString("ErrOptionFormatBraceRemovalToZero", resourceCulture); }
        }

        internal static string ErrOptionFormatCondensedToZero
        {
            get { return ResourceManager.GetString("ErrOptionFormatCondensedToZero", resourceCulture); }
        }

        internal static string ErrOptionFormatHasInvalidNode
        {
            get { return ResourceManager.GetString("ErrOptionFormatHasInvalidNode", resourceCulture); }
        }

        internal static string ErrOptionFormatNodeDecimalPlacesToValue
        {
            get { return ResourceManager.GetString("ErrOptionFormatNodeDecimalPlacesToValue", resourceCulture); }
        }

        internal static string ErrOptionFormatNodeNestedRepeatCountToValue
        {
            get { return ResourceManager.GetString("ErrOptionFormatNodeNestedRepeatCountToValue", resourceCulture); }
        }

        internal static string ErrOptionFormatNodeRepeatCountToValue
        {
            get { return ResourceManager.GetString("ErrOptionFormatNodeRepeatCountToValue", resourceCulture); }
        }

        internal static string ErrOptionFormatNodeWidthToValue
        {
            get { return ResourceManager.GetString("ErrOptionFormatNodeWidthToValue", resourceCulture); }
        }

        internal static string ErrOptionFormatUnbalancedBraces
        {
            get { return ResourceManager.GetString("ErrOptionFormatUnbalancedBraces", resourceCulture); }
        }

        internal static string ErrOptionFormatZeroNodes
        {
            get { return ResourceManager.GetString("ErrOptionFormatZeroNodes", resourceCulture); }
        }

        internal static string ErrOptionHighDimension
        {
            get { return ResourceManager.GetString("ErrOptionHighDimension", resourceCulture); }
        }

        internal static string ErrOptionStringCondensedToZero
        {
            get { return ResourceManager.GetString("ErrOptionStringCondensedToZero", resourceCulture); }
        }

        internal static string ErrOptionStringInvalidAssignment
        {
            get { return ResourceManager.GetString("ErrOptionStringInvalidAssignment", resourceCulture); }
        }

        internal static string ErrOptionStringInvalidDimension
        {
            get { return ResourceManager.GetString("ErrOptionStringInvalidDimension", resourceCulture); }
        }

        internal static string ErrOptionStringInvalidFixedFormat
        {
            get { return ResourceManager.GetString("ErrOptionStringInvalidFixedFormat", resourceCulture); }
        }

        internal static string ErrOptionStringInvalidFreeFormat
        {
            get { return ResourceManager.GetString("ErrOptionStringInvalidFreeFormat", resourceCulture); }
        }

        internal static string ErrOptionStringInvalidOptimizationMethod
        {
            get { return ResourceManager.GetString("ErrOptionStringInvalidOptimizationMethod", resourceCulture); }
        }

        internal static string ErrOptionStringNoName
        {
            get { return ResourceManager.GetString("ErrOptionStringNoName", resourceCulture); }
        }

        internal static string ErrOptionTriaCondensedToZero
        {
            get { return ResourceManager.GetString("ErrOptionTriaCondensedToZero", resourceCulture); }
        }

        internal static string ErrOptionTriaInvalidAssignment
        {
            get { return ResourceManager.GetString("ErrOptionTriaInvalidAssignment", resourceCulture); }
        }

        internal static string ErrOptionTriaInvalidFixedFormat
        {
            get { return ResourceManager.GetString("ErrOptionTriaInvalidFixedFormat", resourceCulture); }
        }

        internal static string ErrOptionTriaInvalidFreeFormat
        {
            get { return ResourceManager.GetString("ErrOptionTriaInvalidFreeFormat", resourceCulture); }
        }

        internal static string ErrOptionTriaInvalidType
        {
            get { return ResourceManager.GetString("ErrOptionTriaInvalidType", resourceCulture); }
        }

        internal static string ErrOptionTriaNoName
        {
            get { return ResourceManager.GetString("ErrOptionTriaNoName", resourceCulture); }
        }

        internal static string ErrOptionTriaZeroTriangles
        {
            get { return ResourceManager.GetString("ErrOptionTriaZeroTriangles", resourceCulture); }
        }

        internal static string ErrStringNonDefaultOrder
        {
            get { return ResourceManager.GetString("ErrStringNonDefaultOrder", resourceCulture); }
        }

        internal static string ErrTriangulationNotDefaultFormat
        {
            get { return ResourceManager.GetString("ErrTriangulationNotDefaultFormat", resourceCulture); }
        }

        internal static string ExceptionAngleFromDMS
        {
            get { return ResourceManager.GetString("ExceptionAngleFromDMS", resourceCulture); }
        }

        internal static string ExceptionAngleFromQuad
        {
            get { return ResourceManager.GetString("ExceptionAngleFromQuad", resourceCulture); }
        }

        internal static string ExceptionDoubleFromText
        {
            get { return ResourceManager.GetString("ExceptionDoubleFromText", resourceCulture); }
        }

        internal static string ExceptionElementDimensionOutOfBounds
        {
            get { return ResourceManager.GetString("ExceptionElementDimensionOutOfBounds", resourceCulture); }
        }

        internal static string ExceptionErrorArgumentInfoNull
        {
            get { return ResourceManager.GetString("ExceptionErrorArgumentInfoNull", resourceCulture); }
        }

        internal static string ExceptionErrorInformationAccess
        {
            get { return ResourceManager.GetString("ExceptionErrorInformationAccess", resourceCulture); }
        }

        internal static string ExceptionErrorPermissionDenied
        {
            get { return ResourceManager.GetString("ExceptionErrorPermissionDenied", resourceCulture); }
        }

        internal static string ExceptionErrorSerializationInfoNull
        {
            get { return ResourceManager.GetString("ExceptionErrorSerializationInfoNull", resourceCulture); }
        }

        internal static string ExceptionFieldBeyondLine
        {
            get { return ResourceManager.GetString("ExceptionFieldBeyondLine", resourceCulture); }
        }

        internal static string ExceptionFileNotFound
        {
            get { return ResourceManager.GetString("ExceptionFileNotFound", resourceCulture); }
        }

        internal static string ExceptionFileNotSpecified
        {
            get { return ResourceManager.GetString("ExceptionFileNotSpecified", resourceCulture); }
        }

        internal static string ExceptionFileOpenFailed
        {
            get { return ResourceManager.GetString("ExceptionFileOpenFailed", resourceCulture); }
        }

        internal static string ExceptionModelDimensionOutOfBounds
        {
            get { return ResourceManager.GetString("ExceptionModelDimensionOutOfBounds", resourceCulture); }
        }

        internal static string ExceptionOptionAngleEmptyString
        {
            get { return ResourceManager.GetString("ExceptionOptionAngleEmptyString", resourceCulture); }
        }

        internal static string ExceptionOptionAngleMissingStatement
        {
            get { return ResourceManager.GetString("ExceptionOptionAngleMissingStatement", resourceCulture); }
        }

        internal static string ExceptionOptionFormatEmptyString
        {
            get { return ResourceManager.GetString("ExceptionOptionFormatEmptyString", resourceCulture); }
        }

        internal static string ExceptionOptionFormatFieldIndexOutOfBounds
        {
            get { return ResourceManager.GetString("ExceptionOptionFormatFieldIndexOutOfBounds", resourceCulture); }
        }

        internal static string ExceptionOptionFormatMissingStatement
        {
            get { return ResourceManager.GetString("ExceptionOptionFormatMissingStatement", resourceCulture); }
        }

        internal static string ExceptionOptionStringEmptyString
        {
            get { return ResourceManager.GetString("ExceptionOptionStringEmptyString", resourceCulture); }
        }

        internal static string ExceptionOptionStringMissingStatement
        {
            get { return ResourceManager.GetString("ExceptionOptionStringMissingStatement", resourceCulture); }
        }

        internal static string ExceptionOptionTriaEmptyString
        {
            get { return ResourceManager.GetString("ExceptionOptionTriaEmptyString", resourceCulture); }
        }

        internal static string ExceptionOptionTriaMissingStatement
        {
            get { return ResourceManager.GetString("ExceptionOptionTriaMissingStatement", resourceCulture); }
        }

        internal static string ExceptionReader
        {
            get { return ResourceManager.GetString("ExceptionReader", resourceCulture); }
        }

        internal static string ExceptionRecordIndexOutOfBounds
        {
            get { return ResourceManager.GetString("ExceptionRecordIndexOutOfBounds", resourceCulture); }
        }

        internal static string ExceptionReOrderingNotImplemented
        {
            get { return ResourceManager.GetString("ExceptionReOrderingNotImplemented", resourceCulture); }
        }

        internal static string ExceptionUnableToCreateTextReader
        {
            get { return ResourceManager.GetString("ExceptionUnableToCreateTextReader", resourceCulture); }
        }

        internal static string ExceptionUnexpectedEOF
        {
            get { return ResourceManager.GetString("ExceptionUnexpectedEOF", resourceCulture); }
        }
    }
}
