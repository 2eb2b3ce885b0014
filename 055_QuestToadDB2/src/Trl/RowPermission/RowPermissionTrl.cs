#region REFERENCES

using Quest.Toad.Db;
using Quest.Toad.Trl;

#endregion

namespace Quest.Toad.DB2.Trl.RowPermission
{
	/// <summary>
	/// Represents a row permission
	/// </summary>
	public sealed class RowPermissionTrl : DB2ObjectTrl, ITrlDrop, ITrlSource, ITrlDropOption
	{
		/// <summary>
		///  Creates a new row permission trl
		/// </summary>
		public RowPermissionTrl(string trl, IConnection conn) : base(trl, conn)
		{
			ImageIndex = 756;
		}

		/// <summary>
		///Creates a collection of trl childs
		///</summary>
		protected internal override TrlCollection CreateTlrCollection()
		{
			TrlCollection ret = new TrlCollection();
			// Child locations are the parent location plus a fixed suffix, which the child trls
			// depend on.
			ret.Add(new RowPermissionPropertyTrl(Location + "/PROPERTIES", Connection));
			ret.Add(new RowPermissionDependencyTrl(Location + "/DEPENDENCY", Connection));
			ret.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));
			return ret;
		}

		#region IDBDropObject Members

		/// <summary>
		///Returns the drop SQL
		///</summary>
		public string GetDropSql(object options)
		{
			// Schema and name are trimmed before quoting, because catalog values can be
			// blank-padded and the padding would otherwise end up inside the quoted identifier.
			return string.Format("DROP PERMISSION {0}.{1}{2}", DB2TrlParser.DoubleQuote(Parser.Schema.Trim()), DB2TrlParser.DoubleQuote(Parser.DatabaseObject.Trim()), DB2Settings.Instance.StatementTerminator);
		}

		/// <summary>
		///The options for the drop method
		///</summary>
		public object DropOptions => null;

		#endregion

		#region ITrlDropOption Members

		/// <summary>
		///The options for the drop method
		///</summary>
		public object GenerateSqlDropOptions => DropOptions;
		#endregion
	}
}
