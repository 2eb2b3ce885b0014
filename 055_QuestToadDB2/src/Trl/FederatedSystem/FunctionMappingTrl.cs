/*
 * Represents one federated function mapping as a tree node. Its description shows the mapping name
 * parsed from the location. Its children are property, option and script-history nodes whose
 * locations extend this one, and GetDropSql builds the statement that removes the mapping.
 */
using System;

using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.FederatedSystem
{
	public sealed class FunctionMappingTrl : DB2ObjectTrl, ITrlDrop
	{
		public FunctionMappingTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			ImageIndex = 624;
		}

		public override string Description
		{
			get
			{
				TrlParser tp = new TrlParser(Location);
				return Global.GetString("Function Mapping {0}", tp.DatabaseObject);
			}
			set
			{
			}
		}

		protected internal override TrlCollection CreateTlrCollection()
		{
			return new TrlCollection(new ITrl[]
			                         	{
			                         		new FunctionMappingPropertyTrl(Location + "/PROPERTIES", Connection),
			                         		new FunctionMappingOptionsTrl(Location + "/OPTIONS", Connection),
			                         		DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection)
			                         	});
		}

		#region ITrlDrop Members

		public override bool InSchema => false;

        /// <summary>
        /// Trailing blanks are trimmed unless the name is all blanks, in which case it stays as is.
        /// For example, 'MAP1  ' yields DROP FUNCTION MAPPING, then MAP1 passed through
        /// DB2TrlParser.DoubleQuote, then the configured statement terminator with no space before
        /// it.
        /// </summary>
        public string GetDropSql(object options)
		{
			TrlParser tp = new TrlParser(Location);
			string mappingname = tp.DatabaseObject;
			if (mappingname.TrimEnd().Length != 0)
				mappingname = mappingname.TrimEnd();

			return
				string.Format(@"DROP FUNCTION MAPPING {0}{1}", DB2TrlParser.DoubleQuote(mappingname),
				              DB2Settings.Instance.StatementTerminator);
		}

		#endregion
	}
}
