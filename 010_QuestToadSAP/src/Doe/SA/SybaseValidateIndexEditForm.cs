/*
 * Offers a validate-index action for a set of ITrl objects. HandleType accepts an object only when
 * it shares the form's connection and implements IIndexValidateSQLGenerator. HandleMultipleTrls
 * tells the base form that several objects can be handled at once. Initialize wraps each accepted
 * object in a CustomizeSQLItem and adds it to the single list box on the "Objects" page.
 * NotifySuccess shows a confirmation once validation succeeds.
 */
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.Doe.Base;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Doe.SA
{
    public class SybaseValidateIndexEditForm : SybaseBaseDoeForm
    {
        private IContainer components;
        private DoePageControl pageObjects;
        private DevExpress.XtraEditors.ImageListBoxControl imageListBoxControl1;

        public SybaseValidateIndexEditForm()
        {
            this.InitializeComponent();
        }

        protected override void NotifySuccess()
        {
            ConfirmationForm.Show(Confirmations.IndexValidated, ConfirmationButtons.OK, Quest.Toad.Util.Global.ApplicationTitle, Quest.Toad.Util.Global.GetString("Index successfully validate"));
        }

        protected override bool HandleMultipleTrls => true;

        protected override bool HandleType(ITrl trl)
        {
            // Objects from another connection are rejected even when they could generate validate
            // SQL.
            if (trl.Connection != base.Connection)
                return false;
            return trl is IIndexValidateSQLGenerator;
        }

        protected override void Initialize()
        {
            foreach (ITrl trl in (List<ITrl>) this.Trls)
            {
                SybaseValidateIndexEditForm.CustomizeSQLItem customizeSqlItem1 = this.CreateCustomizeSQLItem(trl);
                ((DevExpress.XtraEditors.BaseImageListBoxControl) this.imageListBoxControl1).Items.Add((object) customizeSqlItem1);
                // Only the first item added becomes selected, and later items leave that selection
                // alone. An empty Trls list leaves the box empty with nothing selected.
                if (((DevExpress.XtraEditors.BaseListBoxControl) this.imageListBoxControl1).SelectedItem == null)
                    ((DevExpress.XtraEditors.BaseListBoxControl) this.imageListBoxControl1).SelectedItem = (object) customizeSqlItem1;
            }
        }

        private SybaseValidateIndexEditForm.CustomizeSQLItem CreateCustomizeSQLItem(ITrl trl) => new SybaseValidateIndexEditForm.CustomizeSQLItem(trl);

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pageObjects = new DoePageControl();
            this.imageListBoxControl1 = new DevExpress.XtraEditors.ImageListBoxControl();
            this.pageObjects.SuspendLayout();
            ((ISupportInitialize) this.imageListBoxControl1).BeginInit();
            ((ISupportInitialize) this).BeginInit();
            this.SuspendLayout();
            this.globalImageListManager.SetGlobalImages((Component) this.toolTip, (string[]) null);
            this.pageObjects.Controls.Add((System.Windows.Forms.Control) this.imageListBoxControl1);
            this.pageObjects.Description = (string) null;
            this.helpTopicProvider.SetHelpFile((System.Windows.Forms.Control) this.pageObjects, "");
            this.helpTopicProvider.SetHelpTopic((System.Windows.Forms.Control) this.pageObjects, "");
            this.pageObjects.ImageIndex = 44;
            this.pageObjects.Location = new System.Drawing.Point(144, 31);
            this.pageObjects.Name = "pageObjects";
            this.pageObjects.ShowLabel = false;
            this.pageObjects.ShowPage = true;
            this.pageObjects.Size = new System.Drawing.Size(480, 365);
            this.pageObjects.TabIndex = 7;
            this.pageObjects.Text = "Objects";
            this.imageListBoxControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.globalImageListManager.SetGlobalImages((Component) this.imageListBoxControl1, (string[]) null);
            this.helpTopicProvider.SetHelpFile((System.Windows.Forms.Control) this.imageListBoxControl1, "");
            this.helpTopicProvider.SetHelpTopic((System.Windows.Forms.Control) this.imageListBoxControl1, "");
            this.imageListBoxControl1.Location = new System.Drawing.Point(0, 0);
            this.imageListBoxControl1.Name = "imageListBoxControl1";
            this.imageListBoxControl1.Size = new System.Drawing.Size(480, 365);
            this.imageListBoxControl1.TabIndex = 0;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 429);
            this.Controls.Add((System.Windows.Forms.Control) this.pageObjects);
            this.helpTopicProvider.SetHelpFile((System.Windows.Forms.Control) this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic((System.Windows.Forms.Control) this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "SybaseCustomizeSqlExecutionForm";
            this.Pages.AddRange(new DoePageControl[1]
            {
                this.pageObjects
            });
            this.ShowSqlPage = true;
            this.Text = "SybaseCustomizeSqlExecutionForm";
            this.Controls.SetChildIndex((System.Windows.Forms.Control) this.pageObjects, 0);
            this.pageObjects.ResumeLayout(false);
            ((ISupportInitialize) this.imageListBoxControl1).EndInit();
            ((ISupportInitialize) this).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// List entry that keeps its ITrl reachable through Trl and displays the ITrl's
        /// Description.
        /// </summary>
        public class CustomizeSQLItem : ImageListBoxItem
        {
            protected ITrl trl;

            public CustomizeSQLItem(ITrl trl)
            {
                this.trl = trl;
                ITrlImages trl1 = trl as ITrlImages;
                // The image index is copied only when the ITrl also implements ITrlImages.
                // Otherwise the item keeps its default image.
                if (trl1 != null)
                    this.ImageIndex = trl1.ImageIndex;
                this.Value = (object) this.Description;
                this.Description = trl.Description;
            }

            public ITrl Trl => this.trl;

            public override string ToString() => this.Description;
        }
    }
}
