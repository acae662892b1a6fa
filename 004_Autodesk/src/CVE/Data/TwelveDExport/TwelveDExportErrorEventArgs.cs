using System;

namespace Autodesk.CVE.Data.TwelveDExport
{
    /// <summary>
    /// Data concerning an error which occurred during export to 12d geometry
    /// </summary>
    [Serializable]
    public class TwelveDExportErrorEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Gets the line number at which the error occurred, if any
        /// </summary>
        public long LineNumber { get; private set; }
        /// <summary>
        /// Gets the error's communicable complaint to the user
        /// </summary>
        public string ErrorCondition { get; private set; }
        /// <summary>
        /// Gets the model thrown by which the error was encountered
        /// </summary>
        public string ModelName { get; private set; }
        /// <summary>
        /// Gets the label thrown by which the error was encountered
        /// </summary>
        public string LabelName { get; private set; }

        /// <summary>
        /// Gets the type of element thrown by which the error was encountered
        /// </summary>
        public TwelveDElementType ElementType { get; private set; }

        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="errorCondition"></param>
        /// <param name="lineNumber"></param>
        public TwelveDExportErrorEventArgs( string errorCondition, long lineNumber )
        {
            this.ErrorCondition = errorCondition;
            this.LineNumber = lineNumber;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="errorCondition"></param>
        /// <param name="modelName"></param>
        /// <param name="labelName"></param>
        /// <param name="elementType"></param>
        public TwelveDExportErrorEventArgs( string errorCondition, string modelName, string labelName, TwelveDElementType elementType )
        {
            this.ErrorCondition = errorCondition;
            this.LineNumber = 0;
            this.ModelName = modelName;
            this.LabelName = labelName;
            this.ElementType = elementType;
        }
        #endregion
    }
}
