/*
 * Checks the rules that scanning and reading apply. It covers how a model's status and list follow
 * its elements' flags, how a scan recovers from bad tokens, that numbers parse the same in any
 * culture, how the ignore options reshape models, and which error each too-short string carries.
 * Most cases scan text through ReaderFile and compare the whole model layout as one string.
 */
using System.Globalization;
using System.Linq;
using System.Threading;
using Autodesk.CVE.Data.TwelveD;
using Xunit;

public class ReaderRuleTests
{
    /// <summary>
    /// Produces for example "M:Data,A | Unassigned Data:O", so a whole layout can be compared in
    /// one assertion.
    /// </summary>
    static string Layout(StringModelContainer c) =>
        string.Join(" | ", c.Models.Select(m => m.Name + ":" + string.Join(",", m.Elements.Select(e => e.Name))));

    // g good, i invalid, u unsupported, x invalid and unsupported, n unavailable.
    [Theory]
    [InlineData("g", StringModelStatus.Ok, true, 1)]
    [InlineData("gx", StringModelStatus.Mixed, true, 1)]
    [InlineData("gn", StringModelStatus.Mixed, true, 1)]
    [InlineData("ii", StringModelStatus.AllInvalid, false, 0)]
    [InlineData("ux", StringModelStatus.AllUnsupported, false, 0)]
    [InlineData("nn", StringModelStatus.AllUnavailable, false, 0)]
    [InlineData("", StringModelStatus.Empty, false, 0)]
    public void ModelStatusAndListItemsFollowItsElements(string kinds, StringModelStatus status, bool valid, int items)
    {
        var m = new StringModel();
        foreach (var k in kinds)
        {
            // Unsupported kinds are built as StringSuperTin and the others as String3D, and their
            // flags are set directly without any scan. For "gx" the model holds one good element
            // and one invalid unsupported element, which gives Mixed, a valid model and one list
            // item.
            StringElement e = k == 'u' || k == 'x' ? new StringSuperTin() : new String3D();
            e.IsValid = k != 'i' && k != 'x';
            e.IsUnavailable = k == 'n';
            m.Elements.Add(e);
        }
        // ValidateScannedData sets Status, so Status is read after it. A null list counts as zero
        // items.
        Assert.Equal(valid, m.ValidateScannedData());
        Assert.Equal(status, m.Status);
        Assert.Equal(items, m.GetElementListItems(true)?.Length ?? 0);
    }

    [Fact]
    public void ScanGoesOnOnceAfterAnUnknownStringTypeAndBadValues()
    {
        // The text holds an unknown string type, a NULL line with a non-numeric value, a string
        // with an empty NAME block, and a valid string B.
        var c = ReaderFile.Scan("STRING foo { NAME Odd }\nNULL x\nSTRING 3d { NAME { } }\nSTRING 3d { NAME B DATA { 1 2 3 4 5 6 } }\n");
        // A bad root value is read again as a root word ("x" twice); nothing before it is scanned again.
        Assert.Equal(new[] { "foo", "x", "x", null }, c.Reader.Parser.BadTokens.Select(t => t.RawValue));
        Assert.All(c.Reader.Parser.BadTokens, t => Assert.False(string.IsNullOrEmpty(t.ErrorCondition)));
        // Strings that come before any MODEL land in Unassigned Data. The nameless string is
        // listed as Data, and foo is not listed at all.
        Assert.Equal("Unassigned Data:Data,B", Layout(c));
    }

    [Fact]
    public void NumbersReadTheSameInAnyCulture()
    {
        var culture = Thread.CurrentThread.CurrentCulture;
        // German culture uses a comma as its decimal separator, so 100.5 would misread if parsing
        // followed the thread culture. The finally block restores the culture for later tests.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            var c = ReaderFile.Scan("STRING 3d { NAME A DATA { 100.5 200.25 10.5  1 2 3 } }\n");
            Assert.Equal(1, ReaderFile.ReadAll(c));
            Assert.Equal("100.5,200.25,10.5", c.Models[0].Elements[0].GetCoordinate(0).ToString());
        }
        finally { Thread.CurrentThread.CurrentCulture = culture; }
    }

    [Theory]
    [InlineData(false, false, false, "M:Data,A,A | Unassigned Data:O")]
    [InlineData(false, false, true, "M:Data,A | Unassigned Data:O")]
    [InlineData(true, true, true, "M:A")]
    public void OrphanNamelessAndDuplicateOptionsShapeTheModels(bool orphans, bool nameless, bool duplicates, string layout)
    {
        // The text has an orphan O before any MODEL, a nameless string and two strings named A.
        // With no option set all four are kept, ignoring duplicates drops the second A, and
        // setting all three options leaves only M:A.
        var c = ReaderFile.Scan("STRING 3d { NAME O }\nMODEL M\nSTRING 3d { DATA { 1 2 3 } }\nSTRING 3d { NAME A }\nSTRING 3d { NAME A }\n",
            orphans, nameless, duplicates);
        Assert.Equal(layout, Layout(c));
        // A second scan must give the same layout, so rescanning does not add elements again.
        c.Scan();
        Assert.Equal(layout, Layout(c));
    }

    [Theory]
    [InlineData("STRING 3d { NAME s }", "ElmErrStringHasNoRecords")]
    [InlineData("STRING 3d { NAME s DATA { 1 2 3 } }", "ElmErrStringFewerThanTwoRecords")]
    [InlineData("STRING 3d { NAME s BREAKLINE point DATA { 1 2 3 } }", "")]
    [InlineData("STRING super { NAME s CLOSED \"\" DATA_3D { 0 0 1  5 0 2 } }", "")]
    [InlineData("STRING super { NAME s MAJOR_DATA { \"\" 1 } DATA_3D { 0 0 1  5 0 2 } }", "")]
    [InlineData("TIN { NAME s POINTS { 0 0 0  1 0 0 } TRIANGLES { 1 2 3 } }", "ElmErrStringFewerThanThreeRecords")]
    [InlineData("STRING drainage { NAME s DATA { 0 0 10 0 0 } PIT { X 0 Y 0 Z 10 TYPE MH DIAMETER 1 } }", "ElmErrStringHasNoPipes")]
    public void StringsWithTooFewRecordsCarryTheirErrorCondition(string text, string error)
    {
        var c = ReaderFile.Scan(text + "\n");
        var e = c.Models[0].Elements[0];
        // A string with no error reads as one element. Otherwise nothing is read, and
        // ErrorCondition holds the localized text for the key, with null compared as empty. For
        // example, DATA { 1 2 3 } is a single record and too few, while the same data with
        // BREAKLINE point reads fine.
        Assert.Equal(error == "" ? 1 : 0, ReaderFile.ReadAll(c));
        Assert.Equal(error == "" ? "" : Localizer.GetString(error), e.ErrorCondition ?? "");
    }
}
