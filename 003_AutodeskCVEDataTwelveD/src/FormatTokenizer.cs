using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Autodesk.CVE.Data.TwelveD
{
    /// <summary>
    /// This class cuts the 12d Model file into discrete pieces for processing.
    /// </summary>
    public class FormatTokenizer
    {
        public string FileName { get; private set; }
        private const Char EndOfFileCharacter = '\0';
        private CreateTokenDelegate _createToken;
        private CreateSanitizedTokenDelegate _createSanitizedToken;
        private LookAheadDelegate _lookAhead;
        private ConsumeDelegate _consume;

        private string _data;
        private StreamReader _streamReader;
        private bool _useMemoryTokenizer;
        private bool _ignoreWhiteSpace;
        private bool _ignoreEndOfLine;
        private Encoding _encoding;
        private bool _ignoreComments;
        private readonly Stack<int[]> _undoPositionStack = new();

        private int _currentColumn;
        private int _currentLine;
        private int _currentPosition;
        private int _savedColumn;
        private int _savedLine;
        private int _savedPosition;

        /// <summary>
        /// Construct the Format Tokenizer to default values.
        /// </summary>
        public FormatTokenizer()
        {
            _useMemoryTokenizer = true;
            _ignoreWhiteSpace = true;
            _ignoreEndOfLine = true;
            _ignoreComments = true;
            _encoding = Encoding.ASCII;
        }


        /// <summary>
        /// Initialize the format tokenizer.
        /// </summary>
        /// <param name="fileName">Full path to the 12d Model file.</param>
        /// <param name="useMemory">(Default true) if tokens can be stored in memory.</param>
        /// <param name="ignoreWhitespace">(Default true) if whitespace tokens will be ignored.</param>
        /// <param name="ignoreEndOfLine">(Default true) if end of line tokens will be ignored.</param>
        /// <param name="ignoreComments">(Default true) if comments will be ignored.</param>
        public void Initialize(string fileName, bool useMemory, bool ignoreWhitespace, bool ignoreEndOfLine, bool ignoreComments, Encoding encoding)
        {
            FileName = fileName;
            _ignoreWhiteSpace = ignoreWhitespace;
            _ignoreEndOfLine = ignoreEndOfLine;
            _ignoreComments = ignoreComments;
            _encoding = encoding;
            ResetPosition();
        }

        /// <summary>
        /// Start the tokenizer by reading only the data between the start and end tokens.
        /// </summary>
        /// <param name="start">Start token of the subset of the 12d Model FormatToken</param>
        /// <param name="end">End token of the subset of the 12d Model FormatToken</param>
        public void Start(FormatToken start, FormatToken end)
        {
            _undoPositionStack.Clear();
            ResetPosition();

            _createToken = CreateTokenFromMemory;
            _createSanitizedToken = CreateSanitizedTokenFromMemory;
            _lookAhead = LookAheadInMemory;
            _consume = ConsumeFromMemory;

            try
            {
                _streamReader = new StreamReader(FileName, _encoding);
            }
            catch (Exception exception)
            {
                throw new TwelveDFormatException(string.Format(Localizer.GetString("ExCannotCreateFileStream"), FileName), exception, TwelveDFormatExceptionReason.Tokenizer);
            }

            try
            {
                var count = end.Position - start.Position - 1;

                var buffer = new char[count];

                if (_encoding == Encoding.ASCII)
                {
                    _streamReader.BaseStream.Seek(start.Position + 1, SeekOrigin.Begin); //+ 1 as we did not record the { token type
                }
                else
                {
                    _streamReader.BaseStream.Seek(start.Position * 2 + 4, SeekOrigin.Begin); // + 4 as we did not record the { token type
                }

                _streamReader.Read(buffer, 0, count);
                _data = new string(buffer);
            }
            catch (Exception exception)
            {
                throw new TwelveDFormatException(string.Format(Localizer.GetString("ExFailedToReadEntireFile"), FileName), exception, TwelveDFormatExceptionReason.Tokenizer);
            }

            _streamReader.Close();
            _streamReader.Dispose();
        }

        /// <summary>
        /// Start the tokenizer by reading from the beginning.
        /// </summary>
        public void Start()
        {
            _undoPositionStack.Clear();
            ResetPosition();

            _createToken = CreateTokenFromMemory;
            _createSanitizedToken = CreateSanitizedTokenFromMemory;
            _lookAhead = LookAheadInMemory;
            _consume = ConsumeFromMemory;

            try
            {
                _streamReader = new StreamReader(FileName, _encoding);
            }
            catch (Exception exception)
            {
                throw new TwelveDFormatException(string.Format(Localizer.GetString("ExCannotCreateFileStream"), FileName), exception, TwelveDFormatExceptionReason.Tokenizer);
            }

            try
            {
                _data = _streamReader.ReadToEnd();
            }
            catch (Exception exception)
            {
                throw new TwelveDFormatException(string.Format(Localizer.GetString("ExFailedToReadEntireFile"), FileName), exception, TwelveDFormatExceptionReason.Tokenizer);
            }

            _streamReader.Close();
            _streamReader.Dispose();
        }

        /// <summary>
        /// Stop the tokenizer by reseting the position.
        /// </summary>
        public void Stop()
        {
            _data = string.Empty;
            _undoPositionStack.Clear();
        }

        /// <summary>
        /// Constructs a custom token using the specified token kind and value.
        /// </summary>
        private FormatToken CreateCustomToken(FormatTokenKind kind, string value)
        {
            return new FormatToken(kind, value, _savedLine, _savedColumn, _savedPosition);
        }

        private FormatToken CreateCustomToken(FormatTokenKind kind, FormatTokenKind specificKind, string value)
        {
            return new FormatToken(kind, specificKind, value, _savedLine, _savedColumn, _savedPosition);
        }

        /// <summary>
        /// Constructs a valueless token of the specified kind.
        /// </summary>
        private FormatToken CreateValuelessToken(FormatTokenKind kind)
        {
            return new FormatToken(kind, _savedLine, _savedColumn, _savedPosition);
        }

        private FormatToken CreateValuelessToken(FormatTokenKind kind, FormatTokenKind specificKind)
        {
            return new FormatToken(kind, specificKind, _savedLine, _savedColumn, _savedPosition);
        }

        /// <summary>
        /// Constructs a token from the in-memory string using the specified token kind.
        /// </summary>
        private FormatToken CreateTokenFromMemory(FormatTokenKind kind)
        {
            var value = _data.Substring(_savedPosition, _currentPosition - _savedPosition);
            return new FormatToken(kind, value, _savedLine, _savedColumn, _savedPosition);
        }

        /// <summary>
        /// Constructs a token from the in-memory string using the specified token kind and sanitizes special cases and trims quotes.
        /// </summary>
        private FormatToken CreateSanitizedTokenFromMemory(FormatTokenKind kind)
        {
            var value = _data.Substring(_savedPosition, _currentPosition - _savedPosition).Replace(@"\\", @"\").Replace("\\\"", "\"").Replace("\\t", "\t").Trim('"').Trim();
            return new FormatToken(kind, value, _savedLine, _savedColumn, _savedPosition);
        }

        /// <summary>
        /// Peeks at future characters in the in-memory string.
        /// </summary>
        private char LookAheadInMemory(int count)
        {
            if (_currentPosition + count < _data.Length)
                return _data[_currentPosition + count];

            return EndOfFileCharacter;
        }

        /// <summary>
        /// Records the current line, column, and position as the saved position.
        /// </summary>
        private void SavePosition()
        {
            _savedLine = _currentLine;
            _savedColumn = _currentColumn;
            _savedPosition = _currentPosition;
        }

        /// <summary>
        /// Resets the tokenizer's position to the beginning of the file.
        /// </summary>
        private void ResetPosition()
        {
            _undoPositionStack.Clear();
            _savedLine = _currentLine = 1; // Files begin at line 1.
            _savedColumn = _currentColumn = 1; // Lines begin at column 1.
            _savedPosition = _currentPosition = 0; // Files begin at position 0.
        }
        
        public void UndoStart()
        {
            // Save Tokenizer state for Undo.
            _undoPositionStack.Push([_savedLine, _savedColumn, _savedPosition, _currentLine, _currentColumn, _currentPosition]);
        }

        public void UndoEnd()
        {
            // Clear Tokenizer state.
            _undoPositionStack.Clear();
        }

        public void UndoNext()
        {
            // Undo Tokenizer state by 1 position.
            var previousPosition = _undoPositionStack.Pop();
            _savedLine = previousPosition[0];
            _savedColumn = previousPosition[1];
            _savedPosition = previousPosition[2];
            _currentLine = previousPosition[3];
            _currentColumn = previousPosition[4];
            _currentPosition = previousPosition[5];
        }

        public void UndoNextAll()
        {
            // Undo Tokenizer state by all positions.
            var count = _undoPositionStack.Count;
            for (var i = 0; i < count; i++)
            {
                UndoNext();
            }
        }

        /// <summary>
        /// Consumes the current character from the in-memory string.
        /// </summary>
        private char ConsumeFromMemory()
        {
            var currentCharacter = _data[_currentPosition];
            _currentPosition++;
            _currentColumn++;
            return currentCharacter;
        }

        /// <summary>
        /// Consumes all characters leading up to the end of the current line.
        /// </summary>
        private void ConsumeUptoEnd()
        {
            while (true)
            {
                var lookAheadValue = _lookAhead(0);
                switch (lookAheadValue)
                {
                    case '\0':
                    case '\r':
                    case '\n':
                        return;
                    default:
                        _consume();
                        break;
                }
            }
        }

        /// <summary>
        /// Consumes all whitespace and tabs.
        /// </summary>
        private void ConsumeAllWhitespace()
        {
            SavePosition();
            _consume();

            while (true)
            {
                var lookAheadValue = _lookAhead(0);
                if (lookAheadValue != ' ' && lookAheadValue != '\t')
                    break;

                _consume();
            }
        }

        /// <summary>
        /// Consumes a carriage return followed by a line feed.
        /// </summary>
        private void ConsumeLineReturn()
        {
            SavePosition();
            _consume();
            if (_lookAhead(0) == '\n')
            {
                _consume();
            }

            _currentLine++;
            _currentColumn = 1;
        }

        /// <summary>
        /// Consumes a single line feed.
        /// </summary>
        private void ConsumeNewLine()
        {
            SavePosition();
            _consume();
            _currentLine++;
            _currentColumn = 1;
        }

        /// <summary>
        /// Consumes a word.
        /// </summary>
        private void ConsumeWord()
        {
            SavePosition();
            _consume();

            while (true)
            {
                var lookAheadValue = _lookAhead(0);
                if (!char.IsLetterOrDigit(lookAheadValue) && lookAheadValue != '_')
                    return;

                _consume();
            }
        }

        
        /// <summary>
        /// Consumes a number
        /// </summary>
        private void ConsumeNumber()
        {
            var dot = false;
            SavePosition();
            _consume();

            while (true)
            {
                var lookAheadValue = _lookAhead(0);
                if (char.IsDigit(lookAheadValue))
                {
                    _consume();
                }
                else if (lookAheadValue == '.' && !dot)
                {
                    dot = true;
                    _consume();
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Consumes a number starting with a digit (0-9).
        /// Either a sub coordinate block id or an id number - otherwise it is unsupported.
        /// </summary>
        private FormatTokenKind ConsumeNumberOrWordStartingWithDigit()
        {
            var dot = false;
            var isWord = false;
            SavePosition();
            _consume();

            while (true)
            {
                var lookAheadValue = _lookAhead(0);
                if (char.IsDigit(lookAheadValue))
                {
                    _consume();
                }
                else if (lookAheadValue == '.' && !dot)
                {
                    dot = true;
                    _consume();
                }
                else if (char.IsLetter(lookAheadValue) || lookAheadValue == '_')
                {
                    isWord = true; // Encountered a letter - not a number.
                    _consume();
                }
                else
                {
                    break;
                }
            }

            return isWord ? FormatTokenKind.Word : FormatTokenKind.Number;
        }

        /// <summary>
        /// Consume a negative digit (-)
        /// </summary>
        private void ConsumeNegativeNumber()
        {
            var dot = false;
            while (true)
            {
                var lookAheadValue = _lookAhead(0);
                if (char.IsDigit(lookAheadValue))
                {
                    _consume();
                }
                else if (lookAheadValue == '.' && !dot)
                {
                    dot = true;
                    _consume();
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Consumes a number fractional number after consuming the full stop (.) - no leading zero fractional number.
        /// </summary>
        private void ConsumeNoLeadingZeroFractionalNumber()
        {
            while (true)
            {
                var lookAheadValue = _lookAhead(0);
                if (!char.IsDigit(lookAheadValue))
                {
                    return;
                }
                _consume();
            }
        }

        /// <summary>
        /// Consumes a quoted string.
        /// </summary>
        private void ConsumeQuotedString()
        {
            SavePosition();
            _consume();

            while (true)
            {
                var lookAheadValue = _lookAhead(0);
                if (lookAheadValue == '\0')  // No quote before End of File.
                    return;

                if (lookAheadValue == '\\') // Consume Escape character and check for escaped quote or backslash.
                {
                    _consume();
                    if (_lookAhead(0) == '"' || _lookAhead(0) == '\\')
                    {
                        _consume();
                    }
                }
                else if (lookAheadValue == '\r') // Carriage return followed by a line feed.
                {
                    _consume();
                    if (_lookAhead(0) == '\n')
                    {
                        _consume();
                    }
                    _currentLine++;
                    _currentColumn = 1;
                }else if (lookAheadValue == '\n') // Single line feed.
                {
                    _consume();
                    _currentLine++;
                    _currentColumn = 1;
                }
                else if (lookAheadValue == '"')
                {
                    _consume();
                    return; // End of string.
                }
                else
                {
                    _consume();
                }
            }
        }

        /// <summary>
        /// Retrieves the next token from the input.
        /// </summary>
        public FormatToken Next()
        {
            try
            {
                while (true)
                {
                    var lookAheadValue = _lookAhead(0);
                    switch (lookAheadValue)
                    {
                        case '"': 
                            ConsumeQuotedString();
                            return _createSanitizedToken(FormatTokenKind.QuotedString);
                        
                        case '-':  
                            SavePosition();
                            _consume(); // consume the '-' character.
                            if (char.IsDigit(_lookAhead(0))) // Next is a number.
                            {
                                ConsumeNegativeNumber();
                                return _createToken(FormatTokenKind.Number);
                            }
                            else if (_lookAhead(0) == '.' && char.IsDigit(_lookAhead(1)))
                            {
                                ConsumeNegativeNumber();
                                return _createToken(FormatTokenKind.Number);
                            }
                            else
                            {
                                return _createToken(FormatTokenKind.Symbol);
                            }
                        
                        case '.':
                            SavePosition();
                            _consume(); // consume the '.' character.
                            if (!char.IsDigit(_lookAhead(0))) return _createToken(FormatTokenKind.Symbol);
                        
                            ConsumeNoLeadingZeroFractionalNumber();
                            return _createToken(FormatTokenKind.Number);
                        
                        case '0':
                        case '1':
                        case '2':
                        case '3':
                        case '4':
                        case '5':
                        case '6':
                        case '7':
                        case '8':
                        case '9':
                            return _createToken(ConsumeNumberOrWordStartingWithDigit());
                        
                        case '\t':
                        case ' ':  
                            ConsumeAllWhitespace();
                            if (!_ignoreWhiteSpace) return CreateValuelessToken(FormatTokenKind.WhiteSpace, FormatTokenKind.WhiteSpace);
                            break;
                        
                        case '\n':        
                            ConsumeNewLine();
                            if (!_ignoreEndOfLine) return CreateValuelessToken(FormatTokenKind.EOL, FormatTokenKind.EOL);
                            break;
                        
                        case '\r':
                            ConsumeLineReturn();
                            if (!_ignoreEndOfLine) return CreateValuelessToken(FormatTokenKind.EOL, FormatTokenKind.EOL);
                            break;
                        
                        case EndOfFileCharacter:
                            return CreateValuelessToken(FormatTokenKind.EOF, FormatTokenKind.EOF);
                        
                        case '{':
                            SavePosition();
                            _consume();  // consume the '{' character.
                            return CreateValuelessToken(FormatTokenKind.DataBlockStart, FormatTokenKind.DataBlockStart);
                        
                        case '}':
                            SavePosition();
                            _consume();  // consume the '}' character.
                            return CreateValuelessToken(FormatTokenKind.DataBlockEnd, FormatTokenKind.DataBlockEnd);
                        
                        case '/':
                            SavePosition();
                            _consume();  // consume the '/' character.
                            if (_lookAhead(0) != '/') return _createToken(FormatTokenKind.Symbol);
                        
                            ConsumeUptoEnd();
                            if (_ignoreComments) break;
                        
                            return _createToken(FormatTokenKind.Comment);
                        
                        default:
                            if (char.IsLetter(lookAheadValue) || lookAheadValue == '_')
                            {
                                ConsumeWord();
                                return _createToken(FormatTokenKind.Word);
                            }

                            if (char.IsSymbol(lookAheadValue))
                            {
                                SavePosition();
                                _consume();  // consume the symbol character.
                                return _createToken(FormatTokenKind.Symbol);
                            }
                            SavePosition();
                            _consume();  // consume the unknown character.
                            return _createToken(FormatTokenKind.Unknown);
                    }
                }
            }
            catch (Exception exception)
            {
                throw new TwelveDFormatException(string.Format(Localizer.GetString("ExCannotGetNextToken"), _currentLine, _currentColumn), exception, TwelveDFormatExceptionReason.Tokenizer); 
            }
        }

        /// <summary>
        /// Peeks at the next token that would be retrieved by the next function, but without removing the token from the input.
        /// </summary>
        public FormatToken Peek()
        {
            var oldSavedLine = _savedLine;
            var oldSavedColumn = _savedColumn;
            var oldSavedPosition = _savedPosition;
            var oldCurrentLine = _currentLine;
            var oldCurrentColumn = _currentColumn;
            var oldCurrentPosition = _currentPosition;
            var result = Next();
            _savedLine = oldSavedLine;
            _savedColumn = oldSavedColumn;
            _savedPosition = oldSavedPosition;
            _currentLine = oldCurrentLine;
            _currentColumn = oldCurrentColumn;
            _currentPosition = oldCurrentPosition;
            return result;
        }

        /// <summary>
        /// Retrieves the next token within the depth.
        /// </summary>
        public FormatToken NextWithinDepth()
        {
            var depth = 0;
            FormatToken result;
            do
            {
                result = Next();
                switch (result.Kind)
                {
                    case FormatTokenKind.DataBlockStart:
                        depth++;
                        break;
                    case FormatTokenKind.DataBlockEnd:
                        depth--;
                        break;
                    case FormatTokenKind.EOF:
                        return result;
                    default:
                        break;
                }
            } while (depth != 0 || result.Kind == FormatTokenKind.DataBlockEnd); // Keep going until we exit the depth or if EOF.

            return result;
        }

        /// <summary>
        /// Retrieves the next data block end.'}'.
        /// </summary>
        public FormatToken NextDataBlockEnd()
        {
            var depth = 0;
            FormatToken result;
            while (true)
            {
                result = Next();
                switch (result.Kind)
                {
                    case FormatTokenKind.EOF:
                        return result;
                    case FormatTokenKind.DataBlockStart:
                        depth++;
                        break;
                    case FormatTokenKind.DataBlockEnd:
                        if (depth == 0) return result;
                        depth--;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Retrieves the next data block end with x depths more.
        /// </summary>
        public FormatToken NextDataBlockEnd(int depth)
        {
            FormatToken formatToken = null;
            for (var i = 0; i < (depth + 1); i++)
            {
                formatToken = NextDataBlockEnd();
                if (formatToken.Kind == FormatTokenKind.EOF) return formatToken;
            }

            return formatToken;
        }

        private delegate FormatToken CreateTokenDelegate(FormatTokenKind kind);

        private delegate FormatToken CreateSanitizedTokenDelegate(FormatTokenKind kind);

        private delegate Char LookAheadDelegate(int count);

        private delegate char ConsumeDelegate();        
    }
}
