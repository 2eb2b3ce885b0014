using System;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Doe.SAPHana.Role;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.SAPHana.Trl.SAPHana.Tabs;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Role
{
    /// <summary>
    /// Represents one role. Both constructors take Name from the given name or data and set Owner
    /// from the RoleData Creator. GetTrls puts the role tab ahead of the tabs the base class
    /// supplies. GetTrlSource loads the role's grantees and passes them to the SQL builder to
    /// produce a create statement.
    /// </summary>
    public sealed class RoleTrl : BaseSchemaObjectWithSourceTrl, ITrlDrop, ICloneable
    {
        private readonly RoleData roleData;

        /// <summary>
        /// The data must be a non-null RoleData: a different type makes the cast throw, and null
        /// throws when Creator is read. Owner comes from the data's Creator, while the owner
        /// argument only goes into the trl string.
        /// </summary>
        public RoleTrl(string schema, string name, string owner, object data, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(RoleTrl), schema, name, owner, data, conn), conn)
        {
            Name = name;
            this.roleData = (RoleData)data;
            Owner = this.roleData.Creator;
        }

        /// <summary>
        /// The data is read before the body runs, so a null value throws before any field is set.
        /// </summary>
        public RoleTrl(string schema, RoleData data, IConnection connection) : base(TrlStrings.CreateNewStringTrl(typeof(RoleTrl), schema, data.Name, data.Creator, data, connection), connection)
        {
            Name = data.Name;
            this.roleData = data;
            Owner = data.Creator;
        }

        public string Owner { get; set; }

        public override int ImageIndex
        {
            get { return (int)  BarIcons.Role; }
        }

        /// <summary>
        /// Inserting at index 0 makes the role tab the first tab, before whatever the base class
        /// returns.
        /// </summary>
        public override TrlCollection GetTrls()
        {
            var tabs = base.GetTrls();
            tabs.Insert(0, RoleTab.CreateTrl(this));
            return tabs;
        }

        /// <summary>
        /// Double quotes inside the name are doubled and a null name becomes empty. For example,
        /// my"role gives DROP ROLE "my""role".
        /// </summary>
        public string GetDropSql(object options)
        {
            return string.Format("DROP ROLE \"{0}\"", (Name ?? string.Empty).Replace("\"", "\"\""));
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        /// <summary>
        /// Passes Parser.Extra[0] as the owner argument, but the constructor takes Owner from the
        /// shared roleData's Creator.
        /// </summary>
        public object Clone()
        {
            return new RoleTrl(Parser.Schema, Name, Parser.Extra[0], this.roleData, Connection);
        }

        /// <summary>
        /// Only system roles get a subfolder; all other roles sit directly in the list.
        /// </summary>
        public override string SubFolder
        {
            get
            {
                return SystemObject ? Global.GetString("System Roles") : null;
            }
        }

        public override string Description
        {
            get { return Global.GetString("Role - ") + Parser.DatabaseObject; }
        }

        /// <summary>
        /// Loads the grantees for this role by name on the current connection, then has the builder
        /// turn them into a create statement.
        /// </summary>
        protected override string GetTrlSource()
        {
            var doeRole = new RoleGranteeCollection(Name, this.Connection);
            var sqlBuilder = new SAPHanaSqlBuilder(this.Connection);
            return sqlBuilder.CreateRole(this.Name, doeRole);
        }
    }
}
