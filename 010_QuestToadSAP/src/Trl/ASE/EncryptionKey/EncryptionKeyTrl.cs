/*
 * Represents one encryption key in a database. EncryptionKeyListTrl builds it with an
 * EncryptionKeyData whose flags decide which sub-tabs appear. Dropping the key and its comment
 * both use Parser.Extra[0].
 */
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Trl;
using Quest.Toad.SAP.Util;
using Global = Quest.Toad.Util.Global;

namespace Quest.Toad.SAP.Trl.ASE.EncryptionKey
{
    public sealed class EncryptionKeyTrl : BaseDatabaseObjectTrl, ITrlDrop, ITrlComment
    {
        private EncryptionKeyData m_data;

        public EncryptionKeyTrl(string database, string tableName, string owner, object encryptionKeyData, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(EncryptionKeyTrl), database, tableName, owner, encryptionKeyData, conn), conn)
        {
            // The as cast yields null for any other object type, and GetTrls then dereferences the
            // result, so callers must pass an EncryptionKeyData.
            m_data = encryptionKeyData as EncryptionKeyData;
        }

        public EncryptionKeyData EncryptionKeyData => m_data;


        #region Overrides of BaseDatabaseObjectTrl

        public override TrlCollection GetTrls()
        {
            var subTrls = new TrlCollection
            {
                EncryptionKeyInfo.CreateTrl(this, Connection)
            };
            // Dependencies are shown only for database and symmetric keys; other keys get just the
            // info tab.
            if (EncryptionKeyData.IsDatabaseKey || EncryptionKeyData.IsSymetricKey)
            {
                subTrls.Add(DependInfoTab.CreateDependsTrlForObject(this, Connection));
            }
            return subTrls;

        }

        public override int ImageIndex => 392;


        public override string Description =>
            Global.GetString("Encryption Key - ") + Parser.DatabaseObject;

        public ITrl EncryptionKeyPermissions => ObjectPermissionsTabTrl.CreateTrl(this, Connection);

        #endregion

        #region Implementation of ITrlDrop

        public string GetDropSql(object options)
        {
            var sqlBuilder = new AseSqlBuilder(Connection) { Batch = false };
            // Extra[0] is the same value that Comment returns.
            sqlBuilder.DropEncryptionKey(Name, Parser.Extra[0]);
            return sqlBuilder.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        #endregion

        #region Implementation of ITrlComment

        public string Comment => Parser.Extra[0];

        #endregion
    }
}
