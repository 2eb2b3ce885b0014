using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using Quest.Toad.ActionManagement;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Doe
{
    /// <summary>
    /// Base of the editors that alter several objects of one kind at once: the chosen objects
    /// (checked in a list) and one property sheet whose set values are applied to each of them
    /// (a value left "&lt;Unchanged&gt;" is not scripted). Each object gets its own statements and
    /// is run on its own.
    /// </summary>
    public abstract class DB2MultiAlterForm : DB2BaseMultiDoeForm
    {
        private readonly Dictionary<TreeListNode, NotificationInfo> nodeScripts = new Dictionary<TreeListNode, NotificationInfo>();
        private readonly DevExpress.XtraTreeList.TreeList treeObjects;
        private readonly DoePageControl pageGeneral;

        /// <summary>The grid of the properties applied to every chosen object.</summary>
        protected readonly LivePropertyGrid propertyGrid;

        protected DB2MultiAlterForm()
        {
            treeObjects = new DevExpress.XtraTreeList.TreeList { Dock = DockStyle.Left, Width = 240, CheckBoxes = true };
            propertyGrid = new LivePropertyGrid { Dock = DockStyle.Fill };
            propertyGrid.PropertyValueChanged += (s, e) => nodeScripts.Clear();
            treeObjects.AfterCheck += (s, e) => nodeScripts.Clear();
            pageGeneral = new DoePageControl { Name = "pageGeneral", Text = "General" };
            pageGeneral.Controls.Add(propertyGrid);
            pageGeneral.Controls.Add(treeObjects);
            Pages.Add(pageGeneral);
            Controls.Add(pageGeneral);
            TreeList = treeObjects;
            IsAlter = true;
        }

        /// <summary>The property object shown in the grid.</summary>
        protected abstract object MultiProperties { get; }

        /// <summary>Appends the statements that apply the set properties to one object.</summary>
        protected abstract void AppendStatements(NotificationInfo info, ITrl trl);

        /// <summary>
        /// Opens the editor on the objects: one checked entry per object, all on the connection of
        /// the first one.
        /// </summary>
        protected void OpenObjects(ITrl[] trls)
        {
            if (trls == null || trls.Length == 0)
                return;
            Trls = new TrlCollection(trls);
            Connection = trls[0].Connection as Quest.Toad.Db.Connection;
            foreach (ITrl trl in trls)
            {
                TreeListNode node = treeObjects.AppendNode(new object[] { QualifiedName(trl, true) }, null);
                node.Tag = trl;
                node.Checked = true;
            }
            propertyGrid.SelectedObject = MultiProperties;
            RegisterObject(MultiProperties);
            Show();
        }

        /// <summary>
        /// Opens an editor made by create (given the objects) on the objects; nothing when there
        /// are none.
        /// </summary>
        protected static void OpenEditor(ITrl[] trls, Func<ITrl[], DB2MultiAlterForm> create)
        {
            if (trls == null || trls.Length == 0)
                return;
            create(trls).OpenObjects(trls);
        }

        /// <summary>The objects an action was invoked on (sender and its click arguments).</summary>
        protected static ITrl[] GetActionTrls(object sender, object args)
        {
            DevExpress.XtraBars.ItemClickEventArgs click = args as DevExpress.XtraBars.ItemClickEventArgs;
            UIActionEntry entry = click == null ? sender as UIActionEntry : UIActionEntry.GetUIActionEntry(click.Item);
            if (entry == null || entry.UIInvocationPoint == null)
                return new ITrl[0];
            return entry.UIInvocationPoint.GetDataTrls();
        }

        protected override void NoneSelected(ScriptInfo retInfo)
        {
            retInfo.Errors.Add(new ScriptError(Global.GetString("No objects selected"),
                Global.GetString("You must select at least one {0} to alter.", DatabaseType), pageGeneral, treeObjects));
        }

        protected override void GetNodeScript(ScriptInfo retInfo, TreeListNode node)
        {
            ITrl trl = node.Tag as ITrl;
            if (trl == null)
                return;
            NotificationInfo info = new NotificationInfo(ObjectActivity.Altered, trl);
            AppendStatements(info, trl);
            if (info.Statement.Length > 0)
                nodeScripts[node] = info;
            else
                nodeScripts.Remove(node);
        }

        protected override NotificationInfo GetNodeNotificationInfo(TreeListNode node)
        {
            NotificationInfo info;
            return nodeScripts.TryGetValue(node, out info) ? info : null;
        }

        /// <summary>A successfully altered object is unchecked, so running again skips it.</summary>
        protected override void NodeExecutionComplete(TreeListNode node, bool successful)
        {
            if (successful)
                node.Checked = false;
            nodeScripts.Remove(node);
        }

        /// <summary>The object's name as written in a statement ("SCHEMA"."NAME"); the schema only when asked and known.</summary>
        protected static string QualifiedName(ITrl trl, bool withSchema)
        {
            string name = Quote(trl.Parser.DatabaseObject ?? trl.Name);
            if (withSchema && !string.IsNullOrEmpty(trl.Parser.Schema))
                return Quote(trl.Parser.Schema) + "." + name;
            return name;
        }

        /// <summary>A delimited identifier: the name in double quotes, inner quotes doubled.</summary>
        protected static string Quote(string name)
        {
            return "\"" + (name ?? string.Empty).TrimEnd().Replace("\"", "\"\"") + "\"";
        }

        /// <summary>A string constant: the text in single quotes, inner quotes doubled.</summary>
        protected static string Literal(string text)
        {
            return "'" + (text ?? string.Empty).Replace("'", "''") + "'";
        }

        /// <summary>True for a checked multi value (set on all objects).</summary>
        protected static bool IsTrue(MultiTrueFalseEnum value)
        {
            return value == MultiTrueFalseEnum.True || value == MultiTrueFalseEnum.True_Check;
        }

        /// <summary>Appends COMMENT ON objectType for the object when a comment was set.</summary>
        protected void AppendComment(NotificationInfo info, ITrl trl, string objectType, bool withSchema, string comment)
        {
            if (!string.IsNullOrEmpty(comment) && comment != Quest.Toad.DB2.Common.GlobalString.Unchanged)
                AppendStatement(info, "COMMENT ON " + objectType + " " + QualifiedName(trl, withSchema) + " IS " + Literal(comment));
        }

        /// <summary>Appends one statement, ended by the connection's terminator.</summary>
        protected void AppendStatement(NotificationInfo info, string statement)
        {
            info.Append(statement + Connection.StatementTerminator + Environment.NewLine);
        }
    }
}
