using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Autodesk.Civil.TwelveD;

// Imports a small .12da through the dialog as a user does: open the file, select all models, set options, import.
static class ImportHelper
{
    public static void Import(string model, string strings, Action<ImportForm> options = null)
    {
        var file = Path.Combine(Path.GetTempPath(), model + ".12da");
        File.WriteAllText(file, "NULL -999\nMODEL \"" + model + "\"\n" + strings, Encoding.ASCII);
        Ui.Run(() =>
        {
            Gio.Initialize();
            using var form = new ImportForm();
            Ui.Files.Enqueue(file);
            Ui.Click(form, "_tsbOpen_Click");
            Ui.Click(form, "_miSelectAllModels_Click");
            options?.Invoke(form);
            Ui.Answers.Clear();
            Ui.Messages.Clear();
            Ui.Answers.Enqueue(DialogResult.Yes); // go on without the layer table file
            Ui.Answers.Enqueue(DialogResult.No);  // do not show the log
            Ui.Click(form, "_btnImport_Click");
        });
    }
}
