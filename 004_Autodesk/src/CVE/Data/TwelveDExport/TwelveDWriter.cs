/*
 * Writes every model in the data to one exchange file in two passes: the first pass writes only
 * horizontal alignment elements, and the second writes everything else. In each pass, a model
 * header comes before that model's elements. WriteData opens the file, writes the header comments,
 * runs both passes and closes the file, so all element output goes through one shared stream
 * writer. Each element receives the upper-case flag just before it writes itself, and a progress
 * event is raised for each element with a running percentage. If writing stops early, CloseFile
 * and Dispose release the writer and stream.
 */
using System;
using Autodesk.CVE.Data.TwelveDExport;
using System.IO;
using System.Text;

namespace Autodesk.CVE.Data.TwelveDExport
{
    /// <summary>
    /// A writer class to write a 12d file to the specified output file name. 
    /// </summary>
    public class TwelveDWriter : IDisposable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TwelveDWriter()
        {
            // Upper case is on unless a caller clears the flag, and both constructors set the same
            // default.
            ExportUpperCase = true; // default to upper case output
        }

        /// <summary>
        /// Constructor, accepting output filename
        /// </summary>
        /// <param name="fileName">Output filename</param>
        public TwelveDWriter(string fileName)
        {
            ExportUpperCase = true; // default to upper case output
            FileName = fileName;
        }

        /// <summary>
        /// This object is created once and never replaced, so callers fill its models through Data
        /// before calling WriteData.
        /// </summary>
        private readonly TwelveDData _data = new TwelveDData();
        /// <summary>
        /// Both handles stay null between writes, because OpenFile sets them and CloseFile clears
        /// them.
        /// </summary>
        private FileStream _fileStream;
        private StreamWriter _fileWriter;

        /// <summary>
        /// TwelveD file name to write data to. Must be set
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// The data to write to the FileName
        /// </summary>
        public TwelveDData Data
        { get { return _data; } }

        /// <summary>
        /// Flag for exporting  data to output in all upper case.
        /// </summary>
        public bool ExportUpperCase { get; set; }

        /// <summary>
        /// Flag for including string labels lookup table in 12d, default false
        /// </summary>
        public bool UseStringLabelTable { get; set; }

        /// <summary>
        /// Flag for if Unicode encoding should be used, default false.
        /// </summary>
        public bool IsUnicodeMode { get; set; }

        /// <summary>
        /// Override to allow adding header comments at the beginning of the 12d file (only used when writing files)
        /// </summary>
        public string FileHeaderComments { get; set; }

        /// <summary>
        /// X coordinate shift.
        /// Default shift value is 0.
        /// </summary>
        public double CoordinateShiftX { get; set; }

        /// <summary>
        /// Y coordinate shift.
        /// Default shift value is 0.
        /// </summary>
        public double CoordinateShiftY { get; set; }

        /// <summary>
        /// Raised synchronously once per written element, with the running percentage of all
        /// elements.
        /// </summary>
        public event EventHandler<TwelveDExportProgressEventArgs> OnWriteProgress;

        private void OpenFile()
        {
            CreateFileStream();

            if (IsUnicodeMode)
            {
                // The 128 is the writer's buffer size in characters. UTF-16 output keeps non-ASCII
                // names, and StreamWriter writes a byte-order mark at the start of the new file.
                _fileWriter = new StreamWriter(_fileStream, Encoding.Unicode, 128);
            }
            else
            {
                // ASCII encoding replaces any character outside 7-bit ASCII with a question mark.
                _fileWriter = new StreamWriter(_fileStream, Encoding.ASCII, 128);
            }

            if (_fileWriter == null)
            {
                throw new TwelveDException(Localizer.GetString("ExceptionFileOpenFailed") + this.FileName, TwelveDErrorReason.TwelveDReader);
            }
        }

        private void CreateFileStream()
        {
            // FileMode.Create replaces an existing file of the same name, and a null FileName
            // makes FileStream throw.
            _fileStream = new FileStream(FileName, FileMode.Create, FileAccess.Write);
            if (_fileStream == null)
            {
                throw new TwelveDException(Localizer.GetString("ExceptionFileOpenFailed") + this.FileName, TwelveDErrorReason.TwelveDReader);
            }
        }

