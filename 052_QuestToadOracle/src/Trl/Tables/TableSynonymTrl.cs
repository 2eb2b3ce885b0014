/*
 * Builds the Synonyms list for one table. Init registers a query over the synonym dictionary view,
 * and CreateTrl wraps it in a list view bound to the table's owner and name. CreateChildTrl turns
 * a selected row into a SynonymTrl, and CreateControl hands that same callback to the grid.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Oracle.Trl.Synonyms;
using Quest.Toad.Trl;
using Quest.Toad.Util;

using Quest.FastData;

namespace Quest.Toad.Oracle.Trl.Tables
{
    public static class TableSynonymTrl
    {
        /// <summary>
        /// Shared by every list that CreateTrl builds. It holds no query text until Init adds the
        /// two variants.
        /// </summary>
        private static readonly Sql ListTableSynonym = new Sql(typeof(TableSynonymTrl),
        "ListSynonyms", "List available Synonym for a specific table.");

        #region GetTableSynonym
        /// <summary>
        /// :f1 binds to the owner and :f2 to the name of the table the synonyms point at. The row's
        /// first column is the synonym owner and the second is its name, which CreateChildTrl
        /// relies on.
        /// </summary>
        private static string GetTableSynonym =
        "select OWNER \"Owner\", SYNONYM_NAME \"Synonym Name\" \n"+
        "    from   {0} \n"+
        "    where  table_owner = :f1\n" +
        "    and    table_name = :f2";
        #endregion

        /// <summary>
        /// The same text is formatted with the DBA and the ALL synonym views, tagged DBA and
        /// NONDBA, both for version 8.1.
        /// </summary>
        public static void Init()
        {
            ListTableSynonym.Add(string.Format(GetTableSynonym, "SYS.DBA_SYNONYMS"), "Oracle", "8.1", "DBA");
            ListTableSynonym.Add(string.Format(GetTableSynonym, "SYS.ALL_SYNONYMS"), "Oracle", "8.1", "NONDBA");
        }
        
        
        public static ITrl CreateTrl(string uri, IConnection conn, string description)
        {
            ShowTrl trl = new ShowListTrl(uri, conn, new ShowTrlCallback(CreateControl), new CreateTrlCallback(CreateChildTrl));
            trl.Name = Global.GetString("Synonyms");
            trl.Sql = ListTableSynonym;
            trl.Description = description;
            trl.HelpFile = "Toad.chm";
            trl.HelpTopic = @"Database_Browser\Navigate_Object_Editors.htm";

            TrlParser parser = new TrlParser(uri);
            // Schema comes first and object name second, matching :f1 and :f2.
            trl.Parameters = new object[]{parser.Schema, parser.DatabaseObject};
            return trl;
        }

        /// <summary>
        /// Two parsers are made from the same parent. parser is rewritten to address the synonym,
        /// while extra keeps the table's owner and name and is stored in Extra. For a row
        /// ("PUBLIC", "EMP_S") the result has type PUBLICSYNONYM, schema PUBLIC and object EMP_S.
        /// </summary>
        private static ITrl CreateChildTrl(ITrl parent, FastRow row)
        {
            TrlParser parser = new TrlParser(parent);
            TrlParser extra = new TrlParser(parent);

            // type is "PUBLICSYNONYM" instead of SYNONYM. Defines that SynonumsTrl would be retrieved from public.
            if((string)row[0] == "PUBLIC")
            {
                parser.Type = "PUBLICSYNONYM";
            }
            else
            {
                parser.Type = "SYNONYM";
            }

            // Indexes 0 and 1 follow the column order of the synonym query.
            parser.Schema         = (string) row[0];
            parser.DatabaseObject = (string) row[1];
            parser.Extra          = new string[] { extra.Schema, extra.DatabaseObject } ;

            return new SynonymTrl(parser.Trl, parent.Connection);
        }
        
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            // The grid gets the same child callback, so a row opened from the grid resolves the
            // same way as in the list built by CreateTrl.
            BaseGridViewControl rv = BaseGridViewControl.CheckControl(trl, oldControl, new CreateTrlCallback(CreateChildTrl));
            rv.Trl = trl;

            return rv;
        }
    }
}
