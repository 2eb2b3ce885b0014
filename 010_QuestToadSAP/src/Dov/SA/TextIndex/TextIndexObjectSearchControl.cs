/*
 * Runs a full-text search over the table behind a text index and shows the matching rows in a
 * grid. Assigning TextIndexTrl fills both column checklists: the return list from the columns of
 * the table that matches the index's owner and name, and the search list from the index's own
 * column rows. Clicking Search checks the input, builds a select statement from the checked items
 * and runs it on the index's connection. The setter has to run before a search, because the click
 * path reads m_textIndexTrl.
 */
using System;
using System.Text;
using DevExpress.XtraEditors.Controls;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl;
using Quest.Toad.SAP.Trl.SA.Column;
using Quest.Toad.SAP.Trl.SA.Tabs;
using Quest.Toad.SAP.Trl.SA.Table;
using Quest.Toad.SAP.Trl.SA.TextIndex;
using Quest.Toad.Exceptions;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Dov.SA.TextIndex
{
    /// <summary> TextIndexObject Search Control Component </summary>
    public partial class TextIndexObjectSearchControl : Toad.Controls.BaseUserControl
    {
        /// <summary>
        /// Set by the TextIndexTrl setter; it supplies the table owner, table name and connection
        /// that the search uses.
        /// </summary>
        private TextIndexTrl m_textIndexTrl;
        /// <summary>
        /// Stays null when no table in the schema matches the index's owner and name, and then the
        /// return checklist is left empty.
        /// </summary>
        private TableTrl m_tableTrl;
        
        public TextIndexObjectSearchControl()
        {
            InitializeComponent();
        }

        public TextIndexTrl TextIndexTrl
        {
            set
            {
                // A null value or an assignment in design mode leaves the control unchanged.
                if (value == null || Global.InDesignMode)
                    return;

                m_textIndexTrl = value;

                // Selecting index 0 replaces the designer's initial "Starts With" text with
                // "Contains".
                comboMatchType.Properties.Items.AddRange(new object[] { "Contains" });
                comboMatchType.SelectedIndex = 0;

                // Get TableTrl for Checklist
                string textIndexTableOwner = m_textIndexTrl.TextIndexData.TableOwner;
                string textIndexTableName = m_textIndexTrl.TextIndexData.TableName;

                // Get All Table objects info
                TableListTrl tableListTrl = new TableListTrl(m_textIndexTrl.Parser.Schema, m_textIndexTrl.Connection);
                foreach (TableTrl tableTrl in tableListTrl.GetTrls())
                {
                    // The owner comes from the parser's first Extra entry, and the owner and name
                    // must match exactly, case included.
                    string tableOwner = tableTrl.Parser.Extra[0].ToString();
                    string tableName = tableTrl.Parser.DatabaseObject;

                    if (textIndexTableOwner.Equals(tableOwner) && textIndexTableName.Equals(tableName))
                    {
                        m_tableTrl = tableTrl.Clone() as TableTrl;
                        // The first matching table wins and the scan stops.
                        break;
                    }
                }

                // Populate the Checklists
                if (m_tableTrl != null)
                {
                    foreach (ColumnTrl columnTrl in m_tableTrl.GetColumnTrls())
                    {
                        // Every column starts checked, so all columns are returned unless the user
                        // unchecks some.
                        checkedListBoxColumnReturn.Items.Add(columnTrl.Name, true);
                    }
                }

                // Each row's column_name becomes a search column, checked by default.
                SybaseShowTrl sy = (SybaseShowTrl)TextIndexTab.CreateColumnTrl(m_textIndexTrl, m_textIndexTrl.Connection);
                FastTable fastTable = sy.FastTable;
                foreach (FastRow rrfastRow in fastTable.Rows)
                {
                    string columnName = rrfastRow["column_name"].ToString();
                    checkedListBoxColumnSearch.Items.Add(columnName, true);
                }
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            string searchText = memoSearchText.Text;

            // Empty text raises an InformationException and nothing is queried.
            if (string.IsNullOrEmpty(searchText))
            {
                throw new InformationException("Search text can not be empty!");
            }

            bool hasOneChecked = false;
            foreach (CheckedListBoxItem checkedListBoxItem in checkedListBoxColumnSearch.Items)
            {
                if (checkedListBoxItem.CheckState == System.Windows.Forms.CheckState.Checked)
                {
                    hasOneChecked = true;
                    break;
                }
            }

            if (!hasOneChecked)
            {
                throw new InformationException("At least one column selecting");
            }

            // Generate and execute the query
            string sql = GenerateSQL();
            FastTable fastTable = new FastTable();
            Connection conn = (Connection)m_textIndexTrl.Connection;
            // The rows are filled into a new FastTable, and binding it replaces any earlier
            // results in the grid.
            conn.Adapter(sql).Fill(fastTable);

            toadGridControl.DataSource = fastTable;
        }

        private string GenerateSQL()
        {
            // Example: return columns id and title, search column body, table dbo.docs and text
            // it's give "select id, title from dbo.docs where  contains(body,'it''s')". Several
            // search columns are joined with or.
            StringBuilder sb = new StringBuilder();
            sb.Append("select ");

            foreach (CheckedListBoxItem checkedListBoxItem in checkedListBoxColumnReturn.Items)
            {
                if (checkedListBoxItem.CheckState == System.Windows.Forms.CheckState.Checked)
                {
                    sb.Append(checkedListBoxItem.Value);
                    sb.Append(", ");
                }
            }

            // remove last ", "
            sb.Remove(sb.Length - 2, 2);

            sb.Append(" from " + m_textIndexTrl.TextIndexData.TableOwner + "." + m_textIndexTrl.TextIndexData.TableName);

            // Doubling single quotes keeps the text inside the SQL string literal.
            string searchText = (memoSearchText.Text ?? string.Empty).Replace("'", "''");
            
            sb.Append(" where ");

            foreach (CheckedListBoxItem checkedListBoxItem in checkedListBoxColumnSearch.Items)
            {
                if (checkedListBoxItem.CheckState == System.Windows.Forms.CheckState.Checked)
                {
                    string columnName = checkedListBoxItem.Value as string;
 
                    sb.Append(" contains(" + columnName + ",'" + searchText + "') ");
                    sb.Append("or");
                }
            }

            // remove last "or"
            sb.Remove(sb.Length - 3, 3);

            return sb.ToString();
        }

        private string SelectedSearchAction()
        {
            // The result is null when nothing is selected.
            string selectedSearchAction = comboMatchType.SelectedItem as string;
            return selectedSearchAction;
        }
    }
}
