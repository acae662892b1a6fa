/*
 * Holds the control-handling part of the import form. It locks or unlocks groups of controls,
 * enables the layer and site option controls that match the checked radio buttons, fills every
 * caption from localized resources, and builds the grid context menu. When the form closes it
 * vetoes the close until _allowFormClosing is set; otherwise it saves the options to the registry,
 * deletes the extracted data file and zooms to extents. GetImportOptions reads the current state
 * of every option control into one new ImportOptions object. The RegKey helpers convert between
 * registry values and control state, and they pick combo box items by text when saved settings are
 * restored.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;

namespace Autodesk.Civil.TwelveD
{
    public partial class ImportForm : Form
    {
        #region Control Functions

        /// <summary>
        /// Turns the import button, every selection toolbar item and both list views on or off with
        /// one flag, so the whole selection area can be locked or unlocked as a group instead of
        /// control by control.
        /// </summary>
        private void EnableSelectionControls(bool flag)
        {
            _btnImport.Enabled = flag;

            _tsbSelectElementsByType.Enabled = flag;
            _tsbSelectElementsByMask.Enabled = flag;
            _tsbDeselectElementsByType.Enabled = flag;
            _tsbDeselectElementsByMask.Enabled = flag;
            _tsbHideBadElements.Enabled = flag;
            _tsbHideBadModels.Enabled = flag;
            _tstbElementMask.Enabled = flag;
            _tscbSelection.Enabled = flag;
            _tscbElementType.Enabled = flag;
            _toolStripLabelStrings.Enabled = flag;
            _toolStripLabelModels.Enabled = flag;
            _toolStripLabelStringName.Enabled = flag;

            _lvElements.Enabled = flag;
            _lvModels.Enabled = flag;
        }

        /// <summary>
        /// Enables or disables only Cancel and the Open toolbar button; it does not touch the
        /// selection controls, so callers pair it with EnableSelectionControls when they need both
        /// groups changed.
        /// </summary>
        private void EnableProcessControls(bool flag)
        {
            _btnCancel.Enabled = flag;
            _tsbOpen.Enabled = flag;
        }

        /// <summary>
        /// Works out which layer and site controls should be usable from the checked radio buttons.
        /// Each branch sets every control in its group, so switching radios never leaves a control
        /// from the previous choice enabled. If no radio in a group is checked, that group's
        /// controls keep whatever state they already had.
        /// </summary>
        private void EnableDisableOptionControls()
        {
            // Variables mode uses only the variables combo; the fixed-layer combo and all
            // label-mask controls (file label, mask list, Load, Edit) are disabled.
            if (_rbLayersFromVariables.Checked)
            {
                _cbLayerWithVariables.Enabled = true;
                _cbLayers.Enabled = false;
                _lblLayerLabelMaskFile.Enabled = false;
                _lvLayerMasks.Enabled = false;
                _btnLayersLoad.Enabled = false;
                _btnLayersEdit.Enabled = false;
            }
            else if (_rbLayersAssign.Checked)
            {
                _cbLayerWithVariables.Enabled = false;
                _cbLayers.Enabled = true;
                _lblLayerLabelMaskFile.Enabled = false;
                _lvLayerMasks.Enabled = false;
                _btnLayersLoad.Enabled = false;
                _btnLayersEdit.Enabled = false;
            }
            else if (_rbLayersFromLabels.Checked)
            {
                // Label mode is the only one that enables the mask file label, the mask list and
                // the Load and Edit buttons; both layer combos are disabled.
                _cbLayerWithVariables.Enabled = false;
                _cbLayers.Enabled = false;
                _lblLayerLabelMaskFile.Enabled = true;
                _lvLayerMasks.Enabled = true;
                _btnLayersLoad.Enabled = true;
                _btnLayersEdit.Enabled = true;
            }

            // The site group is decided on its own, independent of the layer choice above.
            // Siteless disables both site combos because no site name is needed.
            if (_rbSitesFromVariables.Checked)
            {
                _cbSiteWithVariables.Enabled = true;
                _cbSites.Enabled = false;
            }
            else if (_rbSitesAssign.Checked)
            {
                _cbSiteWithVariables.Enabled = false;
                _cbSites.Enabled = true;
            }
            else if (_rbSitesSiteless.Checked)
            {
                _cbSiteWithVariables.Enabled = false;
                _cbSites.Enabled = false;
            }
        }

        /// <summary>
        /// Replaces the text of every captioned control, column header, menu item and tooltip with
        /// a string looked up by resource key in Localizer. It also rebuilds the grid context menu
        /// and sets up the columns of both attribute grids, so it changes more than just labels.
        /// </summary>
        private void LocalizeUi()
        {
            Text = Localizer.GetString("SUIImportFormCaption");

            _btnImport.Text = Localizer.GetString("SUIButtonImport");
            _btnCancel.Text = Localizer.GetString("SUIButtonCancel");
            _btnHelp.Text = Localizer.GetString("SUIButtonHelp");
            _btnViewLog.Text = Localizer.GetString("SUIButtonViewLog");

            _tabPageOptions.Text = Localizer.GetString("SUITabOptions");
            _tabPageSelection.Text = Localizer.GetString("SUITabSelection");
            _tabPageNetworks.Text = Localizer.GetString("SUITabNetworks");

            _tsbOpen.Text = Localizer.GetString("SUIButtonOpen");
            _tsbHideBadElements.Text = Localizer.GetString("SUIButtonHideBadElements");
            _tsbHideBadModels.Text = Localizer.GetString("SUIButtonHideBadModels");
            _toolStripLabelStrings.Text = Localizer.GetString("SUILabelStrings");
            _toolStripLabelModels.Text = Localizer.GetString("SUILabelModels");
            _toolStripLabelStringName.Text = Localizer.GetString("SUILabelStringName");
            _toolStripLabelStringType.Text = Localizer.GetString("SUILabelStringType");
            _tsbSelectElementsByType.Text = Localizer.GetString("SUIButtonSelectElementsByType");
            _tsbDeselectElementsByType.Text = Localizer.GetString("SUIButtonDeselectElementsByType");
            _tsbSelectElementsByMask.Text = Localizer.GetString("SUIButtonSelectElementsByMask");
            _tsbDeselectElementsByMask.Text = Localizer.GetString("SUIButtonDeselectElementsByMask");
            _tscbSelection.ToolTipText = Localizer.GetString("SUIToolTipSelection");
            _tscbElementType.ToolTipText = Localizer.GetString("SUIToolTipElementType");
            _tstbElementMask.ToolTipText = Localizer.GetString("SUIToolTipSelectionMask");

            _chModelName.Text = Localizer.GetString("SUIColHeadModelName");
            _chModelElementCount.Text = Localizer.GetString("SUIColHeadModelElementCount");
            _chModelElementCountInvalid.Text = Localizer.GetString("SUIColHeadModelElementCountInvalid");
            _chElementName.Text = Localizer.GetString("SUIColHeadElementName");
            _chElementType.Text = Localizer.GetString("SUIColHeadElementType");

            _miSelectAllModels.Text = Localizer.GetString("SUIMenuItemSelectAllModels");
            _miDeselectAllModels.Text = Localizer.GetString("SUIMenuItemDeselectAllModels");
            _miSelectAllStringsInModel.Text = Localizer.GetString("SUIMenuItemSelectAllStringsInModel");
            _miDeselectAllStringsInModel.Text = Localizer.GetString("SUIMenuItemDeselectAllStringsInModel");
            _miSelectAllElements.Text = Localizer.GetString("SUIMenuItemSelectAllElements");
            _miDeselectAllElements.Text = Localizer.GetString("SUIMenuItemDeselectAllElements");

            _gbDefaultFolders.Text = Localizer.GetString("SUIDefaultFolders");
            _labelDefaultPointFileFolder.Text = Localizer.GetString("SUIPointFileDefaultFolder");
            _btnSetPointFileFolder.Text = Localizer.GetString("SUIButtonSet");
            _gbSites.Text = Localizer.GetString("SUISitesOptions");
            _rbSitesFromVariables.Text = Localizer.GetString("SUIRadioSitesPreModelPost");
            _rbSitesAssign.Text = Localizer.GetString("SUIRadioSiteAssign");
            _rbSitesSiteless.Text = Localizer.GetString("SUIRadioSiteSiteless");

            _gbPointStyleOptions.Text = Localizer.GetString("SUIPointStyleOptions");
            _labelPointStyle.Text = Localizer.GetString("SUILabelPointStyle");
            _labelPointLabelStyle.Text = Localizer.GetString("SUILabelPointLabelStyle");
            _labelFormatDescription.Text = Localizer.GetString("SUILabelFormatDescription");
            // This writes the default format description into the editable text box itself, not a
            // label, so any value placed in the box before this call is overwritten.
            _tbFormatDescription.Text = Localizer.GetString("DefaultFormatDescription");

            _gbLayers.Text = Localizer.GetString("SUILayerOptions");
            _rbLayersFromVariables.Text = Localizer.GetString("SUIRadioLayerPreModelPost");
            _rbLayersAssign.Text = Localizer.GetString("SUIRadioLayerAssign");
            _rbLayersFromLabels.Text = Localizer.GetString("SUIRadioLayerFromLabels");
            _btnLayersLoad.Text = Localizer.GetString("SUILayerButtonLoad");
            _btnLayersEdit.Text = Localizer.GetString("SUILayerButtonEdit");
            _chLayerLabelMask.Text = Localizer.GetString("SUILayerColumnMask");
            _chLayerLabelMaskName.Text = Localizer.GetString("SUILayerColumnLayerName");
            _chLayerLabelMaskColor.Text = Localizer.GetString("SUILayerColumnLayerColor");

            _gbOptions.Text = Localizer.GetString("SUIGroupImportOptions");
            _labelDefaultZ.Text = Localizer.GetString("SUIOptionsDefaultZ");
            _labelDefaultModelName.Text = Localizer.GetString("SUIOptionsDefaultModelName");
            _labelDefaultStringName.Text = Localizer.GetString("SUIOptionsDefaultStringName");
            _cbIgnoreDuplicateElements.Text = Localizer.GetString("SUIOptionIgnoreDuplicateStrings");
            _cbIgnoreOrphanElements.Text = Localizer.GetString("SUIOptionIgnoreOrhanStrings");
            _cbIgnoreNamelessElements.Text = Localizer.GetString("SUIOptionIgnoreNamelessStrings");
            _cbReportProgressCommandLine.Text = Localizer.GetString("SUIOptionReportCommandLine");
            _btnReset.Text = Localizer.GetString("SUIButtonReset");

            _gbSurfaces.Text = Localizer.GetString("SUISurfaceOptions");
            _rbSurfacesPrefixModelName.Text = Localizer.GetString("SUIRadioNamingPrefix");
            _rbSurfacesPostfixUniqueNumber.Text = Localizer.GetString("SUIRadioNamingPostfix");
            _rbSurfacesPrefixAndPostfix.Text = Localizer.GetString("SUIRadioNamingPrefixAndPostfix");
            _gbSurfaceCreation.Text = Localizer.GetString("SUISurfaceCreationOptions");
            _rbSurfacesFromPointFiles.Text = Localizer.GetString("SUIRadioSurfaceByPointFiles");
            _rbSurfacesFromBreaklines.Text = Localizer.GetString("SUIRadioSurfaceByBreaklines");
            _labelSurfaceDisplayStyle.Text = Localizer.GetString("SUILabelSurfaceDisplayStyle");
            _cbAddXRecords.Text = Localizer.GetString("SUIOptionAddXRecords");

            _gbAlignmentStyles.Text = Localizer.GetString("SUIAlignmentStyles");
            _labelAlignmentStyle.Text = Localizer.GetString("SUIAlignmentStyleLabel");
            _labelAlignmentLabelStyle.Text = Localizer.GetString("SUIAlignmentLabelStyleLabel");
            _labelAlignmentSpiralType.Text = Localizer.GetString("SUIAlignmentSpiralTypeLabel");
            _gbProfileStyles.Text = Localizer.GetString("SUIProfileStyles");
            _labelProfileStyle.Text = Localizer.GetString("SUIProfileStyleLabel");
            _labelProfileViewStyle.Text = Localizer.GetString("SUIProfileViewStyleLabel");
            _labelProfileLabelStyleSet.Text = Localizer.GetString("SUIProfileLabelStyleSetLabel");
            _labelProfileViewBandStyleSet.Text = Localizer.GetString("SUIProfileViewBandStyleSetLabel");

            _labelPreferredStringPointData.Text = Localizer.GetString("SUIPreferredStringPointDataLabel");

            // Each menu item is created with its click handler attached, so no separate event
            // wiring is needed for the grid context menu.
            ToolStripMenuItem mnuDelete =
                new ToolStripMenuItem(Localizer.GetString("MenuItemDelete"), null, mnuDelete_Click);
            ToolStripMenuItem mnuMoveUp =
                new ToolStripMenuItem(Localizer.GetString("MenuItemMoveUp"), null, mnuMoveUp_Click);
            ToolStripMenuItem mnuMoveDown =
                new ToolStripMenuItem(Localizer.GetString("MenuItemMoveDown"), null, mnuMoveDown_Click);
            ToolStripMenuItem mnuClearAll =
                new ToolStripMenuItem(Localizer.GetString("MenuItemClearAll"), null, mnuClearAll_Click);
            // The strip is cleared first so that a second call does not add duplicate items. The
            // resulting order is Delete, separator, Move Up, Move Down, separator, Clear All.
            dataGridViewMenuStrip.Items.Clear();
            dataGridViewMenuStrip.Items.AddRange(new ToolStripItem[] { mnuDelete });
            dataGridViewMenuStrip.Items.Add(new ToolStripSeparator());
            dataGridViewMenuStrip.Items.AddRange(new ToolStripItem[] { mnuMoveUp, mnuMoveDown });
            dataGridViewMenuStrip.Items.Add(new ToolStripSeparator());
            dataGridViewMenuStrip.Items.AddRange(new ToolStripItem[] { mnuClearAll });

            _cbAllowNearestSize.Text = Localizer.GetString("SUIUseNearestPartSize");
            _gbPipeAttribs.Text = Localizer.GetString("SUIPipeAttributeOptions");
            _cbUsePipeAttribs.Text = Localizer.GetString("SUIUsePipeAttributes");
            // setDataGridColumns configures the pipe attribute grid from the given
            // PipeImportProperties value and the two localized headers for the property column and
            // the attribute column.
            setDataGridColumns(
                _dgPipeAttribs,
                PipeImportProperties.EnergyGradeLineDown,
                Localizer.GetString("SUIDataGridColumnPropertyPipes"),
                Localizer.GetString("SUIDataGridColumnAttribute"));

            _gbStructureAttribs.Text = Localizer.GetString("SUIStructureAttributeOptions");
            _cbUseStructureAttribs.Text = Localizer.GetString("SUIUseStructureAttributes");
            // The structure grid is set up with the same call as the pipe grid, using a
            // StructureImportProperties value and its own property-column header.
            setDataGridColumns(
                _dgStructureAttribs,
                StructureImportProperties.Description,
                Localizer.GetString("SUIDataGridColumnPropertyStructures"),
                Localizer.GetString("SUIDataGridColumnAttribute"));
            _gbNetworkPartsList.Text = Localizer.GetString("SUINetworkPartsList");
            _lbPartsList.Text = Localizer.GetString("SUIPartsListsLabel");
            _lbPartFamilyPipes.Text = Localizer.GetString("SUIPartFamilyPipesLabel");
            _lbPartFamilyStructures.Text = Localizer.GetString("SUIPartFamilyStructuresLabel");
            _lbPartSizePipes.Text = Localizer.GetString("SUIPartSizePipesLabel");
            _lbPartSizeStructs.Text = Localizer.GetString("SUIPartSizeStructuresLabel");

            _gbPipeStyles.Text = Localizer.GetString("SUIPipeStyles");
            _gbStructureStyles.Text = Localizer.GetString("SUIStructureStyles");
            _lbPipeStyle.Text = Localizer.GetString("SUIPipeStyleLabel");
            _lbPipeLabelStyle.Text = Localizer.GetString("SUIPipeLabelStyleLabel");
            _lbStructureStyle.Text = Localizer.GetString("SUIStructureStyleLabel");
            _lbStructureLabelStyle.Text = Localizer.GetString("SUIStructureLabelStyleLabel");
        }

        /// <summary>
        /// Vetoes any close while _allowFormClosing is false. The early return also skips saving
        /// options and cleanup, so nothing is persisted for a close that was refused.
        /// </summary>
        private void ImportForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_allowFormClosing)
            {
                e.Cancel = true;
                return;
            }

            // Options are saved before the extracted data file is deleted, and both happen before
            // the zoom.
            ImportOptionsToRegistry();
            deleteExtracted12dDataFile();

            // Appends the localized regenerating notice to the status text that is already shown.
            // DoEvents processes pending window messages so the new text can be painted before
            // ZoomExtents runs on the same thread.
            _statusLabel.Text += ". " + Localizer.GetString("SUIRegenerating");
            Application.DoEvents();

            Gio.AppAcad.ZoomExtents();
        }

        /// <summary>
        /// Builds a new ImportOptions from the current control state; nothing is cached, so each
        /// call reflects the form as it is now. The two folder labels must have a non-null Tag,
        /// because Tag.ToString() is called on both. Style and name fields take the combo or text
        /// box Text, so a typed value is passed through even if it is not in the list.
        /// </summary>
        private ImportOptions GetImportOptions()
        {
            ImportOptions options = new ImportOptions
            {
                IgnoreDuplicateElements = _cbIgnoreDuplicateElements.Checked,
                IgnoreOrphanElements = _cbIgnoreOrphanElements.Checked,
                IgnoreNamelessElements = _cbIgnoreNamelessElements.Checked,
                ReportProgressOnCommandLine = _cbReportProgressCommandLine.Checked,
                DefaultZ = (double)_nudDefaultZ.Value,
                SourceDataFileName = Gio.SourceDataFileName,
                SelectedFileName = Gio.SelectedFileName,
                PointFilesPath = _lblPointFilesFolder.Tag.ToString(),
                PreferredPointDataIndex = _cbPreferredSuperStringPointData.SelectedIndex,
                AddXRecordData = _cbAddXRecords.Checked,
                DefaultModelName = _tbDefaultModelName.Text,
                DefaultStringName = _tbDefaultStringName.Text,
                SurfaceStyleName = _cbSurfaceStyle.Text,
                AlignmentStyleName = _cbAlignmentStyle.Text,
                AlignmentLabelStyleName = _cbAlignmentLabelStyle.Text,
                ProfileStyleName = _cbProfileStyle.Text,
                ProfileViewStyleName = _cbProfileViewStyle.Text,
                ProfileLabelStyleSetName = _cbProfileLabelStyleSet.Text,
                ProfileViewBandStyleSetName = _cbProfileViewBandStyleSet.Text,
                PipeLabelStyleName = _cbPipeLabelStyle.Text,
                StructureLabelStyleName = _cbStructureLabelStyle.Text,
                FormatDescription = _tbFormatDescription.Text,
                PointStyle = _cbPointStyle.Text,
                PointLabelStyle = _cbPointLabelStyle.Text
            };

            // Each ObjectId-bound combo follows the same rule: an empty list yields ObjectId.Null,
            // and otherwise SelectedValue is cast to ObjectId. When the list has items, a
            // selection must exist, because a null SelectedValue cannot be unboxed to the struct.
            if (_cbPipeStyle.Items.Count > 0)
            {
                options.PipeStyleId = (ObjectId)_cbPipeStyle.SelectedValue;
            }
            else
            {
                options.PipeStyleId = ObjectId.Null;
            }

            if (_cbStructureStyle.Items.Count > 0)
            {
                options.StructureStyleId = (ObjectId)_cbStructureStyle.SelectedValue;
            }
            else
            {
                options.StructureStyleId = ObjectId.Null;
            }

            // The parts list, the two part families and the two part sizes are read in the same
            // way as the pipe and structure styles.
            if (_cbPartsList.Items.Count > 0)
            {
                options.PartsListId = (ObjectId)_cbPartsList.SelectedValue;
            }
            else
            {
                options.PartsListId = ObjectId.Null;
            }

            if (_cbPartFamilyPipes.Items.Count > 0)
            {
                options.PartFamilyPipesId = (ObjectId)_cbPartFamilyPipes.SelectedValue;
            }
            else
            {
                options.PartFamilyPipesId = ObjectId.Null;
            }

            if (_cbPartFamilyStructures.Items.Count > 0)
            {
                options.PartFamilyStructuresId = (ObjectId)_cbPartFamilyStructures.SelectedValue;
            }
            else
            {
                options.PartFamilyStructuresId = ObjectId.Null;
            }

            if (_cbPartSizePipes.Items.Count > 0)
            {
                options.PartSizePipesId = (ObjectId)_cbPartSizePipes.SelectedValue;
            }
            else
            {
                options.PartSizePipesId = ObjectId.Null;
            }

            if (_cbPartSizeStructures.Items.Count > 0)
            {
                options.PartSizeStructuresId = (ObjectId)_cbPartSizeStructures.SelectedValue;
            }
            else
            {
                options.PartSizeStructuresId = ObjectId.Null;
            }

            // The surface naming and creation radios map one-to-one to enum values. If none is
            // checked, the property keeps whatever value ImportOptions was constructed with.
            if (_rbSurfacesPrefixModelName.Checked)
            {
                options.SurfaceNaming = ElementNaming.PrefixModelName;
            }
            else if (_rbSurfacesPostfixUniqueNumber.Checked)
            {
                options.SurfaceNaming = ElementNaming.PostfixUniqueNumber;
            }
            else if (_rbSurfacesPrefixAndPostfix.Checked)
            {
                options.SurfaceNaming = ElementNaming.PrefixModelNameAndPostfixUniqueNumber;
            }

            if (_rbSurfacesFromPointFiles.Checked)
            {
                options.SurfaceCreation = SurfaceCreationType.PointFiles;
            }
            else if (_rbSurfacesFromBreaklines.Checked)
            {
                options.SurfaceCreation = SurfaceCreationType.Breaklines;
            }

            // The configuration path is set before ReadConfiguration is called with it, and the
            // mask list view is then refilled from what was read. Calling this method therefore
            // also refreshes _lvLayerMasks as a side effect.
            options.LayerMatcher.ConfigurationFile = _lblLayerLabelMaskFile.Tag.ToString();
            options.LayerMatcher.ReadConfiguration(options.LayerMatcher.ConfigurationFile);
            options.LayerMatcher.FillListView(_lvLayerMasks);

            // Only the variables mode fills LayerWithVariables. Both the assign mode and the
            // labels mode copy the text of _cbLayers into LayerToAssign.
            if (_rbLayersFromVariables.Checked)
            {
                options.LayerAssignment = LayerAssignments.FromStringWithVariables;
                options.LayerWithVariables = _cbLayerWithVariables.Text;
            }
            else if (_rbLayersAssign.Checked)
            {
                options.LayerAssignment = LayerAssignments.Assignment;
                options.LayerToAssign = _cbLayers.Text;
            }
            else if (_rbLayersFromLabels.Checked)
            {
                options.LayerAssignment = LayerAssignments.FromStringLabels;
                options.LayerToAssign = _cbLayers.Text;
            }

            // Site choice follows the same pattern as layers. Siteless sets only the assignment
            // kind and records no site name.
            if (_rbSitesFromVariables.Checked)
            {
                options.SiteAssignment = SiteAssignments.FromStringWithVariables;
                options.SiteWithVariables = _cbSiteWithVariables.Text;
            }
            else if (_rbSitesAssign.Checked)
            {
                options.SiteAssignment = SiteAssignments.Assignment;
                options.SiteToAssign = _cbSites.Text;
            }
            else if (_rbSitesSiteless.Checked)
            {
                options.SiteAssignment = SiteAssignments.Siteless;
            }

            // Matches the combo text against each spiral enum member name, ignoring case and using
            // invariant culture, and the first match wins. For example, "clothoid" or "CLOTHOID"
            // both select Clothoid. Text that matches no member leaves AlignmentSpiralType at its
            // constructed value.
            if (string.Compare(
                _cbAlignmentSpiralType.Text,
                AlignmentSpiralTypes.Clothoid.ToString(),
                true,
                CultureInfo.InvariantCulture) == 0)
            {
                options.AlignmentSpiralType = AlignmentSpiralTypes.Clothoid;
            }
            else if (string.Compare(
                _cbAlignmentSpiralType.Text,
                AlignmentSpiralTypes.JapCubic.ToString(),
                true,
                CultureInfo.InvariantCulture) == 0)
            {
                options.AlignmentSpiralType = AlignmentSpiralTypes.JapCubic;
            }
            else if (string.Compare(
                _cbAlignmentSpiralType.Text,
                AlignmentSpiralTypes.SineHalfWave.ToString(),
                true,
                CultureInfo.InvariantCulture) == 0)
            {
                options.AlignmentSpiralType = AlignmentSpiralTypes.SineHalfWave;
            }
            else if (string.Compare(
                _cbAlignmentSpiralType.Text,
                AlignmentSpiralTypes.Bloss.ToString(),
                true,
                CultureInfo.InvariantCulture) == 0)
            {
                options.AlignmentSpiralType = AlignmentSpiralTypes.Bloss;
            }
            else if (string.Compare(
                _cbAlignmentSpiralType.Text,
                AlignmentSpiralTypes.CubicParabola.ToString(),
                true,
                CultureInfo.InvariantCulture) == 0)
            {
                options.AlignmentSpiralType = AlignmentSpiralTypes.CubicParabola;
            }
            else if (string.Compare(
                _cbAlignmentSpiralType.Text,
                AlignmentSpiralTypes.Sinusoidal.ToString(),
                true,
                CultureInfo.InvariantCulture) == 0)
            {
                options.AlignmentSpiralType = AlignmentSpiralTypes.Sinusoidal;
            }
            else if (string.Compare(
                _cbAlignmentSpiralType.Text,
                AlignmentSpiralTypes.BiQuadratic.ToString(),
                true,
                CultureInfo.InvariantCulture) == 0)
            {
                options.AlignmentSpiralType = AlignmentSpiralTypes.BiQuadratic;
            }

            return options;
        }

        /// <summary>
        /// Encodes a flag as a registry-friendly integer: true becomes 1 and false becomes 0.
        /// RegKeyObjectToBoolean reads it back.
        /// </summary>
        private int RegKeyBooleanToInt(bool flag)
        {
            return flag ? 1 : 0;
        }

        /// <summary>
        /// Decodes a registry value back to a flag, and only a value that parses to the integer 1
        /// counts as true. For example, "1", " 1" and "01" all give true, because int.Parse accepts
        /// surrounding white space and leading zeros. Values such as "0", "2", "yes" or a null
        /// value give false: the parse exception, or the NullReferenceException from ToString, is
        /// swallowed by the empty catch.
        /// </summary>
        private bool RegKeyObjectToBoolean(object keyValue)
        {
            try
            {
                if (int.Parse(keyValue.ToString()) == 1)
                {
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Selects the first item whose ToString text equals the given string, ignoring case under
        /// invariant culture, and returns true. Setting SelectedIndex raises the combo's
        /// selection-changed events. When nothing matches, the method returns false and leaves the
        /// current selection unchanged, so callers can fall back to a default.
        /// </summary>
        private bool RegKeySetComboBoxItem(string item, ComboBox cb)
        {
            for (int i = 0; i < cb.Items.Count; i++)
            {
                if (string.Compare(cb.Items[i].ToString(), item, true, CultureInfo.InvariantCulture) == 0)
                {
                    cb.SelectedIndex = i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Used for data-bound combos whose items are KeyValuePair&lt;ObjectId, string&gt;. It
        /// compares the display string (Value) case-insensitively, not the ObjectId. An item of any
        /// other type makes the cast throw. It selects the item object itself and returns true on
        /// the first match, or false with the selection unchanged.
        /// </summary>
        private bool RegKeySetBoundComboBoxItem(string item, ComboBox cb)
        {
            for (int i = 0; i < cb.Items.Count; i++)
            {
                if (string.Compare(((KeyValuePair<ObjectId, string>)cb.Items[i]).Value, item, true, CultureInfo.InvariantCulture) == 0)
                {
                    cb.SelectedItem = cb.Items[i];
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
