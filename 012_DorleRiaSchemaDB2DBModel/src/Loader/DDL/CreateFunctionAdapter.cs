/*
 * Fills a DB2 function node in the schema model from the parse tree of a CREATE FUNCTION
 * statement. ProcessStatementImpl hands the adapter's Node to FillNode, which queries ParseInfo
 * with XPath-style paths under FUNCTION_BODY and writes each clause it finds onto the node, one
 * clause after another. Parameters and returned table columns are built one by one, with
 * user-defined data types resolved against Context.Database and unresolved names reported as
 * warnings through Context.LoadLog. Most properties are written only when their clause is present,
 * so the node keeps earlier values for absent clauses, while Secured, Sourced and Template are
 * assigned on every call.
 */
using System;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.QP5;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
    /// <summary>
    /// Adapter bound to CNS2Function_UDB nodes through its base class; all of its work runs from
    /// ProcessStatementImpl into FillNode.
    /// </summary>
    public class CreateFunctionAdapter : BaseStatementAdapter<CNS2Function_UDB>
    {
        /// <summary>
        /// Joined with backslashes and a parameter's ordinal to name parameters that have no QNAME
        /// in the parse tree, so every created parameter still gets a name.
        /// </summary>
        private const string FakeNameGUID = "FA344223-61F2-4dc8-8A62-CB5757693747";

        /// <summary>
        /// Entry point called through the base adapter; it passes the base class's Node, which
        /// FillNode requires to be non-null.
        /// </summary>
        protected override void ProcessStatementImpl()
        {
            FillNode(Node);
        }

        /// <summary>
        /// Reports the statement handled here as a function object.
        /// </summary>
        public override SQLObject ReadSQLObjectType()
        {
            return SQLObject.Function;
        }

        /// <summary>
        /// Reads each supported clause from ParseInfo and assigns it to node. Where several steps
        /// write the same property they run in sequence and the last one wins, so reordering the
        /// blocks changes results.
        /// </summary>
        private void FillNode(CNS2Function_UDB node)
        {
            // A null node fails at once with ArgumentNullException, before any parse data is read.
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            // Only a null or empty TrueName is replaced; a value already set is kept, and the
            // fallback is the name part of RealFullID.
            if (String.IsNullOrEmpty(node.TrueName))
            {
                node.TrueName = node.RealFullID.Name;
            }

            //Specific name clause
            if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/SPECIFIC_NAME").ElementExists())
            {
                // Taken from the identifier's @dbvalue attribute, the same attribute used below
                // for parameter and column names.
                node.SpecificName = ParseInfo.SelectSingleItem(
                    "//FUNCTION_BODY/SPECIFIC_NAME/QNAME/IDENTIFIER/@dbvalue").Value.ToString();
            }

            //Routine Parameters
            if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/PARAM_SPEC_LIST").ElementExists())
            {
                // Existing parameters are dropped only when the statement has a parameter list;
                // without one the node's list is left untouched.
                node.Parameters.Clear();

                // Each PARAM_SPEC yields one parameter, in parse order.
                PiItemList params_On_Routine = ParseInfo.SelectItems("//FUNCTION_BODY/PARAM_SPEC_LIST/PARAM_SPEC");

                // Zero-based ordinal passed to CreateParameter; it advances for every PARAM_SPEC,
                // named or not, so ordinals match positions in the list.
                int ordPrmL = 0;

                foreach (PiItem p in params_On_Routine)
                {
                    //parameter name clause
                    string parm_Name = null;
                    // A named parameter takes its identifier's @dbvalue; otherwise the placeholder
                    // name below is used.
                    if (p.SelectSingleItem("QNAME").ElementExists())
                    {
                        parm_Name =
                            p.SelectSingleItem("QNAME/IDENTIFIER/@dbvalue").Value.ToString();
                    }
                    else
                    {
                        // For example, the third parameter, if it has no name, gets the constant
                        // wrapped in backslashes followed by 2.
                        parm_Name = "\\" + FakeNameGUID + "\\" + ordPrmL.ToString();                        
                    }

                    //routine params 
                    var parm = (CNS2Parameter_UDB)node.CreateParameter(parm_Name, ordPrmL);

                    // Incremented after creation so the first parameter gets 0; the placeholder
                    // name above uses the value from before this step.
                    ordPrmL++;

                    //io_Type Clause
                    if (p.SelectSingleItem("IN").ElementExists())
                    {
                        // The IN, OUT and INOUT checks are independent; if more than one element
                        // is present the later assignment wins, and if none is present Type keeps
                        // whatever CreateParameter gave it.
                        parm.Type = CNS2Parameter.ParmTypeInd.IN;
                    }
                    if (p.SelectSingleItem("OUT").ElementExists())
                    {
                        parm.Type = CNS2Parameter.ParmTypeInd.OUT;
                    }
                    if (p.SelectSingleItem("INOUT").ElementExists())
                    {
                        parm.Type = CNS2Parameter.ParmTypeInd.INOUT;
                    }

                    //specify parameter data type
                    var prmDatatype = new CNS2Datatype(null);

                    // SIZE is a length with an optional unit prefix; the prefix picks a multiplier
                    // and the product becomes Precision.
                    if (p.SelectSingleItem("TYPE/SIZE").ElementExists())
                    {
                        // Stays 1 when the prefix is anything other than K, M or G, so the plain
                        // size is used.
                        int mult = 1;
                        string prefix = p.SelectSingleItem("TYPE/SIZE/PREFIX/TOKEN/@value").Value.ToString();
                        if (prefix.ToUpper() == "M")
                        {
                            mult = mult * 1048576;
                        }
                        if (prefix.ToUpper() == "K")
                        {
                            mult = mult * 1024;
                        }
                        if (prefix.ToUpper() == "G")
                        {
                            mult = mult * 1073741824;
                        }

                        // The multiply is done in long so large sizes don't wrap: 2 with K gives
                        // 2048, while 4 with G gives 4294967296 and is capped at int.MaxValue,
                        // 2147483647.
                        prmDatatype.Precision = (int)Math.Min((long)mult *
                                                p.SelectSingleItem("TYPE/SIZE/@value").Value.ToInt(0), int.MaxValue);
                    }

                    if (p.SelectSingleItem("TYPE/SCALE").ElementExists())
                    {
                        // Scale is stored as written, without the unit scaling used for sizes.
                        prmDatatype.Scale = p.SelectSingleItem("TYPE/SCALE/@value").Value.ToInt(0);
                    }

                    // An anchored type takes its type from another object rather than from a type
                    // name; without ANCHOR the parameter is marked NONE below.
                    if (p.SelectSingleItem("TYPE/ANCHOR").ElementExists())
                    {
                        // The path is a comparison, so the selected value is a boolean that is
                        // true only when the anchor token is ROW.
                        if (p.SelectSingleItem("TYPE/ANCHOR/TOKEN/@value='ROW'").Value.ToBool(false))
                        {
                            parm.AnchoredType = CNS2Parameter_UDB.ParmAnchoredInd.ROW;

                            //In case the type specified by means of ANCHOR is not a CNS2Table
                            NodeId cns2TableId = p.SelectSingleItem("TYPE/ANCHOR/QNAME").ReadNodeId(SQLObject.DB2Routine, null, SQLObject.DB2Routine);
                            // Lookup order for ROW anchors is routine, then table, then view; the
                            // first id that FindNode resolves to a CNSNode becomes the Custom
                            // reference.
                            var cns2TableRT = Context.Database.FindNode(cns2TableId) as CNSNode;
                            if (cns2TableRT == null)
                            {
                                // Second try: the same name read as a table.
                                cns2TableId = p.SelectSingleItem("TYPE/ANCHOR/QNAME").ReadNodeId(SQLObject.DB2Table, null, SQLObject.DB2Routine);
                                cns2TableRT = Context.Database.FindNode(cns2TableId) as CNSNode;

                                if (cns2TableRT == null)
                                {
                                    // Third try: the same name read as a view.
                                    cns2TableId = p.SelectSingleItem("TYPE/ANCHOR/QNAME").ReadNodeId(SQLObject.DB2View, null, SQLObject.DB2Routine);
                                    cns2TableRT = Context.Database.FindNode(cns2TableId) as CNSNode;

                                    if (cns2TableRT != null)
                                    {
                                        prmDatatype.Custom = cns2TableId;
                                    }
                                    else
                                    {
                                        // Reached only when none of the three lookups resolves;
                                        // the warning names the id from the last attempt, the
                                        // view, and Custom stays unset.
                                        Context.LoadLog.LogWarning(string.Format("Data type {0} not recognized.", cns2TableId.ToString()));
                                    }
                                }
                                else
                                {
                                    prmDatatype.Custom = cns2TableId;
                                }
                            }
                            else
                            {
                                prmDatatype.Custom = cns2TableId;
                            }
                        }
                        else
                        {
                            // Any other anchor is treated as an object reference; the id is stored
                            // whenever ReadNodeId returns one, without a FindNode check.
                            NodeId dataTypeId = p.SelectSingleItem("TYPE/ANCHOR/QNAME").ReadNodeId(SQLObject.DB2DataType, null, SQLObject.DB2Routine);
                            if (dataTypeId != null)
                            {
                                parm.AnchoredType = CNS2Parameter_UDB.ParmAnchoredInd.OBJECT;
                                prmDatatype.Custom = dataTypeId;
                            }
                        }
                    }
                    else
                    {
                        // NONE is what later lets the type name decide TypeInd.
                        parm.AnchoredType = CNS2Parameter_UDB.ParmAnchoredInd.NONE;
                    }

                    // The default is stored as the raw literal token text, not converted to the
                    // parameter's type.
                    if (p.SelectSingleItem("DEFAULT").ElementExists())
                    {
                        parm.DataDefault = p.SelectSingleItem("DEFAULT/LITERAL/TOKEN/@value").Value.ToString();
                    }

                    // Matches a NOCOPY element holding an AS token followed later by a LOCATOR
                    // token; AsLocator is only ever set to true here.
                    if (p.SelectSingleItem("NOCOPY[TOKEN[@value='AS' and following-sibling::TOKEN[@value='LOCATOR']]]").ElementExists())
                    {
                        parm.AsLocator = true;
                    }

                    // Anchored parameters keep the type set by the anchor block; only unanchored
                    // ones take TypeInd from the type name through ToDataType.
                    if (parm.AnchoredType == CNS2Parameter_UDB.ParmAnchoredInd.NONE)
                    {
                        prmDatatype.TypeInd = p.SelectSingleItem("TYPE/QNAME/IDENTIFIER/@dbvalue").Value.ToString().ToDataType();
                    }

                    // Further resolution runs only for a named, unanchored type that ToDataType
                    // mapped to Custom, that is, a name not recognised as a built-in type.
                    if (p.SelectSingleItem("TYPE/QNAME").ElementExists() && prmDatatype.TypeInd == DataTypeInd.Custom && !p.SelectSingleItem("TYPE/ANCHOR").ElementExists())
                    {
                        // True when the TYPE element's cat attribute is ref; any object found
                        // below then becomes TableRef whatever its kind.
                        bool byRef =
                            p.SelectSingleItem("TYPE/@cat='ref'").Value.ToBool(false);

                        if (prmDatatype.TypeInd == DataTypeInd.Custom)
                        {
                            //In the next steps we are trying to find out what kind of object that type is.

                            //the type should reference a CNS2Table in the database
                            NodeId cns2TableId = p.SelectSingleItem("TYPE/QNAME").ReadNodeId(SQLObject.DB2TablesRT, null, SQLObject.DB2Routine);
                            // Candidates are tried as DB2TablesRT, DB2ViewRT, DB2Row, DB2View,
                            // then DB2Datatype; the first that FindNode resolves wins and the
                            // later lookups are skipped.
                            var cns2TableRT = Context.Database.FindNode(cns2TableId) as CNSNode;
                            if (cns2TableRT != null)
                            {
                                prmDatatype.Custom = cns2TableId;
                                // A table gives Table, or TableRef when byRef is set.
                                prmDatatype.TypeInd = byRef ? DataTypeInd.TableRef : DataTypeInd.Table;
                            }
                            else
                            {
                                //the type should reference a CNS2View in the database
                                cns2TableId = p.SelectSingleItem("TYPE/QNAME").ReadNodeId(SQLObject.DB2ViewRT, null, SQLObject.DB2Routine);
                                cns2TableRT = Context.Database.FindNode(cns2TableId) as CNSNode;
                                if (cns2TableRT != null)
                                {
                                    prmDatatype.Custom = cns2TableId;
                                    // A view found through this lookup keeps TypeInd Custom,
                                    // unlike the later DB2View lookup, which sets View.
                                    prmDatatype.TypeInd = byRef ? DataTypeInd.TableRef : DataTypeInd.Custom;
                                }
                                else
                                {
                                    //the type should reference a Rowtype in the database
                                    cns2TableId = p.SelectSingleItem("TYPE/QNAME").ReadNodeId(SQLObject.DB2Row, null, SQLObject.DB2Routine);
                                    cns2TableRT = Context.Database.FindNode(cns2TableId) as CNSNode;
                                    if (cns2TableRT != null)
                                    {
                                        prmDatatype.Custom = cns2TableId;
                                        prmDatatype.TypeInd = byRef ? DataTypeInd.TableRef : DataTypeInd.Row;
                                    }
                                    else
                                    {
                                        //the type should reference a view in the database
                                        cns2TableId = p.SelectSingleItem("TYPE/QNAME").ReadNodeId(SQLObject.DB2View, null, SQLObject.DB2Routine);
                                        cns2TableRT = Context.Database.FindNode(cns2TableId) as CNSNode;
                                        if (cns2TableRT != null)
                                        {
                                            prmDatatype.Custom = cns2TableId;
                                            prmDatatype.TypeInd = byRef ? DataTypeInd.TableRef : DataTypeInd.View;
                                        }
                                        else
                                        {
                                            //the type should reference a data type in the database
                                            cns2TableId = p.SelectSingleItem("TYPE/QNAME").ReadNodeId(SQLObject.DB2Datatype, null, SQLObject.DB2Routine);
                                            cns2TableRT = Context.Database.FindNode(cns2TableId) as CNSNode;
                                            if (cns2TableRT != null)
                                            {
                                                prmDatatype.Custom = cns2TableId;
                                                // A data type found here gives CustomValue.
                                                prmDatatype.TypeInd = byRef ? DataTypeInd.TableRef : DataTypeInd.CustomValue;
                                            }
                                            else
                                            {
                                                // If nothing resolves, the warning names the id from
                                                // the final data-type attempt, and TypeInd stays
                                                // Custom with no Custom reference.
                                                Context.LoadLog.LogWarning(string.Format("Data type {0} not recognized.", cns2TableId.ToString()));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The data type is attached once all its fields are settled, also when
                    // resolution failed.
                    parm.Datatype = prmDatatype;
                }
            }

            //Returning Parameter
            if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/RETURNS/TYPE/QNAME").ElementExists())
            {
                // This block runs only for a named return type; a RETURNS TABLE clause is handled
                // later by the column loop.
                string returnType = ParseInfo.SelectSingleItem("//FUNCTION_BODY/RETURNS/TYPE/QNAME/IDENTIFIER/@dbvalue").Value.ToString();

                if (returnType != null)
                {
                    // Starts at Unknown so that an exception from ToDataType leaves it there and
                    // the block below is skipped.
                    var returning = DataTypeInd.Unknown;
                    try
                    {
                        returning = returnType.ToDataType();
                    }
                    catch (Exception)
                    {
                    }

                    // With Unknown, none of the return size, scale or locator settings are
                    // applied.
                    if (returning != DataTypeInd.Unknown)
                    {
                        // Writes into the node's existing ReturnType data type rather than
                        // creating a new one.
                        node.ReturnType.Datatype.TypeInd = returning;

                        if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/RETURNS/TYPE/SIZE").ElementExists())
                        {
                            int mult = 1;
                            string prefix = ParseInfo.SelectSingleItem("//FUNCTION_BODY/RETURNS/TYPE/SIZE/PREFIX/TOKEN/@value").Value.ToString();
                            if (prefix.ToUpper() == "M")
                            {
                                mult = mult * 1048576;
                            }
                            if (prefix.ToUpper() == "K")
                            {
                                mult = mult * 1024;
                            }
                            if (prefix.ToUpper() == "G")
                            {
                                mult = mult * 1073741824;
                            }

                            // This uses the same unit scaling as the parameter sizes. For example,
                            // 3 with G gives 3 times 1073741824, and that product is computed in
                            // long arithmetic and capped at the largest int value.
                            node.ReturnType.Datatype.Precision =
                                (int)Math.Min((long)mult * ParseInfo.SelectSingleItem("//FUNCTION_BODY/RETURNS/TYPE/SIZE/@value").Value.ToInt(0), int.MaxValue);
                        }
                        // Scale is read as written, with no unit scaling.
                        if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/RETURNS/TYPE/SCALE").ElementExists())
                        {
                            node.ReturnType.Datatype.Scale =
                                ParseInfo.SelectSingleItem("//FUNCTION_BODY/RETURNS/TYPE/SCALE/@value").Value.ToInt(0);
                        }
                        // Same AS ... LOCATOR token pattern as for parameters, here checked on the
                        // RETURNS element.
                        if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/RETURNS[TOKEN[@value='AS' and following-sibling::TOKEN[@value='LOCATOR']]]").ElementExists())
                        {
                            node.ReturnType.AsLocator = true;
                        }
                    }
                }
            }

            //Secured clause
            if (ParseInfo.SelectSingleItem("//FUNCTION_BODY[TOKEN[@value='NOT' and following-sibling::TOKEN[@value='SECURED']]]").ElementExists())
            { 
                // Secured is set on every call: false only when a NOT token is followed by SECURED
                // in the function body, true otherwise, including when no security clause is
                // written.
                node.Secured = false;
            }
            else
            {
                node.Secured = true; 
            }

            //Language Clause
            if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/EXTERNAL_LANGUAGE").ElementExists())
            {
                // Each LanguageInd name below is matched as a case-insensitive substring of this
                // text, and every match overwrites the previous one, so the last matching name in
                // the sequence decides.
                string languageClause = ParseInfo.SelectSingleItem("//FUNCTION_BODY/EXTERNAL_LANGUAGE/@value").Value.ToString();

                if (languageClause.IndexOf(CNS2Routine.LanguageInd.Unknown.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    node.Language = CNS2Routine.LanguageInd.Unknown;
                }
                if (languageClause.IndexOf(CNS2Routine.LanguageInd.Blank.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    node.Language = CNS2Routine.LanguageInd.Blank;
                }
                if (languageClause.IndexOf(CNS2Routine.LanguageInd.SQL.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    node.Language = CNS2Routine.LanguageInd.SQL;
                }
                if (languageClause.IndexOf(CNS2Routine.LanguageInd.ASSEMBLE.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    node.Language = CNS2Routine.LanguageInd.ASSEMBLE;
                }
                // The single letter C matches any clause text containing a C, such as COBOL,
                // COMPJAVA or CLR; those names are tested later and overwrite it.
                if (languageClause.IndexOf(CNS2Routine.LanguageInd.C.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    node.Language = CNS2Routine.LanguageInd.C;
                }
                if (languageClause.IndexOf(CNS2Routine.LanguageInd.COBOL.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    node.Language = CNS2Routine.LanguageInd.COBOL;
                }
                if (languageClause.IndexOf(CNS2Routine.LanguageInd.JAVA.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    node.Language = CNS2Routine.LanguageInd.JAVA;
                }
                // Tested after JAVA, so a COMPJAVA clause, which contains JAVA as well, ends as
                // COMPJAVA.
                if (languageClause.IndexOf(CNS2Routine.LanguageInd.COMPJAVA.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    node.Language = CNS2Routine.LanguageInd.COMPJAVA;
                }
                if (languageClause.IndexOf(CNS2Routine.LanguageInd.OLE.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    node.Language = CNS2Routine.LanguageInd.OLE;
                }
                // Tested after OLE, so OLEDB wins over the OLE substring it also contains.
                if (languageClause.IndexOf(CNS2Routine.LanguageInd.OLEDB.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    node.Language = CNS2Routine.LanguageInd.OLEDB;
                }
                if (languageClause.IndexOf(CNS2Routine.LanguageInd.PLI.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    node.Language = CNS2Routine.LanguageInd.PLI;
                }
                if (languageClause.IndexOf(CNS2Routine.LanguageInd.REXX.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    node.Language = CNS2Routine.LanguageInd.REXX;
                }
                if (languageClause.IndexOf(CNS2Routine.LanguageInd.CLR.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    node.Language = CNS2Routine.LanguageInd.CLR;
                }
            }

            //external clause (EXTERNAL NAME specification)
            if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/EXTERNAL_NAME").ElementExists())
            {
                // Holds the literal's @dbvalue as a string.
                node.ExternalName = ParseInfo.SelectSingleItem("//FUNCTION_BODY/EXTERNAL_NAME/LITERAL/@dbvalue").Value.ToString();
            }

            //Parameter Calling Convention
            if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/EXTERNAL_CALLING_CONVENTION").ElementExists())
            {
                // Matched the same way as the language: case-insensitive substrings, last match
                // wins.
                string callConvention = ParseInfo.SelectSingleItem("//FUNCTION_BODY/EXTERNAL_CALLING_CONVENTION/@value").Value.ToString();

                if (callConvention.IndexOf(CNS2Routine.ParameterStyleInd.DB2GENERAL.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    node.ParameterStyle = CNS2Routine.ParameterStyleInd.DB2GENERAL;
                }
                if (callConvention.IndexOf(CNS2Routine.ParameterStyleInd.JAVA.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    node.ParameterStyle = CNS2Routine.ParameterStyleInd.JAVA;
                }
                if (callConvention.IndexOf(CNS2Routine.ParameterStyleInd.SQL.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    node.ParameterStyle = CNS2Routine.ParameterStyleInd.SQL;
                }
            }

            //Program Type Clause
            if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/PROGRAM_TYPE").ElementExists())
            {
                // SUB is checked before MAIN; a PROGRAM_TYPE with neither child sets None, while
                // no PROGRAM_TYPE at all leaves ProgramType unchanged.
                if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/PROGRAM_TYPE/SUB").ElementExists())
                {
                    node.ProgramType = CNS2Routine.ProgramTypeInd.SUB;
                }
                else if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/PROGRAM_TYPE/MAIN").ElementExists()) //MAIN clause
                {
                    node.ProgramType = CNS2Routine.ProgramTypeInd.MAIN;
                }
                else
                {
                    node.ProgramType = CNS2Routine.ProgramTypeInd.None;
                }
            }

            //Deterministic Clause
            if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/DETERMINISTIC").ElementExists())
            {
                // Taken from the element's value attribute rather than from its presence, so the
                // positive and negative forms share one element and differ by value.
                node.Deterministic = ParseInfo.SelectSingleItem("//FUNCTION_BODY/DETERMINISTIC/@value").Value.ToBool(false);
            }

            //if the Function has an external action
            if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/EXTERNAL_ACTION").ElementExists())
            {
                // Read from the value attribute, as DETERMINISTIC is.
                node.HasExternalAction =
                            ParseInfo.SelectSingleItem("//FUNCTION_BODY/EXTERNAL_ACTION/@value").Value.ToBool(false);
            }

            // The three data-access checks run MODIFIES, then CONTAINS/NO SQL, then READS, so if
            // several are present the later one overwrites the earlier.
            if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/MODIFIES_SQL_DATA").ElementExists())
            {
                node.SqlDataAccess = CNS2Routine.DataAccessInd.MODIFIES_SQL_DATA;
            }

            //Sql data access clause
            if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/CONTAINS_NO_SQL").ElementExists())
            {
                // The shared CONTAINS_NO_SQL element is split by its token: CONTAINS gives
                // CONTAINS_SQL, anything else NO_SQL.
                if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/CONTAINS_NO_SQL/TOKEN/@value='CONTAINS'").Value.ToBool(false))
                {
                    node.SqlDataAccess = CNS2Routine.DataAccessInd.CONTAINS_SQL;
                }
                else
                {
                    node.SqlDataAccess = CNS2Routine.DataAccessInd.NO_SQL;
                }
            }

            if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/READS_SQL_DATA").ElementExists())
            {
                node.SqlDataAccess = CNS2Routine.DataAccessInd.READS_SQL_DATA;
            }

            //Node call indicator
            if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/ON_NULL_INPUT").ElementExists())
            {
                // True when the CALLED element carries a NOT token.
                bool isNotCalled = ParseInfo.SelectSingleItem("//FUNCTION_BODY/ON_NULL_INPUT/CALLED/TOKEN/@value='NOT'").ElementExists();

                node.NullCall = (!isNotCalled); //if it is Not Called it will return a NULL
            }

            //Paralelel
            if (ParseInfo.SelectSingleItem("//FUNCTION_BODY[TOKEN[@value='DISALLOW' and following-sibling::TOKEN[@value='PARALLEL']]]").ElementExists())
            {
                node.AllowParallel = false;
            }

            // ALLOW is checked after DISALLOW, so it wins if both appear; with neither,
            // AllowParallel is not touched.
            if (ParseInfo.SelectSingleItem("//FUNCTION_BODY[TOKEN[@value='ALLOW' and following-sibling::TOKEN[@value='PARALLEL']]]").ElementExists())
            {
                node.AllowParallel = true;
            }

            // Only sets true; a function without a DBINFO token leaves HasDbInfo as it was.
            if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/TOKEN/@value='DBINFO'").Value.ToBool(false))
            {
                node.HasDbInfo = true;
            }

            // Only sets true; without an INHERIT element the flag is left as it was.
            if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/SPECIAL_REGISTERS/INHERIT").ElementExists())
            {
                node.InheritSpecialRegisters = true;
            }

            if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/PARAMETER_ENCODING").ElementExists())
            {
                if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/PARAMETER_ENCODING/CCSID/UNICODE").ElementExists())
                {
                    node.ParameterCCSID = DB2EncodingInd.UNICODE;
                }

                // ASCII is checked after UNICODE and wins if both are present.
                if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/PARAMETER_ENCODING/CCSID/ASCII").ElementExists())
                {
                    node.ParameterCCSID = DB2EncodingInd.ASCII;
                }
            }

            if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/FENCED").ElementExists())
            {
                // Read from the value attribute rather than from the element's presence, as
                // DETERMINISTIC is.
                bool isFenced = ParseInfo.SelectSingleItem("//FUNCTION_BODY/FENCED/@value").Value.ToBool(false);

                node.Fenced = isFenced;
            }

            if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/THREADSAFE").ElementExists())
            {
                // Same value-attribute pattern as FENCED.
                bool isThreadsafe = ParseInfo.SelectSingleItem("//FUNCTION_BODY/THREADSAFE/@value").Value.ToBool(false);

                node.Threadsafe = isThreadsafe;
            }

            //Returns a Table with columns def
            if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/RETURNS/TYPE/TABLE").ElementExists())
            {
                // Each COLUMN_SPEC of a RETURNS TABLE clause becomes a column created through
                // CreateColumn and handled as a CNS2Parameter_UDB.
                PiItemList retParam_OnRoutine = ParseInfo.SelectItems("//FUNCTION_BODY/RETURNS/TYPE/TABLE/COLUMN_SPEC");

                // Zero-based column ordinal; unlike the parameter ordinal it advances only for
                // columns that have a name.
                int retPrmL = 0;

                foreach (PiItem p in retParam_OnRoutine)
                {
                    // Columns without a QNAME are skipped, with no placeholder name, so they
                    // produce no column and use no ordinal.
                    if (p.SelectSingleItem("QNAME").ElementExists())
                    {
                        //parameter name clause
                        string parm_Name =
                            p.SelectSingleItem("QNAME/IDENTIFIER/@dbvalue").Value.ToString();

                        //routine params 
                        var parm = (CNS2Parameter_UDB)node.CreateColumn(parm_Name, retPrmL);
                        
                        // For example, columns A, an unnamed one, then B get ordinals 0 and 1.
                        retPrmL++;

                        //io_Type Clause
                        if (p.SelectSingleItem("IN").ElementExists())
                        {
                            parm.Type = CNS2Parameter.ParmTypeInd.IN;
                        }
                        if (p.SelectSingleItem("OUT").ElementExists())
                        {
                            parm.Type = CNS2Parameter.ParmTypeInd.OUT;
                        }
                        if (p.SelectSingleItem("INOUT").ElementExists())
                        {
                            parm.Type = CNS2Parameter.ParmTypeInd.INOUT;
                        }

                        //specify parameter data type
                        var prmDatatype = new CNS2Datatype(null);    

                        // Same size scaling and int.MaxValue cap as for parameters.
                        if (p.SelectSingleItem("TYPE/SIZE").ElementExists())
                        {
                            int mult = 1;
                            string prefix = p.SelectSingleItem("TYPE/SIZE/PREFIX/TOKEN/@value").Value.ToString();
                            if (prefix.ToUpper() == "M")
                            {
                                mult = mult*1048576;
                            }
                            if (prefix.ToUpper() == "K")
                            {
                                mult = mult*1024;
                            }
                            if (prefix.ToUpper() == "G")
                            {
                                mult = mult*1073741824;
                            }

                            prmDatatype.Precision = (int)Math.Min((long)mult *
                                                    p.SelectSingleItem("TYPE/SIZE/@value").Value.ToInt(0), int.MaxValue);
                        }

                        if (p.SelectSingleItem("TYPE/SCALE").ElementExists())
                        {
                            prmDatatype.Scale = p.SelectSingleItem("TYPE/SCALE/@value").Value.ToInt(0);
                        }

                        if (p.SelectSingleItem("TYPE/ANCHOR").ElementExists())
                        {
                            // ROW anchors try routine, table, then view as for parameters, but a
                            // failed lookup here logs no warning and leaves Custom unset.
                            if (p.SelectSingleItem("TYPE/ANCHOR/TOKEN/@value='ROW'").Value.ToBool(false))
                            {
                                parm.AnchoredType = CNS2Parameter_UDB.ParmAnchoredInd.ROW;

                                NodeId cns2TableId = p.SelectSingleItem("TYPE/ANCHOR/QNAME").ReadNodeId(SQLObject.DB2Routine, null, SQLObject.DB2Routine);
                                var cns2TableRT = Context.Database.FindNode(cns2TableId) as CNSNode;
                                if (cns2TableRT == null)
                                {
                                    cns2TableId = p.SelectSingleItem("TYPE/ANCHOR/QNAME").ReadNodeId(SQLObject.DB2Table, null, SQLObject.DB2Routine);
                                    cns2TableRT = Context.Database.FindNode(cns2TableId) as CNSNode;

                                    if (cns2TableRT == null)
                                    {
                                        cns2TableId = p.SelectSingleItem("TYPE/ANCHOR/QNAME").ReadNodeId(SQLObject.DB2View, null, SQLObject.DB2Routine);
                                        cns2TableRT = Context.Database.FindNode(cns2TableId) as CNSNode;

                                        if (cns2TableRT != null)
                                        {
                                            prmDatatype.Custom = cns2TableId;
                                        }
                                    }
                                    else
                                    {
                                        prmDatatype.Custom = cns2TableId;
                                    }
                                }
                                else
                                {
                                    prmDatatype.Custom = cns2TableId;
                                }
                            }
                            else
                            {
                                NodeId dataTypeId = p.SelectSingleItem("TYPE/ANCHOR/QNAME").ReadNodeId(SQLObject.DB2DataType, null, SQLObject.DB2Routine);
                                if (dataTypeId != null)
                                {
                                    parm.AnchoredType = CNS2Parameter_UDB.ParmAnchoredInd.OBJECT;
                                    prmDatatype.Custom = dataTypeId;
                                }
                            }
                        }
                        else
                        {
                            parm.AnchoredType = CNS2Parameter_UDB.ParmAnchoredInd.NONE;    
                        }

                        if (p.SelectSingleItem("DEFAULT").ElementExists())
                        {
                            parm.DataDefault = p.SelectSingleItem("DEFAULT/LITERAL/TOKEN/@value").Value.ToString();
                        }

                        // Only ever sets AsLocator to true, as for parameters.
                        if (p.SelectSingleItem("NOCOPY[TOKEN[@value='AS' and following-sibling::TOKEN[@value='LOCATOR']]]").Value.ToBool(false))
                        {
                            parm.AsLocator = true;
                        }

                        // Same rule as for parameters: anchored columns keep the type set by the
                        // anchor.
                        if (parm.AnchoredType == CNS2Parameter_UDB.ParmAnchoredInd.NONE)
                        {
                            prmDatatype.TypeInd = p.SelectSingleItem("TYPE/QNAME/IDENTIFIER/@dbvalue").Value.ToString().ToDataType();
                        }

                        // Read for every column, but used only when the type resolves below.
                        bool byRef =
                            p.SelectSingleItem("TYPE/@cat='ref'").Value.ToBool(false);

                        // Unlike the parameter loop, this runs without checking for QNAME or
                        // ANCHOR, and tries only DB2TablesRT, DB2ViewRT and DB2Datatype; row types
                        // and the plain view lookup are not tried.
                        if (prmDatatype.TypeInd == DataTypeInd.Custom)
                        {
                            //In the next steps we are trying to find out what kind of object that type is.

                            //the type should reference a CNSTable in the database
                            NodeId cns2TableId = p.SelectSingleItem("TYPE/QNAME").ReadNodeId(SQLObject.DB2TablesRT, null, SQLObject.DB2Routine);
                            var cns2TableRT = Context.Database.FindNode(cns2TableId) as CNSNode;
                            if (cns2TableRT != null)
                            {
                                prmDatatype.Custom = cns2TableId;
                                prmDatatype.TypeInd = byRef ? DataTypeInd.TableRef : DataTypeInd.Table;
                            }
                            else
                            {
                                //the type should reference a CNS2View in the database
                                cns2TableId = p.SelectSingleItem("TYPE/QNAME").ReadNodeId(SQLObject.DB2ViewRT, null, SQLObject.DB2Routine);
                                cns2TableRT = Context.Database.FindNode(cns2TableId) as CNSNode;
                                if (cns2TableRT != null)
                                {
                                    prmDatatype.Custom = cns2TableId;
                                    // Both a view and a data type found here leave TypeInd Custom
                                    // unless byRef gives TableRef.
                                    prmDatatype.TypeInd = byRef ? DataTypeInd.TableRef : DataTypeInd.Custom;
                                }
                                else
                                {
                                    //the type should reference a data type in the database
                                    cns2TableId = p.SelectSingleItem("TYPE/QNAME").ReadNodeId(SQLObject.DB2Datatype, null, SQLObject.DB2Routine);
                                    cns2TableRT = Context.Database.FindNode(cns2TableId) as CNSNode;
                                    if (cns2TableRT != null)
                                    {
                                        prmDatatype.Custom = cns2TableId;
                                        prmDatatype.TypeInd = byRef ? DataTypeInd.TableRef : DataTypeInd.Custom;
                                    }
                                    else
                                    {
                                        // Same warning text as for parameters, naming the
                                        // data-type id from the last attempt.
                                        Context.LoadLog.LogWarning(string.Format("Data type {0} not recognized.", cns2TableId.ToString()));
                                    }
                                }
                            }
                        }

                        // The column's data type is replaced even when resolution failed.
                        parm.Datatype = prmDatatype;
                    }
                }
            }

            // Sourced is set on every call: true when a FUNCTION_SOURCE element exists, false
            // otherwise.
            if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/FUNCTION_SOURCE").ElementExists())
            {
                node.Sourced = true;
                NodeId sourceRoutine = ParseInfo.SelectSingleItem("//FUNCTION_BODY/FUNCTION_SOURCE/QNAME").ReadNodeId(SQLObject.DB2Function, null, SQLObject.DB2Routine);
                // SourceRoutine is written only when ReadNodeId returns an id, so a sourced
                // function can keep its previous SourceRoutine.
                if (sourceRoutine != null)
                {
                    node.SourceRoutine = sourceRoutine;
                }
            }
            else
            {
                node.Sourced = false;
            }

            //function template
            if (ParseInfo.SelectSingleItem("//FUNCTION_BODY[TOKEN[@value='AS' and following-sibling::TOKEN[@value='TEMPLATE']]]").ElementExists())
            {
                // Template is always written: true only when an AS token is followed by TEMPLATE
                // in the function body.
                node.Template = true;
            }
            else
            {
                node.Template = false;
            }
           
            //Body
            if (ParseInfo.SelectSingleItem("//FUNCTION_BODY/STMT").ElementExists())
            {
                // Body stores the SQL text of the first STMT found under the function body.
                node.Body = ParseInfo.SelectSingleItem("//FUNCTION_BODY/STMT").SqlText.ToString();
            }
        }
    }
}
