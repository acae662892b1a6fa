/*
 * Declares plain enumerations that name fixed sets of options, with no members set explicitly, so
 * each enum numbers its members 0, 1, 2 and so on in declaration order. Reordering or inserting
 * members therefore changes the numeric value of any stored or cast option.
 */
#pragma warning disable ASP0000, ASP0001, ASP0004, CA1000, CA1014, CA1024, CA1031, CA1050, CA1051, CA1062, CA1305, CA1308, CA1416, CA1510, CA1513, CA1854, CA1860, CA2000, CA2100, CA2101, CA2109, CA2241, CA2249, CA2253, CS0414, CS0946, CS1766, CS4019, CS8123, CS8974, CS9174, CS9175, CS9176, DV2002, DV2004, MA0066, MA0104, MA0106, MA0123, MA0126, MA0134, MA0136, MA0143, MA0161, MA0163, MA0179, MA0181, MA0182, MA0220, MA0242, MA0251, MA0254, MA0256, U2013

namespace Autodesk.Civil.TwelveD {

    #region Enums

    /// <summary>
    /// Clothoid has value 0, so it is what an unset field or default(AlignmentSpiralTypes) yields;
    /// BiQuadratic is 6.
    /// </summary>
    public enum AlignmentSpiralTypes {
        Clothoid,
        JapCubic,
        SineHalfWave,
        Bloss,
        CubicParabola,
        Sinusoidal,
        BiQuadratic
    }

    public enum AlignmentStyles {
        Fixed,
        FixedFloatingFloating
    }

    public enum ElementNaming {
        PrefixModelName,
        PostfixUniqueNumber,
        PrefixModelNameAndPostfixUniqueNumber
    }

    public enum LayerAssignments {
        FromStringWithVariables,
        Assignment,
        FromStringLabels
    }

    public enum PipeImportProperties {
        EnergyGradeLineDown,
        EnergyGradeLineUp,
        HydraulicGradeLineDown,
        HydraulicGradeLineUp,
        InnerDiameterOrWidth,
        Description,
        InvertDown,
        InvertUp
    }

    /// <summary>
    /// DD comes first, so it is value 0 and the default of an uninitialized RegistryHive; HKU is 5.
    /// </summary>
    public enum RegistryHive { DD, HKCR, HKCC, HKCU, HKLM, HKU }

    public enum SiteAssignments {
        FromStringWithVariables,
        Assignment,
        Siteless
    }

    public enum StructureImportProperties {
        Description,
        RimElevation,
        RimToSumpHeight,
        SumpDepth,
        SumpElevation
    }

    /// <summary>
    /// PointFiles is 0 and Breaklines is 1; casting any other int to this type still compiles and
    /// runs without error.
    /// </summary>
    public enum SurfaceCreationType {
        PointFiles,
        Breaklines
    }

    #endregion Enums
}// namespace Autodesk.Civil.TwelveD
