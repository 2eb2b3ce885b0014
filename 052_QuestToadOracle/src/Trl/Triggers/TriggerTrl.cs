/*
 * Represents one trigger node, filled from a trigger list row that supplies its attributes and
 * picks its tree image. It offers script, column and error child nodes, reads its source through a
 * TriggerSourceTrl, and builds DROP and RENAME statements from its URI. A static handler opens an
 * editor with a trigger snippet for writing a new trigger.
 */
using System;
using System.Text;
using Quest.FastData;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Editor;
using Quest.Toad.Gui;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.Triggers
{
	/// <summary>
	/// Summary description for TriggerTrl.
	/// </summary>
	internal sealed class TriggerTrl : ObjectTrl, ITrlSource, ITrlDrop, ICloneable, ITrlRename, ITrlCode
	{
		/// <summary>
		/// Kept so that Clone can rebuild a node from the same row.
		/// </summary>
		private FastRow dataRow;

		public TriggerTrl(string trl, TrlParser parser, IConnection conn, FastRow row)
			: base(trl, conn)
		{
			Name = parser.DatabaseObject;
			Description = Global.GetString("Trigger {0}", Name);
			ImageIndex = (int) (ImageListData.dbobject_trigger);
			dataRow = row;

			// Without a row, only the name, description and plain trigger image are set; all the
			// attributes below stay null or false.
			if (row != null)
			{
				owner = row["OWNER"].ToString().Trim();
				triggerName = row["TRIGGER_NAME"].ToString().Trim();
				triggerType = row["TRIGGER_TYPE"].ToString().Trim();
				triggeringEvent = row["TRIGGERING_EVENT"].ToString().Trim();
				tableOwner = row["TABLE_OWNER"].ToString().Trim();
				baseObjectType = row["BASE_OBJECT_TYPE"].ToString().Trim();
				tableName = row["TABLE_NAME"].ToString().Trim();
				columnName = row["COLUMN_NAME"].ToString().Trim();
				referencingNames = row["REFERENCING_NAMES"].ToString().Trim();
				whenClause = row["WHEN_CLAUSE"].ToString().Trim();
				// STATUS must equal VALID exactly. ENABLED must be 'true' or 'false', as the list
				// query's DECODE yields, or else bool.Parse throws.
				valid = (row["STATUS"].ToString().Equals("VALID"));
				enabled = bool.Parse(row["ENABLED"].ToString());
				triggerDescription = row["DESCRIPTION"].ToString().Trim();
				actionType = row["ACTION_TYPE"].ToString().Trim();
				triggerBody = row["TRIGGER_BODY"].ToString().Trim();

				bool hasDebugInfo = false;
				// An unparsable value leaves hasDebugInfo false.
				bool.TryParse(row["debuginfo"].ToString(), out hasDebugInfo);

				// Invalid takes precedence over disabled, and only a valid, enabled trigger gets a
				// type-specific image; an unknown base type keeps the plain trigger image.
				if (!valid)
				{
					ImageIndex = (int)ImageListData.dbobject_trigger_invalid;
				}
				else if (!enabled)
				{
					ImageIndex = (int)ImageListData.dbobject_trigger_disabled;
				}
				else
				{
					switch (baseObjectType)
					{
						case "DATABASE":
							ImageIndex = (int) ImageListData.dbobject_trigger_database;
							break;
						case "SCHEMA":
							ImageIndex = (int)ImageListData.dbobject_trigger_schema;
							break;
						case "TABLE":
							ImageIndex = (int)ImageListData.dbobject_trigger_table;
							break;
						case "VIEW":
						case "INSTEAD OF":
							ImageIndex = (int)ImageListData.dbobject_view;
							break;
					}

					// Without debug info, the type image is overlaid on the trigger image, e.g. a
					// valid, enabled TABLE trigger gets a composite of trigger and trigger_table.
					if (!hasDebugInfo)
					{
						ImageIndex = CompositeImageManager.CompositeImageIndex(new int[] { (int)ImageListData.dbobject_trigger, ImageIndex });
					}
				}

				// Debug info puts its marker over whatever image was chosen, including the invalid
				// and disabled ones.
				if (hasDebugInfo)
				{
					ImageIndex = CompositeImageManager.CompositeImageIndex(new int[] { (int)ImageListData.dbobject_debuginfo, ImageIndex });
				}
			}
		}


		public TriggerTrl(string trl, IConnection conn)
			: this(trl, new TrlParser(trl), conn, null)
		{
		}

		public TriggerTrl(string trl, IConnection conn, FastRow row)
			: this(trl, new TrlParser(trl), conn, row)
		{
		}

		/// <summary>
		/// Child nodes hang off this location under /COLUMNS, /ERRORS and /SCRIPT. The columns node
		/// takes the table owner and name read from the row, so both are null when no row was
		/// given.
		/// </summary>
		public override TrlCollection GetTrls()
		{
			return new TrlCollection(new ITrl[]{
												   new TriggerColumnsTrl(
													   this.Location + "/COLUMNS", this.tableOwner, this.tableName, this.Connection),
												   new TriggerErrorsTrl(
													   this.Location + "/ERRORS", this.Connection),
												   new TriggerSourceTrl(this.Location + "/SCRIPT", this.Connection)
											   });
		}

		#region Variables

		private string owner;
		private string triggerName;
		private string triggerType;
		private string triggeringEvent;
		private string triggerDescription;
		private string tableOwner;
		private string baseObjectType;
		private string tableName;
		private string columnName;
		private string referencingNames;
		private string whenClause;
		private bool valid;
		private bool enabled;
		private string actionType;
		private string triggerBody;
		#endregion

		#region Properties
		public string Owner
		{
			get { return owner; }
		}

		public string TriggerName
		{
			get { return triggerName; }
		}

		public string TriggerType
		{
			get { return triggerType; }
		}

		public string TriggeringEvent
		{
			get { return triggeringEvent; }
		}

		public string TriggerDescription
		{
			get { return triggerDescription; }
		}

		public string TableOwner
		{
			get { return tableOwner; }
		}

		public string BaseObjectType
		{
			get { return baseObjectType; }
		}

		public string TableName
		{
			get { return tableName; }
		}

		public string ColumnName
		{
			get { return columnName; }
		}

		public string ReferencingNames
		{
			get { return referencingNames; }
		}

		public string WhenClause
		{
			get { return whenClause; }
		}

		public bool Valid
		{
			get { return valid; }
		}

		public bool Enabled
		{
			get { return enabled; }
		}

		public string ActionType
		{
			get { return actionType; }
		}

		public string TriggerBody
		{
			get { return triggerBody; }
		}
		#endregion

		/// <summary>
		/// Opens an editor seeded with the TriggerBody snippet. From the object palette it uses the
		/// palette's connection and current schema, and from the main form the connection's default
		/// schema; any other sender does nothing.
		/// </summary>
		public static void CreateTrigger(object sender, ITrl[] trls)
		{
			ObjectPaletteControl ctl = sender as ObjectPaletteControl;
			if (ctl != null)
			{
				EditorForm editor = new EditorForm();
				editor.InsertSnippet("TriggerBody");
				editor.Connection = ctl.Connection;
				editor.SelectedDatabase = ctl.CurrentSchema;
				Global.MainForm.AddDocument(editor);
			}
			else
			{
				MainForm mainForm = sender as MainForm;
				if (mainForm != null)
				{
					EditorForm editor = new EditorForm();
					editor.InsertSnippet("TriggerBody");
					editor.Connection = mainForm.Connection;
					editor.SelectedDatabase = mainForm.Connection.DefaultSchema;
					Global.MainForm.AddDocument(editor);
				}
			}
		}

		public string Source
		{
			get
			{
				// A new source node is built on each read, so nothing is cached on this node.
				TriggerSourceTrl trl = new TriggerSourceTrl(this.Location + "/SCRIPT", this.Connection);
				return trl.Source;
			}
		}

		public string RecreateSource
		{
			get
			{
				return this.Source;
			}
		}
		

		#region ITrlDrop Members

		/// <summary>
		/// The schema and name come from the URI and are double-quoted, e.g. HR and T1 give DROP
		/// TRIGGER "HR"."T1".
		/// </summary>
		public string GetDropSql(object options)
		{
			TrlParser parser = new TrlParser(this);
			StringBuilder sb = new StringBuilder();
			sb.Append("DROP TRIGGER \"");
			sb.Append(parser.Schema);
			sb.Append("\".\"");
			sb.Append(parser.DatabaseObject);
			sb.Append("\"");
			return sb.ToString();
		}

		public ITrl[] GetDropExtraTrls(object options)
		{
			return null;
		}

		#endregion

		#region ICloneable Members

		public object Clone()
		{
			// The clone shares the same row, so its attributes and image match this node's.
			return new TriggerTrl(this.Location, this.Connection, dataRow);
		}

		#endregion

		#region ITrlRename Members

		public string GetRenameSQL(string newName)
		{
			TrlParser tp = new TrlParser(this.Location);
			// Only the trigger names go through QuoteSql; the schema is inserted as is, and the
			// statement ends with a semicolon.
			return "ALTER TRIGGER " + tp.Schema + "." + Oracle.Doe.Utils.DoeUtils.QuoteSql(tp.DatabaseObject) + " RENAME TO " + Oracle.Doe.Utils.DoeUtils.QuoteSql(newName) + ";";
		}

		public ITrl GetRenamedTrl(string newName)
		{
			// The renamed node is built without a row, so its attribute properties stay empty.
			TrlParser tp = new TrlParser(this);
			tp.DatabaseObject = newName;
			return new TriggerTrl(tp.ToString(), this.Connection);
		}

		#endregion

		#region ITrlCode Members

		public string Language
		{
			get
			{
				return "JDWP";
			}
		}

		public bool CanDebugInformation()
		{
			return true;
		}

		public string TextFromServer
		{
			get
			{
				return this.Source;
			}
		}

		#endregion
	}
}
