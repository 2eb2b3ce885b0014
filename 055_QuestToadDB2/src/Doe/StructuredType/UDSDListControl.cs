/*
 * Fills a DB2 editor combo box with type entries read through a connection's type tree, and raises
 * SelectedTypeChanged when the choice changes. RetrieveTypes picks a list source by TypeTypes and
 * clears the combo. It can add a blank first entry, then adds each returned entry wrapped so the
 * combo shows its Name, skipping excluded names. The selection handler is detached while the list
 * is rebuilt and reattached afterwards, so selecting index 0 raises the event once through a
 * direct call. SelectedTypeTrl returns the wrapped entry, or null for the blank entry, no
 * selection or a disabled combo.
 */
using System;
using System.ComponentModel;
using Quest.Toad.Controls;
namespace Quest.Toad.DB2.Doe.StructuredType
{
    using Db;
    using Quest.Toad.Trl;
	using Trl.BuiltinType;
	using Trl.DistinctType ;
	using Trl.StructuredType ;

    /// <summary>
    /// Combo box listing built-in, distinct or structured types.
    /// </summary>
    public sealed class UDSDListControl : BaseUserControl
    {
        public DevExpress.XtraEditors.ComboBoxEdit CmbTypes;
        /// <summary>
        /// Skipped only in BuiltinForRefUsing mode, compared case-sensitively.
        /// </summary>
        private readonly string[] notForRefUsing = { "LONG VARCHAR", "LONG VARGRAPHIC", "BLOB", "CLOB", "DBCLOB", "DATALINK" };

        /// <summary>
        /// When true, RetrieveTypes puts an empty string first, which SelectedTypeTrl maps to null.
        /// </summary>
        private bool m_isContainEmptyType=true;

        private string m_targetSchema=string.Empty;

        /// <summary>
        /// Skipped in every mode and compared case-insensitively; it can be replaced through
        /// ExcludedTypesList.
        /// </summary>
        private string[] m_excludedTypesList = { "BOOLEAN","REFERENCE","LONG VARCHAR","LONG VARGRAPHIC", "XML"};

        #region TypeTypes
        public enum TypeTypes
        {
            BuiltIn, UDDistinct, UDStructured ,BuiltinForRefUsing
        }
        #endregion

        /// <summary>
        /// Lets the combo display the entry's Name through ToString while keeping the entry itself
        /// for SelectedTypeTrl.
        /// </summary>
        private sealed class TrlWrapper
		{
			private readonly ITrl m_trl ;

			public TrlWrapper( ITrl trl )
			{
				m_trl = trl ;
			}

			public override string ToString()
			{
				return m_trl.Name ;
			}

			// Access

			public ITrl Trl
			{
				get
				{
					return m_trl ;
				}
			}
		}

        /// <summary>
        /// Key under which handlers are stored in the control's Events list.
        /// </summary>
        private static readonly object selectedTypeChangedEvent = new object() ;

        public delegate void SelectedTypeChangedEventHandler( object sender ) ;

        public event SelectedTypeChangedEventHandler SelectedTypeChanged
		{
			add
			{
				Events.AddHandler(selectedTypeChangedEvent, value) ;
			}

			remove
			{
				Events.RemoveHandler(selectedTypeChangedEvent, value) ;
			}
		}

        public UDSDListControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Uses string.Equals, an exact case-sensitive match, so "clob" is not matched by "CLOB".
        /// </summary>
        private bool IsNotForRefUsing(string typeName)
        {
            foreach (string notForRefUsing1 in notForRefUsing)
            {
                if (typeName.Equals(notForRefUsing1)) return true;
            }
            return false;
        }

        

