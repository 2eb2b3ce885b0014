/*
 * Represents a condition declared inside a DB2 module. The module name is the first extra segment
 * of the parsed location. GetDropSql builds ALTER MODULE ... DROP CONDITION from the schema,
 * module and condition names.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Condition
{
	public sealed class ConditionTrl : DB2ObjectTrl, ITrlDrop
	{
		public ConditionTrl(string trl, IConnection conn) : base(trl, conn)
		{
			this.Description = String.Format("Condition {0}.{1}.{2}", Parser.Schema, Module, Parser.DatabaseObject);
		}

		public override string Module
		{
			get
			{
				// When the location has no extra segment, the module is null.
				return (!CoreExtensions.HasExtra(Parser)) ? null : Parser.Extra[0];
			}
		}

		public string GetDropSql(Object options)
		{
			return string.Format("ALTER MODULE {0}.{1}\r\n  DROP CONDITION {2}{3}", 
			    DB2TrlParser.DoubleQuote(Parser.Schema.Trim()), 	
                DB2TrlParser.DoubleQuote(Module.TrimEnd()), 	
				DB2TrlParser.DoubleQuote(Parser.DatabaseObject.Trim()), 
				DB2Settings.Instance.StatementTerminator 
				);
		}
	}
}
