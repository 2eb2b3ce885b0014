/*
 * Builds a read-only Sybase ASE script for one stored procedure and shows it in an embedded
 * editor. DataUpdated rebuilds the text from the Trl parser's schema, owner (Extra[0]) and object
 * name, in a fixed order: optional header, use, Setuser, optional drop and drop check, create
 * source, optional create check, optional execution mode, optional grants, then a closing bare
 * Setuser. Each section ends with the connection's batch terminator. Every checkbox change and
 * every splitter toggle calls DataUpdated again, and LoadOptions/SaveOptions move the checkbox and
 * splitter states to and from _scriptSettings. CreateTrl wraps a show Trl in a SybaseShowTrl whose
 * callback, CreateControl, reuses an existing control when it can.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Text;

using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.ASE.Procedure;
using Quest.Toad.SAP.Trl;
using Quest.Toad.Rdb;

using Quest.FastData;
using Quest.Toad.SAP.SQL;
using Quest.FastData.Net;
using DevExpress.XtraBars;
using Quest.Toad.Editor;


namespace Quest.Toad.SAP.Dov.ASE.Procedure
{
	/// <summary>
	/// Summary description for ScriptViewControl.
	/// </summary>
	public partial class ProcedureScriptViewControl : BaseScriptViewControl
	{
		#region init
		public ProcedureScriptViewControl()
		{
			// The designer already sets the control read-only; this also locks the underlying
			// document so its text can't be edited through the Editor either.
			InitializeComponent();

            // TAS-623 設為唯讀
            _editorControl.Editor.Document.ReadOnly = true;


            // 將右鍵改成使用TOAD的窗格開啟
            _editorControl.BarManager.QueryShowPopupMenu += new QueryShowPopupMenuEventHandler(BarManager_QueryShowPopupMenu);
		}

        /// <summary>
        /// 將原本右鍵結果重新設定改使用Toad原本的開啟事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void BarManager_QueryShowPopupMenu(object sender, QueryShowPopupMenuEventArgs e)
        {
            // When IsSAPFreeware() returns true, no item is added, but the handler below still
            // unsubscribes.
            if (!Map.MapValidation.IsSAPFreeware())
            {
                BarButtonItem item = new BarButtonItem(_editorControl.BarManager, Global.GetString("Open in Editor")
                                                       , 278
                                                       );

                item.ItemClick += new ItemClickEventHandler(itemSend_ItemClick);
                item.PaintStyle = BarItemPaintStyle.CaptionGlyph;
                item.Category = _editorControl.BarManager.Categories["Edit"];
                item.Visibility = BarItemVisibility.OnlyInRuntime;

                // BeginGroup places a separator above the new item in the editor's popup menu.
                BarItemLink link = _editorControl.PopupMenu.AddItem(item);
                link.BeginGroup = true;
            }

            // Unsubscribing after the first popup adds the item to the shared PopupMenu only once;
            // without this, every right-click would append another copy.
            _editorControl.BarManager.QueryShowPopupMenu -= new QueryShowPopupMenuEventHandler(BarManager_QueryShowPopupMenu);
        }
		#endregion

		#region scripts
		protected override void DataUpdated(object sender, EventArgs args)
		{
            // The base runs first; after that the whole script is rebuilt from an empty builder,
            // so earlier output never carries over. Option handlers call this with null sender and
            // args.
            base.DataUpdated(sender, args);

            // If either of these is checked, we should be able to re-check our batch again
            ceDrop.Enabled = cePrint.Enabled = ceGrants.Enabled = true;

            // The section order matters: the drop and verify blocks must come before the create
            // source, and the Setuser at the top is closed by the bare Setuser at the end.
            StringBuilder sb = new StringBuilder();
            if (ceHeader.Checked)
                AppendHeaderScript(sb);

            // Use
            sb.AppendFormat("use {0}\n{1}\n\n", 
                this.Trl.Connection.Scheme.NeedsQuoteInSql(this.Trl.Connection, Trl.Parser.Schema) ? 
                this.Trl.Connection.Scheme.Quote(this.Trl.Connection, Trl.Parser.Schema, true) : Trl.Parser.Schema, 
                this.Trl.Connection.BatchTerminator);

            // Setuser     因為DB產生script權限不足,所以抓Table資料所屬DB的user來建,但setuser不回去,仍會建在目前的DB下,ex:setuser dbo
            sb.AppendFormat("Setuser '{0}'\n{1}\n",
                Trl.Parser.Extra[0],
                this.Trl.Connection.BatchTerminator);

            // A trailing ";n" suffix is removed from the name, so "myproc;1" becomes "myproc" in
            // the drop, verify, execution-mode and grant text.
            string tblName = Trl.Parser.DatabaseObject;

            if (tblName.Contains(";"))
                tblName = tblName.Substring(0, tblName.LastIndexOf(";"));

            // Drop 
            if (ceDrop.Checked)
            {
                if (Trl.Parser.Extra != null && Trl.Parser.Extra.Length > 0)
                {
                    // 在XR不支援使用物件擁有者的方式DROP,需先切到該Database下
                    sb.AppendFormat("/***** drop procedure {0}.{1} if exists *****/\n", Trl.Parser.Extra[0], tblName);
                    // The existence test qualifies the name with the owner from Extra[0], so only
                    // that owner's procedure is dropped.
                    sb.AppendFormat("if exists (select * from sysobjects where id = OBJECT_ID('{0}.{1}'))\nbegin\n\t", Trl.Parser.Extra[0], tblName); // 因為script出來的資料是因為切換user導致連線是usr1,存取是usr2,所以需在提供所屬db
                    // The drop statement from the base class sits between begin and end, so it
                    // runs only when the object exists.
                    sb.Append(Drop(this._trl));
                }
                sb.AppendFormat("end\n{0}\n\n", this.Trl.Connection.BatchTerminator);
            }

            if (cePrint.Checked)
            {
                // Checks OBJECT_ID after the drop and prints either a failure or a success line
                // tagged with Trl.Parser.Type.
                sb.AppendFormat("/***** verify drop procedure {0}.{1} *****/\n", Trl.Parser.Extra[0], tblName);
                sb.AppendFormat("if OBJECT_ID('{0}.{1}') is not null \n\t\tprint '*** FAILED DROPPING {2} {0}.{1} ***' \nelse \n\t\tprint '*** DROPPED {2} {0}.{1} ***' \n{3}\n\n",
                    Trl.Parser.Extra[0], tblName, Trl.Parser.Type, this.Trl.Connection.BatchTerminator);
            }

            // Create
            sb.AppendFormat("/***** create procedure {0}.{1} *****/\n", Trl.Parser.Extra[0], Trl.Parser.DatabaseObject); // 因為script出來的資料是因為切換user導致連線是usr1,存取是usr2,所以需在提供所屬db
            // Source comes from the base class and holds the procedure's create text.
            sb.AppendLine(Source(this._trl));
            
            if (cePrint.Checked)
            {
                sb.AppendFormat("/***** verify create procedure {0}.{1} *****/\n", Trl.Parser.Extra[0], tblName);
                sb.AppendFormat("if OBJECT_ID('{0}.{1}') is not null \n\t\tprint '*** CREATED {2} {0}.{1} ***' \nelse \n\t\tprint '*** FAILED CREATING {2} {0}.{1} ***' \n{3}\n\n",
                    Trl.Parser.Extra[0], tblName, Trl.Parser.Type, this.Trl.Connection.BatchTerminator);
            }

            // Requires Trl to be a SybaseShowTrl that wraps a ProcedureTrl; any other shape throws
            // an InvalidCastException here.
            if (ceExeMode.Checked)
            {
                ProcedureTrl ptrl = ((ProcedureTrl)((SybaseShowTrl)(object)this.Trl).InternalTrl);
                SybaseTrlParser parser = new SybaseTrlParser(ptrl.Location);
                // The procedure mode is read from ProcedureData that a fresh parser pulls from the
                // internal Trl's Location; it is passed to sp_procxmode exactly as stored.
                ProcedureData data = parser.ExtraData<ProcedureData>();
                string pm = data.ProcedureMode;

                sb.AppendFormat("/***** execution mode for procedure {0}.{1} *****/\n", Trl.Parser.Extra[0], tblName); // 因為script出來的資料是因為切換user導致連線是usr1,存取是usr2,所以需在提供所屬db
                sb.AppendLine(String.Format("exec sp_procxmode '{0}.{1}', '{2}'\n{3}\n",
                    ptrl.Parser.Extra[0], tblName, pm,
                    this.Trl.Connection.BatchTerminator)); // 因為script出來的資料是因為切換user導致連線是usr1,存取是usr2,所以需在提供所屬db
            }

            // Unlike the execution-mode block, this block checks the wrapped Trl's type first and
            // does nothing if it isn't a ProcedureTrl.
            if (ceGrants.Checked && ((SybaseShowTrl)(object)this.Trl).InternalTrl is ProcedureTrl)
            {
                // The permissions Trl is cast to SybaseShowTrl to reach its FastTable, which is
                // read one row at a time.
                SybaseShowTrl st = (SybaseShowTrl)(object)((ProcedureTrl)((SybaseShowTrl)(object)this.Trl).InternalTrl).ProcedurePermissions;
                FastTable ft = st.FastTable;
                bool first = true;
                foreach (FastRow row in ft.Rows)
                {
                    // The heading is written only before the first row, so an empty permission
                    // table adds no grants section at all.
                    if (first)
                    {
                        if (first)
                        {
                            sb.AppendFormat("/***** grants for procedure {0}.{1} *****/\n", Trl.Parser.Extra[0], Trl.Parser.DatabaseObject);
                        }
                    }
                    // Rows whose action doesn't match 224 return an empty string, so they add
                    // nothing.
                    sb.Append(GetGrantScript("execute", 224, row));
                    first = false;
                }
            }

            // A Setuser with no name returns the session to its login identity, ending the Setuser
            // issued near the top.
            sb.AppendLine("Setuser\n" + this.Trl.Connection.BatchTerminator);

            _editorControl.LoadString(sb.ToString());
		}

		/// <summary>
		/// Returns a column list such as "(a,b ) " for Select, Update or References, and "" for any
		/// other type. Example: rows (a,Select), (b,Select), (All,Select) with type "Select" give
		/// "(a,b ) ", because "All" is skipped.
		/// </summary>
		public string GetPermission(string type, string user)
		{
			if (type == "Select" || type == "Update" || type == "References")
			{
				SqlTrl trl = new SqlTrl(Trl.Location + "/PERMISSIONS", Trl.Connection);
				trl.Name = "Permissions";
				trl.Sql = InitSql.PermissionInfoForUserSql;
                // The object is qualified as owner.name only when Extra has more than one element
                // and Extra[0] is non-empty; otherwise the bare name of the wrapped Trl is used.
                if (Trl.Parser.Extra != null && Trl.Parser.Extra.Length > 1 && !String.IsNullOrEmpty(Trl.Parser.Extra[0]))
                    trl.Parameters = new object[] { String.Format("{0}.{1}", Trl.Parser.Extra[0], ((SybaseShowTrl)(object)Trl).InternalTrl.Name), user };
                else
                    trl.Parameters = new object[] { ((SybaseShowTrl)(object)Trl).InternalTrl.Name, user };

				StringBuilder s = new StringBuilder();
				FastTable dt = trl.Data as FastTable;
				if (dt.Rows.Count == 0)
					return "";
				else 
				{
					foreach (FastRow dr in dt.Rows)
					{
						if (!dr["column"].ToString().Equals("All"))
						{
							if (dr["action"].ToString().Equals(type))
							{
								s.Append(dr["column"].ToString());
								s.Append(",");
							}
						}
					}

					string col = s.ToString();
					StringBuilder s2 = new StringBuilder();

					if (!String.IsNullOrEmpty(col))
					{
						// Substring drops the trailing comma left by the loop.
						return s2.Append("(" + col.Substring(0, col.Length - 1) + " ) ").ToString();
					}

					else
						return "";
				}
			}
			
			else
				return "";
			
		}

		private string GetGrantScript(string permissionName, int permissionID, FastRow row)
		{
			int action;
			// If action doesn't parse, TryParse leaves it at 0, so the row can't match a non-zero
			// permissionID.
			int.TryParse(row["action"].ToString(), out action);
			StringBuilder s = new StringBuilder();
			string objectOwner = Trl.Parser.Extra[0];
			string objectName = Trl.Parser.DatabaseObject;
			// Strips the ";n" suffix the same way DataUpdated does.
			if (objectName.LastIndexOf(";") >= 0)
				objectName = objectName.Substring(0, objectName.LastIndexOf(";"));

			// Owner and name are quoted only when the connection's scheme says they need it.
			objectOwner = Trl.Connection.Scheme.NeedsQuoteInSql(Trl.Connection, objectOwner) ? Trl.Connection.Scheme.Quote(Trl.Connection, objectOwner, true) : objectOwner;
			objectName = Trl.Connection.Scheme.NeedsQuoteInSql(Trl.Connection, objectName) ? Trl.Connection.Scheme.Quote(Trl.Connection, objectName, true) : objectName;
			
			// A protecttype of "0" gives a grant with grant option and "1" gives a plain grant;
			// any other value, or a non-matching action, returns "".
			if (permissionID.Equals(action))
			{
				if (row["protecttype"].ToString().Equals("0"))
				{
					s.AppendFormat("grant {0} on {1}.{2} to {3} with grant option\n{4}\n", permissionName, objectOwner, objectName, row["name"].ToString(), this.Trl.Connection.BatchTerminator);
				}
				else if (row["protecttype"].ToString().Equals("1"))
				{
					// The only caller in this class passes "execute", and GetPermission returns ""
					// for that, so the column list slot comes out empty.
					s.AppendFormat("grant {0} on {1}.{2} {4} to {3} \n{5}\n", permissionName, objectOwner, objectName, row["name"].ToString(), GetPermission(permissionName, row["name"].ToString()), this.Trl.Connection.BatchTerminator);
				}
			}

			return s.ToString();
		}

		#endregion

        #region options edit

        protected override void SaveOptions()
        {
            // The settings store "expanded", which is the opposite of the splitter's IsCollapsed.
            _scriptSettings.OptionsExpanded = !collapsibleSplitter1.IsCollapsed;
            _scriptSettings.IncludeHeader = ceHeader.Checked;
            _scriptSettings.IncludeDrop = ceDrop.Checked;
            _scriptSettings.IncludePrintStatements = cePrint.Checked;
            _scriptSettings.IncludeGrants = ceGrants.Checked;
            _scriptSettings.IncludeExecutionMode = ceExeMode.Checked;
        }

        protected override void LoadOptions()
        {
            // Expand box
            if (_scriptSettings.OptionsExpanded)
                collapsibleSplitter1.Expand();
            else
                collapsibleSplitter1.Collapse();

            // The handlers are detached while Checked is set, so loading five options doesn't
            // rebuild the script once per box; they are reattached afterwards.
            ceHeader.CheckedChanged -= new EventHandler(scriptOptionsUpdate);
            ceDrop.CheckedChanged -= new EventHandler(scriptOptionsUpdate);
            cePrint.CheckedChanged -= new EventHandler(scriptOptionsUpdate);
            ceGrants.CheckedChanged -= new EventHandler(scriptOptionsUpdate);
            ceExeMode.CheckedChanged -= new EventHandler(scriptOptionsUpdate);

            ceHeader.Checked = _scriptSettings.IncludeHeader;
            ceDrop.Checked = _scriptSettings.IncludeDrop;
            cePrint.Checked = _scriptSettings.IncludePrintStatements;
            ceGrants.Checked = _scriptSettings.IncludeGrants;
            ceExeMode.Checked = _scriptSettings.IncludeExecutionMode;

            ceHeader.CheckedChanged += new EventHandler(scriptOptionsUpdate);
            ceDrop.CheckedChanged += new EventHandler(scriptOptionsUpdate);
            cePrint.CheckedChanged += new EventHandler(scriptOptionsUpdate);
            ceGrants.CheckedChanged += new EventHandler(scriptOptionsUpdate);
            ceExeMode.CheckedChanged += new EventHandler(scriptOptionsUpdate);
        }

        #endregion

		#region overhead

        /// <summary>
        /// 將 script 送回編輯器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void itemSend_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The new editor gets the current script text and this control's connection, then
            // opens as a main-form document.
            EditorForm form = new EditorForm();
            form.ReceiveSql(this._editorControl.Editor.Text);
            form.Connection = this._trl.Connection;
            Global.MainForm.AddDocument(form);
        }

		public static Control CreateControl(ITrl trl, Control oldControl)
		{
            // An existing ProcedureScriptViewControl is reused and only its Trl is replaced; any
            // other oldControl leads to a new instance.
            ProcedureScriptViewControl newc = oldControl as ProcedureScriptViewControl ?? new ProcedureScriptViewControl();
			newc.Trl = trl;
			return newc;
		}

		public static ITrl CreateTrl(ITrl showTrl, IConnection conn)
		{
            // CreateControl is passed as the callback that builds or reuses the view for this
            // script Trl.
            SybaseShowTrl trl = new SybaseShowTrl(showTrl, conn, new ShowTrlCallback(CreateControl), "SCRIPT");
			trl.Name = Global.GetString("Script");
			return trl;
		}

        protected override EditorControl EditorControl
        {
            // Exposes the designer's editor to the base class.
            get { return _editorControl; }
        }

		#endregion

        private void scriptOptionsUpdate(object sender, EventArgs e)
        {
            // Any checkbox change rebuilds the whole script right away.
            DataUpdated(null, null);
        }

        private void collapsibleSplitter1_SplitterStateToggled(object sender, EventArgs e)
        {
            // Toggling the splitter also rebuilds the script.
            DataUpdated(null, null);
        }
	}
}
