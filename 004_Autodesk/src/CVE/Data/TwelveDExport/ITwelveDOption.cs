namespace Autodesk.CVE.Data.TwelveDExport
{
	/// <summary>
	/// Base interface for Element options
	/// </summary>
	/// <remarks>
    /// Options are specified for each element in the 12d import/export
    /// </remarks>
    public interface ITwelveDOption
    {
        #region Properties

        /// <summary>
        /// File offsets of the option text on its first line
        /// </summary>
        TwelveDFileOffset Offset{ get; }
        #endregion
    }
}
