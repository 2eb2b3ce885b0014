/*
 * Fills a row type node from the parse tree of its DDL statement, reporting ROWTYPE as the object
 * kind. ProcessStatementImpl hands the inherited Node to FillNode, which reads ParseInfo and
 * resolves names against Context.Database. An anchored type only records the object it is anchored
 * to and its kind. A type without an anchor gets one field per column spec, with its datatype,
 * size, scale and bit-data subtype. Referenced tables, views, cursor types and UDTs are linked
 * only if they are already loaded into Context.Database when this statement runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.QP5;
using DorleRia.Schema.Common.Pl;
using DorleRia.General.SysInterfaces;

   namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
        /// <summary>Handler for DDL statement: CreateRowType</summary>
        public class CreateRowTypeAdapter : BaseStatementAdapter<CNS2RowType>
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
                return SQLObject.ROWTYPE;
            }

            private void FillNode(CNS2RowType node)
            {
                if (node == null)
                    throw new ArgumentNullException("node");

                // The ANCHOR element decides between the two paths: an anchored type records a
                // base object and builds no fields, and an unanchored one builds fields below.
                if (ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/TYPE/ANCHOR").ElementExists())
                {
                    node.Anchored = true;
                    // The XPath is a boolean comparison, so the value is true only when the anchor
                    // token is ROW. A missing node gives the default false, which sends the anchor
                    // down the variable branch.
                    if (ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/TYPE/ANCHOR/TOKEN/@value='ROW'").Value.ToBool(false))
                    {
                        // The same qualified name is tried as a table, then a view, then a cursor
                        // type, and the first match found in the database wins. If none match,
                        // BaseObject and BaseType are left unset while Anchored stays true.
                        var baseObjectId = ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/TYPE/ANCHOR/QNAME").ReadNodeId(SQLObject.TABLE, null, SQLObject.TABLE);
                        var baseObject = Context.Database.FindNode(baseObjectId) as CNSNode;
                        if (baseObject == null)
                        {
                            baseObjectId = ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/TYPE/ANCHOR/QNAME").ReadNodeId(SQLObject.VIEW, null, SQLObject.TABLE);
                            baseObject = Context.Database.FindNode(baseObjectId) as CNSNode;

                            if (baseObject == null)
                            {

                                baseObjectId = ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/TYPE/ANCHOR/QNAME").ReadNodeId(SQLObject.CURSORTYPE, null, SQLObject.TABLE);
                                baseObject = Context.Database.FindNode(baseObjectId) as CNSNode;
                                if (baseObject != null)
                                {
                                    node.BaseObject = new CNS2FullName(baseObjectId.SchemaName, baseObjectId.Name);
                                    node.BaseType = SQLObject.CURSORTYPE.ToString();
                                }
                            }
                            else
                            {
                                node.BaseObject = new CNS2FullName(baseObjectId.SchemaName, baseObjectId.Name);
                                node.BaseType = SQLObject.VIEW.ToString();
                            }
                        }
                        else
                        {
                            node.BaseObject = new CNS2FullName(baseObjectId.SchemaName, baseObjectId.Name);
                            node.BaseType = SQLObject.TABLE.ToString();
                        }
                    }
                    else
                    {
                        // A non-ROW anchor is recorded as a global variable without looking it up
                        // in the database, so only a null id leaves BaseObject unset.
                        var variableId = ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/TYPE/ANCHOR/QNAME").ReadNodeId(SQLObject.VARIABLE, null, SQLObject.TABLE);
                        if (variableId != null)
                        {
                            node.BaseObject = new CNS2FullName(variableId.SchemaName, variableId.Name);
                            node.BaseType = "Global variable";
                        }
                    }

                }
                else
                {
                    node.Anchored = false;
                }


                // This repeats the anchor test, so fields are built only for unanchored types.
                if (!ParseInfo.SelectSingleItem("//TYPE_SPEC/TYPE/TYPE/ANCHOR").ElementExists())
                {
                    var fieldsList = ParseInfo.SelectItems("//TYPE_SPEC/TYPE/COLUMN_SPEC");
                    // p counts only fields actually created, so SeqNo values are dense from 0 in
                    // statement order. For example, columns A INT, B of an unresolved UDT, C CHAR
                    // get SeqNo 0 for A and 1 for C, and B gets no field.
                    int p = 0;
                    foreach (PiItem field in fieldsList)
                    {
                        string fieldName = field.SelectSingleItem("QNAME/IDENTIFIER/@dbvalue").Value.ToString();
                        var datatype = new CNS2Datatype(null);
                        datatype.TypeInd = field.SelectSingleItem("TYPE/QNAME/IDENTIFIER/@dbvalue").Value.ToString().ToDataType();
                        // Fields are matched by exact name. A repeated column name finds the field
                        // created earlier, so no new field or SeqNo is made, and only the size,
                        // scale and subtype steps below run for it.
                        var createdField = node.Fields.SingleOrDefault(f => f.Name == fieldName) as CNS2Field;
                        if (createdField == null)
                        {
                            // A UDT column is resolved as a distinct type, then an array type,
                            // then a row type. The field is named after the column name in the
                            // statement.
                            if (datatype.TypeInd == DataTypeInd.UDT)
                            {

                                var typeIDObject = field.SelectSingleItem("TYPE/QNAME").ReadNodeId(SQLObject.DISDISTINCTTYPE, null, SQLObject.TABLE);
                                var typeObject = Context.Database.FindNode(typeIDObject) as CNSNode;
                                if (typeObject == null)
                                {
                                    typeIDObject = field.SelectSingleItem("TYPE/QNAME").ReadNodeId(SQLObject.ARRAYTYPE, null, SQLObject.TABLE);
                                    typeObject = Context.Database.FindNode(typeIDObject) as CNSNode;
                                    if (typeObject == null)
                                    {
                                        typeIDObject = field.SelectSingleItem("TYPE/QNAME").ReadNodeId(SQLObject.ROWTYPE, null, SQLObject.TABLE);
                                        typeObject = Context.Database.FindNode(typeIDObject) as CNSNode;

                                    }
                                }
                                if (typeObject != null)
                                {
                                    createdField = node.Fields.SingleOrDefault(f => f.Name == fieldName) as CNS2Field;
                                    if (createdField == null)
                                    {
                                        // The field takes its datatype from the resolved object.
                                        // TypeInd is then forced to UDT and Custom points at the
                                        // id of whichever lookup matched.
                                        createdField = node.CreateField(fieldName) as CNS2Field;
                                        createdField.CopyTo(typeObject);
                                        createdField.SeqNo = p;
                                        p++;
                                        createdField.Datatype.TypeInd = DataTypeInd.UDT;
                                        createdField.Datatype.Custom = typeIDObject;
                                    }
                                }
                                // Skipping the rest of the loop means size, scale and FOR BIT DATA
                                // are never applied to UDT columns. A UDT name that matches none
                                // of the three kinds produces no field at all.
                                continue;
                            }
                            else
                            {
                                createdField = node.CreateField(fieldName) as CNS2Field;
                                createdField.SeqNo = p;
                                p++;
                                // The field holds the same datatype object that the size and scale
                                // steps below write into, which is how those values reach the
                                // field.
                                createdField.Datatype = datatype;
                            }
                        }

                        if (field.SelectSingleItem("TYPE/SIZE").ElementExists())
                        {
                            
                            // koof scales the size by its K, M or G suffix. For example, 2M gives
                            // 2 * 1048576 = 2097152. Products above the int range, such as 2G,
                            // are capped at the largest int value.
                            var koof = 1;
                            // The prefix is compared case-insensitively. If it is missing or is
                            // not K, M or G, koof stays 1, so a plain size such as 100 gives
                            // precision 100.
                            var t = field.SelectSingleItem("TYPE/SIZE/PREFIX/TOKEN/@value").Value.ToString();
                            if (t.ToUpper()=="M")
                            {
                                koof *= 1048576;
                            }
                            if (t.ToUpper() == "K")
                            {
                                koof *= 1024;
                            }
                            if (t.ToUpper() == "G")
                            {
                                koof *= 1073741824;
                            }
                            // The multiplication is done in long so the cap can apply. A missing
                            // size value reads as 0 and gives precision 0.
                            datatype.Precision = (int)Math.Min((long)koof * field.SelectSingleItem("TYPE/SIZE/@value").Value.ToInt(0), int.MaxValue);
                        }
                        if (field.SelectSingleItem("TYPE/SCALE").ElementExists())
                        {
                            datatype.Scale = field.SelectSingleItem("TYPE/SCALE/@value").Value.ToInt(0);
                        }
                        // This matches a TYPE with a FOR token followed by BIT and DATA tokens.
                        // The subtype goes on the field's own datatype, which also covers a field
                        // found by name earlier.
                        if (field.SelectSingleItem("TYPE[TOKEN[@value='FOR' and following-sibling::TOKEN[@value='BIT'] and following-sibling::TOKEN[@value='DATA']]]").ElementExists())
                        {
                            createdField.Datatype.Subtype = CNS2Datatype.SubtypeInd.BIT;
                        }
                    }
                }
            }
        }
   }
