/*
 * Supplies a drop-down editor for picking the table that receives exceptions during a partition or
 * subpartition exchange. Callers set the static AttrExchange before editing. The two private
 * properties read it as either exchange attribute type to get the parent attributes and the
 * schema. EditValue builds the list of tables in that schema and shows it through a
 * DropDownEditor. It returns the chosen name only when that editor closes with OK, and otherwise
 * returns the incoming value.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quest.Toad.Notification;
using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Oracle.Doe.Partitions.Alter;
using Quest.Toad.Oracle.Doe.Partitions.Enums;
using System.Windows.Forms;


namespace Quest.Toad.Oracle.Doe.Partitions.Editors
{
   /// <summary>
   /// Modal editor for Except into table name
   /// </summary>
   public sealed class ExceptionTableNameEditor : UITypeEditor
   {
      #region Members

      /// <summary>
      /// Static, so one object serves every instance of this editor; EditValue uses whatever was
      /// assigned last.
      /// </summary>
      private static object _attrExchange;
      #endregion

      #region Public Properties

      public static object AttrExchange
      {
         get { return _attrExchange; }
         set { _attrExchange = value; }
      }

      #endregion

      #region Private Properties

      /// <summary>
      /// Null when the exchange object is null or is neither exchange type, which makes EditValue
      /// return its input untouched.
      /// </summary>
      private AttrPartitionParentObject ParentAttributes
      {
         get
         {
            AttrPartitionExchange attrsExchgPart = _attrExchange as AttrPartitionExchange;
            AttrSubPartitionExchange attrsExchgSubpart = _attrExchange as AttrSubPartitionExchange;
            if ( attrsExchgPart != null )
            {
               return attrsExchgPart.ParentAttributes;
            }
            if ( attrsExchgSubpart != null )
            {
               return attrsExchgSubpart.ParentAttributes;
            }
            return null;
         }
      }

      /// <summary>
      /// Resolved the same way as ParentAttributes, but yields an empty string when neither
      /// exchange type matches.
      /// </summary>
      private string ExceptionsIntoSchema
      {
         get
         {
            AttrPartitionExchange attrsExchgPart = _attrExchange as AttrPartitionExchange;
            AttrSubPartitionExchange attrsExchgSubpart = _attrExchange as AttrSubPartitionExchange;
            if ( attrsExchgPart != null )
            {
               return attrsExchgPart.ExceptionsIntoSchema;
            }
            if ( attrsExchgSubpart != null )
            {
               return attrsExchgSubpart.ExceptionsIntoSchema;
            }
            return "";
         }
      }

      #endregion

      #region Public Methods

      /// <summary>
      /// Override for performing  modal edit on a table name
      /// </summary>
      /// <param name="context"></param>
      /// <param name="provider"></param>
      /// <param name="value"></param>
      /// <returns></returns>
      public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value )
      {
         object retVal = value;
         string tableName = "";
         if ( retVal != null )
         {
            tableName = retVal.ToString();
         }

         // With no parent attributes there is no table list to offer, so the value passes through
         // unchanged.
         if (ParentAttributes == null)
         {
             return value;
         }
         try
         {
            EditorData data = new EditorData(tableName);
            data.ObjectValue = tableName;
            data.ValuesList = ParentAttributes.ArrTablesList(ExceptionsIntoSchema);
            // The current name is appended when the schema's list lacks it, so the drop-down can
            // still show it; blank or whitespace-only names are not added.
            if (!data.ValuesList.Contains(tableName) && !string.IsNullOrEmpty(tableName.Trim()))
            {
                data.ValuesList.Add(tableName);
            }
            DropDownEditor editor = new DropDownEditor();
            object tableNameValue = editor.EditValue( context, provider, data );
            // Any other dialog result, or a null pick, leaves retVal as the incoming value.
            if ( editor.DialogResult == DialogResult.OK && tableNameValue != null )
            {
               retVal = tableNameValue.ToString();
            }
         }
         catch(Exception ex)
         {
            // A failure while listing tables or editing is reported rather than thrown, and retVal
            // is returned as it stands.
            NotificationManager.Exception( this, ex, true );
         }
         return retVal;
      }

      #endregion

      #region UITypeEditor overrides

      public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
      {
         return currentEditorStyle();
      }

      #endregion

      #region Private Mehods

      /// <summary>
      /// Always DropDown, so the property grid shows an arrow button rather than a modal ellipsis.
      /// </summary>
      private UITypeEditorEditStyle currentEditorStyle()
      {
         return UITypeEditorEditStyle.DropDown;
      }

      #endregion
   }
}
