using System.Diagnostics;

namespace Autodesk.CVE.Data.TwelveD
{
    /// <summary>
    /// Represents an individual token within a 12D format file.
    /// </summary>
    [DebuggerDisplay("Kind={Kind}, SpecificKind={SpecificKind}", Name = "{RawValue}")]
    public class FormatToken
    {
        /// <summary>
        /// Gets the general kind of token (a type of token).
        /// </summary>
        public FormatTokenKind Kind { get; private set; }

        /// <summary>
        /// Gets the specific kind of token (an instance of a token).
        /// </summary>
        public FormatTokenKind SpecificKind { get; set; }

        /// <summary>
        /// Gets the raw token value as a string (if applicable).
        /// </summary>
        public string RawValue { get; set; }

        /// <summary>
        /// Gets this token as a numerical value (if applicable).
        /// </summary>
        public double NumericalValue { get; set; }

        /// <summary>
        /// Gets this token as a boolean value (if applicable).
        /// </summary>
        public bool BooleanValue { get; set; }

        /// <summary>
        /// Gets the line where this token was found within the format file.
        /// </summary>
        public int Line { get; private set; }

        /// <summary>
        /// Gets the column (location in line) within the format file where this token started.
        /// </summary>
        public int Column { get; private set; }

        /// <summary>
        /// Gets the absolute character position within the format file
        /// where this token is located (zero-based index).
        /// </summary>
        public int Position { get; private set; }

        /// <summary>
        /// Gets whether this token is unexpected.
        /// </summary>
        public bool IsUnexpected { get; set; }

        /// <summary>
        /// Gets whether this token failed to convert to another value (if applicable).
        /// </summary>
        public bool FailedConversion { get; set; }

        /// <summary>
        /// Gets the error condition of this token.
        /// </summary>
        public string ErrorCondition { get; set; }

        /// <summary>
        /// Gets whether the token kind can be be converted into its string representation.
        /// </summary>
        /// <remarks>
        /// All tokens which got this far would have been brought about 
        /// by the tokenizer deconstructing a string in that direction.
        /// </remarks>
        public bool IsKindStringConvertible
        {
            get
            {
                return Kind == FormatTokenKind.Word ||
                       Kind == FormatTokenKind.QuotedString ||
                       Kind == FormatTokenKind.Number;
            }
        }

        public bool IsKindStringWord
        {
            get
            {
                return Kind == FormatTokenKind.Word ||
                       Kind == FormatTokenKind.QuotedString;
            }
        }

        /// <summary>
        /// Constructs the token.
        /// </summary>
        /// <param name="kind">The kind of token represented.</param>
        /// <param name="line">The token's line location in the format file.</param>
        /// <param name="column">The token's column location in the format file.</param>
        /// <param name="position">The token's absolute position in the input stream.</param>
        /// <remarks>
        /// This version is used for tokens that cannot contain a raw value.
        /// </remarks>
        public FormatToken( FormatTokenKind kind, int line, int column, int position )
        {
            Initialize( kind, FormatTokenKind.Unknown, null, line, column, position );
        }

        /// <summary>
        /// Constructs the token.
        /// </summary>
        /// <param name="kind">The kind of token represented.</param>
        /// <param name="specificKind">The specific type of token represented.</param>
        /// <param name="line">The token's line location in the format file.</param>
        /// <param name="column">The token's column location in the format file.</param>
        /// <param name="position">The token's absolute position in the input stream.</param>
        /// <remarks>
        /// This version is used for tokens that cannot contain a raw value.
        /// </remarks>
        public FormatToken( FormatTokenKind kind, FormatTokenKind specificKind, int line, int column, int position )
        {
            Initialize( kind, specificKind, null, line, column, position );
        }

        /// <summary>
        /// Constructs the token.
        /// </summary>
        /// <param name="kind">The kind of token represented.</param>
        /// <param name="rawValue">The token's raw value.</param>
        /// <param name="line">The token's line location in the format file.</param>
        /// <param name="column">The token's column location in the format file.</param>
        /// <param name="position">The token's absolute position in the input stream.</param>
        /// <remarks>
        /// This version is used for tokens that can contain a raw value.
        /// </remarks>
        public FormatToken( FormatTokenKind kind, string rawValue, int line, int column, int position )
        {
            Initialize( kind, FormatTokenKind.Unknown, rawValue, line, column, position );
        }

        /// <summary>
        /// Constructs the token.
        /// </summary>
        /// <param name="kind">The kind of token represented.</param>
        /// <param name="specificKind">The specific type of token represented.</param>
        /// <param name="rawValue">The token's raw value.</param>
        /// <param name="line">The token's line location in the format file.</param>
        /// <param name="column">The token's column location in the format file.</param>
        /// <param name="position">The token's absolute position in the input stream.</param>
        /// <remarks>
        /// This version is used for tokens that can contain a raw value.
        /// </remarks>
        public FormatToken( FormatTokenKind kind, FormatTokenKind specificKind, string rawValue, int line, int column, int position )
        {
            Initialize( kind, specificKind, rawValue, line, column, position );
        }

        private void Initialize( FormatTokenKind kind, FormatTokenKind specificKind, string rawValue, int line, int column, int position )
        {
            this.Kind = kind;
            this.SpecificKind = specificKind;
            this.RawValue = rawValue;
            this.Line = line;
            this.Column = column;
            this.Position = position;
        }

        /// <summary>
        /// Converts the token to a numerical value (when possible).
        /// </summary>
        /// <returns>true if successful; false otherwise.</returns>
        public bool ConvertToNumericalValue()
        {
            double val = 0;

            if ( !double.TryParse( RawValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out val ) )
            {
                FailedConversion = true;
                return false;
            }

            NumericalValue = val;
            return true;
        }

        /// <summary>
        /// Converts the token to a boolean value (when possible).
        /// </summary>
        /// <returns>true if successful; false otherwise.</returns>
        public bool ConvertToBooleanValue()
        {
            if ( !ConvertToNumericalValue() )
                return false;

            switch ( (int)NumericalValue )
            {
                case 0:
                    BooleanValue = false;
                    return true;

                case 1:
                    BooleanValue = true;
                    return true;

                default:
                    FailedConversion = true;
                    return false;
            }
        }
    } // public class
} // namespace
