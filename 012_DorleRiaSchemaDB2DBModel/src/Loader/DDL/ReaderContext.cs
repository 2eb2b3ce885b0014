using System.Linq;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
    /// <summary>
    /// Shared state for one load: the target database, the log, and the schema and path in effect.
    /// </summary>
    public class ReaderContext
    {
        /// <summary>
        /// Gets or sets default schema if was found any in DDL script.
        /// </summary>
        public string CurrentSchema { get; set; }

        /// <summary>
        /// Gets or sets current folder of DDL script.
        /// That folder will be looking into for all inner scripts.
        /// <para>Example: INCLUDE_SQLFILE, STORAGE_USE_SERVER.</para>
        /// </summary>
        public string CurrentPath { get; set; }

        public ICNSNode RootNode
        {
            get { return this.Database; }
            // Any value that is not a CNS2Database throws InvalidCastException.
            set { this.Database = (CNS2Database)value; }
        }

        public CNS2Database Database { get; set; }

        public LoadLog LoadLog { get; internal set; }

        #region "Schema Resolving"

        public string GuessSchema(string nodeName = null, NodeId parentNodeId = null)
        {
            var parentNodeSchema = parentNodeId == null ? null : parentNodeId.SchemaName;
            return GuessSchema(nodeName, parentNodeSchema);
        }

        /// <summary>
        /// Tries to find needed schema.
        /// 1) First tries <see cref="CurrentSchema"/>, 
        /// 2) if schema is not set then looking for similar nodes and taking it schema, 
        /// 3) if similar node is not found (maybe it doesn't set) then uses parent node schema if it is provided, 
        /// 4) othervise uses the schema specified to connect.
        /// </summary>
        public string GuessSchema(string nodeName, string parentNodeSchema)
        {
            // First tries CurrentSchema
            var schema = this.CurrentSchema;

            // Only null counts as unset here, so an empty CurrentSchema is returned as it is.
            if (schema == null)
            {
                schema = GetSimilarNodeSchema(nodeName);

                if (schema == null)
                {
                    schema = parentNodeSchema;

                    if (parentNodeSchema == null)
                    {
                        if (Database.Connection == null || Database.Connection.Parameters == null)
                        {
                            return null;
                        }
                        // Uses the connection's current schema, or its default auth schema when
                        // the current one is empty.
                        schema = Database.Connection.Parameters.CurrentSchema.WithDefault(Database.Connection.Parameters.DefaultSchemaAuth);
                    }
                }
            }

            return schema;
        }

        /// <summary>
        /// Search a nodeName as parameter in all database elements. 
        /// If an element is found will return its schema name, otherwise will return null.
        /// </summary>
        public string GetSimilarNodeSchema(string nodeName)
        {
            string schema = null;
            // The first node with this name, of any type, gives the schema, so objects of other
            // kinds with the same name can decide it.
            var exisitingNode = FindNodeByName(nodeName);
            if (exisitingNode != null)
            {
                schema = exisitingNode.FullID.SchemaName;
            }

            return schema;
        }

        /// <summary>
        /// Ensures node has SchemaName.
        /// If no, then sets it from CurrentSchema or take it from parentNodeId.
        /// </summary>
        public NodeId EnsureSchema(NodeId nodeId, NodeId parentNodeId = null)
        {
            // Only unqualified second-level ids are changed; if no schema is found the id is
            // returned unchanged.
            if (nodeId != null && nodeId.Parent == null && nodeId.Type.IsSecondLevel())
            {
                string schema = GuessSchema(nodeId.Name, parentNodeId);
                if (!string.IsNullOrEmpty(schema))
                {
                    nodeId = NodeId.Create(schema, SQLObject.Schema, null) + nodeId;
                }
            }

            return nodeId;
        }
        #endregion

        #region "Utils"

        /// <summary>
        /// Search a node with the name as parameter. Returns the node or null if not found any.
        /// </summary>
        public ICNSNode FindNodeByName(string nodeName)
        {
            if (string.IsNullOrEmpty(nodeName))
            {
                return null;
            }

            // A dotted name is matched against the full id text; a plain name is matched against
            // node names.
            var isSimpleName = !nodeName.Contains(".");
            if (isSimpleName)
            {
                return this.Database.GetNodesFullList().FirstOrDefault(n => n.Name == nodeName);
            }

            return this.Database.GetNodesFullList().FirstOrDefault(n => n.RealFullID.ToString() == nodeName);
        }

        public void AddDatabaseObject(ICNSNode node)
        {
            // A node whose full id already exists is skipped, so the first definition loaded wins.
            var foundNode = this.Database.FindNode(node.FullID);
            if (foundNode == null)
            {
                this.Database.Add(node);
            }
        }
        #endregion
    }
}
