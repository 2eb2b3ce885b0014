/*
 * Builds the CREATE OR REPLACE TRIGGER script for an Oracle trigger from a TriggerFireProperties
 * object that is edited in a property grid, a name/schema control and a body editor. Initialize
 * seeds those properties in one of three ways: from a table, view or schema picked in the UI
 * (createFromObject), from an existing trigger decoded by the Parse* helpers, or left empty for a
 * new trigger. GetScript copies the name and schema back from the name control and validates them,
 * then joins the clauses in a fixed order: header, timing and events, ON target, REFERENCING, FOR
 * EACH ROW, WHEN, body, and an ALTER TRIGGER ENABLE/DISABLE statement. Problems are collected as
 * ScriptErrors rather than stopping generation. The editor's text-changed handler keeps
 * properties.Body in step with the body page.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraBars;

using Quest.Toad.ActionManagement;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Oracle.Trl;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Oracle.Trl.Triggers;
using Quest.Toad.Oracle.Trl.Users;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Notification;
using Quest.Toad.Oracle.Trl.Views;

namespace Quest.Toad.Oracle.Doe.Trigger {
	/// <summary>
	/// Summary description for TriggerEditForm.
	/// </summary>
	public sealed class TriggerEditForm : OracleDoeForm {
		/// <summary>
		/// Copy of the loaded trigger's settings, taken only when an existing trigger is opened;
		/// CheckForErrors compares the name against it in create-like mode.
		/// </summary>
		private TriggerFireProperties originalProperties;
		/// <summary>
		/// Live settings shown in the property grid; every clause builder reads from this object.
		/// </summary>
		private TriggerFireProperties properties;
		private System.ComponentModel.IContainer components;

		private DoePageControl doePageControlFireControl;
		private LivePropertyGrid livePropertyGridFireControl;
		private DoePageControl doePageControlBody;
		private Quest.Toad.Editor.EditorControl editorControl;
		private Quest.Toad.Oracle.Doe.Common.OracleNameSchemaControl nameSchemaControl;
		private System.Windows.Forms.Panel panelNameSchema;
		private System.Windows.Forms.ErrorProvider errorProvider;
		/// <summary>
		/// Set by CreateFromObject right after the form is built; Initialize then seeds the ON
		/// target from the selected object instead of loading a trigger.
		/// </summary>
		private bool createFromObject;

		/// <summary>
		/// DatabaseType is the trigger enum's name, and the error-context handler lets a selected
		/// script error focus its control.
		/// </summary>
		public TriggerEditForm() {
			InitializeComponent();
			DatabaseType = ToadObjectType.Trigger.ToString();
			SelectErrorContext += new SelectErrorContextHandler(TriggerEditForm_SelectErrorContext);
			this.ActiveControl = nameSchemaControl;
		}

		/// <summary>
		/// Only acts when the error's extra context is a Control: that control gets the error icon
		/// and focus. Null or non-control contexts are ignored.
		/// </summary>
		private void TriggerEditForm_SelectErrorContext(object sender, SelectErrorContextArgs args) {
			if (args.Context.ExtraContext != null) {
				Control control = args.Context.ExtraContext as Control;
				if (control != null) {
					errorProvider.SetError(control, args.ScriptError.Description);
					control.Select();
				}
			}
		}

		/// <summary>
		/// Schema comes from the form's Trl in all modes. In create-from-object mode the base type
		/// follows the selected object's kind, and any other kind leaves the default. For an
		/// existing trigger the properties are loaded first and then cloned, so originalProperties
		/// keeps the stored name before a create-like copy blanks it.
		/// </summary>
		protected override void Initialize() {
			properties = new TriggerFireProperties(Connection);
			TrlParser parser = new TrlParser(Trl);
			properties.Schema = DoeUtils.CreateSchemaTrl(Trl, parser.Schema);
			nameSchemaControl.Trl = Trl;

			if (createFromObject) {
				properties.TriggerOnSchema = DoeUtils.CreateSchemaTrl(Trl, parser.Schema);
				if (Trl is TableTrl) {
					properties.BaseObjectType = TriggerOnEnum.Table;
					properties.TriggerOnTable = Trl as TableTrl;
				} else if (Trl is ViewTrl) {
					properties.BaseObjectType = TriggerOnEnum.View;
					properties.TriggerOnView = Trl as ViewTrl;
				} else if (Trl is SchemaTrl) {
					properties.BaseObjectType = TriggerOnEnum.Schema;
				}
			} else if (!IsCreate) {
				LoadExistingTrigger(Trl as TriggerTrl);
				originalProperties = properties.Clone() as TriggerFireProperties;
				properties.AlteringTrigger = !IsCreateLike;

				// A create-like copy starts with no name, so the user must type a new one, which
				// CheckForErrors requires to differ from the original.
				if (IsCreateLike) {
					properties.Name = "";
					nameSchemaControl.ObjectName = "";
				}
			}
			// Keeps DatabaseObject following the trigger name as the grid edits it.
			properties.PropertiesUpdated += new EventHandler(properties_PropertiesUpdated);
			livePropertyGridFireControl.SelectedObject = properties;
			RegisterObject(properties);

			editorControl.Connection = Connection;
			editorControl.SelectedDatabase = "";
			// Every edit in the body editor is copied into properties.Body by
			// Editor_DocumentTextChanged.
			editorControl.Editor.DocumentTextChanged += new ActiproSoftware.SyntaxEditor.DocumentModificationEventHandler(Editor_DocumentTextChanged);

			livePropertyGridFireControl.HelpVisible = true;
			nameSchemaControl.SchemaControl.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
		}

		#region ScriptInfo Generation

		/// <summary>
		/// Old error icons are cleared first. The name and schema are read from the name control
		/// because the grid does not hold them. Validation errors are added to retval, but the
		/// script is still built and returned with them. For example, a row-level table trigger
		/// gives "CREATE OR REPLACE TRIGGER s.t", then "BEFORE INSERT OR UPDATE", "ON s.emp", "FOR
		/// EACH ROW", the body, and "ALTER TRIGGER s.t ENABLE;".
		/// </summary>
		public override ScriptInfo GetScript() {
			errorProvider.Clear();

			ScriptInfo retval = new ScriptInfo();
			properties.Name = nameSchemaControl.ObjectName;
			properties.Schema = DoeUtils.CreateSchemaTrl(Trl, nameSchemaControl.ObjectSchema);

			CheckForErrors(retval);
			NotificationInfo notificationInfo;
			// Only the notification kind depends on IsCreate; the statement is CREATE OR REPLACE
			// in both cases.
			if (IsCreate)
				notificationInfo = new NotificationInfo(ObjectActivity.CreateSchemaObject, Trl);
			else
				notificationInfo = new NotificationInfo(ObjectActivity.AlterSchemaObject, Trl);

			notificationInfo.Append(string.Format("CREATE OR REPLACE TRIGGER {0}.{1}\n", DoeUtils.SchemaName(properties.Schema),
					DoeUtils.QuoteSql(properties.Name)));

			notificationInfo.Append(FireTypeString(retval));
			notificationInfo.Append(FireOn(retval));
			notificationInfo.Append(Referencing(retval));
			notificationInfo.Append(ForEach());
			notificationInfo.Append(WhenClause());
			notificationInfo.Append(Body());
			notificationInfo.Append(Enable());
			retval.NotificationInfo.Add(notificationInfo);
			return retval;
		}

		/// <summary>
		/// Checks run independently, and each failing one adds an error and an icon on its control.
		/// If both name checks fire, the second description replaces the first on NameControl.
		/// </summary>
		private void CheckForErrors(ScriptInfo script) {
			if (String.IsNullOrEmpty(properties.Name)) {
				ScriptError error = new ScriptError(Global.GetString("Missing Name"),
						Global.GetString("You need to enter a name"), doePageControlFireControl, nameSchemaControl, nameSchemaControl.NameControl);
				script.Errors.Add(error);
				errorProvider.SetError(nameSchemaControl.NameControl, error.Description);
			}
			if(properties.Schema == null) {
				ScriptError error = new ScriptError(Global.GetString("Missing Schema"),
						Global.GetString("You need to enter a schema"), doePageControlFireControl, nameSchemaControl, nameSchemaControl.SchemaControl);
				script.Errors.Add(error);
				errorProvider.SetError(nameSchemaControl.SchemaControl, error.Description);
			}
			if (IsCreateLike && properties.Name == originalProperties.Name) {
				ScriptError error = new ScriptError(Global.GetString("Same Name"),
						Global.GetString("You need to enter a different name"), doePageControlFireControl, nameSchemaControl, nameSchemaControl.NameControl);
				script.Errors.Add(error);
				errorProvider.SetError(nameSchemaControl.NameControl, error.Description);
			}
		}

		/// <summary>
		/// Enabled state is set by a separate ALTER TRIGGER statement that is always appended after
		/// the body, preceded by a blank line.
		/// </summary>
		private string Enable() {
			string sql = "\nALTER TRIGGER {0}.{1} {2};\n";
			if (properties.Enabled)
				return string.Format(sql, DoeUtils.SchemaName(properties.Schema), DoeUtils.QuoteSql(properties.Name), "ENABLE");
			else
				return string.Format(sql, DoeUtils.SchemaName(properties.Schema), DoeUtils.QuoteSql(properties.Name), "DISABLE");
		}

		/// <summary>
		/// An empty body first gets the TriggerBody snippet inserted into the editor; retval is
		/// then whatever properties.Body holds afterwards, as updated from the editor's
		/// text-changed handler.
		/// </summary>
		private string Body() {
			string retval;

			if (string.IsNullOrEmpty(properties.Body)) {
				editorControl.InsertSnippet("TriggerBody");
				retval = properties.Body;
			} else {
				// A CALL action body is a single call target, so the keyword is prefixed here,
				// e.g. "p(1)" becomes "CALL p(1)".
				if (properties.TriggerActionType == TriggerActionTypeEnum.Call)
					retval = string.Format("CALL {0}", properties.Body);
				else
					retval = properties.Body;
			}

			// Trims the text and ensures exactly one trailing semicolon plus a newline: "  x := 1
			// " becomes "x := 1;\n" and "NULL;" becomes "NULL;\n". A null or empty result is
			// returned unchanged.
			if (!string.IsNullOrEmpty(retval)) {
				retval = retval.Trim();
				string extra = "";
				if (!retval.EndsWith(";"))
					extra = ";";
				retval = string.Format("{0}{1}\n", retval, extra);
			}

			return retval;
		}

		/// <summary>
		/// A non-empty condition c becomes three lines: "WHEN (", eight spaces then c, and "
		/// )". A null or empty condition gives no clause.
		/// </summary>
		private string WhenClause() {
			if (properties.WhenClause != null && properties.WhenClause.Length > 0) {
				StringBuilder retval = new StringBuilder();

				retval.AppendLine("WHEN (");
				retval.AppendLine("        " + properties.WhenClause);
				retval.AppendLine("     )");

				return retval.ToString();
			} else {
				return "";
			}
		}

		/// <summary>
		/// View and nested-table triggers always get FOR EACH ROW, table triggers only when
		/// TriggerForEach is Row, and schema or database triggers never.
		/// </summary>
		private string ForEach() {
			if (properties.BaseObjectType == TriggerOnEnum.Table
					|| properties.BaseObjectType == TriggerOnEnum.View
					|| properties.BaseObjectType == TriggerOnEnum.NestedTableOfView) {
				if ((properties.BaseObjectType == TriggerOnEnum.Table && properties.TriggerForEach == TriggerForEachEnum.Row)
						|| properties.BaseObjectType == TriggerOnEnum.View || properties.BaseObjectType == TriggerOnEnum.NestedTableOfView)
					return "FOR EACH ROW\n";
			}

			return "";
		}

		/// <summary>
		/// Aliases are emitted only for row-level triggers on a table, view or nested table. A
		/// blank/filled mismatch adds a grid error naming the blank alias and emits no clause.
		/// </summary>
		private string Referencing(ScriptInfo script) {
			string retval = "";

			if (properties.TriggerForEach == TriggerForEachEnum.Row) {
				if (properties.BaseObjectType == TriggerOnEnum.Table
						|| properties.BaseObjectType == TriggerOnEnum.View
						|| properties.BaseObjectType == TriggerOnEnum.NestedTableOfView) {

					switch (properties.BaseObjectType) {
						case TriggerOnEnum.Table:
						case TriggerOnEnum.View:
							// An alias pair is emitted only when both are given and at least one
							// differs from its default. Default or empty pairs produce no clause
							// and no error.
							if (properties.NewAs.Length > 0 && properties.OldAs.Length > 0
									&& (properties.NewAs != TriggerFireProperties.NewAsDefault
									|| properties.OldAs != TriggerFireProperties.OldAsDefault)) {
								retval = string.Format("REFERENCING NEW AS {0} OLD AS {1}\n", properties.NewAs, properties.OldAs);
							} else if (properties.NewAs.Length > 0 && properties.OldAs.Length == 0) {
								script.Errors.Add(new ScriptError(Global.GetString("Missing Reference"),
										Global.GetString("Both references must be entered or blank"), doePageControlFireControl,
										livePropertyGridFireControl, "OldAs"));
							} else if (properties.NewAs.Length == 0 && properties.OldAs.Length > 0) {
								script.Errors.Add(new ScriptError(Global.GetString("Missing Reference"),
										Global.GetString("Both references must be entered or blank"), doePageControlFireControl,
										livePropertyGridFireControl, "NewAs"));
							}

							break;
						case TriggerOnEnum.NestedTableOfView:
							// A nested table takes three aliases. A clause is emitted only when
							// all three are given and one differs from its default; when some but
							// not all are filled, an error is raised.
							if (properties.NewAs.Length > 0 && properties.OldAs.Length > 0
									&& properties.ParentAs.Length > 0
									&& (properties.NewAs != TriggerFireProperties.NewAsDefault
									|| properties.OldAs != TriggerFireProperties.OldAsDefault
									|| properties.ParentAs != TriggerFireProperties.ParentAsDefault)) {
								retval = string.Format("REFERENCING NEW AS {0} OLD AS {1} PARENT AS {2}\n", properties.NewAs,
										properties.OldAs, properties.ParentAs);
							} else if ((properties.NewAs.Length > 0 && properties.OldAs.Length == 0 && properties.ParentAs.Length == 0)
									|| (properties.NewAs.Length == 0 && properties.OldAs.Length > 0 && properties.ParentAs.Length == 0)
									|| (properties.NewAs.Length == 0 && properties.OldAs.Length == 0 && properties.ParentAs.Length > 0)
									|| (properties.NewAs.Length > 0 && properties.OldAs.Length > 0 && properties.ParentAs.Length == 0)
									|| (properties.NewAs.Length > 0 && properties.OldAs.Length == 0 && properties.ParentAs.Length > 0)
									|| (properties.NewAs.Length == 0 && properties.OldAs.Length > 0 && properties.ParentAs.Length > 0)) {
								// The reported property is OldAs if blank, else ParentAs if blank,
								// else NewAs. For example, NewAs "N", OldAs "" and ParentAs "P"
								// report "OldAs".
								string property = "NewAs";
								if (properties.OldAs.Length == 0)
									property = "OldAs";
								else if (properties.ParentAs.Length == 0)
									property = "ParentAs";
								script.Errors.Add(new ScriptError(Global.GetString("Missing Reference"),
										Global.GetString("All references must be entered or blank"), doePageControlFireControl,
										livePropertyGridFireControl, property));
							}
							break;
					}
				}
			}
			return retval;
		}

		/// <summary>
		/// property is set before each format call, so a NullReferenceException while formatting
		/// becomes a Required Field error on that grid property, and an empty clause is returned.
		/// Other exceptions propagate. A nested table gives "ON NESTED TABLE col OF schema.view".
		/// </summary>
		private string FireOn(ScriptInfo script) {
			string retval = "";
			string property = "";

			try {
				switch (properties.BaseObjectType) {
					case TriggerOnEnum.Table:
						property = "TriggerOnTable";
						retval = string.Format("ON {0}.{1}\n", DoeUtils.SchemaName(properties.TriggerOnSchema),
								DoeUtils.ObjectName(properties.TriggerOnTable));
						break;
					case TriggerOnEnum.View:
						property = "TriggerOnView";
						retval = string.Format("ON {0}.{1}\n", DoeUtils.SchemaName(properties.TriggerOnSchema),
								DoeUtils.ObjectName(properties.TriggerOnView));
						break;
					case TriggerOnEnum.NestedTableOfView:
						property = "TriggerOnNestedTableColumn";
						retval = string.Format("ON NESTED TABLE {0} OF {1}.{2}\n",
							DoeUtils.ObjectName(properties.TriggerOnNestedTableColumn), DoeUtils.SchemaName(properties.TriggerOnSchema),
							DoeUtils.ObjectName(properties.TriggerOnViewWithNestedTables));
						break;
					case TriggerOnEnum.Database:
						property = "BaseObjectType";
						retval = "ON DATABASE\n";
						break;
					case TriggerOnEnum.Schema:
						property = "TriggerOnSchema";
						retval = string.Format("ON {0}.SCHEMA\n", DoeUtils.SchemaName(properties.TriggerOnSchema));
						break;
				}
			} catch (NullReferenceException) {
				script.Errors.Add(new ScriptError(Global.GetString("Required Field"),
						Global.GetString("A required field is empty"), doePageControlFireControl, livePropertyGridFireControl, property));
			} catch {
				throw;
			}
			return retval;
		}


		/// <summary>
		/// Adds the separator only after an event already written, so the first event has no
		/// leading OR.
		/// </summary>
		private static void AddOr(StringBuilder fireType) {
			if (fireType.Length > 0) {
				fireType.Append(" OR ");
			}
		}

		/// <summary>
		/// Builds the timing word plus the OR-joined event list. Events are emitted in the fixed
		/// order of the checks below, not in the order they were ticked. If no event is emitted, an
		/// error names the first property of the group.
		/// </summary>
		private string FireTypeString(ScriptInfo script) {
			StringBuilder fireType = new StringBuilder();

			string whenString = "";
			switch (properties.BaseObjectType) {
				case TriggerOnEnum.Table:
				case TriggerOnEnum.Database:
				case TriggerOnEnum.Schema:
					// The TriggerWhen value's name is uppercased, e.g. Before becomes "BEFORE".
					whenString = properties.TriggerWhen.ToString().ToUpper();
					break;
				case TriggerOnEnum.View:
				case TriggerOnEnum.NestedTableOfView:
					whenString = "INSTEAD OF";
					break;
				default:
					script.Errors.Add(new ScriptError(Global.GetString("Missing Fire When"),
						Global.GetString("You need to select a Fire When property"), doePageControlFireControl, livePropertyGridFireControl, "TriggerWhen"));
					break;
			}

			string property = "";
			switch (properties.BaseObjectType) {
				case TriggerOnEnum.Table:
				case TriggerOnEnum.View:
				case TriggerOnEnum.NestedTableOfView:
					property = "Delete";
					if (properties.Delete)
						fireType.Append("DELETE");
					if (properties.Insert) {
						AddOr(fireType);
						fireType.Append("INSERT");
					}
					if (properties.Update) {
						AddOr(fireType);
						fireType.Append("UPDATE");
					}
					break;
				case TriggerOnEnum.Schema:
				case TriggerOnEnum.Database:
					// Database events depend on timing: BEFORE allows LOGOFF and SHUTDOWN, AFTER
					// allows STARTUP, SERVERERROR and LOGON. With neither timing, property stays
					// empty.
					if (properties.TriggerOnEvent == TriggerOnEventEnum.Database) {
						if (properties.TriggerWhen == TriggerWhenEnum.Before) {
							property = "Logoff";
							if (properties.Logoff)
								fireType.Append("LOGOFF");
							if (properties.Shutdown) {
								AddOr(fireType);
								fireType.Append("SHUTDOWN");
							}
						}
						if (properties.TriggerWhen == TriggerWhenEnum.After) {
							property = "Startup";
							if (properties.Startup) {
								AddOr(fireType);
								fireType.Append("STARTUP");
							}
							if (properties.ServerError) {
								AddOr(fireType);
								fireType.Append("SERVERERROR");
							}
							if (properties.Logon) {
								AddOr(fireType);
								fireType.Append("LOGON");
							}
						}
						// SUSPEND is added whatever the timing.
						if (properties.Suspend) {
							AddOr(fireType);
							fireType.Append("SUSPEND");
						}
					} else {
						property = "Alter";
						if (properties.Alter)
							fireType.Append("ALTER");
						if (properties.Analyze) {
							AddOr(fireType);
							fireType.Append("ANALYZE");
						}
						if (properties.AssocStats) {
							AddOr(fireType);
							fireType.Append("ASSOCIATE STATISTICS");
						}
						if (properties.Audit) {
							AddOr(fireType);
							fireType.Append("AUDIT");
						}
						if (properties.Comment) {
							AddOr(fireType);
							fireType.Append("COMMENT");
						}
						if (properties.Create) {
							AddOr(fireType);
							fireType.Append("CREATE");
						}
						if (properties.DDL) {
							AddOr(fireType);
							fireType.Append("DDL");
						}
						if (properties.DisassocStats) {
							AddOr(fireType);
							fireType.Append("DISASSOCIATE STATISTICS");
						}
						if (properties.Drop) {
							AddOr(fireType);
							fireType.Append("DROP");
						}
						if (properties.Grant) {
							AddOr(fireType);
							fireType.Append("GRANT");
						}
						if (properties.NoAudit) {
							AddOr(fireType);
							fireType.Append("NOAUDIT");
						}
						if (properties.Rename) {
							AddOr(fireType);
							fireType.Append("RENAME");
						}
						if (properties.Revoke) {
							AddOr(fireType);
							fireType.Append("REVOKE");
						}
						if (properties.Truncate) {
							AddOr(fireType);
							fireType.Append("TRUNCATE");
						}
					}
					break;
			}
			// An empty list is reported but not fatal; the header line is still returned.
			if (fireType.Length == 0)
				script.Errors.Add(new ScriptError(Global.GetString("Missing Triggering Event"),
						Global.GetString("You need to check at least one triggering event property"), doePageControlFireControl,
						livePropertyGridFireControl, property));

			// For example, Before with Insert and Update set gives "BEFORE INSERT OR UPDATE\n".
			// With no events it gives "BEFORE \n".
			return whenString + " " + fireType.ToString() + "\n";
		}

		#endregion

		#region Load Existing Trigger

		/// <summary>
		/// Only the exact value "CALL" selects a call action; anything else is treated as PL/SQL.
		/// </summary>
		private void ParseActionType(TriggerTrl trl) {
			if (trl.ActionType == "CALL")
				properties.TriggerActionType = TriggerActionTypeEnum.Call;
			else
				properties.TriggerActionType = TriggerActionTypeEnum.PlSql;
		}

		/// <summary>
		/// Checks the prefix of the stored type text. Values starting with neither word leave
		/// TriggerWhen as it was.
		/// </summary>
		private void ParseTriggerType(TriggerTrl trl) {
			if (trl.TriggerType.StartsWith("AFTER"))
				properties.TriggerWhen = TriggerWhenEnum.After;
			else if (trl.TriggerType.StartsWith("BEFORE"))
				properties.TriggerWhen = TriggerWhenEnum.Before;
		}

		/// <summary>
		/// Reads the row/statement level from the end of the same type text. Other endings leave
		/// TriggerForEach unchanged.
		/// </summary>
		private void ParseForEach(TriggerTrl trl) {
			if (trl.TriggerType.EndsWith("ROW"))
				properties.TriggerForEach = TriggerForEachEnum.Row;
			else if (trl.TriggerType.EndsWith("STATEMENT"))
				properties.TriggerForEach = TriggerForEachEnum.Statement;
		}

		/// <summary>
		/// Strips the keywords and splits on single spaces, e.g. "REFERENCING NEW AS N OLD AS O"
		/// gives ["N","O"]. At least two tokens are expected; a third, when present, is the parent
		/// alias.
		/// </summary>
		private void ParseReferencing(TriggerTrl trl) {
			string referencing = trl.ReferencingNames.Replace("REFERENCING NEW AS ", "");
			referencing = referencing.Replace("OLD AS ", "");
			referencing = referencing.Replace("PARENT AS ", "");
			string[] temp = referencing.Split(new char[] { ' ' });
			properties.NewAs = temp[0];
			properties.OldAs = temp[1];
			if (temp.Length > 2)
				properties.ParentAs = temp[2];
		}

		private void ParseTriggeringEvent(TriggerTrl trl) {
			// " OR " becomes a comma before splitting, so "INSERT OR UPDATE" gives
			// ["INSERT","UPDATE"]. Each flag needs an exact token match; ServerError is set by the
			// token "ERROR".
			ArrayList events = new ArrayList(trl.TriggeringEvent.Replace(" OR ", ",").Split(','));
			properties.Delete = events.Contains("DELETE");
			properties.Insert = events.Contains("INSERT");
			properties.Update = events.Contains("UPDATE");

			properties.Logoff = events.Contains("LOGOFF");
			properties.Shutdown = events.Contains("SHUTDOWN");
			properties.Startup = events.Contains("STARTUP");
			properties.ServerError = events.Contains("ERROR");
			properties.Logon = events.Contains("LOGON");
			properties.Suspend = events.Contains("SUSPEND");

			properties.Alter = events.Contains("ALTER");
			properties.Analyze = events.Contains("ANALYZE");
			properties.AssocStats = events.Contains("ASSOCIATE STATISTICS");
			properties.Audit = events.Contains("AUDIT");
			properties.Comment = events.Contains("COMMENT");
			properties.Create = events.Contains("CREATE");
			properties.DDL = events.Contains("DDL");
			properties.DisassocStats = events.Contains("DISASSOCIATE STATISTICS");
			properties.Drop = events.Contains("DROP");
			properties.Grant = events.Contains("GRANT");
			properties.NoAudit = events.Contains("NOAUDIT");
			properties.Rename = events.Contains("RENAME");
			properties.Revoke = events.Contains("REVOKE");
			properties.Truncate = events.Contains("TRUNCATE");
			// Database is the default event group; any DDL flag found below switches it to DDL.
			properties.TriggerOnEvent = TriggerOnEventEnum.Database;

			if (properties.Alter || properties.Analyze || properties.AssocStats || properties.Audit || properties.Comment
					|| properties.Create || properties.DDL || properties.DisassocStats || properties.Drop || properties.Grant
					|| properties.NoAudit || properties.Rename || properties.Revoke || properties.Truncate) {
				properties.TriggerOnEvent = TriggerOnEventEnum.DDL;
			}
		}

		/// <summary>
		/// A non-empty column name means a nested-table trigger and takes precedence. Otherwise the
		/// stored type maps to the enum, and unknown text leaves BaseObjectType unchanged.
		/// </summary>
		private void ParseBaseObjectType(TriggerTrl trl) {
			if (trl.ColumnName.Length > 0) {
				properties.BaseObjectType = TriggerOnEnum.NestedTableOfView;
				return;
			}

			switch (trl.BaseObjectType) {
				case "DATABASE":
					properties.BaseObjectType = TriggerOnEnum.Database;
					break;
				case "SCHEMA":
					properties.BaseObjectType = TriggerOnEnum.Schema;
					break;
				case "TABLE":
					properties.BaseObjectType = TriggerOnEnum.Table;
					break;
				case "VIEW":
					properties.BaseObjectType = TriggerOnEnum.View;
					break;
			}
		}

		/// <summary>
		/// Targets for table, view and nested view are all built from the same owner and name, so
		/// whichever base type ParseBaseObjectType selects last already has its object. A null trl
		/// leaves the properties at their defaults.
		/// </summary>
		private void LoadExistingTrigger(TriggerTrl trl) {
			if (trl != null) {
				properties.Body = trl.TriggerBody;
				properties.Name = trl.TriggerName;

				TrlParser parser = new TrlParser(trl);
				// Rebuilds the parser from the base path; schema, type and object are then
				// overwritten to address the trigger's base object.
				parser = new TrlParser(parser.BaseTrl);

				parser.Schema = trl.TableOwner;
				properties.TriggerOnSchema = DoeUtils.CreateSchemaTrl(trl, trl.TableOwner);
				parser.Type = "TABLE";
				parser.DatabaseObject = trl.TableName;
				properties.TriggerOnTable = (TableTrl)parser.CreateTrl(trl.Connection);

				parser.Type = "VIEW";
				properties.TriggerOnView = (ViewTrl)parser.CreateTrl(trl.Connection);
				properties.TriggerOnViewWithNestedTables = (ViewTrl)parser.CreateTrl(trl.Connection);

				// The column path is the view path plus "/" and the unquoted, encoded column name.
				properties.TriggerOnNestedTableColumn = new ColumnTrl(
					parser.Trl + "/" + TrlParser.Encode(OracleDoeForm.UnquoteSql(trl.ColumnName)), null, null, false, Connection, null, null);
				properties.Enabled = trl.Enabled;

				ParseActionType(trl);
				ParseTriggerType(trl);
				ParseForEach(trl);
				ParseReferencing(trl);
				ParseTriggeringEvent(trl);
				ParseBaseObjectType(trl);
			}
		}

		#endregion

		/// <summary>
		/// An empty name leaves DatabaseObject at its previous value.
		/// </summary>
		private void properties_PropertiesUpdated(object sender, EventArgs e) {
			if (properties.Name != null && properties.Name.Length > 0)
				DatabaseObject = properties.Name;
		}

		/// <summary>
		/// Opening the body page fills an empty body with the snippet. Otherwise the stored body is
		/// loaded with the handler detached, so the assignment does not write back into
		/// properties.Body.
		/// </summary>
		private void activePageChanged(object sender, EventArgs e) {
			if (ActivePage == doePageControlBody) {
				if (properties.Body == null || properties.Body.Length == 0) {
					editorControl.InsertSnippet("triggerbody");
				} else {
					editorControl.Editor.DocumentTextChanged -= new ActiproSoftware.SyntaxEditor.DocumentModificationEventHandler(Editor_DocumentTextChanged);
					editorControl.Editor.Text = properties.Body;
					editorControl.Editor.DocumentTextChanged += new ActiproSoftware.SyntaxEditor.DocumentModificationEventHandler(Editor_DocumentTextChanged);
				}
			}
		}

		/// <summary>
		/// Keeps properties.Body equal to the editor text on every change; GetScript's Body relies
		/// on it.
		/// </summary>
		private void Editor_DocumentTextChanged(object sender, ActiproSoftware.SyntaxEditor.DocumentModificationEventArgs e) {
			properties.Body = editorControl.Editor.Text;
		}

		/// <summary>
		/// Focus returns to the name/schema control once the form is shown.
		/// </summary>
		private void TriggerEditForm_Load(object sender, EventArgs e) {
			nameSchemaControl.SchemaLabel = "Schema:";
			this.ActiveControl = nameSchemaControl;
		}

		/// <summary>
		/// Hidden from the designer; tells the base form which Trl type this editor handles.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected override Type TrlType {
			get { return typeof(TriggerTrl); }
		}


		#region Helper methods
		/// <summary>
		/// Create the form based on the action entry.
		/// </summary>
		private static TriggerEditForm CreateForm(ActionEntry entry) {
			// Uses the action type's parameterless constructor via reflection; the cast only
			// succeeds when that type is TriggerEditForm.
			System.Reflection.ConstructorInfo ctor = entry.Invoker.ActionType.GetConstructor(
						System.Type.EmptyTypes);
			TriggerEditForm result = (TriggerEditForm)ctor.Invoke(new object[] { });

			return result;
		}
		#endregion

		#region action handlers

		/// <summary>
		/// Link objects are first resolved to their target. A single form is created lazily with
		/// createFromObject set. In multi-Trl mode, every handled Trl is collected into one form,
		/// with the connection taken from the first one. Otherwise each selected table, view or
		/// schema opens its own form.
		/// </summary>
		public static void CreateFromObject(object sender, ItemClickEventArgs e) {
			UIActionEntry uiaction = e.Item.GetUIActionEntry();

			if (uiaction != null) {
				ActionEntry action = uiaction.InvocationPoint.Action;
				ITrl[] trls = uiaction.UIInvocationPoint.GetDataTrls();

				TriggerEditForm form = null;

				foreach (ITrl t in trls) {
					ITrlObjectLink link = t as ITrlObjectLink;
					ITrl trl;

					if (link != null) {
						trl = link.GetLinkObjectTrl();
					} else {
						trl = t;
					}

					if (form == null) {
						form = CreateForm(action);
						form.createFromObject = true;
					}

					if (form.HandleMultipleTrls) {
						if (form.Connection == null)
							form.Connection = (Quest.Toad.Db.Connection)trl.Connection;

						if (form.HandleType(trl))
							form.Trls.Add(trl);

						if (form.Trl == null)
							form.Trl = uiaction.GetContextTrl();

					} else {
						// we have to keep on looping
						form.Connection = (Quest.Toad.Db.Connection)trl.Connection;

						// Showing the form hands it off; clearing form makes the next selected
						// item create a new one.
						if (trl is TableTrl || trl is ViewTrl || trl is SchemaTrl) {
							form.Trl = trl;
							form.Show();
							form = null;
						}
					}
				}
				// A multi-Trl form is shown only if it collected something.
				if (form != null && form.Trls.Count > 0) {
					form.Show();
					form = null;
				}
				// A form that was created but never shown is disposed here.
				if (form != null) {
					form.Dispose();
				}
			}
		}
		#endregion

		/// <summary>
		/// Releases the designer container, which owns the error provider.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer layout with two pages: the fire-control page (property grid plus the
		/// name/schema panel, which is also the TopPanel) and the body editor. It also hooks
		/// ActivePageChanged and Load.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TriggerEditForm));
			this.doePageControlFireControl = new Quest.Toad.Doe.Base.DoePageControl();
			this.livePropertyGridFireControl = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
			this.panelNameSchema = new System.Windows.Forms.Panel();
			this.nameSchemaControl = new Quest.Toad.Oracle.Doe.Common.OracleNameSchemaControl();
			this.doePageControlBody = new Quest.Toad.Doe.Base.DoePageControl();
			this.editorControl = new Quest.Toad.Editor.EditorControl();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.doePageControlFireControl.SuspendLayout();
			this.panelNameSchema.SuspendLayout();
			this.doePageControlBody.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.ActivePageChanged += new System.EventHandler(this.activePageChanged);
			this.SuspendLayout();
			// 
			// doePageControlFireControl
			// 
			this.doePageControlFireControl.Controls.Add(this.livePropertyGridFireControl);
			this.doePageControlFireControl.Controls.Add(this.panelNameSchema);
			resources.ApplyResources(this.doePageControlFireControl, "doePageControlFireControl");
			this.helpTopicProvider.SetHelpFile(this.doePageControlFireControl, resources.GetString("doePageControlFireControl.HelpFile"));
			this.helpTopicProvider.SetHelpTopic(this.doePageControlFireControl, resources.GetString("doePageControlFireControl.HelpTopic"));
			this.doePageControlFireControl.ImageIndex = 44;
			this.doePageControlFireControl.Name = "doePageControlFireControl";
			this.doePageControlFireControl.ShowLabel = false;
			this.doePageControlFireControl.ShowPage = true;
			// 
			// livePropertyGridFireControl
			// 
			resources.ApplyResources(this.livePropertyGridFireControl, "livePropertyGridFireControl");
			this.helpTopicProvider.SetHelpFile(this.livePropertyGridFireControl, resources.GetString("livePropertyGridFireControl.HelpFile"));
			this.helpTopicProvider.SetHelpTopic(this.livePropertyGridFireControl, resources.GetString("livePropertyGridFireControl.HelpTopic"));
			this.livePropertyGridFireControl.Name = "livePropertyGridFireControl";
			this.livePropertyGridFireControl.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			// 
			// panelNameSchema
			// 
			resources.ApplyResources(this.panelNameSchema, "panelNameSchema");
			this.panelNameSchema.Controls.Add(this.nameSchemaControl);
			this.helpTopicProvider.SetHelpFile(this.panelNameSchema, resources.GetString("panelNameSchema.HelpFile"));
			this.helpTopicProvider.SetHelpTopic(this.panelNameSchema, resources.GetString("panelNameSchema.HelpTopic"));
			this.panelNameSchema.Name = "panelNameSchema";
			// 
			// nameSchemaControl
			// 
			resources.ApplyResources(this.nameSchemaControl, "nameSchemaControl");
			this.helpTopicProvider.SetHelpFile(this.nameSchemaControl, resources.GetString("nameSchemaControl.HelpFile"));
			this.helpTopicProvider.SetHelpTopic(this.nameSchemaControl, resources.GetString("nameSchemaControl.HelpTopic"));
			this.nameSchemaControl.Name = "nameSchemaControl";
			this.nameSchemaControl.ObjectName = "";
			this.nameSchemaControl.ObjectSchema = "";
			this.nameSchemaControl.ShowName = true;
			// 
			// doePageControlBody
			// 
			this.doePageControlBody.Controls.Add(this.editorControl);
			this.doePageControlBody.Description = null;
			this.helpTopicProvider.SetHelpFile(this.doePageControlBody, resources.GetString("doePageControlBody.HelpFile"));
			this.helpTopicProvider.SetHelpTopic(this.doePageControlBody, resources.GetString("doePageControlBody.HelpTopic"));
			this.doePageControlBody.ImageIndex = 44;
			resources.ApplyResources(this.doePageControlBody, "doePageControlBody");
			this.doePageControlBody.Name = "doePageControlBody";
			this.doePageControlBody.ShowLabel = false;
			this.doePageControlBody.ShowPage = true;
			// 
			// editorControl
			// 
			this.editorControl.AllowBreakpoints = false;
			this.editorControl.AllowDrop = true;
			resources.ApplyResources(this.editorControl, "editorControl");
			this.editorControl.Encoding = null;
			this.helpTopicProvider.SetHelpFile(this.editorControl, resources.GetString("editorControl.HelpFile"));
			this.helpTopicProvider.SetHelpTopic(this.editorControl, resources.GetString("editorControl.HelpTopic"));
			this.editorControl.Name = "editorControl";
			this.editorControl.ReadOnly = false;
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			resources.ApplyResources(this.errorProvider, "errorProvider");
			// 
			// TriggerEditForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.doePageControlFireControl);
			this.Controls.Add(this.doePageControlBody);
			this.helpTopicProvider.SetHelpFile(this, resources.GetString("$this.HelpFile"));
			this.helpTopicProvider.SetHelpTopic(this, resources.GetString("$this.HelpTopic"));
			this.Name = "TriggerEditForm";
			this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageControlFireControl,
            this.doePageControlBody});
			this.ShowSqlPage = true;
			this.TopPanel = this.panelNameSchema;
			this.Controls.SetChildIndex(this.doePageControlBody, 0);
			this.Controls.SetChildIndex(this.doePageControlFireControl, 0);
			this.Load += new System.EventHandler(this.TriggerEditForm_Load);
			this.doePageControlFireControl.ResumeLayout(false);
			this.doePageControlFireControl.PerformLayout();
			this.panelNameSchema.ResumeLayout(false);
			this.panelNameSchema.PerformLayout();
			this.doePageControlBody.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
