/*
 * Represents one synonym in the ODBC scheme tree. Its name is the object part of its path and its
 * owner is the first extra path value; together they form the description and the DROP SYNONYM
 * statement. Child nodes come from the scheme definition: the tab nodes of its type that accept
 * the connection, the in-schema types when its type is the schema type, and a DDL script node on
 * Netezza. Every column lookup builds a new ColumnListTrl on the same location.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Quest.FastData;

using Quest.Toad.Db;
using Quest.Toad.Odbc.Scheme.ScriptTab;
using Quest.Toad.Odbc.Scheme.ColumnList;
using Quest.Toad.Odbc.Trl;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.SynonymList
{
    public sealed class SynonymTrl : ObjectTrl, ITrlDrop, ICloneable, ITrlColumnList
    {
        public SynonymTrl(string trl, string tableName, string owner, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(SynonymTrl), trl, tableName, owner), conn)
        {
        }

        public override string Description
        {
            get { return "[" + TableWithOwner + "] Synonym"; }
        }

        /// <summary>
        /// Example: owner HR and name EMP_SYN give HR.EMP_SYN, while an empty owner gives just
        /// EMP_SYN.
        /// </summary>
        public string TableWithOwner
        {
            get
            {
                if (string.IsNullOrEmpty(Owner)) return Name;
                return Owner + "." + Name;
            }
        }

        public string Owner
        {
            get
            {
                // The owner is the first extra value of the parsed path, or an empty string when
                // there is none.
                if ((Parser.Extra != null) && (Parser.Extra.Length > 0)) return Parser.Extra[0];
                return string.Empty;
            }
        } // Owner

        public override string Name
        {
            get { return Parser.DatabaseObject; }
        } // Name

        public string GetDropSql(object options)
        {
            StringBuilder resultBuilder = new StringBuilder();
            // Options are ignored; the object name comes from TrlScheme.ObjectName, so its quoting
            // and qualification follow that helper.
            resultBuilder.Append("DROP SYNONYM ");
            resultBuilder.Append(TrlScheme.ObjectName(this));
            return resultBuilder.ToString();
        } // GetDropSql

        public ITrl[] GetDropExtraTrls(object options)
        {
            // A null result means no further nodes are dropped along with the synonym.
            return null;
        } // GetDropExtraTrls

        public object Clone()
        {
            // The copy keeps only the location and the connection; name and owner are not passed
            // separately.
            return new SynonymTrl(Location, null, null, Connection);
        } // Clone

        public override int ImageIndex
        {
            get { return 109; }
        } // ImageIndex

        public override int SelectedImageIndex
        {
            get { return 109; }
        } // SelectedImageIndex

        public override int StateImageIndex
        {
            get { return -1; }
        } // StateImageIndex

        public TrlCollection GetColumnTrls()
        {
            return new ColumnListTrl(Location, Connection).GetTrls();
        } // GetColumnTrls

        /// <summary>
        /// Fetches a new column list on every call and matches names with case-sensitive Equals. It
        /// returns null when no column matches, and a null columnName throws.
        /// </summary>
        public ColumnTrl GetColumnByName(string columnName)
        {
            List<ITrl> trls = GetColumnTrls();

            foreach (ColumnTrl column in trls)
            {
                if (columnName.Equals(column.Name))
                {
                    return column;
                }
            }
            return null;
        }

        public override TrlCollection GetTrls()
        {
            TrlCollection result = new TrlCollection();
            // The cast requires an OdbcToadConnection; any other connection type throws
            // InvalidCastException here.
            SchemeDefinition schemeDef = ((OdbcToadConnection)Connection).SchemeDefinition;
            TypeTrlDefinition type = schemeDef.GetType(Parser.Type);
            // An unknown type id adds no tab nodes, but the later steps still run.
            if (type != null)
            {
                foreach (BaseTrlDefinition item in type.TabTrls)
                {
                    if (item.CanHandle(Connection))
                        result.Add(item.BaseTrlImplementation.CreateTrl(Connection, Location, item));
                }
            }

            // Only a node whose type is the scheme's schema type gets the in-schema object types
            // as children. Each of these children is built on a copy of this path with the object
            // name cleared and the type replaced.
            if (schemeDef.SchemaType == type)
            {
                TrlParser pathParser = new TrlParser(this);
                pathParser.DatabaseObject = null;
                foreach (TypeTrlDefinition schemeType in schemeDef.Types)
                {
                    if (schemeType.InSchema)
                    {
                        // One parser is reused across iterations, so each Trl read reflects the
                        // type id set just before it.
                        pathParser.Type = schemeType.Id;
                        result.Add(schemeType.BaseTrlImplementation.CreateTrl(Connection, pathParser.Trl, schemeType));
                    }
                }
            }

            // The null-conditional check treats a connection that is not an OdbcToadConnection as
            // not Netezza.
            if ((Connection as OdbcToadConnection)?.IsNetezza == true)
            {
                result.Add(new DDLScriptTrl(Location + "/SCRIPT", Connection));
            }

            return result;
        }
    } // class SynonymTrl
} // namespace Quest.Toad.Odbc.Scheme.SynonymList
