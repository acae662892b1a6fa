using System;

namespace Autodesk.CVE.Data.TwelveDExport
{
    /// <summary>
    /// Data concerning the location and progress of a 12d export
    /// </summary>
    [Serializable]
    public class TwelveDExportProgressEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Gets the line number at which the error occurred, if any
        /// </summary>
        public long LineNumber { get; private set; }
        /// <summary>
        /// Gets the model thrown by which the error was encountered
        /// </summary>
        public string ModelName { get; private set; }
        /// <summary>
        /// Gets the element thrown by which the error was encountered
        /// </summary>
        public string ElementName { get; private set; }
        /// <summary>
        /// Gets the percentage thrown by which the error was encountered
        /// </summary>
        public int Percentage { get; private set; }

        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="percentage"></param>
        /// <param name="lineNumber"></param>
        public TwelveDExportProgressEventArgs( int percentage, long lineNumber )
        {
            this.Percentage = percentage;
            this.LineNumber = lineNumber;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="percentage"></param>
        /// <param name="lineNumber"></param>
        /// <param name="modelName"></param>
        /// <param name="elementName"></param>
        public TwelveDExportProgressEventArgs( int percentage, long lineNumber, 
            string modelName, string elementName )
        {
            this.Percentage = percentage;
            this.LineNumber = lineNumber;
            this.ModelName = modelName;
            this.ElementName = elementName;
        }
        #endregion
    }
}
