/*
 * Represents an ASE user group as a tree node that has member, permission and source tabs, can be
 * dropped, and can be cloned. Its SQL comes from AseSqlBuilder. Dropping first moves each member
 * back to the public group, unless the caller passes false as the drop option.
 */
#region

using System;

using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Util;

using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Db.Managers;


#endregion

namespace Quest.Toad.SAP.Trl.ASE.Group
{
    public sealed class GroupTrl : ObjectTrl, ITrlDrop, ITrlSource, ICloneable
    {
        private readonly int _groupid;

        /// <summary>
        /// The group id is stored as a string in the third slot of the node string, and is also
        /// kept as an int in _groupid.
        /// </summary>
        public GroupTrl(string database, String groupName, int groupid, Object groupData, IConnection conn)
          : base(TrlStrings.CreateNewStringTrl(typeof(GroupTrl), database, groupName, groupid.ToString(), groupData, conn), conn)
        {
            _groupid = groupid;
        }

        public int GroupID
        {
            get { return _groupid; }
        }

        public override String Name
        {
            get { return Parser.DatabaseObject; }
        }

        public override TrlCollection GetTrls()
        {
            TrlCollection trls = new TrlCollection();

            // Each tab is inserted at index 0, so the members tab always comes first. The
            // permissions tab follows it only for a SybaseProvider, and the source tab is always
            // last.
            if (Connection.Provider is SybaseProvider) {
              trls.Insert(0, PermissionInfoTab.CreateTrl(this, Connection));
            }
            trls.Insert(0, GroupMembersTab.CreateTrl(this, Connection));
            trls.Add(SourceTab.CreateTrl(this, Connection));

            return trls;
        }

        public override int ImageIndex
        {
            get { return 104; }
        }

        public override string Description
        {
            get { return Global.GetString("Group - ") + Parser.DatabaseObject; }
        }

        public override bool InSchema
        {
            get { return true; }
        }

        public override string ParentDescription
        {
            get { return null; }
        }

        public override string SubFolder
        {
            get { return null; }
        }

        public string GetDropSql(Object options)
        {
            // Drop options
            Boolean dropMembers = true;
            // Any option that is not a Boolean, including null, keeps the default of moving
            // members out first.
            if (options != null && options is Boolean) {
                dropMembers = (Boolean)options;
            }
            var sb = new AseSqlBuilder(Connection) { Batch = false };

            if (dropMembers) {
              ITrl trl = GroupMembersTab.CreateTrl(this, Connection);
              FastTable members = ((SybaseShowTrl)trl).FastTable;
              // Column 0 of each member row is the user name. Each user is moved to "public"
              // before DropGroup, so the group is empty by the time it is dropped.
              foreach (FastRow row in members.Rows) {
                sb.ChangeGroup("public", row[0].ToString());
              }
            }
            sb.DropGroup(Name);

            return sb.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        public string Source
        {
            get
            {
                var sb = new AseSqlBuilder(Connection);
                sb.CreateGroup(Name);

                return sb.ToString();
            }
        }

        public string RecreateSource
        {
            get { return Source; }
        }

        /// <summary>
        /// Parser.Schema is passed as the database, so the copy points at the same database, name,
        /// id, data and connection.
        /// </summary>
        public object Clone()
        {
            return new GroupTrl(Parser.Schema, Name, GroupID, Data, Connection);
        }
    }

}
