using System;

namespace Autodesk.CVE.Data.TwelveD
{
  /// <summary>
  /// Provides information about the progress of optimizing a surface.
  /// </summary>
  [Serializable()]
  public class TriangleOptimizerEventArgs : System.EventArgs
  {
    /// <summary>
    /// Name of the model.
    /// </summary>
    public string ModelName { get; private set; }
    /// <summary>
    /// Name of the element.
    /// </summary>
    public string ElementName { get; private set; }

    /// <summary>
    /// Current number of points.
    /// </summary>
    public int CurrentPoints { get; private set; }

    /// <summary>
    /// Total number of points in the DTM.
    /// </summary>
    public int TotalPoints { get; private set; }
    /// <summary>
    /// Creates a new instance of this class.
    /// </summary>
    /// <param name="modelName">The name of the model.</param>
    /// <param name="elementName">The name of the element.</param>
    /// <param name="currentPoints">The current number of points.</param>
    /// <param name="totalPoints">The total number of points.</param>
    public TriangleOptimizerEventArgs(string modelName, string elementName, int currentPoints , int totalPoints)
    {
      ModelName = modelName;
      ElementName = elementName;
      CurrentPoints = currentPoints;
      TotalPoints = totalPoints;
    }
  }
}
