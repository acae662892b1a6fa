namespace Autodesk.CVE.Data.TwelveD
{
  /// <summary>
  /// Specifies a vertical parabola.
  /// </summary>
  public class AlignmentGeoVerParabola : AlignmentGeoVer
  {
    /// <summary>
    /// Chainage reading is disabled or enabled.
    /// </summary>
    /// <remarks>
    /// When <b>true</b>, the value contained in <see cref="Chainage" /> is read
    /// from <b>12d</b> strings.  Otherwise, it is calculated during serialization.
    /// The default value is <b>false</b>.
    /// </remarks>
    public bool ReadChainage { get; set; }

    /// <summary>
    /// Chainage.
    /// </summary>
    public double Chainage { get; set; }

    /// <summary>
    /// Height reading is disabled or enabled.
    /// </summary>
    /// <remarks>
    /// When <b>true</b>, the value contained in <see cref="Height" /> is read
    /// from <b>12d</b> strings.  Otherwise, it is calculated during serialization.
    /// The default value is <b>false</b>.
    /// </remarks>
    public bool ReadHeight { get; set; }

    /// <summary>
    /// Height.
    /// </summary>
    public double Height { get; set; }

    /// <summary>
    /// Specifies the vertical alignment type.
    /// </summary>
    public override AlignmentGeoVerType VerticalType => AlignmentGeoVerType.Parabola;
  }
}
