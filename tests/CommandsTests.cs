/*
 * Runs the plug-in's commands through the host's Main with the console redirected, then checks the
 * layer mask table and which import options force a new scan. RunHost is the shared path: it swaps
 * Console.Out and Console.In, passes the plug-in assembly and the command names to Main, and
 * returns all the text written. The command tests share one host application, one document and
 * Ui.Shown, and one of them edits the application's add-on table, so they sit in the "host"
 * collection. LayerMatcherTests uses no host.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.TwelveD;
using Autodesk.CVE.Data.TwelveD;
using Xunit;
using HostApp = Autodesk.AutoCAD.ApplicationServices.Application;
using Localizer = Autodesk.Civil.TwelveD.Localizer;

/// <summary>
/// xUnit runs the classes of one collection one after another, so tests marked "host" never swap
/// the console or change shared host state at the same time.
/// </summary>
[CollectionDefinition("host")]
public class HostCollection { }

// The plug-in's commands, run by the stand-in host's Main as the README starts it.
[Collection("host")]
public class CommandsTests
{
    private static string RunHost(string input, params string[] commands)
    {
        var output = new StringWriter();
        TextWriter oldOut = Console.Out;
        TextReader oldIn = Console.In;
        Console.SetOut(output);
        // The input string is everything the commands can read from the console; an answer to a
        // prompt has to end with a newline, as the handle does in the XRecord test.
        Console.SetIn(new StringReader(input));
        // The plug-in assembly's path goes first and the command names follow in the order given.
        try { Ui.Run(() => CadHost.Program.Main(new[] { typeof(Commands).Assembly.Location }.Concat(commands).ToArray())); }
        finally
        {
            Console.SetOut(oldOut);
            Console.SetIn(oldIn);
        }
        return output.ToString();
    }

    [Fact]
    public void ImportCommandShowsTheDialogAndMacroRunsItThroughTheCommandLine()
    {
        // Counted relative to the forms already shown, because earlier tests in the collection add
        // to the same list.
        int shown = Ui.Shown.OfType<ImportForm>().Count();
        string output = RunHost("", "12dImport", "Macro12dImport");
        Assert.Equal(shown + 2, Ui.Shown.OfType<ImportForm>().Count());
        // Going by the test's name, the macro runs 12dImport through the command line, so that
        // echo must directly follow the macro's own line; two more forms mean both the typed
        // command and the macro-run one opened the dialog.
        Assert.Contains("Command: Macro12dImport" + Environment.NewLine + "Command: 12dImport", output);
        Assert.DoesNotContain(Localizer.GetString("ErrFailedToInitializeGlobals"), output);
    }

    [Fact]
    public void ImportCommandReportsAnUnansweredProgId()
    {
        var app = HostApp.AcadApplication;
        // The private add-on table is reached by reflection; Dictionary<string, Func<object>> also
        // implements the non-generic IDictionary, so an entry can be taken out and put back
        // without naming the delegate type.
        var addOns = (System.Collections.IDictionary)app.GetType().GetField("_addOns", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(app);
        const string progId = "BelretecXUiPipe.BelretecPipeApplication.13.9";
        object pipe = addOns[progId];
        // Without the pipe ProgID, GetInterfaceObject throws a COMException for it; the import
        // command must report this and show no form.
        addOns.Remove(progId);
        // The entry is put back in finally because every later host test uses the same application
        // object, and so the same table.
        try
        {
            int shown = Ui.Shown.Count;
            Assert.Contains(Localizer.GetString("ErrFailedToInitializeGlobals"), RunHost("", "12dImport"));
            Assert.Equal(shown, Ui.Shown.Count);
        }
        finally { addOns[progId] = pipe; }
    }

    [Fact]
    public void ShowXRecordPrintsTheItemsOfTheEntitysRecord()
    {
        var db = HostApp.DocumentManager.MdiActiveDocument.Database;
        Handle withRecord, without;
        using (Transaction tr = db.TransactionManager.StartTransaction())
        {
            var blocks = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
            var space = (BlockTableRecord)tr.GetObject(blocks[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
            var circle = new Circle(new Point3d(1, 2, 0), new Vector3d(0, 0, 1), 3);
            var other = new Circle(new Point3d(5, 5, 0), new Vector3d(0, 0, 1), 1);
            space.AppendEntity(circle);
            space.AppendEntity(other);
            // The record sits under key 12D1 in the first circle's extension dictionary; the
            // second circle gets none, which makes the no-record case.
            circle.CreateExtensionDictionary();
            var dict = (DBDictionary)tr.GetObject(circle.ExtensionDictionary, OpenMode.ForWrite);
            dict.SetAt("12D1", new Xrecord { Data = new ResultBuffer(new TypedValue(1, "MODEL A"), new TypedValue(40, 2.5)) });
            tr.Commit();
            // Only handles are kept, because the command finds the entity again from the handle
            // typed at its prompt.
            withRecord = circle.Handle;
            without = other.Handle;
        }

        // The handle plus a newline answers the command's prompt; each value must show up in its
        // own XRecordItem line with its type code, 1 for the text and 40 for 2.5.
        string output = RunHost(withRecord + "\n", "12dShowXRecord");
        Assert.Contains(string.Format(Localizer.GetString("XRecordItem"), 1, "MODEL A"), output);
        Assert.Contains(string.Format(Localizer.GetString("XRecordItem"), 40, 2.5), output);

        // With no record, neither the list heading nor any text containing "failed" may appear.
        output = RunHost(without + "\n", "12dShowXRecord");
        Assert.DoesNotContain(Localizer.GetString("XRecordItems"), output);
        Assert.DoesNotContain("failed", output);
    }
}

public class LayerMatcherTests
{
    [Fact]
    public void ReadsTheMaskTableAndMatchesLabelsToLayers()
    {
        string file = Path.GetTempFileName();
        // Each line is mask;layer;colour. The comment line and the blank line add nothing, and
        // neither do the line with colour red or the five-field line; the four-field PIT? line
        // still loads, with colour 5.
        File.WriteAllLines(file, new[]
        {
            "; comment line",
            "",
            "KERB##;*modelname*-KERB;3",
            "PIT?;PITS-*stringtype*;x;5",
            "BAD;NOCOLOUR;red",
            "TOO;MANY;FIELDS;IN;7",
            "FEN*;*stringlabel*;1",
            "ROAD;ROADS;4",
        });
        var matcher = new LayerStringLabelMatcher();
        Assert.True(matcher.ReadConfiguration(file));

        // Match returns the layer and leaves the chosen colour in CurrentLayerColor. KERB## takes
        // KERB12 (two digits) with *modelname* becoming DESIGN; PIT? takes PIT7 with *stringtype*
        // becoming Drainage; FEN* gives the label itself; ROAD gives ROADS.
        Assert.Equal("DESIGN-KERB", matcher.Match("DESIGN", "KERB12", StringElementType.String3D, "DEF"));
        Assert.Equal(3, matcher.CurrentLayerColor);
        Assert.Equal("PITS-Drainage", matcher.Match("M", "PIT7", StringElementType.Drainage, "DEF"));
        Assert.Equal(5, matcher.CurrentLayerColor);
        Assert.Equal("FENCE_A", matcher.Match("M", "FENCE_A", StringElementType.String2D, "DEF"));
        Assert.Equal("ROADS", matcher.Match("M", "ROAD", StringElementType.String3D, "DEF"));

        // All of these miss. KERB1X has a letter where # wants a digit, PIT77 has two characters
        // for one ?, BAD and TOO come only from refused lines, and ROADS and MAIN ROAD are not the
        // whole name ROAD. Each gets the default layer and colour -999999.
        foreach (string label in new[] { "KERB1X", "PIT77", "BAD", "TOO", "ROADS", "MAIN ROAD" })
        {
            Assert.Equal("DEF", matcher.Match("M", label, StringElementType.String3D, "DEF"));
            Assert.Equal(-999999, matcher.CurrentLayerColor);
        }
        // A missing table is reported by false, not by an exception.
        Assert.False(new LayerStringLabelMatcher().ReadConfiguration(file + ".missing"));
    }

    [Fact]
    public void OnlyTheScanOptionsRequireANewScan()
    {
        // Each change goes to its own fresh copy, so exactly one option differs from the base in
        // every comparison.
        Func<ImportOptions> make = () => new ImportOptions { SourceDataFileName = "a.12da", DefaultModelName = "M", DefaultStringName = "S", DefaultZ = 0 };
        var changes = new List<Action<ImportOptions>>
        {
            o => o.SourceDataFileName = "b.12da",
            o => o.IgnoreDuplicateElements = true,
            o => o.IgnoreOrphanElements = true,
            o => o.IgnoreNamelessElements = true,
            o => o.DefaultModelName = "m",
            o => o.DefaultStringName = "T",
            o => o.DefaultZ = 1,
        };
        foreach (var change in changes)
        {
            var changed = make();
            change(changed);
            Assert.True(make().RequiresScan(changed));
        }

        // A file name that differs only in case, the XRecord flag and the surface style leave the
        // scan as it is; the change of model name from M to m above still counts.
        var same = make();
        same.SourceDataFileName = "A.12DA";
        same.AddXRecordData = true;
        same.SurfaceStyleName = "other";
        Assert.False(make().RequiresScan(same));
    }
}
