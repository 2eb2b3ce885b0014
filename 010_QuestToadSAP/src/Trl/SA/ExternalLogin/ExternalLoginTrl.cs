/*
 * Represents one external login node. The trl string carries the user name and an
 * ExternalLoginData; the constructor reparses that string with SybaseTrlParser so GetDropSql and
 * Clone can read the data back as ExternalLoginData. The node's only child is an info tab, and it
 * reports InSchema as false.
 */
using Quest.Toad.Cmd;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.Trl.SA.Tabs;
using Quest.Toad.Trl;
using Quest.Toad.Util;


namespace Quest.Toad.SAP.Trl.SA.ExternalLogin
{
    public sealed class ExternalLoginTrl : ObjectTrl, System.ICloneable, ITrlDrop, ISupportScheduleJob
    {
        private readonly SybaseTrlParser _sybaseParser;

        public ExternalLoginTrl(IConnection conn, string userName, object objectData)
            : base(TrlStrings.CreateNewStringTrl(typeof(ExternalLoginTrl), userName, null, null, objectData, conn), conn)
        {
            // Reparsed from Parser.ToString() rather than taken from the argument, so the typed
            // data matches what the trl string holds.
            _sybaseParser = new SybaseTrlParser(Parser.ToString());
        }

        public override string Description
        {
            get { return Name; }
        }

        public override string Name
        {
            get
            {
                return Parser.Schema;
            }
            // Assignments are ignored; Name always comes from Parser.Schema.
            set
            {
            }
        }

        public override bool InSchema
        {
            get { return false; }
        }

        public override string ParentDescription
        {
            get { return null; }
        }

        public override string SubFolder
        {
            get { return null; }
        }

        public override int ImageIndex
        {
            get { return (int)ImageEnum.DLL; }
        }

        public override TrlCollection GetTrls()
        {
            var trls = new TrlCollection()
            {
                ExternalLoginInfoTab.CreateTrl(this, Connection),
            };

            return trls;
        }
        /// <summary>
        /// Clone a new object of this trl
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Rebuilds the node from Name and the reparsed data rather than from the original
            // constructor arguments.
            return new ExternalLoginTrl(Connection, Name, _sybaseParser.ExtraData<ExternalLoginData>());
        }

        public string GetDropSql(object options)
        {
            var sqlAnywhereBuilder = new SASqlBuilder(Connection) { Batch = false };
            var extendedData = _sybaseParser.ExtraData<ExternalLoginData>();
            // The drop needs both the user name and the server name, since that pair identifies
            // the login.
            sqlAnywhereBuilder.DropExternalLogin(Name, extendedData.ServerName);
            return sqlAnywhereBuilder.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        public bool IsSupportScheduleJob()
        {
            return true;
        }
    }
}
