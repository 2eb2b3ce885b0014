/*
 * Lists the triggers of either one table or a whole schema and turns each result row into a
 * TriggerTrl child node. The constructor picks the query and its parameters from the parsed URI
 * type, Init registers the four query texts, and EncapsulateData picks the cache kind. For table
 * lists, Done then points the cache at the location of every child trigger. Show returns a trigger
 * view control bound to this node, and the remaining members supply help, caption and image
 * values.
 */
using System;
using System.Collections.Specialized;
using Quest.Toad.Cache;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Filter;
using Quest.Toad.Trl;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Editor;
using Quest.Toad.Extensibility;
using Quest.Toad.Gui;
using Quest.Toad.Oracle.Filter;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Properties;
using Quest.Toad.Util;
using Quest.Toad.Oracle.Dov;
using Quest.Toad.ActionManagement;

namespace Quest.Toad.Oracle.Trl.Triggers
{
	/// <summary>
	/// Summary description for TriggerListTrl.
	/// </summary>
	public sealed class TriggerListTrl : FilteredSqlTrl, ITrlHelpTopic, ITrlListSource, ITrlShowExtended, ITrlShow, ITrlImages
	{
		private static readonly Sql ListTableTriggers = new Sql(
			typeof(TriggerListTrl),
			"ListTableTriggers",
			"List available triggers for a specific table.");

		/// <summary>
		/// The DECODEs turn the trigger status and the debug info into the literal strings 'true'
		/// or 'false', which TriggerTrl reads back with bool.Parse and bool.TryParse. A missing
		/// trigger status counts as DISABLED and a missing probe entry as 'F'. The double-braced
		/// markers stay literal because these strings never pass through String.Format.
		/// </summary>
		private static string listTriggersALL = "Select {{Count(Start)}} TRIGGER_NAME, TRIGGER_TYPE, a.STATUS, DECODE(NVL (b.status, 'DISABLED'), 'ENABLED', 'true', 'DISABLED', 'false') \"ENABLED\", TRIGGERING_EVENT, TABLE_OWNER, BASE_OBJECT_TYPE, NVL(TABLE_NAME, ' ') \"TABLE_NAME\", NVL(COLUMN_NAME, ' ') \"COLUMN_NAME\", REFERENCING_NAMES, NVL(WHEN_CLAUSE, ' ') \"WHEN_CLAUSE\", DESCRIPTION, ACTION_TYPE, b.OWNER, TRIGGER_BODY, DECODE(NVL ((select NVL(c.debuginfo, 'F') from sys.all_probe_objects c where c.object_id = a.object_id), 'F'), 'T', 'true', 'F', 'false') debuginfo {{Count(End)}} from sys.ALL_objects a, sys.ALL_triggers b where a.OWNER = :f1 and a.object_type='TRIGGER' and a.object_name=b.trigger_name {{Filter}} and a.owner=b.owner";
		private static string listTriggersDBA = "Select {{Count(Start)}} TRIGGER_NAME, TRIGGER_TYPE, a.STATUS, DECODE(NVL (b.status, 'DISABLED'), 'ENABLED', 'true', 'DISABLED', 'false') \"ENABLED\", TRIGGERING_EVENT, TABLE_OWNER, BASE_OBJECT_TYPE, NVL(TABLE_NAME, ' ') \"TABLE_NAME\", NVL(COLUMN_NAME, ' ') \"COLUMN_NAME\", REFERENCING_NAMES, NVL(WHEN_CLAUSE, ' ') \"WHEN_CLAUSE\", DESCRIPTION, ACTION_TYPE, b.OWNER, TRIGGER_BODY, DECODE(NVL ((select NVL(c.debuginfo, 'F') from sys.all_probe_objects c where c.object_id = a.object_id), 'F'), 'T', 'true', 'F', 'false') debuginfo {{Count(End)}} from sys.DBA_objects a, sys.DBA_triggers b where a.OWNER = :f1 and a.object_type='TRIGGER' and a.object_name=b.trigger_name {{Filter}} and a.owner=b.owner";
		/// <summary>
		/// The table variants add b.table_name = :f2 and so need a second parameter.
		/// </summary>
		private static string listTableTriggersALL = "Select {{Count(Start)}} TRIGGER_NAME, TRIGGER_TYPE, a.STATUS, DECODE(NVL (b.status, 'DISABLED'), 'ENABLED', 'true', 'DISABLED', 'false') \"ENABLED\", TRIGGERING_EVENT, TABLE_OWNER, BASE_OBJECT_TYPE, NVL(TABLE_NAME, ' ') \"TABLE_NAME\", NVL(COLUMN_NAME, ' ') \"COLUMN_NAME\", REFERENCING_NAMES, NVL(WHEN_CLAUSE, ' ') \"WHEN_CLAUSE\", DESCRIPTION, ACTION_TYPE, b.OWNER, TRIGGER_BODY, DECODE(NVL ((select NVL(c.debuginfo, 'F') from sys.all_probe_objects c where c.object_id = a.object_id), 'F'), 'T', 'true', 'F', 'false') debuginfo {{Count(End)}} from sys.ALL_objects a, sys.ALL_triggers b where a.OWNER = :f1 and b.table_name = :f2 and a.object_type='TRIGGER' and a.object_name=b.trigger_name {{Filter}} and a.owner=b.owner";
		private static string listTableTriggersDBA = "Select {{Count(Start)}} TRIGGER_NAME, TRIGGER_TYPE, a.STATUS, DECODE(NVL (b.status, 'DISABLED'), 'ENABLED', 'true', 'DISABLED', 'false') \"ENABLED\", TRIGGERING_EVENT, TABLE_OWNER, BASE_OBJECT_TYPE, NVL(TABLE_NAME, ' ') \"TABLE_NAME\", NVL(COLUMN_NAME, ' ') \"COLUMN_NAME\", REFERENCING_NAMES, NVL(WHEN_CLAUSE, ' ') \"WHEN_CLAUSE\", DESCRIPTION, ACTION_TYPE, b.OWNER, TRIGGER_BODY, DECODE(NVL ((select NVL(c.debuginfo, 'F') from sys.all_probe_objects c where c.object_id = a.object_id), 'F'), 'T', 'true', 'F', 'false') debuginfo {{Count(End)}} from sys.DBA_objects a, sys.DBA_triggers b where a.OWNER = :f1 and b.table_name = :f2 and a.object_type='TRIGGER' and a.object_name=b.trigger_name {{Filter}} and a.owner=b.owner";
		
