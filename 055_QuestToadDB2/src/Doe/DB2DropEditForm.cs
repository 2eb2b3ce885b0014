/*
 * Drives the DB2 drop dialog. Initialize filters the requested objects through confirmations and
 * substitutions before the base form lists them. GetScript turns the remaining list items and
 * their option objects into a drop script, followed by a notification that carries a COMMIT.
 * Execute can bypass the base algorithm when a z/OS SQL procedure is kept: it runs each item's
 * statement in reverse list order, either on a worker thread or inline, commits after each success
 * and stops at the first failure; ExecuteComplete then removes the finished items and reports. The
 * Impact tab asks the scripter factory for dependents and groups them in a tree by impact kind and
 * object type.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.PlInterfaces.Scripter;
using Quest.Toad.DB2.Common;
using DorleRia.Schema.DB2.DBModel;
using static DorleRia.Schema.DB2.DBModel.CNS2Loader;
using DorleRia.Schema.DB2.Scripter;
using Quest.Data.DB2.Admin;
using Quest.FastData;
using Quest.Toad.DB2.Trl.Constraint;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.DB2;
using Quest.Toad.DB2.ProviderCommon;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.CloneTable;
using Quest.Toad.DB2.Trl.DropObjects;
using Quest.Toad.DB2.Trl.Events;
using Quest.Toad.DB2.Trl.MQTable;
using Quest.Toad.DB2.Trl.Package;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.DB2.Trl.Security;
using Quest.Toad.DB2.Trl.StructuredType;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.DB2.Trl.Tablespace;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Map;
using Quest.Toad.Notification;
using Quest.Toad.Plugin;
using Quest.Toad.Processing;
using Quest.Toad.TreeList;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Util.Iterators;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Quest.Toad.DB2.ScriptGeneration;

namespace Quest.Toad.DB2.Doe
{
	public sealed class DB2DropEditForm : DropEditForm
	{
		/// <summary>
		/// Orders ActionItem impact entries for the Impact tree: first by the enum name of
		/// ImpactActionFinal, then by the name of KeyObject.Type, then by owner and name, using
		/// culture-sensitive string comparison. Because enum names are compared, the order is
		/// alphabetical, so DropFailure sorts before DropImpact, and DropImpact sorts before
		/// DropImpactInoperative.
		/// </summary>
		private sealed class DropImpactComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				int result = 0;
				string leftAction = (x as ActionItem).ImpactActionFinal.ToString();
				string rightAction = (y as ActionItem).ImpactActionFinal.ToString();
				result = leftAction.CompareTo(rightAction);
				if (result == 0)
				{
					string leftType = (x as ActionItem).KeyObject.Type.ToString();
					string rightType = (y as ActionItem).KeyObject.Type.ToString();
					result = leftType.CompareTo(rightType);
					if (result == 0)
					{
						string leftOwner = (x as ActionItem).KeyObject.Owner;
						string rightOwner = (y as ActionItem).KeyObject.Owner;
						// An item with a null owner sorts after one with an owner. When both
						// owners are null the result stays 0 and names are not compared. Example:
						// owners "A" and null give -1, and null and "A" give 1.
						if (leftOwner != null && rightOwner != null)
						{
							result = leftOwner.CompareTo(rightOwner);
							if (result == 0)
							{
								string leftName = (x as ActionItem).KeyObject.Name;
								string rightName = (y as ActionItem).KeyObject.Name;
								result = leftName.CompareTo(rightName);
							}
						}
						else if (leftOwner == null && rightOwner != null)
						{
							return 1;
						}
						if (leftOwner != null && rightOwner == null)
						{
							return -1;
						}
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Set in Initialize when a non-native SQL-language subroutine on z/OS is kept. Together
		/// with useBaseDoeFormExecuteAlgorythm it decides whether Execute uses its own per-item
		/// path.
		/// </summary>
		private bool bSQLProcedureZOS;

		/// <summary>
		/// Scripter factory created in Initialize and used only by GetDependents for the Impact
		/// tab; GetScript builds its own separate factory.
		/// </summary>
		private DB2Scripter.Factory factory;

		/// <summary>
		/// Connection taken by GetDependents and released in tabExtraChanged once the Impact tree
		/// is built; con holds the same reference.
		/// </summary>
		private IDbConnection dbConnection;

		private TreeListColumn treeListColumn1;

		private ToadTreeList toadTreeList1;

		private IDbConnection con;

		/// <summary>
		/// Engine created for each run in Execute and cleared in ExecuteComplete; its DbConnection
		/// is the one committed or rolled back after each item.
		/// </summary>
		private Quest.Toad.Db.ScriptEngine m_engine;

		private ScriptInfo m_scriptInfo;

		/// <summary>
		/// Worker thread used when background execution is allowed; ExecuteComplete joins it before
		/// reading any results.
		/// </summary>
		private Thread m_executeThread;

		private bool m_executeError;

		/// <summary>
		/// List positions of items whose statements ran and were committed, added in descending
		/// order by ExecuteScript.
		/// </summary>
		private List<int> m_listItemsProcessed;

		/// <summary>
		/// Error texts gathered during a run, each inserted at the front so the most recent one is
		/// listed first.
		/// </summary>
		private List<string> m_errorMessages;

		/// <summary>
		/// Looks up the tablespace, database, partition count and partitioning key column count of
		/// one table. The two ? markers are bound by position to creator, then table name, and the
		/// read runs with uncommitted read.
		/// </summary>
		private string sqlPartitionInfo = @"select  sysibm.rtrim (t.tsname) as tsname, sysibm.rtrim(ts.dbname) as dbname, 
			          ts.partitions, t.partkeycolnum
			    from  sysibm.systablespace ts, sysibm.systables t 
			   where  ts.name = t.tsname and ts.dbname = t.dbname 
			     and  t.creator = ? AND t.name = ? 
			for fetch only with UR";

		/// <summary>
		/// Designer setup runs first, so the DashDot line style set here replaces the Solid style
		/// assigned in InitializeComponent. The mouse-move and custom-draw handlers give the Impact
		/// tree its bucket tooltips and its focused-cell highlight.
		/// </summary>
		public DB2DropEditForm()
		{
			InitializeComponent();
			toadTreeList1.MouseMove += new MouseEventHandler(toadTreeList1_OnMouseMove);
			toadTreeList1.CustomDrawNodeCell += new CustomDrawNodeCellEventHandler(toadTreeList1_OnCustomDrawNodeCell);
			toadTreeList1.TreeLineStyle = LineStyle.DashDot;
			toadTreeList1.OptionsView.ShowHorzLines = false;
			toadTreeList1.OptionsView.ShowIndicator = false;
			propertyGrid.SelectedObjectsChanged += new EventHandler(propertyGrid_SelectedObjectsChanged);
		}

		/// <summary>
		/// Attached in the constructor but has an empty body, so property grid selection changes
		/// have no effect on this form.
		/// </summary>
		private void propertyGrid_SelectedObjectsChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Filters Trls before the base form builds its list. Each requested object is kept, kept
		/// only after a Yes, replaced by another object, or left out with a message. The surviving
		/// collection replaces Trls before base.Initialize runs, and if nothing survives the dialog
		/// cancels itself.
		/// </summary>
		protected override void Initialize()
		{
			// Parser types for which a drop-dependencies toggle button is built.
			List<string> mapTypes = new List<string>
			{
				"SCHEMA",
				"TABLE",
				"DISTINCTTYPE",
				"STRUCTUREDTYPE",
				"VARIABLE"
			};
			BarButtonItem barButtonItem = null;
			// The toggle is created only when at least one requested object has one of these
			// parser types.
			if (Enumerable.Any(Enumerable.Intersect(Enumerable.Select(Trls, (ITrl trl) => trl.Parser.Type), mapTypes)))
			{
				barButtonItem = new BarButtonItem
				{
					Name = "DropDepenecies",
					ImageIndex = 141,
					Hint = "Drop dependent objects",
					ButtonStyle = BarButtonStyle.Check
				};
			}
			factory = new DB2Scripter.Factory();
			toadTreeList1.SelectImageList = Global.ImageList;
			toadTreeList1.Columns.Add();
			toadTreeList1.Columns[0].Caption = "Object Name - One level of dependencies displayed";
			toadTreeList1.Columns[0].VisibleIndex = 0;
			TrlCollection trlCollection = new TrlCollection();
			string dropTablespaceQuestion = Global.GetString("Tablespace {0} contains object(s). Are you sure you want to drop the tablespace?");
			string dropDatabaseQuestion = Global.GetString("Are you sure you want to drop the database {0}? \n\nThis action deletes all objects and data within the database. \nOnce the database is dropped, you cannot undo the action.");
			string triggerPackageMessage = Global.GetString("{0}.{1} is a Trigger package and cannot be explicitly dropped.");
			string dropNativeProcedureQuestion = Global.GetString("{0}.{1} is an active Native SQL procedure. All versions of this procedure will be dropped.");
			// When every object is a schema on a z/OS connection, the toggle, if built, is forced
			// down and disabled.
			bool allSchemasOnZos = Enumerable.All(Trls, (ITrl trl) => trl.Parser.Type == "SCHEMA") && base.Connection.Type == "DB2ZOS";
			if (allSchemasOnZos && barButtonItem != null)
			{
				barButtonItem.Down = true;
				barButtonItem.Enabled = false;
			}
			foreach (ITrl item in Trls)
			{
				// Databases are kept only after an explicit Yes; the default answer is No.
				if (item is DatabaseTrl)
				{
					if (ConfirmationForm.Show(Confirmations.None, ConfirmationButtons.YesNo, DialogResult.No, SystemIcons.Warning, Global.ApplicationTitle, string.Format(dropDatabaseQuestion, item.Name), (string)null, (Control)null) == DialogResult.Yes)
					{
						trlCollection.Add(item);
					}
				}
				else if (item is TablespaceTrl)
				{
					// Reads the objects contained in the tablespace through its OBJECTS
					// sub-location. An empty tablespace is added without asking.
					TablespaceObjectTrl tablespaceObjectTrl = new TablespaceObjectTrl(string.Concat(item.Location, "/OBJECTS"), item.Connection);
					if (tablespaceObjectTrl.FastTable.Rows.Count > 0)
					{
						if (ConfirmationForm.Show(Confirmations.DropTablespaceWithObjects, ConfirmationButtons.YesNo, DialogResult.No, SystemIcons.Question, Global.ApplicationTitle, string.Format(dropTablespaceQuestion, item.Name), (string)null, (Control)null) == DialogResult.Yes)
						{
							trlCollection.Add(item);
						}
					}
					else
					{
						trlCollection.Add(item);
					}
				}
				else if (item is PackageTrl && base.Connection.Type == "DB2ZOS" && (item as PackageTrl).Type == PackageTrl.PackageType.Trigger)
				{
					string packageSchema = item.Parser.Schema;
					if (base.Connection.Scheme.NeedsQuoteInSql(base.Connection, packageSchema))
					{
						packageSchema = base.Connection.Scheme.Quote(base.Connection, packageSchema, true);
					}
					string packageName = item.Parser.DatabaseObject;
					if (base.Connection.Scheme.NeedsQuoteInSql(base.Connection, packageName))
					{
						packageName = base.Connection.Scheme.Quote(base.Connection, packageName, true);
					}
					ConfirmationForm.Show(Confirmations.None, ConfirmationButtons.OK, DialogResult.OK, SystemIcons.Warning, Global.ApplicationTitle, string.Format(triggerPackageMessage, packageSchema, packageName), (string)null, (Control)null);
				}
				else if (item is SubroutineTrl && item.Parser.Type == "PROCEDURE" && (item as SubroutineTrl).ProcedureOrigin == SubroutineTrl.ProcOrigin.Native)
				{
					if ((item as SubroutineTrl).Active && OtherVersionsExist(item as SubroutineTrl))
					{
						string procedureSchema = item.Parser.Schema;
						if (base.Connection.Scheme.NeedsQuoteInSql(base.Connection, procedureSchema))
						{
							procedureSchema = base.Connection.Scheme.Quote(base.Connection, procedureSchema, true);
						}
						string procedureName = item.Parser.DatabaseObject;
						if (base.Connection.Scheme.NeedsQuoteInSql(base.Connection, procedureName))
						{
							procedureName = base.Connection.Scheme.Quote(base.Connection, procedureName, true);
						}
						if (ConfirmationForm.Show(string.Format(dropNativeProcedureQuestion, procedureSchema, procedureName), new ConfButtons(DialogResult.No, ConfirmationButtons.YesNo), new ConfIcon(SystemIcons.Question), new ConfCaption(Global.ApplicationTitle)) == DialogResult.Yes)
						{
							trlCollection.Add(item);
						}
					}
					else
					{
						trlCollection.Add(item);
					}
				}
				else if (base.Connection.Type == "DB2ZOS" && item is SubroutineTrl && (item as SubroutineTrl).Language == "SQL")
				{
					bSQLProcedureZOS = true;
					trlCollection.Add(item);
				}
				else if (item is TableTrl && !(item is CloneTableTrl))
				{
					if (base.Connection.Type == "DB2")
					{
						trlCollection.Add(item);
						continue;
					}
					TablespaceTrl tablespaceTrl = null;
					object[] parameters = new object[2] { item.Parser.Schema, item.Parser.DatabaseObject };
					// On other connection types the table's tablespace is looked up. A partitioned
					// tablespace, with more than one partition or a partitioning key column count
					// above zero, is dropped instead of the table. Example: PARTITIONS 1 and
					// PARTKEYCOLNUM 0 keeps the table, while PARTITIONS 4 swaps in a
					// TABLESPACE/db/ts location under the same base, with both names encoded as
					// path segments.
					FastTable fastTable = ExecuteSql(sqlPartitionInfo, parameters);
					if (fastTable.Rows.Count == 1)
					{
						FastRow fastRow = fastTable.Rows[0];
						if (int.Parse(fastRow["PARTITIONS"].ToString()) > 1 || int.Parse(fastRow["PARTKEYCOLNUM"].ToString()) > 0)
						{
							tablespaceTrl = new TablespaceTrl(item.Parser.BaseTrl + "/TABLESPACE/" + TrlParser.Encode(fastRow["dbname"].ToString()) + "/" + TrlParser.Encode(fastRow["tsname"].ToString()), base.Connection);
						}
					}
					if (tablespaceTrl != null)
					{
						trlCollection.Add(tablespaceTrl);
					}
					else
					{
						trlCollection.Add(item);
					}
				}
				else
				{
					// User and group entries retitle the dialog as a privilege revoke; a later
					// entry of the other kind overwrites the title.
					if (item.Parser.Type == "USER")
					{
						Text = Global.GetString("Revoke User Privileges");
					}
					else if (item.Parser.Type == "GROUP")
					{
						Text = Global.GetString("Revoke Group Privileges");
					}
					trlCollection.Add(item);
				}
			}
			if (trlCollection.Count > 0)
			{
				Trls = trlCollection;
				// On DB2 the tab header is shown, and page changes call tabExtraChanged, which
				// fills the Impact tree and refreshes table drop rules.
				if (base.Connection.Type == "DB2")
				{
					tabControlExtra.ShowTabHeader = DefaultBoolean.True;
					tabControlExtra.SelectedPageChanged += tabExtraChanged;
					tabControlExtra.LookAndFeel.UseDefaultLookAndFeel = true;
				}
				base.Initialize();
				tabControlExtra.Visible = true;
				collapsibleSplitter.Expand();
				collapsibleSplitter.Show();
				// The first object's options decide which tabs stay visible. For a DB2 table, the
				// current DROPRULE from SYSCAT.TABLES is copied into its TableDropOption when
				// exactly one row returns.
				DropListItem dropListItem = CreateDropListItem(Trls[0]);
				if (base.Connection.Type == "DB2" && Trls[0].Parser.Type == "TABLE" && dropListItem.Options is TableDropOption)
				{
					string sql = "Select DROPRULE from SYSCAT.TABLES WHERE TABSCHEMA = ? AND TABNAME = ?";
					object[] parameters = new object[2] { Trls[0].Parser.Schema, Trls[0].Parser.DatabaseObject };
					FastTable dropRuleTable = ExecuteSql(sql, parameters);
					if (dropRuleTable.Rows.Count == 1)
					{
						FastRow dropRuleRow = dropRuleTable.Rows[0];
						(dropListItem.Options as TableDropOption).DropRule = dropRuleRow["DropRule"].ToString();
					}
				}
				// On DB2, a missing options object hides only the Options page and keeps Impact.
				// For the listed kinds, the whole tab area and the splitter are hidden as well. On
				// other connection types, a missing options object hides the tab area.
				if (base.Connection.Type == "DB2")
				{
					if (dropListItem.Options == null)
					{
						tabOptions.PageVisible = false;
						tabOptions.Hide();
						if (Trls[0] is UserTrl || Trls[0] is RoleTrl || Trls[0] is MQTableTrl || Trls[0] is EventTrl || Trls[0] is ConstraintTrl || Trls[0] is SchemaTrl)
						{
							((Control)tabControlExtra).Hide();
							((Control)collapsibleSplitter).Hide();
						}
					}
				}
				else if (dropListItem.Options == null)
				{
					tabControlExtra.Hide();
					collapsibleSplitter.Hide();
				}
			}
			else
			{
				// No object survived the confirmations, so the form cancels through the same
				// handler as the Cancel button.
				buttonPanelControl_CancelButtonClick(this, null);
			}
			// The Impact page is hidden when the connection passes the freeware check.
			tabImpact.PageVisible = !MapValidation.IsValidFreeware(base.Connection);
		}

		/// <summary>
		/// Reports whether another native version of the same procedure exists. The version is the
		/// second Extra element of the location, or empty when absent. The parser's object and
		/// Extra are cleared to list every subroutine under the same location, and a native entry
		/// with equal schema and name but a different version returns true. Example: dropping V1
		/// when V1 and V2 are listed returns true; if only V1 is listed, false.
		/// </summary>
		private bool OtherVersionsExist(SubroutineTrl subrtnTrl)
		{
			string version = string.Empty;
			if (subrtnTrl.Parser.Extra != null && subrtnTrl.Parser.Extra.Length >= 2)
			{
				version = subrtnTrl.Parser.Extra[1];
			}
			TrlParser trlParser = new TrlParser(subrtnTrl);
			trlParser.DatabaseObject = null;
			trlParser.Extra = null;
			SubroutineListTrl subroutineListTrl = new SubroutineListTrl(trlParser.Trl, subrtnTrl.Connection);
			foreach (SubroutineTrl item in subroutineListTrl.GetTrls())
			{
				if (item.ProcedureOrigin == SubroutineTrl.ProcOrigin.Native && item.Parser.Schema == subrtnTrl.Parser.Schema && item.Parser.DatabaseObject == subrtnTrl.Parser.DatabaseObject)
				{
					string otherVersion = string.Empty;
					if (item.Parser.Extra != null && item.Parser.Extra.Length >= 2)
					{
						otherVersion = item.Parser.Extra[1];
					}
					if (otherVersion != version)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Builds the drop script with the DB2 scripter. Connection settings are copied from the
		/// current connection, each list item with drop options has them attached to its node
		/// identifier, and ScriptDrop runs on all Trls with the dependents flag. On
		/// NotSupportedException the base form's script is used instead, but the drop notification
		/// is still added. A final notification carries the COMMIT.
		/// </summary>
		public override ScriptInfo GetScript()
		{
			ScriptInfo scriptInfo = new ScriptInfo();
			NotificationInfo notificationInfo = new NotificationInfo(ObjectActivity.Drop, Trl);
			bool dropDependents = false;
			// Once this flag is set, any later Execute call takes the base algorithm.
			useBaseDoeFormExecuteAlgorythm = true;
			// dropDependents becomes true when the drop-dependencies toggle exists and is pressed. It is
			// passed to ScriptDrop.
			if (doePageControl.BarItems != null && Enumerable.Any(Enumerable.OfType<BarButtonItem>((IEnumerable)doePageControl.BarItems), (BarButtonItem bi) => bi.Name == "DropDepenecies" && bi.Down))
			{
				dropDependents = true;
			}
			// This local factory and this local connection shadow the fields of the same names,
			// which serve the Impact tab.
			DB2Scripter.Factory factory = new DB2Scripter.Factory();
			DDLScriptAdapter.setFactorySettings(factory, base.Connection);
			IDbConnection dbConnection = base.Connection.DbWithoutTransaction();
			try
			{
				DropListItem[] itemsWithDropOptions = Enumerable.ToArray(Enumerable.Where(Enumerable.Cast<DropListItem>(imageListBoxControl.Items), (DropListItem item) => item.Trl is ITrlDropOption));
				DorleRia.Schema.Common.PlInterfaces.ConnectionOptions dB2ConnectionOptions = new DorleRia.Schema.Common.PlInterfaces.ConnectionOptions();
				// Reading connect options can hit null parts. A NullReferenceException is logged,
				// and the factory still connects with whatever fields were filled before it.
				try
				{
					dB2ConnectionOptions.CurrentDB = base.Connection.ConnectOptions.Database;
					dB2ConnectionOptions.Password = Quest.Toad.Plugin.Plugin.Decrypt(base.Connection.ConnectOptions.Password);
					dB2ConnectionOptions.Login = base.Connection.ConnectOptions.UserName;
					if (base.Connection.ConnectOptions.ExtraParameters.ContainsKey("DefaultSchema"))
					{
						dB2ConnectionOptions.DefaultSchemaAuth = base.Connection.ConnectOptions.ExtraParameters["DefaultSchema"];
					}
					// For a driver-package installation or a GUI-defined connection, the alias,
					// host and DB2Connect connection type are set explicitly.
					if (DB2Utils.ActiveDB2Interface.InstallationType == DB2InstallationType.DataServerDriverPackage || (base.Connection.ConnectOptions as DB2ConnectMediator).DB2ConnectionMethod == DB2ConnectionMethod.GUI)
					{
						dB2ConnectionOptions.DBAlias = base.Connection.ConnectOptions.Database;
						dB2ConnectionOptions.DataSource = base.Connection.ConnectOptions.HostName;
						dB2ConnectionOptions.ConnectionType = ConnectionTypeInd.DB2Connect;
					}
					dB2ConnectionOptions.CustomConnectionString = (base.Connection.ConnectOptions as DB2ConnectMediator).CustomConnectionString;
					dB2ConnectionOptions.UseCustomConnString = (base.Connection.ConnectOptions as DB2ConnectMediator).DB2ConnectionMethod == DB2ConnectionMethod.CustomDefinedConnString;
				}
				catch (NullReferenceException ex)
				{
					Logger.WriteError("DB2Scripter", ex);
				}
				factory.SetConnection(dB2ConnectionOptions, true);
				// Dependency discovery is enabled for every drop. Dropping users also turns on
				// cascade, the configured statement terminator and array generation.
				factory.PLSettings.SetOption(ScripterOptionInd.FindDependencies, true);
				if (TrlType == typeof(UserTrl))
				{
					factory.PLSettings.SetOption(ScripterOptionInd.DropCascade, true);
					factory.PLSettings.SetOption(ScripterOptionInd.StatementTerminator, DB2Settings.Instance.StatementTerminator);
					factory.PLSettings.SetOption(ScripterOptionInd.GenerateInArray, true);
				}
				DropListItem[] itemsToDrop = itemsWithDropOptions;
				// UI options are mapped to node drop options and set on each item's node
				// identifier before ScriptDrop is called. Every such item's location is also added
				// to the notification's extra locations.
				foreach (DropListItem dropListItem in itemsToDrop)
				{
					NodeId cnsIdentifier = CNSScripterAdapter.GetCnsIdentifier(dropListItem.Trl);
					if (dropListItem.Options != null)
					{
						NodeDropOptions nodeDropOptions = UIToNodeDropOptions(dropListItem.Options);
						if (nodeDropOptions != null)
						{
							cnsIdentifier.SetDropOptions(nodeDropOptions, factory.Db2Scripter);
						}
					}
					notificationInfo.ExtraTrls.Add(dropListItem.Trl);
				}
				notificationInfo.Append(factory.ScriptDrop(Enumerable.ToArray(Enumerable.Select(Trls, (ITrl trl) => CNSScripterAdapter.GetCnsIdentifier(trl))), dropDependents, false));
			}
			catch (NotSupportedException)
			{
				// The base script replaces the DB2 scripter output; notificationInfo keeps any
				// extra locations added before the exception.
				scriptInfo = base.GetScript();
			}
			finally
			{
				// Releases the connection taken above whether or not scripting succeeded.
				base.Connection.Release(dbConnection);
			}
			scriptInfo.NotificationInfo.Add(notificationInfo);
			NotificationInfo commitNotificationInfo = new NotificationInfo(ObjectActivity.Activity, base.Connection.TypeTrl);
			if (Trls != null && Trls.Count > 0)
			{
				// COMMIT, with the connection's terminator, is appended unless the first object is
				// a structured type or the script text so far is blank.
				if (!(Trls[0] is StructuredTypeTrl) && !string.IsNullOrWhiteSpace(scriptInfo.ToString()))
				{
					commitNotificationInfo.Append(Environment.NewLine + "COMMIT" + base.Connection.StatementTerminator);
				}
				// For a z/OS procedure, the package list location is also attached to the first
				// notification.
				if (base.Connection.Type == "DB2ZOS" && Trls[0] is SubroutineTrl && (Trls[0] as SubroutineTrl).SubroutineType == SubroutineTrl.Type.Procedure && scriptInfo.NotificationInfo.Count > 0)
				{
					scriptInfo.NotificationInfo[0].ExtraTrls.Add(new PackageListTrl(base.Connection.TypeTrl + "PACKAGE", base.Connection));
				}
			}
			scriptInfo.NotificationInfo.Add(commitNotificationInfo);
			return scriptInfo;
		}

		/// <summary>
		/// Maps a property-grid option object to NodeDropOptions by its runtime type. Tables carry
		/// Hierarchy and DropDependent; types carry Restrict and DropDependent; variables and
		/// schemas carry DropDependent only; restrict, index and subroutine options carry Restrict
		/// only. Null or any other type yields null, and GetScript then skips SetDropOptions for
		/// that node. The first matching type test wins.
		/// </summary>
		private NodeDropOptions UIToNodeDropOptions(object uiDropOptions)
		{
			if (uiDropOptions == null)
			{
				return null;
			}
			NodeDropOptions nodeDropOptions = null;
			if (uiDropOptions is TableDropOption)
			{
				TableDropOption tableDropOption = uiDropOptions as TableDropOption;
				if (tableDropOption != null)
				{
					return new NodeDropOptions
					{
						Hierarchy = tableDropOption.Hierarchy,
						DropDependent = tableDropOption.DropDependent
					};
				}
				return null;
			}
			if (uiDropOptions is TypeDropOption)
			{
				return new NodeDropOptions
				{
					Restrict = (uiDropOptions as TypeDropOption).Restrict,
					DropDependent = (uiDropOptions as TypeDropOption).DropDependent
				};
			}
			if (uiDropOptions is VariableDropOption)
			{
				return new NodeDropOptions
				{
					DropDependent = (uiDropOptions as VariableDropOption).DropDependent
				};
			}
			if (uiDropOptions is SchemaDropOption)
			{
				return new NodeDropOptions
				{
					DropDependent = (uiDropOptions as SchemaDropOption).DropDependent
				};
			}
			if (uiDropOptions is RestrictDropOption)
			{
				return new NodeDropOptions
				{
					Restrict = (uiDropOptions as RestrictDropOption).Restrict
				};
			}
			if (uiDropOptions is IndexDropOption)
			{
				return new NodeDropOptions
				{
					Restrict = (uiDropOptions as IndexDropOption).Restrict
				};
			}
			if (uiDropOptions is SubroutineDropOption)
			{
				return new NodeDropOptions
				{
					Restrict = (uiDropOptions as SubroutineDropOption).Restrict
				};
			}
			return nodeDropOptions;
		}

		/// <summary>
		/// Returns the Restrict value of a subroutine, restrict or index option shown in the
		/// property grid, and false for any other object. If an object passes several tests, the
		/// last one wins.
		/// </summary>
		private bool IsRestrictSelected()
		{
			bool result = false;
			if (propertyGrid.SelectedObject is SubroutineDropOption)
			{
				result = (propertyGrid.SelectedObject as SubroutineDropOption).Restrict;
			}
			if (propertyGrid.SelectedObject is RestrictDropOption)
			{
				result = (propertyGrid.SelectedObject as RestrictDropOption).Restrict;
			}
			if (propertyGrid.SelectedObject is IndexDropOption)
			{
				result = (propertyGrid.SelectedObject as IndexDropOption).Restrict;
			}
			return result;
		}

		/// <summary>
		/// The per-item path is taken only when a z/OS SQL subroutine was kept and
		/// useBaseDoeFormExecuteAlgorythm is still false; otherwise the base algorithm runs.
		/// </summary>
		public override bool Execute()
		{
			if (!bSQLProcedureZOS || useBaseDoeFormExecuteAlgorythm)
			{
				return base.Execute();
			}
			using (new Busy())
			{
				// The script must exist and pass CheckErrors; otherwise nothing runs and false is
				// returned.
				m_scriptInfo = GetScript();
				if (m_scriptInfo != null && CheckErrors(m_scriptInfo))
				{
					if (imageListBoxControl.ItemCount <= 0)
					{
						Close();
					}
					// State from any earlier run is reset before the engine is created.
					m_executeThread = null;
					m_listItemsProcessed = new List<int>();
					m_errorMessages = new List<string>();
					m_executeError = false;
					m_engine = CreateScriptEngine();
					try
					{
						DisableUI();
						// In background mode the worker runs ExecuteScript and ExecuteComplete is
						// posted back later, so false is returned at once.
						if (base.AllowBackgroundExecute)
						{
							m_executeThread = Quest.Toad.Plugin.Plugin.CreateThread(ExecuteScriptThread);
							StartProgressBar();
							m_executeThread.Start();
							return false;
						}
						// Inline mode runs the script and its completion on the caller, then
						// returns m_executeError as ExecuteComplete left it.
						ExecuteScript();
						ExecuteComplete(null, null);
					}
					catch
					{
						ClearExecution();
						EnableUI();
						throw;
					}
					return m_executeError;
				}
				return false;
			}
		}

		/// <summary>
		/// Exceptions are swallowed because ExecuteScript records its own errors. Completion is
		/// posted to the UI thread only while the main window still exists.
		/// </summary>
		private void ExecuteScriptThread()
		{
			try
			{
				ExecuteScript();
			}
			catch
			{
			}
			if (Global.MainForm.Created)
			{
				Global.BeginInvoke(new EventHandler(ExecuteComplete), this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Runs statements one list item at a time, from the last item to the first. It commits
		/// after each success, and rolls back and stops at the first error.
		/// </summary>
		private void ExecuteScript()
		{
			try
			{
				// itemIndex is kept equal to the list position of the current item, which is also the
				// index of its NotificationInfo in m_scriptInfo. This assumes GetScript produced
				// one NotificationInfo per list item, in list order.
				int itemIndex = imageListBoxControl.ItemCount - 1;
				foreach (DropListItem item in new IterReverse(imageListBoxControl.Items))
				{
					NotificationInfo notificationInfo = m_scriptInfo.NotificationInfo[itemIndex];
					string statement = notificationInfo.Statement.ToString();
					// Empty statements and statements starting with -- are not executed, yet the
					// item still counts as processed and is committed.
					if (statement.Length > 0 && !statement.StartsWith("--"))
					{
						try
						{
							List<CommandResult> commandResults;
							// Statements calling DSNTPSMP get a VarChar output parameter, set to
							// empty, to receive the utility's return code.
							if (statement.Contains("DSNTPSMP"))
							{
								IDataParameter dataParameter = base.Connection.CreateParameter("VarChar");
								dataParameter.Value = string.Empty;
								dataParameter.Direction = ParameterDirection.Output;
								commandResults = m_engine.ExecuteScript(statement, dataParameter);
							}
							else
							{
								commandResults = m_engine.ExecuteScript(statement);
							}
							foreach (CommandResult commandResult in commandResults)
							{
								// A command exception is rethrown so that the DatabaseException
								// handler or the outer handler records it.
								if (commandResult.Exception != null)
								{
									throw commandResult.Exception;
								}
								if (commandResult.Command.Contains("DSNTPSMP") && commandResult.OutputParameters != null)
								{
									// The return code starts at 999, so a missing or non-string
									// output counts as a failure; a string that fails to parse
									// throws a BaseException instead. Codes up to 4 pass: "0" or
									// "4" succeed, "8" fails.
									int returnCode = 999;
									try
									{
										if (commandResult.OutputParameters.Length >= 1 && commandResult.OutputParameters[0].Value is string)
										{
											returnCode = int.Parse((string)commandResult.OutputParameters[0].Value);
										}
									}
									catch
									{
										throw new BaseException(Global.GetString("Unable to determine SQL Procedure destroy utility result for {0}.{1}", DB2TrlParser.DoubleQuote(notificationInfo.Trl.Parser.Schema), DB2TrlParser.DoubleQuote(notificationInfo.Trl.Parser.DatabaseObject)));
									}
									if (returnCode > 4)
									{
										string failureMessage = Global.GetString("SQL Procedure destroy fails for {0}.{1}, rc = {2}.", DB2TrlParser.DoubleQuote(notificationInfo.Trl.Parser.Schema), DB2TrlParser.DoubleQuote(notificationInfo.Trl.Parser.DatabaseObject), returnCode);
										failureMessage += Environment.NewLine;
										// Adds detail to the failure text. A string result is
										// appended unless it contains "Execution successful". A
										// table result adds one line per row of COLUMN: value
										// pairs joined by commas, for example "MSG: x, RC: 8".
										string resultText = commandResult.Result as string;
										FastTable fastTable = commandResult.Result as FastTable;
										if (resultText != null)
										{
											if (!resultText.Contains("Execution successful"))
											{
												failureMessage += resultText;
												failureMessage += Environment.NewLine;
											}
										}
										else if (fastTable != null && fastTable.Count > 0)
										{
											int count = fastTable.Columns.Count;
											foreach (FastRow row in fastTable.Rows)
											{
												for (int i = 0; i < count; i++)
												{
													if (i > 0)
													{
														failureMessage += ", ";
													}
													failureMessage = failureMessage + fastTable.Columns[i].ColumnName + ": " + row[i]?.ToString();
												}
												failureMessage += Environment.NewLine;
											}
										}
										// The message goes to the front of the list, and the flag
										// ends the loop after the rollback below.
										m_errorMessages.Insert(0, failureMessage);
										m_executeError = true;
									}
								}
							}
						}
						catch (DatabaseException ex)
						{
							m_executeError = true;
							m_errorMessages.Insert(0, ex.InnerException.Message);
						}
					}
					// m_executeError is only ever set to true inside this loop, so the first error
					// ends the run; items committed earlier stay committed.
					if (!m_executeError)
					{
						m_listItemsProcessed.Add(itemIndex);
						base.Connection.CommitConnection(m_engine.DbConnection);
					}
					else
					{
						base.Connection.RollbackConnection(m_engine.DbConnection);
						break;
					}
					// Keeps itemIndex equal to the list position of the next item in reverse
					// order.
					itemIndex--;
				}
			}
			catch (Exception ex2)
			{
				m_executeError = true;
				m_errorMessages.Insert(0, ex2.Message);
				base.Connection.RollbackConnection(m_engine.DbConnection);
			}
		}

		/// <summary>
		/// Finishes a run on the UI thread. It joins the worker, removes processed items from the
		/// list and raises a database-object alert for each. It then either shows all collected
		/// errors or reports success and closes the form.
		/// </summary>
		private void ExecuteComplete(object sender, EventArgs e)
		{
			bool closeForm = false;
			try
			{
				try
				{
					if (base.AllowBackgroundExecute && m_executeThread != null)
					{
						m_executeThread.Join();
						m_executeThread = null;
						StopProgressBar();
					}
					// Positions were added in descending order, so each RemoveAt leaves the
					// positions of the remaining ones valid. Example: processed [4, 3] removes
					// item 4, then item 3. Each notification is read by the same position from
					// m_scriptInfo, which this method does not change.
					foreach (int listItemsProcessed in m_listItemsProcessed)
					{
						imageListBoxControl.Items.RemoveAt(listItemsProcessed);
						NotificationInfo notificationInfo = m_scriptInfo.NotificationInfo[listItemsProcessed];
						NotificationManager.DBObjectAlert(this, notificationInfo.Trl, notificationInfo.Activity, notificationInfo.CreateStatement, notificationInfo.AlterStatement, notificationInfo.Data);
					}
				}
				catch
				{
				}
				StringBuilder stringBuilder = new StringBuilder();
				// Any recorded message marks the run as failed, and all messages appear in one
				// warning, newest first.
				if (m_errorMessages.Count > 0)
				{
					ScriptFailed(m_engine);
					foreach (string errorMessage in m_errorMessages)
					{
						stringBuilder.Append(errorMessage + Environment.NewLine);
					}
					ConfirmationForm.Show(SystemIcons.Warning, stringBuilder.ToString());
				}
				else
				{
					ScriptSuccessfull(m_engine);
					NotifySuccess();
					closeForm = true;
				}
			}
			finally
			{
				m_engine = null;
				ClearExecution();
				EnableUI();
				if (closeForm)
				{
					Close();
				}
			}
		}

		/// <summary>
		/// Empty override, so progress updates from the base class do nothing on this form.
		/// </summary>
		protected override void UpdateProgressBar(int finishedSteps, int totalSteps)
		{
		}

		/// <summary>
		/// Designer layout. Besides resources and help topics, it places toadTreeList1 on the
		/// Impact page. It also wires list selection changes to tabExtraChanged, so switching items
		/// refreshes the Impact tree or the drop rule.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Quest.Toad.DB2.Doe.DB2DropEditForm));
			toadTreeList1 = new Quest.Toad.TreeList.ToadTreeList();
			treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			doePageControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)imageListBoxControl).BeginInit();
			((System.ComponentModel.ISupportInitialize)pageLabelPanel).BeginInit();
			pageLabelPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)tabControlExtra).BeginInit();
			tabControlExtra.SuspendLayout();
			tabOptions.SuspendLayout();
			tabImpact.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)toadTreeList1).BeginInit();
			((System.ComponentModel.ISupportInitialize)this).BeginInit();
			SuspendLayout();
			helpTopicProvider.SetHelpFile(doePageControl, "");
			helpTopicProvider.SetHelpTopic(doePageControl, "");
			resources.ApplyResources(doePageControl, "doePageControl");
			globalImageListManager.SetGlobalImages(imageListBoxControl, null);
			helpTopicProvider.SetHelpFile(imageListBoxControl, "");
			helpTopicProvider.SetHelpTopic(imageListBoxControl, "");
			resources.ApplyResources(imageListBoxControl, "imageListBoxControl");
			imageListBoxControl.SelectedIndexChanged += new System.EventHandler(tabExtraChanged);
			helpTopicProvider.SetHelpFile(pageLabelPanel, "");
			helpTopicProvider.SetHelpTopic(pageLabelPanel, "");
			pageLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
			pageLabel.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			pageLabel.Appearance.ForeColor = System.Drawing.Color.Black;
			pageLabel.Appearance.Image = (System.Drawing.Image)resources.GetObject("pageLabel.Appearance.Image");
			pageLabel.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			pageLabel.Appearance.Options.UseBackColor = true;
			pageLabel.Appearance.Options.UseFont = true;
			pageLabel.Appearance.Options.UseForeColor = true;
			pageLabel.Appearance.Options.UseImage = true;
			pageLabel.Appearance.Options.UseTextOptions = true;
			pageLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			helpTopicProvider.SetHelpFile(pageLabel, "");
			helpTopicProvider.SetHelpTopic(pageLabel, "");
			resources.ApplyResources(pageLabel, "pageLabel");
			helpTopicProvider.SetHelpFile(collapsibleSplitter, "");
			helpTopicProvider.SetHelpTopic(collapsibleSplitter, "");
			resources.ApplyResources(collapsibleSplitter, "collapsibleSplitter");
			tabControlExtra.AppearancePage.Header.BorderColor = System.Drawing.Color.Transparent;
			tabControlExtra.AppearancePage.Header.Options.UseBorderColor = true;
			globalImageListManager.SetGlobalImages(tabControlExtra, null);
			helpTopicProvider.SetHelpFile(tabControlExtra, "");
			helpTopicProvider.SetHelpTopic(tabControlExtra, "");
			tabControlExtra.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
			tabControlExtra.LookAndFeel.UseDefaultLookAndFeel = false;
			tabControlExtra.SelectedTabPage = tabOptions;
			resources.ApplyResources(tabControlExtra, "tabControlExtra");
			helpTopicProvider.SetHelpFile(tabOptions, "");
			helpTopicProvider.SetHelpTopic(tabOptions, "");
			resources.ApplyResources(tabOptions, "tabOptions");
			helpTopicProvider.SetHelpFile(propertyGrid, "");
			helpTopicProvider.SetHelpTopic(propertyGrid, "");
			resources.ApplyResources(propertyGrid, "propertyGrid");
			tabImpact.Controls.Add(toadTreeList1);
			helpTopicProvider.SetHelpFile(tabImpact, "");
			helpTopicProvider.SetHelpTopic(tabImpact, "");
			resources.ApplyResources(tabImpact, "tabImpact");
			globalImageListManager.SetGlobalImages(toolTip, null);
			resources.ApplyResources(toadTreeList1, "toadTreeList1");
			globalImageListManager.SetGlobalImages(toadTreeList1, null);
			helpTopicProvider.SetHelpFile(toadTreeList1, "");
			helpTopicProvider.SetHelpTopic(toadTreeList1, "");
			toadTreeList1.Name = "toadTreeList1";
			toadTreeList1.OptionsBehavior.AllowIncrementalSearch = true;
			toadTreeList1.OptionsBehavior.AutoNodeHeight = false;
			toadTreeList1.OptionsSelection.EnableAppearanceFocusedCell = false;
			toadTreeList1.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Solid;
			treeListColumn1.Name = "treeListColumn1";
			resources.ApplyResources(treeListColumn1, "treeListColumn1");
			resources.ApplyResources(this, "$this");
			helpTopicProvider.SetHelpFile(this, "Toad.chm");
			helpTopicProvider.SetHelpTopic(this, "23");
			base.Name = "DB2DropEditForm";
			doePageControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)imageListBoxControl).EndInit();
			((System.ComponentModel.ISupportInitialize)pageLabelPanel).EndInit();
			pageLabelPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)tabControlExtra).EndInit();
			tabControlExtra.ResumeLayout(false);
			tabOptions.ResumeLayout(false);
			tabImpact.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)toadTreeList1).EndInit();
			((System.ComponentModel.ISupportInitialize)this).EndInit();
			ResumeLayout(false);
		}

		/// <summary>
		/// Refreshes the Extra tabs for the selected list item. On the Impact page it loads
		/// dependents, removes entries with a restrApplied reference and sorts the rest with
		/// DropImpactComparer. Each entry is then filed under one of five bucket nodes beneath a
		/// root for the item, grouped by SQL object type. On a DB2 table's Options page it reloads
		/// DROPRULE into the item's TableDropOption.
		/// </summary>
		private void tabExtraChanged(object sender, EventArgs e)
		{
			if (tabControlExtra.SelectedTabPage.Name == "tabImpact")
			{
				using (Busy busy = new Busy())
				{
					DevExpress.XtraTreeList.Nodes.TreeListNode rootNode = null;
					DropListItem item = null;
					// With nothing selected the method returns and the tree is left as it was.
					if (imageListBoxControl.SelectedIndices.Count > 0)
					{
						item = (DropListItem)imageListBoxControl.Items[imageListBoxControl.SelectedIndex];
					}
					if (item == null)
					{
						return;
					}
					ITrlImages trlImages = item.Trl as ITrlImages;
					int imageIndex = -1;
					if (trlImages != null)
					{
						imageIndex = trlImages.ImageIndex;
					}
					toadTreeList1.ClearNodes();
					try
					{
						IList<ActionItem> dependents = GetDependents(item);
						toadTreeList1.BeginUnboundLoad();
						// The root text is schema.object, or just the object when the schema is
						// empty.
						rootNode = toadTreeList1.AppendNode(new object[1] { ((!string.IsNullOrEmpty(item.Trl.Parser.Schema)) ? (item.Trl.Parser.Schema + ".") : string.Empty) + item.Trl.Parser.DatabaseObject }, -1);
						rootNode.ImageIndex = (rootNode.SelectImageIndex = imageIndex);
						toadTreeList1.EndUnboundLoad();
						List<ActionItem> restrAppliedItems = new List<ActionItem>();
						foreach (ActionItem dependent in dependents)
						{
							if (dependent.ReferenceKind == ReferencesKindInd.restrApplied)
							{
								restrAppliedItems.Add(dependent);
							}
						}
						foreach (ActionItem restrictedItem in restrAppliedItems)
						{
							dependents.Remove(restrictedItem);
						}
						restrAppliedItems.Clear();
						restrAppliedItems = null;
						ArrayList arrayList = new ArrayList(new List<ActionItem>(dependents));
						// Sorting puts entries with equal action, type, owner and name next to
						// each other, which the repeat check below depends on.
						if (arrayList.Count > 1)
						{
							DropImpactComparer comparer = new DropImpactComparer();
							arrayList.Sort(comparer);
						}
						toadTreeList1.BeginUnboundLoad();
						ActionItem actionItem = null;
						toadTreeList1.OptionsBehavior.Editable = false;
						toadTreeList1.OptionsView.ShowRoot = true;
						// The Tags on the five bucket nodes are what toadTreeList1_OnMouseMove
						// uses to choose a tooltip.
						DevExpress.XtraTreeList.Nodes.TreeListNode restrictNode = toadTreeList1.AppendNode(new object[1] { "Objects restricting drop" }, rootNode);
						restrictNode.Tag = "RESTRICT";
						DevExpress.XtraTreeList.Nodes.TreeListNode cascadeNode = toadTreeList1.AppendNode(new object[1] { "Cascaded objects" }, rootNode);
						cascadeNode.Tag = "CASCADE";
						DevExpress.XtraTreeList.Nodes.TreeListNode inoperativeNode = toadTreeList1.AppendNode(new object[1] { "Inoperative objects" }, rootNode);
						inoperativeNode.Tag = "INOPERATIVE";
						DevExpress.XtraTreeList.Nodes.TreeListNode invalidateNode = toadTreeList1.AppendNode(new object[1] { "Invalidated objects" }, rootNode);
						invalidateNode.Tag = "INVALIDATE";
						DevExpress.XtraTreeList.Nodes.TreeListNode autoRevalidateNode = toadTreeList1.AppendNode(new object[1] { "Auto-revalidated objects" }, rootNode);
						autoRevalidateNode.Tag = "AUTOREVALIDATE";
						restrictNode.ImageIndex = (restrictNode.SelectImageIndex = 129);
						cascadeNode.ImageIndex = (cascadeNode.SelectImageIndex = 191);
						inoperativeNode.ImageIndex = (inoperativeNode.SelectImageIndex = 199);
						autoRevalidateNode.ImageIndex = (autoRevalidateNode.SelectImageIndex = 4);
						invalidateNode.ImageIndex = (invalidateNode.SelectImageIndex = 330);
						DevExpress.XtraTreeList.Nodes.TreeListNode currentGroupNode = null;
						foreach (ActionItem impactItem in arrayList)
						{
							// Entries with no final impact are not shown.
							if (impactItem.ImpactActionFinal == ActionImpactInd.None)
							{
								continue;
							}
							// An entry is shown only if its key object, final action or SQL type
							// differs from the last shown entry, so consecutive repeats are
							// skipped. Example: two sorted entries for the same view with
							// DropImpactInvalid produce one node.
							if (actionItem == null || !(actionItem.KeyObject == impactItem.KeyObject) || actionItem.ImpactActionFinal != impactItem.ImpactActionFinal || actionItem.SQLType != impactItem.SQLType)
							{
								DevExpress.XtraTreeList.Nodes.TreeListNode bucketNode = null;
								switch (impactItem.ImpactActionFinal)
								{
								case ActionImpactInd.DropImpact:
									bucketNode = cascadeNode;
									break;
								case ActionImpactInd.DropImpactInoperative:
									bucketNode = inoperativeNode;
									break;
								case ActionImpactInd.DropImpactInvalid:
									bucketNode = invalidateNode;
									break;
								case ActionImpactInd.DropImpactRebind:
									bucketNode = autoRevalidateNode;
									break;
								case ActionImpactInd.DropFailure:
									bucketNode = restrictNode;
									break;
								}
								DevExpress.XtraTreeList.Nodes.TreeListNode groupNode = null;
								// Dependent MQTs get a new "Materialized Query Tables" group each
								// time. Other types reuse a group under the bucket with the same
								// icon and text, or create one.
								if (impactItem.SQLType == SQLObject.MQT && impactItem.SubType == ActionObjectType.Dependent)
								{
									groupNode = toadTreeList1.AppendNode(new object[1] { "Materialized Query Tables" }, bucketNode);
									groupNode.ImageIndex = 277;
									groupNode.SelectImageIndex = 277;
								}
								else
								{
									List<DevExpress.XtraTreeList.Nodes.TreeListNode> matchingGroupNodes = Enumerable.ToList(Enumerable.Where(bucketNode.Nodes, (DevExpress.XtraTreeList.Nodes.TreeListNode n) => n.ImageIndex == SQLObjUtils.GetIcon(impactItem.SQLType) && n.SelectImageIndex == SQLObjUtils.GetIcon(impactItem.SQLType) && n.GetDisplayText(0) == SQLObjUtils.GetGroupDisplayText(impactItem.SQLType)));
									if (Enumerable.Count(matchingGroupNodes) > 0)
									{
										groupNode = matchingGroupNodes[0];
									}
									else
									{
										groupNode = toadTreeList1.AppendNode(new object[1] { SQLObjUtils.GetGroupDisplayText(impactItem.SQLType) }, bucketNode);
										groupNode.ImageIndex = SQLObjUtils.GetIcon(impactItem.SQLType);
										groupNode.SelectImageIndex = SQLObjUtils.GetIcon(impactItem.SQLType);
									}
								}
								currentGroupNode = groupNode;
								// The leaf shows owner.subname when a sub-name exists and
								// owner.name otherwise, without the owner prefix when the owner is
								// null. Type and action fill the extra cells.
								if (!string.IsNullOrEmpty(impactItem.SubName))
								{
									if (impactItem.KeyObject.Owner != null)
									{
										toadTreeList1.AppendNode(new object[3]
										{
											impactItem.KeyObject.Owner + "." + impactItem.SubName,
											impactItem.KeyObject.Type.ToString(),
											impactItem.ImpactActionFinal.ToString()
										}, currentGroupNode.Id, currentGroupNode.ImageIndex, currentGroupNode.SelectImageIndex, currentGroupNode.StateImageIndex);
									}
									else
									{
										toadTreeList1.AppendNode(new object[3]
										{
											impactItem.SubName,
											impactItem.KeyObject.Type.ToString(),
											impactItem.ImpactActionFinal.ToString()
										}, currentGroupNode.Id, currentGroupNode.ImageIndex, currentGroupNode.SelectImageIndex, currentGroupNode.StateImageIndex);
									}
								}
								else if (impactItem.KeyObject.Owner != null)
								{
									toadTreeList1.AppendNode(new object[3]
									{
										impactItem.KeyObject.Owner + "." + impactItem.KeyObject.Name,
										impactItem.KeyObject.Type.ToString(),
										impactItem.ImpactActionFinal.ToString()
									}, currentGroupNode.Id, currentGroupNode.ImageIndex, currentGroupNode.SelectImageIndex, currentGroupNode.StateImageIndex);
								}
								else
								{
									toadTreeList1.AppendNode(new object[3]
									{
										impactItem.KeyObject.Name,
										impactItem.KeyObject.Type.ToString(),
										impactItem.ImpactActionFinal.ToString()
									}, currentGroupNode.Id, currentGroupNode.ImageIndex, currentGroupNode.SelectImageIndex, currentGroupNode.StateImageIndex);
								}
								actionItem = impactItem;
							}
						}
						toadTreeList1.EndUnboundLoad();
						if (rootNode != null)
						{
							rootNode.ExpandAll();
						}
					}
					finally
					{
						// Releases the connection that GetDependents stored in the dbConnection
						// field.
						base.Connection.Release(dbConnection);
					}
				}
			}
			// The type test uses the form's Trl, while the catalog lookup uses the selected item's
			// schema and name. The rule is copied only when the item has a TableDropOption and
			// exactly one row returns.
			if (base.Connection.Type == "DB2" && Trl.Parser.Type == "TABLE" && tabControlExtra.SelectedTabPage.Name == "tabOptions")
			{
				DropListItem selectedItem = null;
				if (imageListBoxControl.SelectedIndices.Count > 0)
				{
					selectedItem = (DropListItem)imageListBoxControl.Items[imageListBoxControl.SelectedIndex];
				}
				if (selectedItem == null)
				{
					return;
				}
				TableDropOption tableDropOption = selectedItem.Options as TableDropOption;
				string sql = "Select DROPRULE from SYSCAT.TABLES WHERE TABSCHEMA = ? AND TABNAME = ?";
				object[] parameters = new object[2] { selectedItem.Trl.Parser.Schema, selectedItem.Trl.Parser.DatabaseObject };
				FastTable fastTable = ExecuteSql(sql, parameters);
				if (tableDropOption != null && fastTable.Rows.Count == 1)
				{
					FastRow fastRow = fastTable.Rows[0];
					tableDropOption.DropRule = fastRow["DROPRULE"].ToString();
				}
			}
		}

		/// <summary>
		/// Shows a hint only for bucket nodes, whose Tag strings select the text; other nodes get
		/// no Tag here and show nothing. The reshow delay is set to zero so the hint changes at
		/// once when the cursor moves between buckets.
		/// </summary>
		public void toadTreeList1_OnMouseMove(object sender, MouseEventArgs e)
		{
			ToolTipController toolTipController = (sender as DevExpress.XtraTreeList.TreeList).GetToolTipController();
			toolTipController.ReshowDelay = 0;
			toolTipController.ToolTipLocation = ToolTipLocation.RightBottom;
			Point position = Cursor.Position;
			Point pt = toadTreeList1.PointToClient(position);
			TreeListHitInfo treeListHitInfo = toadTreeList1.CalcHitInfo(pt);
			DevExpress.XtraTreeList.Nodes.TreeListNode node = treeListHitInfo.Node;
			if (node != null)
			{
				string nodeTag = (string)node.Tag;
				if (nodeTag != null)
				{
					switch (nodeTag)
					{
					case "RESTRICT":
						toolTipController.ShowHint("The underlying object cannot be dropped as long as the object that depends on it exists.");
						return;
					case "CASCADE":
						toolTipController.ShowHint("Dropping the underlying object causes the object that depends on it (the depending object) to be dropped as well. However, if the depending object cannot be dropped because it has a Restrict dependency on some other object, the drop of the underlying object will fail.");
						return;
					case "INOPERATIVE":
						toolTipController.ShowHint("Dropping the underlying object causes the object that depends on it to become inoperative. It remains inoperative until a user takes some explicit action.");
						return;
					case "INVALIDATE":
						toolTipController.ShowHint("Dropping the underlying object causes the object that depends on it to become invalid.");
						return;
					case "AUTOREVALIDATE":
						toolTipController.ShowHint("Dropping the underlying object causes the object that depends on it to become invalid. The database manager attempts to revalidate the invalid object.");
						return;
					}
				}
			}
		}

		/// <summary>
		/// Draws the focused node itself. It clears the cell to the window colour, highlights only
		/// a rectangle as wide as the measured text plus one pixel, and marks the event handled so
		/// the default drawing is skipped.
		/// </summary>
		public void toadTreeList1_OnCustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
		{
			DevExpress.XtraTreeList.TreeList treeList = sender as DevExpress.XtraTreeList.TreeList;
			if (e.Node == treeList.FocusedNode)
			{
				e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
				Rectangle layoutRectangle = new Rectangle(e.EditViewInfo.ContentRect.Left, e.EditViewInfo.ContentRect.Top, Convert.ToInt32(e.Graphics.MeasureString(e.CellText, e.Appearance.Font).Width + 1f), e.EditViewInfo.ContentRect.Height);
				e.Graphics.FillRectangle(SystemBrushes.Highlight, layoutRectangle);
				e.Graphics.DrawString(e.CellText, e.Appearance.Font, SystemBrushes.HighlightText, layoutRectangle);
				e.Handled = true;
			}
		}

		/// <summary>
		/// Returns linked objects for one item. CONDITION objects return an empty list without
		/// touching the connection. Otherwise, a connection without a transaction is stored in
		/// dbConnection for tabExtraChanged to release. The factory is pointed at that connection,
		/// which is rolled back before the query.
		/// </summary>
		private IList<ActionItem> GetDependents(DropListItem item)
		{
			if (item.Trl.Parser.Type == "CONDITION")
			{
				return new List<ActionItem>(0);
			}
			dbConnection = base.Connection.DbWithoutTransaction();
			con = dbConnection;
			factory.SetConnection(con, true);
			base.Connection.RollbackConnection(dbConnection);
			NodeId cnsIdentifier = CNSScripterAdapter.GetCnsIdentifier(item.Trl);
			List<NodeId> nodeIds = new List<NodeId>();
			nodeIds.Add(cnsIdentifier);
			return factory.GetDetailedLinkedObjectList(nodeIds, false, true, true);
		}

		/// <summary>
		/// Runs a query with positional ? parameters through the connection's adapter and returns
		/// the filled table; callers check Rows.Count for a single row.
		/// </summary>
		private FastTable ExecuteSql(string sql, object[] parameters)
		{
			FastTable fastTable = new FastTable();
			IFastDataAdapter adapter = base.Connection.Adapter(sql, parameters);
			adapter.Fill(fastTable);
			return fastTable;
		}
	}
}
