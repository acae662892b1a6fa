namespace Autodesk.CVE.Data.TwelveDExport
{
    /// <summary>
    /// The option of one element: the name it is written under, and where its text starts.
    /// </summary>
    public class OptionString : ITwelveDOption
    {
        private readonly TwelveDFileOffset _offset = new TwelveDFileOffset();

        public OptionString(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public TwelveDFileOffset Offset
        {
            get { return _offset; }
        }
    }
}
