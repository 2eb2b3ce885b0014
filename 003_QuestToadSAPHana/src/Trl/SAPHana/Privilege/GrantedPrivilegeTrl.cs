/*
 * Tree node for one granted privilege: the node is named by the data's computed Name label, and
 * the data object stays reachable through PrivilegeData.
 */
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.Db;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Privilege
{
	public sealed class GrantedPrivilegeTrl : BaseSchemaObjectTrl
	{
		private readonly GrantedPrivilegeData data;

		public GrantedPrivilegeTrl(GrantedPrivilegeData data, IConnection connection) : base(TrlStrings.CreateNewStringTrl(typeof(GrantedPrivilegeTrl), null, data.Name, null, data, connection), connection)
		{
			this.data = data;
			Name = data.Name;
		}

		public GrantedPrivilegeData PrivilegeData { get { return data; } }
	}
}
