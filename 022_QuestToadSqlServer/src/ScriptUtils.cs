using System;
using System.Text;
using Quest.Toad.Editor;
using Quest.Toad.SqlServer.Common;
using Quest.Toad.SqlServer.Doe.Base;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer
{
    /// <summary>Pieces of T-SQL the plug-in's scripts are made of.</summary>
    public static class ScriptUtils
    {
        /// <summary>What ends a statement.</summary>
        public const string Delimiter_CommandEnd = ";";

        private static bool InitializesInDeclare(SSSqlPlatforms platforms)
        {
            // DECLARE @v type = value is known from SQL Server 2008 on (and on Azure and PDW).
            return (platforms & (SSSqlPlatforms.SqlServer2000 | SSSqlPlatforms.SqlServer2005)) == 0;
        }

        /// <summary>DECLARE @name type [= value]; (a separate SET before SQL Server 2008).</summary>
        public static StringBuilder GetScriptDeclareVariable(StringBuilder sb, ScriptOptions options, SSSqlPlatforms platforms, string name, string type, string value)
        {
            sb.Append("DECLARE ").Append(name).Append(' ').Append(type);
            if (value != null && InitializesInDeclare(platforms))
            {
                sb.Append(" = ").Append(value).Append(Delimiter_CommandEnd);
                return sb;
            }
            sb.Append(Delimiter_CommandEnd);
            if (value != null)
                GetScriptSetVariable(sb.AppendLine(), options, platforms, name, value);
            return sb;
        }

        /// <summary>SET @name = value;</summary>
        public static StringBuilder GetScriptSetVariable(StringBuilder sb, ScriptOptions options, SSSqlPlatforms platforms, string name, string value)
        {
            return sb.Append("SET ").Append(name).Append(" = ").Append(value ?? "NULL").Append(Delimiter_CommandEnd);
        }

        /// <summary>USE [database]; (nothing when no database is given).</summary>
        public static StringBuilder GetScriptChangeDB(string database, StringBuilder sb, ScriptOptions options)
        {
            if (!string.IsNullOrEmpty(database))
                sb.Append("USE [").Append(database.Replace("]", "]]")).Append("]").Append(Delimiter_CommandEnd).AppendLine();
            return sb;
        }

        /// <summary>A name as written in a script ([My]]Name] or "My""Name") as the name itself; false when it was not quoted.</summary>
        public static bool ParseNameInScript(string scriptName, out string name)
        {
            name = scriptName;
            if (string.IsNullOrEmpty(scriptName) || scriptName.Length < 2)
                return false;
            if (scriptName[0] == '[' && scriptName[scriptName.Length - 1] == ']')
            {
                name = scriptName.Substring(1, scriptName.Length - 2).Replace("]]", "]");
                return true;
            }
            if (scriptName[0] == '"' && scriptName[scriptName.Length - 1] == '"')
            {
                name = scriptName.Substring(1, scriptName.Length - 2).Replace("\"\"", "\"");
                return true;
            }
            return false;
        }

        /// <summary>Opens a new editor on the node's connection with the script in it.</summary>
        public static EditorForm OpenScriptInEditor(string sql, ITrl trl)
        {
            EditorForm editor = new EditorForm();
            if (trl != null)
                editor.Connection = trl.Connection;
            editor.ReceiveSql(sql);
            if (Quest.Toad.Util.Global.MainForm != null)
                Quest.Toad.Util.Global.MainForm.AddDocument(editor);
            return editor;
        }
    }
}
