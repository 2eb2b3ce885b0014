/*
 * A DOE form that edits a catalog-store index. After base initialization, Initialize copies the
 * index's name, owner, comment and dbspace into the alter control. GetScript compares the
 * control's current values with the original ones. It then either returns a "No changes detected"
 * script error or asks SASqlBuilder for an alter statement, and that statement's text becomes the
 * script's notification.
 */
using System;
using System.Text;
using Quest.Toad.Gui;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Notification;

namespace Quest.Toad.SAP.Doe.SA.CatalogStoreIndex
{
  public partial class CatalogStoreIndexAlterForm : SybaseBaseDoeForm
  {
    public CatalogStoreIndexAlterForm()
    {
      // Specialize the BaseForm superclass a bit
      DatabaseType = Toad.Util.Global.GetString("Catalog Index");

      // Build the GUI
      InitializeComponent();
    }

    /// <summary>
    /// Called by Toad injecting the object to edit - verifies type passed in is a CatalogStoreIndexTrl
    /// </summary>
    /// <param name="trl"></param>
    /// <returns></returns>
    protected override bool HandleType(Toad.Trl.ITrl trl)
    {
        // Only CatalogStoreIndexTrl is accepted. Initialize and GetScript cast Trl to this type
        // without further checks.
        return trl is Trl.SA.CatalogStoreIndex.CatalogStoreIndexTrl;
    }

    protected override void Initialize()
    {
        base.Initialize();

        indexAlterControl.Trl = this.Trl;
        // The original name and dbspace are stored in the control so GetScript can compare them
        // with what the user changed.
        indexAlterControl.OriginalIndexName = this.Trl.Name;
        indexAlterControl.IndexOwner = ((Trl.SA.CatalogStoreIndex.CatalogStoreIndexTrl)Trl).IndexData.Owner;
        indexAlterControl.Comment = ((Trl.SA.CatalogStoreIndex.CatalogStoreIndexTrl)Trl).IndexData.Comment;
        indexAlterControl.OriginalDBSpaceName = ((Trl.SA.CatalogStoreIndex.CatalogStoreIndexTrl)Trl).IndexData.DBSpaceName;
    }


    private void CheckForErrors(Toad.Doe.ScriptInfo script)
    {
    }

    public override Toad.Doe.ScriptInfo GetScript()
    {
        //error detection
        Toad.Doe.ScriptInfo script = new Toad.Doe.ScriptInfo();
        CheckForErrors(script);
        Toad.Doe.NotificationInfo notInfo = new Toad.Doe.NotificationInfo(ObjectActivity.Drop, this.Trl);

        // When errors exist, the notification holds only guidance text and no SQL.
        if (script.Errors.Count > 0)
        {
            notInfo.Append(Toad.Util.Global.GetString("-- Errors encountered generating script"));
            notInfo.Append("\n");
            notInfo.Append(Toad.Util.Global.GetString("-- Select items in the error list to the left"));
            script.NotificationInfo.Add(notInfo);
            return script;
        }

        SASqlBuilder sqlBuilder = new SASqlBuilder(this.Connection);
        sqlBuilder.Batch = true;

        //this is original index name
        string oldName = this.indexAlterControl.OriginalIndexName;
        // The old comment is read again from the Trl rather than from the control, so the
        // control's edits cannot affect the comparison.
        string oldComment = ((Trl.SA.CatalogStoreIndex.CatalogStoreIndexTrl)Trl).IndexData.Comment;
        //this is new index name
        string newName = this.indexAlterControl.NewIndexName;
        string oldDBSpace = this.indexAlterControl.OriginalDBSpaceName;
        string curDBSpace = this.indexAlterControl.CurrentBSpaceName;
        // Extra[0] is used as the owner and Extra[2] as the table name.
        string owner = this.Trl.Parser.Extra[0].ToString();
        string tableName = this.Trl.Parser.Extra[2].ToString();
        string comment = this.indexAlterControl.Comment;

        // A blank new name counts as "no rename". The error is returned only when the dbspace and
        // the comment are also unchanged; otherwise the script is built with the blank name.
        if (newName == null || string.Empty.Equals(newName.Trim()))
        {
            if (oldDBSpace.Equals(curDBSpace) && comment.Equals(oldComment))
            {
                Toad.Doe.ScriptError error = new Toad.Doe.ScriptError(
                        Toad.Util.Global.GetString("No changes detected!!\n"),
                        Toad.Util.Global.GetString("No changes detected!!\n"),
                        this.doePageControl_general,
                        this.indexAlterControl,
                        null);
                script.Errors.Add(error);
                return script;
            }
        }

        // An unchanged comment is passed as null rather than as its text.
        if (comment.Equals(oldComment))
            comment = null;

        sqlBuilder.AlterIQOrSAIndex(oldName, newName, oldDBSpace, curDBSpace, owner, tableName, comment);

        // The builder's accumulated text, in batch mode, is the whole script shown to the user.
        notInfo.Append(sqlBuilder.ToString());
        script.NotificationInfo.Add(notInfo);
        return script;
    }

  }
}
