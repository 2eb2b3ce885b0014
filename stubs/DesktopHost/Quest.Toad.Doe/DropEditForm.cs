// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Doe.Base;

namespace Quest.Toad.Doe
{
    /// <summary>The drop dialog: the objects to drop, their drop options, and the DROP statements.</summary>
    public partial class DropEditForm : BaseDoeForm
    {
        protected DoePageControl doePageControl = new DoePageControl { Name = "doePageControl" };
        protected DevExpress.XtraEditors.ImageListBoxControl imageListBoxControl = new DevExpress.XtraEditors.ImageListBoxControl { Dock = DockStyle.Left, Width = 200 };
        protected DevExpress.XtraEditors.LabelControl pageLabel = new DevExpress.XtraEditors.LabelControl();
        protected NJFLib.Controls.CollapsibleSplitter collapsibleSplitter = new NJFLib.Controls.CollapsibleSplitter();
        protected DevExpress.XtraTab.XtraTabControl tabControlExtra = new DevExpress.XtraTab.XtraTabControl { Dock = DockStyle.Fill };
        protected DevExpress.XtraTab.XtraTabPage tabOptions = new DevExpress.XtraTab.XtraTabPage("Options");
        protected DevExpress.XtraTab.XtraTabPage tabImpact = new DevExpress.XtraTab.XtraTabPage("Impact");
        protected PropertyGrid propertyGrid = new PropertyGrid { Dock = DockStyle.Fill };

        public DropEditForm()
        {
            tabOptions.Controls.Add(propertyGrid);
            tabControlExtra.TabPages.Add(tabOptions);
            tabControlExtra.TabPages.Add(tabImpact);
            doePageControl.Controls.Add(tabControlExtra);
            doePageControl.Controls.Add(imageListBoxControl);
            doePageControl.Text = "Drop";
            Pages.Add(doePageControl);
        }

        /// <summary>True when a statement has nothing to run (only blanks).</summary>
        protected bool CheckScriptEmpty(string statement) { return string.IsNullOrWhiteSpace(statement); }

        /// <summary>The objects to drop.</summary>
        public List<ITrl> Objects { get; } = new List<ITrl>();

        protected override void Initialize()
        {
            if (Trl != null && !Objects.Contains(Trl)) Objects.Add(Trl);
            imageListBoxControl.Items.Clear();
            foreach (var t in Objects) imageListBoxControl.Items.Add(new DropListItem(t)); // the entries the dialogs read back (shown by name)
            var opt = Trl as ITrlDropOption;
            propertyGrid.SelectedObject = opt == null ? null : opt.DropOptions;
        }

        public override ScriptInfo GetScript()
        {
            var si = new ScriptInfo();
            foreach (var t in Objects)
            {
                var drop = t as ITrlDrop;
                if (drop == null) continue;
                var ni = new NotificationInfo(Quest.Toad.Notification.ObjectActivity.Drop, t);
                ni.Append(drop.GetDropSql(t == Trl ? propertyGrid.SelectedObject : (t is ITrlDropOption ? ((ITrlDropOption)t).DropOptions : null)));
                si.NotificationInfo.Add(ni);
            }
            return si;
        }
    }
}
