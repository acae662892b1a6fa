using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Civil.TwelveD;
using Xunit;
using Core = Autodesk.AutoCAD.ApplicationServices.Core;

[Collection("host")]
public class ImportStringsTests
{
    private static string[] Lines() => CadHost.Listing.Lines(Core.Application.DocumentManager.MdiActiveDocument.Database).ToArray();

    [Fact]
    public void Dump()
    {
        var before = Lines().Select(l => l.Split('\t')[0]).ToList();
        ImportHelper.Import("Lines", File.ReadAllText("/tmp/h78/strings.12da").Substring(File.ReadAllText("/tmp/h78/strings.12da").IndexOf("STRING")), form => { });
        File.WriteAllLines("/tmp/h78/dump.txt", Ui.Messages.Concat(Lines().Where(l => !before.Contains(l.Split('\t')[0]))));
        var file = "/tmp/h78/strings.12da";
        Ui.Run(() =>
        {
            Gio.Initialize();
            using var form = new ImportForm();
            Ui.Files.Enqueue(file);
            Ui.Click(form, "_tsbOpen_Click");
            Ui.Click(form, "_miSelectAllModels_Click");
            Ui.Answers.Clear();
            Ui.Messages.Clear();
            Ui.Answers.Enqueue(DialogResult.Yes);
            Ui.Answers.Enqueue(DialogResult.Yes);
            int n = Ui.Shown.Count;
            Ui.Click(form, "_btnImport_Click");
            var f = Ui.Shown.Skip(n).First();
            var lv = (ListView)f.GetType().GetField("_lvElements", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(f);
            File.AppendAllLines("/tmp/h78/dump.txt", lv.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(x => x.Text))));
        });
    }
}
