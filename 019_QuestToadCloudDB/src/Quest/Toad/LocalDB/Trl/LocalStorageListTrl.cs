/*
 * Lists the objects recorded in the _ToadLS.OBJECTTABLE catalog as local storage nodes. Init must
 * run first to add the MySQL query text to the static Sql, which the constructor then assigns.
 * Each row of id and description becomes a LocalStorageTrl in schema _ToadLS, named by the id. The
 * description is attached as a space-prefixed extra part, and LocalStorageTrl.Name strips that
 * space again. Creation and access dates are offered as optional extra columns.
 */
using System.Collections.Generic;
using System.Data;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.MySQL;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.LocalDB.Trl
{
    public class LocalStorageListTrl : FilteredSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// Starts with no statement text. The query is added only in Init.
        /// </summary>
        static Sql localStorageList = new Sql(typeof(LocalStorageListTrl), "localStorageList", "Local Storage List");

        public static void Init()
        {
            // Returns the id and description columns, sorted by id.
            localStorageList.Add("SELECT {{Count(Start)}} id, description {{Count(End)}} FROM _ToadLS.OBJECTTABLE {{Count(Start)}} ORDER BY id {{Count(End)}}",
              "MySQL", "5.0.3");
        }
        
        public LocalStorageListTrl(string trl, IConnection connection)
          : base(trl, connection)
        {
            // Database specific SQL statement is selected
            Sql = localStorageList;
        }

        public override string Name => Global.GetString("Local Storage");
        public int ImageIndex => 111;

        public int SelectedImageIndex => ImageIndex;

        public int StateImageIndex => -1;

        public bool InSchema => false;

        public string ParentDescription => null;

        public string SubFolder => null;

        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                // A new list is built on every read, so callers may change it without affecting
                // later reads.
                return new List<TrlExtraColumn>(new TrlExtraColumn[]
                {
                    new SimpleExtraColumn("Creation Date", "created", false),
                    new SimpleExtraColumn("Access Date", "lastaccess", true)
                });
            }
        }
        protected override ITrl CreateTrl(FastRow row)
        {
            TrlParser parser = new TrlParser(this);

            parser.Schema = "_ToadLS";
            // Column 0 is the catalog id, and it becomes the object name. Column 1 is the
            // description.
            parser.DatabaseObject = row[0].ToString();

            // Add extra text (the description) to the parser, so Toad will separate it from the rest of the string
            string longDescription = row[1].ToString();
            // For description "backup", Extra becomes " backup". The leading space is the one
            // LocalStorageTrl.Name removes.
            parser.Extra = new string[] { string.Format(" {0}", longDescription) };
            
            LocalStorageTrl lsTrl = new LocalStorageTrl(
                typeIndex: 111,
                trl: parser.Trl,
                comment: longDescription,
                conn: Connection);

            return lsTrl;
        }
    }
}
