/*
 * Turns a procedure DDL script into build-procedure SQL and looks up existing catalog versions of
 * the procedure being edited. RewriteScriptForBuild splits the script and an optional alter script
 * into chunks using the connection's parser. It then fills a template with quoted build arguments
 * and records the CREATE and ALTER text in m_createStmt and m_alterStmt. It also records where the
 * generated text sits, in m_callOffset and m_callLength. GetAlterAction reads m_alterStmt, so it
 * depends on the alter-script pass having run first. IsActiveVersion and OtherVersionsExist both
 * scan the schema's procedure list for the edited name and report the parameter count of the first
 * match.
 */
using System;
using System.Windows.Forms;

using Quest.Toad.Parser;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.Util;
using Quest.Toad.ExtAPI.GridSupportPane;
using Quest.Toad.ExtAPI.ResultPane;
using Quest.Toad.DB2.Doe.Controller;
using Quest.Toad.ExtAPI.StatementSource;
using Quest.Toad.ExtAPI.Admin;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
    public sealed partial class SubroutineZOSEditorForm : DB2DoeFormWithControllerSupport
    {
        #region Build SQL Methods

        private string RewriteScriptForBuild(string script, string strAlterScript)
        {
            // Buttons are disabled before the early-return check, so they are disabled even when
            // the script comes back unchanged.
            this.EnableScriptButtons(false);
            string ret = script;
            // An empty script or missing build info returns the input untouched.
            if (string.IsNullOrEmpty(script) || properties.BuildInfo == null)
                return ret;
            ret = string.Empty;

            string objName;
            ITrlScheme scheme = this.Connection.Scheme;
            string terminator = Connection.StatementTerminator + Environment.NewLine + Environment.NewLine;
            string delim = "," + Environment.NewLine + "  ";
            // A quoted empty string followed by the delimiter fills an argument slot that has no
            // value. It is also the default for builtScript and alteredScript.
            string extraParens = scheme.Quote(Connection, string.Empty) + delim;
            string builtScript = extraParens;
            string alteredScript = extraParens;
            m_createStmt = string.Empty;
            m_alterStmt = string.Empty;

            // Get the alter statement if there is one.
            if (!string.IsNullOrEmpty(strAlterScript))
            {
                // Only the first chunk starting with ALTER PROCEDURE is kept. Its line breaks are
                // indented by two spaces and its tabs become spaces.
                foreach (var chunk in ((DB2ToadConnection)Connection).Parser.Chunks(strAlterScript))
                    using (chunk as IDisposable)
                    {
                        objName = chunk.Text.TrimStart();

                        if (objName.StartsWith("ALTER PROCEDURE"))
                        {
                            m_alterStmt = objName;
                            alteredScript = scheme.Quote(Connection, objName.Replace("\n", "\n  ")) + delim;
                            alteredScript = alteredScript.Replace("\t", " ");
                            break;
                        }
                    }
            }


            // These bracket the generated build text inside ret. They stay zero when no CREATE
            // PROCEDURE chunk is found.
            m_callOffset = 0;
            m_callLength = 0;

            try
            {
                foreach (var chunk in ((DB2ToadConnection)Connection).Parser.Chunks(script))
                using (chunk as IDisposable)
                {
                    objName = chunk.Text.TrimStart();

                    // DROP PROCEDURE chunks are discarded. alteredScript is always non-empty,
                    // because every value it takes ends with delim. So among the other chunks,
                    // only SET and COMMENT statements are copied, each followed by the terminator.
                    if (!objName.StartsWith("DROP PROCEDURE"))
                    {
                        if (objName.StartsWith("CREATE PROCEDURE"))
                        {
                            string builtProcedure;

                            // The offset is the output length before the template is appended. For
                            // example, a preceding 20-character SET statement plus terminator
                            // gives an offset of that total length.
                            m_callOffset = ret.Length;

                            ret = ret + CallProcedureBuilder.Replace(ProcedureVariable, this.BuildProcedure());

                            // A create passes the CreateFunction enum name and the schema chosen
                            // in the schema list plus the unquoted name. An alter passes
                            // GetAlterAction's result and the double-quoted existing schema and
                            // name.
                            if (this.IsCreate)
                            {
                                ret += scheme.Quote(Connection, properties.BuildInfo.CreateFunction.ToString());
                                builtProcedure = this.schemaListControl.GetSchemaForCreateStatement() + "." + properties.Name;
                            }
                            else
                            {
                                // GetAlterAction sees m_alterStmt as set by the alter-script loop
                                // above.
                                ret += scheme.Quote(Connection, GetAlterAction(properties.BuildInfo));
                                builtProcedure = DB2TrlParser.DoubleQuote(properties.Schema) + "." + DB2TrlParser.DoubleQuote(properties.Name);
                            }
                            ret = ret + delim + scheme.Quote(Connection, builtProcedure) + delim;



                            m_createStmt = objName;
                            builtScript = scheme.Quote(Connection, objName.Replace("\n", "\n  ")) + delim;
                            builtScript = builtScript.Replace("\t", " ");


                            ret = ret + builtScript;
                            // The argument order is fixed after the CREATE text: bind, compiler,
                            // precompiler, prelink and link options, then the ALTER text.
                            ret = ret + scheme.Quote(Connection, properties.BuildInfo.BindOptions) + delim;
                            ret = ret + scheme.Quote(Connection, properties.BuildInfo.CompilerOptions) + delim;
                            ret = ret + scheme.Quote(Connection, properties.BuildInfo.PrecompilerOptions) + delim;
                            ret = ret + scheme.Quote(Connection, properties.BuildInfo.PrelinkOptions) + delim;
                            ret = ret + scheme.Quote(Connection, properties.BuildInfo.LinkOptions) + delim;
                            ret += alteredScript;

                            // The procedure-options slot is always empty.
                            ret += extraParens; // Procedure Options

                            // Without a build owner, the WLM environment slot is left empty;
                            // otherwise it takes the owner's database object name.
                            if (properties.BuildInfo.BuildOwner == null)
                            {
                                ret += extraParens; // WLM ENV
                            }
                            else
                            {
                                ret = ret + scheme.Quote(Connection, properties.BuildInfo.BuildOwner.Parser.DatabaseObject) + delim;  // WLM ENV
                            }
                            ret = ret + scheme.Quote(Connection, this.BuildProcedure()) + delim; // WLM procedure

                            // The text closes with a parameter marker and parenthesis, then the
                            // terminator and a blank line.
                            ret = ret + "?)" + terminator;

                            // The length runs from the recorded offset through the terminator,
                            // covering exactly the appended build text.
                            m_callLength = ret.Length - m_callOffset;
                        }
                        else
                            if ((string.IsNullOrEmpty(alteredScript)) ||
                                (objName.StartsWith("SET ")) ||
                                (objName.StartsWith("COMMENT ")))
                            ret = ret + objName + terminator;
                    }
                }

            }
            catch
            {
                // Any exception during chunking or assembly replaces the whole output with a
                // localized error comment naming schema.name.
                ret = Global.GetString("--SQL Procedure build script error.") + Environment.NewLine +
                    Global.GetString("Script parser error encountered for {0}.{1}.", DB2TrlParser.DoubleQuote(properties.Schema), DB2TrlParser.DoubleQuote(properties.Name));
            }
            return ret;
        }

        /// <summary>
        /// When an ALTER PROCEDURE statement was found, the enum name passes through unchanged.
        /// Otherwise ALTER, ALTER_REBIND and ALTER_REBUILD map to REBUILD, and ALTER_REBUILD_DEBUG
        /// maps to REBUILD_DEBUG. For example, ALTER_REBIND without an alter statement yields
        /// "REBUILD". Any other value passes through as its enum name.
        /// </summary>
        private string GetAlterAction(BuildInfo buildInfo)
        {
            if (!string.IsNullOrEmpty(m_alterStmt))
                return buildInfo.AlterFunction.ToString();

            if (buildInfo.AlterFunction == ProcAlterBuildEnum.ALTER ||
                buildInfo.AlterFunction == ProcAlterBuildEnum.ALTER_REBIND ||
                buildInfo.AlterFunction == ProcAlterBuildEnum.ALTER_REBUILD
                )
                return "REBUILD";

            if (buildInfo.AlterFunction == ProcAlterBuildEnum.ALTER_REBUILD_DEBUG)
                return "REBUILD_DEBUG";

            return buildInfo.AlterFunction.ToString();
        }
        /// <summary>
        /// Defaults to SYSPROC.DSNTPSMP. When BuildName is set, its schema and true name are each
        /// double-quoted only if the scheme reports that they need quoting.
        /// </summary>
        private string BuildProcedure()
        {
            string procedure = "SYSPROC.DSNTPSMP";

            if (properties.BuildInfo != null)
            {
                var bInfo = properties.BuildInfo;
                SubroutineTrl trl = bInfo.BuildName as SubroutineTrl;

                if (bInfo.BuildName != null)
                {
                    var scheme = Connection.Scheme;
                    string trlPart = trl.Parser.Schema;
                    procedure = scheme.NeedsQuoteInSql(Connection, trlPart) ? DB2TrlParser.DoubleQuote(trlPart) : trlPart;
                    procedure += ".";
                    trlPart = trl.TrueName;
                    procedure += scheme.NeedsQuoteInSql(Connection, trlPart) ? DB2TrlParser.DoubleQuote(trlPart) : trlPart;
                }
            }

            return procedure;
        }

        /// <summary>
        /// Returns false at the first procedure in the schema whose database object equals the real
        /// name, setting activeParamCount from that entry's parameter list. Returns true with a
        /// count of zero when none matches.
        /// </summary>
        private bool IsActiveVersion(out int activeParamCount)
        {
            activeParamCount = 0;
            var realname = TrlUtil.RealObjectName(properties.Name);
            TrlParser parser = new TrlParser(Connection.TypeTrl) { Type = "PROCEDURE", Schema = properties.Schema };
            var trls = new SubroutineListTrl(parser.Trl, Connection);

            foreach (SubroutineTrl t in trls.GetTrls())
            {
                if (t.Parser.DatabaseObject == realname)
                {
                    string p = string.Empty;
                    // A '(' that is missing or at index 0 leaves the parameter text empty. For
                    // example, "P1(INT, CHAR)" has start 2, so p becomes "(INT, CHAR)".
                    int start = t.Name.IndexOf('(');
                    if (start > 0)
                    {
                        p = t.Name.Substring(start);
                    }
                    var c = SubroutineTrl.ChunkParams(p);
                    activeParamCount = c.Count;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Same scan as IsActiveVersion, but a match also needs a version different from the edited
        /// one. It returns true with that version's parameter count, and false with zero otherwise.
        /// </summary>
        private bool OtherVersionsExist(out int activeParamCount)
        {
            activeParamCount = 0;
            var realname = TrlUtil.RealObjectName(properties.Name);
            TrlParser parser = new TrlParser(Connection.TypeTrl) { Type = "PROCEDURE", Schema = properties.Schema };
            var trls = new SubroutineListTrl(parser.Trl, Connection);
            foreach (SubroutineTrl t in trls.GetTrls())
            {
                if (t.Parser.DatabaseObject == realname && t.Version != TrlUtil.RealObjectName(properties.Version))
                {
                    string p = string.Empty;
                    int start = t.Name.IndexOf('(');
                    if (start > 0)
                    {
                        p = t.Name.Substring(start);
                    }
                    var c = SubroutineTrl.ChunkParams(p);
                    activeParamCount = c.Count;
                    return true;
                }
            }

            return false;


        }

        #endregion

    }
}
