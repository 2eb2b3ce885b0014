using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl.DBModel;
using Quest.QP5;
using System;
using System.Linq;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL {
	/// <summary>
	/// An abstract statement adapter. Inheritors should impelement construction of specific node (see Node property).
	/// </summary>
	public abstract class BaseStatementAdapter<TICNSNode> : IStatementAdapter, IDisposable
		where TICNSNode : class, ICNSNode {
		private string _script;
		private Shell _parser;
		private ChunkList _chunks;
		private Chunk _chunk;
		private TICNSNode _node;
		private NodeId _nodeId;

		/// <summary>
		/// Context for adpater to use.
		/// </summary>
		public ReaderContext Context { get; set; }

		/// <summary>
		/// Node that builds from this statement.
		/// </summary>
		public TICNSNode Node {
			get {
				if (NodeId == null) { return null; }
				// The node is looked up in the database first so that repeated statements for one
				// object update the same node.
				if (_node == null && Context.Database != null) {
					_node = Context.Database.FindNode(NodeId) as TICNSNode;
				}
				if (_node == null) {
					// Only when no node exists is a new one created, added to the database and
					// passed to OnAfterNodeCreated.
					_node = Common.Pl.DBModel.NodeActivator.CreateNode(typeof(TICNSNode), NodeId) as TICNSNode;
					Context.Database.Add(_node);
					OnAfterNodeCreated(_node);
				}
				return _node;
			}
			set {
				_node = value; 
			}
		}

		/// <summary>
		/// Node was created and added to the database.
		/// </summary>
		/// <param name="node"></param>
		protected virtual void OnAfterNodeCreated(TICNSNode node) { }

		/// <summary>
		/// Id of the node that builds from this statement.
		/// </summary>
		public NodeId NodeId {
			get {
				if (_nodeId == null) {
					_nodeId = ReadNodeId();
					// A missing schema is only warned about once, because the id is cached after
					// the first read.
					if (_nodeId != null && _nodeId.Type.IsSecondLevel() && string.IsNullOrEmpty(_nodeId.SchemaName)) {
						LoadLogExtensions.LogWarning(Context.LoadLog,
							string.Format("Unable to determine database object schema. Object name:{0} Object type:{1}",
							_nodeId.Name,
							_nodeId.Type));
					}
				}
				return _nodeId;
			}
		}

		/// <summary>
		/// NodeId for tables and routines.
		/// </summary>
		public NodeId ParentNodeId {
			get; set;
		}

		/// <summary>
		/// Special info that is got from parsing of statement.
		/// ParseInfo can be set directly or with <see cref="Script"/>.
		/// </summary>
		public PiItem ParseInfo { get; set; }

		/// <summary>
		/// Sets/Gets clear mode script that is used to initialize
		/// <see cref="ParseInfo"/> or <see cref="ParseInfo"/> that is used directly.
		/// </summary>
		public string Script {
			get {
				return _script;
			} set {
				_script = value;
				if (!string.IsNullOrEmpty(_script)) {
					_parser = new Shell(Language.DB2);
					// Only the first chunk is used; any further statements in the script are
					// ignored here. A script with no chunks makes _chunk null and throws.
					_chunks = _parser.Chunks(_script, ParseInfoVersion.V11_4);
					_chunk = _chunks.FirstOrDefault();
					ParseInfo = _chunk.SelectSingleItem("/PARSEINFO/CHUNK");
				}
			}
		}

		/// <summary>
		/// Default method to read node id of node. It tries to find QNAME
		/// and determine SQLObject with help of it's type.
		/// </summary>
		/// <returns>NodeId of the first QNAME system object. Null if not exists.</returns>
        /// <exception cref="ArgumentNullException">Parameters where not initialized.</exception>
		public virtual NodeId ReadNodeId()
        {
            if (ParseInfo == null)
            {
                throw new ArgumentNullException("ParseInfo", "No ParseInfo to read. Please specify ParseInfo or valid script.");
            }
            var type = ReadSQLObjectType();
		    // The first QNAME in the statement is taken as the object name.
		    var qnameSpecPi = ParseInfo.SelectSingleItem(".//QNAME[1]");
			var nodeId = qnameSpecPi.ReadNodeId(type, ParentNodeId, SQLObject.Table);
		    // EnsureSchema lets the context supply a schema for names written without one.
		    return Context.EnsureSchema(nodeId);
        }

		/// <summary>
		/// Returns the type of the database object for the specified statement or SQLObject.Unknown
		/// if no particular type can be determined.
		/// </summary>
        /// <exception cref="ArgumentNullException">Parameters where not initialized.</exception>
		public virtual SQLObject ReadSQLObjectType() {
			if (ParseInfo == null) {
				throw new ArgumentNullException("ParseInfo", "No ParseInfo to read. Pleade specify ParseInfo or valid script.");
			}
			var type = SQLObject.Unknown;
			var stype = ParseInfo.SelectSingleItem("@type").Value;

			if (!string.IsNullOrEmpty(stype)) {
				// Enum.Parse throws when the type text is not a ChunkTypes name.
				switch ((ChunkTypes)Enum.Parse(typeof(ChunkTypes), stype)) {
					case ChunkTypes.CHUNK_TABLE:
					case ChunkTypes.CHUNK_TABLE_HIERARCHY:
						type = SQLObject.Table;
						break;

					case ChunkTypes.CHUNK_FUNCTION:
					case ChunkTypes.CHUNK_FUNCTION_CREATE:
						type = SQLObject.Routine;
						break;

					case ChunkTypes.CHUNK_VIEW:
						type = SQLObject.View;
						break;

					default:
						type = SQLObject.Unknown;
						break;
				}
			}

			// A COLUMN_SPEC item is a column whatever its type attribute says.
			if (ParseInfo.Name == "COLUMN_SPEC") {
				type = SQLObject.Column;
			}

			return type;
		}

		/// <summary>
		/// Default method that detects type od statement and calls ProcessStatement
		/// for the specific one.
        /// <exception cref="ArgumentNullException">Context not provided.</exception>
        /// </summary>
		public void ProcessStatement() {
			if (Context == null) {
				throw new ArgumentNullException("Context", "Context not provided. Please add there something.");
			}
			// Reading NodeId here parses the id and caches it for ProcessStatementImpl.
			if (Skip(NodeId)) { return; }
			ProcessStatementImpl();
		}

		/// <summary>
		/// Processes a database object create statement.
		/// </summary>
		protected abstract void ProcessStatementImpl();

		/// <summary>
		/// Skips this statement if node id could not be determined.
		/// </summary>
		/// <param name="nodeId">NodeId</param>
		protected virtual bool Skip(NodeId nodeId) {
			if (nodeId == null) {
				LoadLogExtensions.LogWarning(Context.LoadLog, "Statement skipped. Unable to read object id.");
				return true;
			}
			return false;
		}

		#region IDisposable

		/// <summary>
		/// Implmenetation of standard calible IDisposable
		/// </summary>
		protected bool _disposed;

		/// <summary>
		/// Standart dispoase method from IDisposible
		/// </summary>
		public void Dispose() {
			DisposeImpl(true);
			GC.SuppressFinalize(this);
		}

		private void DisposeImpl(bool disposing) {
			// The guard keeps repeated Dispose calls and the finalizer from releasing the parser
			// objects twice.
			if (!_disposed)
				Dispose(disposing);

			_disposed = true;
		}

		~BaseStatementAdapter() {
			DisposeImpl(false);
		}

		/// <summary>
		/// Standart dispoase method from IDisposible
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			// Parser objects are released only on explicit Dispose; the finalizer path leaves them
			// to their own finalizers.
			if (disposing) {
				if (_chunk != null) {
					_chunk.Dispose();
					_chunk = null;
				}
				if (_chunks != null) {
					_chunks.Dispose();
					_chunks = null;
				}
				if (_parser != null) {
					_parser.Dispose();
					_parser = null;
				}
			}
			_disposed = true;
		}
		#endregion
	}

}
