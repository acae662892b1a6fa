using System;
using System.Text;

namespace Autodesk.CVE.Data.TwelveD
{
    public class FormatReader
    {
        /// <summary>
        /// Gets the Parser.
        /// </summary>
        public FormatParser Parser => _parser;
        private FormatParser _parser;

        /// <summary>
        /// Create the Parser to use to read the 12d Model file.
        /// </summary>
        /// <param name="fileName">Full path to the 12d Model file.</param>
        /// <param name="useMemory">(Default true) if tokens can be stored in memory.</param>
        /// <param name="ignoreWhitespace">(Default true) if whitespace tokens will be ignored.</param>
        /// <param name="ignoreEndOfLine">(Default true) if end of line tokens will be ignored.</param>
        /// <param name="ignoreComments">(Default true) if comments will be ignored.</param>
        /// <param name="ignoreAttributes">(Default true) if attribute tokens will be ignored.</param>
        /// <param name="ignoreOrphans">(Default true) if orphan tokens will be ignored.</param>
        /// <param name="ignoreNameless">(Default true) if nameless blocks will be ignored.</param>
        /// <param name="ignoreDuplicates">(Default true) if duplicate blocks will be ignored.</param>
        /// <param name="storeTokens">(Default true) if tokens will be stored.</param>
        /// <param name="maxBadTokens">(Default 25) the maximum number of bad tokens allowed.</param>
        /// <param name="defaultNull">(Default double min value) default null z value.</param>
        /// <param name="defaultZ">(Default 0) default z value used when 3 numbers are provided in the coordinate block.</param>
        /// <param name="defaultColor">(Default since v14) the model default color. Will be set on each point that doesn't have a color. Written 12d models contain a model default color of -1 which is no color.</param>
        /// <param name="defaultStyle">(Default since v14) the model default style. Will be set on each point that doesn't have a color. Written 12d models contain a model default style of 0 which is the default style.</param>
        /// <param name="orphanModelName">(Default Unassigned Data) the name to give the orphaned data.</param>
        /// <param name="stringName">(Default Data) the name to give the string.</param>
        /// <param name="enableDebug">(Default false) whether to print to the console debug messages.</param>
        public void CreateParser(string fileName, bool useMemory, bool ignoreWhitespace, bool ignoreEndOfLine, bool ignoreComments, bool ignoreAttributes, bool ignoreOrphans, bool ignoreNameless, bool ignoreDuplicates, bool storeTokens, int maxBadTokens, double defaultNull, double defaultZ, String defaultColor, string defaultStyle, string orphanModelName, string stringName, bool enableDebug, Encoding encoding)
        {
            _parser = new FormatParser(fileName, useMemory, ignoreWhitespace, ignoreEndOfLine, ignoreComments, ignoreAttributes, ignoreOrphans, ignoreNameless, ignoreDuplicates, storeTokens, maxBadTokens, defaultNull, defaultZ, defaultColor, defaultStyle, orphanModelName, stringName, enableDebug, encoding);
        }
    }
}
