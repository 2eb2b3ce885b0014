using System.ComponentModel;
using System.Windows.Forms;
using Quest.Toad.DB2.Cch;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Main.Debugger;
using Quest.Toad.DB2.Parsing;
using Quest.Toad.Dm;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Fmt;
using Quest.Toad.Gen;
using Quest.Toad.Properties;
using Quest.Toad.Trl;
using Quest.Toad.Ui;
using Quest.Toad.Ui.TabView;

namespace Quest.Toad.DB2.Trl.Parameters
{
    public sealed class ParameterApiTrl : DB2ObjectTrl, ITrlType
    {
        private readonly string databasename;
        private readonly string hostname;

        public ParameterApiTrl(string trl, IConnection conn)
           : base(trl, conn)
        {
            databasename = conn.ConnectOptions.Database;
            hostname = conn.ConnectOptions.HostName;
            ImageIndex = (int)Common.DB2Images.Parameters;
        }

        public override string Description
        {
            get
            {
                return DB2Captions.Parameters;
            }
            set
            {
            }
        }
        public override string Name
        {
            get
            {
                string fullname = string.Empty;
                if (string.IsNullOrEmpty(Parser.DatabaseObject))
                {
                    fullname = (databasename + "@" + hostname + " - " + Parser.Schema + " Parameters");
                }
                else
                {
                    fullname = (databasename + "@" + hostname + " - " + Parser.Schema + " Parameters - Node: " + Parser.DatabaseObject);
                }
                return fullname;
            }
        }

        #region TrlGen Extension
        protected internal override TrlCollection CreateTlrCollection()
        {
            return new TrlCollection(new ITrl[] {
                                         new ShowParametersTrl(Location + @"/PARAMETERS", Connection)});
        }
        #endregion
    }
}
