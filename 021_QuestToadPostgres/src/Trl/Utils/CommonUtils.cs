/*
 * Static helpers shared by the Postgres TRLs. They reformat index column lists, strip quoting and
 * build quoted schema-qualified names. They also hide grid columns, set captions, load a code
 * snippet from XML and swap a table's content for an error message.
 */
using System;
using System.Text;
using System.Xml;
using ActiproSoftware.SyntaxEditor;
using Quest.FastData;

namespace Quest.Toad.Postgres.Trl.Utils
{
    internal class CommonUtils
    {
        /// <summary>
        /// Null or empty input is returned unchanged. Otherwise the braces are trimmed, the text is
        /// split at commas, each part is unquoted, and the parts are rejoined with ", " inside
        /// braces; {"a",b} becomes {a, b}.
        /// </summary>
        internal static string FixIndexColumns(string indexColumns)
        {
            if (string.IsNullOrEmpty(indexColumns))
            {
                return indexColumns;
            }

            string columns = indexColumns.Trim('{', '}');
            string[] cols = columns.Split(',');

            StringBuilder columnsBuilder = new StringBuilder(); ;
            bool firstColumn = true;
            foreach (string col in cols)
            {
                columns = RemoveQuoting(col);
                if (firstColumn)
                {
                    columnsBuilder.Append(columns);
                }
                else
                {
                    columnsBuilder.AppendFormat(", {0}", columns);
                }

                firstColumn = false;
            }

            return "{" + columnsBuilder.ToString() + "}";
        }

        /// <summary>
        /// Removes surrounding double quotes first. If the rest is wrapped in backslash-escaped
        /// quotes, those become plain quotes, so a name written as "\"My Col\"" ends up as "My Col"
        /// with one pair of quotes.
        /// </summary>
        internal static string RemoveQuoting(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }

            if (str.StartsWith("\"") && str.EndsWith("\""))
            {
                str = str.Substring(1, str.Length - 2);
            }

            if (str.StartsWith("\\\"") && str.EndsWith("\\\""))
            {
                str = string.Format("\"{0}\"", str.Substring(2, str.Length - 4));
            }

            return str;
        }

        /// <summary>
        /// Wraps each part in double quotes: public and orders give "public"."orders".
        /// </summary>
        internal static string GetFullName(string schema, string name)
        {
            string fullName = string.Format("\"{0}\".\"{1}\"", schema, name); ;
            return fullName;
        }


        internal static void HideAllColumns(FastTable table)
        {
            foreach (FastColumn col in table.Columns)
            {
                FastUtil.HideColumn(table, col.ColumnName);
            }
        }

        /// <summary>
        /// Passes each name to FastUtil.HideColumn in turn.
        /// </summary>
        internal static void HideColumns(FastTable table, System.Collections.Generic.IList<string> columns)
        {
            foreach (string col in columns)
            {
                FastUtil.HideColumn(table, col);
            }
        }

        /// <summary>
        /// Does nothing when the column indexer yields null for the name.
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
        /// Parses the text as XML, so malformed text throws. Returns the snippet only when exactly
        /// one is loaded, otherwise null.
        /// </summary>
        internal static CodeSnippet GetSnippetFromText(string text)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.InnerXml = text;
            CodeSnippet[] snippets = CodeSnippet.LoadFromXml(xmlDoc, false);
            return (snippets != null && snippets.Length == 1) ? snippets[0] : null;
        }

        /// <summary>
        /// A null table is ignored. Otherwise all rows and columns are cleared and replaced by one
        /// string column, Error, holding a single row with the message.
        /// </summary>
        internal static void ReplaceDataWithMessage(FastTable table, string msg)
        {
            if (table == null)
            {
                return;
            }

            table.Rows.Clear();
            table.Columns.Clear();
            table.Columns.Add(new FastColumn("Error", typeof(string)));
            table.Rows.Add(new[] { msg });
            table.AcceptChanges();
        }
    }
}