		public override Type FilterInfoType
		{
			get { return typeof(TriggerFilterInfo); }
		}

		public static void Init() 
		{
			// The schema-wide queries go into the shared ListTriggers entry, and the table-scoped
			// ones into this class's own entry.
			Db.CommonSql.ListTriggers.Add(listTriggersDBA, "Oracle", "8.1", "DBA");
			Db.CommonSql.ListTriggers.Add(listTriggersALL, "Oracle", "8.1", "NONDBA");
			ListTableTriggers.Add(listTableTriggersDBA, "Oracle", "8.1", "DBA");
			ListTableTriggers.Add(listTableTriggersALL, "Oracle", "8.1", "NONDBA");
		}

		public TriggerListTrl(string trl, TrlParser parser, IConnection conn)
			: base(trl, conn)
		{
			Name = Global.GetString("Triggers");

			// Joins the localized name and the schema, e.g. name Triggers and schema HR give
			// 'Triggers HR'.
			Description = string.Format("{0} {1}", Name, parser.Schema);
			
			// Only a TABLE URI binds a table name; any other type lists all triggers owned by the
			// schema.
			if (parser.Type == "TABLE")
			{
				Parameters = new object[] { parser.Schema, parser.DatabaseObject };
				Sql = ListTableTriggers;
			}
			else
			{
				Parameters = new object[] { parser.Schema };
				Sql = Db.CommonSql.ListTriggers;
			}
		}

		public TriggerListTrl(string trl, IConnection conn)
			: this(trl, new TrlParser(trl), conn)
		{
		}

