// Stand-in of the CAD host (not the real program): the application, its one open document and that document's
// editor. The editor's messages go to standard output; a picked entity is a handle read from standard input.
using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        public static DocumentCollection DocumentManager => Core.Application.DocumentManager;
        public static DialogResult ShowModalDialog(Form formToShow) => formToShow.ShowDialog();
        /// <summary>The COM application object (see GetInterfaceObject).</summary>
        public static object AcadApplication { get; } = new Interop.AcadApplication();
    }

    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; } = new Document();
    }

    public class Document
    {
        internal Document()
        {
            Database = new Database();
            HostApplicationServices.WorkingDatabase = Database;
            Editor = new Editor(this);
        }
        public Database Database { get; }
        public Editor Editor { get; }
        internal string Name => "Drawing1.dwg";
        /// <summary>The name of the command that runs now, or empty.</summary>
        public string CommandInProgress { get; internal set; } = "";

        /// <summary>Queues the text as typed commands; they run after the current command.</summary>
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand) =>
            CadHost.CommandLine.Queue(command);
    }

    public static class DocumentExtension
    {
        public static object GetAcadDocument(this Document document) => BELRETEC.Interop.UiLand.BelretecDocument.Of(document);
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    using Autodesk.AutoCAD.ApplicationServices;

    public class PromptEntityResult
    {
        internal PromptEntityResult(ObjectId id) { ObjectId = id; }
        public ObjectId ObjectId { get; }
    }

    public class Editor
    {
        private readonly Document _document;
        internal Editor(Document document) { _document = document; }

        public void WriteMessage(string message, params object[] parameter) =>
            Console.Write(parameter.Length == 0 ? message : string.Format(message, parameter));

        /// <summary>Asks for an entity: reads its handle (hex) from standard input.</summary>
        public PromptEntityResult GetEntity(string message)
        {
            Console.Write(message);
            var text = Console.ReadLine()?.Trim();
            Console.WriteLine(text);
            try
            {
                var id = _document.Database.GetObjectId(false, new Handle(Convert.ToInt64(text, 16)), 0);
                if (_document.Database.Find(id) is Entity) return new PromptEntityResult(id);
            }
            catch (System.Exception) { }
            Console.WriteLine("*Invalid selection*");
            return new PromptEntityResult(ObjectId.Null);
        }
    }
}
