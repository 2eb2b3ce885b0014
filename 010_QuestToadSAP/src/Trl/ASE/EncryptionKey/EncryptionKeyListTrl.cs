/*
 * Lists the encryption keys of one database by running sp_encryption help and turns each row into
 * an EncryptionKeyTrl, with flags decoded from the row's type text. Init registers that command, a
 * per-key detail command and two dependency queries that other code reads through the public Sql
 * fields. GetTrls wraps the base loading and turns one specific server error into an empty list.
 */
using System;
using System.Text;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.SAP.Util;
using Global = Quest.Toad.Util.Global;

namespace Quest.Toad.SAP.Trl.ASE.EncryptionKey
{
    public sealed class EncryptionKeyListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable
    {
        private static readonly Sql ListEncryptionKeys = new Sql(typeof(EncryptionKeyListTrl), "ListEncryptionKeys", "A list of encryption keys for a given database");

        public static readonly Sql ListDependsForEncryption =
            new Sql(typeof(EncryptionKeyListTrl), "ListDependsForEncryption", "Gets a list of depends for an encryption");

        public static readonly Sql ListDependsForDBEncryption = new Sql(typeof(EncryptionKeyListTrl), "ListDependsForDBEncryption", "Gets a list of depends for an database encryption");

        public static readonly Sql EncryptionKeyInformation =
            new Sql(typeof(EncryptionKeyListTrl), "Encryption key info", "Information for a given encryption key");

        /// <summary>
        /// The database the keys belong to; it is passed on to every EncryptionKeyTrl built in
        /// CreateTrl.
        /// </summary>
        private readonly string _database;

        public EncryptionKeyListTrl(string database, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(EncryptionKeyListTrl), database, null, null, null, conn), conn)
        {
            _database = database;
            Sql = ListEncryptionKeys;
        }

        /// <summary>
        /// When the first server error carries message number 19603, the list shows as empty
        /// instead of failing. Any other AseException, including one with no errors, is rethrown by
        /// throw with its stack kept.
        /// </summary>
        public override TrlCollection GetTrls()
        {
            TrlCollection result = null;
            try
            {
                result = base.GetTrls();
            }
            catch (Sybase.Data.AseClient.AseException e)
            {
                if (e.Errors.Count > 0)
                {
                    if (e.Errors[0].MessageNumber == 19603)
                        return new TrlCollection();
                }
                throw;
            }
            return result;
        }

        /// <summary>
        /// Each column is checked for existence before it is read, so a row lacking a column keeps
        /// the default empty name or false flag.
        /// </summary>
        protected override ITrl CreateTrl(FastData.FastRow row)
        {
            var keyName = string.Empty;
            var owner = string.Empty;
            var isMasterKey = false;
            var isDualMasterKey = false;
            var isDatabaseKey = false;
            var isServiceKey = false;
            var isDialogControlled = false;

            if (row.Table.Columns.Contains("Key Name") && row["Key Name"] != null)
                keyName = row["Key Name"].ToString();
            if (row.Table.Columns.Contains("Key Owner") && row["Key Owner"] != null)
                owner = row["Key Owner"].ToString();
            if (row.Table.Columns.Contains("Key Type") && row["Key Type"] != null)
            {
                // Lowercasing makes the match case-insensitive, and at most one flag is set. Dual
                // master is tested before master because its text also contains master; for
                // example, "Dual Master Key" would otherwise set IsMasterKey.
                var type = row["Key Type"].ToString().ToLower();
                if (type.Contains("dual master"))
                    isDualMasterKey = true;
                else if (type.Contains("master"))
                    isMasterKey = true;
                else if (type.Contains("service"))
                    isServiceKey = true;
                else if (type.Contains("database"))
                    isDatabaseKey = true;
            }

            var data = new EncryptionKeyData
            {
                KeyName = keyName,
                Owner = owner,
                IsDatabaseKey = isDatabaseKey,
                IsDualMasterKey = isDualMasterKey,
                IsMasterKey = isMasterKey,
                IsServiceKey = isServiceKey,
                IsDualControl = isDialogControlled
            };

            // The key name goes in as the second argument, which EncryptionKeyTrl calls tableName.
            var trl = new EncryptionKeyTrl(_database, keyName, owner, data, Connection);
            return trl;
        }

        public static void Init()
        {
            // Both sp_encryption texts are tagged 12.5.4; the detail call takes the key name
            // through the quoted placeholder.
            ListEncryptionKeys.Add(@"sp_encryption help", "ASE", "12.5.4");

            EncryptionKeyInformation.Add(@"sp_encryption help, {{StringQuote(?)}}", "ASE", "12.5.4");

            var navConsumers = new StringBuilder();

            // Finds the columns encrypted with the named key by matching syscolumns.encrkeyid to
            // object_id of the quoted name, and reports each as owner.table plus column name.
            navConsumers.Append(@"SELECT user_name (uid) + '.' + object_name (so.id) AS 'Owner.Table',
      	                   sc.name AS 'Column Name'
 	                  FROM syscolumns sc
       	                  INNER JOIN sysobjects so ON sc.id = so.id
 	                  WHERE encrkeyid = object_id ({{StringQuote(?)}})");

            ListDependsForEncryption.Add(navConsumers.ToString(), "ASE", "12.5.4");

            var dbEncConsumers = new StringBuilder();

            // Lists the databases, as owner.database, whose encrkeyid points at the named key; the
            // where clause on so.name drops rows the left joins left unmatched. This query is
            // tagged only for 16.0.
            dbEncConsumers.Append(@"select user_name (sd.suid) + '.' + sd.name AS 'Owner.Database'
                              from master..sysdatabases sd
                                left join master..sysencryptkeys se on sd.encrkeyid = se.id
                                left join master..sysobjects so on se.id = so.id
                              where so.name = {{StringQuote(?)}}");

            ListDependsForDBEncryption.Add(dbEncConsumers.ToString(), "ASE", "16.0");
        }

        #region ITrlImages

        public int ImageIndex => 439;

        public int SelectedImageIndex => ImageIndex;

        public int StateImageIndex => -1;

        #endregion

        #region ITrlType

        public override string Description =>
            Global.GetString("List of encryption keys");


        public override string Name =>
            Global.GetString("Encryption Keys");


        public bool InSchema => true;

        public string ParentDescription => null;

        public string SubFolder => null;

        #endregion

        #region Overrides of ConnectionTrl<IConnection,DataTable>

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        #endregion

        #region Implementation of ITrlExtraColumnsAvailable

        /// <summary>
        /// Builds a fresh two-entry list on each read.
        /// </summary>
        public System.Collections.Generic.List<TrlExtraColumn> ExtraColumnsAvailable => new System.Collections.Generic.List<TrlExtraColumn>
        {
      new SimpleExtraColumn(Global.GetString("Owner"), "1", true),
      new SimpleExtraColumn(Global.GetString("CreationDate"), "2", false),
    };

        #endregion
    }
}
