/*
 * A dialog that scripts one ALTER INDEX statement per listed index for a single operation:
 * coalesce, compute statistics, make unusable, rebuild, rename or shrink space. A static menu
 * handler builds the form through CreateForm and sets its connection, context object and
 * operation, plus any extra selected objects. It then shows the form. Initialize uses the
 * operation to set the caption and page text and to fill the list, attaching editable options for
 * Rebuild (prefilled from the index) and Rename. GetScript turns each listed item into a statement
 * with a notification, and NotifySuccess reports the result; all three switch on the operation,
 * which the handlers assign before Show.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Text;

using Quest.Toad.ActionManagement;
using Quest.Toad.Doe;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Trl.Indexes;
using Quest.Toad.Oracle.Trl.Tablespace;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Notification;
using Quest.Toad.Oracle.Doe.Utils;

using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;

namespace Quest.Toad.Oracle.Doe.Index.Operations
{
  public sealed class IndexOperationsForm : DropEditForm
  {
    #region Private Fields

    /// <summary>
    /// Selects the clause, caption and success text; only the static handlers below assign it, each
    /// before showing the form.
    /// </summary>
    private IndexOperationsEnum operation;

    //Designer Variable
    private System.ComponentModel.IContainer components;

    #endregion
        
    #region Constructor

    /// <summary>
    /// CreateForm reaches this parameterless constructor by reflection; it only lays out the
    /// designer controls, and the operation is set afterwards.
    /// </summary>
    public IndexOperationsForm()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }

    #endregion
    
    #region DropEditForm Implementation

    /// <summary>
    /// Adds one list item per object in Trls. Rebuild items get options loaded from the index and
    /// Rename items get empty rename options; other operations attach none here. The options pane
    /// is shown once any item carries options, and only the first item added becomes selected.
    /// </summary>
    protected override void Initialize()
    {
      // Fallback values for an operation matching no case: the caption reads "Alter Index" and the
      // page text stays empty.
      string action = "Alter";
      string page = "";
      //redraw form based on operation
      switch (operation)
      {
        case IndexOperationsEnum.Coalesce:
          action = Global.GetString("Coalesce");
          page = Global.GetString("Coalesce all of these indexes.");
          break;
        case IndexOperationsEnum.ComputeStatistics:
          action = Global.GetString("Compute Statistics");
          page = Global.GetString("Compute statistics on all of these indexes.");
          break;
        case IndexOperationsEnum.MakeUnusable:
          action = Global.GetString("Make Unusable");
          page = Global.GetString("Make all of these indexes unusable.");
          break;
        case IndexOperationsEnum.Rebuild:
          action = Global.GetString("Rebuild");
          page = Global.GetString("Rebuild all of these indexes. Select below to define possible options.");
          break;
        case IndexOperationsEnum.Rename:
          action = Global.GetString("Rename");
          page = Global.GetString("Rename all of these indexes. Select below to define possible options.");
          break;
        case IndexOperationsEnum.ShrinkSpace:
          action = Global.GetString("Shrink Space");
          page = Global.GetString("Shrink space for all of these indexes.");
          break;
      }
      pageLabel.Text = page;

      //don't show database TYPE label
      this.DatabaseType = null;
      // For Rebuild the caption is the text Global.GetString returns for "Rebuild", followed by "
      // Index".
      this.Text = string.Format("{0} Index", action);

      //loop through selection of schema objects and add as items
      foreach (ITrl trl in Trls)
      {
        DropListItem item = CreateDropListItem(trl);
        switch (operation)
        {
          case IndexOperationsEnum.Rebuild:
            //Default item values
            item.Options = LoadExistingIndex(trl as IndexTrl);
            break;
          case IndexOperationsEnum.Rename:
            //Default item values
            item.Options = new IndexRenameProperties();
            break;
        }
        imageListBoxControl.Items.Add(item);
        // Once shown, the splitter and grid are not hidden again by later items without options.
        if (item.Options != null)
        {
          collapsibleSplitter.Show();
          propertyGrid.Show();
        }

        if (imageListBoxControl.SelectedItem == null)
        {
          imageListBoxControl.SelectedItem = item;
        }
      }
    }//--Initialize

    /// <summary>
    /// Shows one OK confirmation built from "Indexes successfully {0}." and the past-tense action,
    /// for example the text for "rebuilt" after a Rebuild; "altered" covers an unmatched operation.
    /// </summary>
    protected override void NotifySuccess()
    {
      string action = "altered";
      switch (operation)
      {
        case IndexOperationsEnum.Coalesce:
          action = Global.GetString("coalesced");
          break;
        case IndexOperationsEnum.ComputeStatistics:
          action = Global.GetString("had statistics computed");
          break;
        case IndexOperationsEnum.MakeUnusable:
          action = Global.GetString("made unusable");
          break;
        case IndexOperationsEnum.Rename:
          action = Global.GetString("renamed");
          break;
        case IndexOperationsEnum.ShrinkSpace:
          action = Global.GetString("had free space reclaimed");
          break;
        case IndexOperationsEnum.Rebuild:
          action = Global.GetString("rebuilt");
          break;
      }
      //confirm after the fact, that the indexes were altered successfully
      ConfirmationForm.Show(Confirmations.IndexSucceeded, ConfirmationButtons.OK, Global.ApplicationTitle,
        Global.GetString("Indexes successfully {0}.",action));
    }//--NotifySuccess

    /// <summary>
    /// Scripts the items in the list box rather than Trls, so it reflects what Initialize added. A
    /// Rename item with no new name adds a ScriptError tied to the grid's NewName property but
    /// still produces a statement, so errors travel in info.Errors instead of removing the
    /// statement.
    /// </summary>
    public override ScriptInfo GetScript()
    {
      // The slots take the quoted schema, the quoted index name and the clause; the trailing
      // newline separates statements.
      string baseScript = "ALTER INDEX {0}.{1} {2};\n";
      // Declared outside the loop and reassigned in every case, so this initial value is used only
      // when the operation matches none of them.
      string clause = "COALESCE";
      ScriptInfo info = new ScriptInfo();
      //loop through the listed schema objects and script each one
      foreach (DropListItem item in imageListBoxControl.Items)
      {
				// Supplies the schema; the index name comes from item.Trl.Name.
				TrlParser parser = new TrlParser(item.Trl);
        NotificationInfo notification;
        switch (operation)
        {
          case IndexOperationsEnum.Coalesce:
            clause = "COALESCE";
            break;
          case IndexOperationsEnum.ComputeStatistics:
            // Compute Statistics is scripted as a rebuild that also gathers statistics.
            clause = "REBUILD COMPUTE STATISTICS";
            break;
          case IndexOperationsEnum.MakeUnusable:
            clause = "UNUSABLE";
            break;
          case IndexOperationsEnum.Rename:
            // The cast relies on Initialize having attached IndexRenameProperties to every item
            // for this operation.
            string indexName = ((IndexRenameProperties)item.Options).NewName;
            if (string.IsNullOrEmpty(indexName))
            {
              // The placeholder keeps a statement in the output, while the error entry points the
              // user to the NewName property.
              indexName = "--Empty--";
              ScriptError scriptError = new ScriptError(Global.GetString("Empty Name"),
                Global.GetString("You need to enter a name for the index"), doePageControl, propertyGrid, "NewName");
              info.Errors.Add(scriptError);
            }
            clause = string.Format("RENAME TO {0}", indexName);
            break;
          case IndexOperationsEnum.ShrinkSpace:
            clause = "SHRINK SPACE";
            break;
          case IndexOperationsEnum.Rebuild:
            // Needs non-null rebuild options, which Initialize supplies for index objects.
            clause = RebuildIndexScript((IndexRebuildProperties)item.Options);
            break;
        }
        
        // add notification
				notification = new NotificationInfo(ObjectActivity.Modified, item.Trl);
        // Only the schema and index name go through QuoteSql; the clause, including a new name, is
        // inserted as built.
        notification.Append(string.Format(baseScript, DoeUtils.QuoteSql(parser.Schema),
          DoeUtils.QuoteSql(item.Trl.Name), clause));
        // One notification per listed item, so each index gives exactly one statement.
        info.NotificationInfo.Add(notification);
      }
      
      return info;
    }

    /// <summary>
    /// Builds the clause that follows the index name: REBUILD, then compression, parallelism,
    /// optional logging, an optional tablespace and an optional STORAGE block, each on its own
    /// tab-indented line. For example, Compress with prefix columns "2", Parallel with the default
    /// degree and Logging set to Logging give REBUILD, COMPRESS 2, a bare PARALLEL and LOGGING.
    /// </summary>
    private string RebuildIndexScript(IndexRebuildProperties properties)
    {
      StringBuilder builder = new StringBuilder();
      builder.AppendLine("REBUILD");
      if (properties.Compress)
      {
        string value = "";
        // The default placeholder yields a bare COMPRESS keyword with no count.
        if (properties.CompressPrefixColumns != DoeUtils.DefaultValueString)
        {
          value = properties.CompressPrefixColumns;
        }
        builder.AppendLine(string.Format("\tCOMPRESS {0}", value));
      }
      else
      {
        builder.AppendLine("\tNOCOMPRESS");
      }

      if (properties.Parallel)
      {
        string value = "";
        // As with compression, the default placeholder leaves PARALLEL without a degree.
        if (properties.Degree != DoeUtils.DefaultValueString)
        {
          value = properties.Degree;
        }
        builder.AppendLine(string.Format("\tPARALLEL {0}", value));
      }
      else
      {
        builder.AppendLine("\tNOPARALLEL");
      }

      if (properties.Logging != IndexRebuildLoggingEnum.DoNotSpecify)
      {
        // Enum names become the keywords: Logging gives LOGGING and NoLogging gives NOLOGGING;
        // DoNotSpecify writes nothing.
        builder.AppendLine(string.Format("\t{0}", properties.Logging.ToString().ToUpper()));
      }

      // A null tablespace omits the clause; LoadExistingIndex leaves it null when the index
      // reports no tablespace name.
      if (properties.Tablespace != null)
      {
        builder.AppendLine(string.Format("\tTABLESPACE {0}", properties.Tablespace.Name));
      }

      // STORAGE is written only if at least one of initial, next or percent increase is non-empty
      // and not the default placeholder; && binds tighter than ||, so each pair of tests is
      // grouped.
      if (!string.IsNullOrEmpty(properties.InitialExtent) && properties.InitialExtent != DoeUtils.DefaultValueString ||
        !string.IsNullOrEmpty(properties.NextExtent) && properties.NextExtent != DoeUtils.DefaultValueString ||
        !string.IsNullOrEmpty(properties.PercentIncrease) && properties.PercentIncrease != DoeUtils.DefaultValueString)
      {
        string storageFormat = "\tSTORAGE (\n{0}\t)\n";
        StringBuilder storageClause = new StringBuilder();

        if (!string.IsNullOrEmpty(properties.InitialExtent) && properties.InitialExtent != DoeUtils.DefaultValueString)
        {
          // The extent value and its chosen unit are joined by DoeUtils.GetUnitsValue; PCTINCREASE
          // below is written without a unit.
          storageClause.AppendFormat("\t\tINITIAL {0}\n", DoeUtils.GetUnitsValue(
            properties.InitialExtent, properties.InitialUnits));
        }
        if (!string.IsNullOrEmpty(properties.NextExtent) && properties.NextExtent != DoeUtils.DefaultValueString)
        {
          storageClause.AppendFormat("\t\tNEXT {0}\n", DoeUtils.GetUnitsValue(
            properties.NextExtent, properties.NextUnits));
        }
        if (!string.IsNullOrEmpty(properties.PercentIncrease) && properties.PercentIncrease != DoeUtils.DefaultValueString)
        {
          storageClause.AppendFormat("\t\tPCTINCREASE {0}\n", properties.PercentIncrease);
        }

        // storageFormat already ends in a newline and AppendLine adds another, so a blank line
        // follows the closing parenthesis.
        builder.AppendLine(string.Format(storageFormat, storageClause.ToString()));
      }

      // The text ends with a line break, so the semicolon from GetScript's format lands on its own
      // line.
      return builder.ToString();
    }
    #endregion
    
    #region Static Methods

    #region Operations Methods

    /// <summary>
    /// Creates the action's registered type through its parameterless constructor and casts it to
    /// this sealed form, so that type must be IndexOperationsForm. When the entry has a glyph, the
    /// glyph becomes the window icon through a bitmap's icon handle.
    /// </summary>
    private static IndexOperationsForm CreateForm(ActionEntry entry)
    {
      // Create form using the ActionEntry's ActionType, get glyph for the form
      ConstructorInfo constructorInfo = entry.Invoker.ActionType.GetConstructor(Type.EmptyTypes);
      IndexOperationsForm form = (IndexOperationsForm)constructorInfo.Invoke(null);
      Image glyph = entry.Glyph;
      if (glyph != null)
      {
        Bitmap bitmap = new Bitmap(glyph);
        form.Icon = Icon.FromHandle(bitmap.GetHicon());
        form.UseDefaultIcon = false;
      }
      return form;
    }

    /// <summary>
    /// Menu handler that opens nothing if the clicked item has no action entry or no context
    /// object. The form takes its connection from the context object and gets its operation before
    /// Show. Data objects from the invocation point replace Trls; a null result leaves Trls
    /// unassigned here.
    /// </summary>
    public static void Coalesce(object sender, ItemClickEventArgs e)
    {
      UIActionEntry actionEntry = UIActionEntry.GetUIActionEntry(e.Item);
      if (actionEntry != null)
      {
        ITrl contextTrl = UIActionEntry.GetContextTrl(actionEntry);
        if (contextTrl != null)
        {
          IndexOperationsForm form = CreateForm(actionEntry.InvocationPoint.Action);
          form.Connection = (Quest.Toad.Db.Connection)contextTrl.Connection;
          form.Trl = contextTrl;
          form.operation = IndexOperationsEnum.Coalesce;

          // Get extra trls
          ITrl[] trls = actionEntry.UIInvocationPoint.GetDataTrls();
          if (trls != null)
          {
            form.Trls = new TrlCollection(trls);
          }
          form.Show();
        }
      }
    }

    /// <summary>
    /// Same flow as Coalesce, with the MakeUnusable operation.
    /// </summary>
    public static void MakeUnusable(object sender, ItemClickEventArgs e)
    {
      UIActionEntry actionEntry = UIActionEntry.GetUIActionEntry(e.Item);
      if (actionEntry != null)
      {
        ITrl contextTrl = UIActionEntry.GetContextTrl(actionEntry);
        if (contextTrl != null)
        {
          IndexOperationsForm form = CreateForm(actionEntry.InvocationPoint.Action);
          form.Connection = (Quest.Toad.Db.Connection)contextTrl.Connection;
          form.Trl = contextTrl;
          form.operation = IndexOperationsEnum.MakeUnusable;

          // Get extra trls
          ITrl[] trls = actionEntry.UIInvocationPoint.GetDataTrls();
          if (trls != null)
          {
            form.Trls = new TrlCollection(trls);
          }
          form.Show();
        }
      }
    }

    /// <summary>
    /// Same flow as Coalesce, with the ShrinkSpace operation.
    /// </summary>
    public static void ShrinkSpace(object sender, ItemClickEventArgs e)
    {
      UIActionEntry actionEntry = UIActionEntry.GetUIActionEntry(e.Item);
      if (actionEntry != null)
      {
        ITrl contextTrl = UIActionEntry.GetContextTrl(actionEntry);
        if (contextTrl != null)
        {
          IndexOperationsForm form = CreateForm(actionEntry.InvocationPoint.Action);
          form.Connection = (Quest.Toad.Db.Connection)contextTrl.Connection;
          form.Trl = contextTrl;
          form.operation = IndexOperationsEnum.ShrinkSpace;

          // Get extra trls
          ITrl[] trls = actionEntry.UIInvocationPoint.GetDataTrls();
          if (trls != null)
          {
            form.Trls = new TrlCollection(trls);
          }
          form.Show();
        }
      }
    }

    /// <summary>
    /// Same flow as Coalesce, with the ComputeStatistics operation.
    /// </summary>
    public static void ComputeStatistics(object sender, ItemClickEventArgs e)
    {
      UIActionEntry actionEntry = UIActionEntry.GetUIActionEntry(e.Item);
      if (actionEntry != null)
      {
        ITrl contextTrl = UIActionEntry.GetContextTrl(actionEntry);
        if (contextTrl != null)
        {
          IndexOperationsForm form = CreateForm(actionEntry.InvocationPoint.Action);
          form.Connection = (Quest.Toad.Db.Connection)contextTrl.Connection;
          form.Trl = contextTrl;
          form.operation = IndexOperationsEnum.ComputeStatistics;

          // Get extra trls
          ITrl[] trls = actionEntry.UIInvocationPoint.GetDataTrls();
          if (trls != null)
          {
            form.Trls = new TrlCollection(trls);
          }
          form.Show();
        }
      }
    }

    /// <summary>
    /// Same flow as Coalesce, with the Rename operation; Initialize then gives each item empty
    /// rename options.
    /// </summary>
    public static void Rename(object sender, ItemClickEventArgs e)
    {
      UIActionEntry actionEntry = UIActionEntry.GetUIActionEntry(e.Item);
      if (actionEntry != null)
      {
        ITrl contextTrl = UIActionEntry.GetContextTrl(actionEntry);
        if (contextTrl != null)
        {
          IndexOperationsForm form = CreateForm(actionEntry.InvocationPoint.Action);
          form.Connection = (Quest.Toad.Db.Connection)contextTrl.Connection;
          form.Trl = contextTrl;
          form.operation = IndexOperationsEnum.Rename;

          // Get extra trls
          ITrl[] trls = actionEntry.UIInvocationPoint.GetDataTrls();
          if (trls != null)
          {
            form.Trls = new TrlCollection(trls);
          }
          form.Show();
        }
      }
    }

    /// <summary>
    /// Same flow as Coalesce, with the Rebuild operation; Initialize then loads each index's
    /// current settings as options.
    /// </summary>
    public static void Rebuild(object sender, ItemClickEventArgs e)
    {
      UIActionEntry actionEntry = UIActionEntry.GetUIActionEntry(e.Item);
      if (actionEntry != null)
      {
        ITrl contextTrl = UIActionEntry.GetContextTrl(actionEntry);
        if (contextTrl != null)
        {
          IndexOperationsForm form = CreateForm(actionEntry.InvocationPoint.Action);
          form.Connection = (Quest.Toad.Db.Connection)contextTrl.Connection;
          form.Trl = contextTrl;
          form.operation = IndexOperationsEnum.Rebuild;

          // Get extra trls
          ITrl[] trls = actionEntry.UIInvocationPoint.GetDataTrls();
          if (trls != null)
          {
            form.Trls = new TrlCollection(trls);
          }
          form.Show();
        }
      }
    }

    /// <summary>
    /// Prefills rebuild options from an index's current settings and returns null for a null index.
    /// Extents start as the default placeholder in kilobytes and change only when the stored text
    /// parses as an int, which DoeUtils.UnitParse then splits into a value and a unit.
    /// </summary>
    private IndexRebuildProperties LoadExistingIndex(IndexTrl indexTrl)
    {
      if (indexTrl != null)
      {
        IndexRebuildProperties properties = new IndexRebuildProperties(this.Connection);
        properties.InitialExtent = DoeUtils.DefaultValueString;
        properties.InitialUnits = EnumStorageUnit.Kilobyte;
        int value;
        // Empty, non-numeric or out-of-range text keeps the placeholder; a parsed number is
        // re-stringified before UnitParse, so for example " 064" reaches it as "64".
        if (int.TryParse(indexTrl.InitialExtent, out value))
        {
          string valString;
          EnumStorageUnit storageUnit;
          DoeUtils.UnitParse(value.ToString(), out valString, out storageUnit);
          properties.InitialExtent = valString;
          properties.InitialUnits = storageUnit;
        }

        properties.NextExtent = DoeUtils.DefaultValueString;
        properties.NextUnits = EnumStorageUnit.Kilobyte;
        if (int.TryParse(indexTrl.NextExtent, out value))
        {
          string valString;
          EnumStorageUnit storageUnit;
          DoeUtils.UnitParse(value.ToString(), out valString, out storageUnit);
          properties.NextExtent = valString;
          properties.NextUnits = storageUnit;
        }

        // Percent increase, degree and prefix columns are copied as text, without the numeric
        // check the extents get.
        properties.PercentIncrease = indexTrl.PercentIncrease;

        // The index gives only a flag, so DoNotSpecify is never loaded, and unless the user
        // changes it RebuildIndexScript writes LOGGING or NOLOGGING.
        if (indexTrl.Logging)
        {
          properties.Logging = IndexRebuildLoggingEnum.Logging;
        }
        else
        {
          properties.Logging = IndexRebuildLoggingEnum.NoLogging;
        }

        properties.Parallel = indexTrl.Parallel;
        properties.Degree = indexTrl.Degree;

        properties.Compress = indexTrl.Compression;
        properties.CompressPrefixColumns = indexTrl.PrefixColumns;

        if (string.IsNullOrEmpty(indexTrl.TablespaceName))
        {
          properties.Tablespace = null;
        }
        else
        {
          // The tablespace location is the connection schema's location, then "/TABLESPACES/",
          // then the tablespace name.
          properties.Tablespace = new TablespaceTrl(this.Connection.SchemaTrl.Location + "/TABLESPACES/" + indexTrl.TablespaceName, this.Connection);
        }

        return properties;
      }
      return null;
    }

    #endregion

    #endregion

    #region Windows Form Designer generated code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Designer components are released only on an explicit Dispose, not from a finalizer.
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);

    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Quest.Toad.Oracle.Doe.Index.Operations.IndexOperationsForm));
      this.doePageControl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.imageListBoxControl)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      //
			// doePageControl
			//
			this.helpTopicProvider.SetHelpFile(this.doePageControl, "");
			this.helpTopicProvider.SetHelpTopic(this.doePageControl, "");
			resources.ApplyResources(this.doePageControl, "doePageControl");
			//
			// collapsibleSplitter
			//
			this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter, "");
			this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter, "");
			resources.ApplyResources(this.collapsibleSplitter, "collapsibleSplitter");
			//
			// propertyGrid
			//
			this.helpTopicProvider.SetHelpFile(this.propertyGrid, "");
			this.helpTopicProvider.SetHelpTopic(this.propertyGrid, "");
			resources.ApplyResources(this.propertyGrid, "propertyGrid");
			//
			// imageListBoxControl
			//
			this.helpTopicProvider.SetHelpFile(this.imageListBoxControl, "");
			this.helpTopicProvider.SetHelpTopic(this.imageListBoxControl, "");
			resources.ApplyResources(this.imageListBoxControl, "imageListBoxControl");
			//
			// pageLabel
			//
			this.helpTopicProvider.SetHelpFile(this.pageLabel, "");
			this.helpTopicProvider.SetHelpTopic(this.pageLabel, "");
			resources.ApplyResources(this.pageLabel, "pageLabel");
			//
			//IndexOperationsForm
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "IndexOperationsForm";
      this.doePageControl.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.imageListBoxControl)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
        }
    #endregion
  }
}
