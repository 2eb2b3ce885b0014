/*
 * Builds a document that lists the objects an index rebuild applies to, with one list entry per
 * object. HandleType admits only objects on the form's own connection that can generate
 * index-rebuild SQL. HandleMultipleTrls reports to the base form that more than one object is
 * handled. Initialize wraps each admitted object in a CustomizeSQLItem and fills the list box with
 * these entries. NotifySuccess shows an OK confirmation once the rebuild has succeeded.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Doe.Base;
using Quest.Toad.Gui;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Quest.Toad.SAP.Doe.SA
{
    public class SybaseRebuildIndexEditForm : SybaseBaseDoeForm
    {
        private IContainer components;
        private DoePageControl pageObjects;
        private ImageListBoxControl imageListBoxControl1;

        /// <summary>
        /// List-box entry for one object: it shows the object's description and uses the object's
        /// image index when the object supplies one through ITrlImages.
        /// </summary>
        public class CustomizeSQLItem : ImageListBoxItem
        {
            protected ITrl trl;

            public CustomizeSQLItem(ITrl trl)
            {
                this.trl = trl;
                var imgTrl = trl as ITrlImages;
                if (imgTrl != null)
                {
                    ImageIndex = imgTrl.ImageIndex;
                }
                Description = trl.Description;
                // Value is the description text too, so the item's value and its displayed text
                // (ToString) are the same string.
                Value = Description;
            }

            public ITrl Trl
            {
                get { return trl; }
            }

            public override string ToString()
            {
                return Description;
            }
        }

        public SybaseRebuildIndexEditForm()
        {
            InitializeComponent();
        }

        protected override void NotifySuccess()
        {
            Gui.Confirmations.ConfirmationForm.Show(Gui.Confirmations.Confirmations.Success,
                                                    Gui.Confirmations.ConfirmationButtons.OK, Quest.Toad.Util.Global.ApplicationTitle, Quest.Toad.Util.Global.GetString("Index successfully rebuild"));
        }
        
        protected override bool HandleMultipleTrls
        {
            get { return true; }
        }
        
        /// <summary>
        /// Both conditions must hold: an index-rebuild generator on another connection is rejected.
        /// </summary>
        protected override bool HandleType(ITrl trl)
        {
            return (trl.Connection == Connection) && (trl is IIndexRebuildSQLGenerator);
        }


        protected override void Initialize()
        {
            foreach (ITrl trl in Trls)
            {
                var item = CreateCustomizeSQLItem(trl);
                imageListBoxControl1.Items.Add(item);
                // Only the first added item is selected, and later items leave that selection as
                // it is; an empty Trls list leaves nothing selected.
                if (imageListBoxControl1.SelectedItem == null)
                {
                    imageListBoxControl1.SelectedItem = item;
                }
            }
        }

        private CustomizeSQLItem CreateCustomizeSQLItem(ITrl trl)
        {
            return new CustomizeSQLItem(trl);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pageObjects = new DoePageControl();
            this.imageListBoxControl1 = new ImageListBoxControl();
            this.pageObjects.SuspendLayout();
            ((ISupportInitialize)(this.imageListBoxControl1)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // globalImageListManager
            // 
            ((BaseForm)(this)).globalImageListManager.SetGlobalImages(((Component)(((BaseForm)(this)).toolTip)), ((string[])(null)));
            // 
            // pageObjects
            // 
            this.pageObjects.Controls.Add(this.imageListBoxControl1);
            this.pageObjects.Description = null;
            ((BaseForm)(this)).helpTopicProvider.SetHelpFile(((Control)(this.pageObjects)), "");
            ((BaseForm)(this)).helpTopicProvider.SetHelpTopic(((Control)(this.pageObjects)), "");
            this.pageObjects.ImageIndex = 44;
            this.pageObjects.Location = new Point(144, 31);
            this.pageObjects.Name = "pageObjects";
            this.pageObjects.ShowLabel = false;
            this.pageObjects.ShowPage = true;
            this.pageObjects.Size = new Size(480, 365);
            this.pageObjects.TabIndex = 7;
            this.pageObjects.Text = "Objects";
            // 
            // imageListBoxControl1
            // 
            this.imageListBoxControl1.Dock = DockStyle.Fill;
            ((BaseForm)(this)).globalImageListManager.SetGlobalImages(((Component)(this.imageListBoxControl1)), ((string[])(null)));
            ((BaseForm)(this)).helpTopicProvider.SetHelpFile(((Control)(this.imageListBoxControl1)), "");
            ((BaseForm)(this)).helpTopicProvider.SetHelpTopic(((Control)(this.imageListBoxControl1)), "");
            this.imageListBoxControl1.Location = new Point(0, 0);
            this.imageListBoxControl1.Name = "imageListBoxControl1";
            this.imageListBoxControl1.Size = new Size(480, 365);
            this.imageListBoxControl1.TabIndex = 0;
            // 
            // SybaseRebuildIndexEditForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(624, 429);
            this.Controls.Add(this.pageObjects);
            ((BaseForm)(this)).helpTopicProvider.SetHelpFile(((Control)(this)), "toad.chm");
            ((BaseForm)(this)).helpTopicProvider.SetHelpTopic(((Control)(this)), "Database_Browser\\Navigate_Object_Editors.htm");
            this.MinimumSize = new Size(600, 400);
            this.Name = "SybaseCustomizeSqlExecutionForm";
            this.Pages.AddRange(new DoePageControl[] { this.pageObjects });
            this.ShowSqlPage = true;
            this.Text = "SybaseCustomizeSqlExecutionForm";
            this.Controls.SetChildIndex(this.pageObjects, 0);
            this.pageObjects.ResumeLayout(false);
            ((ISupportInitialize)(this.imageListBoxControl1)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
