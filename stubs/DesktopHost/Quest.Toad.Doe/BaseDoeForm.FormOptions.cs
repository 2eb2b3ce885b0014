// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using DevExpress.XtraBars;
using Quest.Toad.ActionManagement;
using Quest.Toad.Trl;

namespace Quest.Toad.Doe
{
    public partial class BaseDoeForm
    {
        /// <summary>The "Advanced" toggle of the editor's toolbar (hidden unless an editor shows it).</summary>
        protected BarCheckItem CkAdvanced = new BarCheckItem { Caption = "Advanced", Visibility = BarItemVisibility.Never };
        /// <summary>Whether the editor's window shows the application's icon.</summary>
        public bool UseDefaultIcon { get; set; } = true;
        /// <summary>Whether the generated script is kept between page changes.</summary>
        public bool ScriptCashing { get; set; } = true;
        /// <summary>The name of what the editor does, shown in its title.</summary>
        public string Operation { get { return _operation; } set { _operation = value; if (!string.IsNullOrEmpty(value)) Text = value; } }
        private string _operation;

        private readonly List<object> registered = new List<object>();
        /// <summary>Watches a property object of the editor (its changes refresh the script).</summary>
        public void RegisterObject(object properties) { if (properties != null && !registered.Contains(properties)) registered.Add(properties); }
        protected void UnregisterObject(object properties) { registered.Remove(properties); }

        /// <summary>Opens the editor for altering the nodes an action was invoked on (sender and its click arguments).</summary>
        public static BaseDoeForm Alter(object sender, object args)
        {
            var click = args as ItemClickEventArgs;
            UIActionEntry entry = click == null ? sender as UIActionEntry : UIActionEntry.GetUIActionEntry(click.Item);
            ITrl[] trls = entry == null || entry.UIInvocationPoint == null ? null : entry.UIInvocationPoint.GetDataTrls();
            return Alter(sender, entry, trls, null);
        }
    }
}
