/*
 * Represents one database user as a tree node that carries the UserData built by the user list. It
 * gives the user's role list, SAML provider node and info tab. SAPHanaSqlBuilder generates its
 * drop script (non-batch) and its create script (batch), which uses only the name and external
 * identity. Clone makes a new node with the same name, data object and connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.Trl;
using Quest.Toad.Cache;
using Quest.Toad.SAPHana.Trl.SAPHana.Tabs;
using Quest.Toad.SAPHana.Trl.SAPHana.Role;
using Quest.Toad.Util;

namespace Quest.Toad.SAPHana.Trl.SAPHana.User
{
    public sealed class UserTrl : BaseSchemaObjectWithSourceTrl, ITrlDrop, ICloneable
    {
        UserData userData;
        public UserTrl(string userName, UserData userData, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(UserTrl), null, userName, null, userData, conn), conn)
        {
            // Only a non-null argument is stored, so userData stays null otherwise. GetTrlSource
            // reads userData.EXTERNAL_IDENTITY and needs it set.
            if (userData != null && userData is UserData)
            {
                this.userData = userData;
            }
        }

        public UserData UserData
        {
            get { return userData; }
        }
        public RoleListTrl Roles
        {
            get
            {
                // A new role list is built on each access, filtered by this user's Name through
                // the ListRoleForUser query.
                return new RoleListTrl( Parser.Schema, Connection,
                                            InitSql.ListRoleForUser, new object[] { this.Name });
            }
        }
        
        public ITrl SamlProviders
        {
            get
            {
                return UserInfoTab.CreateSamlProvider(this, Connection);
            }
        }


        public string X509s
        {
            get
            {
                // Always returns this fixed mapping view name, whatever the user.
                return "X509_USER_MAPPINGS";
            }
        }

        public override TrlCollection GetTrls()
        {
            TrlCollection c = new TrlCollection();
            c.Insert(0, UserInfoTab.CreateTrl(this, Connection));
            return c;
        }

        #region Properties overridden from BaseSchemaObjectTrl

        public override string Description
        {
            get
            {
                return Global.GetString("User - ") + Parser.DatabaseObject;
            }
        }

        #endregion Properties overridden from BaseSchemaObjectTrl

        public override int ImageIndex
        {
            get
            {
                return 114;
            }
        }


        #region BaseTrl Base class implementations.

        public override List<TrlExtraColumnValue> ExtraColumns
        {
            get { return null; }
        }
        #endregion BaseTrl Base class implementations.

        #region ITrlDrop Members

        public string GetDropSql(object options)
        {
            // Batch is turned off, so the builder's text holds just the DROP USER statement for
            // this user's Name.
            SAPHanaSqlBuilder _sb = new SAPHanaSqlBuilder(Connection);
            _sb.Batch = false;
            _sb.DropUser(this.Name);
            return _sb.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        #endregion

        public string GetTrlSource(bool setuser)
        {
            // Batch is on for the script. Only the name and the external identity from UserData
            // are passed; the other arguments are empty, null or false, so no password is
            // scripted. The setuser argument does not change the output.
            SAPHanaSqlBuilder _sb = new SAPHanaSqlBuilder(Connection);
            _sb.Batch = true;
            _sb.CreateUser(this.Name, "", "", "", userData.EXTERNAL_IDENTITY, null, false);
            return _sb.ToString();
        }
        protected override  string GetTrlSource()
        {
            return GetTrlSource(false);
        }
        #region ICloneable Members
        /// <summary>
        /// Create a copy of the schema object.
        /// Used primarily by the SourceEditor within the Action area
        /// </summary>
        /// <returns>clone of the User</returns>
        public object Clone()
        {
            // The clone shares the same UserData object with this node, not a copy.
            return new UserTrl(Name, userData, Connection);
        }




        #endregion
    }
}
