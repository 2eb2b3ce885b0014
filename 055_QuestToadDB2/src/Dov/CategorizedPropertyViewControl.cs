/*
 * Shows a property grid whose editor rows are regrouped under named category rows whenever the
 * grid's data source changes, using a map from category name to field names. Each change first
 * dissolves any existing category rows, then adds one category row per key and moves the matching
 * editor rows under it, all between BeginUpdate and EndUpdate. A static factory returns the
 * existing control when its Trl matches the new one, and a new control otherwise.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.Trl;
using System.Windows.Forms;
using DevExpress.XtraVerticalGrid.Rows;

namespace Quest.Toad.DB2.Dov
{
    public class CategorizedPropertyViewControl : Toad.Dov.BasePropertyViewControl
    {
        /// <summary>
        /// Null means no grouping, so rows stay at top level.
        /// </summary>
        private Dictionary<string, List<String>> m_Categories = null;

        public CategorizedPropertyViewControl()
        {
            this.InitializeComponent();
            // Because grouping runs only in this handler, a new PropertyCategories value takes
            // effect on the next data source change.
            this.VerticalGrid.GridControl.DataSourceChanged += new EventHandler(this.CategorizedPropertyViewControl_DataSourceChanged);
        }

        public Dictionary<string, List<String>> PropertyCategories
        {
            get { return this.m_Categories; }
            set { this.m_Categories = value; }
        }
        /// <summary>
        /// removes the categories that exist then adds them in
        /// </summary>
        private void CategorizedPropertyViewControl_DataSourceChanged(object sender, EventArgs e)
        {
            // Returning before BeginUpdate means no EndUpdate is owed.
            if (this.VerticalGrid.GridControl.DataSource == null)
                return;

            this.VerticalGrid.GridControl.BeginUpdate();

            bool retry = false;
            // Removing a row inside foreach would break the enumeration, so each pass removes one
            // category, breaks, and restarts until a pass finds none.
            do
            {
                retry = false;
                foreach (BaseRow row in this.VerticalGrid.GridControl.Rows)
                {
                    CategoryRow category = row as CategoryRow;
                    if (category != null)
                    {
                        while (category.ChildRows.Count > 0)
                            this.VerticalGrid.GridControl.MoveRow(category.ChildRows[0], null, false);
                        this.VerticalGrid.GridControl.Rows.Remove(category);
                        retry = true;
                        break;
                    }
                }
            } while (retry);


            if (this.m_Categories != null)
            {
                foreach (string category in this.m_Categories.Keys)
                {
                    CategoryRow row = new CategoryRow(category);
                    this.VerticalGrid.GridControl.Rows.Add(row);
                    // Names with no matching editor row are skipped.
                    foreach (string property in this.m_Categories[category])
                    {
                        foreach (BaseRow propertyRow in this.VerticalGrid.GridControl.Rows)
                        {
                            EditorRow editor = propertyRow as EditorRow;
                            if (editor != null && editor.Properties.FieldName == property)
                            {
                                this.VerticalGrid.GridControl.MoveRow(propertyRow, row, false);
                                // Breaking also stops enumerating Rows after MoveRow has changed
                                // it.
                                break;
                            }
                        }
                    }
                }
            }
            this.VerticalGrid.GridControl.EndUpdate();
        }

        /// <summary>
        /// Reuse needs a non-null old Trl of the same type; when both are BaseSqlTrl, their
        /// Statement must also match, and a BaseSqlTrl paired with another type never matches.
        /// </summary>
        public static CategorizedPropertyViewControl CheckControl(ITrl trl, Control oldControl)
        {
            CategorizedPropertyViewControl dov = oldControl as CategorizedPropertyViewControl;
            if (dov != null)
            {

                BaseSqlTrl baseSqlTrl = dov.Trl as BaseSqlTrl;
                BaseSqlTrl newBaseSqlTrl = trl as BaseSqlTrl;
                if (baseSqlTrl == null && newBaseSqlTrl == null)
                {
                    if (dov.Trl != null && trl.GetType() == dov.Trl.GetType())
                        return dov;
                }
                else
                {
                    if (baseSqlTrl != null && newBaseSqlTrl != null && baseSqlTrl.GetType() == newBaseSqlTrl.GetType() && baseSqlTrl.Statement == newBaseSqlTrl.Statement)
                        return dov;
                }

            }
            return new CategorizedPropertyViewControl();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            this.helpTopicProvider.SetHelpFile(this.verticalGridControl, "");
            this.helpTopicProvider.SetHelpTopic(this.verticalGridControl, "");
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            Name = "CategorizedPropertyViewControl";
            ResumeLayout(false);
        }
    }
}
