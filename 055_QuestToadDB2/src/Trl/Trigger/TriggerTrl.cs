/*
 * Represents one trigger in the object tree. Its children are a properties page, a dependency page
 * for the DB2 and DB2ZOS connection types, and script history. Static members build the
 * trigger-script view from a shared Sql that Init must create first, and translate coded trigger
 * columns. Instance members give the DROP TRIGGER text and a description taken from the parsed
 * location. Dependency lists are produced by delegating to a TriggerDependencyTrl.
 */
using System;

using Quest.FastData;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Dov;

using Quest.Toad.DB2.Dov;

using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Common;

namespace Quest.Toad.DB2.Trl.Trigger
{
	/// <summary>
	/// TriggerTrl class
	/// </summary>
	public sealed class TriggerTrl : DB2ObjectTrl, ITrlDrop, ITrlSource, ITrlDependencies, ITrlDropOption
	{
		/// <summary>
		/// TriggerTrl constructor
		/// </summary>
		/// <param name="trl">TriggerTrl</param>
		/// <param name="conn">DataConnection</param>
		public TriggerTrl(string trl, IConnection conn) : base(trl, conn)
		{
			ImageIndex = 113;
		}

		#region DB2 Object Trl members
		/// <summary>
		/// This method creates childrens for this object
		/// </summary>
		/// <returns>Trl collection</returns>
		protected internal override TrlCollection CreateTlrCollection()
		{
			TrlCollection trls = new TrlCollection();
			trls.Add(new TriggerPropertyTrl(Location + @"/PROPERTIES", Connection));
			// Both branches add the same dependency child, so connection types other than these
			// two get no dependency page.
			if (Connection.Type == DB2Constants.DTYPE_DB2) 
    				trls.Add(new TriggerDependencyTrl(Location + @"/DEPENDENCY", Connection));
			else if (Connection.Type == DB2Constants.DTYPE_DB2ZOS)
				trls.Add(new TriggerDependencyTrl(Location + @"/DEPENDENCY", Connection));

			trls.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));

			return trls;
		}
		#endregion

		#region Sql
		/// <summary>
		/// Shared by every script view and null until Init runs; calling CreateTriggerScriptTrl
		/// before Init assigns null to the view's Sql.
		/// </summary>
		private static Sql sqlTriggerScript;

		#endregion

		#region Factory
		/// <summary>
		/// Builds a script view that does not process in the background.
		/// </summary>
		public static ITrl CreateTriggerScriptTrl(string uri, IConnection conn, string description)
		{
			ShowListTrl trl = new ShowListTrl(uri, conn, ObjectScriptViewControl.CreateControlSqlScript, null);
			TrlParser parser = new TrlParser(uri);
			trl.Sql = sqlTriggerScript;
			trl.Name = GlobalString.Script;
			trl.Description = description;
			trl.HelpFile = Config.TOAD_HELP;
			trl.HelpTopic = "1010";
            // Name first, then schema, matching the placeholders in both script query variants.
            trl.Parameters = new object[] { parser.DatabaseObject, parser.Schema };
			trl.BackgroundProcessing = false;
            return trl;
		}

		/// <summary>
		/// The connection is ignored, so every connection gets the same topic.
		/// </summary>
		public static string GetHelpTopic(IConnection connection)
		{
			return "1003";
		}

		/// <summary>
		/// Maps codes to English words; unlike TriggerPropertyTrl, Valid has no V_INVALID entry,
		/// and inoperative shows as "Invalid".
		/// </summary>
		public static void DescribeTriggerColumns(FastTable dt)
		{
			TrlUtil.TranslateColumn(dt, Columns.TrigTime, new string[,]
				{
					{ DB2Constants.TD_AFTER, "After" },
					{ DB2Constants.TD_BEFORE, "Before" },
					{ DB2Constants.TD_INSTEAD, "Instead" }
				});
			TrlUtil.TranslateColumn(dt, Columns.TrigEvent, new string[,]
				{
					{ DB2Constants.TE_INSERT, "Insert" },
					{ DB2Constants.TE_DELETE, "Delete" },
					{ DB2Constants.TE_UPDATE, "Update" },
					{ DB2Constants.TE_MULTIPLE, "Multiple events" }
				});
			TrlUtil.TranslateColumn(dt, Columns.Granularity, new string[,]
				{
					{ DB2Constants.GR_STATEMENT, "Statement" },
					{ DB2Constants.GR_ROW, "Row" }
				});
			TrlUtil.TranslateColumn(dt, Columns.Valid, new string[,]
				{
					{ DB2Constants.V_VALID, "Valid" },
					{ DB2Constants.V_INOPERATIVE, "Invalid" }
				});
		}

		/// <summary>
		/// Initializes Trl object. Must be called from its DB2Provider 
		/// </summary>
		public static void Init()
		{
			sqlTriggerScript = new Sql(typeof(TriggerTrl),
				"ShowTriggerScript", "Show the script of the trigger", @"select text from syscat.triggers " +
				@" where trigname = ? and trigschema = ? for fetch only with UR", DB2Constants.DTYPE_DB2, DB2Constants.VERSION_8_1);
			// The z/OS variant returns every text row of the trigger in ascending seqno order.
			sqlTriggerScript.Add(
				@"select text from sysibm.systriggers " +
				@" where Name = ? and Schema = ?" +
				@" order by seqno asc " +
				@" for fetch only with UR", DB2Constants.DTYPE_DB2ZOS, DB2Constants.VERSION_8_1);
		}
		#endregion

		#region ITrl Members
		/// <summary>
		/// Trigger description
		/// </summary>
		public override string Description
		{
			get
			{
				// The description is rebuilt from Location on each read, and the setter below
				// discards any assigned value.
				TrlParser parser = new TrlParser(this.Location);
				return string.Format(GlobalString.Trigger + " {0}.{1}", parser.Schema, parser.DatabaseObject);
			}
			set
			{
			}
		}
		#endregion

		#region ITrlDrop Members
		/// <summary>
		/// Gets drop SQL
		/// </summary>
		/// <param name="optons">Drop options</param>
		/// <returns>Sql</returns>
		public string GetDropSql(object optons)
		{
			TrlParser parser = new TrlParser(this.Location);
            // Schema and trigger name are trimmed and quoted separately, then joined with a dot,
            // and the configured terminator is appended. The options argument is not used.
            return "DROP TRIGGER " + DB2TrlParser.DoubleQuote(parser.Schema.Trim()) + "." + DB2TrlParser.DoubleQuote(parser.DatabaseObject.Trim()) + DB2Settings.Instance.StatementTerminator;
		}
		#endregion

		#region ITrlDependencies Members
		public TrlCollection GetDependUses()
		{
		    // Each call builds a fresh dependency node at the "/DEPENDENCY" sub-location and
		    // forwards to it.
		    return (new TriggerDependencyTrl(Location + "/DEPENDENCY", Connection)).GetDependUses();
		}

		public TrlCollection GetDependUsedBy()
		{
		    return (new TriggerDependencyTrl(Location + "/DEPENDENCY", Connection)).GetDependUsedBy();
		}
		#endregion
		#region ITrlDropOption Members

		public object DropOptions
		{
			get
			{
				// No drop options exist for triggers, and GenerateSqlDropOptions returns this same
				// null.
				return null;
			}
		}

		public object GenerateSqlDropOptions
		{
			get { return DropOptions; }
		}

		#endregion
	}
}
