/*
 * Builds the import dialog: a status strip with a text label and progress bar under a tab control
 * with three pages, one for picking models and strings, one for import options, and one for pipe
 * and structure network settings. InitializeComponent creates, sizes and nests every control field
 * below. It suspends layout on each container until all properties are set, then resumes them in
 * one pass. It also subscribes handler methods by name to clicks, check changes, selection
 * changes, focus loss, help requests and form closing, so each such name must match a method of
 * the class. Context menus and image lists are created with the components container, so they are
 * disposed along with it.
 */
namespace Autodesk.Civil.TwelveD;

using System;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Properties = Autodesk.Civil.TwelveDExport.Properties;
using System.Windows.Forms;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;

using Ignytion.Math;

public partial class ImportForm : System.Windows.Forms.Form
{
    #region Windows Form Designer generated code

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Holds _statusLabel and _progressBar; the label has Spring set, so it takes whatever width
    /// the 420-pixel progress bar leaves.
    /// </summary>
    private System.Windows.Forms.StatusStrip _statusStrip;

    private System.Windows.Forms.ToolStripStatusLabel _statusLabel;

    private System.Windows.Forms.ToolStripProgressBar _progressBar;

    /// <summary>
    /// Fills the form above the status strip and takes tab icons from _ilTabs by index: Selection
    /// uses 1, while Options and Networks both use 0.
    /// </summary>
    private System.Windows.Forms.TabControl _tabControl;

    private System.Windows.Forms.TabPage _tabPageSelection;

    private System.Windows.Forms.TabPage _tabPageOptions;

    private System.Windows.Forms.GroupBox _gbLayers;

    private System.Windows.Forms.GroupBox _gbOptions;

    private System.Windows.Forms.Label _labelDefaultStringName;

    private System.Windows.Forms.CheckBox _cbAddXRecords;

    private System.Windows.Forms.Label _labelDefaultModelName;

    private System.Windows.Forms.TextBox _tbDefaultStringName;

    private System.Windows.Forms.TextBox _tbDefaultModelName;

    private System.Windows.Forms.CheckBox _cbIgnoreNamelessElements;

    private System.Windows.Forms.Button _btnReset;

    private System.Windows.Forms.Label _labelDefaultZ;

    private System.Windows.Forms.CheckBox _cbIgnoreOrphanElements;

    private System.Windows.Forms.NumericUpDown _nudDefaultZ;

    private System.Windows.Forms.CheckBox _cbIgnoreDuplicateElements;

    private System.Windows.Forms.CheckBox _cbReportProgressCommandLine;

    /// <summary>
    /// Anchored bottom-left, while Import, Cancel and Help are anchored bottom-right, so resizing
    /// the form moves them apart.
    /// </summary>
    private System.Windows.Forms.Button _btnViewLog;

    /// <summary>
    /// Has DialogResult Cancel and is also the form's CancelButton, so both this button and the
    /// Escape key close the dialog with Cancel. Import sets no DialogResult and acts only through
    /// its Click handler.
    /// </summary>
    private System.Windows.Forms.Button _btnCancel;

    private System.Windows.Forms.Button _btnImport;

    /// <summary>
    /// The form also sets HelpButton and handles HelpRequested, giving a second way to ask for help
    /// besides this button.
    /// </summary>
    private System.Windows.Forms.Button _btnHelp;

    /// <summary>
    /// The left panel holds the models list and the right panel the strings list, with the splitter
    /// 631 pixels into the 1331-pixel width.
    /// </summary>
    private System.Windows.Forms.SplitContainer _splitContainer;

    /// <summary>
    /// Allows one selection at a time, keeps rows sorted ascending by their text and shows three
    /// columns: name, valid count and invalid count, with the counts right-aligned.
    /// </summary>
    private System.Windows.Forms.ListView _lvModels;

    private System.Windows.Forms.ColumnHeader _chModelName;

    private System.Windows.Forms.ColumnHeader _chModelElementCount;

    private System.Windows.Forms.ColumnHeader _chModelElementCountInvalid;

    /// <summary>
    /// Opens on right-click in _lvModels. The first two items act on the strings of the selected
    /// model; after the separator, the last two act on all models.
    /// </summary>
    private System.Windows.Forms.ContextMenuStrip _ctmModels;

    private System.Windows.Forms.ToolStripMenuItem _miSelectAllStringsInModel;

    private System.Windows.Forms.ToolStripMenuItem _miDeselectAllStringsInModel;

    private System.Windows.Forms.ToolStripSeparator _toolStripSeparator4;

    private System.Windows.Forms.ToolStripMenuItem _miSelectAllModels;

    private System.Windows.Forms.ToolStripMenuItem _miDeselectAllModels;

    /// <summary>
    /// Images come from the form's resource stream. SetKeyName only names entries that already
    /// exist by index, so keys 0 to 6 must match the order of the stored images.
    /// </summary>
    private System.Windows.Forms.ImageList _ilModels;

    /// <summary>
    /// Unlike the models list, this one shows check boxes and allows several rows to be selected.
    /// ItemCheck is raised before the checked state changes.
    /// </summary>
    private System.Windows.Forms.ListView _lvElements;

    private System.Windows.Forms.ColumnHeader _chElementName;

    private System.Windows.Forms.ColumnHeader _chElementType;

    private System.Windows.Forms.ContextMenuStrip _ctmElements;

    private System.Windows.Forms.ToolStripMenuItem _miSelectAllElements;

    private System.Windows.Forms.ToolStripMenuItem _miDeselectAllElements;

    /// <summary>
    /// Holds four icons: index 0 invalid, 1 unsupported, 2 OK, 3 OK and selected.
    /// </summary>
    private System.Windows.Forms.ImageList _ilElements;

    private System.Windows.Forms.ToolStrip _toolStrip;

    private System.Windows.Forms.ToolStripButton _tsbOpen;

    private System.Windows.Forms.ToolStripSeparator _toolStripSeparator1;

    /// <summary>
    /// DropDownList, so only listed entries can be picked. It is not sorted, so entries keep the
    /// order they were added in; _tscbElementType, by contrast, sorts its entries.
    /// </summary>
    private System.Windows.Forms.ToolStripComboBox _tscbSelection;

    private System.Windows.Forms.ToolStripSeparator _toolStripSeparator2;

    private System.Windows.Forms.ToolStripLabel _toolStripLabelStringType;

    private System.Windows.Forms.ToolStripComboBox _tscbElementType;

    private System.Windows.Forms.ToolStripButton _tsbSelectElementsByType;

    private System.Windows.Forms.ToolStripButton _tsbDeselectElementsByType;

    private System.Windows.Forms.ToolStripSeparator _toolStripSeparator3;

    private System.Windows.Forms.ToolStripLabel _toolStripLabelStringName;

    /// <summary>
    /// Starts as "*" and accepts at most 512 characters.
    /// </summary>
    private System.Windows.Forms.ToolStripTextBox _tstbElementMask;

    private System.Windows.Forms.ToolStripButton _tsbSelectElementsByMask;

    private System.Windows.Forms.ToolStripButton _tsbDeselectElementsByMask;

    /// <summary>
    /// Right-aligned items are laid out from the right edge in collection order. This button is
    /// rightmost, with "Strings :" to its left, then the models button and "Models :".
    /// </summary>
    private System.Windows.Forms.ToolStripButton _tsbHideBadElements;

    private System.Windows.Forms.ToolStripLabel _toolStripLabelStrings;

    private System.Windows.Forms.ToolStripButton _tsbHideBadModels;

    private System.Windows.Forms.ToolStripLabel _toolStripLabelModels;

    private System.Windows.Forms.ImageList _ilTabs;

    private System.Windows.Forms.GroupBox _gbSurfaces;

    /// <summary>
    /// The three naming options share _gbSurfaces, so checking one clears the others; "Both Prefix
    /// and Suffix" is checked at start. No handler is attached to these buttons.
    /// </summary>
    private System.Windows.Forms.RadioButton _rbSurfacesPrefixAndPostfix;

    private System.Windows.Forms.RadioButton _rbSurfacesPostfixUniqueNumber;

    private System.Windows.Forms.RadioButton _rbSurfacesPrefixModelName;

    private System.Windows.Forms.GroupBox _gbSurfaceCreation;

    /// <summary>
    /// Shares _gbSurfaceCreation with the point-files option, which is the one checked at start.
    /// </summary>
    private System.Windows.Forms.RadioButton _rbSurfacesFromBreaklines;

    private System.Windows.Forms.Label _labelSurfaceDisplayStyle;

    private System.Windows.Forms.ComboBox _cbSurfaceStyle;

    private System.Windows.Forms.RadioButton _rbSurfacesFromPointFiles;

    private System.Windows.Forms.GroupBox _gbSites;

    /// <summary>
    /// No DropDownStyle is set, so it keeps the editable default and accepts typed text, unlike the
    /// DropDownList _cbSites.
    /// </summary>
    private System.Windows.Forms.ComboBox _cbSiteWithVariables;

    /// <summary>
    /// Each of the three site options has a CheckedChanged handler. Switching options raises it on
    /// both the button that loses the check and the one that gains it. "From String With Variables"
    /// is checked at start.
    /// </summary>
    private System.Windows.Forms.RadioButton _rbSitesSiteless;

    private System.Windows.Forms.ComboBox _cbSites;

    private System.Windows.Forms.RadioButton _rbSitesAssign;

    private System.Windows.Forms.RadioButton _rbSitesFromVariables;

    private System.Windows.Forms.Button _btnLayersEdit;

    /// <summary>
    /// Shows mask, layer name and color columns, with no check boxes.
    /// </summary>
    private System.Windows.Forms.ListView _lvLayerMasks;

    private System.Windows.Forms.ColumnHeader _chLayerLabelMask;

    private System.Windows.Forms.ColumnHeader _chLayerLabelMaskName;

    private System.Windows.Forms.ColumnHeader _chLayerLabelMaskColor;

    private System.Windows.Forms.Button _btnLayersLoad;

    /// <summary>
    /// Shows "Default.tbl" at start, with the Load and Edit buttons to its right.
    /// </summary>
    private System.Windows.Forms.Label _lblLayerLabelMaskFile;

    private System.Windows.Forms.ComboBox _cbLayers;

    private System.Windows.Forms.RadioButton _rbLayersFromLabels;

    private System.Windows.Forms.RadioButton _rbLayersAssign;

    /// <summary>
    /// Follows the same three-way pattern as the site options, with a handler on each button and
    /// "From String With Variables" as the default.
    /// </summary>
    private System.Windows.Forms.RadioButton _rbLayersFromVariables;

    /// <summary>
    /// Editable like _cbSiteWithVariables, since no DropDownStyle is set.
    /// </summary>
    private System.Windows.Forms.ComboBox _cbLayerWithVariables;

    private System.Windows.Forms.GroupBox _gbAlignmentStyles;
    private System.Windows.Forms.Label _labelAlignmentStyle;
    /// <summary>
    /// The style combos set Sorted, so entries show alphabetically whatever order they are added
    /// in.
    /// </summary>
    private System.Windows.Forms.ComboBox _cbAlignmentStyle;
    private System.Windows.Forms.Label _labelAlignmentLabelStyle;
    private System.Windows.Forms.ComboBox _cbAlignmentLabelStyle;

