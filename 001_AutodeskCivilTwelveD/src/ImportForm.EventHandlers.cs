/*
 * Handles the import dialog's events: selecting and deselecting string elements by type, by name
 * mask or all at once, showing or hiding invalid models and elements, opening a source file,
 * editing options and running the import. Most selection handlers branch on _tscbSelection: index
 * 0 works on the single _selectedModel, any other index works across every model. Handlers that
 * touch one model then refresh its check state and status text. Opening a file records its paths
 * in Gio, rejects some text encodings and rescans only when the options changed or no models are
 * listed yet. The import handler reads, test-builds and builds the selected elements, then reports
 * errors and offers the log.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

using Autodesk.CVE.Data.TwelveD;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Properties = Autodesk.Civil.TwelveDExport.Properties;

namespace Autodesk.Civil.TwelveD
{
    public partial class ImportForm : Form
    {
        /// <summary>
        /// Selects the elements of the type picked in _tscbElementType. The localized combo text is
        /// turned back into an element type before matching, so the combo's items must be names
        /// that conversion understands.
        /// </summary>
        private void _tsbSelectElementsByType_Click(object sender, EventArgs e)
        {
            // Index 0 limits the action to the highlighted model. With no model highlighted,
            // nothing happens.
            if (_tscbSelection.SelectedIndex == 0) // model
            {
                if (_selectedModel != null)
                {
                    // The final argument is passed straight to SelectElements. The mask and
                    // select-all handlers pass named image-index constants in that position
                    // instead.
                    SelectElements(
                        _selectedModel,
                        _tscbElementType.SelectedItem.ToString().StringElementTypeFromLocalizedName(),
                        true,
                        3);
                    // After the check state changes, the model's row and the status bar are
                    // updated for the same model.
                    UpdateModelSelectionStatus(_selectedModel);
                    StatusModelDetails(_selectedModel);
                }
            }
            else // all
            {
                // This overload takes no model, so it applies the type match across all models. No
                // model status refresh follows in this branch.
                SelectElements(
                    _tscbElementType.SelectedItem.ToString().StringElementTypeFromLocalizedName(),
                    true,
                    3);
            }
        }

        /// <summary>
        /// Mirrors the select-by-type handler with false instead of true, clearing the matching
        /// elements' selection.
        /// </summary>
        private void _tsbDeselectElementsByType_Click(object sender, EventArgs e)
        {
            if (_tscbSelection.SelectedIndex == 0) // model
            {
                if (_selectedModel != null)
                {
                    SelectElements(
                        _selectedModel,
                        _tscbElementType.SelectedItem.ToString().StringElementTypeFromLocalizedName(),
                        false,
                        2);
                    UpdateModelSelectionStatus(_selectedModel);
                    StatusModelDetails(_selectedModel);
                }
            }
            else // all
            {
                SelectElements(
                    _tscbElementType.SelectedItem.ToString().StringElementTypeFromLocalizedName(),
                    false,
                    2);
            }
        }

        /// <summary>
        /// An empty mask does nothing, so an empty field never selects or deselects everything.
        /// </summary>
        private void _tsbSelectElementsByMask_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(_tstbElementMask.Text))
            {
                if (_tscbSelection.SelectedIndex == 0) // model
                {
                    if (_selectedModel != null)
                    {
                        // ImageIndexElementOkSelected is the row icon given to elements this mask
                        // selects.
                        SelectElements(_selectedModel, _tstbElementMask.Text, true, ImageIndexElementOkSelected);
                        UpdateModelSelectionStatus(_selectedModel);
                        StatusModelDetails(_selectedModel);
                    }
                }
                else // all
                {
                    SelectElements(_tstbElementMask.Text, true, ImageIndexElementOkSelected);
                }
            }
        }

        /// <summary>
        /// Mirrors the select-by-mask handler. Matching elements are deselected and get the
        /// ImageIndexElementOk icon back.
        /// </summary>
        private void _tsbDeselectElementsByMask_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(_tstbElementMask.Text))
            {
                if (_tscbSelection.SelectedIndex == 0) // selected
                {
                    if (_selectedModel != null)
                    {
                        SelectElements(_selectedModel, _tstbElementMask.Text, false, ImageIndexElementOk);
                        UpdateModelSelectionStatus(_selectedModel);
                        StatusModelDetails(_selectedModel);
                    }
                }
                else // all
                {
                    SelectElements(_tstbElementMask.Text, false, ImageIndexElementOk);
                }
            }
        }

        /// <summary>
        /// Toggles between showing and hiding models whose IsValid is false. _hideBadModels holds
        /// the current state, and the toolbar image is switched so that it shows that state.
        /// </summary>
        private void _tsbHideBadModels_Click(object sender, EventArgs e)
        {
            if (_hideBadModels) // show bad models
            {
                // BeginUpdate and EndUpdate bracket the loop so the list redraws once, not once
                // for each added row.
                _lvModels.BeginUpdate();
                // Only invalid models are added here. Valid ones are assumed to be in the list
                // already.
                foreach (StringModel mdl in _modelContainer.Models)
                {
                    if (!mdl.IsValid)
                    {
                        _lvModels.Items.Add(GetModelListItem(mdl));
                    }
                }
                _lvModels.EndUpdate();
                _hideBadModels = false;
                _tsbHideBadModels.Image = Properties.Resources.Invalid_Show;
            }
            else // hide bad models
            {
                _lvModels.BeginUpdate();
                foreach (StringModel mdl in _modelContainer.Models)
                {
                    if (!mdl.IsValid)
                    {
                        // Rows are removed by the item that GetModelListItem returns for each
                        // invalid model.
                        _lvModels.Items.Remove(GetModelListItem(mdl));
                    }
                }
                _lvModels.EndUpdate();
                _hideBadModels = true;
                _tsbHideBadModels.Image = Properties.Resources.Invalid_Hide;
            }
        }

        /// <summary>
        /// Like the model toggle, but for the highlighted model's elements. An element counts as
        /// bad if it is invalid or unsupported.
        /// </summary>
        private void _tsbHideBadElements_Click(object sender, EventArgs e)
        {
            if (_hideBadElements) // show elements
            {
                // With no model highlighted, the list is left alone, but the flag and the icon
                // still flip. A later model selection is then filled under the new setting.
                if (_selectedModel != null)
                {
                    _lvElements.BeginUpdate();
                    foreach (StringElement elm in _selectedModel.Elements)
                    {
                        if (!elm.IsValid || !elm.IsSupported)
                        {
                            _lvElements.Items.Add(GetElementListItem(elm));
                        }
                    }
                    _lvElements.EndUpdate();
                }
                _hideBadElements = false;
                _tsbHideBadElements.Image = Properties.Resources.Invalid_Show;
            }
            else // hide elements
            {
                if (_selectedModel != null)
                {
                    _lvElements.BeginUpdate();
                    foreach (StringElement elm in _selectedModel.Elements)
                    {
                        if (!elm.IsValid || !elm.IsSupported)
                        {
                            _lvElements.Items.Remove(GetElementListItem(elm));
                        }
                    }
                    _lvElements.EndUpdate();
                }
                _hideBadElements = true;
                _tsbHideBadElements.Image = Properties.Resources.Invalid_Hide;
            }
        }

        /// <summary>
        /// Selects every element of the highlighted model. The handler for the strings-in-model
        /// menu item does the same.
        /// </summary>
        private void _miSelectAllElements_Click(object sender, EventArgs e)
        {
            if (_selectedModel != null)
            {
                SelectElements(_selectedModel, true, ImageIndexElementOkSelected);
                UpdateModelSelectionStatus(_selectedModel);
                StatusModelDetails(_selectedModel);
            }
        }

        private void _miDeselectAllElements_Click(object sender, EventArgs e)
        {
            if (_selectedModel != null)
            {
                SelectElements(_selectedModel, false, ImageIndexElementOk);
                UpdateModelSelectionStatus(_selectedModel);
                StatusModelDetails(_selectedModel);
            }
        }

        /// <summary>
        /// Same behaviour as _miSelectAllElements_Click, reached from another menu item.
        /// </summary>
        private void _miSelectAllStringsInModel_Click(object sender, EventArgs e)
        {
            if (_selectedModel != null)
            {
                SelectElements(_selectedModel, true, ImageIndexElementOkSelected);
                UpdateModelSelectionStatus(_selectedModel);
                StatusModelDetails(_selectedModel);
            }
        }

        private void _miDeselectAllStringsInModel_Click(object sender, EventArgs e)
        {
            if (_selectedModel != null)
            {
                SelectElements(_selectedModel, false, ImageIndexElementOk);
                UpdateModelSelectionStatus(_selectedModel);
                StatusModelDetails(_selectedModel);
            }
        }

        /// <summary>
        /// Selects elements in every model through the overload that takes neither a model nor a
        /// filter. No per-model status refresh follows.
        /// </summary>
        private void _miSelectAllModels_Click(object sender, EventArgs e)
        {
            SelectElements(true, ImageIndexElementOkSelected);
        }

        private void _miDeselectAllModels_Click(object sender, EventArgs e)
        {
            SelectElements(false, ImageIndexElementOk);
        }

        /// <summary>
        /// Sorting is handed to _lvSortModels by the clicked column index.
        /// </summary>
        private void _lvModels_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            _lvSortModels.Sort(e.Column);
        }

        /// <summary>
        /// A double click flips the whole highlighted model: a selected model is fully deselected,
        /// otherwise it is fully selected.
        /// </summary>
        private void _lvModels_DoubleClick(object sender, EventArgs e)
        {
            if (_selectedModel != null)
            {
                if (_selectedModel.IsSelected)
                {
                    SelectElements(_selectedModel, false, ImageIndexElementOk);
                }
                else
                {
                    SelectElements(_selectedModel, true, ImageIndexElementOkSelected);
                }
                UpdateModelSelectionStatus(_selectedModel);
                StatusModelDetails(_selectedModel);
            }
        }

        /// <summary>
        /// Keeps _selectedModel in step with the highlighted row. No highlighted row clears the
        /// status bar, the model reference and the element list.
        /// </summary>
        private void _lvModels_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_lvModels.SelectedItems.Count == 0)
            {
                StatusClear();
                _selectedModel = null;
                _lvElements.Items.Clear();
            }
            else
            {
                // The row's Tag carries the model. If the Tag is not a StringModel, _selectedModel
                // becomes null and the element list is not refilled.
                _selectedModel = _lvModels.SelectedItems[0].Tag as StringModel;
                if (_selectedModel != null)
                {
                    PopulateElementsList(_selectedModel);
                    // For an invalid model the status bar shows its error text instead of its
                    // details.
                    if (!_selectedModel.IsValid)
                    {
                        _statusLabel.Text = _selectedModel.ErrorCondition;
                        switch (_selectedModel.Status)
                        {
                            // An empty model, or one whose elements are all unsupported, is shown
                            // in blue. Every other invalid status is shown in red.
                            case StringModelStatus.Empty:
                            case StringModelStatus.AllUnsupported:
                                _statusLabel.ForeColor = Color.Blue;
                                break;
                            default:
                                _statusLabel.ForeColor = Color.Red;
                                break;
                        }
                    }
                    else
                    {
                        StatusModelDetails(_selectedModel);
                    }
                }
            }
        }

        private void _lvElements_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            _lvSortElements.Sort(e.Column);
        }

        /// <summary>
        /// Runs before a row's check state changes. e.CurrentValue is the state before the click,
        /// and e.NewValue is the state about to be applied.
        /// </summary>
        private void _lvElements_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Set while the code fills the list, so setting check boxes from code does not change
            // element selection or icons.
            if (_updatingElements)
            {
                return;
            }

            ListViewItem lvi = _lvElements.Items[e.Index];
            StringElement se = lvi.Tag as StringElement;
            if (se == null)
            {
                return;
            }

            // Invalid or unsupported elements can never be checked. Overriding NewValue cancels
            // the user's tick.
            if (!se.IsValid || !se.IsSupported)
            {
                e.NewValue = CheckState.Unchecked;
            }
            else
            {
                // Element selection follows the check box. The row icon moves one index up on
                // selection and one down on deselection, so each unselected icon must sit directly
                // before its selected one.
                if (e.CurrentValue == CheckState.Unchecked)
                {
                    se.IsSelected = true;
                    lvi.ImageIndex++;
                }
                else if (e.CurrentValue == CheckState.Checked)
                {
                    se.IsSelected = false;
                    lvi.ImageIndex--;
                }
                // Only the model-level status is refreshed here. The status bar details are left
                // as they are.
                UpdateModelSelectionStatus(_selectedModel);
            }
        }

        /// <summary>
        /// While an import runs, _allowFormClosing is false and the dialog is forced back to the
        /// first tab.
        /// </summary>
        private void _tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_allowFormClosing)
            {
                _tabControl.SelectedIndex = 0;
                return;
            }

            // when returning from networks/alignments, update the scanned data (in case something changed)
            if (_tabControl.SelectedIndex == 0)
            {
                // Nothing has been opened yet, so there is nothing to rescan.
                string sourceDataFileName = Gio.OptionsImport.SourceDataFileName;
                if (string.IsNullOrEmpty(sourceDataFileName))
                {
                    return;
                }
                string selectedFileName = Gio.OptionsImport.SelectedFileName;
                if (string.IsNullOrEmpty(selectedFileName))
                {
                    return;
                }

                // The current control values are combined with the existing file names, so
                // RequiresScan compares the options alone.
                ImportOptions newOptions = GetImportOptions();
                newOptions.SourceDataFileName = sourceDataFileName;
                newOptions.SelectedFileName = selectedFileName;
                
                // pointless rescanning if there are no changes
                if (!Gio.OptionsImport.RequiresScan(newOptions))
                {
                    return;
                }

                // A rescan replaces the stored options, scans again, refills the model list and
                // highlights the first model, which fills the element list.
                _importOptions = newOptions;
                Gio.OptionsImport = _importOptions;
                StartScan();
                PopulateModelsList();

                if (_lvModels.Items.Count > 0)
                {
                    _lvModels.Items[0].Selected = true;
                    _lvModels.Select();
                }
            }
        }

        /// <summary>
        /// Warns when the name holds a character from the listed set or is empty. Focus is not
        /// held, and the text is left unchanged.
        /// </summary>
        private void _tbDefaultModelName_Leave(object sender, EventArgs e)
        {
            // The set is '<', '>', '/', '\\', '"', ';', ':', '?', '*', '|', ',', '=' and the
            // single quote. For example, "A/B" gives a warning, while "A_B" does not.
            if (_tbDefaultModelName.Text.IndexOfAny(new char[] { '<', '>', '/', '\\', '"', ';', ':', '?', '*', '|', ',', '=', '\'' }) != -1)
            {
                MessageBox.Show(Localizer.GetString("AskDefaultModelNameIllegalChars"), Localizer.GetString("SUITabOptions"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            if (string.IsNullOrEmpty(_tbDefaultModelName.Text))
            {
                MessageBox.Show(Localizer.GetString("AskDefaultModelNameEmpty"), Localizer.GetString("SUITabOptions"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void _tbDefaultStringName_Leave(object sender, EventArgs e)
        {
            if (_tbDefaultStringName.Text.IndexOfAny(new char[] { '<', '>', '/', '\\', '"', ';', ':', '?', '*', '|', ',', '=', '\'' }) != -1)
            {
                MessageBox.Show(Localizer.GetString("AskDefaultStringNameIllegalChars"), Localizer.GetString("SUITabOptions"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            if (string.IsNullOrEmpty(_tbDefaultStringName.Text))
            {
                MessageBox.Show(Localizer.GetString("AskDefaultStringNameEmpty"), Localizer.GetString("SUITabOptions"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// F1 help opens the same help as the Help button. Setting Handled stops the event from
        /// reaching parent controls.
        /// </summary>
        private void ImportForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ShowHelp();
            hlpevent.Handled = true;
        }

        /// <summary>
        /// Lets the user pick a source file. A .12daz archive is validated and extracted, and the
        /// extracted file becomes the scan source while the archive stays the selected file name.
        /// </summary>
        private void _tsbOpen_Click(object sender, EventArgs e)
        {
            // FilterIndex is 1-based: 2 is pre-selected when the last type used was .12daz
            // (matched ignoring case), otherwise 1.
            OpenFileDialog ofd = new OpenFileDialog()
            {
                InitialDirectory = Gio.SelectedFilePath,
                DefaultExt = Gio.SelectedFileType,
                Title = Localizer.GetString("OFDImportFile"),
                Filter = Localizer.GetString("OFDFilter"),
                FilterIndex = string.Compare(Gio.SelectedFileType, ".12daz", true) == 0 ? 2 : 1

            };

            if (ofd.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            if (string.Compare(Path.GetExtension(ofd.FileName), ".12daz", true) == 0)
            {
                // valid stays false unless the archive passes validation and extraction returns a
                // non-empty path. Either failure shows the same error.
                bool valid = false;
                if (validate12dZipArchiveFile(ofd.FileName))
                {
                    string path = extract12dZipArchiveFile(ofd.FileName);
                    if (!string.IsNullOrEmpty(path))
                    {
                        Gio.SourceDataFileName = path;
                        valid = true;
                    }
                }
                if (!valid)
                {
                    MessageBox.Show(this,
                        Localizer.GetString("ErrInvalidArchiveFile"),
                        Localizer.GetString("SUIImportFormCaption"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }
            }
            else
            {
                Gio.SourceDataFileName = ofd.FileName;
            }

            // SourceDataFileName is the file that is read, and SelectedFileName is what the user
            // picked. For a plain file these are the same path.
            ImportOptions newOptions = GetImportOptions();
            newOptions.SourceDataFileName = Gio.SourceDataFileName;
            newOptions.SelectedFileName = ofd.FileName;
            // The Gio file fields are written before the encoding check, so a rejected file still
            // sets the starting folder and type for the next Open dialog.
            Gio.SelectedFileName = ofd.FileName;
            Gio.SelectedFilePath = Path.GetDirectoryName(ofd.FileName);
            Gio.SelectedFileType = Path.GetExtension(ofd.FileName);

            // The encoding detected from the source file's byte order mark is stored in Gio.
            // UTF-7, UTF-8 and UTF-32 results each stop the open with their own message, and any
            // other result continues.
            Gio.FileEncoding = AnalyseBom(newOptions.SourceDataFileName);
            if (Gio.FileEncoding == Encoding.UTF7)
            {
                MessageBox.Show(this,
                    Localizer.GetString("ErrInvalidFileEncodingUTF7"),
                    Localizer.GetString("SUIImportFormCaption"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }
            if (Gio.FileEncoding == Encoding.UTF8)
            {
                MessageBox.Show(this,
                    Localizer.GetString("ErrInvalidFileEncodingUTF8"),
                    Localizer.GetString("SUIImportFormCaption"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }
            if (Gio.FileEncoding == Encoding.UTF32)
            {
                MessageBox.Show(this,
                    Localizer.GetString("ErrInvalidFileEncodingUTF32"),
                    Localizer.GetString("SUIImportFormCaption"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            // A scan runs when the new options need one, or when the model list is empty. The
            // second case still scans on first open, so its messages are still shown.
            if (_importOptions.RequiresScan(newOptions)
                    || _lvModels.Items.Count == 0) ///< first time message should still be displayed
            {
                this.Text = Localizer.GetString("SUIImportFormCaption") + " : " + Path.GetFileName(Gio.SelectedFileName);
                _importOptions = newOptions;
                Gio.OptionsImport = _importOptions;
                _tabControl.SelectedIndex = 0;
                // A failed scan leaves the caption and options updated but skips filling the
                // lists.
                if (!StartScan()) 
                {
                    return;
                }
                PopulateModelsList();
                if (_lvModels.Items.Count > 0)
                {
                    _lvModels.Items[0].Selected = true;
                    _lvModels.Select();
                }

                // view log button colours
                int invalidElements = _modelContainer.Models.SelectMany(mdl => mdl.Elements)
                        .Count(elm => !elm.IsValid);
                _btnViewLog.Enabled = false;
                _btnViewLog.ForeColor = System.Drawing.SystemColors.ControlText;
                _btnViewLog.BackColor = System.Drawing.SystemColors.Control;
                if (_modelContainer.Reader.Parser.BadTokens.Count > 0 || invalidElements > 0)
                {
                    _btnViewLog.Enabled = true;
                    _btnViewLog.ForeColor = System.Drawing.Color.DarkRed;
                    _btnViewLog.BackColor = System.Drawing.Color.LightSalmon;
                }
            }
        }

        /// <summary>
        /// Runs the import: validates the options, checks the layer table file, reads and
        /// test-builds the selected elements, builds them, then reports the result.
        /// </summary>
        private void _btnImport_Click(object sender, EventArgs e)
        {
            if (!ValidateOptions())
            {
                return;
            }

            // A missing layer configuration file only asks the user. Answering Yes goes on with
            // the import.
            if (!File.Exists(Gio.OptionsImport.LayerMatcher.ConfigurationFile))
            {
                if (MessageBox.Show(
                    Localizer.GetString("SUIWarningImporterMissingTableFile"),
                    Localizer.GetString("SUIWarningImporter"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
            }

            // save options
            ImportOptionsToRegistry();

            // process
            if (_modelContainer.NumberOfSelectedElements == 0)
            {
                MessageBox.Show(
                    Localizer.GetString("ErrSelectionErrorNoneSelected"),
                    Localizer.GetString("ErrSelectionErrorCaption"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            // The options are read once more from the controls and become the ones the read and
            // build use.
            Gio.OptionsImport = GetImportOptions();

            // Clearing the lists, disabling controls, blocking tab changes and removing the
            // options and networks tabs keeps the user from changing selection or options during
            // the build.
            _lvModels.Items.Clear();
            _lvElements.Items.Clear();
            EnableSelectionControls(false);
            EnableProcessControls(false);
            _allowFormClosing = false;
            _tabControl.TabPages.Remove(_tabPageOptions);
            _tabControl.TabPages.Remove(_tabPageNetworks);

            // run the build
            StatusClear();
            // The reading message is given the number of selected elements.
            _statusLabel.Text = string.Format(Localizer.GetString("MSGReadingStrings"), _modelContainer.NumberOfSelectedElements);

            // Read and populate object model
            Read();

            // run a build test on the selected elements to filter out unbuildables
            foreach (StringElement elm in from c in
                                             (from mdl in _modelContainer.Models
                                              from elm in mdl.Elements
                                              select (mdl, elm))
                                          where (c.elm.IsValidRead && c.elm.IsSelected)
                                          select c.elm)
            {
                if (!elm.CanBuild(BuildTargetType.AutodeskCivil3D))
                {
                    elm.IsValid = false;
                }
            }

            // Build object model
            Build();

            Gio.ActiveEditor.WriteMessage(string.Format(System.Globalization.CultureInfo.InvariantCulture, "\n" + Localizer.GetString("MSGImportFinished") + "\n", Gio.SelectedFileName));
            _statusLabel.Text = string.Format(Localizer.GetString("MSGImportFinished"), Gio.SelectedFileName);

            // close the dialog if there were no errors

            bool closeDialog = false;

            // view log button colours
            int invalidElements = _modelContainer.Models.SelectMany(mdl => mdl.Elements)
                    .Count(elm => !elm.IsValid || !elm.IsValidRead);
            if (_modelContainer.Reader.Parser.BadTokens.Count > 0 || _buildFailureCount > 0 || invalidElements > 0)
            {
                _btnViewLog.Enabled = true;
                _btnViewLog.ForeColor = System.Drawing.Color.DarkRed;
                _btnViewLog.BackColor = System.Drawing.Color.LightSalmon;

                string message = "";
                // Errors take priority over warnings. For example, 2 invalid elements and 1 build
                // failure out of 10 selected fill the errors message with 3 and 10. With no
                // errors, only bad tokens can reach here, and their count fills the warnings
                // message.
                if (invalidElements + _buildFailureCount > 0)
                {
                    message += string.Format(Localizer.GetString("SUIMsgImportCompleteWithErrors"), invalidElements + _buildFailureCount, _modelContainer.NumberOfSelectedElements) + "\n";
                }
                else // if elements had warnings, but overall import was completed
                {
                    message += string.Format(Localizer.GetString("SUIMsgImportCompleteWithWarnings"), _modelContainer.Reader.Parser.BadTokens.Count) + "\n";

                }

                // Answering Yes opens the error log at once. In both cases the dialog stays open
                // afterwards.
                if (MessageBox.Show(
                    message + Localizer.GetString("SUIMsgSeeLogQuestion"),
                    Localizer.GetString("SUIImportFormCaption"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    new ImportErrorsForm(_modelContainer).ShowDialog(this);
                }
            }
            else
            {
                MessageBox.Show(
                    string.Format(Localizer.GetString("SUIMsgImportComplete"), _modelContainer.NumberOfSelectedElements),
                    Localizer.GetString("SUIImportFormCaption"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                closeDialog = true;
            }

            // Cancel stays enabled and is relabelled Close, as the lists and the model container
            // are cleared after every run.
            _btnCancel.Enabled = true;
            _btnCancel.Text = Localizer.GetString("SUIButtonClose");
            _lvModels.Items.Clear();
            _lvElements.Items.Clear();
            _modelContainer.Cleanup();

            // A full collection is forced after the container cleanup, and pending finalizers are
            // allowed to finish before the dialog may close.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            // close dialog if no errors
            if (closeDialog)
            {
                this.Close();
            }
        }

        private void _btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// After confirmation, the controls go back to their defaults and their enabled states are
        /// refreshed. The resulting options then replace the stored ones and are written to the
        /// registry.
        /// </summary>
        private void _btnReset_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(
                    Localizer.GetString("AskResetOptionsToDefaults"),
                    Localizer.GetString("SUITabOptions"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes)
            {
                InitializeOptions();
                EnableDisableOptionControls();
                _importOptions = GetImportOptions();
                ImportOptionsToRegistry();
            }
        }

        /// <summary>
        /// The label's Tag holds the full folder path, and its Text holds a copy shortened with a
        /// path ellipsis to fit the label width.
        /// </summary>
        private void _btnSetPointFileFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog()
            {
                ShowNewFolderButton = true,
                Description = Localizer.GetString("FBTitleDefaultPointFileFolder")
            };
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                _lblPointFilesFolder.Tag = fbd.SelectedPath;
                _lblPointFilesFolder.Text = PathShortener(fbd.SelectedPath, _lblPointFilesFolder.Width, _lblPointFilesFolder.Font, TextFormatFlags.PathEllipsis);
            }
            // The options are rebuilt and published to Gio even when the dialog was cancelled.
            _importOptions = GetImportOptions();
            Gio.OptionsImport = _importOptions;
        }

        /// <summary>
        /// The dialog opens in the folder of the path already held in the label's Tag. Tag must
        /// therefore hold a path string before this handler runs.
        /// </summary>
        private void _btnLayersLoad_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog()
            {
                DefaultExt = Localizer.GetString("OFDDefaultLayerMaskExtension"),
                Title = Localizer.GetString("OFDLoadLayerMask"),
                Filter = Localizer.GetString("OFDLayerMaskFilter"),
                FilterIndex = 0,
                InitialDirectory = Path.GetDirectoryName(_lblLayerLabelMaskFile.Tag.ToString())
            };

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                _lblLayerLabelMaskFile.Tag = ofd.FileName;
                _lblLayerLabelMaskFile.Text = PathShortener(ofd.FileName, _lblLayerLabelMaskFile.Width, _lblLayerLabelMaskFile.Font, TextFormatFlags.PathEllipsis);
            }
            // Whether or not a file was chosen, the options are rebuilt and the layer list view is
            // refilled from the layer matcher.
            _importOptions = GetImportOptions();
            _importOptions.LayerMatcher.FillListView(_lvLayerMasks);
            Gio.OptionsImport = _importOptions;
        }

        /// <summary>
        /// Opens the layer configuration file with the application the shell associates with it.
        /// The handler waits for that program to exit, then reloads the layer list from the
        /// options.
        /// </summary>
        private void _btnLayersEdit_Click(object sender, EventArgs e)
        {
            try
            {
                Process p = new Process() 
                    { StartInfo = { FileName = Gio.OptionsImport.LayerMatcher.ConfigurationFile, UseShellExecute = true } };
                p.Start();
                p.WaitForExit();
                _importOptions = GetImportOptions();
                _importOptions.LayerMatcher.FillListView(_lvLayerMasks);
                Gio.OptionsImport = _importOptions;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this,
                    ex.Message,
                    Localizer.GetString("SUIImportFormCaption"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the error log for whatever _modelContainer holds at the moment of the click.
        /// </summary>
        private void _btnViewLog_Click(object sender, EventArgs e)
        {
            new ImportErrorsForm(_modelContainer).ShowDialog(this);
        }

        /// <summary>
        /// Each layer and site radio button only refreshes which option controls are enabled. The
        /// option values are read later by GetImportOptions.
        /// </summary>
        private void _rbLayersFromVariables_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisableOptionControls();
        }

        private void _rbLayersAssign_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisableOptionControls();
        }

        private void _rbLayersFromLabels_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisableOptionControls();
        }

        private void _rbSitesFromVariables_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisableOptionControls();
        }

        private void _rbSitesAssign_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisableOptionControls();
        }

        private void _rbSitesSiteless_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisableOptionControls();
        }
    }
}
