/*
 * Shows a modal dialog where the user picks one of four table constraint types with radio buttons
 * and confirms with OK or Cancel. InitializeComponent builds the controls with Check selected, and
 * the constructors then decide whether the primary key option is enabled. Callers preset or read
 * the choice through SelectedConstraintType, which maps between the radio buttons and
 * TableEnumConstraintType. The OK and Cancel handlers only set DialogResult, which ends the modal
 * dialog.
 */
using Quest.Toad.Gui;
using Quest.Toad.Oracle.Doe.Table.Enums;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quest.Toad.Oracle.Doe.Table.Constraint
{
    public sealed class SelectConstraintTypeForm : BaseDialogForm
    {
        /// <summary>
        /// Specify the type of constraint to be selected from OK button
        /// </summary>
        public Quest.Toad.Oracle.Doe.Table.Enums.TableEnumConstraintType SelectedConstraintType
        {
            get
            {
                // The first checked button in this order wins, and None is returned only when no
                // button is checked.
                TableEnumConstraintType type = TableEnumConstraintType.None;

                if (radioButtonCheck.Checked)
                {
                    type = TableEnumConstraintType.Check;
                }
                else if (radioButtonForeignKey.Checked)
                {
                    type = TableEnumConstraintType.ForeignKey;
                }
                else if (radioButtonPrimaryKey.Checked)
                {
                    type = TableEnumConstraintType.PrimaryKey;
                }
                else if (radioButtonUnique.Checked)
                {
                    type = TableEnumConstraintType.Unique;
                }

                return type;
            }

            set
            {
                // All four are cleared first so that exactly one button ends up checked, whatever
                // the previous state was.
                radioButtonCheck.Checked = false;
                radioButtonForeignKey.Checked = false;
                radioButtonPrimaryKey.Checked = false;
                radioButtonUnique.Checked = false;


                if (value == TableEnumConstraintType.Check)
                {
                    radioButtonCheck.Checked = true;
                }
                else if (value == TableEnumConstraintType.ForeignKey)
                {
                    radioButtonForeignKey.Checked = true;
                }
                else if (value == TableEnumConstraintType.PrimaryKey)
                {
                    // The button's Enabled state is not consulted, so PrimaryKey can be set here
                    // even when the user cannot click it.
                    radioButtonPrimaryKey.Checked = true;
                }
                else if (value == TableEnumConstraintType.Unique)
                {
                    radioButtonUnique.Checked = true;
                }
                else
                {
                    // None or any other value falls back to Check, so setting None and reading
                    // back yields Check, not None.
                    radioButtonCheck.Checked = true;
                }
            }

        }

        /// <summary>
        /// Create a SelectConstraintTypeForm object
        /// </summary>
        public SelectConstraintTypeForm()
        {
            InitializeComponent();
            // The parameterless constructor keeps the primary key option available, the same as
            // passing showPK true.
            radioButtonPrimaryKey.Enabled = true;
        }

        /// <summary>
        /// Create a SelectConstraintTypeForm object
        /// </summary>
        /// <param name="showPK">Whether Primary Key radio button is enabled.</param>
        public SelectConstraintTypeForm(bool showPK)
        {
            InitializeComponent();
            // With showPK false the primary key button is greyed out, while Check stays selected
            // from the designer default.
            if (showPK)
            {
                radioButtonPrimaryKey.Enabled = true;
            }
            else
            {
                radioButtonPrimaryKey.Enabled = false;
            }
        }

        /// <summary>
        /// Handles Cancel button's Click event.
        /// Dialog is closed with DialogResult.Cancel
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown with ShowDialog closes it and returns this
            // value to the caller.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Handles OK Button's Click event.
        /// Dialog is closed with DialogResult.OK
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // An OK result tells the caller that SelectedConstraintType holds the confirmed
            // choice.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The container is disposed only when it was assigned, so a null container is
                // skipped.
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the label, four radio buttons and two buttons, taking text and placement from the
        /// form's resources, and wires Click handlers only to OK and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectConstraintTypeForm));
            this.label1 = new System.Windows.Forms.Label();
            this.radioButtonCheck = new System.Windows.Forms.RadioButton();
            this.radioButtonForeignKey = new System.Windows.Forms.RadioButton();
            this.radioButtonPrimaryKey = new System.Windows.Forms.RadioButton();
            this.radioButtonUnique = new System.Windows.Forms.RadioButton();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            resources.ApplyResources(this.label1, "label1");
            helpTopicProvider.SetHelpFile(this.label1, "");
            helpTopicProvider.SetHelpTopic(this.label1, "");
            this.label1.Name = "label1";
            this.radioButtonCheck.Checked = true;
            resources.ApplyResources(this.radioButtonCheck, "radioButtonCheck");
            helpTopicProvider.SetHelpFile(this.radioButtonCheck, "");
            helpTopicProvider.SetHelpTopic(this.radioButtonCheck, "");
            this.radioButtonCheck.Name = "radioButtonCheck";
            this.radioButtonCheck.TabStop = true;
            this.radioButtonCheck.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.radioButtonForeignKey, "radioButtonForeignKey");
            helpTopicProvider.SetHelpFile(this.radioButtonForeignKey, "");
            helpTopicProvider.SetHelpTopic(this.radioButtonForeignKey, "");
            this.radioButtonForeignKey.Name = "radioButtonForeignKey";
            this.radioButtonForeignKey.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.radioButtonPrimaryKey, "radioButtonPrimaryKey");
            helpTopicProvider.SetHelpFile(this.radioButtonPrimaryKey, "");
            helpTopicProvider.SetHelpTopic(this.radioButtonPrimaryKey, "");
            this.radioButtonPrimaryKey.Name = "radioButtonPrimaryKey";
            this.radioButtonPrimaryKey.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.radioButtonUnique, "radioButtonUnique");
            helpTopicProvider.SetHelpFile(this.radioButtonUnique, "");
            helpTopicProvider.SetHelpTopic(this.radioButtonUnique, "");
            this.radioButtonUnique.Name = "radioButtonUnique";
            this.radioButtonUnique.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            helpTopicProvider.SetHelpFile(this.buttonOK, "");
            helpTopicProvider.SetHelpTopic(this.buttonOK, "");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            helpTopicProvider.SetHelpFile(this.buttonCancel, "");
            helpTopicProvider.SetHelpTopic(this.buttonCancel, "");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.radioButtonUnique);
            this.Controls.Add(this.radioButtonPrimaryKey);
            this.Controls.Add(this.radioButtonForeignKey);
            this.Controls.Add(this.radioButtonCheck);
            this.Controls.Add(this.label1);
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SelectConstraintTypeForm";
            this.ShowIcon = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private IContainer components;
        private Label label1;
        private RadioButton radioButtonCheck;
        private RadioButton radioButtonForeignKey;
        private RadioButton radioButtonPrimaryKey;
        private RadioButton radioButtonUnique;
        private Button buttonOK;
        private Button buttonCancel;
    }
}
