/*
 * Builds a read-only script view for one database object and rebuilds its whole text every time
 * data or an option changes. DataUpdated reads the current Trl's parser type, parser fields and
 * connection provider, plus the option checkboxes. It appends header, database switch, setuser, a
 * guarded drop, an existence guard, the object's source, print checks, the batch terminator, a
 * device-default call, grants and a closing setuser, in that order, then loads the text into the
 * embedded editor. GrantStatement and its helpers turn permission rows from the object's
 * permission Trls into grant statements, with separate paths for ASE-namespace and SA-namespace
 * internal Trls. LoadOptions and SaveOptions mirror the checkboxes into _scriptSettings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;

using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.Editor;
using Quest.Toad.Map;
using Quest.Toad.SAP.Trl.SA.TextIndex;
using Quest.Toad.SAP.Trl.SA.IQStoreIndex;
using Quest.Toad.SAP.Trl.SA.CatalogStoreIndex;
using Quest.Toad.SAP.SQL;
using DevExpress.XtraBars;
using Quest.Toad.Util;
using Quest.FastData;

namespace Quest.Toad.SAP.Dov
{
    /// <summary>
    /// Script tab for many object types. The checkbox fields are the inputs that DataUpdated reads
    /// when it rebuilds the text. CreateControl reuses an existing instance when one is passed, so
    /// Enabled and Checked states from the previous object carry over into the next rebuild.
    /// </summary>
    public class GenericScriptViewControl : BaseScriptViewControl
    {
        /// <summary>
        /// Designer component container, disposed in Dispose only when it is non-null.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Borderless panel holding the options group; it is the control the splitter hides when
        /// collapsed.
        /// </summary>
        private DevExpress.XtraEditors.PanelControl panelControl1;
        /// <summary>
        /// Collapses or expands the options panel. SaveOptions stores its state as OptionsExpanded,
        /// and toggling it raises SplitterStateToggled, which rebuilds the script.
        /// </summary>
        private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter1;
        /// <summary>
        /// Read-only editor that shows the generated script; DataUpdated replaces its text through
        /// LoadString, and the popup "Open in Editor" item copies that text out.
        /// </summary>
        private EditorControl _editorControl;
        /// <summary>
        /// Group box that holds all option checkboxes, including the device-default box.
        /// </summary>
        private DevExpress.XtraEditors.GroupControl scriptOptionsGroup;
        /// <summary>
        /// When checked, DataUpdated asks the base class to write a header before anything else.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit ceHeader;
        /// <summary>
        /// When checked, the object's source is wrapped in an "if not exists ... begin" block whose
        /// closing END comes from the terminator step near the end of DataUpdated.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit ceExists;
        /// <summary>
        /// When checked, a drop statement, usually guarded by an "if exists ... begin/end" block,
        /// is written before the create text.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit ceDrop;
        private DevExpress.XtraEditors.CheckEdit ceDefault;
        /// <summary>
        /// When checked, PRINT lines reporting drop and create outcomes are added, but only for
        /// STOREDPROC, VIEW and TABLE types.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit cePrint;
        /// <summary>
        /// When checked, the output of GrantStatement is appended after the object's source.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit ceGrants;
        /// <summary>
        /// Shown only for DEVICE objects. It emits an sp_diskdefault call only when it is both
        /// checked and enabled.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit chkDeviceDefault;

        /// <summary>
        /// Gives the base class the designer-created editor instance, so base code and this class
        /// work on the same editor.
        /// </summary>
        protected override EditorControl EditorControl
        {
            get { return _editorControl; }
        }

        /// <summary>
        /// Runs when the editor's popup menu is first queried. Unless MapValidation.IsSAPFreeware
        /// returns true, it adds an "Open in Editor" item. It then unsubscribes itself, so the item
        /// is added at most once per control.
        /// </summary>
        private void BarManager_QueryShowPopupMenu(object sender, QueryShowPopupMenuEventArgs e)
        {
            // If not SAPFreeware then add this button with edit options
            if (!MapValidation.IsSAPFreeware())
            {
                // The item is created on the editor's own BarManager and placed in its "Edit"
                // category, with caption and glyph painted and visibility limited to runtime.
                BarButtonItem itemSend = new BarButtonItem(_editorControl.BarManager, Global.GetString("Open in Editor"), 278)
                {
                    PaintStyle = BarItemPaintStyle.CaptionGlyph,
                    Category = _editorControl.BarManager.Categories["Edit"],
                    Visibility = BarItemVisibility.OnlyInRuntime
                };
                itemSend.ItemClick += itemSend_ItemClick;
                var itemSendLink = _editorControl.PopupMenu.AddItem(itemSend);
                // Starts a new group so the item is visually separated from the editor's existing
                // popup entries.
                itemSendLink.BeginGroup = true;
            }

            // Without this unsubscribe, every right-click would append another copy of the item to
            // the same popup menu.
            _editorControl.BarManager.QueryShowPopupMenu -= BarManager_QueryShowPopupMenu;
        }

        /// <summary>
        /// Rebuilds the whole script from scratch. The base class calls it on data changes, and
        /// scriptOptionsUpdate and the splitter handler call it with null arguments. The order of
        /// appends matters: an "if not exists ... begin" opened by the exists step is closed only
        /// by the END written in the terminator step.
        /// </summary>
        protected override void DataUpdated(object sender, EventArgs args)
        {
            base.DataUpdated(sender, args);
            // Hidden by default so that only the DEVICE branch below shows it; the other types
            // never see the box.
            chkDeviceDefault.Visible = false;

            // Sets which options may be enabled for the parser type, using exact, case-sensitive
            // matches. Cases change only Enabled, apart from MATERIALIZEDVIEW. Options a case does
            // not touch keep the Enabled state from the previous rebuild. The later script steps
            // read Checked, and only the device-default step also tests Enabled.
            switch (Trl.Parser.Type)
            {
                // Devices get none of the general options. The device-default box is enabled only
                // for a device that is not in memory and is a default disk.
                case "DEVICE":
                    ceDrop.Enabled = ceExists.Enabled = ceDefault.Enabled = cePrint.Enabled = ceGrants.Enabled = false;
                    chkDeviceDefault.Visible = true;
                    // A DEVICE Trl is expected to be a SybaseShowTrl wrapping a DeviceTrl. With
                    // any other shape, devTrl is null and the IsInMemory read throws.
                    var trl = Trl as Trl.SybaseShowTrl;
                    var devTrl = trl.InternalTrl as Trl.ASE.Device.DeviceTrl;
                    if (devTrl.IsInMemory)
                    {
                        chkDeviceDefault.Enabled = false;
                    }
                    else
                    {
                        chkDeviceDefault.Enabled = devTrl.IsDefaultDisk;
                    }
                    
                    break;
                // Stored procedures allow drop, print and grants but not the exists guard or
                // defaults.
                case "STOREDPROC":
                    ceExists.Enabled = false;
                    ceDefault.Enabled = false;
                    ceDrop.Enabled = cePrint.Enabled = ceGrants.Enabled = true;
                    break;
                // Only grants are switched on here; the other boxes keep whatever Enabled state
                // the previous object left.
                case "FUNCTION":
                    ceGrants.Enabled = true;
                    break;
                case "TABLE":
                    ceDrop.Enabled = ceExists.Enabled = ceDefault.Enabled = cePrint.Enabled = ceGrants.Enabled = true;
                    break;
                case "VIEW":
                    ceDefault.Enabled = false;
                    ceDrop.Enabled = ceExists.Enabled = cePrint.Enabled = ceGrants.Enabled = true;
                    break;
                // Users and groups share one rule: grants are enabled and every other option keeps
                // its previous Enabled state.
                case "USER":
                case "GROUP":
                    ceGrants.Enabled = true;
                    break;
                // Exact mixed-case match. An all-caps "USERMESSAGES" type would fall to the
                // default branch instead.
                case "UserMessages":
                    ceDefault.Enabled = false;
                    break;
                // Clearing ceExists raises CheckedChanged, which re-enters DataUpdated once. The
                // nested run finds the box already unchecked, so it stops there. The outer run
                // then finishes and overwrites the editor text. The cleared value is also what
                // SaveOptions will persist.
                case "MATERIALIZEDVIEW":
                    ceExists.Enabled = false;
                    ceExists.Checked = false;
                    break;
                default:
                    // UDDT is compared case-insensitively here, unlike the case labels above. A
                    // user-defined type gets every option disabled, and every other unlisted type
                    // gets only drop and exists.
                    if (Trl.Parser.Type.Equals("UDDT", StringComparison.InvariantCultureIgnoreCase))
                    {
                        ceDrop.Enabled = ceExists.Enabled = ceDefault.Enabled = cePrint.Enabled = ceGrants.Enabled = false;
                    }
                    else
                    {
                        ceDrop.Enabled = ceExists.Enabled = true;
                        ceDefault.Enabled = cePrint.Enabled = ceGrants.Enabled = false;
                    }
                    break;
            }

            // The script is rebuilt into a fresh builder on every call and handed to the editor
            // only at the end.
            StringBuilder script = new StringBuilder();

            if (ceHeader.Checked)
            {
                // The header text comes from the base class and is written before the database
                // switch.
                AppendHeaderScript(script);
            }

            // Only SybaseProvider connections get a "use" statement. DATABASE, DEVICE, LOGIN and
            // RESOURCELIMIT switch to master, and every other type switches to the parser's
            // Schema.
            if (Trl.Connection.Provider is SybaseProvider)
            {
                if (Trl.Parser.Type.Equals("DATABASE") || Trl.Parser.Type.Equals("DEVICE") || Trl.Parser.Type.Equals("LOGIN") || Trl.Parser.Type.Equals("RESOURCELIMIT"))
                {
                    script.AppendFormat("use master\n{0}\n\n", Trl.Connection.BatchTerminator);
                }
                else
                {
                    // The schema is quoted only when the connection scheme says it needs quoting.
                    // For example, schema sales with terminator T gives "use sales", a line with
                    // T, and a blank line.
                    script.AppendFormat("use {0}\n{1}\n\n", Trl.Connection.Scheme.NeedsQuoteInSql(Trl.Connection, Trl.Parser.Schema) ? Trl.Connection.Scheme.Quote(Trl.Connection, Trl.Parser.Schema, true) : Trl.Parser.Schema, Trl.Connection.BatchTerminator);
                }
            }
            // Emits a setuser for a SybaseProvider connection when Extra has at least two entries
            // and Extra[0] is non-empty and not "dbo". Segments, users, user messages, resource
            // limits and groups are excluded case-insensitively. The matching bare setuser near
            // the end uses the same test, so the two always appear as a pair.
            if (Trl.Connection.Provider is SybaseProvider && 
                Trl.Connection.Provider is SybaseProvider &&
                !Trl.Parser.Type.Equals("segment", StringComparison.CurrentCultureIgnoreCase) &&
                !Trl.Parser.Type.Equals("user", StringComparison.CurrentCultureIgnoreCase) &&
                !Trl.Parser.Type.Equals("usermessages", StringComparison.CurrentCultureIgnoreCase) &&
                !Trl.Parser.Type.Equals("RESOURCELIMIT", StringComparison.CurrentCultureIgnoreCase) &&
                !Trl.Parser.Type.Equals("GROUP", StringComparison.CurrentCultureIgnoreCase) &&
                Trl.Parser.Extra != null &&
                Trl.Parser.Extra.Length > 1 &&
                !string.IsNullOrEmpty(Trl.Parser.Extra[0]) &&
                !Trl.Parser.Extra[0].Equals("dbo"))
            {
                // For example, Extra[0] = owner1 gives "setuser 'owner1'" followed by the batch
                // terminator on its own line.
                script.Append(string.Format("setuser '{0}'\n{1}\n", Trl.Parser.Extra[0],Trl.Connection.BatchTerminator));
            }

            // Each drop branch writes an existence guard, then the text from the base Drop method,
            // then "end" and the batch terminator. The branches are tried top to bottom, and
            // provider-specific USER and GROUP branches come before their generic fallbacks.
            if (ceDrop.Checked)
            {
                // An index drop first sets ShowScript on the wrapped IndexTrl before Drop is
                // called. The guard names the object as Extra[0].Extra[2], so Extra must hold at
                // least three entries.
                if (Trl.Parser.Type.Equals("INDEX"))
                {
                    (((_trl as Trl.SybaseShowTrl).InternalTrl)as Trl.ASE.Index.IndexTrl).ShowScript = true;
                    script.AppendFormat("if exists (select * from sysindexes where id=OBJECT_ID('{0}.{1}') and name='{2}')\nbegin\n\t",
                        Trl.Parser.Extra[0],Trl.Parser.Extra[2], Trl.Parser.DatabaseObject);
                    script.Append(Drop(_trl));
                    script.AppendFormat("end\n{0}\n\n", Trl.Connection.BatchTerminator);
                }
                else if (Trl.Parser.Type.Equals("SEGMENT"))
                {
                    script.AppendFormat("if exists (select * from syssegments where name = '{0}')\nbegin\n"
                        , Trl.Parser.DatabaseObject);
                    script.AppendFormat(
                        "exec sp_dropsegment '{0}', '{1}' \n"
                        , Trl.Parser.DatabaseObject, Trl.Parser.Schema);
                    script.AppendFormat("end\n{0}\n\n", Trl.Connection.BatchTerminator);
                }
                else if (Trl.Parser.Type.Equals("EVENT"))
                {
                    script.Append(Drop(_trl));
                    script.AppendFormat("{0}\n\n", Trl.Connection.BatchTerminator);
                }
                else if (Trl.Parser.Type.Equals("CONFIGURATIONOBJECT"))
                {
                    // The configuration object guard matches on the name alone, then wraps the
                    // Drop text.
                    script.AppendFormat("if exists (select * from sys.systextconfig where text_config_name = '{0}')\nbegin\n"
                        , Trl.Parser.DatabaseObject);
                    script.Append(Drop(_trl));
                    script.AppendFormat("end\n{0}\n\n", Trl.Connection.BatchTerminator);
                }
                else if (Trl.Parser.Type.Equals("TEXTINDEX"))
                {
                    // Text indexes are looked up in sys.sysidx with index_category 4, by index
                    // name only.
                    script.AppendFormat("if exists (select * from sys.sysidx where index_name = '{0}' and index_category = 4)\nbegin\n"
                        , Trl.Parser.DatabaseObject);
                    script.Append(Drop(_trl));
                    script.AppendFormat("end\n{0}\n\n", Trl.Connection.BatchTerminator);
                }
                else if (Trl.Parser.Type.Equals("JOININDEX"))
                {
                    // Join indexes are matched on joinindex_name alone.
                    script.AppendFormat("if exists (select * from sys.sysiqjoinidx where joinindex_name = '{0}')\nbegin\n"
                        , Trl.Parser.DatabaseObject);
                    script.Append(Drop(_trl));
                    script.AppendFormat("end\n{0}\n\n", Trl.Connection.BatchTerminator);
                }
                else if (Trl.Parser.Type.Equals("IQSTOREINDEX") || Trl.Parser.Type.Equals("CATALOGSTOREINDEX"))
                // index_category 3 is for indexes(Both IQ and Catalog Store Indexes)
                {
                    // Both store-index kinds share this guard, matched by index name within
                    // category 3.
                    script.AppendFormat("if exists (select * from sys.sysidx where index_name = '{0}' and index_category = 3)\nbegin\n"
                        , Trl.Parser.DatabaseObject);
                    script.Append(Drop(_trl));
                    script.AppendFormat("end\n{0}\n\n", Trl.Connection.BatchTerminator);
                }
                else if (Trl.Parser.Type.Equals("USER") && Trl.Connection.Provider is SybaseProvider)
                {
                    // Users on a SybaseProvider connection are checked by name in sysusers.
                    script.AppendFormat("if exists (select * from sysusers where name = '{0}')\nbegin\n"
                        , Trl.Parser.DatabaseObject);
                    script.Append(Drop(_trl));
                    script.AppendFormat("end\n{0}\n\n", Trl.Connection.BatchTerminator);
                }
                else if (Trl.Parser.Type.Equals("USER") && ((Trl.Connection.Provider is SQLAnywhereProvider) || (Trl.Connection.Provider is IQProvider)))
                {
                    // SQLAnywhereProvider and IQProvider users are resolved through user_id(). A
                    // USER on any other provider falls through to the generic sysobjects branch at
                    // the end.
                    script.AppendFormat("if exists (select * from sys.sysuser where [user_id] = user_id('{0}'))\nbegin\n"
                        , Trl.Parser.DatabaseObject);
                    script.Append(Drop(_trl));
                    script.AppendFormat("end\n{0}\n\n", Trl.Connection.BatchTerminator);
                }
                else if (Trl.Parser.Type.Equals("SAINDEX"))
                {
                    // Format slot {0} is Extra[2], {1} the index name and {2} Extra[0]. The table
                    // lookup is therefore restricted to the creator named by Extra[0].
                    script.AppendFormat("if exists (select * from SYSIDX where table_id = (select table_id from systable where table_name='{0}' and creator=user_id('{2}')) and index_name='{1}')\nbegin\n"
                        , Trl.Parser.Extra[2],Trl.Parser.DatabaseObject, Trl.Parser.Extra[0]);
                    script.Append(Drop(_trl));
                    script.AppendFormat("end\n{0}\n\n", Trl.Connection.BatchTerminator);
                }
                else if (Trl.Parser.Type.Equals("GROUP") && ((Trl.Connection.Provider is IQProvider) || (Trl.Connection.Provider is SQLAnywhereProvider)))
                {
                    // GROUP on IQProvider or SQLAnywhereProvider is checked in sys.sysuser; this
                    // must stay ahead of the generic GROUP branch, which would otherwise match
                    // first.
                    script.AppendFormat("if exists (select * from  sys.sysuser where [user_id] = user_id('{0}'))\nbegin\n\t"
                        , Trl.Parser.DatabaseObject);
                    script.Append(Drop(_trl));
                    script.AppendFormat("end\n{0}\n\n", Trl.Connection.BatchTerminator);
                }
                else if (Trl.Parser.Type.Equals("GROUP"))
                {
                    // Every remaining GROUP case uses sysusers with uid = user_id(name).
                    script.AppendFormat("if exists (select * from sysusers where uid = user_id('{0}'))\nbegin\n\t"
                        , Trl.Parser.DatabaseObject);
                    script.Append(Drop(_trl));
                    script.AppendFormat("end\n{0}\n\n", Trl.Connection.BatchTerminator);
                }
                else if (Trl.Parser.Type.Equals("UserMessages"))
                {
                    // The object name is written without quotes because the guard compares it with
                    // the numeric error column.
                    script.AppendFormat("IF EXISTS(SELECT * FROM sysusermessages WHERE error={0})\n",Trl.Parser.DatabaseObject);
                    script.AppendLine("BEGIN");
                    script.Append(Drop(_trl));
                    script.AppendFormat("end\n{0}\n\n", Trl.Connection.BatchTerminator);
                }
                else if (Trl.Parser.Type.Equals("RESOURCELIMIT"))
                {                    
                    // A resource limit is identified by user name, application name, range id and
                    // limit id taken from the wrapped ResourceLimitTrl. An empty user or
                    // application name is written as the SQL literal null instead of a quoted
                    // string.
                    var internalTrl = Trl as Trl.SybaseShowTrl;
                    var rLim = internalTrl.InternalTrl as Trl.ASE.ResourceLimit.ResourceLimitTrl;
                    if (!string.IsNullOrEmpty(rLim.ResourceLimitData.UserName) && !string.IsNullOrEmpty(rLim.ResourceLimitData.AppName))
                    {
                        script.AppendFormat("if exists (select * from  sysresourcelimits where name = '{0}' and appname = '{1}' and rangeid={2} and limitid={3})\nbegin\n",
                                            rLim.ResourceLimitData.UserName, rLim.ResourceLimitData.AppName,
                                            rLim.ResourceLimitData.RangeID, rLim.ResourceLimitData.LimitID);
                    }
                    else if (string.IsNullOrEmpty(rLim.ResourceLimitData.UserName))
                    {
                        // For example, UserName "" and AppName app1 give "name = null and appname
                        // = 'app1'".
                        script.AppendFormat("if exists (select * from  sysresourcelimits where name = {0} and appname = '{1}' and rangeid={2} and limitid={3})\nbegin\n",
                                            "null", rLim.ResourceLimitData.AppName,
                                            rLim.ResourceLimitData.RangeID, rLim.ResourceLimitData.LimitID);
                    }
                    else if (string.IsNullOrEmpty(rLim.ResourceLimitData.AppName))
                    {
                        script.AppendFormat("if exists (select * from  sysresourcelimits where name = '{0}' and appname = {1} and rangeid={2} and limitid={3})\nbegin\n",
                                            rLim.ResourceLimitData.UserName, "null",
                                            rLim.ResourceLimitData.RangeID, rLim.ResourceLimitData.LimitID);
                    }
                    else
                    {
                        script.AppendFormat("if exists (select * from  sysresourcelimits where name = {0} and appname = {1} and rangeid={2} and limitid={3})\nbegin\n",
                                            "null", "null",
                                            rLim.ResourceLimitData.RangeID, rLim.ResourceLimitData.LimitID);
                    }                    
                    script.Append(Drop(_trl));
                    script.AppendFormat("end\n{0}\n\n", Trl.Connection.BatchTerminator);
                }
                else
                {
                    // The generic path drops through sysobjects. When Extra has entries, the name
                    // is qualified as Extra[0].DatabaseObject; otherwise the bare object name is
                    // used.
                    if (Trl.Parser.Extra != null && Trl.Parser.Extra.Length > 0)
                    {
                        script.AppendFormat("if exists (select * from sysobjects where id = OBJECT_ID('{0}.{1}'))\nbegin\n\t"
                            , Trl.Parser.Extra[0], Trl.Parser.DatabaseObject);
                        script.Append(Drop(_trl));
                        if (cePrint.Checked)
                        {
                            if (Trl.Parser.Type.Equals("STOREDPROC") ||
                                Trl.Parser.Type.Equals("VIEW") ||
                                Trl.Parser.Type.Equals("TABLE"))
                            {
                                // Print lines sit inside the begin block after the drop. For
                                // example, Extra[0] dbo, object t1 and type TABLE print "<<<
                                // FAILED DROPPING TABLE dbo.t1 >>>" when OBJECT_ID still finds the
                                // object, otherwise "<<< DROPPED TABLE dbo.t1 >>>".
                                script.AppendFormat(
                                    "\n\t" +
                                    "IF OBJECT_ID('{0}.{1}') IS NOT NULL \n\t" +
                                    "\tPRINT '<<< FAILED DROPPING {2} {3}.{4} >>>' \n\t" +
                                    "ELSE \n\t" +
                                    "\tPRINT '<<< DROPPED {5} {6}.{7} >>>' \n\t"
                                    , Trl.Parser.Extra[0], Trl.Parser.DatabaseObject, Trl.Parser.Type, Trl.Parser.Extra[0], Trl.Parser.DatabaseObject, Trl.Parser.Type, Trl.Parser.Extra[0], Trl.Parser.DatabaseObject);
                            }
                        }
                    }
                    else
                    {
                        script.AppendFormat("if exists (select * from sysobjects where id = OBJECT_ID('{0}'))\nbegin\n\t"
                            , Trl.Parser.DatabaseObject);
                        script.Append(Drop(_trl));
                        if (cePrint.Checked)
                        {
                            if (Trl.Parser.Type.Equals("STOREDPROC") ||
                                Trl.Parser.Type.Equals("VIEW") ||
                                Trl.Parser.Type.Equals("TABLE"))
                            {
                                // Unqualified variant of the print block, used when Extra is null
                                // or empty. It uses only the object name and its type.
                                script.AppendFormat(
                                     "\n\t" +
                                     "IF OBJECT_ID('{0}') IS NOT NULL \n\t" +
                                     "\tPRINT '<<< FAILED DROPPING {1} {2} >>>' \n\t" +
                                     "ELSE \n\t" +
                                     "\tPRINT '<<< DROPPED {3} {4} >>>' \n\t"
                                     , Trl.Parser.DatabaseObject, Trl.Parser.Type, Trl.Parser.DatabaseObject, Trl.Parser.Type, Trl.Parser.DatabaseObject);
                            }
                        }
                    }
                    // Closes the generic begin block whether or not print lines were added.
                    script.AppendFormat("end\n{0}\n\n", Trl.Connection.BatchTerminator);
                }
            }

            // Opens an "if not exists (...) begin" guard but never closes it here. The END is
            // written with the batch terminator further down, so every branch must leave a begin
            // open.
            if (ceExists.Checked)
            {
                if (Trl.Parser.Type.Equals("INDEX"))
                {
                    // Same Extra[0].Extra[2] naming as the index drop guard, so Extra needs at
                    // least three entries here too.
                    script.AppendFormat("if not exists (select * from sysindexes where id=OBJECT_ID('{0}.{1}') and name='{2}')\nbegin\n",
                        Trl.Parser.Extra[0], Trl.Parser.Extra[2], Trl.Parser.DatabaseObject);
                }
                else if (Trl.Parser.Type.Equals("SEGMENT"))
                {
                    script.AppendFormat("if not exists (select * from syssegments where name = '{0}')\nbegin\n",
                        Trl.Parser.DatabaseObject);
                }
                else if (Trl.Parser.Type.Equals("EVENT"))
                {
                    // The event guard compares event_name with the parser's Schema, not with
                    // DatabaseObject.
                    script.AppendFormat("if not exists (select * from sys.sysevent where event_name = '{0}')\nbegin\n",
                        Trl.Parser.Schema);
                }
                else if (Trl.Parser.Type.Equals("CONFIGURATIONOBJECT"))
                {
                    // Configuration objects are matched on name and on the creator's user name
                    // taken from Extra[0].
                    script.AppendFormat("if not exists (select * from sys.systextconfig where text_config_name = '{0}' and user_name(creator)='{1}')\nbegin\n",
                        Trl.Parser.DatabaseObject, Trl.Parser.Extra[0]);
                }
                else if (Trl.Parser.Type.Equals("TEXTINDEX"))
                {
                    // The table name and owner come from the wrapped TextIndexTrl's data. If Trl
                    // is not a SybaseShowTrl wrapping a TextIndexTrl, textIndexTrl stays null and
                    // the format call throws.
                    var textIndexTrl = default(TextIndexTrl);
                    var sybaseShowTrl = Trl as Trl.SybaseShowTrl;
                    if (sybaseShowTrl != null)
                    {
                        textIndexTrl = sybaseShowTrl.InternalTrl as TextIndexTrl;
                    }                    
                    script.AppendFormat("if not exists (select * from sys.sysidx si left join sys.systab st on si.table_id = st.table_id where index_name = '{0}'" +
                                        " and index_category = 4 and st.table_name='{1}' and user_name(st.creator)='{2}')\nbegin\n", 
                                        Trl.Parser.DatabaseObject, textIndexTrl.TextIndexData.TableName, textIndexTrl.TextIndexData.TableOwner);
                }
                else if (Trl.Parser.Type.Equals("JOININDEX"))
                {
                    // Join indexes are matched on name and on the creator taken from Extra[0].
                    script.AppendFormat("if not exists (select * from sys.sysiqjoinidx where joinindex_name = '{0}' and user_name(creator)='{1}')\nbegin\n"
                        , Trl.Parser.DatabaseObject, Trl.Parser.Extra[0]);
                }
                else if (Trl.Parser.Type.Equals("IQSTOREINDEX"))
                {
                    // Reads table name and owner from the IQStoreIndexTrl's IndexData. This
                    // requires Trl to be a SybaseShowTrl wrapping that type; otherwise IndexTrl
                    // stays null.
                    var IndexTrl = default(IQStoreIndexTrl);
                    var sybaseShowTrl = Trl as Trl.SybaseShowTrl;
                    if (sybaseShowTrl != null)
                    {
                        IndexTrl = sybaseShowTrl.InternalTrl as IQStoreIndexTrl;
                    }
                    script.AppendFormat("if not exists (select * from sys.sysidx si left join sys.systab st on si.table_id = st.table_id where index_name = '{0}'" +
                                        " and index_category = 3 and st.table_name='{1}' and user_name(st.creator)='{2}')\nbegin\n", 
                                        Trl.Parser.DatabaseObject, IndexTrl.IndexData.TableName, IndexTrl.IndexData.Owner);
                }
                else if (Trl.Parser.Type.Equals("CATALOGSTOREINDEX"))
                {
                    // Same lookup as the IQ store branch, but the data comes from a
                    // CatalogStoreIndexTrl.
                    var IndexTrl = default(CatalogStoreIndexTrl);
                    var sybaseShowTrl = Trl as Trl.SybaseShowTrl;
                    if (sybaseShowTrl != null)
                    {
                        IndexTrl = sybaseShowTrl.InternalTrl as CatalogStoreIndexTrl;
                    }
                    script.AppendFormat("if not exists (select * from sys.sysidx si left join sys.systab st on si.table_id = st.table_id where index_name = '{0}'" +
                                        " and index_category = 3 and st.table_name='{1}' and user_name(st.creator)='{2}')\nbegin\n",
                                        Trl.Parser.DatabaseObject, IndexTrl.IndexData.TableName, IndexTrl.IndexData.Owner);                                        
                }
                else if (Trl.Parser.Type.Equals("USER") && Trl.Connection.Provider is SybaseProvider)
                {
                    // A SybaseProvider user is checked by name in sysusers, mirroring the drop
                    // guard.
                    script.AppendFormat("if not exists (select * from sysusers where name = '{0}')\nbegin\n"
                        , Trl.Parser.DatabaseObject);
                }
                else if (Trl.Parser.Type.Equals("USER") && ((Trl.Connection.Provider is SQLAnywhereProvider) || (Trl.Connection.Provider is IQProvider)))
                {
                    // IQProvider and SQLAnywhereProvider users are resolved through user_id() in
                    // sys.sysuser.
                    script.AppendFormat("if not exists (select * from sys.sysuser where [user_id] = user_id('{0}'))\nbegin\n"
                        , Trl.Parser.DatabaseObject);
                }
                else if (Trl.Parser.Type.Equals("SAINDEX"))
                {
                    // Unlike the SAINDEX drop guard, this lookup matches only the table name
                    // (Extra[2]) and the index name, not the creator.
                    script.AppendFormat("if not exists (select * from SYSIDX where table_id = (select table_id from systable where table_name='{0}') and index_name='{1}')\nbegin\n"
                        , Trl.Parser.Extra[2], Trl.Parser.DatabaseObject);
                }
                else if (Trl.Parser.Type.Equals("GROUP") && ((Trl.Connection.Provider is SQLAnywhereProvider) ||(Trl.Connection.Provider is IQProvider)))
                {
                    // Provider-specific GROUP guard, ordered ahead of the generic GROUP branch.
                    script.AppendFormat("if not exists (select * from  sys.sysuser where [user_id] = user_id('{0}'))\nbegin\n"
                        , Trl.Parser.DatabaseObject);
                }
                else if (Trl.Parser.Type.Equals("GROUP"))
                {
                    script.AppendFormat("if not exists (select * from sysusers where uid = user_id('{0}'))\nbegin\n"
                        , Trl.Parser.DatabaseObject);
                }
                else if (Trl.Parser.Type.Equals("UserMessages"))                
                {
                    // Uses AppendLine for BEGIN, so the begin sits on its own line before the
                    // source.
                    script.AppendFormat("IF NOT EXISTS (SELECT * FROM sysusermessages WHERE error={0})\n", Trl.Parser.DatabaseObject);
                    script.AppendLine("BEGIN");
                }                
                else if (Trl.Parser.Type.Equals("RESOURCELIMIT"))
                {
                    // Same four-way null handling as the resource-limit drop guard, with "not
                    // exists". The wrapped Trl must be a ResourceLimitTrl, or rLim is null.
                    var internalTrl = Trl as Trl.SybaseShowTrl;
                    var rLim = internalTrl.InternalTrl as Trl.ASE.ResourceLimit.ResourceLimitTrl;
                    if (!string.IsNullOrEmpty(rLim.ResourceLimitData.UserName) && !string.IsNullOrEmpty(rLim.ResourceLimitData.AppName))
                    {
                        script.AppendFormat("if not exists (select * from  sysresourcelimits where name = '{0}' and appname = '{1}' and rangeid={2} and limitid={3})\nbegin\n",
                                            rLim.ResourceLimitData.UserName, rLim.ResourceLimitData.AppName,
                                            rLim.ResourceLimitData.RangeID, rLim.ResourceLimitData.LimitID);
                    }
                    else if (string.IsNullOrEmpty(rLim.ResourceLimitData.UserName))
                    {
                        script.AppendFormat("if not exists (select * from  sysresourcelimits where name = {0} and appname = '{1}' and rangeid={2} and limitid={3})\nbegin\n",
                                            "null", rLim.ResourceLimitData.AppName,
                                            rLim.ResourceLimitData.RangeID, rLim.ResourceLimitData.LimitID);
                    }
                    else if (string.IsNullOrEmpty(rLim.ResourceLimitData.AppName))
                    {
                        script.AppendFormat("if not exists (select * from  sysresourcelimits where name = '{0}' and appname = {1} and rangeid={2} and limitid={3})\nbegin\n",
                                            rLim.ResourceLimitData.UserName, "null",
                                            rLim.ResourceLimitData.RangeID, rLim.ResourceLimitData.LimitID);
                    }
                    else
                    {
                        script.AppendFormat("if not exists (select * from  sysresourcelimits where name = {0} and appname = {1} and rangeid={2} and limitid={3})\nbegin\n",
                                            "null", "null",
                                            rLim.ResourceLimitData.RangeID, rLim.ResourceLimitData.LimitID);
                    }
                }
                else if (Trl.Parser.Extra != null && Trl.Parser.Extra.Length > 0)
                {
                    // Generic guard qualified with Extra[0] whenever Extra has at least one entry.
                    script.AppendFormat("if not exists (select * from sysobjects where id = OBJECT_ID('{0}.{1}'))\nbegin\n"
                        , Trl.Parser.Extra[0], Trl.Parser.DatabaseObject);
                }
                else
                {
                    // Fallback guard on the bare object name when Extra is null or empty.
                    script.AppendFormat("if not exists (select * from sysobjects where id = OBJECT_ID('{0}'))\nbegin\n"
                        , Trl.Parser.DatabaseObject);
                }
            }
            
            // An event checked for existence has its source embedded as a string inside execute().
            // The single quotes are doubled so the literal stays intact. For example, the source
            // message 'hi' becomes execute('message ''hi''').
            if (Trl.Parser.Type.Equals("EVENT") && ceExists.Checked)
            {
                script.AppendLine(string.Format("execute('{0}')", Source(_trl).Trim().Replace("'", "''")));
            }
            else
            {
                // Every other case appends the base class's source text trimmed of surrounding
                // whitespace.
                script.AppendLine(Source(_trl).Trim());
            }

            // Create-check print lines use Extra[0] unconditionally, so Extra must be non-null
            // with at least one entry for these three types.
            if (cePrint.Checked)
            {
                if (Trl.Parser.Type.Equals("STOREDPROC") ||
                   Trl.Parser.Type.Equals("VIEW") ||
                   Trl.Parser.Type.Equals("TABLE"))
                {
                    // For example, dbo, t1 and VIEW print "<<< CREATED VIEW dbo.t1 >>>" when
                    // OBJECT_ID finds the object after creation, and "<<< FAILED CREATING VIEW
                    // dbo.t1 >>>" otherwise.
                    script.AppendFormat("\n" +
                        "IF OBJECT_ID('{0}.{1}') IS NOT NULL \n\t" +
                        "PRINT '<<< CREATED {2} {3}.{4} >>>' \n" +
                        "ELSE \n\t" +
                        "PRINT '<<< FAILED CREATING {5} {6}.{7} >>>' \n"
                        , Trl.Parser.Extra[0], Trl.Parser.DatabaseObject,Trl.Parser.Type, Trl.Parser.Extra[0], Trl.Parser.DatabaseObject, Trl.Parser.Type, Trl.Parser.Extra[0], Trl.Parser.DatabaseObject);
                }
            }

            // udt has no concept of BatchTerminator
            if(!Trl.Parser.Type.Equals("UDDT", StringComparison.InvariantCultureIgnoreCase)) 
            {
                // With the exists guard this writes END to close the begin opened earlier, then
                // the terminator; without it, only the terminator. For example, with terminator T:
                // "END", "T" and a blank line.
                script.AppendFormat(ceExists.Checked ? "END\n{0}\n\n" : "{0}\n", Trl.Connection.BatchTerminator);
            }
            
            // Requires Enabled as well as Checked. A checked box left over from another object is
            // ignored unless the DEVICE branch enabled it, which happens only for a default disk
            // that is not in memory.
            if (chkDeviceDefault.Checked && chkDeviceDefault.Enabled)
            {
                if (Trl.Parser.Type.Equals("DEVICE"))
                {
                    string param = "defaultoff";
                    var itrl = Trl as Trl.SybaseShowTrl;
                    var deviceInternalTrl = itrl.InternalTrl as Trl.ASE.Device.DeviceTrl;
                    // Only a default disk writes the call, always with defaulton. For example,
                    // device dev1 gives "sp_diskdefault 'dev1', defaulton" and then the
                    // terminator.
                    if (deviceInternalTrl.IsDefaultDisk)
                    {
                        param = "defaulton";
                        script.AppendFormat("sp_diskdefault '{0}', {1}\n{2}\n", itrl.InternalTrl.Name, param, Trl.Connection.BatchTerminator);
                    }
                }
            }

            if (ceGrants.Checked)
            {                
                // Grants come after the source and the device default, so they run once the object
                // exists.
                script.Append(GrantStatement(Trl));
            }
            if (Trl.Connection.Provider is SybaseProvider && !Trl.Parser.Type.Equals("segment", StringComparison.CurrentCultureIgnoreCase) &&
               !Trl.Parser.Type.Equals("user", StringComparison.CurrentCultureIgnoreCase) &&
               !Trl.Parser.Type.Equals("usermessages", StringComparison.CurrentCultureIgnoreCase) &&
               !Trl.Parser.Type.Equals("RESOURCELIMIT", StringComparison.CurrentCultureIgnoreCase) &&
               !Trl.Parser.Type.Equals("GROUP", StringComparison.CurrentCultureIgnoreCase) &&
               Trl.Parser.Extra != null &&
               Trl.Parser.Extra.Length > 1 &&
               !string.IsNullOrEmpty(Trl.Parser.Extra[0]) &&
               !Trl.Parser.Extra[0].Equals("dbo"))
            {
                // A bare setuser under the same condition as the opening one returns the session
                // to the original user after the object's statements.
                script.AppendFormat("setuser \n{0}\n\n", Trl.Connection.BatchTerminator);
            }
            // Replaces the editor's entire content with the rebuilt script.
            _editorControl.LoadString(script.ToString());
        }
        public string GrantStatement(Toad.Trl.ITrl trl)
        {
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.AppendLine("/***** Grants *****/");
            if (trl.Parser.Type.Equals("TABLE"))
            {
                var iTrl = default(Trl.SybaseShowTrl);
                // A table wrapped as an ASE TableTrl reads its TablePermissions rows. Each row is
                // offered to GetGrantScript once per permission name, and each call emits text
                // only if the row's action matches that name or id.
                if ((((Trl.SybaseShowTrl)trl).InternalTrl) is Trl.ASE.Table.TableTrl)
                {
                    iTrl = ((Trl.SybaseShowTrl)((Trl.ASE.Table.TableTrl)((Trl.SybaseShowTrl)trl).InternalTrl).TablePermissions);
                    var table = (iTrl as Toad.Trl.BaseSqlTrl).FastTable;

                    foreach (FastRow row in table.Rows)
                    {
                        strBuilder.Append(GetGrantScript("Select", 193, row));
                        strBuilder.Append(GetGrantScript("Insert", 195, row));
                        strBuilder.Append(GetGrantScript("Delete", 196, row));
                        strBuilder.Append(GetGrantScript("Update", 197, row));
                        strBuilder.Append(GetGrantScript("References", 151, row));
                        strBuilder.Append(GetGrantScript("Decrypt", 353, row));
                        strBuilder.Append(GetGrantScript("Transfer table", 368, row));
                    }
                }
                else
                {
                    // Any other table is cast to the SA TableTrl and its TableUserPermissions rows
                    // are read. Each row's six permission columns are turned into statements by
                    // GetTableGrantScriptForSA.
                    iTrl = ((Trl.SybaseShowTrl)((Trl.SA.Table.TableTrl)((Trl.SybaseShowTrl)trl).InternalTrl).TableUserPermissions);
                    var table = (iTrl as Toad.Trl.BaseSqlTrl).FastTable;
                    var tablePermissionNames = new List<string>();
                    tablePermissionNames.Add("select");
                    tablePermissionNames.Add("insert");
                    tablePermissionNames.Add("delete");
                    tablePermissionNames.Add("update");
                    tablePermissionNames.Add("alter");
                    tablePermissionNames.Add("reference");
                    foreach (FastRow row in table.Rows)
                    {
                        strBuilder.Append(GetTableGrantScriptForSA(tablePermissionNames, row, true));
                    }
                }
            }
            else if (trl.Parser.Type.Equals("VIEW"))
            {
                var iTrl = default(Trl.SybaseShowTrl);
                if ((((Trl.SybaseShowTrl)trl).InternalTrl) is Trl.ASE.View.ViewTrl)
                {
                    // ASE views follow the same pattern as tables, with five permission names.
                    iTrl = ((Trl.SybaseShowTrl)((Trl.ASE.View.ViewTrl)((Trl.SybaseShowTrl)trl).InternalTrl).ViewPermissions);
                    var table = (iTrl as Toad.Trl.BaseSqlTrl).FastTable;

                    foreach (FastRow row in table.Rows)
                    {
                        strBuilder.Append(GetGrantScript("Select", 193, row));
                        strBuilder.Append(GetGrantScript("Insert", 195, row));
                        strBuilder.Append(GetGrantScript("Delete", 196, row));
                        strBuilder.Append(GetGrantScript("Update", 197, row));
                        strBuilder.Append(GetGrantScript("Decrypt", 353, row));
                    }
                }
                else
                {
                    // SA view rows hold a select, insert, delete and update column. "2" writes a
                    // grant with grant option, "1" a plain grant, and any other value nothing.
                    // Each statement is followed by its own terminator line.
                    iTrl = ((Trl.SybaseShowTrl)((Trl.SA.View.ViewTrl)((Trl.SybaseShowTrl)trl).InternalTrl).ViewUserPermissions);
                    var table = (iTrl as Toad.Trl.BaseSqlTrl).FastTable;
                    foreach (FastRow row in table.Rows)
                    {
                        if (row["select"].ToString() == "2" || row["select"].ToString() == "1")
                        {
                            strBuilder.AppendLine(GetSAGrantScript("SELECT", row, row["select"].ToString() == "2"));
                            strBuilder.AppendLine(Trl.Connection.BatchTerminator);
                        }
                        if (row["insert"].ToString() == "2" || row["insert"].ToString() == "1")
                        {
                            strBuilder.AppendLine(GetSAGrantScript("INSERT", row, row["insert"].ToString() == "2"));
                            strBuilder.AppendLine(Trl.Connection.BatchTerminator);
                        }
                        if (row["delete"].ToString() == "2" || row["delete"].ToString() == "1")
                        {
                            strBuilder.AppendLine(GetSAGrantScript("DELETE", row, row["delete"].ToString() == "2"));
                            strBuilder.AppendLine(Trl.Connection.BatchTerminator);
                        }
                        if (row["update"].ToString() == "2" || row["update"].ToString() == "1")
                        {
                            strBuilder.AppendLine(GetSAGrantScript("UPDATE", row, row["update"].ToString() == "2"));
                            strBuilder.AppendLine(Trl.Connection.BatchTerminator);
                        }
                    }
                }
            }
            else if (trl.Parser.Type.Equals("STOREDPROC") || trl.Parser.Type.Equals("FUNCTION"))
            {
                var iTrl = default(Trl.SybaseShowTrl);
                // ASE procedures and functions take their permission rows from the matching
                // permissions Trl. Every row is offered an EXECUTE grant.
                if ((((Trl.SybaseShowTrl)trl).InternalTrl) is Trl.ASE.Procedure.ProcedureTrl || (((Trl.SybaseShowTrl)trl).InternalTrl) is Trl.ASE.Function.FunctionTrl)
                {
                    if ((Trl as Trl.SybaseShowTrl).InternalTrl is Trl.ASE.Procedure.ProcedureTrl)
                    {
                        iTrl = ((Trl.SybaseShowTrl)((Trl.ASE.Procedure.ProcedureTrl)((Trl.SybaseShowTrl)trl).InternalTrl).ProcedurePermissions);
                    }
                    else if ((Trl as Trl.SybaseShowTrl).InternalTrl is Trl.ASE.Function.FunctionTrl)
                    {
                        iTrl = ((Trl.SybaseShowTrl)((Trl.ASE.Function.FunctionTrl)((Trl.SybaseShowTrl)trl).InternalTrl).FunctionPermissions);
                    }
                    var table = (iTrl as Toad.Trl.BaseSqlTrl).FastTable;
                    foreach (FastRow row in table.Rows)
                    {
                        strBuilder.Append(GetGrantScript("EXECUTE",224,row));
                    }
                }
                else
                {
                    // On the SA side every permission row yields a plain EXECUTE grant without
                    // grant option, whatever the row's other values, each followed by a terminator
                    // line.
                    if ((Trl as Trl.SybaseShowTrl).InternalTrl is Trl.SA.Procedure.ProcedureTrl)
                    {
                        iTrl = ((Trl.SybaseShowTrl)((Trl.SA.Procedure.ProcedureTrl)((Trl.SybaseShowTrl)trl).InternalTrl).ProcedurePermissions);
                    }
                    else if ((Trl as Trl.SybaseShowTrl).InternalTrl is Trl.SA.Function.FunctionTrl)
                    {
                        iTrl = ((Trl.SybaseShowTrl)((Trl.SA.Function.FunctionTrl)((Trl.SybaseShowTrl)trl).InternalTrl).FunctionPermissions);
                    }
                    var table = (iTrl as Toad.Trl.BaseSqlTrl).FastTable;
                    foreach (FastRow row in table.Rows)
                    {
                        strBuilder.AppendLine(GetSAGrantScript("EXECUTE", row, false));
                        strBuilder.AppendLine(Trl.Connection.BatchTerminator);
                    }
                }
            }
            else if (trl.Parser.Type.Equals("USER"))
            {
                var dpITrl = default(Trl.SybaseShowTrl);
                var tpITrl = default(Trl.SybaseShowTrl);
                var vpITrl = default(Trl.SybaseShowTrl);
                var ppITrl = default(Trl.SybaseShowTrl);
                var fpITrl = default(Trl.SybaseShowTrl);
                // An ASE user pulls five permission sets: database, table, view, procedure and
                // function. Each set is scripted by the matching helper.
                if ((((Trl.SybaseShowTrl)trl).InternalTrl) is Trl.ASE.User.UserTrl) //ASE
                {
                    if ((trl as Trl.SybaseShowTrl).InternalTrl is Trl.ASE.User.UserTrl)
                    {
                        dpITrl = ((Trl.SybaseShowTrl)((Trl.ASE.User.UserTrl)((Trl.SybaseShowTrl)trl).InternalTrl).DatabasePermissions);
                        tpITrl = ((Trl.SybaseShowTrl)((Trl.ASE.User.UserTrl)((Trl.SybaseShowTrl)trl).InternalTrl).TablePermissions);
                        vpITrl = ((Trl.SybaseShowTrl)((Trl.ASE.User.UserTrl)((Trl.SybaseShowTrl)trl).InternalTrl).ViewPermissions);
                        ppITrl = ((Trl.SybaseShowTrl)((Trl.ASE.User.UserTrl)((Trl.SybaseShowTrl)trl).InternalTrl).ProcedurePermissions);
                        fpITrl = ((Trl.SybaseShowTrl)((Trl.ASE.User.UserTrl)((Trl.SybaseShowTrl)trl).InternalTrl).FunctionPermissions);
                    }
                    // All five FastTables are read unconditionally, so each permissions Trl must
                    // be a BaseSqlTrl with data.
                    var dbTable = (dpITrl as Toad.Trl.BaseSqlTrl).FastTable;
                    var tbTable = (tpITrl as Toad.Trl.BaseSqlTrl).FastTable;
                    var viewTable = (vpITrl as Toad.Trl.BaseSqlTrl).FastTable;
                    var procTable = (ppITrl as Toad.Trl.BaseSqlTrl).FastTable;
                    var fnTable = (fpITrl as Toad.Trl.BaseSqlTrl).FastTable;

                    foreach (FastRow row in dbTable.Rows)
                    {
                        // Database-level rows go through GetGrantDBScript, which writes "grant
                        // <permission> to <grantee>" with no object part.
                        strBuilder.Append(GetGrantDBScript("Create Database",203,row));
                        strBuilder.Append(GetGrantDBScript("Create Default",233,row));
                        strBuilder.Append(GetGrantDBScript("Create Procedure",222,row));
                        strBuilder.Append(GetGrantDBScript("Create Rule",236,row));
                        strBuilder.Append(GetGrantDBScript("Create Table",198,row));
                        strBuilder.Append(GetGrantDBScript("Create View",207,row));
                        strBuilder.Append(GetGrantDBScript("Create Encryption Key",354,row));
                        strBuilder.Append(GetGrantDBScript("Create Function",280,row));                       
                    }
                    foreach (FastRow row in tbTable.Rows)
                    {
                        // Table permission rows are offered ten names. Object, owner and grantee
                        // come from each row because the parser type is USER.
                        strBuilder.Append(GetGrantScript("select",193,row)); 
                        strBuilder.Append(GetGrantScript("insert",195,row));
                        strBuilder.Append(GetGrantScript("delete",196,row));
                        strBuilder.Append(GetGrantScript("update",197,row));
                        strBuilder.Append(GetGrantScript("references",151,row));
                        strBuilder.Append(GetGrantScript("decrypt",353,row));
                        strBuilder.Append(GetGrantScript("transfer table",368,row));
                        strBuilder.Append(GetGrantScript("delete statistics",282,row));
                        strBuilder.Append(GetGrantScript("truncate table",320,row));
                        strBuilder.Append(GetGrantScript("update statistics",326,row));
                    }
                    foreach (FastRow row in viewTable.Rows)
                    {
                        strBuilder.Append(GetGrantScript("select", 193, row)); 
                        strBuilder.Append(GetGrantScript("insert", 195, row));
                        strBuilder.Append(GetGrantScript("delete", 196, row));
                        strBuilder.Append(GetGrantScript("update", 197, row));
                        strBuilder.Append(GetGrantScript("references", 151, row));
                        strBuilder.Append(GetGrantScript("decrypt", 353, row));
                        strBuilder.Append(GetGrantScript("transfer table", 368, row));
                    }
                    foreach (FastRow row in procTable.Rows)
                    {
                        // Procedure and function rows both produce EXECUTE grants through the same
                        // helper.
                        strBuilder.Append(GetGrantScript("execute", 224, row));
                    }
                    foreach (FastRow row in fnTable.Rows)
                    {
                        strBuilder.Append(GetGrantScript("execute",224,row));
                    }
                }
                else // SA
                {
                    // For an SA user the four permission Trls stay null unless the wrapped Trl is
                    // an SA UserTrl. In that case the FastTable reads below throw.
                    var tbITrl = default(Trl.SybaseShowTrl);
                    var vITrl = default(Trl.SybaseShowTrl);
                    var pfITrl = default(Trl.SybaseShowTrl);
                    var dbSpITrl = default(Trl.SybaseShowTrl);
                    if ((((Trl.SybaseShowTrl)trl).InternalTrl) is Trl.SA.User.UserTrl) //SA
                    {
                        tbITrl = ((Trl.SybaseShowTrl)((Trl.SA.User.UserTrl)((Trl.SybaseShowTrl)trl).InternalTrl).TablePermissions);
                        vITrl = ((Trl.SybaseShowTrl)((Trl.SA.User.UserTrl)((Trl.SybaseShowTrl)trl).InternalTrl).ViewPermissions);
                        pfITrl = ((Trl.SybaseShowTrl)((Trl.SA.User.UserTrl)((Trl.SybaseShowTrl)trl).InternalTrl).ProcedureAndFunctionPermissions);
                        dbSpITrl = ((Trl.SybaseShowTrl)((Trl.SA.User.UserTrl)((Trl.SybaseShowTrl)trl).InternalTrl).DBSpacePermissions);
                    }
                    var tbTable = (tbITrl as Toad.Trl.BaseSqlTrl).FastTable;
                    var viewTable = (vITrl as Toad.Trl.BaseSqlTrl).FastTable;
                    var pfTable = (pfITrl as Toad.Trl.BaseSqlTrl).FastTable;
                    var dbspTable = (dbSpITrl as Toad.Trl.BaseSqlTrl).FastTable;
                    // Four name lists select which permission columns each helper inspects. Each
                    // name must exist as a column in the rows it is used with.
                    var tablePermissionNames = new List<string>();
                    tablePermissionNames.Add("select");
                    tablePermissionNames.Add("insert");
                    tablePermissionNames.Add("delete");
                    tablePermissionNames.Add("update");
                    var viewPermissionNames = new List<string>();
                    viewPermissionNames.Add("select");
                    viewPermissionNames.Add("insert");
                    viewPermissionNames.Add("delete");
                    viewPermissionNames.Add("update");
                    viewPermissionNames.Add("alter");
                    viewPermissionNames.Add("reference");
                    var procPermissionNames = new List<string>();
                    procPermissionNames.Add("execute");
                    var dbspPermissionNames = new List<string>();
                    dbspPermissionNames.Add("create");

                    foreach (FastRow row in tbTable.Rows)
                    {
                        // Table rows use the six-name list and GetTableUserGrantScriptForSA, which
                        // grants to the user being scripted (Parser.DatabaseObject).
                        strBuilder.Append(GetTableUserGrantScriptForSA(viewPermissionNames, row, true));
                    }
                    foreach (FastRow row in viewTable.Rows)
                    {
                        // View rows are checked against the four basic column names only.
                        strBuilder.Append(GetGrantScriptForSA(tablePermissionNames, row, true));
                    }
                    foreach (FastRow row in pfTable.Rows)
                    {
                        strBuilder.Append(GetGrantScriptForSA(procPermissionNames, row, true));
                    }
                    foreach (FastRow row in dbspTable.Rows)
                    {
                        // Dbspace rows pass hasOwner false, so statements name only the object, as
                        // in grant create on "space1" to "u1".
                        strBuilder.Append(GetGrantScriptForSA(dbspPermissionNames, row, false));
                    }
                }
            }
            else if (trl.Parser.Type.Equals("GROUP") && (trl.Connection.Provider is SybaseProvider))
            {
                // SAP ASE
                AseSqlBuilder scriptBuilder = new AseSqlBuilder(_trl.Connection);
                // A group on a SybaseProvider connection builds its permission list through
                // PermissionInfoTab.CreateTrl instead of a stored permissions Trl. The statements
                // come from AseSqlBuilder.
                var iTrl = (Trl.SybaseShowTrl)Quest.Toad.SAP.Trl.ASE.Tabs.PermissionInfoTab.CreateTrl((trl as Trl.SybaseShowTrl).InternalTrl,trl.Connection);                                  
                var permissionTable = (iTrl as Toad.Trl.BaseSqlTrl).FastTable;
                foreach (FastRow row in permissionTable.Rows)
                {
                    // A row is scripted when its type is null or equals "grant" ignoring case;
                    // rows with any other type are skipped.
                    if (row["type"] == null || row["type"].ToString().Equals("grant", StringComparison.InvariantCultureIgnoreCase))
                    {
                        string action = string.Empty;
                        string grantor = string.Empty; string gratee = string.Empty;
                        string objName = string.Empty; bool grantAble = false;
                        if (row["grantor"] != null)
                            grantor = row["grantor"].ToString();
                        if (row["grantee"] != null)
                            gratee = row["grantee"].ToString();
                        if (row["action"] != null)
                            action = row["action"].ToString();
                        if (row["object"] != null)
                            objName = row["object"].ToString();
                        // bool.TryParse accepts only true or false text. A value such as "1" or an
                        // unparsable string leaves grantAble false.
                        if (row["grantable"] != null)
                            bool.TryParse(row["grantable"].ToString(), out grantAble);
                        // Missing cells stay as empty strings, so GrantObjectPermission always
                        // receives non-null arguments.
                        scriptBuilder.GrantObjectPermission(action, objName, grantor, gratee, grantAble);
                        scriptBuilder.AppendLine("");
                    }
                }
                // The whole builder is appended once after the loop, followed by a line break.
                strBuilder.AppendLine(scriptBuilder.ToString());
            }
            else if (trl.Parser.Type.Equals("GROUP"))
            {
                // SQLAnywhere 
                var tbITrl = default(Trl.SybaseShowTrl);
                var vITrl = default(Trl.SybaseShowTrl);
                var pfITrl = default(Trl.SybaseShowTrl);
                var dbSpITrl = default(Trl.SybaseShowTrl);
                // SA groups use the same four permission sets as SA users. Table and view rows
                // share the six-name list here.
                if ((((Trl.SybaseShowTrl)trl).InternalTrl) is Trl.SA.Group.GroupTrl) //SA
                {
                    tbITrl = ((Trl.SybaseShowTrl)((Trl.SA.Group.GroupTrl)((Trl.SybaseShowTrl)trl).InternalTrl).TablePermissions);
                    vITrl = ((Trl.SybaseShowTrl)((Trl.SA.Group.GroupTrl)((Trl.SybaseShowTrl)trl).InternalTrl).ViewPermissions);
                    pfITrl = ((Trl.SybaseShowTrl)((Trl.SA.Group.GroupTrl)((Trl.SybaseShowTrl)trl).InternalTrl).ProcedureAndFunctionPermissions);
                    dbSpITrl = ((Trl.SybaseShowTrl)((Trl.SA.Group.GroupTrl)((Trl.SybaseShowTrl)trl).InternalTrl).DBSpacePermissions);
                    var tbTable = (tbITrl as Toad.Trl.BaseSqlTrl).FastTable;
                    var viewTable = (vITrl as Toad.Trl.BaseSqlTrl).FastTable;
                    var pfTable = (pfITrl as Toad.Trl.BaseSqlTrl).FastTable;
                    var dbspTable = (dbSpITrl as Toad.Trl.BaseSqlTrl).FastTable;
                    var tablePermissionNames = new List<string>();
                    tablePermissionNames.Add("select");
                    tablePermissionNames.Add("insert");
                    tablePermissionNames.Add("delete");
                    tablePermissionNames.Add("update");
                    tablePermissionNames.Add("alter");
                    tablePermissionNames.Add("reference");
                    var procPermissionNames = new List<string>();
                    procPermissionNames.Add("execute");
                    var dbspPermissionNames = new List<string>();
                    dbspPermissionNames.Add("create");

                    foreach (FastRow row in tbTable.Rows)
                    {
                        strBuilder.Append(GetGrantScriptForSA(tablePermissionNames, row, true));
                    }
                    foreach (FastRow row in viewTable.Rows)
                    {
                        strBuilder.Append(GetGrantScriptForSA(tablePermissionNames, row, true));
                    }
                    foreach (FastRow row in pfTable.Rows)
                    {
                        strBuilder.Append(GetGrantScriptForSA(procPermissionNames, row, true));
                    }
                    foreach (FastRow row in dbspTable.Rows)
                    {
                        strBuilder.Append(GetGrantScriptForSA(dbspPermissionNames, row, false));
                    }
                }
            }
            // Runs after the object grants for users and groups on IQProvider or
            // SQLAnywhereProvider connections. It scripts system authorities as GRANT <authority>
            // to "<name>" lines, one per authority the account holds.
            if (trl.Parser.Type.Equals("USER") || trl.Parser.Type.Equals("GROUP"))
            {
                if (trl.Connection.Provider is IQProvider || trl.Connection.Provider is SQLAnywhereProvider)
                {
                    // In-memory table of known authorities, each starting unselected. Only the
                    // Permission column is compared and emitted; the other text is descriptive.
                    DataTable systemTable = new DataTable();
                    systemTable.Columns.Add("Select", typeof(bool));
                    systemTable.Columns.Add("Authority");
                    systemTable.Columns.Add("Description");
                    systemTable.Columns.Add("Permission");
                    systemTable.Rows.Add(new Object[] { false, "DBA", "(Required to fully administer the database)", "DBA" });
                    if (Trl.Connection.Provider is IQProvider)
                    {
                        // The IQProvider connection adds five more authorities to the shared list.
                        systemTable.Rows.Add(new Object[] { false, "Perms Admin", "(Required for management of data permissions,groups,authorities and passwords)", "PERMS ADMIN" });
                        systemTable.Rows.Add(new Object[] { false, "Space Admin", "(Required for dbspace management,manage CREATE permission on dbspace and take Read-Only Selective restore of database)", "SPACE ADMIN" });
                        systemTable.Rows.Add(new Object[] { false, "User Admin", "(Required for user,external login and login policy management)", "USER ADMIN" });
                        systemTable.Rows.Add(new Object[] { false, "Multiplex Admin", "(Required for Multiplex server administration)", "MULTIPLEX ADMIN" });
                        systemTable.Rows.Add(new Object[] { false, "Operator", "(Required for backup and checkpoint of database,System monitoring and dropping connections)", "OPERATOR" });
                    }
                    systemTable.Rows.Add(new Object[] { false, "Remote DBA", "(Required by the SQL Remote Message Agent and the MobiLink client utility)", "REMOTE DBA" });
                    systemTable.Rows.Add(new Object[] { false, "Resource", "(Required to create database objects)", "RESOURCE" });
                    systemTable.Rows.Add(new Object[] { false, "Backup", "(Required to perform database backups)", "BACKUP" });
                    systemTable.Rows.Add(new Object[] { false, "Validate", "(Required to perform validations of tables,materialized views and indexes)", "VALIDATE" });
                    systemTable.Rows.Add(new Object[] { false, "Profile", "(Required for application and procedure profiling , request log creation and analysis,and by the index Consultant)", "PROFILE" });
                    systemTable.Rows.Add(new Object[] { false, "Read file", "(Required to execute a SELECT statement against a file using the OPENSTRING clause)", "READFILE" });
                    systemTable.Rows.Add(new Object[] { false, "Read client file", "(Required to read from a file on the client computer,for example when loading data)", "READCLIENTFILE" });
                    systemTable.Rows.Add(new Object[] { false, "Write client file", "(Required to write to a file on the client computer,for example when unloading data)", "WRITECLIENTFILE" });
                    // With no wrapped Trl no query runs, every row stays unselected, and nothing
                    // is appended.
                    if (((Toad.SAP.Trl.SybaseShowTrl)trl).InternalTrl != null)
                    {
                        string userName = ((Toad.SAP.Trl.SybaseShowTrl)trl).InternalTrl.Name ?? string.Empty;
                        // The user name's single quotes are doubled before it goes into the SQL
                        // literal. For example, a'b becomes a''b.
                        string query = string.Format("select sa.user_id, sa.auth from SYSUSERAUTHORITY sa, SYSUSER su where sa.[user_id] = su.[user_id] AND su.[user_name] = '{0}'",
                                                  userName.Replace("'", "''"));
                        var systemPrivileges = new Quest.FastData.FastTable();
                        ((Toad.SAP.Trl.SybaseShowTrl)trl).InternalTrl.Connection.Adapter(query).Fill(systemPrivileges);
                        // Each auth value returned marks every table row whose Permission matches
                        // it ignoring case. An auth not in the table is ignored.
                        foreach (FastRow row in systemPrivileges.Rows)
                        {
                            string current = row["auth"].ToString();
                            foreach (DataRow r in systemTable.Rows)
                            {
                                if (r["Permission"].ToString().Equals(current, StringComparison.InvariantCultureIgnoreCase))
                                    r["Select"] = true;
                            }
                        }
                    }
                    StringBuilder queryBuilder = new StringBuilder();
                    foreach (DataRow row in systemTable.Rows)
                    {
                        // The Select column is typed bool, so its text is "True" or "False" and
                        // bool.Parse succeeds.
                        bool selected = bool.Parse(row["Select"].ToString());
                        if (selected)
                        {
                            // For example, a user u1 holding DBA gets GRANT DBA to "u1"; followed
                            // by a terminator line.
                            queryBuilder.AppendLine(string.Format("GRANT {0} to \"{1}\";", row["Permission"], ((Toad.SAP.Trl.SybaseShowTrl)trl).InternalTrl.Name));
                            queryBuilder.AppendLine(this.Trl.Connection.BatchTerminator);
                        }
                    }
                    strBuilder.Append(queryBuilder.ToString());
                }
            }
            return strBuilder.ToString();
        }

        /// <summary>
        /// Returns a column list such as "(c1,c2 ) " for column-level grants of one action to one
        /// user, or an empty string. Only Select, Update and References, matched exactly, and
        /// Decrypt, matched in any case, run the query. Every other type returns "" at once.
        /// </summary>
        public string GetPermission(string type, string user)
        {
            if (type == "Select" || type == "Update" || type == "References" || "Decrypt".Equals(type, StringComparison.InvariantCultureIgnoreCase))
            {
                // A new SqlTrl is built per call at Location + "/PERMISSIONS", so each matching
                // grant row costs one query.
                Toad.Trl.SqlTrl permissionTrl = new Toad.Trl.SqlTrl(Trl.Location + "/PERMISSIONS", Trl.Connection);
                permissionTrl.Name = "Permissions";
                permissionTrl.Sql = Quest.Toad.SAP.SQL.InitSql.PermissionInfoForUserSql;
                // The object name is qualified as Extra[0].name when Extra has at least two
                // entries and Extra[0] is non-empty; otherwise the internal Trl's bare name is
                // used.
                if (Trl.Parser.Extra != null && Trl.Parser.Extra.Length > 1 && !string.IsNullOrEmpty(Trl.Parser.Extra[0]))
                {
                    permissionTrl.Parameters = new object[] { string.Format("{0}.{1}", Trl.Parser.Extra[0], ((Toad.SAP.Trl.SybaseShowTrl)Trl).InternalTrl.Name), user };
                }
                else
                {
                    permissionTrl.Parameters = new object[] { ((Toad.SAP.Trl.SybaseShowTrl)Trl).InternalTrl.Name, user };
                }
                permissionTrl.InvalidateCache();
                StringBuilder returnValue = new StringBuilder();
                Quest.FastData.FastTable table = permissionTrl.Data as Quest.FastData.FastTable;
                // No permission rows means no column list.
                if (table.Rows.Count == 0)
                    return "";
                foreach (FastRow row in table.Rows)
                {
                    // Rows whose column is "All" are skipped, and only rows for the requested
                    // action count. For example, rows c1 and c2 build "c1,c2,", and the trailing
                    // comma is cut to give "(c1,c2 ) ".
                    if (!row["column"].ToString().Equals("All") && row["action"].ToString().Equals(type))
                    {
                        returnValue.Append(row["column"].ToString());
                        returnValue.Append(",");
                    }
                }
                string cols = returnValue.ToString();
                StringBuilder result = new StringBuilder();
                if (!string.IsNullOrEmpty(cols))
                {
                    return result.Append("(" + cols.Substring(0, cols.Length - 1) + " ) ").ToString();
                }
                return "";
            }
            return "";
        }

        /// <summary>
        /// Writes one grant when the row's action matches either the numeric id or the name,
        /// ignoring case. A non-numeric action leaves actionId 0, so only the name can match it.
        /// protecttype "0" or "with grant" adds "with grant option"; "1" or "grant" writes a plain
        /// grant; any other value yields "".
        /// </summary>
        private string GetGrantScript(string permissionName, int permissionID, Quest.FastData.FastRow row)
        {
            int actionId = 0;
            int.TryParse(row["action"].ToString(), out actionId);
            StringBuilder strBuilder = new StringBuilder();
            if (permissionID.Equals(actionId) || permissionName.Equals(row["action"].ToString(),StringComparison.InvariantCultureIgnoreCase))
            {
                if (row["protecttype"].ToString().Equals("0") || row["protecttype"].ToString().Equals("with grant"))
                {
                    // For a non-USER object the target comes from the parser
                    // (Extra[0].DatabaseObject) and the grantee from the row's name column. Both
                    // name parts are quoted only when the scheme requires it.
                    if (!Trl.Parser.Type.Equals("USER"))
                    {
                        string param = Trl.Parser.Extra[0];
                        string parama = Trl.Parser.DatabaseObject;
                        param = Trl.Connection.Scheme.NeedsQuoteInSql(Trl.Connection, param) ? Trl.Connection.Scheme.Quote(Trl.Connection, param, true) : param;
                        parama = Trl.Connection.Scheme.NeedsQuoteInSql(Trl.Connection, parama) ? Trl.Connection.Scheme.Quote(Trl.Connection, parama, true) : parama;
                        // Slot {4} carries GetPermission's column list. For example, Select on
                        // dbo.t1 for u1 with list "(c1 ) " gives "grant Select on dbo.t1 (c1 )  to
                        // u1 with grant option" and then the terminator.
                        strBuilder.AppendFormat("grant {0} on {1}.{2} {4} to {3} with grant option\n{5}\n",
                            permissionName, param, parama, row["name"].ToString(), GetPermission(permissionName, row["name"].ToString()), Trl.Connection.BatchTerminator);

                    }
                    else
                    {
                        // For a USER the object is taken from the row's owner and object_name,
                        // since one user's rows span many objects.
                        string owner = row["owner"].ToString();
                        string tableName = row["object_name"].ToString();
                        owner = Trl.Connection.Scheme.NeedsQuoteInSql(Trl.Connection, owner) ? Trl.Connection.Scheme.Quote(Trl.Connection, owner, true) : owner;
                        tableName = Trl.Connection.Scheme.NeedsQuoteInSql(Trl.Connection, tableName) ? Trl.Connection.Scheme.Quote(Trl.Connection, tableName, true) : tableName;

                        // A row set with no column column, or a row whose column is "all", gets an
                        // object-level grant; any other column value is placed in parentheses
                        // after the object.
                        if (!row.Table.Columns.Contains("column") || row["column"].ToString().Equals("all", StringComparison.InvariantCultureIgnoreCase))
                        {
                            strBuilder.AppendFormat("grant {0} on {1}.{2} to {3} with grant option\n{4}\n",
                                permissionName, owner, tableName, row["grantee"].ToString(),Trl.Connection.BatchTerminator);
                        }
                        else
                        {
                            strBuilder.AppendFormat("grant {0} on {1}.{2}({4}) to {3} with grant option\n{5}\n",
                                permissionName, owner, tableName, row["grantee"].ToString(), row["column"], Trl.Connection.BatchTerminator);
                        }
                    }
                    
                }
                else if (row["protecttype"].ToString().Equals("1") || row["protecttype"].ToString().Equals("grant"))
                {
                    // Plain-grant counterpart of the branch above, with the same naming rules and
                    // no grant option.
                    if (!Trl.Parser.Type.Equals("USER"))
                    {
                        string param = Trl.Parser.Extra[0];
                        string parama = Trl.Parser.DatabaseObject;
                        param = Trl.Connection.Scheme.NeedsQuoteInSql(Trl.Connection, param) ? Trl.Connection.Scheme.Quote(Trl.Connection, param, true) : param;
                        parama = Trl.Connection.Scheme.NeedsQuoteInSql(Trl.Connection, parama) ? Trl.Connection.Scheme.Quote(Trl.Connection, parama, true) : parama;
                        strBuilder.AppendFormat("grant {0} on {1}.{2} {4} to {3} \n{5}\n",
                            permissionName, param, parama, row["name"].ToString(), GetPermission(permissionName, row["name"].ToString()), Trl.Connection.BatchTerminator);
                    }
                    else
                    {
                        string owner = row["owner"].ToString();
                        string tableName = row["object_name"].ToString();
                        owner = Trl.Connection.Scheme.NeedsQuoteInSql(Trl.Connection, owner) ? Trl.Connection.Scheme.Quote(Trl.Connection, owner, true) : owner;
                        tableName = Trl.Connection.Scheme.NeedsQuoteInSql(Trl.Connection, tableName) ? Trl.Connection.Scheme.Quote(Trl.Connection, tableName, true) : tableName;

                        // Same column rule as the with-grant branch: object-level when the column
                        // is missing or "all", otherwise column-level.
                        if (!row.Table.Columns.Contains("column") ||
                            (row.Table.Columns.Contains("column") && row["column"].ToString().Equals("all", StringComparison.InvariantCultureIgnoreCase)))
                        {
                            strBuilder.AppendFormat("grant {0} on {1}.{2} to {3}\n{4}\n",
                                permissionName, owner, tableName, row["grantee"].ToString(), Trl.Connection.BatchTerminator);
                        }
                        else
                        {
                            strBuilder.AppendFormat("grant {0} on {1}.{2}({4}) to {3}\n{5}\n",
                                permissionName, owner, tableName, row["grantee"].ToString(), row["column"], Trl.Connection.BatchTerminator);
                        }
                    }                    
                }
            }
            return strBuilder.ToString();
        }

        /// <summary>
        /// Writes database-level grants such as "grant Create Table to u1". Matching on the action
        /// id or name and the protecttype values works as in GetGrantScript. The statement never
        /// names an object.
        /// </summary>
        private string GetGrantDBScript(string permissionName, int permissionID, Quest.FastData.FastRow row)
        {
            int actionId = 0;
            int.TryParse(row["action"].ToString(), out actionId);
            StringBuilder strBuilder = new StringBuilder();
            if (permissionID.Equals(actionId) || permissionName.Equals(row["action"].ToString(), StringComparison.InvariantCultureIgnoreCase))
            {
                if (row["protecttype"].ToString().Equals("0") || row["protecttype"].ToString().Equals("with grant"))
                {
                    if (!row.Table.Columns.Contains("column") || row["column"].ToString().Equals("all", StringComparison.InvariantCultureIgnoreCase))
                    {
                        strBuilder.AppendFormat("grant {0} to {1} with grant option\n{2}\n",
                            permissionName, row["grantee"].ToString(), Trl.Connection.BatchTerminator);
                    }
                    else
                    {
                        strBuilder.AppendFormat("grant {0} to {1} with grant option\n{2}\n",
                            permissionName, row["grantee"].ToString(), Trl.Connection.BatchTerminator);
                    }
                }
                else if (row["protecttype"].ToString().Equals("1") || row["protecttype"].ToString().Equals("grant"))
                {
                    if (!row.Table.Columns.Contains("column") ||
                       (row.Table.Columns.Contains("column") && row["column"].ToString().Equals("all", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        strBuilder.AppendFormat("grant {0} to {1}\n{2}\n",
                            permissionName, row["grantee"].ToString(), Trl.Connection.BatchTerminator);
                    }
                    else
                    {
                        strBuilder.AppendFormat("grant {0} to {1}\n{2}\n",
                            permissionName, row["grantee"].ToString(), Trl.Connection.BatchTerminator);
                    }
                }
            }
            return strBuilder.ToString();
        }

        /// <summary>
        /// Builds one SA grant with owner, name and user_name each wrapped in double quotes, with
        /// no terminator. Callers add the terminator line. For example, SELECT, o, v and u gives
        /// GRANT SELECT ON "o"."v" TO "u".
        /// </summary>
        private string GetSAGrantScript(string permissionName, Quest.FastData.FastRow row, bool withGrant)
        {
            StringBuilder resultStr = new StringBuilder();
            if (withGrant)
            {
                resultStr.AppendFormat("GRANT {0} ON \"{1}\".\"{2}\" TO \"{3}\" with grant option", permissionName, row["owner"], row["name"], row["user_name"]);
            }
            else
            {
                resultStr.AppendFormat("GRANT {0} ON \"{1}\".\"{2}\" TO \"{3}\"", permissionName, row["owner"], row["name"], row["user_name"]);
            }
            return resultStr.ToString();
        }
        /// <summary>
        /// For each permission name, reads the same-named row column. "1" or "y" writes a plain
        /// grant, "2" or "g" a grant with grant option, and other values nothing. "reference" is
        /// written as the keyword references. USER and GROUP rows supply object and grantee; other
        /// types take the object from the parser and the grantee from the row.
        /// </summary>
        private string GetGrantScriptForSA(List<string> tablePermissionNames, Quest.FastData.FastRow row, bool hasOwner)
        {
            StringBuilder strBuilder = new StringBuilder();
            foreach (var column in tablePermissionNames)
            {
                var item = column == "reference" ? "references" : column;
                if (row[column].ToString().Equals("1") || row[column].ToString().Equals("y", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (Trl.Parser.Type.Equals("USER") || Trl.Parser.Type.Equals("GROUP"))
                    {
                        if (hasOwner)
                        {
                            // Column-level form only on the plain-grant path, when a column_name
                            // column exists and its value is not All. For example, grant
                            // select(c1) on "o"."t" to "g1".
                            if (row.Table.Columns.Contains("column_name") && !row["column_name"].ToString().Equals("All", StringComparison.CurrentCultureIgnoreCase))
                            {
                                strBuilder.AppendFormat("grant {0}({1}) on \"{2}\".\"{3}\" to \"{4}\" \n{5}\n"
                                   , item, row["column_name"], row["owner"], row["object_name"], row["grantee"].ToString(), Trl.Connection.BatchTerminator);
                            }
                            else
                            {
                                strBuilder.AppendFormat("grant {0} on \"{1}\".\"{2}\" to \"{3}\" \n{4}\n"
                                   , item, row["owner"], row["object_name"], row["grantee"].ToString(), Trl.Connection.BatchTerminator);
                            }
                        }
                        else
                        {
                            // Without an owner only the quoted object name appears. The dbspace
                            // create grants use this form.
                            strBuilder.AppendFormat("grant {0} on \"{1}\" to \"{2}\" \n{3}\n"
                                  , item, row["object_name"], row["grantee"].ToString(), Trl.Connection.BatchTerminator);
                        }
                    }
                    else 
                    {
                        if (hasOwner)
                        {
                            // For a non-user object the target is Extra[0].DatabaseObject and the
                            // grantee is read from the row's owner column.
                            strBuilder.AppendFormat("grant {0} on \"{1}\".\"{2}\" to \"{3}\" \n{4}\n"
                                , item, Trl.Parser.Extra[0], Trl.Parser.DatabaseObject, row["owner"].ToString(), Trl.Connection.BatchTerminator);
                        }
                        else
                        {
                            // Without an owner the grantee is user_name when that column exists,
                            // otherwise object_name.
                            strBuilder.AppendFormat("grant {0} on \"{1}\" to \"{2}\" \n{3}\n"
                                , item, Trl.Parser.DatabaseObject, row.Table.Columns.Contains("user_name") ? row["user_name"].ToString() : row["object_name"].ToString(), Trl.Connection.BatchTerminator);
                        }
                    }
                }
                else if (row[column].ToString().Equals("2") || row[column].ToString().Equals("g", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (Trl.Parser.Type.Equals("USER") || Trl.Parser.Type.Equals("GROUP"))
                    {
                        if (hasOwner)
                        {
                            // With-grant form for users and groups; this path never writes
                            // column-level grants.
                            strBuilder.AppendFormat("grant {0} on \"{1}\".\"{2}\" to \"{3}\" with grant option\n{4}\n"
                               , item, row["owner"], row["object_name"], row["grantee"].ToString(), Trl.Connection.BatchTerminator);
                        }
                        else
                        {
                            strBuilder.AppendFormat("grant {0} on \"{1}\" to \"{2}\" with grant option\n{3}\n"
                                , item, row["object_name"], row["grantee"].ToString(), Trl.Connection.BatchTerminator);
                        }
                    }
                    else 
                    {
                        if (hasOwner)
                        {
                            strBuilder.AppendFormat("grant {0} on \"{1}\".\"{2}\" to \"{3}\" with grant option\n{4}\n"
                              , item, Trl.Parser.Extra[0], Trl.Parser.DatabaseObject, row["owner"].ToString(), Trl.Connection.BatchTerminator);
                        }
                        else
                        {
                            // This path reads user_name without checking that the column exists.
                            strBuilder.AppendFormat("grant {0} on \"{1}\" to \"{2}\" with grant option\n{3}\n"
                                , item, Trl.Parser.DatabaseObject, row["user_name"].ToString(), Trl.Connection.BatchTerminator);
                        }
                    }
                }
            }
            return strBuilder.ToString();
        }

        /// <summary>
        /// Grants table permissions to the user being scripted, Parser.DatabaseObject, on each
        /// row's owner.object_name. "1"/"y" is plain and "2"/"g" is with grant option. The rows
        /// must have a column_name column. With hasOwner false nothing is written.
        /// </summary>
        private string GetTableUserGrantScriptForSA(List<string> tablePermissionNames, Quest.FastData.FastRow row, bool hasOwner)
        {
            StringBuilder strBuilder = new StringBuilder();
            foreach (var column in tablePermissionNames)
            {
                var item = column == "reference" ? "references" : column;
                if (row[column].ToString().Equals("1") || row[column].ToString().Equals("y", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (hasOwner)
                    {
                        // column_name "all" gives an object-level grant; any other value gives a
                        // column-level grant such as grant update(c1) on "o"."t" to "u1".
                        if (row["column_name"].ToString().Equals("all", StringComparison.InvariantCultureIgnoreCase))
                        {
                            strBuilder.AppendFormat("grant {0} on \"{1}\".\"{2}\" to \"{3}\" \n{4}\n"
                               , item, row["owner"].ToString(), row["object_name"].ToString(), Trl.Parser.DatabaseObject, Trl.Connection.BatchTerminator);
                        }
                        else
                        {
                            strBuilder.AppendFormat("grant {0}({4}) on \"{1}\".\"{2}\" to \"{3}\" \n{5}\n"
                               , item, row["owner"].ToString(), row["object_name"].ToString(), Trl.Parser.DatabaseObject, row["column_name"].ToString(), Trl.Connection.BatchTerminator);
                        }
                    }
                }
                else if (row[column].ToString().Equals("2") || row[column].ToString().Equals("g", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (hasOwner)
                    {
                        if (row["column_name"].ToString().Equals("all", StringComparison.InvariantCultureIgnoreCase))
                        {
                            strBuilder.AppendFormat("grant {0} on \"{1}\".\"{2}\" to \"{3}\" with grant option\n{4}\n"
                               , item, row["owner"].ToString(), row["object_name"].ToString(), Trl.Parser.DatabaseObject, Trl.Connection.BatchTerminator);
                        }
                        else
                        {
                            strBuilder.AppendFormat("grant {0}({4}) on \"{1}\".\"{2}\" to \"{3}\" with grant option\n{5}\n"
                               , item, row["owner"].ToString(), row["object_name"].ToString(), Trl.Parser.DatabaseObject, row["column_name"].ToString(), Trl.Connection.BatchTerminator);
                        }
                    }
                }
            }
            return strBuilder.ToString();
        }

        /// <summary>
        /// Grants on the scripted table (Extra[0].DatabaseObject) to each row's grantee. Only "1"
        /// (plain) and "2" (with grant option) are recognised here; "y" and "g" write nothing. With
        /// hasOwner false nothing is written.
        /// </summary>
        private string GetTableGrantScriptForSA(List<string> tablePermissionNames, Quest.FastData.FastRow row, bool hasOwner)
        {
            StringBuilder strBuilder = new StringBuilder();
            foreach (var column in tablePermissionNames)
            {
                var item = column == "reference" ? "references" : column;
                if (row[column].ToString().Equals("1"))
                {
                    if (hasOwner)
                    {
                        // column_name "all" gives an object-level grant; anything else becomes a
                        // column-level grant on that column.
                        if (row["column_name"].ToString().Equals("all", StringComparison.InvariantCultureIgnoreCase))
                        {
                            strBuilder.AppendFormat("grant {0} on \"{1}\".\"{2}\" to \"{3}\" \n{4}\n"
                               , item, Trl.Parser.Extra[0], Trl.Parser.DatabaseObject, row["grantee"].ToString(), Trl.Connection.BatchTerminator);
                        }
                        else
                        {
                            strBuilder.AppendFormat("grant {0}({4}) on \"{1}\".\"{2}\" to \"{3}\" \n{5}\n"
                               , item, Trl.Parser.Extra[0], Trl.Parser.DatabaseObject, row["grantee"].ToString(), row["column_name"].ToString(), Trl.Connection.BatchTerminator);
                        }
                    }
                }
                else if (row[column].ToString().Equals("2"))
                {
                    if (hasOwner)
                    {
                        if (row["column_name"].ToString().Equals("all", StringComparison.InvariantCultureIgnoreCase))
                        {
                            strBuilder.AppendFormat("grant {0} on \"{1}\".\"{2}\" to \"{3}\" with grant option\n{4}\n"
                               , item, Trl.Parser.Extra[0], Trl.Parser.DatabaseObject, row["grantee"].ToString(), Trl.Connection.BatchTerminator);
                        }
                        else
                        {
                            strBuilder.AppendFormat("grant {0}({4}) on \"{1}\".\"{2}\" to \"{3}\" with grant option\n{5}\n"
                               , item, Trl.Parser.Extra[0], Trl.Parser.DatabaseObject, row["grantee"].ToString(), row["column_name"].ToString(), Trl.Connection.BatchTerminator);
                        }
                    }
                }
            }
            return strBuilder.ToString();
        }

        /// <summary>
        /// Copies the splitter state and the six general checkboxes into _scriptSettings. The
        /// device-default box is not among them, so it always starts from its designer state.
        /// </summary>
        protected override void SaveOptions()
        {
            _scriptSettings.OptionsExpanded = !collapsibleSplitter1.IsCollapsed;
            _scriptSettings.IncludeHeader = ceHeader.Checked;
            _scriptSettings.IncludeDrop = ceDrop.Checked;
            _scriptSettings.CheckExists = ceExists.Checked;
            _scriptSettings.IncludeDefaults = ceDefault.Checked;
            _scriptSettings.IncludePrintStatements = cePrint.Checked;
            _scriptSettings.IncludeGrants = ceGrants.Checked;
        }

        /// <summary>
        /// Applies stored settings. The six CheckedChanged handlers are detached first; otherwise
        /// each assignment would rebuild the script through scriptOptionsUpdate. They are
        /// reattached after all values are set. The device-default box keeps its handler
        /// throughout.
        /// </summary>
        protected override void LoadOptions()
        {
            if (_scriptSettings.OptionsExpanded)
            {
                collapsibleSplitter1.Expand();
            }
            else
            {
                collapsibleSplitter1.Collapse();
            }
            ceHeader.CheckedChanged -= scriptOptionsUpdate;
            ceDrop.CheckedChanged -= scriptOptionsUpdate;
            ceExists.CheckedChanged -= scriptOptionsUpdate;
            ceDefault.CheckedChanged -= scriptOptionsUpdate;
            cePrint.CheckedChanged -= scriptOptionsUpdate;
            ceGrants.CheckedChanged -= scriptOptionsUpdate;

            ceHeader.Checked = _scriptSettings.IncludeHeader;
            ceDrop.Checked = _scriptSettings.IncludeDrop;
            ceExists.Checked = _scriptSettings.CheckExists;
            ceDefault.Checked = _scriptSettings.IncludeDefaults;
            cePrint.Checked = _scriptSettings.IncludePrintStatements;
            ceGrants.Checked = _scriptSettings.IncludeGrants;

            ceHeader.CheckedChanged += scriptOptionsUpdate;
            ceDrop.CheckedChanged += scriptOptionsUpdate;
            ceExists.CheckedChanged += scriptOptionsUpdate;
            ceDefault.CheckedChanged += scriptOptionsUpdate;
            cePrint.CheckedChanged += scriptOptionsUpdate;
            ceGrants.CheckedChanged += scriptOptionsUpdate;
        }

        /// <summary>
        /// Opens a new editor document holding the current script text and sharing this control's
        /// connection.
        /// </summary>
        private void itemSend_ItemClick(object sender, ItemClickEventArgs e)
        {
            EditorForm itemSend = new EditorForm();
            itemSend.ReceiveSql(_editorControl.Editor.Text);
            itemSend.Connection = _trl.Connection;
            Global.MainForm.AddDocument(itemSend);
        }

        /// <summary>
        /// Factory that reuses oldControl when it is already a GenericScriptViewControl. This keeps
        /// its options and enabled states, and otherwise creates one. Assigning Trl is the only
        /// per-object setup done here.
        /// </summary>
        public static Control CreateControl(Toad.Trl.ITrl trl, Control oldControl)
        {
            var result = oldControl as GenericScriptViewControl ?? new GenericScriptViewControl();

            result.Trl = trl;
            return result;
        }

        /// <summary>
        /// Makes the editor document read-only and subscribes the one-shot popup handler that adds
        /// the "Open in Editor" item.
        /// </summary>
        public GenericScriptViewControl()
        {
            InitializeComponent();
            _editorControl.Editor.Document.ReadOnly = true;

            _editorControl.BarManager.QueryShowPopupMenu += BarManager_QueryShowPopupMenu;
        }

        /// <summary>
        /// Any checkbox change rebuilds the full script; null arguments are passed because
        /// DataUpdated's override does not read them.
        /// </summary>
        private void scriptOptionsUpdate(object sender, EventArgs e)
        {
            DataUpdated(null, null);
        }

        /// <summary>
        /// Toggling the options panel also rebuilds the script, with null arguments as for checkbox
        /// changes.
        /// </summary>
        private void collapsibleSplitter1_SplitterStateToggled(object sender, EventArgs e)
        {
            DataUpdated(null, null);
        }

        /// <summary>
        /// Disposes the designer container when disposing, then lets the base class dispose the
        /// rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Every checkbox, including the device-default box, wires CheckedChanged
        /// to scriptOptionsUpdate. The splitter is set to hide panelControl1 and is not resizable.
        /// The editor is marked read-only. Placement and captions come from the resource file.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenericScriptViewControl));
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.scriptOptionsGroup = new DevExpress.XtraEditors.GroupControl();
            this.chkDeviceDefault = new DevExpress.XtraEditors.CheckEdit();
            this.ceGrants = new DevExpress.XtraEditors.CheckEdit();
            this.cePrint = new DevExpress.XtraEditors.CheckEdit();
            this.ceDefault = new DevExpress.XtraEditors.CheckEdit();
            this.ceExists = new DevExpress.XtraEditors.CheckEdit();
            this.ceDrop = new DevExpress.XtraEditors.CheckEdit();
            this.ceHeader = new DevExpress.XtraEditors.CheckEdit();
            this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
            this._editorControl = new Quest.Toad.Editor.EditorControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scriptOptionsGroup)).BeginInit();
            this.scriptOptionsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDeviceDefault.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceGrants.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cePrint.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDefault.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceExists.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDrop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceHeader.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.scriptOptionsGroup);
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Name = "panelControl1";
            // 
            // scriptOptionsGroup
            // 
            resources.ApplyResources(this.scriptOptionsGroup, "scriptOptionsGroup");
            this.scriptOptionsGroup.Controls.Add(this.chkDeviceDefault);
            this.scriptOptionsGroup.Controls.Add(this.ceGrants);
            this.scriptOptionsGroup.Controls.Add(this.cePrint);
            this.scriptOptionsGroup.Controls.Add(this.ceDefault);
            this.scriptOptionsGroup.Controls.Add(this.ceExists);
            this.scriptOptionsGroup.Controls.Add(this.ceDrop);
            this.scriptOptionsGroup.Controls.Add(this.ceHeader);
            this.helpTopicProvider.SetHelpFile(this.scriptOptionsGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.scriptOptionsGroup, "");
            this.scriptOptionsGroup.Name = "scriptOptionsGroup";
            // 
            // chkDeviceDefault
            // 
            this.helpTopicProvider.SetHelpFile(this.chkDeviceDefault, "");
            this.helpTopicProvider.SetHelpTopic(this.chkDeviceDefault, "");
            resources.ApplyResources(this.chkDeviceDefault, "chkDeviceDefault");
            this.chkDeviceDefault.Name = "chkDeviceDefault";
            this.chkDeviceDefault.Properties.AutoWidth = true;
            this.chkDeviceDefault.Properties.Caption = resources.GetString("chkDeviceDefault.Properties.Caption");
            this.chkDeviceDefault.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // ceGrants
            // 
            resources.ApplyResources(this.ceGrants, "ceGrants");
            this.helpTopicProvider.SetHelpFile(this.ceGrants, "");
            this.helpTopicProvider.SetHelpTopic(this.ceGrants, "");
            this.ceGrants.Name = "ceGrants";
            this.ceGrants.Properties.Caption = resources.GetString("ceGrants.Properties.Caption");
            this.ceGrants.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // cePrint
            // 
            resources.ApplyResources(this.cePrint, "cePrint");
            this.helpTopicProvider.SetHelpFile(this.cePrint, "");
            this.helpTopicProvider.SetHelpTopic(this.cePrint, "");
            this.cePrint.Name = "cePrint";
            this.cePrint.Properties.Caption = resources.GetString("cePrint.Properties.Caption");
            this.cePrint.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // ceDefault
            // 
            resources.ApplyResources(this.ceDefault, "ceDefault");
            this.helpTopicProvider.SetHelpFile(this.ceDefault, "");
            this.helpTopicProvider.SetHelpTopic(this.ceDefault, "");
            this.ceDefault.Name = "ceDefault";
            this.ceDefault.Properties.Caption = resources.GetString("ceDefault.Properties.Caption");
            this.ceDefault.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // ceExists
            // 
            this.helpTopicProvider.SetHelpFile(this.ceExists, "");
            this.helpTopicProvider.SetHelpTopic(this.ceExists, "");
            resources.ApplyResources(this.ceExists, "ceExists");
            this.ceExists.Name = "ceExists";
            this.ceExists.Properties.Caption = resources.GetString("ceExists.Properties.Caption");
            this.ceExists.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // ceDrop
            // 
            this.helpTopicProvider.SetHelpFile(this.ceDrop, "");
            this.helpTopicProvider.SetHelpTopic(this.ceDrop, "");
            resources.ApplyResources(this.ceDrop, "ceDrop");
            this.ceDrop.Name = "ceDrop";
            this.ceDrop.Properties.Caption = resources.GetString("ceDrop.Properties.Caption");
            this.ceDrop.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // ceHeader
            // 
            resources.ApplyResources(this.ceHeader, "ceHeader");
            this.helpTopicProvider.SetHelpFile(this.ceHeader, "");
            this.helpTopicProvider.SetHelpTopic(this.ceHeader, "");
            this.ceHeader.Name = "ceHeader";
            this.ceHeader.Properties.Caption = resources.GetString("ceHeader.Properties.Caption");
            this.ceHeader.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // collapsibleSplitter1
            // 
            this.collapsibleSplitter1.AnimationDelay = 20;
            this.collapsibleSplitter1.AnimationStep = 20;
            this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.collapsibleSplitter1.ControlToHide = this.panelControl1;
            resources.ApplyResources(this.collapsibleSplitter1, "collapsibleSplitter1");
            this.collapsibleSplitter1.ExpandParentForm = false;
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, "");
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, "");
            this.collapsibleSplitter1.HotColor = System.Drawing.Color.Lavender;
            this.collapsibleSplitter1.Name = "collapsibleSplitter1";
            this.collapsibleSplitter1.SplitterResizeable = false;
            this.collapsibleSplitter1.TabStop = false;
            this.collapsibleSplitter1.UseAnimations = false;
            this.collapsibleSplitter1.VisualStyle = NJFLib.Controls.VisualStyles.XP;
            this.collapsibleSplitter1.SplitterStateToggled += new System.EventHandler(this.collapsibleSplitter1_SplitterStateToggled);
            // 
            // _editorControl
            // 
            this._editorControl.AllowDrop = true;
            this._editorControl.AutoList = true;
            resources.ApplyResources(this._editorControl, "_editorControl");
            this._editorControl.EditorForm = null;
            this._editorControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this._editorControl, "");
            this.helpTopicProvider.SetHelpTopic(this._editorControl, "");
            this._editorControl.HighlightDateRangeLabels = false;
            this._editorControl.HighPerformanceMode = false;
            this._editorControl.Name = "_editorControl";
            this._editorControl.ReadOnly = true;
            this._editorControl.ReplaceContentOnFileDrop = false;
            this._editorControl.UseGlobalSettings = false;
            // 
            // GenericScriptViewControl
            // 
            this.Controls.Add(this._editorControl);
            this.Controls.Add(this.collapsibleSplitter1);
            this.Controls.Add(this.panelControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "GenericScriptViewControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scriptOptionsGroup)).EndInit();
            this.scriptOptionsGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkDeviceDefault.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceGrants.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cePrint.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDefault.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceExists.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDrop.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceHeader.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
