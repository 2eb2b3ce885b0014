// The hub client's own code, missing from the sources; written from its callers.
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Db;

namespace Quest.Toad.CloudDB.Publishing
{
    /// <summary>Picks the hub database an object is published to (the user's own by default).</summary>
    public class DestinationSchemaForm : Form
    {
        private readonly ComboBox schemas = new ComboBox { Dock = DockStyle.Top };

        public DestinationSchemaForm(string defaultSchema, IConnection connection)
        {
            Text = "Destination schema";
            Width = 360;
            Height = 140;
            StartPosition = FormStartPosition.CenterParent;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(schemas);
            Controls.Add(ok);
            AcceptButton = ok;
            if (connection != null)
                using (IDataReader reader = connection.Query("SELECT DISTINCT database_name FROM hub_information_schema.hub_objects ORDER BY database_name"))
                    while (reader.Read()) schemas.Items.Add(reader.GetString(0));
            schemas.Text = defaultSchema;
        }

        public string CustomSchemaName { get { return schemas.Text; } }
    }
}
