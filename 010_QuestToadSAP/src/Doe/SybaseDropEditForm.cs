/*
 * Builds a drop script with one NotificationInfo for each listed item whose trl implements
 * ITrlDrop. On SybaseProvider connections each item's SQL is prefixed with a database switch and
 * ended with the batch terminator, and foreign keys may first switch user. After execution, a
 * TrlToRefresh from the tag args is announced as altered. DropIndexes starts an alter run for a
 * table context and carries the table as that refresh target.
 */
using System;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Util;
using Quest.Toad.ActionManagement;
using Quest.Toad.Trl;
using Quest.Toad.Notification;
using Quest.Toad.Data.Providers;
using Quest.Toad.Doe.Base;
using Quest.Toad.SAP.Trl.ASE.ForeignKey;
using Quest.Toad.SAP.Trl.ASE.User;

namespace Quest.Toad.SAP.Doe
{
	/// <summary>
	/// Helping class to use for dropping objects belonging one database.
	/// </summary>
	public sealed class SybaseDropEditForm : DropEditForm
	{
		public SybaseDropEditForm()
		{
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SybaseDropEditForm));
			this.doePageControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.imageListBoxControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// doePageControl
			// 
			this.helpTopicProvider.SetHelpFile(this.doePageControl, "");
			this.helpTopicProvider.SetHelpTopic(this.doePageControl, "");
			resources.ApplyResources(this.doePageControl, "doePageControl");
			this.toolTip.SetSuperTip(this.doePageControl, null);
			// 
			// collapsibleSplitter
			// 
			this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter, "");
			this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter, "");
			this.toolTip.SetSuperTip(this.collapsibleSplitter, null);
			resources.ApplyResources(this.collapsibleSplitter, "collapsibleSplitter");
			// 
			// propertyGrid
			// 
			this.helpTopicProvider.SetHelpFile(this.propertyGrid, "");
			this.helpTopicProvider.SetHelpTopic(this.propertyGrid, "");
			resources.ApplyResources(this.propertyGrid, "propertyGrid");
			this.toolTip.SetSuperTip(this.propertyGrid, null);
			// 
			// imageListBoxControl
			// 
			this.helpTopicProvider.SetHelpFile(this.imageListBoxControl, "");
			this.helpTopicProvider.SetHelpTopic(this.imageListBoxControl, "");
			resources.ApplyResources(this.imageListBoxControl, "imageListBoxControl");
			// 
			// pageLabel
			// 
			this.helpTopicProvider.SetHelpFile(this.pageLabel, "");
			this.helpTopicProvider.SetHelpTopic(this.pageLabel, "");
			resources.ApplyResources(this.pageLabel, "pageLabel");
			this.toolTip.SetSuperTip(this.pageLabel, null);
			// 
			// SybaseDropEditForm
			// 
			resources.ApplyResources(this, "$this");
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "SybaseDropEditForm";
			this.toolTip.SetSuperTip(this, null);
			this.doePageControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.imageListBoxControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}

		public override ScriptInfo GetScript()
		{
			ScriptInfo scriptInfo = new ScriptInfo();

			foreach (DropListItem item in this.imageListBoxControl.Items)
			{
				ITrlDrop trl = item.Trl as ITrlDrop;
				if (trl != null)
				{
					NotificationInfo nInfo = new NotificationInfo(ObjectActivity.Drop, item.Trl);
					StringBuilder strBuilder = new StringBuilder();
					if (Connection.Provider is SybaseProvider)
					{
						// Server-level objects in this list run from master. Other objects switch
						// to their parser schema, quoted when the scheme requires it, so schema
						// "db1" with terminator "go" yields "use db1\ngo\n".
						if (item.Trl is Toad.SAP.Trl.ASE.Database.DatabaseTrl ||
							 item.Trl is Toad.SAP.Trl.ASE.Device.DeviceTrl ||
							 item.Trl is Toad.SAP.Trl.ASE.Login.LoginTrl ||																	
							 item.Trl is Toad.SAP.Trl.ASE.Profile.ProfileTrl ||
							 item.Trl is Toad.SAP.Trl.ASE.RemoteServer.RemoteServerTrl ||
							 item.Trl is Toad.SAP.Trl.ASE.ServerRole.ServerRoleTrl ||
							 item.Trl is Toad.SAP.Trl.ASE.Cache.CacheTrl ||
							 item.Trl is Toad.SAP.Trl.ASE.EngineGroup.EngineGroupTrl ||
							item.Trl is Toad.SAP.Trl.ASE.ScheduledJobs.JobTrl ||
							 item.Trl is Toad.SAP.Trl.ASE.ScheduledJobs.SchedJobsTrl ||
							item.Trl is Toad.SAP.Trl.ASE.ScheduledJobs.ScheduleTrl || 
							 item.Trl is Toad.SAP.Trl.ASE.ResourceLimit.ResourceLimitTrl || 
							 item.Trl is Toad.SAP.Trl.ASE.ExecutionClass.ExecutionClassTrl)
						{
							strBuilder.AppendFormat("use master\n{0}\n", Connection.BatchTerminator);
						}
						else if (Connection.Scheme.NeedsQuoteInSql(item.Trl.Connection, item.Trl.Parser.Schema))
						{
							strBuilder.AppendFormat("use {0}\n{1}\n", Connection.Scheme.Quote(item.Trl.Connection, item.Trl.Parser.Schema, true), Connection.BatchTerminator);
						}
						else
						{
							strBuilder.AppendFormat("use {0}\n{1}\n", item.Trl.Parser.Schema, Connection.BatchTerminator);
						}
					}

					// The owner name comes from Extra[0]. When neither it nor the matching user's
					// login equals the connection's user name, setuser is prepended with single
					// quotes doubled, so O'Neil becomes 'O''Neil'.
					if (Trl.Connection.Provider is SybaseProvider && trl is ForeignKeyTrl)
					{
						UserListTrl userListTrl = new UserListTrl(item.Trl.Parser.Schema, Connection);
						UserTrl user = null;
						foreach (ITrl trlUser in userListTrl.GetTrls())
						{
							if (trlUser.Name == item.Trl.Parser.Extra[0])
							{
								user = trlUser as UserTrl;
								break;
							}
						}
						if (!item.Trl.Parser.Extra[0].Equals(Connection.ConnectOptions.UserName) && !user.LoginName.Equals(Connection.ConnectOptions.UserName))
						{
							strBuilder.AppendLine(String.Format("setuser '{0}' ", item.Trl.Parser.Extra[0].Replace("'", "''")));
							strBuilder.AppendLine(Connection.BatchTerminator);
						}
					}
					strBuilder.Append(trl.GetDropSql(item.Options));
					if (Connection.Provider is SybaseProvider)
					{
						strBuilder.AppendLine(Connection.BatchTerminator);
					}
					nInfo.Append(strBuilder.ToString());

					// Extra trls returned by the drop are attached, so listeners are also told
					// about them.
					ITrl[] tempTrls = trl.GetDropExtraTrls(item.Options);
					if (tempTrls != null && tempTrls.Length > 0)
						nInfo.ExtraTrls.AddRange(tempTrls);

					scriptInfo.NotificationInfo.Add(nInfo);
				}
			}

			return scriptInfo;
		}


		protected override void BackgroundExecutionFinished(object sender, ScriptEngineDoneArgs e)
		{
			base.BackgroundExecutionFinished(sender, e);
			var tagArgs = this.CustomModeTag as SybaseDoeCustomTagArgs;

			if (tagArgs != null && tagArgs.TrlToRefresh != null)
			{
				// The refresh target is announced as altered, so listeners refresh it.
				Notification.NotificationManager.DBObjectAlert(this, tagArgs.TrlToRefresh, Notification.ObjectActivity.Alter);
			}
		}

		/// <summary>
		/// Only a TableTrl context starts the alter run, using the invocation point's data trls as
		/// the items to edit.
		/// </summary>
		public static void DropIndexes(object sender, ItemClickEventArgs e)
		{
			UIActionEntry uiEntry = UIActionEntry.GetUIActionEntry(e.Item);
			if (uiEntry != null)
			{
				ITrl trl = UIActionEntry.GetContextTrl(uiEntry);

				if (trl is Toad.SAP.Trl.ASE.Table.TableTrl)
				{
					SybaseDoeCustomTagArgs tagArgs = new SybaseDoeCustomTagArgs();
					tagArgs.TrlToRefresh = trl;
					ITrl[] EditTrls = uiEntry.UIInvocationPoint.GetDataTrls();
					BaseDoeForm.Alter(sender, uiEntry, EditTrls, tagArgs);
				}
			}
		}
	}
}
