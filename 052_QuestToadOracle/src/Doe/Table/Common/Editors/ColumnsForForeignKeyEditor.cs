/*
 * Property-grid editor for a foreign key's columns. It opens ConstraintColumnForm modally, but
 * only for a constraint that has just been added, and returns any other value untouched. On OK it
 * returns a new ExpandableForeignKeyOption built from the same ConstraintAttribute, which the form
 * has already updated in place. Errors are reported through the notification manager, and the
 * original value is kept.
 */
namespace Quest.Toad.Oracle.Doe.Table.Common.Editors
{
  using System;

  using System.Drawing.Design;
  using System.ComponentModel;
  using System.Windows.Forms;

  [CLSCompliant(false)]
  internal sealed class ColumnsForForeignKeyEditor : System.Drawing.Design.UITypeEditor
  {
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      object returnVal = value;
      Table.Constraint.ExpandableForeignKeyOption exFKOption = value as Oracle.Doe.Table.Constraint.ExpandableForeignKeyOption;
      if (exFKOption == null) return value;

      bool isNew = exFKOption.ForeignKeyColumnsEditData.ConstraintAttribute.NewAdded;
      if (!isNew) return value;

      try
      {
        ConstraintColumnForm form = new ConstraintColumnForm(exFKOption.ForeignKeyColumnsEditData, isNew);

        DialogResult dlgResult = form.ShowDialog();

        if (DialogResult.OK == dlgResult)
        {
          Oracle.Doe.Table.Constraint.ExpandableForeignKeyOption exPK =
            new Oracle.Doe.Table.Constraint.ExpandableForeignKeyOption(exFKOption.ForeignKeyColumnsEditData.ConstraintAttribute);
          returnVal = exPK;
        }
      }
      catch(Exception ex)
      {
         Notification.NotificationManager.Exception(this, ex, true );
      }
      return returnVal;
    }

    public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      // Modal style makes the property grid show a button that opens EditValue's dialog.
      return System.Drawing.Design.UITypeEditorEditStyle.Modal;
    }
  }
}
