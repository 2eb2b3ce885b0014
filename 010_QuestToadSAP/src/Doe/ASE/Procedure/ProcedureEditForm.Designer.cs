namespace Quest.Toad.SAP.Doe.ASE.Procedure
{
  using System;
  using System.ComponentModel;
  using System.Linq;
  using System.Text;
  using System.Windows.Forms;
  using Quest.FastData;
  using Quest.Toad.Db;
  using Quest.Toad.Doe;
  using Quest.Toad.Doe.Base;
  using Quest.Toad.Editor;
  using Quest.Toad.Formatting;
  using Quest.Toad.GlobalizedProperties;
  using Quest.Toad.Notification;
  using Quest.Toad.Parser;
  using Quest.Toad.SAP.Doe.ASE.Controls;
  using Quest.Toad.SAP.SQL;
  using Quest.Toad.SAP.Trl.ASE.Procedure;
  using Quest.Toad.Trl;
  using Quest.Toad.Util;
  using NJFLib.Controls;
  using Quest.Toad.Controls;

  public sealed class ProcedureEditForm : SybaseBaseDoeForm
  {
    private ProcedureProperties _properties;
    private System.ComponentModel.IContainer components;

    public ProcedureEditForm()
    {
      InitializeComponent();
      this.DatabaseType = Global.GetString("Procedure");
    }

    protected override void Initialize()
    {
      this.nameControl.Trl = this.Trl;
      this.parametersControl.Trl = this.Trl;
       _properties = new ProcedureProperties(this.Trl);
      
            ////editor
      this.procedureEditControl.Connection = this.Trl.Connection;
      this.procedureEditControl.SelectedDatabase = this.Trl.Parser.Schema;
      
      this.GeneralPropertyGrid.SelectedObject = this._properties;

      if (this.IsAlter || this.IsCreateLike)
      {
        this.nameControl.ObjectName = this.IsAlter ? this.Trl.DisplayName() : "";
        this.nameControl.ObjectSchema = this._properties.Schema;
        this.nameControl.ObjectOwner = this._properties.Owner;
        this.nameControl.Enabled = !this.IsAlter;
        this.procedureEditControl.Editor.Text = this._properties.Body;

        foreach (ProcedureParameterProperties param in this._properties.Parameters)
        {
          this.parametersControl.ParameterCollection.Add(param.Clone());
        }

        if (this.IsCreateLike)
        {
          this.nameControl.ObjectName += Global.GetString("");
        }
      }

      base.Initialize();
    }

    protected override bool HandleType(ITrl trl)
    {
      if (trl.Connection == this.Connection && trl.Parser.Type == "STOREDPROC" && !String.IsNullOrEmpty(trl.Parser.DatabaseObject))
      {
        return true;
      }

      return false;
    }

    public override ScriptInfo GetScript()
    {
      ScriptInfo str = new ScriptInfo();

      this.CheckForErrors(str);

      NotificationInfo ni = new NotificationInfo(ObjectActivity.None, Trl);
      if (str.Errors.Count > 0)
      {
        ni.Append(Global.GetString("-- Errors encountered generating script"));
        ni.Append("\n");
        ni.Append(Global.GetString("-- Select items in the error list to the left"));
        str.NotificationInfo.Add(ni);
        return str;
      }

      if (this.IsCreate || this.IsCreateLike)
      {
        AseSqlBuilder builder = new AseSqlBuilder(Connection) { Batch = true };
        builder.Use(nameControl.SchemaControl.Text);
        builder.CreateProcedure(nameControl.ObjectName, nameControl.ObjectOwner, this._properties, this.parametersControl.ParameterCollection.ParameterSql, procedureEditControl.Editor.Text);
        ni.Append(builder.ToString());
        str.NotificationInfo.Add(ni);
      }
      else
      {
        GetAlterScript(str);
      }

      return str;
    }

    private void CheckForErrors(ScriptInfo script)
    {
      if (string.IsNullOrEmpty(nameControl.ObjectName))
      {
        ScriptError err = new ScriptError(Global.GetString("Missing procedure name"), Global.GetString("You need to enter a trigger name"), this.doeGeneral, this.nameControl.NameControl, null);
        script.Errors.Add(err);
      }

      if (String.IsNullOrEmpty(this.procedureEditControl.Editor.Text))
      {
        ScriptError err = new ScriptError(Global.GetString("Missing procedure SQL"), Global.GetString("You need to enter a trigger SQL"), this.doeGeneral, this.procedureEditControl, null);
        script.Errors.Add(err);
      }
    }

    private void GetAlterScript(ScriptInfo si)
    {
      AseSqlBuilder builder = new AseSqlBuilder(Connection) { Batch = true };
      builder.Use(nameControl.SchemaControl.Text);
      NotificationInfo ni = new NotificationInfo(ObjectActivity.Alter, Trl);
      if (!this.IsProcedureChanged())
      {
        ni.Append(Global.GetString("-- No changes detected"));
      }
      else
      {
        builder.AlterProcedure(this._properties.Name, this.nameControl.ObjectOwner, this._properties, this.parametersControl.ParameterCollection.ParameterSql, procedureEditControl.Editor.Text);
        builder.Append(GrantStatement(Trl));
        ni.Append(builder.ToString());
      }

      si.NotificationInfo.Add(ni);
    }

    private bool IsProcedureChanged()
    {
      IParser parser = this.Trl.Connection != null ? ((Quest.Toad.Db.Connection)this.Trl.Connection).Parser : ParserShell.CreateParser;

      if (SqlFormatter.FormatText(parser, this.procedureEditControl.Editor.Text) != SqlFormatter.FormatText(parser, this._properties.Body) ||
          this._properties.recompile != this._properties.Recompile ||
          this._properties.with != this._properties.With ||
          this._properties.executeAsAction != this._properties.ExecuteAs ||
          this._properties.comment.Replace("\r", "") != this._properties.ProcedureComments.Replace("\r", "") ||
          this._properties.Parameters.Count != this.parametersControl.ParameterCollection.Count ||
          this._properties.Owner != this.nameControl.ObjectOwner)
      {
        return true;
      }

      foreach (ProcedureParameterProperties param in this.parametersControl.ParameterCollection)
      {
        ProcedureParameterProperties tmpParam = this._properties.Parameters.Where(x => x.ParameterName == param.ParameterName).FirstOrDefault();
        if (tmpParam != null)
        {
          if (tmpParam.Length != param.Length ||
                tmpParam.Scale != param.Scale ||
                tmpParam.Precision != param.Precision ||
                tmpParam.DataType != param.DataType ||
                tmpParam.IsOutput != param.IsOutput ||
                tmpParam.DefaultValue != param.DefaultValue
                )
          {
            return true;
          }
        }
        else
        {
          return true;
        }
      }

      foreach (ProcedureParameterProperties param in this._properties.Parameters)
      {
        ProcedureParameterProperties tmpParam = this.parametersControl.ParameterCollection.Where(x => x.ParameterName == param.ParameterName).FirstOrDefault();
        if (tmpParam != null)
        {
          if (
              tmpParam.Length != param.Length ||
              tmpParam.Scale != param.Scale ||
              tmpParam.Precision != param.Precision ||
              tmpParam.DataType != param.DataType ||
              tmpParam.IsOutput != param.IsOutput ||
              tmpParam.DefaultValue != param.DefaultValue
              )
          {
            return true;
          }
        }
        else
        {
          return true;
        }
      }
      return false;
    }
 

    private string GrantStatement(ITrl trl)
    {
      StringBuilder outputSB = new StringBuilder();

      if (trl is ProcedureTrl)
      {
        ITrl grantTrl = ((ProcedureTrl)trl).ProcedurePermissions;
        FastTable gt = ((BaseSqlTrl)grantTrl).FastTable;
        foreach (FastRow fr in gt.Rows)
        {
          if (string.IsNullOrEmpty(outputSB.ToString()) && !string.IsNullOrEmpty(this.GetGrantScript("EXECUTE", 224, fr)))
          {
            outputSB.AppendLine("/***** Grants *****/");
          }
          outputSB.Append(this.GetGrantScript("EXECUTE", 224, fr));
        }
      }

      return outputSB.ToString();
    }

    private string GetGrantScript(string permissionName, int permissionID, FastRow row)
    {
      int theInt;

      Int32.TryParse(row["action"].ToString(), out theInt);

      StringBuilder outputSB = new StringBuilder();

      if (permissionID.Equals(theInt) || permissionName.Equals(row["action"].ToString(), StringComparison.InvariantCultureIgnoreCase))
      {
        if (row["protecttype"].ToString().Equals("0") || row["protecttype"].ToString().Equals("with grant"))
        {
          if (!this.Trl.Parser.Type.Equals("USER"))
          {
            string owner = this.Trl.Parser.Extra[0];
            string table = this.Trl.Parser.DatabaseObject;
            owner = this.Trl.Connection.Scheme.NeedsQuoteInSql(this.Trl.Connection, owner) ? this.Trl.Connection.Scheme.Quote(this.Trl.Connection, owner, true) : owner;
            table = this.Trl.Connection.Scheme.NeedsQuoteInSql(this.Trl.Connection, table) ? this.Trl.Connection.Scheme.Quote(this.Trl.Connection, table, true) : table;

            outputSB.AppendFormat("grant {0} on {1}.{2} {4} to {3} with grant option\n{5}\n", permissionName, owner, table, row["name"].ToString(), GetPermission(permissionName, row["name"].ToString()), this.Connection.BatchTerminator);
          }
          else
          {
            string owner = row["owner"].ToString();
            string obj = row["object_name"].ToString();

            owner = this.Trl.Connection.Scheme.NeedsQuoteInSql(this.Trl.Connection, owner) ? this.Trl.Connection.Scheme.Quote(this.Trl.Connection, owner, true) : owner;
            obj = this.Trl.Connection.Scheme.NeedsQuoteInSql(this.Trl.Connection, obj) ? this.Trl.Connection.Scheme.Quote(this.Trl.Connection, obj, true) : obj;

            if (!row.Table.Columns.Contains("column") || row["column"].ToString().Equals("all", StringComparison.InvariantCultureIgnoreCase))
            {
              outputSB.AppendFormat("grant {0} on {1}.{2} to {3} with grant option\n{4}\n", permissionName, owner, obj, row["grantee"].ToString(), this.Connection.BatchTerminator);
            }
            else
            {
              outputSB.AppendFormat("grant {0} on {1}.{2}({4}) to {3} with grant option\n{5}\n", permissionName, owner, obj, row["grantee"].ToString(), row["column"], this.Connection.BatchTerminator);
            }
          }
        }
        else if (row["protecttype"].ToString().Equals("1") || row["protecttype"].ToString().Equals("grant"))
        {
          if (!this.Trl.Parser.Type.Equals("USER"))
          {
            string owner = this.Trl.Parser.Extra[0];
            string table = this.Trl.Parser.DatabaseObject;
            owner = this.Trl.Connection.Scheme.NeedsQuoteInSql(this.Trl.Connection, owner) ? this.Trl.Connection.Scheme.Quote(this.Trl.Connection, owner, true) : owner;
            table = this.Trl.Connection.Scheme.NeedsQuoteInSql(this.Trl.Connection, table) ? this.Trl.Connection.Scheme.Quote(this.Trl.Connection, table, true) : table;
            outputSB.AppendFormat("grant {0} on {1}.{2} {4} to {3} \n{5}\n", permissionName, owner, table, row["name"].ToString(), GetPermission(permissionName, row["name"].ToString()), this.Connection.BatchTerminator);
          }
          else
          {
            string owner = row["owner"].ToString();
            string obj = row["object_name"].ToString();
            owner = this.Trl.Connection.Scheme.NeedsQuoteInSql(this.Trl.Connection, owner) ? this.Trl.Connection.Scheme.Quote(this.Trl.Connection, owner, true) : owner;
            obj = this.Trl.Connection.Scheme.NeedsQuoteInSql(this.Trl.Connection, obj) ? this.Trl.Connection.Scheme.Quote(this.Trl.Connection, obj, true) : obj;

            if (!row.Table.Columns.Contains("column") || (row.Table.Columns.Contains("column") && row["column"].ToString().Equals("all", StringComparison.InvariantCultureIgnoreCase)))
            {
              outputSB.AppendFormat("grant {0} on {1}.{2} to {3}\n{4}\n", permissionName, owner, obj, row["grantee"].ToString(), this.Connection.BatchTerminator);
            }
            else
            {
              outputSB.AppendFormat("grant {0} on {1}.{2}({4}) to {3}\n{5}\n", permissionName, owner, obj, row["grantee"].ToString(), row["column"], this.Connection.BatchTerminator);
            }
          }
        }
      }

      return outputSB.ToString();
    }

    private string GetPermission(string type, string user)
    {
      if (type == "Select" || type == "Update" || type == "References" || "Decrypt".Equals(type, StringComparison.InvariantCultureIgnoreCase))
      {
        SqlTrl PermissionTrl = new SqlTrl(this.Trl.Location + "/PERMISSIONS", this.Trl.Connection);
        PermissionTrl.Name = "Permissions";
        PermissionTrl.Sql = InitSql.PermissionInfoForUserSql;

        if (this.Trl.Parser.Extra != null && this.Trl.Parser.Extra.Length > 1 && !string.IsNullOrEmpty(this.Trl.Parser.Extra[0]))
        {
          PermissionTrl.Parameters = new object[] { string.Format("{0}.{1}", this.Trl.Parser.Extra[0], this.Trl.Name), user };
        }
        else
        {
          PermissionTrl.Parameters = new object[] { this.Trl.Name, user };
        }

        PermissionTrl.InvalidateCache();

        StringBuilder columnSB = new StringBuilder();

        FastTable table = PermissionTrl.Data as FastTable;

        if (table.Rows.Count == 0)
        {
          return "";
        }
        else
        {
          foreach (FastRow fr in table.Rows)
          {
            if (!fr["column"].ToString().Equals("All") && fr["action"].ToString().Equals(type))
            {
              columnSB.Append(fr["column"].ToString());
              columnSB.Append(",");
            }
          }

          string colum = columnSB.ToString();

          StringBuilder sb = new StringBuilder();
          if (!string.IsNullOrEmpty(colum))
          {
            return sb.Append("(" + colum.Substring(0, colum.Length - 1) + " ) ").ToString();
          }
          else
          {
            return "";
          }
        }
      }
      else
      {
        return "";
      }
    }

    private void nameControl_DatabaseChanged(object sender, EventArgs e)
    {
      this.procedureEditControl.SelectedDatabase = this.nameControl.SchemaControl.Text;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
        }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcedureEditForm));
      this.doeGeneral = new Quest.Toad.Doe.Base.DoePageControl();
      this.bottomPanel = new DevExpress.XtraEditors.PanelControl();
      this.procedureEditControl = new Quest.Toad.Editor.EditorControl();
      this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
      this.GeneralPropertyGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
      this.queryLabel = new Quest.Toad.Controls.ToadLabel();
      this.nameControl = new Quest.Toad.SAP.Doe.ASE.Controls.NameDatabaseOwnerControl();
      this.doeParameterPage = new Quest.Toad.Doe.Base.DoePageControl();
      this.parametersControl = new Quest.Toad.SAP.Doe.ASE.Procedure.ProcedureParameterEditControl();
      this.doeGeneral.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.bottomPanel)).BeginInit();
      this.bottomPanel.SuspendLayout();
      this.doeParameterPage.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // globalImageListManager
      // 
      this.globalImageListManager.SetGlobalImages(this.toolTip, null);
      // 
      // doeGeneral
      // 
      this.doeGeneral.Controls.Add(this.bottomPanel);
      this.doeGeneral.Controls.Add(this.queryLabel);
      this.doeGeneral.Controls.Add(this.nameControl);
      resources.ApplyResources(this.doeGeneral, "doeGeneral");
      this.helpTopicProvider.SetHelpFile(this.doeGeneral, "");
      this.helpTopicProvider.SetHelpTopic(this.doeGeneral, "");
      this.doeGeneral.ImageIndex = 44;
      this.doeGeneral.Name = "doeGeneral";
      this.doeGeneral.ShowLabel = false;
      this.doeGeneral.ShowPage = true;
      // 
      // bottomPanel
      // 
      resources.ApplyResources(this.bottomPanel, "bottomPanel");
      this.bottomPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.bottomPanel.Controls.Add(this.procedureEditControl);
      this.bottomPanel.Controls.Add(this.collapsibleSplitter1);
      this.bottomPanel.Controls.Add(this.GeneralPropertyGrid);
      this.helpTopicProvider.SetHelpFile(this.bottomPanel, "");
      this.helpTopicProvider.SetHelpTopic(this.bottomPanel, "");
      this.bottomPanel.Name = "bottomPanel";
      // 
      // procedureEditControl
      // 
      this.procedureEditControl.AllowDrop = true;
      this.procedureEditControl.AutoList = true;
      resources.ApplyResources(this.procedureEditControl, "procedureEditControl");
      this.procedureEditControl.EditorForm = null;
      this.procedureEditControl.Encoding = null;
      this.helpTopicProvider.SetHelpFile(this.procedureEditControl, "");
      this.helpTopicProvider.SetHelpTopic(this.procedureEditControl, "");
      this.procedureEditControl.HighlightDateRangeLabels = false;
      this.procedureEditControl.HighPerformanceMode = false;
      this.procedureEditControl.Name = "procedureEditControl";
      this.procedureEditControl.ReadOnly = false;
      this.procedureEditControl.ReplaceContentOnFileDrop = false;
      this.procedureEditControl.UseGlobalSettings = false;
      // 
      // collapsibleSplitter1
      // 
      this.collapsibleSplitter1.AnimationDelay = 20;
      this.collapsibleSplitter1.AnimationStep = 20;
      this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
      this.collapsibleSplitter1.ControlToHide = this.GeneralPropertyGrid;
      resources.ApplyResources(this.collapsibleSplitter1, "collapsibleSplitter1");
      this.collapsibleSplitter1.ExpandParentForm = false;
      this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, "");
      this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, "");
      this.collapsibleSplitter1.HotColor = System.Drawing.Color.Lavender;
      this.collapsibleSplitter1.Name = "collapsibleSplitter1";
      this.collapsibleSplitter1.TabStop = false;
      this.collapsibleSplitter1.UseAnimations = false;
      this.collapsibleSplitter1.VisualStyle = NJFLib.Controls.VisualStyles.XP;
      // 
      // GeneralPropertyGrid
      // 
      resources.ApplyResources(this.GeneralPropertyGrid, "GeneralPropertyGrid");
      this.helpTopicProvider.SetHelpFile(this.GeneralPropertyGrid, "");
      this.helpTopicProvider.SetHelpTopic(this.GeneralPropertyGrid, "");
      this.GeneralPropertyGrid.Name = "GeneralPropertyGrid";
      this.GeneralPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
      this.GeneralPropertyGrid.ToolbarVisible = false;
      // 
      // queryLabel
      // 
      resources.ApplyResources(this.queryLabel, "queryLabel");
      this.globalImageListManager.SetGlobalImages(this.queryLabel, null);
      this.helpTopicProvider.SetHelpFile(this.queryLabel, "");
      this.helpTopicProvider.SetHelpTopic(this.queryLabel, "");
      this.queryLabel.Name = "queryLabel";
      // 
      // nameControl
      // 
      resources.ApplyResources(this.nameControl, "nameControl");
      this.helpTopicProvider.SetHelpFile(this.nameControl, "");
      this.helpTopicProvider.SetHelpTopic(this.nameControl, "");
      this.nameControl.Name = "nameControl";
      this.nameControl.NameLabel = Global.GetString("Name:");
      this.nameControl.ObjectName = "";
      this.nameControl.ObjectOwner = "";
      this.nameControl.ObjectSchema = "";
      this.nameControl.OwnerLabel = Global.GetString("Owner:");
      this.nameControl.SchemaLabel = Global.GetString("Database:");
      this.nameControl.ShowDatabase = true;
      this.nameControl.ShowName = true;
      this.nameControl.ShowOwner = true;
      this.nameControl.DatabaseChanged += new System.EventHandler(this.nameControl_DatabaseChanged);
      // 
      // doeParameterPage
      // 
      this.doeParameterPage.Controls.Add(this.parametersControl);
      resources.ApplyResources(this.doeParameterPage, "doeParameterPage");
      this.helpTopicProvider.SetHelpFile(this.doeParameterPage, "");
      this.helpTopicProvider.SetHelpTopic(this.doeParameterPage, "");
      this.doeParameterPage.ImageIndex = 44;
      this.doeParameterPage.Name = "doeParameterPage";
      this.doeParameterPage.ShowLabel = false;
      this.doeParameterPage.ShowPage = true;
      // 
      // parametersControl
      // 
      this.parametersControl.Connetion = null;
      resources.ApplyResources(this.parametersControl, "parametersControl");
      this.helpTopicProvider.SetHelpFile(this.parametersControl, "");
      this.helpTopicProvider.SetHelpTopic(this.parametersControl, "");
      this.parametersControl.Name = "parametersControl";
      this.parametersControl.Trl = null;
      // 
      // ProcedureEditForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.doeGeneral);
      this.Controls.Add(this.doeParameterPage);
      this.helpTopicProvider.SetHelpFile(this, "toad.chm");
      this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
      this.Name = "ProcedureEditForm";
      this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doeGeneral,
            this.doeParameterPage});
      this.ShowSqlPage = true;
      this.Controls.SetChildIndex(this.doeParameterPage, 0);
      this.Controls.SetChildIndex(this.doeGeneral, 0);
      this.doeGeneral.ResumeLayout(false);
      this.doeGeneral.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.bottomPanel)).EndInit();
      this.bottomPanel.ResumeLayout(false);
      this.doeParameterPage.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private DoePageControl doeGeneral;
    private DoePageControl doeParameterPage;
    private ToadLabel queryLabel;
    private NameDatabaseOwnerControl nameControl;
    private ProcedureParameterEditControl parametersControl;
    private DevExpress.XtraEditors.PanelControl bottomPanel;
    private EditorControl procedureEditControl;
    private CollapsibleSplitter collapsibleSplitter1;
    private LivePropertyGrid GeneralPropertyGrid;
  }
}
