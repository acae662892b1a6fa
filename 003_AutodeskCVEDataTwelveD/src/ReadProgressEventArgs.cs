using System;

namespace Autodesk.CVE.Data.TwelveD
{
  /// <summary>
  /// Provides information about the progress of reading a string model or element from a file.
  /// </summary>
  public class ReadProgressEventArgs : System.EventArgs
  {
    /// <summary>
    /// Current model being read.
    /// </summary>
    /// <remarks>
    /// This is <b>null</b> if the event was triggered while reading a string element.
    /// </remarks>
    public StringModel Model { get; private set; }

    /// <summary>
    /// Current element being read.
    /// </summary>
    /// <remarks>
    /// This is <b>null</b> if the event was triggered while reading a string model.
    /// </remarks>
    public StringElement Element { get; private set; }

    /// <summary>
    /// Percentage complete.
    /// </summary>
    public int Percentage { get; private set; }

    /// <summary>
    /// Creates a new instance of this class.
    /// </summary>
    /// <param name="model">The model being read.  This is <b>null</b> if the
    /// object being read is a string element.</param>
    /// <param name="element">The element being read.  This is <b>null</b> if the
    /// object being read is a string model.</param>
    /// <param name="percentage">The percentage complete.</param>
    /// <remarks>
    /// Only one parameter will be non-<b>null</b>.
    /// </remarks>
    public ReadProgressEventArgs(StringModel model, StringElement element, int percentage)
    {
      Model = model;
      Element = element;
      Percentage = percentage;
    }
  }
}
