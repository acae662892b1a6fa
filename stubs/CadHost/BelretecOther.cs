// Stand-in of the CAD host (not the real program): the civil add-on's COM interface for pipes, roadways and survey —
// the applications the plug-in asks for, the pipe document's networks and label styles, and the types that 002's
// own interop interfaces name (those interfaces themselves are 002's and are not repeated here).
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;
using Autodesk.BELRETEC.Interop.Land;

namespace Autodesk.BELRETEC.Interop.Pipe
{
    public class BelretecPipeNetwork : AcadObject
    {
        internal BelretecPipeNetwork(Network network) : base(network) { }
        public string Name => ((Network)Object).Name;
    }

    public class BelretecPipeNetworks : BelretecCollection<BelretecPipeNetwork>
    {
        internal BelretecPipeNetworks(Database db) : base(() => db.Objects<Network>()) { }
    }

    /// <summary>Used by 002's interfaces only.</summary>
    public interface IBelretecPipeNetworkPart { }
    /// <summary>Used by 002's interfaces only.</summary>
    public class BelretecPipes { }
    /// <summary>Used by 002's interfaces only.</summary>
    public class BelretecStructures { }
    /// <summary>Used by 002's interfaces only.</summary>
    public class BelretecPartFamily { }
}

namespace Autodesk.BELRETEC.Interop.UiPipe
{
    using Autodesk.AutoCAD.ApplicationServices;
    using Autodesk.BELRETEC.Interop.Pipe;

    public class BelretecPipeApplication
    {
        public BelretecPipeDocument ActiveDocument => new BelretecPipeDocument(Application.DocumentManager.MdiActiveDocument.Database);
    }

    public class BelretecPipeDocument
    {
        private readonly Database _db;
        internal BelretecPipeDocument(Database db) { _db = db; }
        public BelretecPipeNetworks PipeNetworks => new BelretecPipeNetworks(_db);
        public BelretecPipeNetworkLabelStyles PipeNetworkLabelStyles => new BelretecPipeNetworkLabelStyles(_db);
    }

    public class BelretecPipeNetworkLabelStyles
    {
        private readonly Database _db;
        internal BelretecPipeNetworkLabelStyles(Database db) { _db = db; }
        public BelretecStyles PipeLabelStyles => new BelretecStyles(_db, StyleKind.PipeLabelStyle);
        public BelretecStyles StructureLabelStyles => new BelretecStyles(_db, StyleKind.StructureLabelStyle);
    }
}

namespace Autodesk.BELRETEC.Interop.Roadway
{
    /// <summary>The roadway data of the drawing; the plug-in only asks for it.</summary>
    public class BelretecRoadwayDatabase { }

    /// <summary>Used by 002's interfaces only.</summary>
    public interface IBelretecBaseBaseline { }
    /// <summary>Used by 002's interfaces only.</summary>
    public class BelretecBaselines { }
    /// <summary>Used by 002's interfaces only.</summary>
    public class BelretecBaselineFeatureLinesCol { }
    /// <summary>Used by 002's interfaces only.</summary>
    public class BelretecBaselineFeatureLines { }
    /// <summary>Used by 002's interfaces only.</summary>
    public class BelretecFeatureLinesCol { }
    /// <summary>Used by 002's interfaces only.</summary>
    public class BelretecFeatureLine { }
    /// <summary>Used by 002's interfaces only.</summary>
    public class BelretecFeatureLinePoints { }
}

namespace Autodesk.BELRETEC.Interop.UiRoadway
{
    using Autodesk.BELRETEC.Interop.Roadway;

    public class BelretecRoadwayApplication
    {
        public BelretecRoadwayDocument ActiveDocument { get; } = new BelretecRoadwayDocument();
    }

    public class BelretecRoadwayDocument
    {
        public object Database { get; } = new BelretecRoadwayDatabase();
    }
}

namespace Autodesk.BELRETEC.Interop.Survey
{
    /// <summary>The survey data of the drawing; the plug-in only asks for it.</summary>
    public class BelretecSurveyDatabase { }
}

namespace Autodesk.BELRETEC.Interop.UiSurvey
{
    using Autodesk.BELRETEC.Interop.Survey;

    public class BelretecSurveyApplication
    {
        public BelretecSurveyDocument ActiveDocument { get; } = new BelretecSurveyDocument();
    }

    public class BelretecSurveyDocument
    {
        public object Database { get; } = new BelretecSurveyDatabase();
    }
}
