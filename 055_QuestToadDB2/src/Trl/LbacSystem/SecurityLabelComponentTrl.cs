/*
 * Represents one security label component node, with child nodes for properties, elements and
 * script history, and produces its DROP statement. InSchema returns false for this node.
 */
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.LbacSystem
{
	public sealed class SecurityLabelComponentTrl : DB2ObjectTrl, ITrlDrop, ITrlSource
	{
		public SecurityLabelComponentTrl(string trl, Quest.Toad.Db.IConnection conn)
			: base(trl, conn)
		{
			ImageIndex = 736;
		}

		protected override object EncapsulateData(object data)
		{
			return new AccessObjectCache(this, data);
		}

		protected internal override TrlCollection CreateTlrCollection()
		{
			return new TrlCollection(new ITrl[3]
			{
				new SecurityLabelComponentPropertyTrl(Location + "/PROPERTIES", Connection),
				new SecurityLabelComponentElementsTrl(Location + "/ELEMENTS", Connection),
				DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection)
			});
		}

		public override bool InSchema => false;

		public string GetDropSql(object options)
		{
			// The trimmed name is passed through DoubleQuote, and the configured statement
			// terminator is appended after it.
			return "DROP SECURITY LABEL COMPONENT " + DB2TrlParser.DoubleQuote(Name.Trim()) + DB2Settings.Instance.StatementTerminator;
		}
	}
}
