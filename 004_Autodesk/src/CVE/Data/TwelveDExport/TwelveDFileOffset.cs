namespace Autodesk.CVE.Data.TwelveDExport
{
    /// <summary>
    /// Where an option's text starts in a 12d file: its line number and its offset from the start of the file.
    /// </summary>
    public class TwelveDFileOffset
    {
        public long LineNumber { get; set; }

        public long FileOffset { get; set; }
    }
}
