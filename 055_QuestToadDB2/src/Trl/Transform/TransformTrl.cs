/*
 * Represents one type with transforms in the object tree. Its children are the transform-group
 * grid and the script history, and it can produce a DROP statement removing all of the type's
 * transforms.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Dov;
using Quest.Toad.DOV.Action;
using Quest.Toad.DOV.DB;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Transform
{
	public sealed class TransformTrl : DB2ObjectTrl, ITrlDrop, ITrlSource
	{
		#region Constructor
		public TransformTrl(string trl, IConnection conn) : base(trl, conn)
		{
			ImageIndex = 750;
		}
		#endregion

		#region DB2 Object Trl members
		protected internal override TrlCollection CreateTlrCollection ()
		{
			TrlCollection trls = new TrlCollection();
			// The group grid lives at the "/GROUPS" sub-location of this node.
			trls.Add(new TransformGroupTrl(Location + @"/GROUPS", Connection));
			trls.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));

			return trls;
		}
		#endregion

		#region ITrlDrop Members
		public string GetDropSql(object options)
		{
			// Schema and type name are trimmed and quoted separately, and the configured statement
			// terminator is appended. The options argument is not used.
			return string.Format("DROP TRANSFORM ALL FOR {0}.{1}{2}", 
				DB2TrlParser.DoubleQuote(Parser.Schema.Trim()), 
				DB2TrlParser.DoubleQuote(Parser.DatabaseObject.Trim()), 
				DB2Settings.Instance.StatementTerminator);
		}
		#endregion
	}
}
