// Stand-in of the CAD host (not the real program): the host's COM view of the drawing. A COM object here is a view
// of a database object; the application hands out the add-on applications by ProgID.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.Interop.Common
{
    /// <summary>Base of 002's IAcad3DPolyline.</summary>
    public interface IAcadEntity { }

    /// <summary>The COM view of one database object.</summary>
    public class AcadObject
    {
        internal AcadObject(DBObject obj) { Object = obj; }
        internal DBObject Object { get; }
        public string Handle => Object.Handle.ToString();
        public long ObjectID => Object.Id.Handle.Value;
    }
}

namespace Autodesk.AutoCAD.Interop
{
    using Autodesk.AutoCAD.ApplicationServices;
    using Autodesk.AutoCAD.Interop.Common;

    public class AcadApplication
    {
        private readonly Dictionary<string, Func<object>> _addOns = new Dictionary<string, Func<object>>(StringComparer.OrdinalIgnoreCase)
        {
            ["BelretecXUiLand.BelretecApplication.13.9"] = () => new BELRETEC.Interop.UiLand.BelretecApplication(),
            ["BelretecXUiRoadway.BelretecRoadwayApplication.13.9"] = () => new BELRETEC.Interop.UiRoadway.BelretecRoadwayApplication(),
            ["BelretecXUiSurvey.BelretecSurveyApplication.13.9"] = () => new BELRETEC.Interop.UiSurvey.BelretecSurveyApplication(),
            ["BelretecXUiPipe.BelretecPipeApplication.13.9"] = () => new BELRETEC.Interop.UiPipe.BelretecPipeApplication(),
        };

        /// <summary>Hands out the add-on application for a ProgID; an unknown one fails as COM does.</summary>
        public object GetInterfaceObject(string progId) =>
            _addOns.TryGetValue(progId, out var create) ? create() : throw new COMException("Problem in loading application", unchecked((int)0x800401F3));

        /// <summary>Changes only the view, which the stand-in does not have.</summary>
        public void ZoomExtents() { }
    }

    public class AcadDocument
    {
        internal AcadDocument(Document document) { Document = document; }
        internal Document Document { get; }
        internal Database Db => Document.Database;

        public string Name => Document.Name;
        public string Path => Environment.CurrentDirectory;
        public AcadLayers Layers => new AcadLayers(Db);

        /// <summary>Sends text to the command line: cancel characters are dropped, the rest is queued.</summary>
        public void SendCommand(string command) => CadHost.CommandLine.Queue(command.Replace("\x03", ""));

        /// <summary>ExtMax: the upper corner of all entities' points.</summary>
        public object GetVariable(string name)
        {
            if (!string.Equals(name, "ExtMax", StringComparison.OrdinalIgnoreCase)) throw new COMException("Error getting system variable " + name);
            var boxes = Db.Objects<Entity>().Select(e => e.Bounds).Where(b => b.HasValue).Select(b => b.Value.MaxPoint).ToList();
            if (boxes.Count == 0) return new[] { -1e20, -1e20, -1e20 };
            return new[] { boxes.Max(p => p.X), boxes.Max(p => p.Y), boxes.Max(p => p.Z) };
        }
    }

    public class AcadLayers
    {
        private readonly List<LayerTableRecord> _layers;
        internal AcadLayers(Database db) { _layers = db.Objects<LayerTableRecord>().ToList(); }
        public int Count => _layers.Count;
        public AcadLayer Item(object index) => (AcadLayer)(index is string name
            ? _layers.First(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase))
            : _layers[Convert.ToInt32(index)]).AcadObject;
    }

    public class AcadLayer : AcadObject
    {
        internal AcadLayer(LayerTableRecord layer) : base(layer) { }
        public string Name => ((LayerTableRecord)Object).Name;
    }
}
