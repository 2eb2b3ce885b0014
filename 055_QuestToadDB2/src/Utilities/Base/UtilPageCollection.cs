/*
 * Typed list of DevExpress tab pages for a utility form, which tells the owning form to refresh
 * its option pages as pages come and go. Insertions and removals through List reach
 * OnInsertComplete and OnRemoveComplete, which call UpdateOptionPages. Add also calls
 * UpdateOOPages before inserting, and Remove calls UpdateOptionPages before removing as well as
 * after.
 */
using System;
using System.Collections;
using DevExpress.XtraTab.ViewInfo;
using DevExpress.XtraTab;

namespace Quest.Toad.DB2.Utilities.Base
{
    public sealed class UtilPageCollection : CollectionBase
    {
        /// <summary>
        /// Owning form, set once; every refresh call goes to it, so the constructor's argument must
        /// not be null or Add, Insert and Remove throw.
        /// </summary>
        private readonly BaseUtilForm vParent;

        public UtilPageCollection(BaseUtilForm parent)
        {
            vParent = parent;
        }

        public BaseUtilForm Parent
        {
            get { return vParent; }
        }
        /// <summary>
        /// Replacing a page through this indexer goes through CollectionBase's set hooks, which are
        /// not overridden here, so no refresh happens.
        /// </summary>
        public DevExpress.XtraTab.XtraTabPage this[int index]
        {
            get { return ((XtraTabPage)List[index]); }
            set { List[index] = value; }
        }

        public int Add(XtraTabPage value)
        {
            vParent.UpdateOOPages();
            int i = List.Add(value);
            return i;
        }
        /// <summary>
        /// For each page this calls UpdateOptionPages, then Add's UpdateOOPages, then
        /// UpdateOptionPages again from OnInsertComplete.
        /// </summary>
        public void AddRange(DevExpress.XtraTab.XtraTabPage[] pages)
        {
            foreach (XtraTabPage oTp in pages)
            {
               vParent.UpdateOptionPages();
               Add(oTp);
            }
        }
        public int IndexOf(XtraTabPage value)
        {
            return (List.IndexOf(value));
        }

        public void Insert(int index, XtraTabPage value)
        {
            List.Insert(index, value);
        }

        public void Remove(XtraTabPage value)
        {
            vParent.UpdateOptionPages();
            List.Remove((XtraTabPage)value);
        }
        public bool Contains(DevExpress.XtraTab.XtraTabPage value)
        {
            return (List.Contains(value));
        }

        public UtilPageTypeEnum CollectionType { get; set; }

        /// <summary>
        /// Calls when Insert any Dialog page to Utility Dialog UtilPageCollection
        /// </summary>
        protected override void OnInsertComplete(int index, Object value)
        {
            base.OnInsertComplete(index, value);
            vParent.UpdateOptionPages();
        }
        /// <summary>
        /// Calls when Remove any Dialog page to Utility Dialog UtilPageCollection
        /// </summary>
        protected override void OnRemoveComplete(int index, Object value)
        {
            base.OnRemoveComplete(index, value);
            vParent.UpdateOptionPages();
        }

        private void ShowPageChanged(object sender, EventArgs e)
        {
            vParent.UpdateOptionPages();
        }
    }
}
