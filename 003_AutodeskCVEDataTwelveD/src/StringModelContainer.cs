/*
 * Owns the models found in one exchange file and the single FormatReader used both to scan the
 * file and to read elements. Scan parses the file structure and adds the model hierarchy; the
 * caller then selects elements, and ReadSelected reads each selected element through the same
 * reader. ReadSelected reports progress through OnProgress and records failures on the element
 * instead of throwing. Scan must come before ReadSelected, because the selection counts come from
 * the scanned elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Autodesk.CVE.Data.TwelveD
{
    public class StringModelContainer : IDisposable
    {
        // *********************************************************************
        // Private Fields 
        // *********************************************************************
        List<StringModel> _models;
        /// <summary>
        /// One reader serves Scan and every element read, so parser state carries from one call to
        /// the next.
        /// </summary>
        readonly FormatReader _reader = new FormatReader();

        // *********************************************************************
        // Events 
        // *********************************************************************
        public event EventHandler<ReadProgressEventArgs> OnProgress;

        // *********************************************************************
        // Public Properties 
        // *********************************************************************
        public IList<StringModel> Models {get { return _models; } }
        public FormatReader Reader { get { return _reader; } }
        /// <summary>
        /// Sums the per-model counts, each of which walks that model's elements.
        /// </summary>
        public int NumberOfSelectedElements { get { return _models.Sum(model => model.SelectedElementCount); } }

        public StringModel this[int index]
        {
            get
            {
                // Valid indexes run from 0 to Count - 1.
                if (index >= _models.Count || index < 0)
                    throw new TwelveDFormatException(Localizer.GetString("ExceptionModelDimensionOutOfBounds"), TwelveDFormatExceptionReason.Model);
                return _models[index]; 
            }
        }

        // *********************************************************************
        // Constructors 
        // *********************************************************************
        public StringModelContainer()
        {
            Initialize();
        }

        // *********************************************************************
        // Methods 
        // *********************************************************************
        public void Initialize()
        {
            _models = new List<StringModel>();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Disposes each model but leaves them in the list.
            if (disposing)
            {
                foreach(var model in _models)
                    model.Dispose();
            }
        }

        public void Cleanup()
        {
            foreach (var model in _models)
                model.Cleanup();
        }

        public StringModel GetModel(string name)
        {
            // Ordinal, case-insensitive match; returns the first of duplicate names, or null when
            // none match.
            return _models.FirstOrDefault(mdl => (string.Compare(mdl.Name, name, StringComparison.OrdinalIgnoreCase)) == 0);
        }

        public void Scan()
        {
            // Cleanup only clears element attributes, so the list is emptied before a Scan adds
            // the new hierarchy.
            Cleanup();
            _models.Clear();
            _reader.Parser.ParseRoot();
            foreach(var model in _reader.Parser.GetModelHierarchy())
                _models.Add(model);
        }

        public int ReadSelected(BuildTargetType buildTarget)
        {
            var selectedCount = NumberOfSelectedElements;
            float fPercent = 0;
            // Percentage step per element; with 0 selected elements it becomes float infinity, the
            // loops do nothing and only the two bracketing events are raised.
            float percentPerElement = 100.0f / selectedCount;

            if (OnProgress != null)
            {
                // Start and end events carry a null model, a null element and 0.
                OnProgress(this, new ReadProgressEventArgs(null, null, 0));
            }

            var nAccepted = 0;
            var i = 0;
            foreach (var mdl in _models.Where(m => m.SelectedElementCount > 0))
            {
                foreach (var elm in mdl.Elements.Where(e => e.IsSelected))
                {
                    // fPercent moves to the whole percentage reached and then one past it each time
                    // i times the step exceeds it, so there is at most one report per element and
                    // per percent; with 4 selected elements the step is 25 and reports go out at
                    // i = 1, 2, 3 carrying 25, 50 and 75.
                    if (i * percentPerElement > fPercent)
                    {
                        fPercent = (float)Math.Floor(i * percentPerElement);
                        if (OnProgress != null)
                        {
                            OnProgress(this, new ReadProgressEventArgs(mdl, elm, (int)fPercent));
                        }
                        fPercent++;
                    }

                    bool ok = false;
                    try
                    {
                        // Any exception is caught and its message stored on the element, so one
                        // failing element does not stop the rest.
                        ok = elm.Read(_reader, buildTarget);
                    }
                    catch (TwelveDFormatException ex)
                    {
                        elm.ErrorCondition = ex.Message;
                        elm.IsValidRead = false;
                    }
                    catch (Exception ex)
                    {
                        elm.ErrorCondition = ex.Message;
                        elm.IsValidRead = false;
                    }
                    // ok stays false after an exception, so every failure path ends with
                    // IsValidRead false and only successful reads are counted.
                    if (ok)
                    {
                        elm.IsValidRead = true;
                        nAccepted++;
                    }
                    else
                        elm.IsValidRead = false;
                    i++;
                }
            }
            if (OnProgress != null)
            {
                OnProgress(this, new ReadProgressEventArgs(null, null, 0));
            }
            return nAccepted;
        }
    }
}