        /// <summary>
        /// Close a previously opened file.
        /// File will be closed if an error occurs or ends without error.
        /// Always necessary to complete file operation and avoid locked files
        /// </summary>
        public void CloseFile()
        {
            // The writer is closed before the stream so that its buffered text is flushed. Both
            // fields are nulled, so calling this twice is harmless.
            if (_fileWriter != null)
            {
                _fileWriter.Close();
                _fileWriter = null;
            }

            if (_fileStream != null)
            {
                _fileStream.Close();
                _fileStream = null;
            }
        }

        /// <summary>
        /// IDisposable implementation. Close files on dispose.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// There is no finalizer, so only the disposing path does any work.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                CloseFile();
            }
        }

        private void FireWriteProgressEvent(int percentage, string modelName, string elementName)
        {
            // Copying the delegate first prevents a null call if a handler is removed between the
            // check and the call.
            var handler = OnWriteProgress;
            if (handler != null)
            {
                // Only the percentage and the names carry data, and the second value is always
                // zero here.
                handler(this, new TwelveDExportProgressEventArgs(percentage, 0L, modelName, elementName));
            }
        }

        private void WriteTwelveDHeader(TwelveDModel model)
        {
            // The model name is trimmed, and a blank line separates the header from the first
            // element.
            var header = string.Format("model \"{0}\"\r\n\r\n", model.Name.Trim());
            _fileWriter.Write(header);
        }

        public void WriteData()
        {
            // Counts the elements of all models so that each written element adds an equal share
            // of 100. For example, with four elements in total the events report 25, 50, 75 and
            // 100.
            int totalElementCount = 0;
            for (int modelIndex = 0; modelIndex < _data.ModelCount; modelIndex++)
            {
                totalElementCount += _data[modelIndex].ElementCount;
            }

            // used for calculating writing progress
            var currentCount = 0;

            OpenFile();
            // A null header comment writes nothing, because StreamWriter ignores a null string.
            _fileWriter.Write(this.FileHeaderComments);

            // must write horizontal alignments first and other element types second
            for (int modelIndex = 0; modelIndex < _data.ModelCount; modelIndex++)
            {
                var twelveDModel = _data[modelIndex];

                // Models without horizontal alignments get no header in this pass, so no empty
                // model block is written.
                if (!twelveDModel.HasHorizontalAlignments)
                {
                    // model has no horizontal alignments
                    continue;
                }

                WriteTwelveDHeader(twelveDModel);

                for (int elementIndex = 0; elementIndex < twelveDModel.ElementCount; elementIndex++)
                {
                    var twelveDElement = twelveDModel[elementIndex];
                    // Each element is handled in exactly one pass: horizontal alignments here, and
                    // all other elements in the second loop.
                    if (twelveDElement.ElementType != TwelveDElementType.TwelveDSuperAlignmentStringHorizontal)
                    {
                        continue;
                    }

                    // The percentage is worked out from the count of written elements, so the
                    // last element reports exactly 100.
                    currentCount++;
                    FireWriteProgressEvent((int)(currentCount * 100L / totalElementCount), twelveDModel.Name, twelveDElement.Name);

                    // The flag is set on each element right before it writes, so a change to
                    // ExportUpperCase between calls to WriteData takes effect.
                    twelveDElement.OutputUpperCase = ExportUpperCase;
                    twelveDElement.Write(_fileWriter);
                }
            }

            for (int modelIndex = 0; modelIndex < _data.ModelCount; modelIndex++)
            {
                var twelveDModel = _data[modelIndex];

                if (!twelveDModel.HasOtherThanHorizontalAlignments)
                {
                    // model has only horizontal alignments
                    continue;
                }

                // A model holding both kinds of element gets a second header here, so it appears
                // as two model blocks in the file.
                WriteTwelveDHeader(twelveDModel);

                for (int elementIndex = 0; elementIndex < twelveDModel.ElementCount; elementIndex++)
                {
                    var twelveDElement = twelveDModel[elementIndex];
                    // skip horizontal alignments, already done them
                    if (twelveDElement.ElementType == TwelveDElementType.TwelveDSuperAlignmentStringHorizontal)
                    {
                        continue;
                    }

                    currentCount++;
                    FireWriteProgressEvent((int)(currentCount * 100L / totalElementCount), twelveDModel.Name, twelveDElement.Name);

                    twelveDElement.OutputUpperCase = ExportUpperCase;
                    twelveDElement.Write(_fileWriter);
                }
            }

            // Closing flushes the remaining buffer. If an element write throws, the file stays
            // open until CloseFile or Dispose is called.
            CloseFile();
        }
    }
}
