using System.Windows.Forms;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe.StructuredType
{
    /// <summary>Picks a type by schema and name; OnTypeChanged tells when the choice changes.</summary>
    public class SelectSchemaTypeControl : BaseUserControl
    {
        public delegate void OnChangeTypeEventHandler(object sender);

        private readonly TextBox textSchema;
        private readonly TextBox textType;

        public SelectSchemaTypeControl()
        {
            textType = new TextBox { Dock = DockStyle.Top };
            textSchema = new TextBox { Dock = DockStyle.Top };
            Controls.Add(textType);
            Controls.Add(textSchema);
            textSchema.TextChanged += (s, e) => OnTypeChanged?.Invoke(this);
            textType.TextChanged += (s, e) => OnTypeChanged?.Invoke(this);
        }

        public event OnChangeTypeEventHandler OnTypeChanged;

        public IConnection Connection { get; set; }

        /// <summary>Which user-defined types are listed (distinct or structured).</summary>
        public UDSDListControl.TypeTypes FilledType { get; set; }

        /// <summary>Whether only structured types that can hold the edited type are offered.</summary>
        public bool IsCheckStructuredTypes { get; set; }

        /// <summary>Whether the choice may be cleared.</summary>
        public bool IsCanDelete { get; set; }

        /// <summary>The chosen type as schema.name (or the separator alone when nothing is chosen).</summary>
        public string FullTypeName
        {
            get { return TypeSchema + "." + TypeName; }
            set
            {
                string fullName = value ?? string.Empty;
                int dot = fullName.IndexOf('.');
                TypeSchema = dot < 0 ? string.Empty : fullName.Substring(0, dot);
                TypeName = dot < 0 ? fullName : fullName.Substring(dot + 1);
            }
        }

        private ITrl selectedTypeTrl;

        /// <summary>The chosen type's node; setting it shows its schema and name.</summary>
        public ITrl SelectedTypeTrl
        {
            get { return selectedTypeTrl; }
            set
            {
                selectedTypeTrl = value;
                TypeSchema = value == null || value.Parser == null ? string.Empty : value.Parser.Schema;
                TypeName = value == null ? string.Empty : value.Name;
            }
        }

        public string TypeSchema
        {
            get { return textSchema.Text; }
            set { textSchema.Text = value; }
        }

        public string TypeName
        {
            get { return textType.Text; }
            set { textType.Text = value; }
        }
    }
}
