/*
 * Rewrites a DB2 SQL script so that each schema, SQLID or path setting is emitted only when it
 * changes, just before the next real statement. The parser shell splits the script into chunks.
 * Comments and text pass through unchanged. Setting chunks are only remembered. Every other
 * statement first flushes the pending settings that differ from the last ones written, and then
 * gets the terminator. Settings left after the last statement are flushed at the end. A script
 * with no real statement gives an empty string.
 */
using System;
using System.Text;

using Quest.QP5;
using Quest.Toad.Parser;

namespace DorleRia.Schema.DB2.DBModel
{
    public class ScriptShrinker
    {
        private const string setSchema = "SET SCHEMA";
        private const string setCurrentSchema = "SET CURRENT SCHEMA";
        private const string setSQLID = "SET CURRENT SQLID";

        /// <summary>
        /// Example: "SET SCHEMA A; CREATE X; SET SCHEMA A; CREATE Y" keeps the first SET SCHEMA A
        /// and drops the second, because it equals the last one written.
        /// </summary>
        public static string PatchScript(string script, Language language, string terminator)
        {
            StringBuilder sResult = new StringBuilder();
            var schemaSet = string.Empty;
            var schemaSetPrevious = schemaSet;
            var sqlIdSet = string.Empty;
            var sqlIdSetPrevious = sqlIdSet;
            var pathSet = string.Empty;
            var pathSetPrevious = pathSet;

            bool bWasSet = false;
            bool bWasOther = false;

            // The parser is initialized before the empty check, so even empty input pays for this
            // setup.
            Shell.Init(0L);

            ParserShell.SetQp5SystemMessage();
            Shell sh = new Shell(language);
            sh.SetParseInfoVersion(ParseInfoVersion.Current);
            sh.SetLanguageExtensions(LanguageExtensions.Ext_SQLPL_7);
            sh.ChunkTerminator = terminator;

            if (String.IsNullOrEmpty(script))
            {
                return String.Empty;
            }

            foreach (Chunk tc in sh.Chunks(script))
            {
                switch (tc.ChunkType)
                {
                    case ChunkTypes.Comment:
                    case ChunkTypes.Text:
                        sResult.AppendLine(tc.Text);
                        break;
                    // Settings are only recorded here. The latest chunk of each kind wins and is
                    // written when the next statement arrives.
                    case ChunkTypes.ConnectionContext:
                        SetTypeInd chunkSet = GetSetType(tc.Text);
                        switch (chunkSet)
                        {
                            case SetTypeInd.SCHEMA:
                                schemaSet = tc.Text;
                                break;
                            case SetTypeInd.SQLID:
                                sqlIdSet = tc.Text;
                                break;
                            case SetTypeInd.PATH:
                                pathSet = tc.Text;
                                break;
                        }
                        bWasSet = true;
                        break;
                    default:
                        bWasOther = true;
                        // bWasSet is true only if a setting chunk came after the previous
                        // statement, so settings are flushed at most once per group.
                        if (bWasSet)
                        {
                            if (!string.IsNullOrEmpty(schemaSet) && schemaSet != schemaSetPrevious)
                            {
                                sResult.AppendLine(schemaSet + terminator + Environment.NewLine);
                                schemaSetPrevious = schemaSet;
                            }
                            // SQLID settings are dropped entirely for the UDB language.
                            if (language != Language.UDB && !string.IsNullOrEmpty(sqlIdSet) && sqlIdSet != sqlIdSetPrevious)
                            {
                                //set Current SQLID is not valid for DB2 on LUW
                                sResult.AppendLine(sqlIdSet + terminator + Environment.NewLine);
                                sqlIdSetPrevious = sqlIdSet;
                            }
                            if (!string.IsNullOrEmpty(pathSet) && pathSet != pathSetPrevious)
                            {
                                sResult.AppendLine(pathSet + terminator + Environment.NewLine);
                                pathSetPrevious = pathSet;
                            }
                        }

                        // A terminator is appended only when the chunk text does not already end
                        // with one.
                        if (tc.Text.EndsWith(terminator))
                        {
                            sResult.AppendLine(tc.Text + Environment.NewLine);
                        }
                        else
                        {
                            sResult.AppendLine(tc.Text + terminator + Environment.NewLine);
                        }
                        bWasSet = false;
                        break;
                }
                tc.Dispose();
            }

            // Settings after the last statement: only the schema and SQLID are flushed here.
            if (bWasSet)
            {
                if (!string.IsNullOrEmpty(schemaSet) && schemaSet != schemaSetPrevious)
                {
                    sResult.AppendLine(schemaSet + terminator + Environment.NewLine);
                }
                if (language != Language.UDB && !string.IsNullOrEmpty(sqlIdSet) && sqlIdSet != sqlIdSetPrevious)
                //set Current SQLID is not valid for DB2 on LUW
                {
                    sResult.AppendLine(sqlIdSet + terminator + Environment.NewLine);
                }
            }
            // When the script has only comments, text and settings, the whole output is discarded.
            if (bWasOther)
            {
                return sResult.ToString();
            }
            return string.Empty;
        }

        private static SetTypeInd GetSetType(string setString)
        {
            // Matching is a case-sensitive substring test, so lowercase "set schema" falls through
            // to PATH. Any unrecognized setting counts as PATH.
            if (setString.Contains(setSchema) || setString.Contains(setCurrentSchema))
            {
                return SetTypeInd.SCHEMA;
            }
            else if (setString.Contains(setSQLID))
            {
                return SetTypeInd.SQLID;
            }
            return SetTypeInd.PATH;
        }
    }
}
