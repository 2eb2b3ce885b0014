/*
 * Fills a structured type node from its DDL parse tree, reporting STRUCTTYPE as the object kind,
 * and does so only when the type spec is of category object. Each attribute spec becomes a column
 * with its datatype, size and scale, numbered in statement order. Flags for function access,
 * comparisons, instantiability and finality are then read from the type's tokens. The supertype is
 * linked only if it is already loaded in Context.Database.
 */
using System;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.QP5;
using DorleRia.Schema.Common.Pl;

   namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
        /// <summary>Handler for DDL statement: CreateStructuredType</summary>
        public class CreateStructuredTypeAdapter : BaseStatementAdapter<CNS2StructuredType_UDB>
    {
     /// <summary>
     /// Processes the statement.
     /// </summary>
            protected override void ProcessStatementImpl()
            {
                FillNode(Node);
            }

            public override SQLObject ReadSQLObjectType()
            {
                return SQLObject.STRUCTTYPE;
            }

            private void FillNode(CNS2StructuredType_UDB node)
            {
                if (node == null)
                    throw new ArgumentNullException("node");

                // If the type category is not object, the node is left untouched.
                if (ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/@cat='object'").Value.ToBool(false))
                {
                    var attributeList = ParseInfo.SelectItems("//TYPE_SPEC/TYPE/ATTRIBUTE_SPEC");
                    int k = 0;
                    foreach (PiItem item in attributeList)
                    {
                        var attType = item.SelectSingleItem("TYPE/QNAME/IDENTIFIER/@dbvalue").Value.ToString();
                        var attName = item.SelectSingleItem("QNAME/IDENTIFIER/@dbvalue").Value.ToString();
                        // k gives column positions 0, 1, 2 and so on in the order the attributes
                        // appear. Unlike row type fields, every attribute gets a column, with no
                        // lookup by name.
                        var createdColumn = node.CreateColumn(attName,k) as CNS2Column_UDB;
                        k++;
                        createdColumn.Datatype.TypeInd = attType.ToDataType();

                        if (item.SelectSingleItem("TYPE/SIZE").ElementExists())
                        {
                            // The size is stored as written, with no K, M or G scaling. A missing
                            // value reads as 0.
                            createdColumn.Datatype.Precision = item.SelectSingleItem("TYPE/SIZE/@value").Value.ToInt(0);
                        }
                        if (item.SelectSingleItem("TYPE/SCALE").ElementExists())
                        {
                            createdColumn.Datatype.Scale = item.SelectSingleItem("TYPE/SCALE/@value").Value.ToInt(0);
                        }
                    }
                    // HasFunctionAccess is only ever set to true here, never cleared, and the same
                    // holds for WithoutComparisions below.
                    if (ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE[TOKEN[@value='WITH' and following-sibling::TOKEN[@value='FUNCTION'] and following-sibling::TOKEN[@value='ACCESS']]]").ElementExists())
                    {
                        node.HasFunctionAccess = true;
                    }

                    if (ParseInfo.SelectSingleItem("//TYPE_SPEC/BASE_TYPE").ElementExists())
                    {
                        // An unresolved supertype name leaves Super unset rather than failing.
                        var superTypeID = ParseInfo.SelectSingleItem("//TYPE_SPEC/BASE_TYPE/TYPE/QNAME").ReadNodeId(SQLObject.STRUCTTYPE, null, SQLObject.TABLE);
                        var superType = Context.Database.FindNode(superTypeID) as CNSNode;
                        if (superType != null)
                        {
                            node.Super = superTypeID;
                        }
                    }
                    if (ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/INLINE_LENGTH").ElementExists())
                    {
                        node.InlineLength = ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/INLINE_LENGTH/SIZE/@value").Value.ToInt(0);
                    }
                    // "NOT INSTANTIABLE" also contains an INSTANTIABLE token, so this first sets
                    // true. The NOT check after it must run second to reset the value to false.
                    // FINAL works the same way, and when neither token appears the property keeps
                    // its prior value.
                    if (ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/TOKEN/@value='INSTANTIABLE'").Value.ToBool(false))
                    {
                        node.Instantiable = true;
                    }
                    if (ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE[TOKEN[@value='NOT' and following-sibling::TOKEN[@value='INSTANTIABLE']]]").ElementExists())
                    {
                        node.Instantiable = false;
                    }
                    if (ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE[TOKEN[@value='WITHOUT' and following-sibling::TOKEN[@value='COMPARISONS']]]").ElementExists())
                    {
                        node.WithoutComparisions = true;
                    }
                    if (ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/TOKEN/@value='FINAL'").Value.ToBool(false))
                    {
                        node.Final = true;
                    }
                    if (ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE[TOKEN[@value='NOT' and following-sibling::TOKEN[@value='FINAL']]]").ElementExists())
                    {
                        node.Final = false;
                    }
                }
            }
        }
   }
