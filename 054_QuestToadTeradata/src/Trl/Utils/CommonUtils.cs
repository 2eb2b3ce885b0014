/*
 * Static helpers for FastTable grids: they hide every column or a named set of columns through
 * FastUtil, set a column's caption when the column exists, load one code snippet from XML text,
 * and replace a table's contents with a one-cell error message.
 */
using System.Collections.Generic;
using System.Xml;
using ActiproSoftware.SyntaxEditor;
using Quest.FastData;

namespace Quest.Toad.Teradata.Trl.Utils
{
    class CommonUtils
    {
        internal static void HideAllColumns(FastTable table)
        {
            foreach (FastColumn column in table.Columns)
            {
                FastUtil.HideColumn(table, column.ColumnName);
            }
        }

        internal static void HideColumns(FastTable table, IList<string> columns)
        {
            foreach (string column in columns)
            {
                FastUtil.HideColumn(table, column);
            }
        }

        /// <summary>
        /// Does nothing when the lookup returns null, so callers can set captions on columns that
        /// may be absent.
        /// </summary>
        internal static void SetCaption(FastTable table, string name, string caption)
        {
            FastColumn col = table.Columns[name];
            if (col != null)
            {
                col.Caption = caption;
            }
        }

        /// <summary>
        /// Returns null unless the XML yields exactly one snippet. Malformed XML makes the InnerXml
        /// assignment throw XmlException.
        /// </summary>
        internal static CodeSnippet GetSnippetFromText(string text)
        {
            XmlDocument doc = new XmlDocument();
            doc.InnerXml = text;
            CodeSnippet[] snippets = CodeSnippet.LoadFromXml(doc, false);
            if (snippets != null && snippets.Length == 1)
            {
                return snippets[0];
            }
            return null;
        }

        /// <summary>
        /// Removes every row and column, leaves one string column named Error that holds msg, and
        /// commits, so the grid shows only the message.
        /// </summary>
        internal static void ReplaceDataWithMessage(FastTable table, string msg)
        {
            if (null == table)
            {
                return;
            }
            table.Rows.Clear();
            table.Columns.Clear();
            table.Columns.Add(new FastColumn("Error", typeof(string)));
            table.Rows.Add(new string[] { msg });
            table.AcceptChanges();
        }
    }
}
