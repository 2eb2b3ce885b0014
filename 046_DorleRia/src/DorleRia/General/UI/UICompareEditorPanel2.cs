/*
 * Extends the compare editor panel so that both script editors inherited from CompareEditorPanel2
 * are labelled with a localized SQL object type name at construction.
 */
namespace DorleRia.General.UI
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using DorleRia.General.UI.Properties;

    /// <summary>
    /// Summary description for UICompareEditorPanel2.
    /// </summary>
    public class UICompareEditorPanel2 : CompareEditorPanel2
    {
        private System.ComponentModel.IContainer components;

        public UICompareEditorPanel2()
        {
            // The static General_UI_SQLObject field is initialized before the first instance
            // constructor runs, so the value read here is already loaded from the resources.
            MyInitializeComponent();
        }

        public void CompareDocs()
        {
        }

        internal void MyInitializeComponent()
        {
            this.syncEditorScript1.ObjectTypeName = UICompareEditorPanel2.General_UI_SQLObject;
            this.syncEditorScript2.ObjectTypeName = UICompareEditorPanel2.General_UI_SQLObject;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Expose resources to localization routines
        public static readonly string General_UI_SQLObject = DorleRia.General.UI.Properties.Resources.General_UI_SQLObject;
        #endregion
    }
}
