/*
 * Tree node for one privilege from the catalog list; it is named by the data's Name and exposes
 * that data through PrivilegeData.
 */
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.Db;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Privilege
{
	public sealed class PrivilegeTrl : BaseSchemaObjectTrl
	{
		private readonly PrivilegeData data;

		public PrivilegeTrl(PrivilegeData data, IConnection connection)
			: base(TrlStrings.CreateNewStringTrl(typeof(PrivilegeTrl), null, data.Name, null, data, connection), connection)
		{
			this.data = data;
			Name = data.Name;
		}

		public PrivilegeData PrivilegeData { get { return data; } }
	}
}
