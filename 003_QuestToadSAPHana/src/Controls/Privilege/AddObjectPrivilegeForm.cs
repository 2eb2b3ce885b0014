/*
 * Shows a dialog where the user picks an object type and a schema, lists the matching database
 * objects in a grid, and hands back the rows the user selected. Assigning Trl fills both combos
 * from the connection's metadata. A change in either combo rebuilds the grid through
 * SetDataSource. Once the dialog closes, Result reads the selected grid rows. Trl must be assigned
 * before the combo values change, because SetDataSource reads Trl.Connection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using Quest.Common.Util.Extensions;
using Quest.FastData;
using Quest.Toad.Gui;
using Quest.Toad.SAPHana.Trl.SAPHana.Datatype;
using Quest.Toad.SAPHana.Trl.SAPHana.Function;
using Quest.Toad.SAPHana.Trl.SAPHana.Procedure;
using Quest.Toad.SAPHana.Trl.SAPHana.Scheme;
using Quest.Toad.SAPHana.Trl.SAPHana.Sequence;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Quest.Toad.SAPHana.Trl.SAPHana.View;
using Quest.Toad.SAPHana.Trl;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Controls.Privilege
{
    public partial class AddObjectPrivilegeForm : BaseDialogForm
    {
        /// <summary>
        /// Connection context taken from the Trl setter; the combos and SetDataSource all build
        /// their object lists from its Connection.
        /// </summary>
        ITrl _trl;

        public AddObjectPrivilegeForm()
        {
            InitializeComponent();
        }

        public ITrl Trl
        {
            get { return _trl; }
            // A null value is ignored, so the previous context and combo contents stay in place.
            set
            {
                if (value != null)
                {
                    _trl = value;
                    TypeListTrl type = new TypeListTrl(_trl.Connection.TypeTrlPath, _trl.Connection);
                    // Object types whose lowercased name is in this set are left out of the type
                    // combo; every other type from the connection's type list is offered.
                    trlcbType.Trl = new TrlCollection(type.GetTrls().Where(w => !w.Name.ToLower().In(new string[] { "indexes", "fulltext indexes", "roles", "users", "triggers", "languages", "synonyms", "statistics", "table types" })).ToArray());
                    trlcbSchema.Trl = new SchemaListTrl(_trl.Connection);
                }
            }
        }

        /// <summary>
        /// Returns an empty array when no row is selected. Because of the "as" cast, a selected row
        /// that is not a FastRow appears as a null entry.
        /// </summary>
        public FastRow[] Result
        {
            get
            {
                int[] rows = gridView1.GetSelectedRows();
                List<FastRow> fastRows = new List<FastRow>();
                if (rows != null)
                {
                    foreach (int row in rows)
                    {
                        fastRows.Add(gridView1.GetRow(row) as FastRow);
                    }
                }
                return fastRows.ToArray();
            }
        }

        private void trlcbType_EditValueChanged(object sender, System.EventArgs e)
        {
            // The schema row is hidden only when the type text is exactly "Schemas", because
            // schemas are not listed per schema.
            plSchema.Visible = !trlcbType.Text.Equals("Schemas");
            SetDataSource();
        }

        private void trlcbSchema_EditValueChanged(object sender, System.EventArgs e)
        {
            SetDataSource();
        }

        /// <summary>
        /// Builds a fresh two-column table on every call and replaces the grid's data source, so
        /// the previous listing is discarded. The type text is matched without regard to case. Any
        /// type not handled here leaves the grid empty.
        /// </summary>
        private void SetDataSource()
        {
            FastTable fastTable = new FastTable();
            fastTable.Columns.Add("Type", typeof(string));
            fastTable.Columns.Add("Name", typeof(string));
            if (trlcbType.Text.Equals("TABLES", System.StringComparison.InvariantCultureIgnoreCase))
            {
                TableListTrl tableListTrl = new TableListTrl(trlcbSchema.Text, Trl.Connection);
                foreach (ITrl trl in tableListTrl.GetTrls())
                {
                    // Names are shown as object(schema); for example, table ORDERS in schema SALES
                    // becomes "ORDERS(SALES)".
                    fastTable.AddRow(new object[] { "TABLE", trl.Name + "(" + trlcbSchema.Text + ")" });
                }
            }
            else if (trlcbType.Text.Equals("VIEWS", System.StringComparison.InvariantCultureIgnoreCase))
            {
                ViewListTrl viewListTrl = new ViewListTrl(trlcbSchema.Text, Trl.Connection);
                foreach (ITrl trl in viewListTrl.GetTrls())
                {
                    fastTable.AddRow(new object[] { "VIEW", trl.Name + "(" + trlcbSchema.Text + ")" });
                }
            }
            else if (trlcbType.Text.Equals("PROCEDURES", System.StringComparison.InvariantCultureIgnoreCase))
            {
                ProcedureListTrl procedureListTrl = new ProcedureListTrl(trlcbSchema.Text, Trl.Connection);
                foreach (ITrl trl in procedureListTrl.GetTrls())
                {
                    fastTable.AddRow(new object[] { "PROCEDURE", trl.Name + "(" + trlcbSchema.Text + ")" });
                }
            }
            else if (trlcbType.Text.Equals("FUNCTIONS", System.StringComparison.InvariantCultureIgnoreCase))
            {
                FunctionListTrl functionListTrl = new FunctionListTrl(trlcbSchema.Text, Trl.Connection);
                foreach (ITrl trl in functionListTrl.GetTrls())
                {
                    fastTable.AddRow(new object[] { "FUNCTION", trl.Name + "(" + trlcbSchema.Text + ")" });
                }
            }
            else if (trlcbType.Text.Equals("SEQUENCES", System.StringComparison.InvariantCultureIgnoreCase))
            {
                SequenceListTrl sequenceListTrl = new SequenceListTrl(trlcbSchema.Text, Trl.Connection);
                foreach (ITrl trl in sequenceListTrl.GetTrls())
                {
                    fastTable.AddRow(new object[] { "SEQUENCE", trl.Name + "(" + trlcbSchema.Text + ")" });
                }
            }
            else if (trlcbType.Text.Equals("SCHEMAS", System.StringComparison.InvariantCultureIgnoreCase))
            {
                // Lists every schema on the connection and ignores the schema combo, so the name
                // carries no schema suffix.
                SchemaListTrl trigger = new SchemaListTrl(Trl.Connection);
                foreach (ITrl trl in trigger.GetTrls())
                {
                    fastTable.AddRow(new object[] { "SCHEMA", trl.Name });
                }
            }
            else if (trlcbType.Text.Equals("TABLE TYPES", System.StringComparison.InvariantCultureIgnoreCase))
            {
                TableTypeListTrl tableTypeListTrl = new TableTypeListTrl(trlcbSchema.Text, Trl.Connection);
                foreach (ITrl trl in tableTypeListTrl.GetTrls())
                {
                    fastTable.AddRow(new object[] { "TABLE TYPE", trl.Name + "(" + trlcbSchema.Text + ")" });
                }
            }
            gridList.DataSource = fastTable;
        }


        private void name_EditValueChanged(object sender, System.EventArgs e)
        {
        }
    }
}
