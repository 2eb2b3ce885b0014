/*
 * Event data holding a ViewDataBase and an OldName string; OldName stays empty unless the
 * two-argument constructor supplies one.
 */
using System;
using Quest.Analytics.Model.Enums;

namespace Quest.Analytics.Model
{
    public class ViewDataBaseEventArgs : EventArgs
    {
        public ViewDataBase ViewData;
        public string OldName = string.Empty;

        public ViewDataBaseEventArgs() : base()
        {
        }

        public ViewDataBaseEventArgs(ViewDataBase viewData)
        {
            this.ViewData = viewData;
        }

        public ViewDataBaseEventArgs(ViewDataBase viewData, string oldName)
        {
            this.ViewData = viewData;
            this.OldName = oldName;
        }
    }
}
