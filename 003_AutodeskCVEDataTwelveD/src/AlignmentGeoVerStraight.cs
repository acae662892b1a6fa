namespace Autodesk.CVE.Data.TwelveD
{
  /// <summary>
  /// Specifies a vertical alignment.
  /// </summary>
  public class AlignmentGeoVerStraight : AlignmentGeoVer
  {
    /// <summary>
    /// Specifies the vertical alignment type.
    /// </summary>
    public override AlignmentGeoVerType VerticalType => AlignmentGeoVerType.Straight;
  }
}