        private void InitializeComponent()
        {
            this.CmbTypes = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.CmbTypes.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // CmbTypes
            // 
            this.CmbTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CmbTypes.EditValue = "";
            this.CmbTypes.Location = new System.Drawing.Point(0, 0);
            this.CmbTypes.Name = "CmbTypes";
            this.CmbTypes.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.CmbTypes.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.CmbTypes.Size = new System.Drawing.Size(350, 22);
            this.CmbTypes.TabIndex = 0;
            this.CmbTypes.SelectedIndexChanged += new System.EventHandler(this.CmbTypes_SelectedIndexChanged);
            // 
            // UDSDListControl
            // 
            this.Controls.Add(this.CmbTypes);
            this.Name = "UDSDListControl";
            this.Size = new System.Drawing.Size(350, 26);
            ((System.ComponentModel.ISupportInitialize)(this.CmbTypes.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Handlers receive the control itself as sender.
        /// </summary>
        private void OnSelectedTypeChanged()
		{
			SelectedTypeChangedEventHandler eh = (SelectedTypeChangedEventHandler)(base.Events[selectedTypeChangedEvent]) ;
			if ( eh != null ) eh(this) ;
		}

        #region Методы
        public void RetrieveTypes(IConnection conn, string schema, TypeTypes typeType)
        {
            // Detached so that clearing and refilling the items below does not raise
            // SelectedTypeChanged; it is reattached before returning.
            CmbTypes.SelectedIndexChanged -= CmbTypes_SelectedIndexChanged;
            // A schema of only trailing spaces, such as "   ", trims to empty and is then kept as
            // given; "ADMIN  " becomes "ADMIN".
            m_targetSchema = schema.TrimEnd();
            if (m_targetSchema.Length == 0 && schema.Length != 0)
            {
                m_targetSchema = schema;
            }
            // Without a connection the schema is still stored, but the list keeps its previous
            // items.
            if (conn == null)
            {
                CmbTypes.SelectedIndexChanged += CmbTypes_SelectedIndexChanged;
                return;
            }
            ITrl rootTrl = conn.TypeTrl;
            SqlTrl trl;
            switch (typeType)
            {
                case TypeTypes.BuiltIn:
                case TypeTypes.BuiltinForRefUsing:
                    // The built-in list does not use the schema; its location ends in a fixed
                    // placeholder segment.
                    string trlLocation = rootTrl.Location + "BUILTINTYPE/QUEST_SCHEMA_PLACE_HOLDER";
                    TrlParser parser = new TrlParser(trlLocation);
                    trl = (SqlTrl) new BuiltinTypeListTrl(trlLocation, parser, conn);
                    break;
                case TypeTypes.UDDistinct:
                    // An empty schema is passed as the literal "<not existing schema>" instead of
                    // an empty name.
                    trl = new DistinctTypeListTrl(conn, m_targetSchema == String.Empty ? "<not existing schema>" : m_targetSchema);
                    break;
                case TypeTypes.UDStructured:
                    string trlStructuredLocation = rootTrl.Location + "STRUCTUREDTYPE";
                    // The schema is encoded by TrlParser.Encode before it is appended as a path
                    // segment.
                    trlStructuredLocation = trlStructuredLocation + "/" + TrlParser.Encode(m_targetSchema);
                    TrlParser parser2 = new TrlParser(trlStructuredLocation);
                    trl = (SqlTrl) new StructuredTypeListTrl(trlStructuredLocation, parser2, conn);
                    break;
                default:
                    trl = (SqlTrl) null;
                    break;
            }
            // Вывод полученных объектов
            CmbTypes.Text = String.Empty;
            CmbTypes.Properties.Items.Clear();
            if (m_isContainEmptyType)
            {
                CmbTypes.Properties.Items.Add(String.Empty);
            }

            foreach (ITrl item in trl.GetTrls())
            {
                // In BuiltinForRefUsing mode an entry named "CLOB" is dropped here, before the
                // general exclusion check.
                if ((typeType == TypeTypes.BuiltinForRefUsing) && (IsNotForRefUsing(item.Name)))
                {
                    continue;
                }

                var toShow = true;
                foreach (string type in m_excludedTypesList)
                {
                    // Case-insensitive comparison: an entry named "xml" matches "XML" and is
                    // hidden.
                    if (String.Compare(type, item.Name, true) != 0) continue;
                    toShow = false;
                    break;
                }

                if (toShow)
                {
                    CmbTypes.Properties.Items.Add(new TrlWrapper(item));
                }
            }
            // With the blank entry on, Count is at least 1 and the blank is selected. Otherwise
            // the first type is selected, and an empty result selects nothing and raises no event.
            if (CmbTypes.Properties.Items.Count > 0)
            {
                CmbTypes.SelectedIndex = 0;
                CmbTypes_SelectedIndexChanged(CmbTypes, EventArgs.Empty);
            }
            CmbTypes.SelectedIndexChanged += CmbTypes_SelectedIndexChanged;
        }
        #endregion
        #region Обработчики событий
        private void CmbTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnSelectedTypeChanged();
        }
        #endregion

        #region Свойства

        /// <summary>
        /// Reads and writes the combo's Text, which for a wrapped entry is its Name.
        /// </summary>
        public string SelectedType
        {
            set { CmbTypes.Text = value; }
            get { return CmbTypes.Text; }
        }

        public ITrl SelectedTypeTrl
        {
            get
            {
                // The blank entry is stored as a string, so it yields null, just as no selection
                // does.
                if (CmbTypes.SelectedItem is string || CmbTypes.SelectedItem == null) return null;
                if (!CmbTypes.Enabled) return null;
                // With no selection (index -1) SelectedItem is null and null is returned above.
                return (CmbTypes.SelectedItem as TrlWrapper).Trl;
            }
        }

        /// <summary>
        /// Takes effect on the next RetrieveTypes call.
        /// </summary>
        public bool IsContainEmptyType
        {
            set { m_isContainEmptyType = value; }
            get { return m_isContainEmptyType; }
        }

        public string TargetSchema
        {
            get { return m_targetSchema; }
        }

        

        [Browsable(true)]
        public string[] ExcludedTypesList
        {
            get { return m_excludedTypesList; }
            set { m_excludedTypesList = value; }
        }

        /// <summary>
        /// The raw combo index, which counts the blank entry as 0 when IsContainEmptyType is true.
        /// </summary>
        public int SelectedIndexType
        {
            set { CmbTypes.SelectedIndex = value; }
            get { return CmbTypes.SelectedIndex; }
        }
        #endregion
    }
    
}
