/*
 * Wraps one GranteeData as a tree object whose location and Name come from the grantee's name,
 * with no schema; GranteeData returns the wrapped data as given.
 */
namespace Quest.Toad.SAPHana.Trl.SAPHana.Granted
{
    using Quest.Toad.Db;
    using Quest.Toad.SAPHana.Trl.Base;
    using Quest.Toad.Trl;

    /// <summary>
    /// Schema object of GranteeData
    /// </summary>
    public sealed class GranteeTrl : BaseSchemaObjectTrl
    {
        private readonly GranteeData data;

        public GranteeTrl(GranteeData data, IConnection connection) : base(TrlStrings.CreateNewStringTrl(typeof(GranteeTrl), null, data.Name, null, data, connection), connection)
        {
            this.data = data;
            Name = data.Name;
        }

        public GranteeData GranteeData { get { return data; } }
    }
}