		protected override void Done(object sender, EventArgs args)
		{
			// Only table-scoped lists get a FollowChildCache from EncapsulateData, so other types
			// go straight to base.Done.
			if (Parser.Type == "TABLE")
			{
				// The cache stays locked while its listen paths are set, and the finally block
				// releases it even if building the list throws.
				ILiveCache cache = Quest.Toad.Cache.LiveCache.FindAndLockCache(this);
				FollowChildCache followCache = cache as FollowChildCache;

				if (cache != null)
				{
					try
					{
						if (followCache != null)
						{
							FastTable table = this.FastTable;
							if (table != null)
							{
								StringCollection listen = new StringCollection();

								// Each row yields a temporary child node only to read its
								// Location; the node is disposed right afterwards if it implements
								// IDisposable.
								foreach (FastRow row in table.Rows)
								{
									ITrl trl = this.CreateTrl(row);
									if (trl != null)
									{
										listen.Add(trl.Location);
									}

									IDisposable disp = trl as IDisposable;

									if (disp != null)
										disp.Dispose();
								}

								string[] toListen = new string[listen.Count];
								listen.CopyTo(toListen, 0);

								// Replaces the cache's listen paths with one location per trigger
								// row; an empty table gives an empty array.
								followCache.SetListenPaths(toListen);
							}
						}
					}
					finally
					{
						cache.Release();
					}
				}
			}
			base.Done(sender, args);			
		}

		protected override object EncapsulateData(object data)
		{
			// Table lists use FollowChildCache so that Done can attach child paths; other lists
			// use DBObjectLiveCache.
			if (Parser.Type == "TABLE")
				return new FollowChildCache(this, data);
			else
				return new DBObjectLiveCache(this, data);
		}

		internal static ITrl CreateTrl(ITrl parent, FastRow row)
		{
			// Table parent: the URI is rebuilt with type TRIGGER and named by the row's owner and
			// trigger name, with type, status and enabled kept as extra parts.
			if (parent.Parser.Type == "TABLE")
			{
				TrlParser p = new TrlParser(parent);
				p.Type = "TRIGGER";
				p.Schema = (string)row["OWNER"];
				p.DatabaseObject = (string)row["TRIGGER_NAME"];
				p.Extra = new string[] { (string)row["TRIGGER_TYPE"], (string)row["STATUS"], (string)row["ENABLED"] };

				return new TriggerTrl(p.Trl, parent.Connection, row);
			}
			else
			{
				// Schema parent: name, type, status and enabled, each passed through
				// TrlParser.Encode, are appended to the parent location, e.g. location L gives
				// L/NAME/TYPE/STATUS/ENABLED.
				return new TriggerTrl(string.Format("{0}/{1}/{2}/{3}/{4}", parent.Location, TrlParser.Encode(row["TRIGGER_NAME"]),
						TrlParser.Encode(row["TRIGGER_TYPE"]), TrlParser.Encode(row["STATUS"]), TrlParser.Encode(row["ENABLED"])),
					parent.Connection, row);
			}
		}

		protected override ITrl CreateTrl(FastRow row)
		{
			return CreateTrl(this, row);
		}
		#region Non Sql

		public string HelpTopic
		{
			get { return string.Empty; }
		}

		public string HelpFile
		{
			get { return string.Empty; }
		}

		public bool Sources
		{
			get { return true; }
		}

		public string DeeperTrlLocation
		{
			get { return null; }
		}

		#endregion
		public string Caption
		{
			get { return this.Description; }
		}

		public Control Show(Control previous)
		{
			// Reuses the previous control when it is already a TableTriggerViewControl and
			// otherwise creates one; in both cases the control is rebound to this node.
			TableTriggerViewControl oldTrig = previous as TableTriggerViewControl;
			if (oldTrig == null)
			{				
				oldTrig = new TableTriggerViewControl();
			}
			oldTrig.Trl = this;
			ContainerControl cc = oldTrig as ContainerControl;
			// Only a newly created control gets a SimpleExtensible attached with this node's
			// connection; a reused control is returned as is.
			if (oldTrig != previous)
			{
				if ((cc != null) && (oldTrig != null))
				{
					SimpleExtensible se = new SimpleExtensible(cc, this.Connection);
				}
			}
			return oldTrig;
		}

		/// <summary>
		/// The parameterless Show always passes null and so always builds a new control.
		/// </summary>
		Control ITrlShow.Show() { return this.Show(null); }

		#region ITrlImages

		public int ImageIndex
		{
			get { return (int)ImageListData.dbobject_trigger; }
		}

		public int SelectedImageIndex
		{
			get { return this.ImageIndex; }
		}

		public int StateImageIndex
		{
			get { return -1; }
		}
		#endregion
	}
}
