/*
 * Lets a property grid pick the table to exchange with a partition. The static PartitionRecord
 * must be set before EditValue runs. EditValue queries candidate tables with one of two query
 * objects, chosen by whether the record has subpartitions. It then offers the TABLE_NAME column of
 * the result through a drop-down or a data-table dialog, depending on currentEditorStyle. Any
 * failure is reported through NotificationManager, and the value held at that point is returned.
 */
using Quest.Toad.Notification;
using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Oracle.Doe.Partitions.Enums;
using Quest.Toad.Oracle.Doe.Utils;
using System;
using System.Collections;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Quest.Toad.Oracle.Doe.Partitions.Editors
{
    public sealed class ExchangeWithTableEditor : UITypeEditor
    {

        /// <summary>
        /// Static, so every instance of this editor reads whichever record was assigned last.
        /// </summary>
        private static AttrPartitionRecord _partitionRecord;
        public static AttrPartitionRecord PartitionRecord
        {
            set { _partitionRecord = value; }
            get { return _partitionRecord; }
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            Object _value = value;
            // A null incoming value becomes an empty string, so EditorData is always built from a
            // non-null string.
            string savedValue = "";
            if(_value != null)
            {
                savedValue = _value.ToString();
            }

            // With no record there is nothing to query, so the incoming value is returned
            // untouched.
            if(PartitionRecord == null)
            {
                return value;
            }

            try
            {
                Quest.FastData.FastTable ft = null;
                // A null or empty subpartition list both take the plain candidate query. In both
                // branches the query also gets the parent's column count.
                if(PartitionRecord.PartitionSubPart.SubPartitionsList == null || PartitionRecord.PartitionSubPart.SubPartitionsList.Count < 1)
                {
                    Quest.Toad.Oracle.Trl.Tables.TableDetailInfoTrls.CandidateForExchangePartitionTrl tmpl = new Toad.Oracle.Trl.Tables.TableDetailInfoTrls.CandidateForExchangePartitionTrl(_partitionRecord.ParentAttributes.Trl.Location + "/CandidateForExchangePartitionTrl",
                                        _partitionRecord.ParentAttributes.Trl.Connection, PartitionRecord.ParentAttributes.ParentObjectColumnsList.Count);
                    ft = tmpl.FastTable;
                }
                else
                {
                    string subPartitionType = "";
                    // Every subpartition type other than Hash is passed to the query as "LIST".
                    if(PartitionRecord.ParentAttributes.AttrPartition.SubPartitionsType == EnumSubPartitionType.Hash)
                    {
                        subPartitionType = "HASH";
                    }
                    else
                    {
                        subPartitionType = "LIST";
                    }
                    Quest.Toad.Oracle.Trl.Tables.TableDetailInfoTrls.CandidateForExchangePartitionWithSPTrl tmpl = new Toad.Oracle.Trl.Tables.TableDetailInfoTrls.CandidateForExchangePartitionWithSPTrl(_partitionRecord.ParentAttributes.Trl.Location + "/CandidateForExchangePartitionWithSPTrl",
                                        _partitionRecord.ParentAttributes.Trl.Connection, subPartitionType, PartitionRecord.ParentAttributes.ParentObjectColumnsList.Count);
                    ft = tmpl.FastTable;
                }

                // The same style method also answers GetEditStyle, so the branch taken here
                // matches the UI the property grid opens.
                if (currentEditorStyle() == @UITypeEditorEditStyle.DropDown)
                {
                    EditorData ed = new EditorData(savedValue) { ObjectValue = savedValue };
                    ArrayList listValues = new ArrayList();
                    foreach(FastData.FastRow dr in ft.Rows)
                    {
                        // Each row's TABLE_NAME, converted to a string, becomes one entry of the
                        // drop-down list.
                        listValues.Add(((object)dr["TABLE_NAME"]).ToString());
                    }
                    ed.ValuesList = listValues;
                    DropDownEditor editor = new DropDownEditor();
                    Object apply = editor.EditValue(context, provider, ed);
                    // Only an OK result with a non-null selection replaces the value. Anything
                    // else keeps the original value.
                    if (editor.DialogResult == System.Windows.Forms.DialogResult.OK && apply != null)
                    {
                        _value = apply.ToString();
                    }
                }
                else
                {
                    DataTableEditor editor = DataTableEditor.EditValue(ft, "TABLE_NAME", 2.0f);
                    // The dialog editor may come back null; both null and a non-OK result leave
                    // the value unchanged.
                    if (editor != null && editor.DialogResult == System.Windows.Forms.DialogResult.OK)
                    {
                        _value = editor.GetSelectedValue("TABLE_NAME");
                    }
                }
                
            }
            catch (Exception e)
            {
                // The exception is reported rather than rethrown, so the caller still gets _value,
                // which is the original value unless a selection was already assigned.
                NotificationManager.Exception(this, e, true);
            }

            

            return _value;
        }

        /// <summary>
        /// Tells the property grid which kind of editor UI to open for this property.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return currentEditorStyle();
        }

        private UITypeEditorEditStyle currentEditorStyle()
        {
            return UITypeEditorEditStyle.DropDown;
        }

    }
}
