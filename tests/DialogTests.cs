/*
 * Drives the import dialog through its private handlers and fields against a small 12da text with
 * three models. The tests cover opening, refusing bad files, selecting strings, hiding and
 * sorting, the options tab and saving settings. NewForm runs Gio.Initialize before building each
 * form, and Open also shows the form and queues a file before the open handler runs. Settings
 * saved by one form are read by the next, so the constructor and Dispose clear the saved registry
 * values and delete the files made by Write, giving every test the same empty start.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.TwelveD;
using Autodesk.CVE.Data.TwelveD;
using Microsoft.Win32;
using Xunit;
using Localizer = Autodesk.Civil.TwelveD.Localizer;

// The import dialog's selection side: opening, scanning, selecting and the options, driven through its handlers.
[Collection("host")]
public class DialogTests : IDisposable
{
    /// <summary>
    /// Survey holds two 3d strings whose names differ only in case, a 2d string with a Z, and a
    /// super TIN; Design holds one circle; Tins holds only a super TIN. The tests expect super TINs
    /// to be left out of counts and selection, so Survey counts 3, Tins 0, and all models together
    /// give 4 selected strings.
    /// </summary>
    private const string Text = "NULL -999\nMODEL \"Survey\"\n" +
        "STRING 3d { NAME Kerb1 DATA { 0 0 1  10 0 1 } }\nSTRING 3d { NAME kerb22 DATA { 0 5 1  10 5 1 } }\n" +
        "STRING 2d { NAME Fence Z 2 DATA { 0 0  10 10 } }\nSUPER_TIN { NAME Big }\n" +
        "MODEL \"Design\"\nSTRING circle { NAME Ring XCENTRE 5 YCENTRE 6 RADIUS 2 }\n" +
        "MODEL \"Tins\"\nSUPER_TIN { NAME Old }\n";

    /// <summary>
    /// Static because xUnit builds a new class instance for each test; every file from Write stays
    /// listed here until Dispose deletes it.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> Written = new System.Collections.Generic.List<string>();

    private static string Write(string text, string extension = ".12da")
    {
        // A short random name keeps the files of different tests apart, and ASCII writes no
        // byte-order mark, so these files pass the encoding check that the marked UTF-8 file
        // fails.
        var file = Path.Combine(Path.GetTempPath(), "dialog" + Guid.NewGuid().ToString("N").Substring(0, 8) + extension);
        File.WriteAllText(file, text, Encoding.ASCII);
        Written.Add(file);
        return file;
    }

    /// <summary>Each test starts from no saved settings, as on a new machine, and leaves none behind.</summary>
    public DialogTests() => Dispose();

    /// <summary>
    /// xUnit calls this after each test, and the constructor calls it before each test.
    /// </summary>
    public void Dispose()
    {
        // Only the values under the dialog's Import key are deleted; CreateSubKey opens the key,
        // or creates it if missing, so clearing also works when nothing was ever saved.
        using var key = Registry.CurrentUser.CreateSubKey(HostApplicationServices.Current.MachineRegistryProductRootKey + @"\Extension for 12d\Import");
        foreach (var name in key.GetValueNames()) key.DeleteValue(name);
        Written.ForEach(File.Delete);
        Written.Clear();
    }

    private static ImportForm NewForm()
    {
        // The first test shows that a site added to Gio's document appears in a newly built form's
        // list, so Gio is initialized before construction.
        Gio.Initialize();
        return new ImportForm();
    }

    private static ImportForm Open(string file)
    {
        var form = NewForm();
        form.Show(); // lists select their items only once they have a window
        // The path is queued before _tsbOpen_Click runs, so it is in place when the handler asks
        // for a file.
        Ui.Files.Enqueue(file);
        Ui.Click(form, "_tsbOpen_Click");
        return form;
    }

    private static T F<T>(ImportForm form, string name) => Ui.Field<T>(form, name);
    /// <summary>
    /// Joins each row's cells with |, so a model row reads, for example, Survey|3|0.
    /// </summary>
    private static string[] Rows(ListView list) =>
        list.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
    private static string[] Checked(ImportForm form) =>
        F<ListView>(form, "_lvElements").Items.Cast<ListViewItem>().Where(i => i.Checked).Select(i => i.Text).ToArray();
    /// <summary>
    /// Single throws unless exactly one model has that exact name, so a missing or doubled model
    /// fails the test at once.
    /// </summary>
    private static void ChooseModel(ImportForm form, string name) =>
        F<ListView>(form, "_lvModels").Items.Cast<ListViewItem>().Single(i => i.Text == name).Selected = true;

    [Fact]
    public void OpensWithItsCaptionsTheDrawingsListsAndTheLastSettings()
    {
        Gio.SelectedFileName = null; // no file opened yet in this session
        Ui.Run(() =>
        {
            Gio.Initialize();
            // A site added before the form opens must appear in the form's site list.
            string site = Gio.BelretecDoc.Sites.Add("Area").Name;
            using (var first = NewForm())
            {
                Assert.Equal(Localizer.GetString("SUIImportFormCaption"), first.Text);
                Assert.Equal(Localizer.GetString("SUITabOptions"), F<TabPage>(first, "_tabPageOptions").Text);
                Assert.Equal(Localizer.GetString("SUIButtonImport"), F<Button>(first, "_btnImport").Text);
                Assert.Contains("0", F<ComboBox>(first, "_cbLayers").Items.Cast<string>());
                Assert.Contains("Standard", F<ComboBox>(first, "_cbPointStyle").Items.Cast<string>());
                Assert.Equal("Standard", F<ComboBox>(first, "_cbPartsList").Text);
                Assert.Equal("Circular Pipe", F<ComboBox>(first, "_cbPartFamilyPipes").Text);
                Assert.Contains(site, F<ComboBox>(first, "_cbSites").Items.Cast<string>());

                // Every value set here is one the first form must save and the second form must
                // read back.
                F<NumericUpDown>(first, "_nudDefaultZ").Value = 12.5m;
                F<TextBox>(first, "_tbDefaultModelName").Text = "Base";
                F<CheckBox>(first, "_cbIgnoreNamelessElements").Checked = true;
                F<RadioButton>(first, "_rbLayersAssign").Checked = true;
                F<RadioButton>(first, "_rbSurfacesFromPointFiles").Checked = true;
                F<RadioButton>(first, "_rbSitesAssign").Checked = true;
                F<ComboBox>(first, "_cbSites").SelectedItem = site;
                F<ComboBox>(first, "_cbPointStyle").SelectedItem = "Standard";
                F<ComboBox>(first, "_cbPreferredSuperStringPointData").SelectedIndex = 2;
                F<ComboBox>(first, "_cbPartSizePipes").SelectedIndex = 2;
                F<CheckBox>(first, "_cbUsePipeAttribs").Checked = true;
                F<DataGridView>(first, "_dgPipeAttribs").Rows.Add("dn", (int)PipeImportProperties.InvertUp);
                // The closing handler is called directly because it stores the settings; the using
                // block then disposes the form.
                Ui.Call(first, "ImportForm_FormClosing", first, new FormClosingEventArgs(CloseReason.UserClosing, false));
            }
            using (var next = NewForm())
            {
                Assert.Equal(12.5m, F<NumericUpDown>(next, "_nudDefaultZ").Value);
                Assert.Equal("Base", F<TextBox>(next, "_tbDefaultModelName").Text);
                Assert.True(F<CheckBox>(next, "_cbIgnoreNamelessElements").Checked);
                Assert.True(F<RadioButton>(next, "_rbLayersAssign").Checked);
                Assert.False(F<RadioButton>(next, "_rbLayersFromVariables").Checked);
                Assert.True(F<RadioButton>(next, "_rbSurfacesFromPointFiles").Checked);
                Assert.True(F<RadioButton>(next, "_rbSitesAssign").Checked);
                Assert.Equal(site, F<ComboBox>(next, "_cbSites").Text);
                Assert.Equal("Standard", F<ComboBox>(next, "_cbPointStyle").Text);
                Assert.Equal(2, F<ComboBox>(next, "_cbPreferredSuperStringPointData").SelectedIndex);
                // Index 2 of the pipe sizes reads back as the text 600 mm Circular Pipe, and the
                // attribute grid comes back enabled along with the checked pipe-attribute box.
                Assert.Equal("600 mm Circular Pipe", F<ComboBox>(next, "_cbPartSizePipes").Text);
                var row = F<DataGridView>(next, "_dgPipeAttribs").Rows[0];
                Assert.Equal(("dn", (int)PipeImportProperties.InvertUp), (row.Cells[0].Value, (int)row.Cells[1].Value));
                Assert.True(F<DataGridView>(next, "_dgPipeAttribs").Enabled);
            }
        });
    }

    [Fact]
    public void CancelClosesTheDialogAndSavesItsSettings()
    {
        Ui.Run(() =>
        {
            using var form = NewForm();
            F<TextBox>(form, "_tbDefaultStringName").Text = "Unnamed";
            Ui.Shown.Add(form); // closed here by its own button, not by Ui
            // Once the modal dialog is visible the timer clicks Cancel; after 100 ticks of 50 ms,
            // about five seconds, it closes the form itself so ShowDialog cannot hang. The tick
            // count then shows which of the two closed it.
            int ticks = 0;
            // A Windows Forms timer raises Tick on the UI thread, and the modal loop of ShowDialog
            // keeps handling messages, so ticks arrive while the dialog is open.
            using var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) => { if (++ticks > 100) form.Close(); else if (form.Visible) F<Button>(form, "_btnCancel").PerformClick(); };
            timer.Start();
            Assert.Equal(DialogResult.Cancel, form.ShowDialog());
            Assert.True(ticks <= 100 && !form.Visible);
            // The name typed before cancelling comes back in a new form, so Cancel saves the
            // settings too.
            using var next = NewForm();
            Assert.Equal("Unnamed", F<TextBox>(next, "_tbDefaultStringName").Text);
        });
    }

    [Fact]
    public void OpenScansA12daOrA12dazAndListsModelsAndStrings()
    {
        var file = Write(Text);
        // The .12daz file is a zip archive whose single 12da entry holds the same text, so both
        // runs must list the same models and strings.
        var zip = Write("", ".12daz");
        using (var archive = new ZipArchive(File.Create(zip), ZipArchiveMode.Create))
        using (var writer = new StreamWriter(archive.CreateEntry("inner.12da").Open()))
            writer.Write(Text);

        foreach (var opened in new[] { file, zip })
        {
            Ui.Run(() =>
            {
                using var form = Open(opened);
                Assert.Equal(Localizer.GetString("SUIImportFormCaption") + " : " + Path.GetFileName(opened), form.Text);
                // Model rows are sorted before comparing because only their content is checked
                // here. String rows are compared in list order: Big, Fence, Kerb1, kerb22, which
                // is not their order in the file.
                Assert.Equal(new[] { "Design|1|0", "Survey|3|0", "Tins|0|0" }, Rows(F<ListView>(form, "_lvModels")).OrderBy(r => r));
                Assert.True(F<Button>(form, "_btnImport").Enabled);
                ChooseModel(form, "Survey");
                Assert.Equal(new[] { "Big|" + StringElementType.SuperTin.ToLocalizedName(), "Fence|" + StringElementType.String2D.ToLocalizedName(),
                    "Kerb1|" + StringElementType.String3D.ToLocalizedName(), "kerb22|" + StringElementType.String3D.ToLocalizedName() },
                    Rows(F<ListView>(form, "_lvElements")));
                Ui.Call(form, "ImportForm_FormClosing", form, new FormClosingEventArgs(CloseReason.UserClosing, false));
            });
        }
        Assert.False(File.Exists(Gio.SourceDataFileName)); // the extracted copy is gone once the dialog closes
    }

    [Fact]
    public void OpenRefusesATinyFileAUtf8FileWithAMarkAndAZipWithoutOne12da()
    {
        // NULL is just four bytes. The marked file is written again, with a UTF-8 mark, over the
        // empty file that Write registered, and the zip gets two 12da entries instead of one.
        var tiny = Write("NULL");
        var marked = Write("");
        File.WriteAllText(marked, Text, new UTF8Encoding(true));
        var zip = Write("", ".12daz");
        using (var archive = new ZipArchive(File.Create(zip), ZipArchiveMode.Create))
            foreach (var name in new[] { "a.12da", "b.12da" }) using (var w = new StreamWriter(archive.CreateEntry(name).Open())) w.Write(Text);

        // Each bad file must raise exactly its own message, leave the model list empty and keep
        // Import disabled.
        foreach (var (file, message) in new[] { (tiny, "SUIErrFileSizeZero"), (marked, "ErrInvalidFileEncodingUTF8"), (zip, "ErrInvalidArchiveFile") })
        {
            Ui.Run(() =>
            {
                Ui.Messages.Clear();
                using var form = Open(file);
                Assert.Equal(new[] { Localizer.GetString(message) }, Ui.Messages);
                Assert.Empty(F<ListView>(form, "_lvModels").Items);
                Assert.False(F<Button>(form, "_btnImport").Enabled);
            });
        }
    }

    [Fact]
    public void SelectsAndDeselectsStringsByTypeMaskModelAndAll()
    {
        var file = Write(Text);
        Ui.Run(() =>
        {
            using var form = Open(file);
            ChooseModel(form, "Survey");
            var types = F<ToolStripComboBox>(form, "_tscbElementType");
            types.SelectedItem = StringElementType.String3D.ToLocalizedName();
            // Selecting by type checks only the 3d strings, Kerb1 and kerb22.
            Ui.Click(form, "_tsbSelectElementsByType_Click");
            Assert.Equal(new[] { "Kerb1", "kerb22" }, Checked(form));

            F<ToolStripTextBox>(form, "_tstbElementMask").Text = "KERB##";
            // KERB## needs two digits after the letters, case aside, so deselecting by it clears
            // kerb22 and keeps Kerb1; f?nce then adds Fence.
            Ui.Click(form, "_tsbDeselectElementsByMask_Click");
            Assert.Equal(new[] { "Kerb1" }, Checked(form));
            F<ToolStripTextBox>(form, "_tstbElementMask").Text = "f?nce";
            Ui.Click(form, "_tsbSelectElementsByMask_Click");
            Assert.Equal(new[] { "Fence", "Kerb1" }, Checked(form));

            Ui.Click(form, "_lvModels_DoubleClick"); // the model has selected strings: all of them off
            Assert.Empty(Checked(form));
            // With nothing checked, the double click checks the model's strings: three of the
            // four, since the super TIN Big stays unchecked.
            Ui.Click(form, "_lvModels_DoubleClick");
            Assert.Equal(new[] { "Fence", "Kerb1", "kerb22" }, Checked(form));
            Ui.Click(form, "_miDeselectAllElements_Click");
            Assert.Empty(Checked(form));
            Ui.Click(form, "_lvModels_DoubleClick");
            Assert.Equal(3, Checked(form).Length);
            Ui.Click(form, "_miDeselectAllStringsInModel_Click");
            Assert.Empty(Checked(form));

            F<ToolStripComboBox>(form, "_tscbSelection").SelectedIndex = 1; // all models
            F<ToolStripTextBox>(form, "_tstbElementMask").Text = "*";
            Ui.Click(form, "_tsbSelectElementsByMask_Click");
            var container = Ui.Field<StringModelContainer>(form, "_modelContainer");
            // Across all models, * selects the two 3d strings, the 2d string and the Design
            // circle, 4 in all, while the super TINs stay out.
            Assert.Equal(4, container.NumberOfSelectedElements);
            Ui.Click(form, "_miDeselectAllModels_Click");
            Assert.Equal(0, container.NumberOfSelectedElements);
            Ui.Click(form, "_miSelectAllModels_Click");
            Assert.Equal(4, container.NumberOfSelectedElements);
            Assert.Equal(6, F<ListView>(form, "_lvModels").Items.Cast<ListViewItem>().Single(i => i.Text == "Design").ImageIndex); // Ok, selected
        });
    }

    [Fact]
    public void HidesAndShowsBadStringsAndModelsAndSortsBothLists()
    {
        var file = Write(Text);
        Ui.Run(() =>
        {
            using var form = Open(file);
            var models = F<ListView>(form, "_lvModels");
            var strings = F<ListView>(form, "_lvElements");
            ChooseModel(form, "Survey");
            // Hiding bad strings drops the super TIN Big, and hiding bad models drops Tins, whose
            // only entry is a super TIN; a second click on each button shows them again.
            Ui.Click(form, "_tsbHideBadElements_Click");
            Assert.DoesNotContain("Big", strings.Items.Cast<ListViewItem>().Select(i => i.Text));
            Ui.Click(form, "_tsbHideBadModels_Click");
            Assert.Equal(new[] { "Design", "Survey" }, models.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t));
            Ui.Click(form, "_tsbHideBadModels_Click");
            Ui.Click(form, "_tsbHideBadElements_Click");
            Assert.Contains("Big", strings.Items.Cast<ListViewItem>().Select(i => i.Text));

            // Column 1 sorts models by their count: ascending on the first click (Tins 0, Design
            // 1, Survey 3) and descending on the second.
            Ui.Call(form, "_lvModels_ColumnClick", models, new ColumnClickEventArgs(1));
            Assert.Equal(new[] { "Tins", "Design", "Survey" }, models.Items.Cast<ListViewItem>().Select(i => i.Text));
            Ui.Call(form, "_lvModels_ColumnClick", models, new ColumnClickEventArgs(1));
            Assert.Equal(new[] { "Survey", "Design", "Tins" }, models.Items.Cast<ListViewItem>().Select(i => i.Text));
            Ui.Call(form, "_lvElements_ColumnClick", strings, new ColumnClickEventArgs(1));
            Assert.Equal("Fence", strings.Items[0].Text); // 2d string first by type
        });
    }

    [Fact]
    public void OptionsSwitchModesLoadAMaskTableCheckTheNamesRescanOnReturnAndReset()
    {
        // The added 3d string has no name and falls in the last model, Tins, which makes 5
        // selectable strings until nameless strings are ignored.
        var file = Write(Text + "STRING 3d { DATA { 1 1 1  2 2 2 } }\n");
        // One comment line and one mask row, which the mask list must show as K*|Kerbs
        // *modelname*|1.
        var table = Write("; mask;layer;colour\nK*;Kerbs *modelname*;1\n", ".tbl");
        Ui.Run(() =>
        {
            using var form = Open(file);
            var container = Ui.Field<StringModelContainer>(form, "_modelContainer");
            var tabs = F<TabControl>(form, "_tabControl");
            Ui.Click(form, "_miSelectAllModels_Click");
            tabs.SelectedIndex = 1;
            F<RadioButton>(form, "_rbLayersFromLabels").Checked = true;
            F<RadioButton>(form, "_rbSitesSiteless").Checked = true;
            // Taking layers from labels enables the table's Load button, and neither
            // from-variables box stays enabled once its mode is off.
            Assert.True(F<Button>(form, "_btnLayersLoad").Enabled);
            Assert.False(F<ComboBox>(form, "_cbLayerWithVariables").Enabled || F<ComboBox>(form, "_cbSiteWithVariables").Enabled);
            Ui.Files.Enqueue(table);
            Ui.Click(form, "_btnLayersLoad_Click");
            Assert.Equal(new[] { "K*|Kerbs *modelname*|1" }, Rows(F<ListView>(form, "_lvLayerMasks")));
            tabs.SelectedIndex = 0;
            Assert.Equal(5, container.NumberOfSelectedElements); // no new scan for these options

            tabs.SelectedIndex = 1;
            var name = F<TextBox>(form, "_tbDefaultStringName");
            Ui.Messages.Clear();
            // Leaving the name box checks it at once: a:b gives the illegal-character message and
            // the empty text gives the empty-name message, in that order.
            foreach (var text in new[] { "a:b", "" }) { name.Text = text; Ui.Click(form, "_tbDefaultStringName_Leave"); }
            Assert.Equal(new[] { Localizer.GetString("AskDefaultStringNameIllegalChars"), Localizer.GetString("AskDefaultStringNameEmpty") }, Ui.Messages);
            name.Text = "Unnamed";
            F<CheckBox>(form, "_cbIgnoreNamelessElements").Checked = true;
            // The default string name and ignoring nameless strings are scan options, so going
            // back to the first tab rescans: Tins falls back to 0 and the earlier selection of 5
            // is gone.
            tabs.SelectedIndex = 0;
            Assert.Equal(new[] { "Design|1|0", "Survey|3|0", "Tins|0|0" }, Rows(F<ListView>(form, "_lvModels")).OrderBy(r => r));
            Assert.Equal(0, container.NumberOfSelectedElements);

            // Reset asks first; the queued Yes lets it bring back the defaults, which are the
            // from-variables modes, the unchecked box and the localized None as the name.
            Ui.Answers.Enqueue(DialogResult.Yes);
            Ui.Click(form, "_btnReset_Click");
            Assert.True(F<RadioButton>(form, "_rbLayersFromVariables").Checked && F<RadioButton>(form, "_rbSitesFromVariables").Checked);
            Assert.False(F<CheckBox>(form, "_cbIgnoreNamelessElements").Checked);
            Assert.Equal(Localizer.GetString("None"), name.Text);
        });
    }

    [Fact]
    public void SelectionMasksMatchADigitOneCharacterAnyRunOrTheWholeName()
    {
        // The mask converter is private and static, so it is found by reflection and invoked with
        // a null target.
        var mask = typeof(ImportForm).GetMethod("CaselessRegexFromMask", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        // The cases pin the mask rules: # is one digit, ? is one character, * is any run, the
        // whole name must match, case is ignored, and a dot is only a dot, so K1.5 misses K105.
        foreach (var (text, name, match) in new[] { ("KERB##", "kerb22", true), ("KERB##", "Kerb1", false), ("f?nce", "Fence", true),
                     ("f?nce", "Fennce", false), ("*22", "kerb22", true), ("Kerb", "Kerb1", false), ("kerb", "KERB", true), ("K1.5", "K105", false) })
            Assert.True(match == ((System.Text.RegularExpressions.Regex)mask.Invoke(null, new object[] { text })).IsMatch(name), text + " " + name);
    }

    [Fact]
    public void TheEncodingCheckTellsTheByteOrderMarks()
    {
        Ui.Run(() =>
        {
            using var form = NewForm();
            // Each file holds just the four given bytes. The UTF-16 little-endian and UTF-32 cases
            // share FF FE and differ only in the next two bytes, and plain text with no mark must
            // come back as ASCII.
            foreach (var (bytes, encoding) in new[] { (new byte[] { 0x2b, 0x2f, 0x76, 0x38 }, Encoding.UTF7), (new byte[] { 0xef, 0xbb, 0xbf, 0x4e }, Encoding.UTF8),
                         (new byte[] { 0xff, 0xfe, 0x4e, 0 }, Encoding.Unicode), (new byte[] { 0xfe, 0xff, 0, 0x4e }, Encoding.BigEndianUnicode),
                         (new byte[] { 0xff, 0xfe, 0, 0 }, Encoding.UTF32), (new byte[] { 0, 0, 0xfe, 0xff }, Encoding.UTF32), (Encoding.ASCII.GetBytes("NULL"), Encoding.ASCII) })
            {
                var file = Write("");
                File.WriteAllBytes(file, bytes);
                Assert.Equal(encoding, Ui.Call(form, "AnalyseBom", file));
            }
        });
    }

    [Fact]
    public void DefaultNamesWithAnIllegalCharacterOrEmptyAreRefusedAtImport()
    {
        Ui.Run(() =>
        {
            using var form = NewForm();
            var model = F<TextBox>(form, "_tbDefaultModelName");
            var text = F<TextBox>(form, "_tbDefaultStringName");
            Ui.Messages.Clear();
            // Each of these thirteen characters follows an a and must fail validation with one
            // message, giving thirteen copies of the same text.
            foreach (var c in "<>/\\\";:?*|,='")
            {
                model.Text = "a" + c;
                Assert.False((bool)Ui.Call(form, "ValidateOptions"));
            }
            Assert.Equal(Enumerable.Repeat(Localizer.GetString("AskDefaultModelNameIllegalChars"), 13), Ui.Messages);
            model.Text = "Base 1";
            // With a legal model name, the empty string name is what fails next, and its message
            // is the last one shown.
            text.Text = "";
            Assert.False((bool)Ui.Call(form, "ValidateOptions"));
            Assert.Equal(Localizer.GetString("AskDefaultStringNameEmpty"), Ui.Messages.Last());
            // Spaces, underscores, digits and parentheses are all accepted in the names.
            text.Text = "S_1 (2)";
            Assert.True((bool)Ui.Call(form, "ValidateOptions"));
        });
    }
}
