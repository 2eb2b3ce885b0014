/*
 * Applies a COMMENT ON statement to nodes already loaded into the reader context's database. It
 * reads the object type, builds candidate ids from the qualified name, and sets Comments on the
 * nodes it finds. No node is ever created, and a statement whose target cannot be found changes
 * nothing. Column comments are looked up under a table and then under a view. Table-or-view
 * comments go to every existing table, view, alias and nickname with that name. Class comments try
 * type, schema, module and package in that order.
 */
using DorleRia.General.Sys;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.QP5;
using SQLObjectType = DorleRia.Schema.Common.PlInterfaces.SQLObject;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
    /// <summary>
    /// The caller sets Context and ParseInfo and then calls ProcessStatement once per statement.
    /// </summary>
    public class CommentOnAdapter : IStatementAdapter
    {
        /// <summary>
        /// Every lookup goes through Context.Database, so the commented objects must be loaded
        /// before this statement is processed.
        /// </summary>
        public ReaderContext Context { get; set; }

        /// <summary>
        /// The queries below start with "//", so they search the whole document of this item rather
        /// than its children only.
        /// </summary>
        public PiItem ParseInfo { get; set; }

        public void ProcessStatement()
        {
            // Every branch below is chosen by this parsed object type.
            SQLObjectType objectType = this.ParseInfo.SelectSingleItem("//COMMENT_ON/@type").Value.ToObjectType();
            CNSNode node;
            NodeId qnameId;
            // For OBJECT, the statement is handled as a list of columns under the named object.
            if (objectType == SQLObjectType.OBJECT)
            {
                bool commentExists = true;

                //IBMDB2 only: The comment belongs to column in unknown schema.
                qnameId = this.ParseInfo.SelectSingleItem("//COMMENT_ON/QNAME").ReadNodeId(SQLObjectType.TABLE);
                // Each column id is built under the table id. The first column that cannot be
                // found stops the loop and triggers a retry under a view, but the columns before
                // it have already received their comments.
                foreach (var columnLitaPi in this.ParseInfo.SelectItems("//COLUMN_LIST/COLUMN"))
                {
                    NodeId commentOnColumnId = columnLitaPi.SelectSingleItem("QNAME")
                                                           .ReadNodeId(SQLObjectType.COLUMN, qnameId);
                    node = this.Context.Database.FindNode(commentOnColumnId) as CNSNode;
                    if (node == null)
                    {
                        commentExists = false;
                        break;
                    }
                    else
                    {
                        // The comment text comes from the literal's dbvalue attribute, and the
                        // node's comment is set to null when that text is absent.
                        node.Comments = columnLitaPi.SelectSingleItem("OBJECT_COMMENT/LITERAL/@dbvalue").Value.WithDefault(null);
                    }
                }

                //IBMDB2 only:
                if (!commentExists)
                {
                    // The retry resolves the same name as a view and walks the column list again
                    // from the start.
                    qnameId = this.ParseInfo.SelectSingleItem("//COMMENT_ON/QNAME")
                                                          .ReadNodeId(SQLObjectType.VIEW);
                    foreach (var columnListPi in this.ParseInfo.SelectItems("//COLUMN_LIST/COLUMN"))
                    {
                        NodeId commentOnColumnId = columnListPi.SelectSingleItem("QNAME").ReadNodeId(SQLObjectType.COLUMN,
                                                                                      qnameId);
                        node = this.Context.Database.FindNode(commentOnColumnId) as CNSNode;
                        if (node == null)
                        {
                            // Returning here leaves the remaining columns of the list without
                            // comments.
                            return; //If the node doesn't exist yet, no need to assign comments.
                        }
                        node.Comments = columnListPi.SelectSingleItem("OBJECT_COMMENT/LITERAL/@dbvalue").Value.WithDefault(null);
                    }
                }
            }
            //IBMDB2 only:
            else if (objectType == SQLObjectType.TABLE_OR_VIEW)
            {   
                //Table:
                qnameId = this.ParseInfo.SelectSingleItem("//COMMENT_ON/QNAME")
                                                      .ReadNodeId(SQLObjectType.UDB_TABLE);
                // Table, view, alias and nickname are each checked on their own, so every existing
                // object with that name gets the same comment.
                node = this.Context.Database.FindNode(qnameId) as CNSNode;
                if (node != null)
                {
                    node.Comments = this.ParseInfo.SelectSingleItem("//COMMENT_ON/OBJECT_COMMENT/LITERAL/@dbvalue").Value.WithDefault(null);
                }

                //View:
                qnameId = this.ParseInfo.SelectSingleItem("//COMMENT_ON/QNAME")
                                                     .ReadNodeId(SQLObjectType.UDB_VIEW);
                node = this.Context.Database.FindNode(qnameId) as CNSNode;

                if (node != null)
                {
                    node.Comments = this.ParseInfo.SelectSingleItem("//COMMENT_ON/OBJECT_COMMENT/LITERAL/@dbvalue").Value.WithDefault(null);
                }

                //Alias:
                qnameId = this.ParseInfo.SelectSingleItem("//COMMENT_ON/QNAME")
                                                     .ReadNodeId(SQLObjectType.ALIAS);
                node = this.Context.Database.FindNode(qnameId) as CNSNode;
                if (node != null)
                {
                    node.Comments = this.ParseInfo.SelectSingleItem("//COMMENT_ON/OBJECT_COMMENT/LITERAL/@dbvalue").Value.WithDefault(null);
                }

                //Updates the nickname, if it already exists.
                qnameId = this.ParseInfo.SelectSingleItem("//COMMENT_ON/QNAME")
                                                     .ReadNodeId(SQLObjectType.NICKNAME);
                node = this.Context.Database.FindNode(qnameId) as CNSNode;
                if (node != null)
                {
                    node.Comments = this.ParseInfo.SelectSingleItem("//COMMENT_ON/OBJECT_COMMENT/LITERAL/@dbvalue").Value.WithDefault(null);
                }
            }
            else if (objectType == SQLObjectType.CLASS)
            {
                //CLASS can be either TYPE, SCHEMA, MODULE or PACKAGE.
                qnameId = this.ParseInfo.SelectSingleItem("//COMMENT_ON/QNAME")
                                                     .ReadNodeId(SQLObjectType.TYPE);
                // The first kind that resolves to an existing node receives the comment.
                node = this.Context.Database.FindNode(qnameId) as CNSNode;
                if (node == null)
                {
                    qnameId = this.ParseInfo.SelectSingleItem("//COMMENT_ON/QNAME")
                                                     .ReadNodeId(SQLObjectType.SCHEMA);
                    node = this.Context.Database.FindNode(qnameId) as CNSNode;
                    if (node == null)
                    {
                        qnameId = this.ParseInfo.SelectSingleItem("//COMMENT_ON/QNAME")
                                                         .ReadNodeId(SQLObjectType.MODULE);
                        node = this.Context.Database.FindNode(qnameId) as CNSNode;
                        if (node == null)
                        {
                            qnameId = this.ParseInfo.SelectSingleItem("//COMMENT_ON/QNAME")
                                                             .ReadNodeId(SQLObjectType.PACKAGE);
                            node = this.Context.Database.FindNode(qnameId) as CNSNode;
                            if (node == null)
                            {
                                // None of the four kinds exists, so the comment is dropped.
                                return;
                            }
                        }
                    }
                }
                node.Comments = this.ParseInfo.SelectSingleItem("//COMMENT_ON/OBJECT_COMMENT/LITERAL/@dbvalue").Value.WithDefault(null);

            }
            else
            {
                //All other SQLObjects:
                qnameId = this.ParseInfo.SelectSingleItem("//COMMENT_ON/QNAME")
                                                .ReadNodeId(objectType);
                // Every other type resolves the name with the parsed type itself.
                node = this.Context.Database.FindNode(qnameId) as CNSNode;
                if (node == null)
                {
                    // Only TABLE gets a second try as a view; for any other type a missing node
                    // ends processing.
                    if (objectType == SQLObjectType.TABLE)
                    {
                        //Table may also be VIEW, if it doesn't exist yet.
                        qnameId = this.ParseInfo.SelectSingleItem("//COMMENT_ON/QNAME")
                                                        .ReadNodeId(SQLObjectType.VIEW);
                        node = this.Context.Database.FindNode(qnameId) as CNSNode;
                    }
                    if (node == null)
                    {
                        return;
                    }
                }

                // Reached only when a node was found, either directly or through the view
                // fallback.
                node.Comments = this.ParseInfo.SelectSingleItem("//COMMENT_ON/OBJECT_COMMENT/LITERAL/@dbvalue").Value.WithDefault(null);
            }
        }
    }
}
