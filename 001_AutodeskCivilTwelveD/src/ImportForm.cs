/*
 * Defines the 12d import dialog, which on construction prepares every option control from the
 * active drawing before any file is chosen. The constructor builds and localizes the controls and
 * attaches column sorters to the two list views. It then fills the option lists from the drawing's
 * styles, sites, layers and pipe network catalogs, and sets default values. Next it loads saved
 * settings from the registry and publishes the resulting ImportOptions through Gio.OptionsImport.
 * It also caches the names of existing pipe networks, alignments, profiles, profile views and
 * surface styles; all of these except the pipe network names are stored upper-cased.
 */
namespace Autodesk.Civil.TwelveD
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Windows.Forms;
    using Autodesk.AutoCAD.DatabaseServices;
    using Autodesk.AutoCAD.Geometry;
    using Autodesk.BELRETEC.Interop.Land;
    using Autodesk.CVE.Data.TwelveD;
    using Autodesk.Civil.TwelveDExport;
    using Microsoft.Win32;


    #region ImportForm class

    public partial class ImportForm : Form
    {
        #region Constants

        private const double DefaultNullValue = -999.0;

        /// <summary>
        /// Image list indices for model rows. The element indices below reuse the same numbers for
        /// different meanings, so the two groups must not be mixed.
        /// </summary>
        private const int ImageIndexModelEmpty = 0;
        private const int ImageIndexModelInvalid = 1;
        private const int ImageIndexModelUnsupported = 2;
        private const int ImageIndexModelMixed = 3;
        private const int ImageIndexModelOk = 5;
        private const int ImageIndexElementInvalid = 0;
        private const int ImageIndexElementUnsupported = 1;
        private const int ImageIndexElementOk = 2;
        private const int ImageIndexElementOkSelected = 3;

        /// <summary>
        /// Tab page indices of the dialog's tab control.
        /// </summary>
        private const int TabSelection = 0;
        private const int TabOptions = 1;

        /// <summary>
        /// Item positions in _cbPreferredSuperStringPointData. They match the order in which
        /// InitializeOptions adds the four localized entries, so reordering either side breaks the
        /// mapping.
        /// </summary>
        private const int PreferredPointDataGenericPointNumberIndex = 0;
        private const int PreferredPointDataPointData = 1;
        private const int PreferredPointDataTextValue = 2;
        private const int PreferredPointDataTextData = 3;

        #endregion Constants

        #region Fields

        /// <summary>
        /// Registry subkey under the host's machine product root. InitializeOptions opens it under
        /// HKEY_LOCAL_MACHINE to read the LayerLabelMaskFile value.
        /// </summary>
        private string AppRegistryPath = HostApplicationServices.Current.MachineRegistryProductRootKey + @"\Extension for 12d\Import";
        private readonly StringModelContainer _modelContainer = new StringModelContainer();
        private bool _allowFormClosing = true;
        private StringModel _selectedModel;
        private bool _hideBadElements;
        private bool _hideBadModels = false;
        private SimpleListViewSorter _lvSortElements;
        private SimpleListViewSorter _lvSortModels;
        private bool _updatingElements;
        private ImportOptions _importOptions;
        private readonly Color _unsupportedModelColor = Color.FromArgb(100, 100, 100);
        private List<string> _alignmentNames = new List<string>();
        private List<string> _alignmentProfileNames = new List<string>();
        private List<string> _alignmentProfileViewNames = new List<string>();
        private List<string> _alignmentsWithProfilesNames = new List<string>();
        private List<string> _pipeNetworkNames = new List<string>();
        /// <summary>
        /// Keyed by name. The surface style cache is filled in Initialize with upper-cased style
        /// names mapped to true, so lookups must upper-case the name first.
        /// </summary>
        private readonly Hashtable _layerNameCache = new Hashtable();
        private readonly Hashtable _surfaceStyleNameCache = new Hashtable();
        private int _currentPenzFileNumber = 0;
        private int _buildFailureCount = 0;
        private DateTime _dateStamp;

        #endregion Fields

        #region Constructors

        public ImportForm()
        {
            // All setup happens in Initialize, so a new form already reflects the current drawing
            // and the saved settings.
            Initialize();
        }

        #endregion Constructors

        #region Initialization

        /// <summary>
        /// Runs the setup in a fixed order. InitializeComponent must come first because every later
        /// step touches designer-created controls. InitializeOptions then fills the lists and
        /// writes defaults before ImportOptionsFromRegistry runs. Site-dependent controls are
        /// adjusted only after both have run, so a saved site choice is checked as well. At the end
        /// it caches existing object names from the drawing.
        /// </summary>
        private void Initialize()
        {
            // Initialize controls
            InitializeComponent();

            LocalizeUi();
            // Model list columns sort as case-insensitive text, then two integer columns. Element
            // list columns both sort as case-insensitive text. Each array needs one sort type per
            // column.
            this._lvSortModels = new SimpleListViewSorter(this._lvModels, new Type[] { typeof(SimpleListViewTextCaseInsensitiveSort), typeof(SimpleListViewIntegerSort), typeof(SimpleListViewIntegerSort) });
            this._lvSortElements = new SimpleListViewSorter(this._lvElements, new Type[] { typeof(SimpleListViewTextCaseInsensitiveSort), typeof(SimpleListViewTextCaseInsensitiveSort) });
            InitializeOptions();
            ImportOptionsFromRegistry();

            // Disable the selection controls
            EnableSelectionControls(false);

            // If there are no sites in the drawing disable the
            // 'Assign sites from string types' radio button
            if (Gio.BelretecDoc.Sites.Count == 0)
            {
                // A saved setting may have selected site assignment. If no site exists, the choice
                // moves to variable-based sites, so the option about to be disabled is not left
                // selected.
                if (this._rbSitesAssign.Checked)
                {
                    this._rbSitesFromVariables.Checked = true;
                }

                this._rbSitesAssign.Enabled = false;
            }

            // Disable/Enable the other controls
            EnableDisableOptionControls();

            // Disable the 'View Log' button
            this._btnViewLog.Enabled = false;

            // Load the import options
            this._importOptions = GetImportOptions();

            // Fills the layer mask list view from the options just loaded, so it must come after
            // GetImportOptions.
            this._importOptions.LayerMatcher.FillListView(this._lvLayerMasks);

            // Make the options global available
            Gio.OptionsImport = this._importOptions;

            // Clears both file names on the shared options, so no file from an earlier import
            // stays attached before the user picks one.
            Gio.OptionsImport.SourceDataFileName = string.Empty;
            Gio.OptionsImport.SelectedFileName = string.Empty;

            // Make a list of all existing pipe network names
            for (int i = 0; i < Gio.PipeDoc.PipeNetworks.Count; i++)
            {
                // Pipe network names keep their original case, unlike the alignment-related names
                // below.
                this._pipeNetworkNames.Add(Gio.PipeDoc.PipeNetworks.Item(i).Name);
            }

            // Make a list of all existing alignments, alignment profiles and alignment profile views
            for (int i = 0; i < Gio.BelretecDoc.AlignmentsSiteless.Count; i++)
            {
                // Siteless alignments are scanned first. Site alignments follow in the next loop,
                // and both loops feed the same three lists. Lists allow duplicates, so two
                // alignments with the same name in different sites give two entries.
                BelretecAlignment alignment = Gio.BelretecDoc.AlignmentsSiteless.Item(i);
                this._alignmentNames.Add(alignment.Name.ToUpperInvariant());

                for (int profileCounter = 0; profileCounter < alignment.Profiles.Count; profileCounter++)
                {
                    this._alignmentProfileNames.Add(alignment.Profiles.Item(profileCounter).Name.ToUpperInvariant());
                }

                for (int profileViewCounter = 0; profileViewCounter < alignment.ProfileViews.Count; profileViewCounter++)
                {
                    this._alignmentProfileViewNames.Add(alignment.ProfileViews.Item(profileViewCounter).Name.ToUpperInvariant());
                }
            }

            // Same collection as above, but for alignments owned by each site. The site count
            // comes from the same collection that drove the sites check earlier.
            for (int siteCounter = 0; siteCounter < Gio.BelretecDoc.Sites.Count; siteCounter++)
            {
                for (int alignmentCounter = 0; alignmentCounter < Gio.BelretecDoc.Sites.Item(siteCounter).Alignments.Count; alignmentCounter++)
                {
                    BelretecAlignment alignment = Gio.BelretecDoc.Sites.Item(siteCounter).Alignments.Item(alignmentCounter);
                    this._alignmentNames.Add(alignment.Name.ToUpperInvariant());

                    for (int profileCounter = 0; profileCounter < alignment.Profiles.Count; profileCounter++)
                    {
                        this._alignmentProfileNames.Add(alignment.Profiles.Item(profileCounter).Name.ToUpperInvariant());
                    }

                    for (int profileViewCounter = 0; profileViewCounter < alignment.ProfileViews.Count; profileViewCounter++)
                    {
                        this._alignmentProfileViewNames.Add(alignment.ProfileViews.Item(profileViewCounter).Name.ToUpperInvariant());
                    }
                }
            }

            BelretecSurfaceStyles surfaceStyles = Gio.BelretecDoc.SurfaceStyles;

            for (int surfaceStyleCounter = 0; surfaceStyleCounter < surfaceStyles.Count; surfaceStyleCounter++)
            {
                // Hashtable.Add throws on an existing key. Two surface styles whose names differ
                // only in case would map to the same upper-cased key and raise here.
                this._surfaceStyleNameCache.Add(surfaceStyles[surfaceStyleCounter].Name.ToUpperInvariant(), true);
            }
        }

        /// <summary>
        /// Fills every option list from the drawing and writes the default state of every option
        /// control. Most lists end by selecting index 0 without a count check, so an empty style
        /// collection makes that assignment throw ArgumentOutOfRangeException. The pipe and
        /// structure label style lists are the exceptions and are guarded. Sites are also guarded.
        /// </summary>
        private void InitializeOptions()
        {
            // Fill the selection comboboxes with localized names

            // String model selection type
            this._tscbSelection.Items.Clear();
            // Index 0 means the current model and index 1 means all models. The selection starts
            // on the current model.
            this._tscbSelection.Items.Add(Localizer.GetString("SUICurrentModel"));
            this._tscbSelection.Items.Add(Localizer.GetString("SUIAllModels"));
            this._tscbSelection.SelectedIndex = 0;

            // String element type
            this._tscbElementType.Items.Clear();

            foreach (object elementType in Enum.GetValues(typeof(StringElementType)))
            {
                // Undefined is left out, so index 0 is the first remaining value in Enum.GetValues
                // order, which is ascending by underlying value.
                if ((StringElementType)elementType != StringElementType.Undefined)
                {
                    this._tscbElementType.Items.Add(((StringElementType)elementType).ToLocalizedName());
                }
            }
            this._tscbElementType.SelectedIndex = 0;

            // Preferred point data in super strings (
            this._cbPreferredSuperStringPointData.Items.Clear();
            this._cbPreferredSuperStringPointData.Items.Add(Localizer.GetString("SUIPreferredPointDataGenericPointNumber"));
            this._cbPreferredSuperStringPointData.Items.Add(Localizer.GetString("SUIPreferredPointDataPointData"));
            this._cbPreferredSuperStringPointData.Items.Add(Localizer.GetString("SUIPreferredPointDataTextValue"));
            this._cbPreferredSuperStringPointData.Items.Add(Localizer.GetString("SUIPreferredPointDataTextData"));

            this._cbPreferredSuperStringPointData.SelectedIndex = 0;

            // Surface style
            this._cbSurfaceStyle.Items.Clear();
            // The built-in 12d surface style name always comes first. Any drawing style with the
            // same name, compared case-insensitively, is skipped, so it appears only once and can
            // be preselected.
            string string12DSurfaceStyle = Localizer.GetString("CFG12DSurfaceStyleName");
            this._cbSurfaceStyle.Items.Add(string12DSurfaceStyle);

            for (int surfaceStyleCounter = 0; surfaceStyleCounter < Gio.BelretecDoc.SurfaceStyles.Count; surfaceStyleCounter++)
            {
                if (string.Compare(string12DSurfaceStyle, Gio.BelretecDoc.SurfaceStyles[surfaceStyleCounter].Name, true, CultureInfo.InvariantCulture) != 0)
                {
                    this._cbSurfaceStyle.Items.Add(Gio.BelretecDoc.SurfaceStyles[surfaceStyleCounter].Name);
                }
            }

            this._cbSurfaceStyle.SelectedItem = string12DSurfaceStyle;

            // Point style
            this._cbPointStyle.Items.Clear();
            // Point style and point label style lists begin with a localized None entry, so index
            // 0 always exists for these two and means no style.
            this._cbPointStyle.Items.Add(Localizer.GetString("StyleNone"));

            for (int pointStyleCounter = 0; pointStyleCounter < Gio.BelretecDoc.PointStyles.Count; pointStyleCounter++)
            {
                this._cbPointStyle.Items.Add(Gio.BelretecDoc.PointStyles[pointStyleCounter].Name);
            }

            this._cbPointStyle.SelectedIndex = 0;

            // Point label style
            this._cbPointLabelStyle.Items.Clear();
            this._cbPointLabelStyle.Items.Add(Localizer.GetString("StyleNone"));

            for (int pointLabelStyleCounter = 0; pointLabelStyleCounter < Gio.BelretecDoc.PointLabelStyles.Count; pointLabelStyleCounter++)
            {
                this._cbPointLabelStyle.Items.Add(Gio.BelretecDoc.PointLabelStyles[pointLabelStyleCounter].Name);
            }

            this._cbPointLabelStyle.SelectedIndex = 0;

            // Alignment style
            this._cbAlignmentStyle.Items.Clear();

            for (int alignmentStyleCounter = 0; alignmentStyleCounter < Gio.BelretecDoc.AlignmentStyles.Count; alignmentStyleCounter++)
            {
                this._cbAlignmentStyle.Items.Add(Gio.BelretecDoc.AlignmentStyles[alignmentStyleCounter].Name);
            }

            this._cbAlignmentStyle.SelectedIndex = 0;

            // Alignment label style
            this._cbAlignmentLabelStyle.Items.Clear();

            for (int alignmentLabelStyleCounter = 0; alignmentLabelStyleCounter < Gio.BelretecDoc.AlignmentLabelStyleSets.Count; alignmentLabelStyleCounter++)
            {
                this._cbAlignmentLabelStyle.Items.Add(Gio.BelretecDoc.AlignmentLabelStyleSets[alignmentLabelStyleCounter].Name);
            }

            this._cbAlignmentLabelStyle.SelectedIndex = 0;

            // Profile style
            this._cbProfileStyle.Items.Clear();

            for (int profileStyleCounter = 0; profileStyleCounter < Gio.BelretecDoc.LandProfileStyles.Count; profileStyleCounter++)
            {
                this._cbProfileStyle.Items.Add(Gio.BelretecDoc.LandProfileStyles[profileStyleCounter].Name);
            }

            this._cbProfileStyle.SelectedIndex = 0;

            // Profile view style
            this._cbProfileViewStyle.Items.Clear();

            for (int profileViewStyleCounter = 0; profileViewStyleCounter < Gio.BelretecDoc.ProfileViewStyles.Count; profileViewStyleCounter++)
            {
                // Profile view styles are stored as ComboBoxValue pairs. Each pairs an ObjectId,
                // built from the COM ObjectID through IntPtr, with a display name, so the selected
                // entry can give back the object itself and not just its name. Profile view band
                // style sets below do the same.
                this._cbProfileViewStyle.Items.Add(new ComboBoxValue(new ObjectId((IntPtr)Gio.BelretecDoc.ProfileViewStyles[profileViewStyleCounter].ObjectID), Gio.BelretecDoc.ProfileViewStyles[profileViewStyleCounter].Name.ToString()));
            }

            this._cbProfileViewStyle.SelectedIndex = 0;

            // Profile label style
            this._cbProfileLabelStyleSet.Items.Clear();

            for (int profileLabelStyleSetCounter = 0; profileLabelStyleSetCounter < Gio.BelretecDoc.ProfileLabelStyleSets.Count; profileLabelStyleSetCounter++)
            {
                this._cbProfileLabelStyleSet.Items.Add(Gio.BelretecDoc.ProfileLabelStyleSets[profileLabelStyleSetCounter].Name);
            }

            this._cbProfileLabelStyleSet.SelectedIndex = 0;

            // Profile view band style
            this._cbProfileViewBandStyleSet.Items.Clear();

            for (int profileViewBandStyleSetCounter = 0; profileViewBandStyleSetCounter < Gio.BelretecDoc.ProfileViewBandStyleSets.Count; profileViewBandStyleSetCounter++)
            {
                this._cbProfileViewBandStyleSet.Items.Add(new ComboBoxValue(new ObjectId((IntPtr)Gio.BelretecDoc.ProfileViewBandStyleSets[profileViewBandStyleSetCounter].ObjectID), Gio.BelretecDoc.ProfileViewBandStyleSets[profileViewBandStyleSetCounter].Name.ToString()));
            }

            this._cbProfileViewBandStyleSet.SelectedIndex = 0;

            // Spriral types
            this._cbAlignmentSpiralType.Items.Clear();
            // Spiral types are added as enum name strings in this fixed order, so Clothoid is the
            // default at index 0.
            this._cbAlignmentSpiralType.Items.AddRange(new object[] { AlignmentSpiralTypes.Clothoid.ToString(), AlignmentSpiralTypes.JapCubic.ToString(), AlignmentSpiralTypes.SineHalfWave.ToString(), AlignmentSpiralTypes.Bloss.ToString(), AlignmentSpiralTypes.CubicParabola.ToString(), AlignmentSpiralTypes.Sinusoidal.ToString(), AlignmentSpiralTypes.BiQuadratic.ToString() });
            this._cbAlignmentSpiralType.SelectedIndex = 0;

            // Sites
            this._cbSites.Items.Clear();

            for (int siteCounter = 0; siteCounter < Gio.BelretecDoc.Sites.Count; siteCounter++)
            {
                this._cbSites.Items.Add(Gio.BelretecDoc.Sites.Item(siteCounter).Name);
            }

            // A site is preselected only when one exists. Otherwise the sites list stays empty
            // with no selection.
            if (Gio.BelretecDoc.Sites.Count > 0)
            {
                this._cbSites.SelectedItem = Gio.BelretecDoc.Sites.Item(0).Name;
            }

            // Layers
            this._cbLayers.Items.Clear();

            for (int layerCounter = 0; layerCounter < Gio.AcadDoc.Layers.Count; layerCounter++)
            {
                this._cbLayers.Items.Add(Gio.AcadDoc.Layers.Item(layerCounter).Name);
            }

            this._cbLayers.SelectedIndex = 0;

            // For Pipe Network
            this._cbPipeLabelStyle.Items.Clear();

            for (int pipeLabelStylesCounter = 0; pipeLabelStylesCounter < Gio.PipeDoc.PipeNetworkLabelStyles.PipeLabelStyles.Count; pipeLabelStylesCounter++)
            {
                this._cbPipeLabelStyle.Items.Add(Gio.PipeDoc.PipeNetworkLabelStyles.PipeLabelStyles[pipeLabelStylesCounter].Name);
            }

            // Unlike most lists here, the pipe and structure label style lists may be empty. They
            // are only given a selection when they have items.
            if (this._cbPipeLabelStyle.Items.Count > 0)
            {
                this._cbPipeLabelStyle.SelectedIndex = 0;
            }

            this._cbStructureLabelStyle.Items.Clear();

            for (int structureLabelStylesCounter = 0; structureLabelStylesCounter < Gio.PipeDoc.PipeNetworkLabelStyles.StructureLabelStyles.Count; structureLabelStylesCounter++)
            {
                this._cbStructureLabelStyle.Items.Add(Gio.PipeDoc.PipeNetworkLabelStyles.StructureLabelStyles[structureLabelStylesCounter].Name);
            }

            if (this._cbStructureLabelStyle.Items.Count > 0)
            {
                this._cbStructureLabelStyle.SelectedIndex = 0;
            }


            // Pipe and structure style lists are filled inside a short-lived transaction on the
            // active document's database. The transaction is disposed without Commit, which ends
            // it with an abort.
            using (Transaction t = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                PopulatePipeStylesCombo(t);
                PopulateStructureStylesCombo(t);
            }

            using (Transaction t = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                // The order matters. The parts list must be filled and selected before its
                // ObjectId is unboxed for the family lists. Sizes are filled only when a family
                // actually produced an ObjectId selection, which the is-checks test.
                PopulatePartsListsCombo(t);

                PopulatePipePartFamiliesCombo(t, (ObjectId)this._cbPartsList.SelectedValue);
                PopulateStructurePartFamiliesCombo(t, (ObjectId)this._cbPartsList.SelectedValue);

                if (this._cbPartFamilyPipes.SelectedValue is ObjectId)
                    PopulatePipePartSizesCombo(t, (ObjectId)this._cbPartFamilyPipes.SelectedValue);
                if (this._cbPartFamilyStructures.SelectedValue is ObjectId)
                    PopulateStructurePartSizesCombo(t, (ObjectId)this._cbPartFamilyStructures.SelectedValue);
            }

            // Default Z value
            this._nudDefaultZ.Maximum = new decimal(-1, -1, -1, false, 0);
            // The decimal built from three -1 parts with scale 0 sets all 96 mantissa bits. The
            // maximum is therefore decimal.MaxValue, and the minimum (sign set) is
            // decimal.MinValue, which leaves the default Z effectively unbounded. It starts at 0.
            this._nudDefaultZ.Minimum = new decimal(-1, -1, -1, true, 0);
            this._nudDefaultZ.Value = new decimal(0, 0, 0, false, 0);

            // Format description
            this._tbFormatDescription.Text = Localizer.GetString("DefaultFormatDescription");

            // Default model and sting name
            this._tbDefaultModelName.Text = Localizer.GetString("None");
            // Default model and string names both start as the localized None text.
            this._tbDefaultStringName.Text = Localizer.GetString("None");

            // Layer assignment with variables
            this._cbLayerWithVariables.Text = "12d [*modelname*]";
            // Each template mixes literal text with the *modelname*, *stringlabel* and
            // *stringtype* placeholders. For example, "12d [*modelname* - *stringtype*]" combines
            // the model name and the string type inside the brackets. The site list below offers
            // the same eight templates.
            this._cbLayerWithVariables.Items.Clear();
            this._cbLayerWithVariables.Items.Add("12d [*modelname*]");
            this._cbLayerWithVariables.Items.Add("12d [*stringlabel*]");
            this._cbLayerWithVariables.Items.Add("12d [*stringtype*]");
            this._cbLayerWithVariables.Items.Add("12d [*modelname* - *stringlabel*]");
            this._cbLayerWithVariables.Items.Add("12d [*modelname* - *stringtype*]");
            this._cbLayerWithVariables.Items.Add("*modelname*");
            this._cbLayerWithVariables.Items.Add("*stringlabel*");
            this._cbLayerWithVariables.Items.Add("*stringtype*");

            // Site assignment with variables
            this._cbSiteWithVariables.Text = "12d [*modelname*]";
            this._cbSiteWithVariables.Items.Clear();
            this._cbSiteWithVariables.Items.Add("12d [*modelname*]");
            this._cbSiteWithVariables.Items.Add("12d [*stringlabel*]");
            this._cbSiteWithVariables.Items.Add("12d [*stringtype*]");
            this._cbSiteWithVariables.Items.Add("12d [*modelname* - *stringlabel*]");
            this._cbSiteWithVariables.Items.Add("12d [*modelname* - *stringtype*]");
            this._cbSiteWithVariables.Items.Add("*modelname*");
            this._cbSiteWithVariables.Items.Add("*stringlabel*");
            this._cbSiteWithVariables.Items.Add("*stringtype*");

            // Layer label mask table
            string filename = string.Empty;
            // A missing subkey, or a missing or empty LayerLabelMaskFile value, falls back to
            // Default.tbl in the folder of the executing assembly.
            RegistryKey appRegistrySubKey = Registry.LocalMachine.OpenSubKey(this.AppRegistryPath);

            if (appRegistrySubKey != null)
            {
                filename = (string)appRegistrySubKey.GetValue("LayerLabelMaskFile");
                appRegistrySubKey.Close();
            }

            if (string.IsNullOrEmpty(filename))
            {
                filename = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Default.tbl");
            }

            // Shorten the path to fit in the text field.
            this._lblLayerLabelMaskFile.Text = PathShortener(filename,
                                                             this._lblLayerLabelMaskFile.Width,
                                                             this._lblLayerLabelMaskFile.Font,
                                                             TextFormatFlags.PathEllipsis);

            // The label's Text holds only an ellipsized path fitted to its width. The full path is
            // kept in Tag, so code that needs the real file must read Tag. The point files folder
            // below follows the same pattern with the drawing's path.
            this._lblLayerLabelMaskFile.Tag = filename;

            this._lblPointFilesFolder.Text = PathShortener(Gio.BelretecDoc.Path,
                                                           this._lblPointFilesFolder.Width,
                                                           this._lblPointFilesFolder.Font,
                                                           TextFormatFlags.PathEllipsis);

            this._lblPointFilesFolder.Tag = Gio.BelretecDoc.Path;

            // Defaults for the ignore and progress check boxes: all are off.
            this._cbIgnoreDuplicateElements.Checked = false;
            this._cbIgnoreOrphanElements.Checked = false;
            this._cbIgnoreNamelessElements.Checked = false;
            this._cbReportProgressCommandLine.Checked = false;

            // Layer and site assignment both default to variable templates. The other radio
            // buttons are cleared explicitly so the intended one is the only one checked.
            this._rbLayersFromVariables.Checked = true;
            this._rbLayersAssign.Checked = false;
            this._rbLayersFromLabels.Checked = false;

            this._rbSitesFromVariables.Checked = true;
            this._rbSitesSiteless.Checked = false;
            this._rbSitesAssign.Checked = false;
            this._cbAddXRecords.Checked = true;

            this._rbSurfacesPrefixModelName.Checked = false;
            this._rbSurfacesPostfixUniqueNumber.Checked = false;
            // Surface naming defaults to both prefix and postfix. Surfaces are built from
            // breaklines rather than point files, and nearest part sizes are allowed.
            this._rbSurfacesPrefixAndPostfix.Checked = true;
            this._rbSurfacesFromBreaklines.Checked = true;
            this._rbSurfacesFromPointFiles.Checked = false;
            this._cbAllowNearestSize.Checked = true;

            _cbUsePipeAttribs.Checked = false;
            _cbUseStructureAttribs.Checked = false;

            // Pipe and structure attribute grids start empty, and their use is switched off.
            _dgPipeAttribs.Rows.Clear();
            _dgStructureAttribs.Rows.Clear();
        }

        #endregion Initialization
    }

    #endregion ImportForm class
}
