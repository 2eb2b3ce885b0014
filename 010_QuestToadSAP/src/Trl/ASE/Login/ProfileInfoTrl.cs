/*
 * Reads a profile's name, default language and default database from named columns of its
 * FastTable, relying on the SybaseShowTrl base to run the query.
 */
using System.Data;
using System.Data.Common;

using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.ASE.Login
{
    public sealed class ProfileInfoTrl : SybaseShowTrl
    {
        #region Constructor(s)

        /// <summary>
        /// This overload passes PROFILEINFO to the base; the string overload does not.
        /// </summary>
        public ProfileInfoTrl(ITrl trl, IConnection conn, ShowTrlCallback showCallback)
            : base(trl, conn, showCallback, "PROFILEINFO")
        {
        }

        public ProfileInfoTrl(string trl, IConnection conn, ShowTrlCallback showCallback) : base(trl, conn, showCallback)
        {
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// An empty override: nothing is done on the connection before the command runs.
        /// </summary>
        protected override void PreExecuteCommand(IDbConnection connection)
        {
        }

        public string ProfileName
        {
            get { return GetColumnDataAsString(FastTable, "name"); }
        }

        public string DefaultLanguage
        {
            get { return GetColumnDataAsString(FastTable, "defaultlanguage"); }
        }

        public string DefaultDatabase
        {
            get { return GetColumnDataAsString(FastTable, "defaultdatabase"); }
        }

        #endregion
    }
}
