/*
 * Exposes the encryption state of one database as a single-row show node. The static CreateTrl
 * builds it under the database's path, assigns the encryption query and passes the database name,
 * stripped of brackets, as the only parameter. Each property then reads one column of the base
 * FastTable, as text or as a flag.
 */
using System;

using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.ASE.Database
{
    public sealed class DatabaseEncryptionTrl : SybaseShowTrl
    {
        /// <summary>
        /// Private, so instances come only from CreateTrl, which sets Sql and Parameters after this
        /// constructor has already invalidated the cache.
        /// </summary>
        private DatabaseEncryptionTrl(string trl, IConnection conn, ShowTrlCallback showCallback)
            : base(trl, conn, showCallback)
        {
            InvalidateCache();
        }

        public static ITrl CreateTrl(DatabaseTrl databaseTrl, IConnection conn)
        {
            DatabaseEncryptionTrl trl = new DatabaseEncryptionTrl(databaseTrl.Location + "/DATABASEENCRYPTION", conn, null);

            trl.Name = Global.GetString("Encryption");
            trl.Sql = InitSql.DatabaseEncryptionSql;
            string databaseTrlName = databaseTrl.Name;

            // Removes every bracket, not just the leading and trailing ones: "[pubs2]" becomes
            // "pubs2".
            databaseTrlName = databaseTrlName.Replace("[", "");
            databaseTrlName = databaseTrlName.Replace("]", "");
            trl.Parameters = new object[] { databaseTrlName };
            return trl;
        }

        #region public properties

        /// <summary>
        /// Column names are matched as written, including the lowercase "keyName" and
        /// "keyOwnerName".
        /// </summary>
        public string KeyName
        {
            get { return base.GetColumnDataAsString(base.FastTable, "keyName"); }
        }

        public bool IsEncrypted
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "IsEncrypted"); }
        }

        public bool IsBeingEncrypted
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "IsBeingEncrypted"); }
        }

        public bool IsBeingDecrypted
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "IsBeingDecrypted"); }
        }

        public bool IsPartiallyEncrypted
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "IsPartiallyEncrypted"); }
        }

        public bool IsPartiallyDecrypted
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "IsPartiallyDecrypted"); }
        }

        public string KeyOwnerName
        {
            get { return base.GetColumnDataAsString(base.FastTable, "keyOwnerName"); }
        }

        #endregion public properties
    }
}
