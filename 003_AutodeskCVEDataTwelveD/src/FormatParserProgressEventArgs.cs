using System;

namespace Autodesk.CVE.Data.TwelveD
{
  /// <summary>
  /// Provides information about the progress of reading a string model or element from a file.
  /// </summary>
  public class FormatParserProgressEventArgs : System.EventArgs
  {

    /// <summary>
    /// Line.
    /// </summary>
    public int Line { get; private set; }

    /// <summary>
    /// Column.
    /// </summary>
    public int Column { get; private set; }

    /// <summary>
    /// Position.
    /// </summary>
    public int Position { get; private set; }

    /// <summary>
    /// Percentage.
    /// </summary>
    public int Percentage { get; private set; }

    /// <summary>
    /// Creates a new instance of this class.
    /// </summary>
    /// <param name="line">The line.</param>
    /// <param name="column">The column.</param>
    /// <param name="position">The position.</param>
    /// <param name="percentage">The percentage complete.</param>
    public FormatParserProgressEventArgs(int line, int column, int position, int percentage)
    {
      Line = line;
      Column = column;
      Position = position;
      Percentage = percentage;
    }
  }
}
