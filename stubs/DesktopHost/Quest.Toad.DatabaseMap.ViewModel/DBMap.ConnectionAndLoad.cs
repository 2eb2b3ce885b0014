// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Windows.Threading;
using Quest.Toad.DatabaseMap.ExportImport;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DatabaseMap.ViewModel
{
    public abstract partial class DBMap
    {
        /// <summary>The connection the map's objects come from.</summary>
        public IConnection Connection { get; private set; }

        public virtual void Initialize() { }

        /// <summary>Whether the map can show objects of the connection.</summary>
        public virtual bool CanHandle(IConnection con) { return false; }

        protected virtual void SetConnection(IConnection connection) { Connection = connection; }

        protected virtual bool CheckConnectionBeforeLoad(IConnection conn) { return conn != null; }

        public virtual bool CloseConnection() { Connection = null; return true; }

        protected virtual void Clear() { LegendItems.Clear(); }

        /// <summary>Reads, per object, the objects it uses and those using it (none by default).</summary>
        protected virtual object[] LoadGraphObjects(TrlCollection trls, bool replace, Dispatcher dispatcher) { return new object[0]; }

        protected virtual void OnRemovingVertex(VisualVertex vertexToRemove) { }

        /// <summary>Text shown where an object has no name yet.</summary>
        public virtual string GetTrlPlacehoder() { return string.Empty; }

        public virtual string GetTrlPrintName(ITrl trl) { return trl == null ? string.Empty : trl.Name; }

        public virtual bool IsDropableNotSupported(ITrl trl) { return false; }

        /// <summary>The object type of a node, as the map names it (its TRL type).</summary>
        public virtual string GetTrlObjectType(ITrl trl) { return trl == null || trl.Parser == null ? null : trl.Parser.Type; }

        /// <summary>The id of an object's vertex (the same object gives the same id).</summary>
        public virtual int GetTrlVertexId(ITrl trl) { return trl == null ? 0 : trl.ToString().GetHashCode(); }

        protected virtual void WriteLogMessage(string message) { System.Diagnostics.Trace.WriteLine(message); }

        protected virtual void WriteLogException(string message, Exception ex) { System.Diagnostics.Trace.WriteLine(message + ": " + ex); }

        /// <summary>The connection of a map being saved (null when it cannot be saved).</summary>
        protected virtual ExportedConnectionMediator ExportConnection(Connection con) { return null; }

        /// <summary>The connection a saved map is opened on (null when none is open).</summary>
        protected virtual Connection GetConnectionForExportedMap(ExportedMap expMap) { return null; }
    
        /// <summary>Most objects a map loads; CheckLimits reports when a load reaches it.</summary>
        public int ObjectLimit { get; set; } = 1000;

        /// <summary>Set when the user stops the load; the loader checks it between steps.</summary>
        public bool IsAbortingLoad { get; set; }

        protected bool GetAbortLoad() { return IsAbortingLoad; }

        /// <summary>Whether the count of loaded objects has reached the limit.</summary>
        protected virtual bool CheckLimits(int count) { return count >= ObjectLimit; }

        /// <summary>Which object types the map loads.</summary>
        public DatabaseMapSettings DatabaseMapSettings { get; set; } = new DatabaseMapSettings();

        /// <summary>Dependencies to load, and those the current graph was loaded with.</summary>
        public ReferenceFilter ReferenceFilter { get; set; } = new ReferenceFilter();
        protected ReferenceFilter referenceFilterLoaded = new ReferenceFilter();
    }
}
