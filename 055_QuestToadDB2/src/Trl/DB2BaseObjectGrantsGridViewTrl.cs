/*
 * Grid view of the grants held on one database object. The query takes the object name and schema
 * from the parsed location. After the base query finishes, LUW connections get three extra steps:
 * raw catalog column names are relabelled with captions, coded grantee and grantor type values are
 * translated through lookup dictionaries, and every column whose name ends in AUTH is rewritten
 * from single-letter codes into readable text. Other connections keep the grid exactly as the base
 * class leaves it.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common.Highlighting;
using Quest.FastData;
using Quest.Toad.Grids;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Db.Db2;

namespace Quest.Toad.DB2.Trl
{
    public abstract class DB2BaseObjectGrantsGridViewTrl : DB2BaseGridViewTrl
    {
        protected DB2BaseObjectGrantsGridViewTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Name = Quest.Toad.DB2.Common.GlobalString.Grants;
            // The object name is bound before the schema, both taken from the parsed location.
            Parameters = new object[] { Parser.DatabaseObject, Parser.Schema };
        }

        protected override void Done(object sender, EventArgs args)
        {
            // The base completion runs first, so FastTable already holds the query result when it
            // is relabelled and rewritten.
            base.Done(sender, args);
            if (CoreExtensions.IsLuw(Connection))
            {
                SetColumnCaptions(CaptionsLuw);
                SetCellValues(CellValuesLuw);
                SetAuthCellValuesLuw();
            }
        }

        /// <summary>
        /// Maps raw LUW result column names to the captions shown in the grid.
        /// </summary>
        private static readonly Dictionary<string, string> CaptionsLuw = new Dictionary<string, string>
        {
            {"GRANTEE", Quest.Toad.DB2.DB.DB2Captions.Grantee},
            {"GRANTEETYPE", Quest.Toad.DB2.DB.DB2Captions.GranteeType},
            {"GRANTOR", Quest.Toad.DB2.DB.DB2Captions.Grantor},
            {"GRANTORTYPE", Quest.Toad.DB2.DB.DB2Captions.GrantorType},
            {"EXECUTEAUTH", Quest.Toad.DB2.DB.DB2Captions.Execute},
            {"CONTROLAUTH", Quest.Toad.DB2.DB.DB2Captions.Control}
        };
        
        /// <summary>
        /// Per-column lookup tables that turn coded grantee and grantor type values into display
        /// text.
        /// </summary>
        private static readonly Dictionary<string, IDictionary<string, string>> CellValuesLuw = new Dictionary<string, IDictionary<string, string>>
        {
            {"GRANTEETYPE", DB2BaseSqlTrl.DictionaryUserGroupRole},
            {"GRANTORTYPE", TrlUtil.DictionaryUserSystem}
        };

        /// <summary>
        /// Finds the indexes of all AUTH columns once, then visits every row and rewrites each of
        /// those cells in place.
        /// </summary>
        private void SetAuthCellValuesLuw()
        {
            var columnsLuw = new List<int>();
            for (int c = 0; c < FastTable.Columns.Count; ++c)
            {
                FastColumn column = FastTable.Columns[c];
                if (column.ColumnName.EndsWith("AUTH"))
                {
                    columnsLuw.Add(c);
                }
            }
            foreach (FastRow row in FastTable)
            {
                foreach (int c in columnsLuw)
                {
                    // Values are trimmed before matching, so "Y " maps like "Y": G becomes "Yes,
                    // Grantable", N becomes "No", Y becomes "Yes", and any other code is left
                    // unchanged.
                    string value = row[c].ToString().Trim();
                    switch (value)
                    {
                        case "G":
                            row[c] = "Yes, Grantable";
                            break;
                        case "N":
                            row[c] = "No";
                            break;
                        case "Y":
                            row[c] = "Yes";
                            break;
                    }
                }
            }
        }
    }
}
