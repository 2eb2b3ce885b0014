/*
 * Represents one SQL Remote user as a database-object TRL built around the RemoteUserData that
 * RemoteUserListTrl produces. It has no child TRLs, and Init does nothing.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Text;

namespace Quest.Toad.SAP.Trl.SA.RemoteUser
{
    public sealed class RemoteUserTrl : BaseDatabaseObjectWithSourceTrl, ICloneable
    {
        private RemoteUserData remoteUserData;


        public RemoteUserTrl(string database, string name, string owner, object remoteUserData, IConnection conn)
            : base(
                TrlStrings.CreateNewStringTrl(
                    typeof(RemoteUserTrl), database, name, owner, null, null, remoteUserData, conn), conn)
        {
            // A data object of another type throws InvalidCastException here.
            this.remoteUserData = (RemoteUserData)remoteUserData;
        }

        #region ObjectTrl and IParserData Members

        public override string Description
        {
            get { return Global.GetString("RemoteUser - ") + Parser.DatabaseObject; }
        }

        public RemoteUserData RemoteUserData
        {
            get { return remoteUserData; }
        }
        #endregion

        #region ObjectWithSourceTrl Overrides
        /// <summary>
        /// Returns null rather than an empty collection.
        /// </summary>
        public override TrlCollection GetTrls()
        {
            return null;
        }
        #endregion

        public static void Init()
        {

        }

        public override int ImageIndex
        {
            get { return 113; }
        }

        #region ICloneable Members
        public object Clone()
        {
            // Rebuilds the TRL from the parser's schema, Name, the first Extra entry and the same
            // data object.
            return new RemoteUserTrl(Parser.Schema, Name, Parser.Extra[0].ToString(), RemoteUserData, Connection);
        }
        #endregion
    }
}