    private System.Windows.Forms.GroupBox _gbDefaultFolders;
    private System.Windows.Forms.Label _labelDefaultPointFileFolder;
    private System.Windows.Forms.Button _btnSetPointFileFolder;
    /// <summary>
    /// Empty at start; its Fixed3D border makes it look like a read-only field.
    /// </summary>
    private System.Windows.Forms.Label _lblPointFilesFolder;
    private System.Windows.Forms.GroupBox _gbPointStyleOptions;
    private System.Windows.Forms.Label _labelPointLabelStyle;
    private System.Windows.Forms.ComboBox _cbPointLabelStyle;
    private System.Windows.Forms.Label _labelPointStyle;
    private System.Windows.Forms.ComboBox _cbPointStyle;
    /// <summary>
    /// Unlike the style combos above it, this one is not sorted, so its entries keep their
    /// insertion order.
    /// </summary>
    private System.Windows.Forms.ComboBox _cbPreferredSuperStringPointData;
    /// <summary>
    /// Starts as "String Label:$1 Point:$2".
    /// </summary>
    private System.Windows.Forms.TextBox _tbFormatDescription;
    private System.Windows.Forms.Label _labelPreferredStringPointData;
    private System.Windows.Forms.Label _labelFormatDescription;
    private System.Windows.Forms.GroupBox _gbProfileStyles;
    private System.Windows.Forms.ComboBox _cbProfileViewBandStyleSet;
    private System.Windows.Forms.Label _labelProfileViewBandStyleSet;
    private System.Windows.Forms.ComboBox _cbProfileLabelStyleSet;
    private System.Windows.Forms.Label _labelProfileLabelStyleSet;
    private System.Windows.Forms.Label _labelProfileStyle;
    private System.Windows.Forms.Label _labelProfileViewStyle;
    private System.Windows.Forms.ComboBox _cbProfileViewStyle;
    private System.Windows.Forms.ComboBox _cbProfileStyle;
    /// <summary>
    /// Not sorted, unlike the alignment style combos.
    /// </summary>
    private System.Windows.Forms.ComboBox _cbAlignmentSpiralType;
    private System.Windows.Forms.Label _labelAlignmentSpiralType;
    private System.Windows.Forms.TabPage _tabPageNetworks;
    private System.Windows.Forms.GroupBox _gbPipeAttribs;
    private System.Windows.Forms.GroupBox _gbStructureAttribs;
    private System.Windows.Forms.GroupBox _gbStructureStyles;
    private System.Windows.Forms.ComboBox _cbStructureLabelStyle;
    private System.Windows.Forms.ComboBox _cbStructureStyle;
    private System.Windows.Forms.Label _lbStructureStyle;
    private System.Windows.Forms.Label _lbStructureLabelStyle;
    private System.Windows.Forms.GroupBox _gbPipeStyles;
    private System.Windows.Forms.ComboBox _cbPipeLabelStyle;
    private System.Windows.Forms.Label _lbPipeLabelStyle;
    private System.Windows.Forms.ComboBox _cbPipeStyle;
    private System.Windows.Forms.Label _lbPipeStyle;
    private System.Windows.Forms.GroupBox _gbNetworkPartsList;
    /// <summary>
    /// The parts list, family and size combos are all DropDownList and unsorted.
    /// </summary>
    private System.Windows.Forms.CheckBox _cbAllowNearestSize;
    private System.Windows.Forms.ComboBox _cbPartFamilyStructures;
    private System.Windows.Forms.ComboBox _cbPartFamilyPipes;
    private System.Windows.Forms.ComboBox _cbPartSizeStructures;
    private System.Windows.Forms.ComboBox _cbPartSizePipes;
    private System.Windows.Forms.ComboBox _cbPartsList;
    private System.Windows.Forms.Label _lbPartsList;
    private System.Windows.Forms.Label _lbPartFamilyPipes;
    private System.Windows.Forms.Label _lbPartFamilyStructures;
    private System.Windows.Forms.Label _lbPartSizePipes;
    private System.Windows.Forms.Label _lbPartSizeStructs;
    /// <summary>
    /// Both "use attributes" check boxes have their own CheckedChanged handlers.
    /// </summary>
    private System.Windows.Forms.CheckBox _cbUsePipeAttribs;
    /// <summary>
    /// Uses the three columns declared as dataGridViewTextBoxColumn1 and
    /// dataGridViewComboBoxColumn1 and 2. Both grids send CellMouseDown to the same
    /// dgv_CellMouseDown handler.
    /// </summary>
    private System.Windows.Forms.DataGridView _dgPipeAttribs;
    private System.Windows.Forms.CheckBox _cbUseStructureAttribs;
    /// <summary>
    /// Uses the AttributeName, AttributeType and TargetProperty columns. A combo cell whose value
    /// is not in its column's Items raises the grid's DataError event.
    /// </summary>
    private System.Windows.Forms.DataGridView _dgStructureAttribs;
    /// <summary>
    /// Name, type and target-property columns of the pipe grid; all three auto-size to their cells,
    /// with a minimum width of 8.
    /// </summary>
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
    private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn2;
    /// <summary>
    /// The structure grid's columns, set up the same way as the pipe grid's.
    /// </summary>
    private System.Windows.Forms.DataGridViewTextBoxColumn AttributeName;
    private System.Windows.Forms.DataGridViewComboBoxColumn AttributeType;
    private System.Windows.Forms.DataGridViewComboBoxColumn TargetProperty;
    private System.Windows.Forms.ContextMenuStrip dataGridViewMenuStrip;
    // Required methods for Designer support - do not modify
    // the contents of this method with the code editor.
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportForm));
            this._statusStrip = new System.Windows.Forms.StatusStrip();
            this._statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this._progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this._tabControl = new System.Windows.Forms.TabControl();
            this._tabPageSelection = new System.Windows.Forms.TabPage();
            this._btnViewLog = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnImport = new System.Windows.Forms.Button();
            this._btnHelp = new System.Windows.Forms.Button();
            this._splitContainer = new System.Windows.Forms.SplitContainer();
            this._lvModels = new System.Windows.Forms.ListView();
            this._chModelName = (new System.Windows.Forms.ColumnHeader());
            this._chModelElementCount = (new System.Windows.Forms.ColumnHeader());
            this._chModelElementCountInvalid = (new System.Windows.Forms.ColumnHeader());
            this._ctmModels = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._miSelectAllStringsInModel = new System.Windows.Forms.ToolStripMenuItem();
            this._miDeselectAllStringsInModel = new System.Windows.Forms.ToolStripMenuItem();
            this._toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this._miSelectAllModels = new System.Windows.Forms.ToolStripMenuItem();
            this._miDeselectAllModels = new System.Windows.Forms.ToolStripMenuItem();
            this._ilModels = new System.Windows.Forms.ImageList(this.components);
            this._lvElements = new System.Windows.Forms.ListView();
            this._chElementName = (new System.Windows.Forms.ColumnHeader());
            this._chElementType = (new System.Windows.Forms.ColumnHeader());
            this._ctmElements = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._miSelectAllElements = new System.Windows.Forms.ToolStripMenuItem();
            this._miDeselectAllElements = new System.Windows.Forms.ToolStripMenuItem();
            this._ilElements = new System.Windows.Forms.ImageList(this.components);
            this._toolStrip = new System.Windows.Forms.ToolStrip();
            this._tsbOpen = new System.Windows.Forms.ToolStripButton();
            this._toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._tscbSelection = new System.Windows.Forms.ToolStripComboBox();
            this._toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._toolStripLabelStringType = new System.Windows.Forms.ToolStripLabel();
            this._tscbElementType = new System.Windows.Forms.ToolStripComboBox();
            this._tsbSelectElementsByType = new System.Windows.Forms.ToolStripButton();
            this._tsbDeselectElementsByType = new System.Windows.Forms.ToolStripButton();
            this._toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this._toolStripLabelStringName = new System.Windows.Forms.ToolStripLabel();
            this._tstbElementMask = new System.Windows.Forms.ToolStripTextBox();
            this._tsbSelectElementsByMask = new System.Windows.Forms.ToolStripButton();
            this._tsbDeselectElementsByMask = new System.Windows.Forms.ToolStripButton();
            this._tsbHideBadElements = new System.Windows.Forms.ToolStripButton();
            this._toolStripLabelStrings = new System.Windows.Forms.ToolStripLabel();
            this._tsbHideBadModels = new System.Windows.Forms.ToolStripButton();
            this._toolStripLabelModels = new System.Windows.Forms.ToolStripLabel();
            this._tabPageOptions = new System.Windows.Forms.TabPage();
            this._gbProfileStyles = new System.Windows.Forms.GroupBox();
            this._cbProfileViewBandStyleSet = new System.Windows.Forms.ComboBox();
            this._labelProfileViewBandStyleSet = new System.Windows.Forms.Label();
            this._cbProfileLabelStyleSet = new System.Windows.Forms.ComboBox();
            this._labelProfileLabelStyleSet = new System.Windows.Forms.Label();
            this._labelProfileStyle = new System.Windows.Forms.Label();
            this._labelProfileViewStyle = new System.Windows.Forms.Label();
            this._cbProfileViewStyle = new System.Windows.Forms.ComboBox();
            this._cbProfileStyle = new System.Windows.Forms.ComboBox();
            this._gbPointStyleOptions = new System.Windows.Forms.GroupBox();
            this._cbPreferredSuperStringPointData = new System.Windows.Forms.ComboBox();
            this._tbFormatDescription = new System.Windows.Forms.TextBox();
            this._labelPreferredStringPointData = new System.Windows.Forms.Label();
            this._labelFormatDescription = new System.Windows.Forms.Label();
            this._labelPointLabelStyle = new System.Windows.Forms.Label();
            this._cbPointLabelStyle = new System.Windows.Forms.ComboBox();
            this._labelPointStyle = new System.Windows.Forms.Label();
            this._cbPointStyle = new System.Windows.Forms.ComboBox();
            this._gbDefaultFolders = new System.Windows.Forms.GroupBox();
            this._labelDefaultPointFileFolder = new System.Windows.Forms.Label();
            this._btnSetPointFileFolder = new System.Windows.Forms.Button();
            this._lblPointFilesFolder = new System.Windows.Forms.Label();
            this._gbAlignmentStyles = new System.Windows.Forms.GroupBox();
            this._cbAlignmentSpiralType = new System.Windows.Forms.ComboBox();
            this._labelAlignmentStyle = new System.Windows.Forms.Label();
            this._labelAlignmentSpiralType = new System.Windows.Forms.Label();
            this._cbAlignmentStyle = new System.Windows.Forms.ComboBox();
            this._cbAlignmentLabelStyle = new System.Windows.Forms.ComboBox();
            this._labelAlignmentLabelStyle = new System.Windows.Forms.Label();
            this._gbSurfaces = new System.Windows.Forms.GroupBox();
            this._rbSurfacesPrefixAndPostfix = new System.Windows.Forms.RadioButton();
            this._rbSurfacesPostfixUniqueNumber = new System.Windows.Forms.RadioButton();
            this._rbSurfacesPrefixModelName = new System.Windows.Forms.RadioButton();
            this._gbSurfaceCreation = new System.Windows.Forms.GroupBox();
            this._rbSurfacesFromBreaklines = new System.Windows.Forms.RadioButton();
            this._labelSurfaceDisplayStyle = new System.Windows.Forms.Label();
            this._cbSurfaceStyle = new System.Windows.Forms.ComboBox();
            this._rbSurfacesFromPointFiles = new System.Windows.Forms.RadioButton();
            this._gbSites = new System.Windows.Forms.GroupBox();
            this._cbSiteWithVariables = new System.Windows.Forms.ComboBox();
            this._rbSitesSiteless = new System.Windows.Forms.RadioButton();
            this._cbSites = new System.Windows.Forms.ComboBox();
            this._rbSitesAssign = new System.Windows.Forms.RadioButton();
            this._rbSitesFromVariables = new System.Windows.Forms.RadioButton();
            this._gbLayers = new System.Windows.Forms.GroupBox();
            this._cbLayerWithVariables = new System.Windows.Forms.ComboBox();
            this._btnLayersEdit = new System.Windows.Forms.Button();
            this._lvLayerMasks = new System.Windows.Forms.ListView();
            this._chLayerLabelMask = new System.Windows.Forms.ColumnHeader();
            this._chLayerLabelMaskName = new System.Windows.Forms.ColumnHeader();
            this._chLayerLabelMaskColor = new System.Windows.Forms.ColumnHeader();
            this._btnLayersLoad = new System.Windows.Forms.Button();
            this._lblLayerLabelMaskFile = new System.Windows.Forms.Label();
            this._cbLayers = new System.Windows.Forms.ComboBox();
            this._rbLayersFromLabels = new System.Windows.Forms.RadioButton();
            this._rbLayersAssign = new System.Windows.Forms.RadioButton();
            this._rbLayersFromVariables = new System.Windows.Forms.RadioButton();
            this._gbOptions = new System.Windows.Forms.GroupBox();
            this._labelDefaultStringName = new System.Windows.Forms.Label();
            this._cbAddXRecords = new System.Windows.Forms.CheckBox();
            this._labelDefaultModelName = new System.Windows.Forms.Label();
            this._tbDefaultStringName = new System.Windows.Forms.TextBox();
            this._tbDefaultModelName = new System.Windows.Forms.TextBox();
            this._cbIgnoreNamelessElements = new System.Windows.Forms.CheckBox();
            this._btnReset = new System.Windows.Forms.Button();
            this._labelDefaultZ = new System.Windows.Forms.Label();
            this._cbIgnoreOrphanElements = new System.Windows.Forms.CheckBox();
            this._nudDefaultZ = new System.Windows.Forms.NumericUpDown();
            this._cbIgnoreDuplicateElements = new System.Windows.Forms.CheckBox();
            this._cbReportProgressCommandLine = new System.Windows.Forms.CheckBox();
            this._tabPageNetworks = new System.Windows.Forms.TabPage();
            this._gbStructureStyles = new System.Windows.Forms.GroupBox();
            this._cbStructureLabelStyle = new System.Windows.Forms.ComboBox();
            this._cbStructureStyle = new System.Windows.Forms.ComboBox();
            this._lbStructureStyle = new System.Windows.Forms.Label();
            this._lbStructureLabelStyle = new System.Windows.Forms.Label();
            this._gbPipeStyles = new System.Windows.Forms.GroupBox();
            this._cbPipeLabelStyle = new System.Windows.Forms.ComboBox();
            this._lbPipeLabelStyle = new System.Windows.Forms.Label();
            this._cbPipeStyle = new System.Windows.Forms.ComboBox();
            this._lbPipeStyle = new System.Windows.Forms.Label();
            this._gbNetworkPartsList = new System.Windows.Forms.GroupBox();
            this._cbAllowNearestSize = new System.Windows.Forms.CheckBox();
            this._cbPartFamilyStructures = new System.Windows.Forms.ComboBox();
            this._cbPartFamilyPipes = new System.Windows.Forms.ComboBox();
            this._cbPartSizeStructures = new System.Windows.Forms.ComboBox();
            this._cbPartSizePipes = new System.Windows.Forms.ComboBox();
            this._cbPartsList = new System.Windows.Forms.ComboBox();
            this._lbPartsList = new System.Windows.Forms.Label();
            this._lbPartFamilyPipes = new System.Windows.Forms.Label();
            this._lbPartFamilyStructures = new System.Windows.Forms.Label();
            this._lbPartSizePipes = new System.Windows.Forms.Label();
            this._lbPartSizeStructs = new System.Windows.Forms.Label();
            this._gbPipeAttribs = new System.Windows.Forms.GroupBox();
            this._dgPipeAttribs = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this._cbUsePipeAttribs = new System.Windows.Forms.CheckBox();
            this._gbStructureAttribs = new System.Windows.Forms.GroupBox();
            this._dgStructureAttribs = new System.Windows.Forms.DataGridView();
            this.AttributeName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AttributeType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.TargetProperty = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this._cbUseStructureAttribs = new System.Windows.Forms.CheckBox();
            this._ilTabs = new System.Windows.Forms.ImageList(this.components);
            this.dataGridViewMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._statusStrip.SuspendLayout();
            this._tabControl.SuspendLayout();
            this._tabPageSelection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._splitContainer)).BeginInit();
            this._splitContainer.Panel1.SuspendLayout();
            this._splitContainer.Panel2.SuspendLayout();
            this._splitContainer.SuspendLayout();
            this._ctmModels.SuspendLayout();
            this._ctmElements.SuspendLayout();
            this._toolStrip.SuspendLayout();
            this._tabPageOptions.SuspendLayout();
            this._gbProfileStyles.SuspendLayout();
            this._gbPointStyleOptions.SuspendLayout();
            this._gbDefaultFolders.SuspendLayout();
            this._gbAlignmentStyles.SuspendLayout();
            this._gbSurfaces.SuspendLayout();
            this._gbSurfaceCreation.SuspendLayout();
            this._gbSites.SuspendLayout();
            this._gbLayers.SuspendLayout();
            this._gbOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudDefaultZ)).BeginInit();
            this._tabPageNetworks.SuspendLayout();
            this._gbStructureStyles.SuspendLayout();
            this._gbPipeStyles.SuspendLayout();
            this._gbNetworkPartsList.SuspendLayout();
            this._gbPipeAttribs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgPipeAttribs)).BeginInit();
            this._gbStructureAttribs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgStructureAttribs)).BeginInit();
            this.SuspendLayout();
            // 
            // _statusStrip
            // 
            this._statusStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this._statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._statusLabel,
            this._progressBar});
            this._statusStrip.Location = new System.Drawing.Point(0, 1112);
            this._statusStrip.Name = "_statusStrip";
            this._statusStrip.Padding = new System.Windows.Forms.Padding(1, 0, 23, 0);
            this._statusStrip.Size = new System.Drawing.Size(1364, 35);
            this._statusStrip.TabIndex = 0;
            // 
            // _statusLabel
            // 
            this._statusLabel.Name = "_statusLabel";
            this._statusLabel.Size = new System.Drawing.Size(916, 28);
            this._statusLabel.Spring = true;
            this._statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _progressBar
            // 
            this._progressBar.Name = "_progressBar";
            this._progressBar.Size = new System.Drawing.Size(420, 27);
            this._progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // _tabControl
            // 
            this._tabControl.Controls.Add(this._tabPageSelection);
            this._tabControl.Controls.Add(this._tabPageOptions);
            this._tabControl.Controls.Add(this._tabPageNetworks);
            this._tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabControl.ImageList = this._ilTabs;
            this._tabControl.Location = new System.Drawing.Point(0, 0);
            this._tabControl.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._tabControl.Name = "_tabControl";
            this._tabControl.SelectedIndex = 0;
            this._tabControl.Size = new System.Drawing.Size(1364, 1112);
            this._tabControl.TabIndex = 0;
            this._tabControl.SelectedIndexChanged += new System.EventHandler(this._tabControl_SelectedIndexChanged);
            // 
            // _tabPageSelection
            // 
            this._tabPageSelection.BackColor = System.Drawing.SystemColors.Control;
            this._tabPageSelection.Controls.Add(this._btnViewLog);
            this._tabPageSelection.Controls.Add(this._btnCancel);
            this._tabPageSelection.Controls.Add(this._btnImport);
            this._tabPageSelection.Controls.Add(this._btnHelp);
            this._tabPageSelection.Controls.Add(this._splitContainer);
            this._tabPageSelection.Controls.Add(this._toolStrip);
            this._tabPageSelection.ImageIndex = 1;
            this._tabPageSelection.Location = new System.Drawing.Point(4, 34);
            this._tabPageSelection.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._tabPageSelection.Name = "_tabPageSelection";
            this._tabPageSelection.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._tabPageSelection.Size = new System.Drawing.Size(1356, 1074);
            this._tabPageSelection.TabIndex = 0;
            this._tabPageSelection.Text = "Selection";
            // 
            // _btnViewLog
            // 
            this._btnViewLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnViewLog.Location = new System.Drawing.Point(11, 1008);
            this._btnViewLog.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._btnViewLog.Name = "_btnViewLog";
            this._btnViewLog.Size = new System.Drawing.Size(133, 45);
            this._btnViewLog.TabIndex = 4;
            this._btnViewLog.Text = "View Log";
            this._btnViewLog.UseVisualStyleBackColor = true;
            this._btnViewLog.Click += new System.EventHandler(this._btnViewLog_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(1066, 1008);
            this._btnCancel.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(133, 45);
            this._btnCancel.TabIndex = 1;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // _btnImport
            // 
            this._btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnImport.Location = new System.Drawing.Point(921, 1008);
            this._btnImport.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._btnImport.Name = "_btnImport";
            this._btnImport.Size = new System.Drawing.Size(133, 45);
            this._btnImport.TabIndex = 0;
            this._btnImport.Text = "Import";
            this._btnImport.UseVisualStyleBackColor = true;
            this._btnImport.Click += new System.EventHandler(this._btnImport_Click);
            // 
            // _btnHelp
            // 
            this._btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnHelp.Location = new System.Drawing.Point(1209, 1008);
            this._btnHelp.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._btnHelp.Name = "_btnHelp";
            this._btnHelp.Size = new System.Drawing.Size(133, 45);
            this._btnHelp.TabIndex = 3;
            this._btnHelp.Text = "Help";
            this._btnHelp.UseVisualStyleBackColor = true;
            this._btnHelp.Click += new System.EventHandler(this._btnHelp_Click);
            // 
            // _splitContainer
            // 
            this._splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._splitContainer.Location = new System.Drawing.Point(11, 60);
            this._splitContainer.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._splitContainer.Name = "_splitContainer";
            // 
            // _splitContainer.Panel1
            // 
            this._splitContainer.Panel1.Controls.Add(this._lvModels);
            // 
            // _splitContainer.Panel2
            // 
            this._splitContainer.Panel2.Controls.Add(this._lvElements);
            this._splitContainer.Size = new System.Drawing.Size(1331, 938);
            this._splitContainer.SplitterDistance = 631;
            this._splitContainer.SplitterWidth = 7;
            this._splitContainer.TabIndex = 5;
            // 
            // _lvModels
            // 
            this._lvModels.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._chModelName,
            this._chModelElementCount,
            this._chModelElementCountInvalid});
            this._lvModels.ContextMenuStrip = this._ctmModels;
            this._lvModels.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lvModels.FullRowSelect = true;
            this._lvModels.Location = new System.Drawing.Point(0, 0);
            this._lvModels.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._lvModels.MultiSelect = false;
            this._lvModels.Name = "_lvModels";
            this._lvModels.Size = new System.Drawing.Size(631, 938);
            this._lvModels.SmallImageList = this._ilModels;
            this._lvModels.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this._lvModels.TabIndex = 0;
            this._lvModels.UseCompatibleStateImageBehavior = false;
            this._lvModels.View = System.Windows.Forms.View.Details;
            this._lvModels.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this._lvModels_ColumnClick);
            this._lvModels.SelectedIndexChanged += new System.EventHandler(this._lvModels_SelectedIndexChanged);
            this._lvModels.DoubleClick += new System.EventHandler(this._lvModels_DoubleClick);
            // 
            // _chModelName
            // 
            this._chModelName.Text = "Model Name";
            this._chModelName.Width = 200;
            // 
            // _chModelElementCount
            // 
            this._chModelElementCount.Text = "Valid Strings";
            this._chModelElementCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._chModelElementCount.Width = 80;
            // 
            // _chModelElementCountInvalid
            // 
            this._chModelElementCountInvalid.Text = "Invalid Strings";
            this._chModelElementCountInvalid.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._chModelElementCountInvalid.Width = 80;
            // 
            // _ctmModels
            // 
            this._ctmModels.ImageScalingSize = new System.Drawing.Size(24, 24);
            this._ctmModels.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._miSelectAllStringsInModel,
            this._miDeselectAllStringsInModel,
            this._toolStripSeparator4,
            this._miSelectAllModels,
            this._miDeselectAllModels});
            this._ctmModels.Name = "ctmModels";
            this._ctmModels.Size = new System.Drawing.Size(413, 138);
            // 
            // _miSelectAllStringsInModel
            // 
            this._miSelectAllStringsInModel.Image = Properties.Resources.Select_Mask_Add;
            this._miSelectAllStringsInModel.Name = "_miSelectAllStringsInModel";
            this._miSelectAllStringsInModel.Size = new System.Drawing.Size(412, 32);
            this._miSelectAllStringsInModel.Text = "Select all strings in the selected model";
            this._miSelectAllStringsInModel.Click += new System.EventHandler(this._miSelectAllStringsInModel_Click);
            // 
            // _miDeselectAllStringsInModel
            // 
            this._miDeselectAllStringsInModel.Image = Properties.Resources.Select_Mask_Remove;
            this._miDeselectAllStringsInModel.Name = "_miDeselectAllStringsInModel";
            this._miDeselectAllStringsInModel.Size = new System.Drawing.Size(412, 32);
            this._miDeselectAllStringsInModel.Text = "Deselect all strings in the selected model";
            this._miDeselectAllStringsInModel.Click += new System.EventHandler(this._miDeselectAllStringsInModel_Click);
            // 
            // _toolStripSeparator4
            // 
            this._toolStripSeparator4.Name = "_toolStripSeparator4";
            this._toolStripSeparator4.Size = new System.Drawing.Size(409, 6);
            // 
            // _miSelectAllModels
            // 
            this._miSelectAllModels.Image = Properties.Resources.Select_All;
            this._miSelectAllModels.Name = "_miSelectAllModels";
            this._miSelectAllModels.Size = new System.Drawing.Size(412, 32);
            this._miSelectAllModels.Text = "Select all models and strings";
            this._miSelectAllModels.Click += new System.EventHandler(this._miSelectAllModels_Click);
            // 
            // _miDeselectAllModels
            // 
            this._miDeselectAllModels.Image = Properties.Resources.Select_None;
            this._miDeselectAllModels.Name = "_miDeselectAllModels";
            this._miDeselectAllModels.Size = new System.Drawing.Size(412, 32);
            this._miDeselectAllModels.Text = "Deselect all models and strings";
            this._miDeselectAllModels.Click += new System.EventHandler(this._miDeselectAllModels_Click);
            // 
            // _ilModels
            // 
            this._ilModels.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this._ilModels.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_ilModels.ImageStream")));
            this._ilModels.TransparentColor = System.Drawing.Color.Transparent;
            this._ilModels.Images.SetKeyName(0, "Model_Complete_Empty.ico");
            this._ilModels.Images.SetKeyName(1, "Model_Complete_Invalid.ico");
            this._ilModels.Images.SetKeyName(2, "Model_Complete_Unsupported.ico");
            this._ilModels.Images.SetKeyName(3, "Model_Mixed.ico");
            this._ilModels.Images.SetKeyName(4, "Model_Mixed_Selected.ico");
            this._ilModels.Images.SetKeyName(5, "Model_OK.ico");
            this._ilModels.Images.SetKeyName(6, "Model_OK_Selected.ico");
            // 
            // _lvElements
            // 
            this._lvElements.CheckBoxes = true;
            this._lvElements.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._chElementName,
            this._chElementType});
            this._lvElements.ContextMenuStrip = this._ctmElements;
            this._lvElements.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lvElements.FullRowSelect = true;
            this._lvElements.Location = new System.Drawing.Point(0, 0);
            this._lvElements.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._lvElements.Name = "_lvElements";
            this._lvElements.Size = new System.Drawing.Size(693, 938);
            this._lvElements.SmallImageList = this._ilElements;
            this._lvElements.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this._lvElements.TabIndex = 0;
            this._lvElements.UseCompatibleStateImageBehavior = false;
            this._lvElements.View = System.Windows.Forms.View.Details;
            this._lvElements.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this._lvElements_ColumnClick);
            this._lvElements.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this._lvElements_ItemCheck);
            this._lvElements.SelectedIndexChanged += new System.EventHandler(this._lvElements_SelectedIndexChanged);
            // 
            // _chElementName
            // 
            this._chElementName.Text = "String Label";
            this._chElementName.Width = 240;
            // 
            // _chElementType
            // 
            this._chElementType.Text = "String Type";
            this._chElementType.Width = 160;
            // 
            // _ctmElements
            // 
            this._ctmElements.ImageScalingSize = new System.Drawing.Size(24, 24);
            this._ctmElements.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._miSelectAllElements,
            this._miDeselectAllElements});
            this._ctmElements.Name = "ctmModels";
            this._ctmElements.Size = new System.Drawing.Size(239, 68);
            // 
            // _miSelectAllElements
            // 
            this._miSelectAllElements.Image = Properties.Resources.Select_All;
            this._miSelectAllElements.Name = "_miSelectAllElements";
            this._miSelectAllElements.Size = new System.Drawing.Size(238, 32);
            this._miSelectAllElements.Text = "Select all strings";
            this._miSelectAllElements.Click += new System.EventHandler(this._miSelectAllElements_Click);
            // 
            // _miDeselectAllElements
            // 
            this._miDeselectAllElements.Image = Properties.Resources.Select_None;
            this._miDeselectAllElements.Name = "_miDeselectAllElements";
            this._miDeselectAllElements.Size = new System.Drawing.Size(238, 32);
            this._miDeselectAllElements.Text = "Deselect all strings";
            this._miDeselectAllElements.Click += new System.EventHandler(this._miDeselectAllElements_Click);
            // 
            // _ilElements
            // 
            this._ilElements.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this._ilElements.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_ilElements.ImageStream")));
            this._ilElements.TransparentColor = System.Drawing.Color.Transparent;
            this._ilElements.Images.SetKeyName(0, "Element_Is_Invalid.ico");
            this._ilElements.Images.SetKeyName(1, "Element_Is_Unsupported.ico");
            this._ilElements.Images.SetKeyName(2, "Element_OK.ico");
            this._ilElements.Images.SetKeyName(3, "Element_OK_Selected.ico");
            // 
            // _toolStrip
            // 
            this._toolStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this._toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tsbOpen,
            this._toolStripSeparator1,
            this._tscbSelection,
            this._toolStripSeparator2,
            this._toolStripLabelStringType,
            this._tscbElementType,
            this._tsbSelectElementsByType,
            this._tsbDeselectElementsByType,
            this._toolStripSeparator3,
            this._toolStripLabelStringName,
            this._tstbElementMask,
            this._tsbSelectElementsByMask,
            this._tsbDeselectElementsByMask,
            this._tsbHideBadElements,
            this._toolStripLabelStrings,
            this._tsbHideBadModels,
            this._toolStripLabelModels});
            this._toolStrip.Location = new System.Drawing.Point(6, 5);
            this._toolStrip.Name = "_toolStrip";
            this._toolStrip.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this._toolStrip.Size = new System.Drawing.Size(1344, 34);
            this._toolStrip.TabIndex = 4;
            // 
            // _tsbOpen
            // 
            this._tsbOpen.Image = Properties.Resources.Folder;
            this._tsbOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbOpen.Name = "_tsbOpen";
            this._tsbOpen.Size = new System.Drawing.Size(84, 29);
            this._tsbOpen.Text = "Open";
            this._tsbOpen.Click += new System.EventHandler(this._tsbOpen_Click);
            // 
            // _toolStripSeparator1
            // 
            this._toolStripSeparator1.Name = "_toolStripSeparator1";
            this._toolStripSeparator1.Size = new System.Drawing.Size(6, 34);
            // 
            // _tscbSelection
            // 
            this._tscbSelection.DropDownHeight = 200;
            this._tscbSelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._tscbSelection.DropDownWidth = 170;
            this._tscbSelection.IntegralHeight = false;
            this._tscbSelection.MaxDropDownItems = 20;
            this._tscbSelection.Name = "_tscbSelection";
            this._tscbSelection.Size = new System.Drawing.Size(214, 34);
            this._tscbSelection.ToolTipText = "Selection Criteria";
            // 
            // _toolStripSeparator2
            // 
            this._toolStripSeparator2.Name = "_toolStripSeparator2";
            this._toolStripSeparator2.Size = new System.Drawing.Size(6, 34);
            // 
            // _toolStripLabelStringType
            // 
            this._toolStripLabelStringType.Name = "_toolStripLabelStringType";
            this._toolStripLabelStringType.Size = new System.Drawing.Size(109, 29);
            this._toolStripLabelStringType.Text = "String Type :";
            // 
            // _tscbElementType
            // 
            this._tscbElementType.DropDownHeight = 200;
            this._tscbElementType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._tscbElementType.DropDownWidth = 170;
            this._tscbElementType.IntegralHeight = false;
            this._tscbElementType.MaxDropDownItems = 20;
            this._tscbElementType.Name = "_tscbElementType";
            this._tscbElementType.Size = new System.Drawing.Size(214, 34);
            this._tscbElementType.Sorted = true;
            this._tscbElementType.ToolTipText = "String Type";
            // 
            // _tsbSelectElementsByType
            // 
            this._tsbSelectElementsByType.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._tsbSelectElementsByType.Image = Properties.Resources.Select_Mask_Add;
            this._tsbSelectElementsByType.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbSelectElementsByType.Name = "_tsbSelectElementsByType";
            this._tsbSelectElementsByType.Size = new System.Drawing.Size(34, 29);
            this._tsbSelectElementsByType.Text = "Select All Strings by Type";
            this._tsbSelectElementsByType.Click += new System.EventHandler(this._tsbSelectElementsByType_Click);
            // 
            // _tsbDeselectElementsByType
            // 
            this._tsbDeselectElementsByType.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._tsbDeselectElementsByType.Image = Properties.Resources.Select_Mask_Remove;
            this._tsbDeselectElementsByType.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbDeselectElementsByType.Name = "_tsbDeselectElementsByType";
            this._tsbDeselectElementsByType.Size = new System.Drawing.Size(34, 29);
            this._tsbDeselectElementsByType.Text = "Deselect All Strings by Type";
            this._tsbDeselectElementsByType.Click += new System.EventHandler(this._tsbDeselectElementsByType_Click);
            // 
            // _toolStripSeparator3
            // 
            this._toolStripSeparator3.Name = "_toolStripSeparator3";
            this._toolStripSeparator3.Size = new System.Drawing.Size(6, 34);
            // 
            // _toolStripLabelStringName
            // 
            this._toolStripLabelStringName.Name = "_toolStripLabelStringName";
            this._toolStripLabelStringName.Size = new System.Drawing.Size(119, 29);
            this._toolStripLabelStringName.Text = "String Name :";
            // 
            // _tstbElementMask
            // 
            this._tstbElementMask.MaxLength = 512;
            this._tstbElementMask.Name = "_tstbElementMask";
            this._tstbElementMask.Size = new System.Drawing.Size(97, 34);
            this._tstbElementMask.Text = "*";
            this._tstbElementMask.ToolTipText = "Selection Mask";
            // 
            // _tsbSelectElementsByMask
            // 
            this._tsbSelectElementsByMask.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._tsbSelectElementsByMask.Image = Properties.Resources.Select_Mask_Add;
            this._tsbSelectElementsByMask.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbSelectElementsByMask.Name = "_tsbSelectElementsByMask";
            this._tsbSelectElementsByMask.Size = new System.Drawing.Size(34, 29);
            this._tsbSelectElementsByMask.Text = "Select All Matching Strings";
            this._tsbSelectElementsByMask.Click += new System.EventHandler(this._tsbSelectElementsByMask_Click);
            // 
            // _tsbDeselectElementsByMask
            // 
            this._tsbDeselectElementsByMask.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._tsbDeselectElementsByMask.Image = Properties.Resources.Select_Mask_Remove;
            this._tsbDeselectElementsByMask.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbDeselectElementsByMask.Name = "_tsbDeselectElementsByMask";
            this._tsbDeselectElementsByMask.Size = new System.Drawing.Size(34, 29);
            this._tsbDeselectElementsByMask.Text = "Deselect All Matching Strings";
            this._tsbDeselectElementsByMask.Click += new System.EventHandler(this._tsbDeselectElementsByMask_Click);
            // 
            // _tsbHideBadElements
            // 
            this._tsbHideBadElements.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._tsbHideBadElements.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._tsbHideBadElements.Image = Properties.Resources.Invalid_Show;
            this._tsbHideBadElements.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbHideBadElements.Name = "_tsbHideBadElements";
            this._tsbHideBadElements.Size = new System.Drawing.Size(34, 29);
            this._tsbHideBadElements.Text = "Show/Hide invalid and unsupported strings";
            this._tsbHideBadElements.Click += new System.EventHandler(this._tsbHideBadElements_Click);
            // 
            // _toolStripLabelStrings
            // 
            this._toolStripLabelStrings.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._toolStripLabelStrings.Name = "_toolStripLabelStrings";
            this._toolStripLabelStrings.Size = new System.Drawing.Size(75, 29);
            this._toolStripLabelStrings.Text = "Strings :";
            // 
            // _tsbHideBadModels
            // 
            this._tsbHideBadModels.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._tsbHideBadModels.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._tsbHideBadModels.Image = Properties.Resources.Invalid_Show;
            this._tsbHideBadModels.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbHideBadModels.Name = "_tsbHideBadModels";
            this._tsbHideBadModels.Size = new System.Drawing.Size(34, 29);
            this._tsbHideBadModels.Text = "Show/Hide invalid and unsupported models";
            this._tsbHideBadModels.Click += new System.EventHandler(this._tsbHideBadModels_Click);
            // 
            // _toolStripLabelModels
            // 
            this._toolStripLabelModels.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._toolStripLabelModels.Name = "_toolStripLabelModels";
            this._toolStripLabelModels.Size = new System.Drawing.Size(80, 29);
            this._toolStripLabelModels.Text = "Models :";
            // 
            // _tabPageOptions
            // 
            this._tabPageOptions.BackColor = System.Drawing.SystemColors.Control;
            this._tabPageOptions.Controls.Add(this._gbProfileStyles);
            this._tabPageOptions.Controls.Add(this._gbPointStyleOptions);
            this._tabPageOptions.Controls.Add(this._gbDefaultFolders);
            this._tabPageOptions.Controls.Add(this._gbAlignmentStyles);
            this._tabPageOptions.Controls.Add(this._gbSurfaces);
            this._tabPageOptions.Controls.Add(this._gbSurfaceCreation);
            this._tabPageOptions.Controls.Add(this._gbSites);
            this._tabPageOptions.Controls.Add(this._gbLayers);
            this._tabPageOptions.Controls.Add(this._gbOptions);
            this._tabPageOptions.ImageIndex = 0;
            this._tabPageOptions.Location = new System.Drawing.Point(4, 34);
            this._tabPageOptions.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._tabPageOptions.Name = "_tabPageOptions";
            this._tabPageOptions.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._tabPageOptions.Size = new System.Drawing.Size(1356, 1074);
            this._tabPageOptions.TabIndex = 1;
            this._tabPageOptions.Text = "Options";
            // 
            // _gbProfileStyles
            // 
            this._gbProfileStyles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._gbProfileStyles.Controls.Add(this._cbProfileViewBandStyleSet);
            this._gbProfileStyles.Controls.Add(this._labelProfileViewBandStyleSet);
            this._gbProfileStyles.Controls.Add(this._cbProfileLabelStyleSet);
            this._gbProfileStyles.Controls.Add(this._labelProfileLabelStyleSet);
            this._gbProfileStyles.Controls.Add(this._labelProfileStyle);
            this._gbProfileStyles.Controls.Add(this._labelProfileViewStyle);
            this._gbProfileStyles.Controls.Add(this._cbProfileViewStyle);
            this._gbProfileStyles.Controls.Add(this._cbProfileStyle);
            this._gbProfileStyles.Location = new System.Drawing.Point(1014, 630);
            this._gbProfileStyles.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._gbProfileStyles.Name = "_gbProfileStyles";
            this._gbProfileStyles.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._gbProfileStyles.Size = new System.Drawing.Size(336, 408);
            this._gbProfileStyles.TabIndex = 20;
            this._gbProfileStyles.TabStop = false;
            this._gbProfileStyles.Text = "Profile Style Options";
            // 
            // _cbProfileViewBandStyleSet
            // 
            this._cbProfileViewBandStyleSet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbProfileViewBandStyleSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbProfileViewBandStyleSet.FormattingEnabled = true;
            this._cbProfileViewBandStyleSet.Location = new System.Drawing.Point(11, 342);
            this._cbProfileViewBandStyleSet.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbProfileViewBandStyleSet.Name = "_cbProfileViewBandStyleSet";
            this._cbProfileViewBandStyleSet.Size = new System.Drawing.Size(312, 33);
            this._cbProfileViewBandStyleSet.Sorted = true;
            this._cbProfileViewBandStyleSet.TabIndex = 7;
            // 
            // _labelProfileViewBandStyleSet
            // 
            this._labelProfileViewBandStyleSet.AutoSize = true;
            this._labelProfileViewBandStyleSet.Location = new System.Drawing.Point(14, 305);
            this._labelProfileViewBandStyleSet.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this._labelProfileViewBandStyleSet.Name = "_labelProfileViewBandStyleSet";
            this._labelProfileViewBandStyleSet.Size = new System.Drawing.Size(191, 25);
            this._labelProfileViewBandStyleSet.TabIndex = 6;
            this._labelProfileViewBandStyleSet.Text = "Profile View Band Style";
            // 
            // _cbProfileLabelStyleSet
            // 
            this._cbProfileLabelStyleSet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbProfileLabelStyleSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbProfileLabelStyleSet.FormattingEnabled = true;
            this._cbProfileLabelStyleSet.Location = new System.Drawing.Point(11, 253);
            this._cbProfileLabelStyleSet.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbProfileLabelStyleSet.Name = "_cbProfileLabelStyleSet";
            this._cbProfileLabelStyleSet.Size = new System.Drawing.Size(312, 33);
            this._cbProfileLabelStyleSet.Sorted = true;
            this._cbProfileLabelStyleSet.TabIndex = 5;
            // 
            // _labelProfileLabelStyleSet
            // 
            this._labelProfileLabelStyleSet.AutoSize = true;
            this._labelProfileLabelStyleSet.Location = new System.Drawing.Point(14, 217);
            this._labelProfileLabelStyleSet.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this._labelProfileLabelStyleSet.Name = "_labelProfileLabelStyleSet";
            this._labelProfileLabelStyleSet.Size = new System.Drawing.Size(150, 25);
            this._labelProfileLabelStyleSet.TabIndex = 4;
            this._labelProfileLabelStyleSet.Text = "Profile Label Style";
            // 
            // _labelProfileStyle
            // 
            this._labelProfileStyle.AutoSize = true;
            this._labelProfileStyle.Location = new System.Drawing.Point(14, 40);
            this._labelProfileStyle.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this._labelProfileStyle.Name = "_labelProfileStyle";
            this._labelProfileStyle.Size = new System.Drawing.Size(104, 25);
            this._labelProfileStyle.TabIndex = 0;
            this._labelProfileStyle.Text = "Profile Style";
            // 
            // _labelProfileViewStyle
            // 
            this._labelProfileViewStyle.AutoSize = true;
            this._labelProfileViewStyle.Location = new System.Drawing.Point(14, 128);
            this._labelProfileViewStyle.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this._labelProfileViewStyle.Name = "_labelProfileViewStyle";
            this._labelProfileViewStyle.Size = new System.Drawing.Size(146, 25);
            this._labelProfileViewStyle.TabIndex = 2;
            this._labelProfileViewStyle.Text = "Profile View Style";
            // 
            // _cbProfileViewStyle
            // 
            this._cbProfileViewStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbProfileViewStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbProfileViewStyle.FormattingEnabled = true;
            this._cbProfileViewStyle.Location = new System.Drawing.Point(11, 165);
            this._cbProfileViewStyle.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbProfileViewStyle.Name = "_cbProfileViewStyle";
            this._cbProfileViewStyle.Size = new System.Drawing.Size(312, 33);
            this._cbProfileViewStyle.Sorted = true;
            this._cbProfileViewStyle.TabIndex = 3;
            // 
            // _cbProfileStyle
            // 
            this._cbProfileStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbProfileStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbProfileStyle.FormattingEnabled = true;
            this._cbProfileStyle.Location = new System.Drawing.Point(11, 77);
            this._cbProfileStyle.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbProfileStyle.Name = "_cbProfileStyle";
            this._cbProfileStyle.Size = new System.Drawing.Size(312, 33);
            this._cbProfileStyle.Sorted = true;
            this._cbProfileStyle.TabIndex = 1;
            // 
            // _gbPointStyleOptions
            // 
            this._gbPointStyleOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._gbPointStyleOptions.Controls.Add(this._cbPreferredSuperStringPointData);
            this._gbPointStyleOptions.Controls.Add(this._tbFormatDescription);
            this._gbPointStyleOptions.Controls.Add(this._labelPreferredStringPointData);
            this._gbPointStyleOptions.Controls.Add(this._labelFormatDescription);
            this._gbPointStyleOptions.Controls.Add(this._labelPointLabelStyle);
            this._gbPointStyleOptions.Controls.Add(this._cbPointLabelStyle);
            this._gbPointStyleOptions.Controls.Add(this._labelPointStyle);
            this._gbPointStyleOptions.Controls.Add(this._cbPointStyle);
            this._gbPointStyleOptions.Location = new System.Drawing.Point(663, 212);
            this._gbPointStyleOptions.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._gbPointStyleOptions.Name = "_gbPointStyleOptions";
            this._gbPointStyleOptions.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._gbPointStyleOptions.Size = new System.Drawing.Size(341, 408);
            this._gbPointStyleOptions.TabIndex = 16;
            this._gbPointStyleOptions.TabStop = false;
            this._gbPointStyleOptions.Text = "Point Style Options";
            // 
            // _cbPreferredSuperStringPointData
            // 
            this._cbPreferredSuperStringPointData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbPreferredSuperStringPointData.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbPreferredSuperStringPointData.FormattingEnabled = true;
            this._cbPreferredSuperStringPointData.Location = new System.Drawing.Point(10, 342);
            this._cbPreferredSuperStringPointData.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbPreferredSuperStringPointData.Name = "_cbPreferredSuperStringPointData";
            this._cbPreferredSuperStringPointData.Size = new System.Drawing.Size(318, 33);
            this._cbPreferredSuperStringPointData.TabIndex = 8;
            // 
            // _tbFormatDescription
            // 
            this._tbFormatDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tbFormatDescription.Location = new System.Drawing.Point(10, 253);
            this._tbFormatDescription.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._tbFormatDescription.Name = "_tbFormatDescription";
            this._tbFormatDescription.Size = new System.Drawing.Size(318, 31);
            this._tbFormatDescription.TabIndex = 2;
            this._tbFormatDescription.Text = "String Label:$1 Point:$2";
            // 
            // _labelPreferredStringPointData
            // 
            this._labelPreferredStringPointData.AutoSize = true;
            this._labelPreferredStringPointData.Location = new System.Drawing.Point(14, 305);
            this._labelPreferredStringPointData.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this._labelPreferredStringPointData.Name = "_labelPreferredStringPointData";
            this._labelPreferredStringPointData.Size = new System.Drawing.Size(273, 25);
            this._labelPreferredStringPointData.TabIndex = 15;
            this._labelPreferredStringPointData.Text = "Preferred Super String Point Data";
            // 
            // _labelFormatDescription
            // 
            this._labelFormatDescription.AutoSize = true;
            this._labelFormatDescription.Location = new System.Drawing.Point(14, 217);
            this._labelFormatDescription.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this._labelFormatDescription.Name = "_labelFormatDescription";
            this._labelFormatDescription.Size = new System.Drawing.Size(164, 25);
            this._labelFormatDescription.TabIndex = 14;
            this._labelFormatDescription.Text = "Format Description";
            // 
            // _labelPointLabelStyle
            // 
            this._labelPointLabelStyle.AutoSize = true;
            this._labelPointLabelStyle.Location = new System.Drawing.Point(14, 128);
            this._labelPointLabelStyle.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this._labelPointLabelStyle.Name = "_labelPointLabelStyle";
            this._labelPointLabelStyle.Size = new System.Drawing.Size(140, 25);
            this._labelPointLabelStyle.TabIndex = 12;
            this._labelPointLabelStyle.Text = "Point Label Style";
            // 
            // _cbPointLabelStyle
            // 
            this._cbPointLabelStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbPointLabelStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbPointLabelStyle.FormattingEnabled = true;
            this._cbPointLabelStyle.Location = new System.Drawing.Point(10, 165);
            this._cbPointLabelStyle.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbPointLabelStyle.Name = "_cbPointLabelStyle";
            this._cbPointLabelStyle.Size = new System.Drawing.Size(318, 33);
            this._cbPointLabelStyle.Sorted = true;
            this._cbPointLabelStyle.TabIndex = 1;
            // 
            // _labelPointStyle
            // 
            this._labelPointStyle.AutoSize = true;
            this._labelPointStyle.Location = new System.Drawing.Point(14, 40);
            this._labelPointStyle.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this._labelPointStyle.Name = "_labelPointStyle";
            this._labelPointStyle.Size = new System.Drawing.Size(94, 25);
            this._labelPointStyle.TabIndex = 10;
            this._labelPointStyle.Text = "Point Style";
            // 
            // _cbPointStyle
            // 
            this._cbPointStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbPointStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbPointStyle.FormattingEnabled = true;
            this._cbPointStyle.Location = new System.Drawing.Point(10, 77);
            this._cbPointStyle.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbPointStyle.Name = "_cbPointStyle";
            this._cbPointStyle.Size = new System.Drawing.Size(318, 33);
            this._cbPointStyle.Sorted = true;
            this._cbPointStyle.TabIndex = 0;
            // 
            // _gbDefaultFolders
            // 
            this._gbDefaultFolders.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gbDefaultFolders.Controls.Add(this._labelDefaultPointFileFolder);
            this._gbDefaultFolders.Controls.Add(this._btnSetPointFileFolder);
            this._gbDefaultFolders.Controls.Add(this._lblPointFilesFolder);
            this._gbDefaultFolders.Location = new System.Drawing.Point(9, 957);
            this._gbDefaultFolders.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._gbDefaultFolders.Name = "_gbDefaultFolders";
            this._gbDefaultFolders.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._gbDefaultFolders.Size = new System.Drawing.Size(644, 92);
            this._gbDefaultFolders.TabIndex = 15;
            this._gbDefaultFolders.TabStop = false;
            this._gbDefaultFolders.Text = "Folders";
            // 
            // _labelDefaultPointFileFolder
            // 
            this._labelDefaultPointFileFolder.AutoSize = true;
            this._labelDefaultPointFileFolder.Location = new System.Drawing.Point(13, 38);
            this._labelDefaultPointFileFolder.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this._labelDefaultPointFileFolder.Name = "_labelDefaultPointFileFolder";
            this._labelDefaultPointFileFolder.Size = new System.Drawing.Size(146, 25);
            this._labelDefaultPointFileFolder.TabIndex = 20;
            this._labelDefaultPointFileFolder.Text = "Point Files Folder";
            // 
            // _btnSetPointFileFolder
            // 
            this._btnSetPointFileFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnSetPointFileFolder.Location = new System.Drawing.Point(549, 28);
            this._btnSetPointFileFolder.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._btnSetPointFileFolder.Name = "_btnSetPointFileFolder";
            this._btnSetPointFileFolder.Size = new System.Drawing.Size(83, 45);
            this._btnSetPointFileFolder.TabIndex = 0;
            this._btnSetPointFileFolder.Text = "Set";
            this._btnSetPointFileFolder.UseVisualStyleBackColor = true;
            this._btnSetPointFileFolder.Click += new System.EventHandler(this._btnSetPointFileFolder_Click);
            // 
            // _lblPointFilesFolder
            // 
            this._lblPointFilesFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lblPointFilesFolder.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._lblPointFilesFolder.Location = new System.Drawing.Point(169, 28);
            this._lblPointFilesFolder.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this._lblPointFilesFolder.Name = "_lblPointFilesFolder";
            this._lblPointFilesFolder.Size = new System.Drawing.Size(370, 45);
            this._lblPointFilesFolder.TabIndex = 17;
            this._lblPointFilesFolder.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _gbAlignmentStyles
            // 
            this._gbAlignmentStyles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._gbAlignmentStyles.Controls.Add(this._cbAlignmentSpiralType);
            this._gbAlignmentStyles.Controls.Add(this._labelAlignmentStyle);
            this._gbAlignmentStyles.Controls.Add(this._labelAlignmentSpiralType);
            this._gbAlignmentStyles.Controls.Add(this._cbAlignmentStyle);
            this._gbAlignmentStyles.Controls.Add(this._cbAlignmentLabelStyle);
            this._gbAlignmentStyles.Controls.Add(this._labelAlignmentLabelStyle);
            this._gbAlignmentStyles.Location = new System.Drawing.Point(1014, 212);
            this._gbAlignmentStyles.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._gbAlignmentStyles.Name = "_gbAlignmentStyles";
            this._gbAlignmentStyles.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._gbAlignmentStyles.Size = new System.Drawing.Size(336, 408);
            this._gbAlignmentStyles.TabIndex = 19;
            this._gbAlignmentStyles.TabStop = false;
            this._gbAlignmentStyles.Text = "Alignment Options";
            // 
            // _cbAlignmentSpiralType
            // 
            this._cbAlignmentSpiralType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbAlignmentSpiralType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbAlignmentSpiralType.FormattingEnabled = true;
            this._cbAlignmentSpiralType.Location = new System.Drawing.Point(10, 342);
            this._cbAlignmentSpiralType.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbAlignmentSpiralType.Name = "_cbAlignmentSpiralType";
            this._cbAlignmentSpiralType.Size = new System.Drawing.Size(313, 33);
            this._cbAlignmentSpiralType.TabIndex = 1;
            // 
            // _labelAlignmentStyle
            // 
            this._labelAlignmentStyle.AutoSize = true;
            this._labelAlignmentStyle.Location = new System.Drawing.Point(13, 40);
            this._labelAlignmentStyle.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this._labelAlignmentStyle.Name = "_labelAlignmentStyle";
            this._labelAlignmentStyle.Size = new System.Drawing.Size(136, 25);
            this._labelAlignmentStyle.TabIndex = 0;
            this._labelAlignmentStyle.Text = "Alignment Style";
            // 
            // _labelAlignmentSpiralType
            // 
            this._labelAlignmentSpiralType.AutoSize = true;
            this._labelAlignmentSpiralType.Location = new System.Drawing.Point(13, 308);
            this._labelAlignmentSpiralType.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this._labelAlignmentSpiralType.Name = "_labelAlignmentSpiralType";
            this._labelAlignmentSpiralType.Size = new System.Drawing.Size(185, 25);
            this._labelAlignmentSpiralType.TabIndex = 0;
            this._labelAlignmentSpiralType.Text = "Alignment Spiral Type";
            // 
            // _cbAlignmentStyle
            // 
            this._cbAlignmentStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbAlignmentStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbAlignmentStyle.FormattingEnabled = true;
            this._cbAlignmentStyle.Location = new System.Drawing.Point(10, 78);
            this._cbAlignmentStyle.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbAlignmentStyle.Name = "_cbAlignmentStyle";
            this._cbAlignmentStyle.Size = new System.Drawing.Size(313, 33);
            this._cbAlignmentStyle.Sorted = true;
            this._cbAlignmentStyle.TabIndex = 1;
            // 
            // _cbAlignmentLabelStyle
            // 
            this._cbAlignmentLabelStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbAlignmentLabelStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbAlignmentLabelStyle.FormattingEnabled = true;
            this._cbAlignmentLabelStyle.Location = new System.Drawing.Point(10, 165);
            this._cbAlignmentLabelStyle.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbAlignmentLabelStyle.Name = "_cbAlignmentLabelStyle";
            this._cbAlignmentLabelStyle.Size = new System.Drawing.Size(313, 33);
            this._cbAlignmentLabelStyle.Sorted = true;
            this._cbAlignmentLabelStyle.TabIndex = 3;
            // 
            // _labelAlignmentLabelStyle
            // 
            this._labelAlignmentLabelStyle.AutoSize = true;
            this._labelAlignmentLabelStyle.Location = new System.Drawing.Point(13, 130);
            this._labelAlignmentLabelStyle.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this._labelAlignmentLabelStyle.Name = "_labelAlignmentLabelStyle";
            this._labelAlignmentLabelStyle.Size = new System.Drawing.Size(182, 25);
            this._labelAlignmentLabelStyle.TabIndex = 2;
            this._labelAlignmentLabelStyle.Text = "Alignment Label Style";
            // 
            // _gbSurfaces
            // 
            this._gbSurfaces.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._gbSurfaces.Controls.Add(this._rbSurfacesPrefixAndPostfix);
            this._gbSurfaces.Controls.Add(this._rbSurfacesPostfixUniqueNumber);
            this._gbSurfaces.Controls.Add(this._rbSurfacesPrefixModelName);
            this._gbSurfaces.Location = new System.Drawing.Point(663, 865);
            this._gbSurfaces.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._gbSurfaces.Name = "_gbSurfaces";
            this._gbSurfaces.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._gbSurfaces.Size = new System.Drawing.Size(341, 173);
            this._gbSurfaces.TabIndex = 13;
            this._gbSurfaces.TabStop = false;
            this._gbSurfaces.Text = "Surface Naming";
            // 
            // _rbSurfacesPrefixAndPostfix
            // 
            this._rbSurfacesPrefixAndPostfix.AutoSize = true;
            this._rbSurfacesPrefixAndPostfix.Checked = true;
            this._rbSurfacesPrefixAndPostfix.Location = new System.Drawing.Point(10, 125);
            this._rbSurfacesPrefixAndPostfix.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._rbSurfacesPrefixAndPostfix.Name = "_rbSurfacesPrefixAndPostfix";
            this._rbSurfacesPrefixAndPostfix.Size = new System.Drawing.Size(206, 29);
            this._rbSurfacesPrefixAndPostfix.TabIndex = 2;
            this._rbSurfacesPrefixAndPostfix.TabStop = true;
            this._rbSurfacesPrefixAndPostfix.Text = "Both Prefix and Suffix";
            this._rbSurfacesPrefixAndPostfix.UseVisualStyleBackColor = true;
            // 
            // _rbSurfacesPostfixUniqueNumber
            // 
            this._rbSurfacesPostfixUniqueNumber.AutoSize = true;
            this._rbSurfacesPostfixUniqueNumber.Location = new System.Drawing.Point(10, 80);
            this._rbSurfacesPostfixUniqueNumber.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._rbSurfacesPostfixUniqueNumber.Name = "_rbSurfacesPostfixUniqueNumber";
            this._rbSurfacesPostfixUniqueNumber.Size = new System.Drawing.Size(302, 29);
            this._rbSurfacesPostfixUniqueNumber.TabIndex = 1;
            this._rbSurfacesPostfixUniqueNumber.Text = "Suffix Name with Unique Number";
            this._rbSurfacesPostfixUniqueNumber.UseVisualStyleBackColor = true;
            // 
            // _rbSurfacesPrefixModelName
            // 
            this._rbSurfacesPrefixModelName.AutoSize = true;
            this._rbSurfacesPrefixModelName.Location = new System.Drawing.Point(10, 37);
            this._rbSurfacesPrefixModelName.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._rbSurfacesPrefixModelName.Name = "_rbSurfacesPrefixModelName";
            this._rbSurfacesPrefixModelName.Size = new System.Drawing.Size(278, 29);
            this._rbSurfacesPrefixModelName.TabIndex = 0;
            this._rbSurfacesPrefixModelName.Text = "Prefix Name with Model Name";
            this._rbSurfacesPrefixModelName.UseVisualStyleBackColor = true;
            // 
            // _gbSurfaceCreation
            // 
            this._gbSurfaceCreation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._gbSurfaceCreation.Controls.Add(this._rbSurfacesFromBreaklines);
            this._gbSurfaceCreation.Controls.Add(this._labelSurfaceDisplayStyle);
            this._gbSurfaceCreation.Controls.Add(this._cbSurfaceStyle);
            this._gbSurfaceCreation.Controls.Add(this._rbSurfacesFromPointFiles);
            this._gbSurfaceCreation.Location = new System.Drawing.Point(663, 630);
            this._gbSurfaceCreation.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._gbSurfaceCreation.Name = "_gbSurfaceCreation";
            this._gbSurfaceCreation.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._gbSurfaceCreation.Size = new System.Drawing.Size(341, 223);
            this._gbSurfaceCreation.TabIndex = 0;
            this._gbSurfaceCreation.TabStop = false;
            this._gbSurfaceCreation.Text = "Surface Creation";
            // 
            // _rbSurfacesFromBreaklines
            // 
            this._rbSurfacesFromBreaklines.AutoSize = true;
            this._rbSurfacesFromBreaklines.Location = new System.Drawing.Point(10, 37);
            this._rbSurfacesFromBreaklines.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._rbSurfacesFromBreaklines.Name = "_rbSurfacesFromBreaklines";
            this._rbSurfacesFromBreaklines.Size = new System.Drawing.Size(280, 29);
            this._rbSurfacesFromBreaklines.TabIndex = 0;
            this._rbSurfacesFromBreaklines.Text = "Use Breaklines (recommended)";
            this._rbSurfacesFromBreaklines.UseVisualStyleBackColor = true;
            // 
            // _labelSurfaceDisplayStyle
            // 
            this._labelSurfaceDisplayStyle.AutoSize = true;
            this._labelSurfaceDisplayStyle.Location = new System.Drawing.Point(10, 130);
            this._labelSurfaceDisplayStyle.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this._labelSurfaceDisplayStyle.Name = "_labelSurfaceDisplayStyle";
            this._labelSurfaceDisplayStyle.Size = new System.Drawing.Size(175, 25);
            this._labelSurfaceDisplayStyle.TabIndex = 3;
            this._labelSurfaceDisplayStyle.Text = "Surface Display Style";
            // 
            // _cbSurfaceStyle
            // 
            this._cbSurfaceStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbSurfaceStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbSurfaceStyle.FormattingEnabled = true;
            this._cbSurfaceStyle.Location = new System.Drawing.Point(10, 170);
            this._cbSurfaceStyle.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbSurfaceStyle.Name = "_cbSurfaceStyle";
            this._cbSurfaceStyle.Size = new System.Drawing.Size(318, 33);
            this._cbSurfaceStyle.Sorted = true;
            this._cbSurfaceStyle.TabIndex = 0;
            // 
            // _rbSurfacesFromPointFiles
            // 
            this._rbSurfacesFromPointFiles.AutoSize = true;
            this._rbSurfacesFromPointFiles.Checked = true;
            this._rbSurfacesFromPointFiles.Location = new System.Drawing.Point(10, 80);
            this._rbSurfacesFromPointFiles.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._rbSurfacesFromPointFiles.Name = "_rbSurfacesFromPointFiles";
            this._rbSurfacesFromPointFiles.Size = new System.Drawing.Size(150, 29);
            this._rbSurfacesFromPointFiles.TabIndex = 2;
            this._rbSurfacesFromPointFiles.TabStop = true;
            this._rbSurfacesFromPointFiles.Text = "Use Point Files";
            this._rbSurfacesFromPointFiles.UseVisualStyleBackColor = true;
            // 
            // _gbSites
            // 
            this._gbSites.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._gbSites.Controls.Add(this._cbSiteWithVariables);
            this._gbSites.Controls.Add(this._rbSitesSiteless);
            this._gbSites.Controls.Add(this._cbSites);
            this._gbSites.Controls.Add(this._rbSitesAssign);
            this._gbSites.Controls.Add(this._rbSitesFromVariables);
            this._gbSites.Location = new System.Drawing.Point(663, 12);
            this._gbSites.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._gbSites.Name = "_gbSites";
            this._gbSites.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._gbSites.Size = new System.Drawing.Size(687, 188);
            this._gbSites.TabIndex = 10;
            this._gbSites.TabStop = false;
            this._gbSites.Text = "Site Options for Alignments";
            // 
            // _cbSiteWithVariables
            // 
            this._cbSiteWithVariables.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbSiteWithVariables.FormattingEnabled = true;
            this._cbSiteWithVariables.Location = new System.Drawing.Point(357, 33);
            this._cbSiteWithVariables.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbSiteWithVariables.Name = "_cbSiteWithVariables";
            this._cbSiteWithVariables.Size = new System.Drawing.Size(318, 33);
            this._cbSiteWithVariables.TabIndex = 15;
            // 
            // _rbSitesSiteless
            // 
            this._rbSitesSiteless.AutoSize = true;
            this._rbSitesSiteless.Location = new System.Drawing.Point(10, 140);
            this._rbSitesSiteless.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._rbSitesSiteless.Name = "_rbSitesSiteless";
            this._rbSitesSiteless.Size = new System.Drawing.Size(172, 29);
            this._rbSitesSiteless.TabIndex = 5;
            this._rbSitesSiteless.Text = "Do Not Use Sites";
            this._rbSitesSiteless.UseVisualStyleBackColor = true;
            this._rbSitesSiteless.CheckedChanged += new System.EventHandler(this._rbSitesSiteless_CheckedChanged);
            // 
            // _cbSites
            // 
            this._cbSites.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbSites.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbSites.FormattingEnabled = true;
            this._cbSites.Location = new System.Drawing.Point(357, 85);
            this._cbSites.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbSites.Name = "_cbSites";
            this._cbSites.Size = new System.Drawing.Size(318, 33);
            this._cbSites.Sorted = true;
            this._cbSites.TabIndex = 4;
            // 
            // _rbSitesAssign
            // 
            this._rbSitesAssign.AutoSize = true;
            this._rbSitesAssign.Location = new System.Drawing.Point(10, 88);
            this._rbSitesAssign.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._rbSitesAssign.Name = "_rbSitesAssign";
            this._rbSitesAssign.Size = new System.Drawing.Size(211, 29);
            this._rbSitesAssign.TabIndex = 3;
            this._rbSitesAssign.Text = "Assign to Existing Site";
            this._rbSitesAssign.UseVisualStyleBackColor = true;
            this._rbSitesAssign.CheckedChanged += new System.EventHandler(this._rbSitesAssign_CheckedChanged);
            // 
            // _rbSitesFromVariables
            // 
            this._rbSitesFromVariables.AutoSize = true;
            this._rbSitesFromVariables.Checked = true;
            this._rbSitesFromVariables.Location = new System.Drawing.Point(10, 37);
            this._rbSitesFromVariables.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._rbSitesFromVariables.Name = "_rbSitesFromVariables";
            this._rbSitesFromVariables.Size = new System.Drawing.Size(247, 29);
            this._rbSitesFromVariables.TabIndex = 0;
            this._rbSitesFromVariables.TabStop = true;
            this._rbSitesFromVariables.Text = "From String With Variables";
            this._rbSitesFromVariables.UseVisualStyleBackColor = true;
            this._rbSitesFromVariables.CheckedChanged += new System.EventHandler(this._rbSitesFromVariables_CheckedChanged);
            // 
            // _gbLayers
            // 
            this._gbLayers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gbLayers.Controls.Add(this._cbLayerWithVariables);
            this._gbLayers.Controls.Add(this._btnLayersEdit);
            this._gbLayers.Controls.Add(this._lvLayerMasks);
            this._gbLayers.Controls.Add(this._btnLayersLoad);
            this._gbLayers.Controls.Add(this._lblLayerLabelMaskFile);
            this._gbLayers.Controls.Add(this._cbLayers);
            this._gbLayers.Controls.Add(this._rbLayersFromLabels);
            this._gbLayers.Controls.Add(this._rbLayersAssign);
            this._gbLayers.Controls.Add(this._rbLayersFromVariables);
            this._gbLayers.Location = new System.Drawing.Point(9, 288);
            this._gbLayers.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._gbLayers.Name = "_gbLayers";
            this._gbLayers.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._gbLayers.Size = new System.Drawing.Size(644, 655);
            this._gbLayers.TabIndex = 8;
            this._gbLayers.TabStop = false;
            this._gbLayers.Text = "Layers";
            // 
            // _cbLayerWithVariables
            // 
            this._cbLayerWithVariables.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbLayerWithVariables.FormattingEnabled = true;
            this._cbLayerWithVariables.Location = new System.Drawing.Point(357, 28);
            this._cbLayerWithVariables.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbLayerWithVariables.Name = "_cbLayerWithVariables";
            this._cbLayerWithVariables.Size = new System.Drawing.Size(275, 33);
            this._cbLayerWithVariables.TabIndex = 14;
            // 
            // _btnLayersEdit
            // 
            this._btnLayersEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnLayersEdit.Location = new System.Drawing.Point(551, 178);
            this._btnLayersEdit.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._btnLayersEdit.Name = "_btnLayersEdit";
            this._btnLayersEdit.Size = new System.Drawing.Size(83, 45);
            this._btnLayersEdit.TabIndex = 7;
            this._btnLayersEdit.Text = "Edit";
            this._btnLayersEdit.UseVisualStyleBackColor = true;
            this._btnLayersEdit.Click += new System.EventHandler(this._btnLayersEdit_Click);
            // 
            // _lvLayerMasks
            // 
            this._lvLayerMasks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lvLayerMasks.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._chLayerLabelMask,
            this._chLayerLabelMaskName,
            this._chLayerLabelMaskColor});
            this._lvLayerMasks.FullRowSelect = true;
            this._lvLayerMasks.Location = new System.Drawing.Point(11, 235);
            this._lvLayerMasks.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._lvLayerMasks.Name = "_lvLayerMasks";
            this._lvLayerMasks.Size = new System.Drawing.Size(621, 404);
            this._lvLayerMasks.TabIndex = 8;
            this._lvLayerMasks.UseCompatibleStateImageBehavior = false;
            this._lvLayerMasks.View = System.Windows.Forms.View.Details;
            // 
            // _chLayerLabelMask
            // 
            this._chLayerLabelMask.Text = "Mask";
            this._chLayerLabelMask.Width = 70;
            // 
            // _chLayerLabelMaskName
            // 
            this._chLayerLabelMaskName.Text = "Layer Name";
            this._chLayerLabelMaskName.Width = 230;
            // 
            // _chLayerLabelMaskColor
            // 
            this._chLayerLabelMaskColor.Text = "Color";
            this._chLayerLabelMaskColor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._chLayerLabelMaskColor.Width = 45;
            // 
            // _btnLayersLoad
            // 
            this._btnLayersLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnLayersLoad.Location = new System.Drawing.Point(459, 178);
            this._btnLayersLoad.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._btnLayersLoad.Name = "_btnLayersLoad";
            this._btnLayersLoad.Size = new System.Drawing.Size(83, 45);
            this._btnLayersLoad.TabIndex = 6;
            this._btnLayersLoad.Text = "Load";
            this._btnLayersLoad.UseVisualStyleBackColor = true;
            this._btnLayersLoad.Click += new System.EventHandler(this._btnLayersLoad_Click);
            // 
            // _lblLayerLabelMaskFile
            // 
            this._lblLayerLabelMaskFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lblLayerLabelMaskFile.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._lblLayerLabelMaskFile.Location = new System.Drawing.Point(11, 178);
            this._lblLayerLabelMaskFile.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this._lblLayerLabelMaskFile.Name = "_lblLayerLabelMaskFile";
            this._lblLayerLabelMaskFile.Size = new System.Drawing.Size(437, 45);
            this._lblLayerLabelMaskFile.TabIndex = 13;
            this._lblLayerLabelMaskFile.Text = "Default.tbl";
            this._lblLayerLabelMaskFile.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _cbLayers
            // 
            this._cbLayers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbLayers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbLayers.FormattingEnabled = true;
            this._cbLayers.Location = new System.Drawing.Point(357, 80);
            this._cbLayers.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbLayers.Name = "_cbLayers";
            this._cbLayers.Size = new System.Drawing.Size(275, 33);
            this._cbLayers.Sorted = true;
            this._cbLayers.TabIndex = 4;
            // 
            // _rbLayersFromLabels
            // 
            this._rbLayersFromLabels.AutoSize = true;
            this._rbLayersFromLabels.Location = new System.Drawing.Point(11, 140);
            this._rbLayersFromLabels.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._rbLayersFromLabels.Name = "_rbLayersFromLabels";
            this._rbLayersFromLabels.Size = new System.Drawing.Size(184, 29);
            this._rbLayersFromLabels.TabIndex = 5;
            this._rbLayersFromLabels.Text = "From String Labels";
            this._rbLayersFromLabels.UseVisualStyleBackColor = true;
            this._rbLayersFromLabels.CheckedChanged += new System.EventHandler(this._rbLayersFromLabels_CheckedChanged);
            // 
            // _rbLayersAssign
            // 
            this._rbLayersAssign.AutoSize = true;
            this._rbLayersAssign.Location = new System.Drawing.Point(11, 88);
            this._rbLayersAssign.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._rbLayersAssign.Name = "_rbLayersAssign";
            this._rbLayersAssign.Size = new System.Drawing.Size(224, 29);
            this._rbLayersAssign.TabIndex = 3;
            this._rbLayersAssign.Text = "Assign To Existing Layer";
            this._rbLayersAssign.UseVisualStyleBackColor = true;
            this._rbLayersAssign.CheckedChanged += new System.EventHandler(this._rbLayersAssign_CheckedChanged);
            // 
            // _rbLayersFromVariables
            // 
            this._rbLayersFromVariables.AutoSize = true;
            this._rbLayersFromVariables.Checked = true;
            this._rbLayersFromVariables.Location = new System.Drawing.Point(11, 37);
            this._rbLayersFromVariables.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._rbLayersFromVariables.Name = "_rbLayersFromVariables";
            this._rbLayersFromVariables.Size = new System.Drawing.Size(247, 29);
            this._rbLayersFromVariables.TabIndex = 0;
            this._rbLayersFromVariables.TabStop = true;
            this._rbLayersFromVariables.Text = "From String With Variables";
            this._rbLayersFromVariables.UseVisualStyleBackColor = true;
            this._rbLayersFromVariables.CheckedChanged += new System.EventHandler(this._rbLayersFromVariables_CheckedChanged);
            // 
            // _gbOptions
            // 
            this._gbOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gbOptions.Controls.Add(this._labelDefaultStringName);
            this._gbOptions.Controls.Add(this._cbAddXRecords);
            this._gbOptions.Controls.Add(this._labelDefaultModelName);
            this._gbOptions.Controls.Add(this._tbDefaultStringName);
            this._gbOptions.Controls.Add(this._tbDefaultModelName);
            this._gbOptions.Controls.Add(this._cbIgnoreNamelessElements);
            this._gbOptions.Controls.Add(this._btnReset);
            this._gbOptions.Controls.Add(this._labelDefaultZ);
            this._gbOptions.Controls.Add(this._cbIgnoreOrphanElements);
            this._gbOptions.Controls.Add(this._nudDefaultZ);
            this._gbOptions.Controls.Add(this._cbIgnoreDuplicateElements);
            this._gbOptions.Controls.Add(this._cbReportProgressCommandLine);
            this._gbOptions.Location = new System.Drawing.Point(9, 12);
            this._gbOptions.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._gbOptions.Name = "_gbOptions";
            this._gbOptions.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._gbOptions.Size = new System.Drawing.Size(644, 265);
            this._gbOptions.TabIndex = 5;
            this._gbOptions.TabStop = false;
            this._gbOptions.Text = "General Import Options";
            // 
            // _labelDefaultStringName
            // 
            this._labelDefaultStringName.Location = new System.Drawing.Point(10, 140);
            this._labelDefaultStringName.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this._labelDefaultStringName.Name = "_labelDefaultStringName";
            this._labelDefaultStringName.Size = new System.Drawing.Size(203, 38);
            this._labelDefaultStringName.TabIndex = 29;
            this._labelDefaultStringName.Text = "Default String Name";
            this._labelDefaultStringName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbAddXRecords
            // 
            this._cbAddXRecords.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._cbAddXRecords.AutoSize = true;
            this._cbAddXRecords.Checked = true;
            this._cbAddXRecords.CheckState = System.Windows.Forms.CheckState.Checked;
            this._cbAddXRecords.Location = new System.Drawing.Point(385, 173);
            this._cbAddXRecords.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbAddXRecords.Name = "_cbAddXRecords";
            this._cbAddXRecords.Size = new System.Drawing.Size(185, 29);
            this._cbAddXRecords.TabIndex = 0;
            this._cbAddXRecords.Text = "Add XRecord Data";
            this._cbAddXRecords.UseVisualStyleBackColor = true;
            // 
            // _labelDefaultModelName
            // 
            this._labelDefaultModelName.Location = new System.Drawing.Point(10, 90);
            this._labelDefaultModelName.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this._labelDefaultModelName.Name = "_labelDefaultModelName";
            this._labelDefaultModelName.Size = new System.Drawing.Size(203, 38);
            this._labelDefaultModelName.TabIndex = 28;
            this._labelDefaultModelName.Text = "Default Model Name";
            this._labelDefaultModelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tbDefaultStringName
            // 
            this._tbDefaultStringName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tbDefaultStringName.Location = new System.Drawing.Point(223, 140);
            this._tbDefaultStringName.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._tbDefaultStringName.Name = "_tbDefaultStringName";
            this._tbDefaultStringName.Size = new System.Drawing.Size(134, 31);
            this._tbDefaultStringName.TabIndex = 3;
            this._tbDefaultStringName.Text = "<None>";
            this._tbDefaultStringName.Leave += new System.EventHandler(this._tbDefaultStringName_Leave);
            // 
            // _tbDefaultModelName
            // 
            this._tbDefaultModelName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tbDefaultModelName.Location = new System.Drawing.Point(223, 90);
            this._tbDefaultModelName.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._tbDefaultModelName.Name = "_tbDefaultModelName";
            this._tbDefaultModelName.Size = new System.Drawing.Size(134, 31);
            this._tbDefaultModelName.TabIndex = 2;
            this._tbDefaultModelName.Text = "<None>";
            this._tbDefaultModelName.Leave += new System.EventHandler(this._tbDefaultModelName_Leave);
            // 
            // _cbIgnoreNamelessElements
            // 
            this._cbIgnoreNamelessElements.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._cbIgnoreNamelessElements.Location = new System.Drawing.Point(377, 128);
            this._cbIgnoreNamelessElements.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbIgnoreNamelessElements.Name = "_cbIgnoreNamelessElements";
            this._cbIgnoreNamelessElements.Size = new System.Drawing.Size(259, 33);
            this._cbIgnoreNamelessElements.TabIndex = 8;
            this._cbIgnoreNamelessElements.Text = "Ignore Nameless Strings";
            this._cbIgnoreNamelessElements.UseVisualStyleBackColor = true;
            // 
            // _btnReset
            // 
            this._btnReset.Location = new System.Drawing.Point(13, 208);
            this._btnReset.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._btnReset.Name = "_btnReset";
            this._btnReset.Size = new System.Drawing.Size(344, 42);
            this._btnReset.TabIndex = 10;
            this._btnReset.Text = "Reset Import Options to Defaults";
            this._btnReset.UseVisualStyleBackColor = true;
            this._btnReset.Click += new System.EventHandler(this._btnReset_Click);
            // 
            // _labelDefaultZ
            // 
            this._labelDefaultZ.Location = new System.Drawing.Point(10, 40);
            this._labelDefaultZ.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this._labelDefaultZ.Name = "_labelDefaultZ";
            this._labelDefaultZ.Size = new System.Drawing.Size(203, 38);
            this._labelDefaultZ.TabIndex = 6;
            this._labelDefaultZ.Text = "Default Elevation";
            this._labelDefaultZ.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbIgnoreOrphanElements
            // 
            this._cbIgnoreOrphanElements.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._cbIgnoreOrphanElements.Location = new System.Drawing.Point(377, 85);
            this._cbIgnoreOrphanElements.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbIgnoreOrphanElements.Name = "_cbIgnoreOrphanElements";
            this._cbIgnoreOrphanElements.Size = new System.Drawing.Size(259, 33);
            this._cbIgnoreOrphanElements.TabIndex = 7;
            this._cbIgnoreOrphanElements.Text = "Ignore Orphan Strings";
            this._cbIgnoreOrphanElements.UseVisualStyleBackColor = true;
            // 
            // _nudDefaultZ
            // 
            this._nudDefaultZ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._nudDefaultZ.DecimalPlaces = 4;
            this._nudDefaultZ.Location = new System.Drawing.Point(223, 40);
            this._nudDefaultZ.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._nudDefaultZ.Name = "_nudDefaultZ";
            this._nudDefaultZ.Size = new System.Drawing.Size(137, 31);
            this._nudDefaultZ.TabIndex = 0;
            // 
            // _cbIgnoreDuplicateElements
            // 
            this._cbIgnoreDuplicateElements.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._cbIgnoreDuplicateElements.Location = new System.Drawing.Point(377, 40);
            this._cbIgnoreDuplicateElements.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbIgnoreDuplicateElements.Name = "_cbIgnoreDuplicateElements";
            this._cbIgnoreDuplicateElements.Size = new System.Drawing.Size(259, 33);
            this._cbIgnoreDuplicateElements.TabIndex = 6;
            this._cbIgnoreDuplicateElements.Text = "Ignore Duplicate Strings";
            this._cbIgnoreDuplicateElements.UseVisualStyleBackColor = true;
            // 
            // _cbReportProgressCommandLine
            // 
            this._cbReportProgressCommandLine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._cbReportProgressCommandLine.Location = new System.Drawing.Point(377, 217);
            this._cbReportProgressCommandLine.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbReportProgressCommandLine.Name = "_cbReportProgressCommandLine";
            this._cbReportProgressCommandLine.Size = new System.Drawing.Size(259, 33);
            this._cbReportProgressCommandLine.TabIndex = 9;
            this._cbReportProgressCommandLine.Text = "Command Line Output";
            this._cbReportProgressCommandLine.UseVisualStyleBackColor = true;
            // 
            // _tabPageNetworks
            // 
            this._tabPageNetworks.BackColor = System.Drawing.SystemColors.Control;
            this._tabPageNetworks.Controls.Add(this._gbStructureStyles);
            this._tabPageNetworks.Controls.Add(this._gbPipeStyles);
            this._tabPageNetworks.Controls.Add(this._gbNetworkPartsList);
            this._tabPageNetworks.Controls.Add(this._gbPipeAttribs);
            this._tabPageNetworks.Controls.Add(this._gbStructureAttribs);
            this._tabPageNetworks.ImageIndex = 0;
            this._tabPageNetworks.Location = new System.Drawing.Point(4, 34);
            this._tabPageNetworks.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._tabPageNetworks.Name = "_tabPageNetworks";
            this._tabPageNetworks.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._tabPageNetworks.Size = new System.Drawing.Size(1356, 1074);
            this._tabPageNetworks.TabIndex = 2;
            this._tabPageNetworks.Text = "Networks";
            // 
            // _gbStructureStyles
            // 
            this._gbStructureStyles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gbStructureStyles.Controls.Add(this._cbStructureLabelStyle);
            this._gbStructureStyles.Controls.Add(this._cbStructureStyle);
            this._gbStructureStyles.Controls.Add(this._lbStructureStyle);
            this._gbStructureStyles.Controls.Add(this._lbStructureLabelStyle);
            this._gbStructureStyles.Location = new System.Drawing.Point(680, 378);
            this._gbStructureStyles.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._gbStructureStyles.Name = "_gbStructureStyles";
            this._gbStructureStyles.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._gbStructureStyles.Size = new System.Drawing.Size(661, 137);
            this._gbStructureStyles.TabIndex = 10;
            this._gbStructureStyles.TabStop = false;
            this._gbStructureStyles.Text = "groupBox5";
            // 
            // _cbStructureLabelStyle
            // 
            this._cbStructureLabelStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbStructureLabelStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbStructureLabelStyle.DropDownWidth = 193;
            this._cbStructureLabelStyle.FormattingEnabled = true;
            this._cbStructureLabelStyle.Location = new System.Drawing.Point(334, 70);
            this._cbStructureLabelStyle.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbStructureLabelStyle.Name = "_cbStructureLabelStyle";
            this._cbStructureLabelStyle.Size = new System.Drawing.Size(314, 33);
            this._cbStructureLabelStyle.TabIndex = 7;
            // 
            // _cbStructureStyle
            // 
            this._cbStructureStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbStructureStyle.DropDownWidth = 193;
            this._cbStructureStyle.FormattingEnabled = true;
            this._cbStructureStyle.Location = new System.Drawing.Point(10, 70);
            this._cbStructureStyle.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbStructureStyle.Name = "_cbStructureStyle";
            this._cbStructureStyle.Size = new System.Drawing.Size(313, 33);
            this._cbStructureStyle.TabIndex = 7;
            // 
            // _lbStructureStyle
            // 
            this._lbStructureStyle.AutoSize = true;
            this._lbStructureStyle.Location = new System.Drawing.Point(10, 38);
            this._lbStructureStyle.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this._lbStructureStyle.Name = "_lbStructureStyle";
            this._lbStructureStyle.Size = new System.Drawing.Size(59, 25);
            this._lbStructureStyle.TabIndex = 8;
            this._lbStructureStyle.Text = "label8";
            // 
            // _lbStructureLabelStyle
            // 
            this._lbStructureLabelStyle.AutoSize = true;
            this._lbStructureLabelStyle.Location = new System.Drawing.Point(330, 38);
            this._lbStructureLabelStyle.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this._lbStructureLabelStyle.Name = "_lbStructureLabelStyle";
            this._lbStructureLabelStyle.Size = new System.Drawing.Size(59, 25);
            this._lbStructureLabelStyle.TabIndex = 8;
            this._lbStructureLabelStyle.Text = "label9";
            // 
            // _gbPipeStyles
            // 
            this._gbPipeStyles.Controls.Add(this._cbPipeLabelStyle);
            this._gbPipeStyles.Controls.Add(this._lbPipeLabelStyle);
            this._gbPipeStyles.Controls.Add(this._cbPipeStyle);
            this._gbPipeStyles.Controls.Add(this._lbPipeStyle);
            this._gbPipeStyles.Location = new System.Drawing.Point(10, 378);
            this._gbPipeStyles.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._gbPipeStyles.Name = "_gbPipeStyles";
            this._gbPipeStyles.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._gbPipeStyles.Size = new System.Drawing.Size(660, 137);
            this._gbPipeStyles.TabIndex = 2;
            this._gbPipeStyles.TabStop = false;
            this._gbPipeStyles.Text = "groupBox4";
            // 
            // _cbPipeLabelStyle
            // 
            this._cbPipeLabelStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbPipeLabelStyle.DropDownWidth = 193;
            this._cbPipeLabelStyle.FormattingEnabled = true;
            this._cbPipeLabelStyle.Location = new System.Drawing.Point(334, 70);
            this._cbPipeLabelStyle.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbPipeLabelStyle.Name = "_cbPipeLabelStyle";
            this._cbPipeLabelStyle.Size = new System.Drawing.Size(313, 33);
            this._cbPipeLabelStyle.TabIndex = 6;
            // 
            // _lbPipeLabelStyle
            // 
            this._lbPipeLabelStyle.AutoSize = true;
            this._lbPipeLabelStyle.Location = new System.Drawing.Point(330, 38);
            this._lbPipeLabelStyle.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this._lbPipeLabelStyle.Name = "_lbPipeLabelStyle";
            this._lbPipeLabelStyle.Size = new System.Drawing.Size(59, 25);
            this._lbPipeLabelStyle.TabIndex = 9;
            this._lbPipeLabelStyle.Text = "label7";
            // 
            // _cbPipeStyle
            // 
            this._cbPipeStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbPipeStyle.DropDownWidth = 193;
            this._cbPipeStyle.FormattingEnabled = true;
            this._cbPipeStyle.Location = new System.Drawing.Point(10, 70);
            this._cbPipeStyle.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbPipeStyle.Name = "_cbPipeStyle";
            this._cbPipeStyle.Size = new System.Drawing.Size(313, 33);
            this._cbPipeStyle.TabIndex = 6;
            // 
            // _lbPipeStyle
            // 
            this._lbPipeStyle.AutoSize = true;
            this._lbPipeStyle.Location = new System.Drawing.Point(10, 38);
            this._lbPipeStyle.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this._lbPipeStyle.Name = "_lbPipeStyle";
            this._lbPipeStyle.Size = new System.Drawing.Size(59, 25);
            this._lbPipeStyle.TabIndex = 9;
            this._lbPipeStyle.Text = "label6";
            // 
            // _gbNetworkPartsList
            // 
            this._gbNetworkPartsList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gbNetworkPartsList.Controls.Add(this._cbAllowNearestSize);
            this._gbNetworkPartsList.Controls.Add(this._cbPartFamilyStructures);
            this._gbNetworkPartsList.Controls.Add(this._cbPartFamilyPipes);
            this._gbNetworkPartsList.Controls.Add(this._cbPartSizeStructures);
            this._gbNetworkPartsList.Controls.Add(this._cbPartSizePipes);
            this._gbNetworkPartsList.Controls.Add(this._cbPartsList);
            this._gbNetworkPartsList.Controls.Add(this._lbPartsList);
            this._gbNetworkPartsList.Controls.Add(this._lbPartFamilyPipes);
            this._gbNetworkPartsList.Controls.Add(this._lbPartFamilyStructures);
            this._gbNetworkPartsList.Controls.Add(this._lbPartSizePipes);
            this._gbNetworkPartsList.Controls.Add(this._lbPartSizeStructs);
            this._gbNetworkPartsList.Location = new System.Drawing.Point(10, 12);
            this._gbNetworkPartsList.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._gbNetworkPartsList.Name = "_gbNetworkPartsList";
            this._gbNetworkPartsList.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._gbNetworkPartsList.Size = new System.Drawing.Size(1331, 355);
            this._gbNetworkPartsList.TabIndex = 2;
            this._gbNetworkPartsList.TabStop = false;
            this._gbNetworkPartsList.Text = "groupBox3";
            // 
            // _cbAllowNearestSize
            // 
            this._cbAllowNearestSize.AutoSize = true;
            this._cbAllowNearestSize.Location = new System.Drawing.Point(10, 305);
            this._cbAllowNearestSize.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbAllowNearestSize.Name = "_cbAllowNearestSize";
            this._cbAllowNearestSize.Size = new System.Drawing.Size(183, 29);
            this._cbAllowNearestSize.TabIndex = 10;
            this._cbAllowNearestSize.Text = "Allow Nearest Size";
            this._cbAllowNearestSize.UseVisualStyleBackColor = true;
            // 
            // _cbPartFamilyStructures
            // 
            this._cbPartFamilyStructures.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbPartFamilyStructures.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbPartFamilyStructures.DropDownWidth = 240;
            this._cbPartFamilyStructures.FormattingEnabled = true;
            this._cbPartFamilyStructures.Location = new System.Drawing.Point(680, 162);
            this._cbPartFamilyStructures.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbPartFamilyStructures.Name = "_cbPartFamilyStructures";
            this._cbPartFamilyStructures.Size = new System.Drawing.Size(638, 33);
            this._cbPartFamilyStructures.TabIndex = 7;
            // 
            // _cbPartFamilyPipes
            // 
            this._cbPartFamilyPipes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbPartFamilyPipes.DropDownWidth = 240;
            this._cbPartFamilyPipes.FormattingEnabled = true;
            this._cbPartFamilyPipes.Location = new System.Drawing.Point(11, 162);
            this._cbPartFamilyPipes.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbPartFamilyPipes.Name = "_cbPartFamilyPipes";
            this._cbPartFamilyPipes.Size = new System.Drawing.Size(635, 33);
            this._cbPartFamilyPipes.TabIndex = 6;
            // 
            // _cbPartSizeStructures
            // 
            this._cbPartSizeStructures.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbPartSizeStructures.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbPartSizeStructures.DropDownWidth = 240;
            this._cbPartSizeStructures.FormattingEnabled = true;
            this._cbPartSizeStructures.Location = new System.Drawing.Point(680, 253);
            this._cbPartSizeStructures.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbPartSizeStructures.Name = "_cbPartSizeStructures";
            this._cbPartSizeStructures.Size = new System.Drawing.Size(638, 33);
            this._cbPartSizeStructures.TabIndex = 2;
            // 
            // _cbPartSizePipes
            // 
            this._cbPartSizePipes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbPartSizePipes.DropDownWidth = 240;
            this._cbPartSizePipes.FormattingEnabled = true;
            this._cbPartSizePipes.Location = new System.Drawing.Point(11, 253);
            this._cbPartSizePipes.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbPartSizePipes.Name = "_cbPartSizePipes";
            this._cbPartSizePipes.Size = new System.Drawing.Size(635, 33);
            this._cbPartSizePipes.TabIndex = 1;
            // 
            // _cbPartsList
            // 
            this._cbPartsList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbPartsList.DropDownWidth = 188;
            this._cbPartsList.FormattingEnabled = true;
            this._cbPartsList.Location = new System.Drawing.Point(11, 70);
            this._cbPartsList.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbPartsList.Name = "_cbPartsList";
            this._cbPartsList.Size = new System.Drawing.Size(311, 33);
            this._cbPartsList.TabIndex = 0;
            // 
            // _lbPartsList
            // 
            this._lbPartsList.AutoSize = true;
            this._lbPartsList.Location = new System.Drawing.Point(11, 38);
            this._lbPartsList.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this._lbPartsList.Name = "_lbPartsList";
            this._lbPartsList.Size = new System.Drawing.Size(59, 25);
            this._lbPartsList.TabIndex = 3;
            this._lbPartsList.Text = "label1";
            // 
            // _lbPartFamilyPipes
            // 
            this._lbPartFamilyPipes.AutoSize = true;
            this._lbPartFamilyPipes.Location = new System.Drawing.Point(11, 130);
            this._lbPartFamilyPipes.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this._lbPartFamilyPipes.Name = "_lbPartFamilyPipes";
            this._lbPartFamilyPipes.Size = new System.Drawing.Size(59, 25);
            this._lbPartFamilyPipes.TabIndex = 9;
            this._lbPartFamilyPipes.Text = "label2";
            // 
            // _lbPartFamilyStructures
            // 
            this._lbPartFamilyStructures.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lbPartFamilyStructures.AutoSize = true;
            this._lbPartFamilyStructures.Location = new System.Drawing.Point(680, 130);
            this._lbPartFamilyStructures.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this._lbPartFamilyStructures.Name = "_lbPartFamilyStructures";
            this._lbPartFamilyStructures.Size = new System.Drawing.Size(59, 25);
            this._lbPartFamilyStructures.TabIndex = 8;
            this._lbPartFamilyStructures.Text = "label3";
            // 
            // _lbPartSizePipes
            // 
            this._lbPartSizePipes.AutoSize = true;
            this._lbPartSizePipes.Location = new System.Drawing.Point(11, 223);
            this._lbPartSizePipes.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this._lbPartSizePipes.Name = "_lbPartSizePipes";
            this._lbPartSizePipes.Size = new System.Drawing.Size(59, 25);
            this._lbPartSizePipes.TabIndex = 4;
            this._lbPartSizePipes.Text = "label4";
            // 
            // _lbPartSizeStructs
            // 
            this._lbPartSizeStructs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lbPartSizeStructs.AutoSize = true;
            this._lbPartSizeStructs.Location = new System.Drawing.Point(680, 223);
            this._lbPartSizeStructs.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this._lbPartSizeStructs.Name = "_lbPartSizeStructs";
            this._lbPartSizeStructs.Size = new System.Drawing.Size(59, 25);
            this._lbPartSizeStructs.TabIndex = 5;
            this._lbPartSizeStructs.Text = "label5";
            // 
            // _gbPipeAttribs
            // 
            this._gbPipeAttribs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this._gbPipeAttribs.Controls.Add(this._dgPipeAttribs);
            this._gbPipeAttribs.Controls.Add(this._cbUsePipeAttribs);
            this._gbPipeAttribs.Location = new System.Drawing.Point(10, 527);
            this._gbPipeAttribs.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._gbPipeAttribs.Name = "_gbPipeAttribs";
            this._gbPipeAttribs.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._gbPipeAttribs.Size = new System.Drawing.Size(660, 522);
            this._gbPipeAttribs.TabIndex = 1;
            this._gbPipeAttribs.TabStop = false;
            this._gbPipeAttribs.Text = "groupBox2";
            // 
            // _dgPipeAttribs
            // 
            this._dgPipeAttribs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._dgPipeAttribs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgPipeAttribs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewComboBoxColumn1,
            this.dataGridViewComboBoxColumn2});
            this._dgPipeAttribs.Location = new System.Drawing.Point(10, 83);
            this._dgPipeAttribs.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._dgPipeAttribs.Name = "_dgPipeAttribs";
            this._dgPipeAttribs.RowHeadersWidth = 62;
            this._dgPipeAttribs.Size = new System.Drawing.Size(640, 423);
            this._dgPipeAttribs.TabIndex = 2;

            this._dgPipeAttribs.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_CellMouseDown);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn1.HeaderText = "AttributeName";
            this.dataGridViewTextBoxColumn1.MinimumWidth = 8;
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.Width = 165;
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewComboBoxColumn1.HeaderText = "AttributeType";
            this.dataGridViewComboBoxColumn1.MinimumWidth = 8;
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            this.dataGridViewComboBoxColumn1.Width = 125;
            // 
            // dataGridViewComboBoxColumn2
            // 
            this.dataGridViewComboBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewComboBoxColumn2.HeaderText = "TargetProperty";
            this.dataGridViewComboBoxColumn2.MinimumWidth = 8;
            this.dataGridViewComboBoxColumn2.Name = "dataGridViewComboBoxColumn2";
            this.dataGridViewComboBoxColumn2.Width = 134;
            // 
            // _cbUsePipeAttribs
            // 
            this._cbUsePipeAttribs.AutoSize = true;
            this._cbUsePipeAttribs.Location = new System.Drawing.Point(10, 38);
            this._cbUsePipeAttribs.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbUsePipeAttribs.Name = "_cbUsePipeAttribs";
            this._cbUsePipeAttribs.Size = new System.Drawing.Size(121, 29);
            this._cbUsePipeAttribs.TabIndex = 1;
            this._cbUsePipeAttribs.Text = "checkBox2";
            this._cbUsePipeAttribs.UseVisualStyleBackColor = true;
            this._cbUsePipeAttribs.CheckedChanged += new System.EventHandler(this._cbUsePipeAttribs_CheckedChanged);
            // 
            // _gbStructureAttribs
            // 
            this._gbStructureAttribs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gbStructureAttribs.Controls.Add(this._dgStructureAttribs);
            this._gbStructureAttribs.Controls.Add(this._cbUseStructureAttribs);
            this._gbStructureAttribs.Location = new System.Drawing.Point(680, 527);
            this._gbStructureAttribs.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._gbStructureAttribs.Name = "_gbStructureAttribs";
            this._gbStructureAttribs.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._gbStructureAttribs.Size = new System.Drawing.Size(661, 522);
            this._gbStructureAttribs.TabIndex = 0;
            this._gbStructureAttribs.TabStop = false;
            this._gbStructureAttribs.Text = "groupBox1";
            // 
            // _dgStructureAttribs
            // 
            this._dgStructureAttribs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._dgStructureAttribs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgStructureAttribs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.AttributeName,
            this.AttributeType,
            this.TargetProperty});
            this._dgStructureAttribs.Location = new System.Drawing.Point(11, 83);
            this._dgStructureAttribs.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._dgStructureAttribs.Name = "_dgStructureAttribs";
            this._dgStructureAttribs.RowHeadersWidth = 62;
            this._dgStructureAttribs.Size = new System.Drawing.Size(640, 428);
            this._dgStructureAttribs.TabIndex = 1;

            this._dgStructureAttribs.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_CellMouseDown);
            // 
            // AttributeName
            // 
            this.AttributeName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.AttributeName.HeaderText = "AttributeName";
            this.AttributeName.MinimumWidth = 8;
            this.AttributeName.Name = "AttributeName";
            this.AttributeName.Width = 165;
            // 
            // AttributeType
            // 
            this.AttributeType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.AttributeType.HeaderText = "AttributeType";
            this.AttributeType.MinimumWidth = 8;
            this.AttributeType.Name = "AttributeType";
            this.AttributeType.Width = 125;
            // 
            // TargetProperty
            // 
            this.TargetProperty.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.TargetProperty.HeaderText = "TargetProperty";
            this.TargetProperty.MinimumWidth = 8;
            this.TargetProperty.Name = "TargetProperty";
            this.TargetProperty.Width = 134;
            // 
            // _cbUseStructureAttribs
            // 
            this._cbUseStructureAttribs.AutoSize = true;
            this._cbUseStructureAttribs.Location = new System.Drawing.Point(11, 38);
            this._cbUseStructureAttribs.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this._cbUseStructureAttribs.Name = "_cbUseStructureAttribs";
            this._cbUseStructureAttribs.Size = new System.Drawing.Size(121, 29);
            this._cbUseStructureAttribs.TabIndex = 0;
            this._cbUseStructureAttribs.Text = "checkBox1";
            this._cbUseStructureAttribs.UseVisualStyleBackColor = true;
            this._cbUseStructureAttribs.CheckedChanged += new System.EventHandler(this._cbUseStructureAttribs_CheckedChanged);
            // 
            // _ilTabs
            // 
            this._ilTabs.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this._ilTabs.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_ilTabs.ImageStream")));
            this._ilTabs.TransparentColor = System.Drawing.Color.Transparent;
            this._ilTabs.Images.SetKeyName(0, "Element_Is_Unsupported.ico");
            this._ilTabs.Images.SetKeyName(1, "Model_OK.ico");
            this._ilTabs.Images.SetKeyName(2, "Event_Found.ico");
            // 
            // dataGridViewMenuStrip
            // 
            this.dataGridViewMenuStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.dataGridViewMenuStrip.Name = "dataGridViewMenuStrip";
            this.dataGridViewMenuStrip.Size = new System.Drawing.Size(61, 4);
            // 
            // ImportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(1364, 1147);
            this.Controls.Add(this._tabControl);
            this.Controls.Add(this._statusStrip);
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(1378, 1149);
            this.Name = "ImportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ImportForm CHANGE NAME";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImportForm_FormClosing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ImportForm_HelpRequested);
            this._statusStrip.ResumeLayout(false);
            this._statusStrip.PerformLayout();
            this._tabControl.ResumeLayout(false);
            this._tabPageSelection.ResumeLayout(false);
            this._tabPageSelection.PerformLayout();
            this._splitContainer.Panel1.ResumeLayout(false);
            this._splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._splitContainer)).EndInit();
            this._splitContainer.ResumeLayout(false);
            this._ctmModels.ResumeLayout(false);
            this._ctmElements.ResumeLayout(false);
            this._toolStrip.ResumeLayout(false);
            this._toolStrip.PerformLayout();
            this._tabPageOptions.ResumeLayout(false);
            this._gbProfileStyles.ResumeLayout(false);
            this._gbProfileStyles.PerformLayout();
            this._gbPointStyleOptions.ResumeLayout(false);
            this._gbPointStyleOptions.PerformLayout();
            this._gbDefaultFolders.ResumeLayout(false);
            this._gbDefaultFolders.PerformLayout();
            this._gbAlignmentStyles.ResumeLayout(false);
            this._gbAlignmentStyles.PerformLayout();
            this._gbSurfaces.ResumeLayout(false);
            this._gbSurfaces.PerformLayout();
            this._gbSurfaceCreation.ResumeLayout(false);
            this._gbSurfaceCreation.PerformLayout();
            this._gbSites.ResumeLayout(false);
            this._gbSites.PerformLayout();
            this._gbLayers.ResumeLayout(false);
            this._gbLayers.PerformLayout();
            this._gbOptions.ResumeLayout(false);
            this._gbOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudDefaultZ)).EndInit();
            this._tabPageNetworks.ResumeLayout(false);
            this._gbStructureStyles.ResumeLayout(false);
            this._gbStructureStyles.PerformLayout();
            this._gbPipeStyles.ResumeLayout(false);
            this._gbPipeStyles.PerformLayout();
            this._gbNetworkPartsList.ResumeLayout(false);
            this._gbNetworkPartsList.PerformLayout();
            this._gbPipeAttribs.ResumeLayout(false);
            this._gbPipeAttribs.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgPipeAttribs)).EndInit();
            this._gbStructureAttribs.ResumeLayout(false);
            this._gbStructureAttribs.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgStructureAttribs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

    }

    #endregion
}
