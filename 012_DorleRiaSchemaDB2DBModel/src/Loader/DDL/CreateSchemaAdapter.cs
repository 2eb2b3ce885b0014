using DorleRia.Schema.Common.PlInterfaces;

using Quest.QP5;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
    /// <summary>Handler for DDL statement: CreateSchema</summary>
    public class CreateSchemaAdapter : BaseStatementAdapter<CNS2Schema>
    {
        /// <summary>
        /// The schema name is the first token after CREATE SCHEMA. Null is returned when there is
        /// no parse info or no such token.
        /// </summary>
        public override NodeId ReadNodeId()
        {
            if (ParseInfo != null)
            {
                var name = ParseInfo.SelectSingleItem("//TOKEN[@value='CREATE']/following-sibling::TOKEN[@value='SCHEMA']/following-sibling::TOKEN/@value").Value.WithDefault(null);
                if (name != null)
                {
                    NodeId objectID = NodeId.Create(name, SQLObject.SCHEMA, null);
                    return objectID;
                }
            }
            return null;
        }

        /// <summary>
        /// Determines whether the specified node identifier should be skipped.
        /// </summary>
        /// <param name="nodeId">The node identifier.</param>
        protected override bool Skip(NodeId nodeId)
        {
            // A CREATE SCHEMA statement is loaded whether or not it has an AUTHORIZATION clause.
            return base.Skip(nodeId);
        }


        /// <summary>
        /// Processes the statement.
        /// </summary>
        protected override void ProcessStatementImpl()
        {
            // Store owner
            Node.Owner = ParseInfo.SelectSingleItem("//TOKEN[@value='AUTHORIZATION']/following-sibling::TOKEN/@value").Value.WithDefault(null);
        }
    }
}
