/*
 * Saves the import form's option controls to the registry, reads them back, and validates them
 * before an import. ImportOptionsToRegistry writes each checkbox, radio button, text and combo
 * value under AppRegistryPath, plus the two attribute grids as a count followed by numbered
 * name/property pairs. ImportOptionsFromRegistry reads the same keys back, restoring parts lists
 * before their families and sizes. Both methods swallow every exception, so one failing write or
 * read silently skips the rest. ValidateOptions warns and returns false on the first bad setting,
 * using ValidateAttributeList for each grid, and AnalyseBom picks a text encoding from a file's
 * leading bytes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.Civil.TwelveD
{
  public partial class ImportForm : Form
  {
    #region Options
    /// <summary>
    /// Save data from options to registry
    /// </summary>
    void ImportOptionsToRegistry()
    {
      // Booleans are stored as DWORDs through RegKeyBooleanToInt, and text values as strings.
      // Combos are saved by their displayed Text, since no ObjectId is written.
      RegistryHive rh = RegistryHive.HKCU;
      string path = AppRegistryPath;

      // Every write sits in one try, so an exception on any key skips all later keys without a
      // message.
      try
      {
        RegistryAccess.SetValueString(rh, path, "FilePath", Gio.SelectedFilePath);
        RegistryAccess.SetValueString(rh, path, "FileType", Gio.SelectedFileType);
        RegistryAccess.SetValueDword(rh, path, "IgnoreDuplicateElements", RegKeyBooleanToInt(_cbIgnoreDuplicateElements.Checked));
        RegistryAccess.SetValueDword(rh, path, "IgnoreOrphanElements", RegKeyBooleanToInt(_cbIgnoreOrphanElements.Checked));
        RegistryAccess.SetValueDword(rh, path, "IgnoreNamelessElements", RegKeyBooleanToInt(_cbIgnoreNamelessElements.Checked));
        RegistryAccess.SetValueDword(rh, path, "ReportProgressCommandLine", RegKeyBooleanToInt(_cbReportProgressCommandLine.Checked));
        // Key names do not always match control names; for example, LayersPreModelPost holds
        // _rbLayersFromVariables. Save and load must use the same key for each control.
        RegistryAccess.SetValueDword(rh, path, "LayersPreModelPost", RegKeyBooleanToInt(_rbLayersFromVariables.Checked));
        RegistryAccess.SetValueDword(rh, path, "LayersAssign", RegKeyBooleanToInt(_rbLayersAssign.Checked));
        RegistryAccess.SetValueDword(rh, path, "LayersFromLabels", RegKeyBooleanToInt(_rbLayersFromLabels.Checked));
        RegistryAccess.SetValueDword(rh, path, "SitesPreModelPost", RegKeyBooleanToInt(_rbSitesFromVariables.Checked));
        RegistryAccess.SetValueDword(rh, path, "SitesSiteless", RegKeyBooleanToInt(_rbSitesSiteless.Checked));
        RegistryAccess.SetValueDword(rh, path, "SitesAssign", RegKeyBooleanToInt(_rbSitesAssign.Checked));
        RegistryAccess.SetValueDword(rh, path, "AddXRecords", RegKeyBooleanToInt(_cbAddXRecords.Checked));
        RegistryAccess.SetValueDword(rh, path, "SurfacesPrefixModelName", RegKeyBooleanToInt(_rbSurfacesPrefixModelName.Checked));
        RegistryAccess.SetValueDword(rh, path, "SurfacesPostfixUniqueNumber", RegKeyBooleanToInt(_rbSurfacesPostfixUniqueNumber.Checked));
        RegistryAccess.SetValueDword(rh, path, "SurfacesPrefixAndPostfix", RegKeyBooleanToInt(_rbSurfacesPrefixAndPostfix.Checked));
        RegistryAccess.SetValueDword(rh, path, "SurfacesFromBreaklines", RegKeyBooleanToInt(_rbSurfacesFromBreaklines.Checked));
        RegistryAccess.SetValueDword(rh, path, "SurfacesFromPointFiles", RegKeyBooleanToInt(_rbSurfacesFromPointFiles.Checked));
        // The point-data choice is saved as an index, so restoring it depends on the combo listing
        // the same items in the same order.
        RegistryAccess.SetValueDword(rh, path, "PreferredPointDataIndex", _cbPreferredSuperStringPointData.SelectedIndex);
        // DefaultZ is written with decimal.ToString in the current culture, and the loader reads
        // it back with decimal.Parse, which also uses the current culture.
        RegistryAccess.SetValueString(rh, path, "DefaultZ", _nudDefaultZ.Value.ToString());
        RegistryAccess.SetValueString(rh, path, "DefaultModelName", _tbDefaultModelName.Text);
        RegistryAccess.SetValueString(rh, path, "DefaultStringName", _tbDefaultStringName.Text);
        RegistryAccess.SetValueString(rh, path, "LayerWithVariables", _cbLayerWithVariables.Text);
        RegistryAccess.SetValueString(rh, path, "SiteWithVariables", _cbSiteWithVariables.Text);
        RegistryAccess.SetValueString(rh, path, "FormatDescription", _tbFormatDescription.Text);
        // The label Tag holds the full path; the label Text is only a shortened display form.
        RegistryAccess.SetValueString(rh, path, "LayerLabelMaskFile", _lblLayerLabelMaskFile.Tag.ToString());
        RegistryAccess.SetValueString(rh, path, "PointFilesFolder", _lblPointFilesFolder.Tag.ToString());
        RegistryAccess.SetValueString(rh, path, "Layers", _cbLayers.Text);
        RegistryAccess.SetValueString(rh, path, "Sites", _cbSites.Text);
        RegistryAccess.SetValueString(rh, path, "AlignmentSpiralType", _cbAlignmentSpiralType.Text);
        RegistryAccess.SetValueString(rh, path, "ProfileStyle", _cbProfileStyle.Text);
        RegistryAccess.SetValueString(rh, path, "ProfileViewStyle", _cbProfileViewStyle.Text);
        RegistryAccess.SetValueString(rh, path, "ProfileLabelStyleSet", _cbProfileLabelStyleSet.Text);
        RegistryAccess.SetValueString(rh, path, "ProfileViewBandStyleSet", _cbProfileViewBandStyleSet.Text);
        RegistryAccess.SetValueString(rh, path, "SurfaceStyle", _cbSurfaceStyle.Text);
        RegistryAccess.SetValueString(rh, path, "AlignmentStyle", _cbAlignmentStyle.Text);
        RegistryAccess.SetValueString(rh, path, "AlignmentLabelStyle", _cbAlignmentLabelStyle.Text);
        RegistryAccess.SetValueString(rh, path, "PointStyle", _cbPointStyle.Text);
        RegistryAccess.SetValueString(rh, path, "PointLabelStyle", _cbPointLabelStyle.Text);

        RegistryAccess.SetValueDword(rh, path, "UsePipeAttributes", RegKeyBooleanToInt(_cbUsePipeAttribs.Checked));
        RegistryAccess.SetValueDword(rh, path, "AllowNearestSize", RegKeyBooleanToInt(_cbAllowNearestSize.Checked));
        RegistryAccess.SetValueDword(rh, path, "UseStructureAttributes", RegKeyBooleanToInt(_cbUseStructureAttribs.Checked));

        RegistryAccess.SetValueString(rh, path, "PartsListName", _cbPartsList.Text);
        RegistryAccess.SetValueString(rh, path, "PartFamilyPipes", _cbPartFamilyPipes.Text);
        RegistryAccess.SetValueString(rh, path, "PartSizePipes", _cbPartSizePipes.Text);
        RegistryAccess.SetValueString(rh, path, "PartFamilyStructures", _cbPartFamilyStructures.Text);
        RegistryAccess.SetValueString(rh, path, "PartSizeStructures", _cbPartSizeStructures.Text);
        RegistryAccess.SetValueString(rh, path, "PipeStyle", _cbPipeStyle.Text);
        RegistryAccess.SetValueString(rh, path, "PipeLabelStyle", _cbPipeLabelStyle.Text);
        RegistryAccess.SetValueString(rh, path, "StructureStyle", _cbStructureStyle.Text);
        RegistryAccess.SetValueString(rh, path, "StructureLabelStyle", _cbStructureLabelStyle.Text);

        // Grid rows are written as a count plus 1-based numbered pairs. Two pipe rows give
        // PipeAttributeCount = 2 with PipeSourceAttribute1/PipeTargetProperty1 and
        // PipeSourceAttribute2/PipeTargetProperty2, and the loader reads only as many pairs as the
        // count says.
        var pipeAttribs = GetDisplayGridViewRows(_dgPipeAttribs);
        RegistryAccess.SetValueDword(rh, path, "PipeAttributeCount", pipeAttribs.Count);
        for (var i = 0; i < pipeAttribs.Count; i++)
        {
          string ordNumber = (i + 1).ToString();
          var pa = pipeAttribs[i];
          RegistryAccess.SetValueString(rh, path, "PipeSourceAttribute" + ordNumber, pa.Key);
          RegistryAccess.SetValueDword(rh, path, "PipeTargetProperty" + ordNumber, pa.Value);
        }
        var structureAttribs = GetDisplayGridViewRows(_dgStructureAttribs);
        RegistryAccess.SetValueDword(rh, path, "StructureAttributeCount", structureAttribs.Count);
        for (var i = 0; i < structureAttribs.Count; i++)
        {
          string ordNumber = (i + 1).ToString();
          var pa = structureAttribs[i];
          RegistryAccess.SetValueString(rh, path, "StructureSourceAttribute" + ordNumber, pa.Key);
          RegistryAccess.SetValueDword(rh, path, "StructureTargetProperty" + ordNumber, pa.Value);
        }
      }
      catch // discard all errors quietly in this function
      {
      }
    }

    /// <summary>
    /// Returns each real row of a two-column grid as a source name and a target property number.
    /// EndEdit first commits a cell still being edited so its value is included, and the new-row
    /// placeholder is skipped. An empty name cell becomes an empty string and an empty property
    /// cell becomes 0.
    /// </summary>
    List<KeyValuePair<string, int>> GetDisplayGridViewRows(DataGridView myDataGridView)
    {
      var toReturn = new List<KeyValuePair<string, int>>();
      myDataGridView.EndEdit();
      foreach (DataGridViewRow row in myDataGridView.Rows)
      {
        if (!row.IsNewRow)
        {
          string Name = "";
          int Value = 0;
          if (row.Cells[0].Value != null)
          {
            Name = row.Cells[0].Value.ToString();
          }
          if (row.Cells[1].Value != null)
          {
            // The property cell holds the combo's Key, so it is unboxed straight to int.
            Value = (int)row.Cells[1].Value;
          }
          toReturn.Add(new KeyValuePair<string, int>(Name, Value));
        }
      }

      return toReturn;
    }

    /// <summary>
    /// Read back data to options from registry
    /// </summary>
    void ImportOptionsFromRegistry()
    {
      // When the key does not exist yet, for example before the first save, nothing is restored
      // and the controls keep their current values.
      RegistryHive rh = RegistryHive.HKCU;
      string path = AppRegistryPath;

      if (!RegistryAccess.IsKey(rh, path))
        return;

      // Reads run in a fixed order inside one try. The first bad conversion or failing read ends
      // the restore, leaving every later control at its current value.
      try
      {
        Gio.SelectedFilePath = RegistryAccess.GetValue(rh, path, "FilePath").ToString();
        Gio.SelectedFileType = RegistryAccess.GetValue(rh, path, "FileType").ToString();
        _cbIgnoreDuplicateElements.Checked = RegKeyObjectToBoolean(RegistryAccess.GetValue(rh, path, "IgnoreDuplicateElements"));
        _cbIgnoreOrphanElements.Checked = RegKeyObjectToBoolean(RegistryAccess.GetValue(rh, path, "IgnoreOrphanElements"));
        _cbIgnoreNamelessElements.Checked = RegKeyObjectToBoolean(RegistryAccess.GetValue(rh, path, "IgnoreNamelessElements"));
        _cbReportProgressCommandLine.Checked = RegKeyObjectToBoolean(RegistryAccess.GetValue(rh, path, "ReportProgressCommandLine"));
        _rbLayersFromVariables.Checked = RegKeyObjectToBoolean(RegistryAccess.GetValue(rh, path, "LayersPreModelPost"));
        _rbLayersAssign.Checked = RegKeyObjectToBoolean(RegistryAccess.GetValue(rh, path, "LayersAssign"));
        _rbLayersFromLabels.Checked = RegKeyObjectToBoolean(RegistryAccess.GetValue(rh, path, "LayersFromLabels"));
        _rbSitesFromVariables.Checked = RegKeyObjectToBoolean(RegistryAccess.GetValue(rh, path, "SitesPreModelPost"));
        _rbSitesSiteless.Checked = RegKeyObjectToBoolean(RegistryAccess.GetValue(rh, path, "SitesSiteless"));
        _rbSitesAssign.Checked = RegKeyObjectToBoolean(RegistryAccess.GetValue(rh, path, "SitesAssign"));
        _cbAddXRecords.Checked = RegKeyObjectToBoolean(RegistryAccess.GetValue(rh, path, "AddXRecords"));
        _rbSurfacesPrefixModelName.Checked = RegKeyObjectToBoolean(RegistryAccess.GetValue(rh, path, "SurfacesPrefixModelName"));
        _rbSurfacesPostfixUniqueNumber.Checked = RegKeyObjectToBoolean(RegistryAccess.GetValue(rh, path, "SurfacesPostfixUniqueNumber"));
        _rbSurfacesPrefixAndPostfix.Checked = RegKeyObjectToBoolean(RegistryAccess.GetValue(rh, path, "SurfacesPrefixAndPostfix"));
        _rbSurfacesFromBreaklines.Checked = RegKeyObjectToBoolean(RegistryAccess.GetValue(rh, path, "SurfacesFromBreaklines"));
        _rbSurfacesFromPointFiles.Checked = RegKeyObjectToBoolean(RegistryAccess.GetValue(rh, path, "SurfacesFromPointFiles"));
        _tbDefaultModelName.Text = RegistryAccess.GetValue(rh, path, "DefaultModelName").ToString();
        _tbDefaultStringName.Text = RegistryAccess.GetValue(rh, path, "DefaultStringName").ToString();
        _cbLayerWithVariables.Text = RegistryAccess.GetValue(rh, path, "LayerWithVariables").ToString();
        _cbSiteWithVariables.Text = RegistryAccess.GetValue(rh, path, "SiteWithVariables").ToString();
        _tbFormatDescription.Text = RegistryAccess.GetValue(rh, path, "FormatDescription").ToString();
        // The stored index is a DWORD unboxed to int and assigned directly; an index outside the
        // combo's item range throws and ends the restore.
        _cbPreferredSuperStringPointData.SelectedIndex = (int)RegistryAccess.GetValue(rh, path, "PreferredPointDataIndex");
        string LayerLabelMaskFile = RegistryAccess.GetValue(rh, path, "LayerLabelMaskFile").ToString();
        _lblLayerLabelMaskFile.Tag = LayerLabelMaskFile;
        // Tag keeps the full path for saving and validation, while Text shows a version shortened
        // by PathShortener to fit the label width.
        _lblLayerLabelMaskFile.Text = PathShortener(LayerLabelMaskFile, _lblLayerLabelMaskFile.Width, _lblLayerLabelMaskFile.Font, TextFormatFlags.PathEllipsis);
        string PointFilesFolder = RegistryAccess.GetValue(rh, path, "PointFilesFolder").ToString();
        _lblPointFilesFolder.Tag = PointFilesFolder;
        _lblPointFilesFolder.Text = PathShortener(PointFilesFolder, _lblPointFilesFolder.Width, _lblPointFilesFolder.Font, TextFormatFlags.PathEllipsis);

        // Style combos are matched against their saved display text.
        RegKeySetComboBoxItem(RegistryAccess.GetValue(rh, path, "AlignmentSpiralType").ToString(), _cbAlignmentSpiralType);
        RegKeySetComboBoxItem(RegistryAccess.GetValue(rh, path, "ProfileStyle").ToString(), _cbProfileStyle);
        RegKeySetComboBoxItem(RegistryAccess.GetValue(rh, path, "ProfileViewStyle").ToString(), _cbProfileViewStyle);
        RegKeySetComboBoxItem(RegistryAccess.GetValue(rh, path, "ProfileLabelStyleSet").ToString(), _cbProfileLabelStyleSet);
        RegKeySetComboBoxItem(RegistryAccess.GetValue(rh, path, "ProfileViewBandStyleSet").ToString(), _cbProfileViewBandStyleSet);
        RegKeySetComboBoxItem(RegistryAccess.GetValue(rh, path, "SurfaceStyle").ToString(), _cbSurfaceStyle);
        RegKeySetComboBoxItem(RegistryAccess.GetValue(rh, path, "AlignmentStyle").ToString(), _cbAlignmentStyle);
        RegKeySetComboBoxItem(RegistryAccess.GetValue(rh, path, "AlignmentLabelStyle").ToString(), _cbAlignmentLabelStyle);
        RegKeySetComboBoxItem(RegistryAccess.GetValue(rh, path, "PointStyle").ToString(), _cbPointStyle);
        RegKeySetComboBoxItem(RegistryAccess.GetValue(rh, path, "PointLabelStyle").ToString(), _cbPointLabelStyle);


        _cbAllowNearestSize.Checked = RegKeyObjectToBoolean(RegistryAccess.GetValue(rh, path, "AllowNearestSize"));

        _cbUsePipeAttribs.Checked = RegKeyObjectToBoolean(RegistryAccess.GetValue(rh, path, "UsePipeAttributes"));
        // The grid's enabled state is set here as well as in the checkbox handler, because
        // assigning an unchanged Checked value does not raise CheckedChanged.
        EnableOrDisableDataGridView(_dgPipeAttribs, _cbUsePipeAttribs.Checked);
        _cbUseStructureAttribs.Checked = RegKeyObjectToBoolean(RegistryAccess.GetValue(rh, path, "UseStructureAttributes"));
        EnableOrDisableDataGridView(_dgStructureAttribs, _cbUseStructureAttribs.Checked);

        // The parts list is restored before its families and sizes. Any selection change on
        // _cbPartsList runs _cbPartsList_SelectedIndexChanged, which rebinds the family and size
        // combos, so restoring them first would let that rebinding replace the saved choices.
        RegKeySetBoundComboBoxItem(RegistryAccess.GetValue(rh, path, "PartsListName").ToString(), _cbPartsList);
        RegKeySetBoundComboBoxItem(RegistryAccess.GetValue(rh, path, "PartFamilyPipes").ToString(), _cbPartFamilyPipes);
        RegKeySetBoundComboBoxItem(RegistryAccess.GetValue(rh, path, "PartSizePipes").ToString(), _cbPartSizePipes);
        RegKeySetBoundComboBoxItem(RegistryAccess.GetValue(rh, path, "PartFamilyStructures").ToString(), _cbPartFamilyStructures);
        RegKeySetBoundComboBoxItem(RegistryAccess.GetValue(rh, path, "PartSizeStructures").ToString(), _cbPartSizeStructures);
        RegKeySetBoundComboBoxItem(RegistryAccess.GetValue(rh, path, "PipeStyle").ToString(), _cbPipeStyle);
        RegKeySetBoundComboBoxItem(RegistryAccess.GetValue(rh, path, "StructureStyle").ToString(), _cbStructureStyle);
        RegKeySetComboBoxItem(RegistryAccess.GetValue(rh, path, "PipeLabelStyle").ToString(), _cbPipeLabelStyle);
        RegKeySetComboBoxItem(RegistryAccess.GetValue(rh, path, "StructureLabelStyle").ToString(), _cbStructureLabelStyle);


        // The grid is emptied before the count is parsed, so a missing or unparsable count leaves
        // no pipe rows.
        _dgPipeAttribs.Rows.Clear();

        uint pipecount = 0;
        // The count is read as text and parsed as an unsigned number; a stored 3 rebuilds rows
        // from PipeSourceAttribute1 to 3 and PipeTargetProperty1 to 3.
        if (UInt32.TryParse(RegistryAccess.GetValue(rh, path, "PipeAttributeCount").ToString(), out pipecount))
        {
          for (int i = 0; i < pipecount; i++)
          {
            string ordNumber = (i + 1).ToString();
            string sourceAttribute = RegistryAccess.GetValue(rh, path, "PipeSourceAttribute" + ordNumber).ToString();
            // Each row is rebuilt with a combo cell listing the PipeImportProperties entries, and
            // the saved property number selects the entry.
            var row = NewDataGridViewRow(Convert.ToInt32(RegistryAccess.GetValue(rh, path, "PipeTargetProperty" + ordNumber)), sourceAttribute, PipeImportProperties.EnergyGradeLineDown);
            _dgPipeAttribs.Rows.Add(row);
          }
        }

        // Same rebuild for structure rows, cleared first and listing StructureImportProperties
        // entries in the combo cell.
        _dgStructureAttribs.Rows.Clear();

        uint structurecount = 0;
        if (UInt32.TryParse(RegistryAccess.GetValue(rh, path, "StructureAttributeCount").ToString(), out structurecount))
        {
          for (int i = 0; i < structurecount; i++)
          {
            string ordNumber = (i + 1).ToString();
            string sourceAttribute = RegistryAccess.GetValue(rh, path, "StructureSourceAttribute" + ordNumber).ToString();
            var row = NewDataGridViewRow(Convert.ToInt32(RegistryAccess.GetValue(rh, path, "StructureTargetProperty" + ordNumber)), sourceAttribute, StructureImportProperties.Description);
            _dgStructureAttribs.Rows.Add(row);
          }
        }

        // Layers and Sites first try RegKeySetComboBoxItem. When it reports no match, the saved
        // name is selected directly if it is one of the combo's items; otherwise the combo is left
        // as it is. An empty saved name skips both steps.
        string layers = RegistryAccess.GetValue(rh, path, "Layers").ToString();
        if (!string.IsNullOrEmpty(layers))
        {
          if (!RegKeySetComboBoxItem(layers, _cbLayers))
          {
            if (_cbLayers.Items.Contains(layers))
              _cbLayers.SelectedItem = layers;
          }
        }
        string sites = RegistryAccess.GetValue(rh, path, "Sites").ToString();
        if (!string.IsNullOrEmpty(sites))
        {
          if (!RegKeySetComboBoxItem(sites, _cbSites))
          {
            if (_cbSites.Items.Contains(sites))
              _cbSites.SelectedItem = sites;
          }
        }
        // DefaultZ is restored last. A parse failure, or a value outside the control's Minimum and
        // Maximum, is swallowed like every other error.
        _nudDefaultZ.Value = decimal.Parse(RegistryAccess.GetValue(rh, path, "DefaultZ").ToString());
      }
      catch // discard all errors quietly in this function
      {
      }
    }

    /// <summary>
    /// Builds a detached grid row whose cells follow column order: a text cell for the source name
    /// first, then a combo cell for the property, matching the Cells[0]/Cells[1] reads elsewhere.
    /// The combo is bound to GetEnumAsDictionary for the given enum, with Value shown and Key
    /// stored, and its Value is set to the saved property number.
    /// </summary>
    static DataGridViewRow NewDataGridViewRow(int intTargetProperty, string strSourceAttribute, Enum myEnum)
    {
      var toReturn = new DataGridViewRow();

      var cellName = new DataGridViewTextBoxCell();
      cellName.Value = strSourceAttribute;
      toReturn.Cells.Add(cellName);

      var cellAttribTypes = new DataGridViewComboBoxCell();
      Dictionary<int, string> oDict = GetEnumAsDictionary(myEnum);
      cellAttribTypes.DataSource = new BindingSource(oDict, null);
      cellAttribTypes.DisplayMember = "Value";
      cellAttribTypes.ValueMember = "Key";
      cellAttribTypes.Value = intTargetProperty;
      toReturn.Cells.Add(cellAttribTypes);

      return toReturn;
    }

    /// <summary>
    /// Validate data for options
    /// </summary>
    /// <returns></returns>
    bool ValidateOptions()
    {
      // Characters rejected in the default model and string names. The checks below run in order,
      // and the first failure shows its warning and returns false.
      char[] illegalChars = new char[] { '<', '>', '/', '\\', '"', ';', ':', '?', '*', '|', ',', '=', '\'' };

      // Model name
      if (_tbDefaultModelName.Text.IndexOfAny(illegalChars) != -1)
      {
        MessageBox.Show(Localizer.GetString("AskDefaultModelNameIllegalChars"), Localizer.GetString("SUITabOptions"), MessageBoxButtons.OK,
          MessageBoxIcon.Warning);
        return false;
      }

      // String name
      if (_tbDefaultStringName.Text.IndexOfAny(illegalChars) != -1)
      {
        MessageBox.Show(Localizer.GetString("AskDefaultStringNameIllegalChars"), Localizer.GetString("SUITabOptions"), MessageBoxButtons.OK,
          MessageBoxIcon.Warning);
        return false;
      }

      // Model name is not empty
      if (string.IsNullOrEmpty(_tbDefaultModelName.Text))
      {
        // An empty name passes the illegal-character test above and is caught here instead.
        MessageBox.Show(Localizer.GetString("AskDefaultModelNameEmpty"), Localizer.GetString("SUITabOptions"), MessageBoxButtons.OK,
          MessageBoxIcon.Warning);
        return false;
      }

      // String name is not empty
      if (string.IsNullOrEmpty(_tbDefaultStringName.Text))
      {
        MessageBox.Show(Localizer.GetString("AskDefaultStringNameEmpty"), Localizer.GetString("SUITabOptions"), MessageBoxButtons.OK,
          MessageBoxIcon.Warning);
        return false;
      }

      // Point file folder exists
      if (_rbSurfacesFromPointFiles.Checked && !Directory.Exists(_lblPointFilesFolder.Tag.ToString()))
      {
        // This check applies only when surfaces come from point files. A missing folder only
        // prompts: answering Yes lets validation continue, answering No fails it.
        if (MessageBox.Show(Localizer.GetString("AskPointFileFolderNotExists"), Localizer.GetString("SUITabOptions"), MessageBoxButtons.YesNo,
          MessageBoxIcon.Question) == DialogResult.No)
          return false;
      }

      // Mask file exists
      if (_rbLayersFromLabels.Checked && !File.Exists(_lblLayerLabelMaskFile.Tag.ToString()))
      {
        // Unlike a missing point-file folder, a missing mask file is a hard failure when layers
        // come from labels.
        MessageBox.Show(Localizer.GetString("AskLayerMaskFileNotExists"), Localizer.GetString("SUITabOptions"), MessageBoxButtons.OK,
          MessageBoxIcon.Warning);
        return false;
      }

      // Layer name is not empty
      if (_rbLayersAssign.Checked)
      {
        if (string.IsNullOrEmpty(_cbLayers.Text))
        {
          // Only the combo's Text is checked, so any non-empty typed name passes.
          MessageBox.Show(Localizer.GetString("AskLayerNameEmpty"), Localizer.GetString("SUITabOptions"), MessageBoxButtons.OK,
            MessageBoxIcon.Warning);
          return false;
        }
      }

      // Site name is not empty
      if (_rbSitesAssign.Checked)
      {
        if (string.IsNullOrEmpty(_cbSites.Text))
        {
          MessageBox.Show(Localizer.GetString("AskSiteNameEmpty"), Localizer.GetString("SUITabOptions"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return false;
        }
      }

      // Pipe attribute rules must be valid if the attrib grid is used
      if (_cbUsePipeAttribs.Checked)
      {
        // An attribute grid is validated only while its checkbox enables it, so a disabled grid
        // may hold incomplete rows.
        if (!ValidateAttributeList(_dgPipeAttribs))
          return false;
      }

      // Structure attribute rules must be valid if the attrib grid is used
      if (_cbUseStructureAttribs.Checked)
      {
        if (!ValidateAttributeList(_dgStructureAttribs))
          return false;
      }

      return true;
    }

    /// <summary>
    /// Checks each real row in order and stops at the first problem with a warning. A row fails
    /// when the property is missing, the name is missing, the trimmed name is not only letters,
    /// digits and spaces, the name exceeds 253 characters, or an earlier row already uses the
    /// property. For example, two rows both mapped to property 4 fail on the second.
    /// </summary>
    private bool ValidateAttributeList(DataGridView dgv)
    {

      // Property numbers seen so far, used for the uniqueness rule.
      var attribNumbers = new List<int>();

      foreach (DataGridViewRow row in dgv.Rows)
      {
        if (row.IsNewRow) continue;
        if (row.Cells[1].Value == null)
        {
          MessageBox.Show(Localizer.GetString("ERRattributeRuleNoProperty"),
            Localizer.GetString("SUIAttributeNamingOptions"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return false;
        }
        if (row.Cells[0].Value == null)
        {
          MessageBox.Show(Localizer.GetString("ERRattributeRuleBlankName"),
            Localizer.GetString("SUIAttributeNamingOptions"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return false;
        }

        // The property cell holds the combo Key as a boxed int.
        int pipeAttribute = (int)row.Cells[1].Value;
        string designName = row.Cells[0].Value.ToString();
        designName = designName.Trim();

        // The pattern needs at least one character, so a name of only spaces, empty after Trim,
        // fails here with the alphanumeric message.
        if (!new Regex("^[a-zA-Z0-9 ]+$").IsMatch(designName))
        {
          MessageBox.Show(Localizer.GetString("ERRattributeRuleAlphanumeric"),
            Localizer.GetString("SUIAttributeNamingOptions"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return false;
        }
        if (designName.Length > 253)
        {
          MessageBox.Show(Localizer.GetString("ERRattributeRuleNameTooLong"),
            Localizer.GetString("SUIAttributeNamingOptions"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return false;
        }

        // Uniqueness applies to the target property only; the same source name may appear on
        // several rows.
        if (attribNumbers.Contains(pipeAttribute))
        {
          MessageBox.Show(Localizer.GetString("ERRattributeRuleMustBeUnique"),
            Localizer.GetString("SUIAttributeNamingOptions"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return false;
        }
        attribNumbers.Add(pipeAttribute);
      }

      return true;
    }


    /// <summary>
    /// Analyse file for BOM
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    private Encoding AnalyseBom(string fileName)
    {
      // Reads the first four bytes of the file and picks an encoding from its byte-order mark,
      // falling back to ASCII when none matches. The tests run in sequence and a later match
      // overwrites an earlier one: FF FE 00 00 first matches the two-byte FF FE test for
      // Encoding.Unicode, then the four-byte test sets Encoding.UTF32.
      Encoding encoding = Encoding.ASCII;
      byte[] bom = new byte[4];
      // The stream is closed right after the read. For a file shorter than four bytes, the unread
      // entries stay 0.
      using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
        file.Read(bom, 0, 4);
      if ((bom[0] == 0x2b) && (bom[1] == 0x2f) && (bom[2] == 0x76)) encoding = Encoding.UTF7;
      if ((bom[0] == 0xef) && (bom[1] == 0xbb) && (bom[2] == 0xbf)) encoding = Encoding.UTF8;
      if ((bom[0] == 0xff) && (bom[1] == 0xfe)) encoding = Encoding.Unicode; // FFFE is actually UNICODE
      if ((bom[0] == 0xfe) && (bom[1] == 0xff)) encoding = Encoding.BigEndianUnicode;
      if (((bom[0] == 0) && (bom[1] == 0) && (bom[2] == 0xfe) && (bom[3] == 0xff)) || ((bom[0] == 0xff) && (bom[1] == 0xfe) && (bom[2] == 0) && (bom[3] == 0))) encoding = Encoding.UTF32;
      return encoding;
    }
    #endregion


  }
}
