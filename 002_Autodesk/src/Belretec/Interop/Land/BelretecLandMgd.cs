/*
 * Declares managed views of a native COM automation model for alignments and profiles, so .NET
 * code can call it without a separate interop assembly. IBelretecAlignment exposes an alignment's
 * text properties, its read-only station range, a station-and-offset to easting/northing
 * conversion, and its entity and profile collections. Every call on it is forwarded through the
 * runtime to the underlying COM object. The enums supply the integer codes that such calls take or
 * return. Each type carries a GUID and type identifier, so the runtime treats it as the same type
 * as identically identified copies in other assemblies.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Autodesk.BELRETEC.Interop.Land
{
    /// <summary>
    /// This interface has no managed implementation: with ComImport and InternalCall, a COM object
    /// cast to it is called through its interface table. Because members bind by declaration order,
    /// reordering, inserting or removing them would route calls to the wrong native slot. DispId
    /// values serve late-bound dispatch callers.
    /// </summary>
    [ComImport]
    [Guid("E9320016-008B-4186-8DF9-3D5372B7DC57")]
    [TypeIdentifier]
    public interface IBelretecAlignment : IBelretecEntity
    {
        /// <summary>
        /// Strings cross the boundary as BSTRs in both directions, and the marshaller converts them
        /// to and from managed strings.
        /// </summary>
        [DispId(1281)]
        string Layer { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1281)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [DispId(1281)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(65536)]
        string Description { [return: MarshalAs(UnmanagedType.BStr)] [DispId(65536)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [DispId(65536)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(10000051)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [DispId(10000051)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [DispId(10000051)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Only a getter is declared, so the starting station cannot be changed through this
        /// interface, and neither can the ending station below.
        /// </summary>
        [DispId(10002606)]
        double StartingStation { [DispId(10002606)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(10002607)]
        double EndingStation { [DispId(10002607)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Results come back through two out parameters rather than a return value, so callers must
        /// supply variables for both. A failing HRESULT from the native call surfaces as an
        /// exception, because the signature does not preserve it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10002613)]
        void PointLocation([In] double Station, [In] double Offset, out double Easting, out double Northing);
        /// <summary>
        /// Returns a COM interface pointer that the runtime wraps. Each read crosses into native
        /// code again, so keep the result if you need it more than once. The same applies to
        /// Profiles.
        /// </summary>
        [DispId(10002614)]
        BelretecAlignmentEntities Entities { [return: MarshalAs(UnmanagedType.Interface)] [DispId(10002614)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(10002624)]
        BelretecProfiles Profiles { [return: MarshalAs(UnmanagedType.Interface)] [DispId(10002624)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    /// <summary>
    /// Values travel to native calls as plain integers, so each number must stay equal to its type
    /// library value. Renaming a member is harmless, but renumbering one is not. The scope GUID
    /// E932008F is shared by every enum here.
    /// </summary>
    [Guid("E9320223-008B-4186-8DF9-3D5372B7DC57")]
    [TypeIdentifier("E932008F-008B-4186-8DF9-3D5372B7DC57", "Autodesk.BELRETEC.Interop.Land.BelretecAlignmentEntityConstraintType")]
    public enum BelretecAlignmentEntityConstraintType
    {
        /// <summary>
        /// Numbering starts at 289, not 0 or 1. Compare against named members, never against
        /// ordinal positions or default(T).
        /// </summary>
        belretecAlignmentEntityFixed = 289,
        belretecAlignmentEntityFloat = 290,
        belretecAlignmentEntityFree = 291,
        belretecAlignmentEntityInvalid = 292
    }
    [Guid("E9320221-008B-4186-8DF9-3D5372B7DC57")]
    [TypeIdentifier("E932008F-008B-4186-8DF9-3D5372B7DC57", "Autodesk.BELRETEC.Interop.Land.BelretecAlignmentEntityType")]
    public enum BelretecAlignmentEntityType
    {
        belretecTangent = 1,
        belretecArc = 2,
        belretecSpiral = 3,
        /// <summary>
        /// Codes 4 to 14 name composite group sequences, while codes 1 to 3 name single tangent,
        /// arc and spiral elements.
        /// </summary>
        belretecSpiralCurveSpiralGroup = 4,
        belretecSpiralTangentSpiralGroup = 5,
        belretecSpiralTangentGroup = 6,
        belretecTangentSpiralGroup = 7,
        belretecSpiralCurveGroup = 8,
        belretecCurveSpiralGroup = 9,
        belretecSpiralSpiralCurveGroup = 10,
        belretecCurveSpiralSpiralGroup = 11,
        belretecSpiralCurveSpiralCurveSpiralGroup = 12,
        belretecSpiralCurveSpiralSpiralCurveSpiralGroup = 13,
        belretecSpiralSpiralGroup = 14
    }
    [Guid("E9320228-008B-4186-8DF9-3D5372B7DC57")]
    [TypeIdentifier("E932008F-008B-4186-8DF9-3D5372B7DC57", "Autodesk.BELRETEC.Interop.Land.BelretecAlignmentSpiralCurvatureType")]
    public enum BelretecAlignmentSpiralCurvatureType
    {
        belretecAlignmentSpiralCurvatureIn = 1,
        belretecAlignmentSpiralCurvatureOut = 2
    }
    [Guid("E9320229-008B-4186-8DF9-3D5372B7DC57")]
    [TypeIdentifier("E932008F-008B-4186-8DF9-3D5372B7DC57", "Autodesk.BELRETEC.Interop.Land.BelretecAlignmentSpiralDirectionType")]
    public enum BelretecAlignmentSpiralDirectionType
    {
        belretecAlignmentSpiralDirectionLeft = 1,
        belretecAlignmentSpiralDirectionRight = 2
    }
    /// <summary>
    /// Selects a spiral's shape formula. It is distinct from the curvature (in/out) and direction
    /// (left/right) enums above.
    /// </summary>
    [Guid("E9320227-008B-4186-8DF9-3D5372B7DC57")]
    [TypeIdentifier("E932008F-008B-4186-8DF9-3D5372B7DC57", "Autodesk.BELRETEC.Interop.Land.BelretecAlignmentSpiralType")]
    public enum BelretecAlignmentSpiralType
    {
        belretecAlignmentSpiralClothoid = 1,
        belretecAlignmentSpiralJapCubic = 2,
        belretecAlignmentSpiralSineHalfWave = 3,
        belretecAlignmentSpiralBloss = 4,
        belretecAlignmentSpiralCubicParabola = 5,
        belretecAlignmentSpiralSinusoidal = 6,
        belretecAlignmentSpiralBiQuadratic = 7,
        belretecAlignmentSpiralNSWCubic = 8
    }
    [Guid("E9320242-008B-4186-8DF9-3D5372B7DC57")]
    [TypeIdentifier("E932008F-008B-4186-8DF9-3D5372B7DC57", "Autodesk.BELRETEC.Interop.Land.BelretecProfileType")]
    public enum BelretecProfileType
    {
        belretecExistingGround = 1,
        belretecFinishedGround = 2,
        belretecSuperimposed = 3
    }
    [Guid("E932051F-008B-4186-8DF9-3D5372B7DC57")]
    [TypeIdentifier("E932008F-008B-4186-8DF9-3D5372B7DC57", "Autodesk.BELRETEC.Interop.Land.BelretecLandFeatureLinePointType")]
    public enum BelretecLandFeatureLinePointType
    {
        belretecLandFeatureLinePointPI = 1,
        belretecLandFeatureLinePointElevation = 2
    }
    [Guid("E9320224-008B-4186-8DF9-3D5372B7DC57")]
    [TypeIdentifier("E932008F-008B-4186-8DF9-3D5372B7DC57", "Autodesk.BELRETEC.Interop.Land.BelretecAlignmentLineConstraintType")]
    public enum BelretecAlignmentLineConstraintType
    {
        /// <summary>
        /// The line constraint codes begin at 513, a separate range from the entity constraint
        /// codes at 289 and the curve codes at 769.
        /// </summary>
        belretecAlignmentLineTwoPoints = 513,
        belretecAlignmentLineThroughPoint = 514,
        belretecAlignmentLineLength = 515,
        belretecAlignmentLineNoConstraint = 516,
        belretecAlignmentLineInvalidConstraint = 517
    }
    [Guid("E9320225-008B-4186-8DF9-3D5372B7DC57")]
    [TypeIdentifier("E932008F-008B-4186-8DF9-3D5372B7DC57", "Autodesk.BELRETEC.Interop.Land.BelretecAlignmentCurveConstraintType")]
    public enum BelretecAlignmentCurveConstraintType
    {
        belretecAlignmentCurveThreePoints = 769,
        belretecAlignmentCurveCenterRadius = 770,
        belretecAlignmentCurveCenterPassthroughPoint = 771,
        belretecAlignmentCurvePassThroughRadius = 772,
        belretecAlignmentCurvePassThroughHoldEnd = 773,
        belretecAlignmentCurvePassThroughDirection = 774,
        belretecAlignmentCurveRadius = 775,
        belretecAlignmentCurvePassThrough = 776,
        belretecAlignmentCurveRadiusAndLength = 777,
        /// <summary>
        /// The codes jump from 777 to 784, so this enum is not contiguous and cannot be walked by
        /// adding one to the first value.
        /// </summary>
        belretecAlignmentCurveBestFitArc = 784,
        belretecAlignmentCurveInvalidConstraint = 785
    }
    [Guid("E932022D-008B-4186-8DF9-3D5372B7DC57")]
    [TypeIdentifier("E932008F-008B-4186-8DF9-3D5372B7DC57", "Autodesk.BELRETEC.Interop.Land.BelretecProfileVerticalCurveType")]
    public enum BelretecProfileVerticalCurveType
    {
        belretecSag = 1,
        belretecCrest = 2
    }
    [Guid("E93203D1-008B-4186-8DF9-3D5372B7DC57")]
    [TypeIdentifier("E932008F-008B-4186-8DF9-3D5372B7DC57", "Autodesk.BELRETEC.Interop.Land.BelretecProfileEntityType")]
    public enum BelretecProfileEntityType
    {
        belretecProfileEntityTangent = 1,
        belretecProfileEntityCurveCircular = 2,
        belretecProfileEntityCurveSymmetricParabola = 3,
        belretecProfileEntityCurveAsymmetricParabola = 4
    }
    [Guid("E93203D2-008B-4186-8DF9-3D5372B7DC57")]
    [TypeIdentifier("E932008F-008B-4186-8DF9-3D5372B7DC57", "Autodesk.BELRETEC.Interop.Land.BelretecProfileEntityConstraintType")]
    public enum BelretecProfileEntityConstraintType
    {
        /// <summary>
        /// These member names match BelretecAlignmentEntityConstraintType, but the numbers differ:
        /// Fixed is 1 here and 289 there. A cast between the two enums therefore yields an
        /// undefined value, so map them by name instead.
        /// </summary>
        belretecProfileEntityFixed = 1,
        belretecProfileEntityFloat = 2,
        belretecProfileEntityFree = 3,
        belretecProfileEntityInvalid = 4
    }
    [Guid("E932027F-008B-4186-8DF9-3D5372B7DC57")]
    [TypeIdentifier("E932008F-008B-4186-8DF9-3D5372B7DC57", "Autodesk.BELRETEC.Interop.Land.BelretecDisplayOrientation")]
    public enum BelretecDisplayOrientation
    {
        /// <summary>
        /// A view kind passed as an integer code. Plan is 1, so default(BelretecDisplayOrientation)
        /// is 0 and matches no member.
        /// </summary>
        belretecDisplayOrientationPlan = 1,
        belretecDisplayOrientationModel = 2,
        belretecDisplayOrientationProfile = 3,
        belretecDisplayOrientationSection = 4
    }
    [Guid("E932026C-008B-4186-8DF9-3D5372B7DC57")]
    [TypeIdentifier("E932008F-008B-4186-8DF9-3D5372B7DC57", "Autodesk.BELRETEC.Interop.Land.BelretecDrawingUnitType")]
    public enum BelretecDrawingUnitType
    {
        /// <summary>
        /// As in the other enums, numbering starts at 1, so a zero-initialized field holds no valid
        /// unit.
        /// </summary>
        belretecDrawingUnitFeet = 1,
        belretecDrawingUnitMeters = 2,
        belretecDrawingUnitMillimeters = 3,
        belretecDrawingUnitCentimeters = 4,
        belretecDrawingUnitDecimeters = 5,
        belretecDrawingUnitInches = 6
    }
    [Guid("E932023D-008B-4186-8DF9-3D5372B7DC57")]
    [TypeIdentifier("E932008F-008B-4186-8DF9-3D5372B7DC57", "Autodesk.BELRETEC.Interop.Land.BelretecSurfaceType")]
    public enum BelretecSurfaceType
    {
        /// <summary>
        /// Member names keep their aecck prefix, unlike the belretec prefix used elsewhere. Only
        /// the integer values reach native code.
        /// </summary>
        aecckGridSurface = 1,
        aecckTinSurface = 2,
        aecckGridVolumeSurface = 3,
        aecckTinVolumeSurface = 4
    }
}
