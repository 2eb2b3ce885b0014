/*
 * Modal dialog in which the user edits SQL text in a syntax editor, then accepts or cancels.
 * StartEdit loads the text, applies colouring, shows the dialog and returns the closed form, from
 * which the caller reads DialogResult and SqlText.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quest.Toad.Gui;
using Quest.Toad.Grid;
using Quest.Toad.Controls;
using Quest.Toad.GlobalizedProperties;

using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors;

using Quest.Toad.Oracle.Doe.UserDefinedTypes;
using Quest.Toad.Oracle.Doe.Utils;

using ActiproSoftware.SyntaxEditor;

namespace Quest.Toad.Oracle.Doe.UserDefinedTypes
  {
  /// <summary>
  /// Summary description for TypeBodyForm.
  /// </summary>
  public sealed class TypeBodyForm : BaseDialogForm
     {
     
     // Required designer variable.
     private System.ComponentModel.IContainer components = null;
     /// <summary>
     /// Holds the edited text; SqlText reads and writes its document.
     /// </summary>
     private SyntaxEditor actiPro;
     private SimpleButton buttonOk;
     private SimpleButton buttonCancel;

     public TypeBodyForm()
        {
        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();
        // The result starts as Cancel; only buttonOk_Click in this class sets OK.
        this.DialogResult = DialogResult.Cancel;
        } // TypeBodyForm

     /// <summary>
     /// Blocks until the dialog closes. The form comes back undisposed so SqlText is still
     /// readable, and the text is there whether or not OK was pressed, so DialogResult tells the
     /// caller which case applies; disposing the form is left to the caller.
     /// </summary>
     public static TypeBodyForm StartEdit(string sqlText)
        {
        TypeBodyForm frm = new TypeBodyForm();
        frm.actiPro.Document.Text = sqlText;
        DoeUtils.SetActiProColouring(frm.actiPro.Document);
        frm.ShowDialog();
        return frm;
        }

     public string SqlText
        {
        get { return this.actiPro.Document.Text; }
        set { this.actiPro.Document.Text = value;}
        } // SqlText

     private void buttonOk_Click(object sender, EventArgs e)
        {
        this.DialogResult = DialogResult.OK;
        this.Close();
        }

     private void buttonCancel_Click(object sender, EventArgs e)
        {
        this.DialogResult = DialogResult.Cancel;
        this.Close();
        }


     /// <summary> 
     /// Clean up any resources being used.
     /// </summary>
     protected override void Dispose( bool disposing )
        {
        // InitializeComponent never assigns components, so it stays null here and only the base
        // disposal does work.
        if( disposing )
           {
           if(components != null)
              components.Dispose();
           }
        base.Dispose( disposing );
        }
   

     #region Component Designer generated code
     /// <summary>
     /// Required method for Designer support - do not modify
     /// the contents of this method with the code editor.
     /// </summary>
     private void InitializeComponent()
     {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TypeBodyForm));
        ActiproSoftware.SyntaxEditor.Document document1 = new ActiproSoftware.SyntaxEditor.Document();
        this.actiPro = new ActiproSoftware.SyntaxEditor.SyntaxEditor();
        this.buttonOk = new DevExpress.XtraEditors.SimpleButton();
        this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
        this.SuspendLayout();
        // 
        // actiPro
        // 
        this.actiPro.AllowDrop = true;
        resources.ApplyResources(this.actiPro, "actiPro");
        this.actiPro.Document = document1;
        this.helpTopicProvider.SetHelpFile(this.actiPro, "");
        this.helpTopicProvider.SetHelpTopic(this.actiPro, "");
        this.actiPro.Name = "actiPro";
        this.actiPro.SplitType = ActiproSoftware.SyntaxEditor.SyntaxEditorSplitType.None;
        // 
        // buttonOk
        // 
        resources.ApplyResources(this.buttonOk, "buttonOk");
        this.helpTopicProvider.SetHelpFile(this.buttonOk, null);
        this.helpTopicProvider.SetHelpTopic(this.buttonOk, null);
        this.buttonOk.Name = "buttonOk";
        this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
        // 
        // buttonCancel
        // 
        resources.ApplyResources(this.buttonCancel, "buttonCancel");
        this.helpTopicProvider.SetHelpFile(this.buttonCancel, null);
        this.helpTopicProvider.SetHelpTopic(this.buttonCancel, null);
        this.buttonCancel.Name = "buttonCancel";
        this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
        // 
        // TypeBodyForm
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.buttonCancel);
        this.Controls.Add(this.buttonOk);
        this.Controls.Add(this.actiPro);
        this.helpTopicProvider.SetHelpFile(this, null);
        this.helpTopicProvider.SetHelpTopic(this, null);
        this.Name = "TypeBodyForm";
        this.ShowIcon = false;
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        this.ResumeLayout(false);
        }
    #endregion Component Designer generated code
     }
  }
