/*
 * Represents one view. Its children are the column list, data and DDL script nodes at /COLUMNS,
 * /DATA and /SCRIPT under its own location, and it answers source, column and drop requests by
 * building those same nodes when asked.
 */
using System;
using System.Data;
using System.Text;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Network;
using Quest.Toad.Teradata.ConnectionStrings;
using Quest.Toad.Teradata.Trl.Objects;
using Quest.Toad.Teradata.Trl.Tables;
using Quest.Toad.Teradata.Trl.TdBaseTrls;
using Quest.Toad.Teradata.Trl.Utils;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Teradata.Trl.Views
{
     public sealed class ViewTrl : ObjectTrl, ITrlSource, ITrlColumnList, ITrlDrop
    {
          public ViewTrl(string location, IConnection conn)
            : base(location, conn)
        {
            this.Description = Global.GetString("View {0}.{1}", this.Parser.Schema, this.Parser.DatabaseObject);
            this.Name = this.Parser.DatabaseObject;
        }

        public static void Init()
        {
     
        }
        
        public override int ImageIndex
        {
            get { return 115; }
        }

        public override TrlCollection GetTrls()
        {
            return new TrlCollection(new ITrl[]{
                            new ViewColumnListTrl(this.Location + "/COLUMNS", this.Connection),
                            new TableDataTrl(this.Location + "/DATA", this.Connection),
                            new ViewScriptTrl(this.Location + "/SCRIPT", this.Connection)
            });
        }

        /// <summary>
        /// Each read builds a new script node at the /SCRIPT location and returns its Source.
        /// RecreateSource returns the same text.
        /// </summary>
        public string Source
        {
            get
            {
                var trl = new ViewScriptTrl(this.Location + "/SCRIPT", this.Connection);
                return trl.Source;
            }
        }

        public string RecreateSource
        {
            get { return Source; }
        }

        public string Comment
        {
            get { return this.Description; }
        }

        /// <summary>
        /// Builds a new column list node and returns its child nodes.
        /// </summary>
        public TrlCollection GetColumnTrls()
        {
            var trl = new ViewColumnListTrl(this.Location + "/COLUMNS", this.Connection);
            return trl.GetTrls();
        }


        /// <summary>
        /// Embedded double quotes are doubled so the names stay inside the quoted identifiers; for
        /// example, the schema a"b becomes "a""b". The options argument is ignored.
        /// </summary>
        public string GetDropSql(object options)
        {
            return String.Format("DROP VIEW \"{0}\".\"{1}\";",
                                 this.Parser.Schema.Replace("\"", "\"\""), this.Parser.DatabaseObject.Replace("\"", "\"\""));
        }

        /// <summary>
        /// No extra nodes are dropped along with the view.
        /// </summary>
        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }
    }
}
