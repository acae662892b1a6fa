/*
 * Scans a small text model whose strings include one with a single point and one of an unknown
 * type "foo". It then opens the import errors form on the scan and checks that the form's two
 * lists show the failed string with its error and the bad token with its reason.
 */
using System.Linq;
using System.Windows.Forms;
using Autodesk.Civil.TwelveD;
using Autodesk.CVE.Data.TwelveD;
using Xunit;

[Collection("host")]
public class ImportErrorsFormTests
{
    [Fact]
    public void ListsTheFailedStringsAndTheBadTokens()
    {
        var c = ReaderFile.Scan(@"MODEL ""Survey""
STRING 3d { NAME Kerb DATA { 0 0 1  10 0 1 } }
STRING 3d { NAME Short DATA { 0 0 1 } }
STRING foo { NAME Odd DATA { 1 2 3 } }
STRING 2d { NAME Fence Z 2 DATA { 0 0  10 0 } }
");
        // Of the four strings, Kerb and Fence are well formed, so the count of 2 is checked before
        // the form opens.
        Assert.Equal(2, ReaderFile.ReadAll(c));
        Ui.Run(() =>
        {
            using (var form = new ImportErrorsForm(c))
            {
                var elements = Ui.Field<ListView>(form, "_lvElements").Items.Cast<ListViewItem>()
                    .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToList();
                var shortString = c.Models[0].Elements.Single(e => e.Name == "Short");
                // Each row reads model|name|localized type|point count|error condition, and only
                // Short appears.
                Assert.Equal(new[] { "Survey|Short|" + shortString.ElementType.ToLocalizedName() + "|3|" + shortString.ErrorCondition }, elements);
                Assert.False(string.IsNullOrEmpty(shortString.ErrorCondition));

                var token = Ui.Field<ListView>(form, "_lvBadTokens").Items.Cast<ListViewItem>().Single();
                Assert.Equal("foo", token.SubItems[1].Text);
                Assert.Contains("Unsupported string type", token.SubItems[2].Text);
            }
        });
    }
}
