/*
 * Provides a combo-box control that lists a table's primary and unique constraint names on DB2, or
 * its qualified index names on DB2 for z/OS, and a property bag that describes one constraint of a
 * table. Set Connection before calling RetrieveTableConstraints. That method records the schema
 * and table, queries the catalog that matches the connection type and fills the combo.
 * ConstraintName and ConstraintIndexName both read the same combo text, and each returns empty on
 * the other platform. ConstraintProperties takes the schema and table from a table TRL and can
 * load the comment from the catalog.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Collections;
using Quest.FastData;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad;
using Quest.Toad.ObjectFilter;
using Quest.Toad.DB2.Providers;
using Quest.Toad.Controls;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.Constraint;
using Quest.Toad.Controls.Helpers;

namespace Quest.Toad.DB2.Doe.Constraint
{
	
	#region SortOnFirstColumn
	public sealed class SortOnFirstColumn : IComparer
	{
		#region IComparer Members

		/// <summary>
		/// Both arguments are cast to DataRow, so any other type throws. Rows are ordered by the
		/// string form of column 0, and DBNull compares as an empty string.
		/// </summary>
		public int Compare(object x, object y)
		{
			DataRow _x = (DataRow)x;
			DataRow _y = (DataRow)y;
			return (_x[0].ToString().CompareTo(_y[0].ToString()));
		}
		#endregion
	}
    #endregion SortOnFirstColumn

	#region ConstraintOrIndexListControl
	
	/// <summary>
	/// Summary description for ConstraintOrIndexListControl.
	/// </summary>
	public sealed class ConstraintOrIndexListControl : Quest.Toad.Controls.BaseUserControl
	{
        /// <summary>
        /// One combo serves both the constraint-name and index-name properties.
        /// </summary>
        DevExpress.XtraEditors.ComboBoxEdit cbConstraintIndex;
		/// <summary>
		/// Assigned only by RetrieveTableConstraints, so it is null until the first call.
		/// </summary>
		string m_tableName;
		string m_tableSchema;
		private IConnection connection;

		public ConstraintOrIndexListControl()
		{
            InitializeComponent();
        }

		[System.ComponentModel.Browsable(false)]
		public IConnection Connection
		{
			get
			{
				return connection;
			}
			set
			{
				connection = value;
			}
		}

		[Description("Constraint Name")]
		[Category("Database")]
		public string ConstraintName
		{
			get
			{
				//constraint is not for zOS
				if (connection == null || connection.Type == "DB2ZOS") 
					return "";
				else 
					return cbConstraintIndex.Text;
			}
			set					
			{
				// Both setters write the same combo text whatever the connection type; only the
				// getters pick a platform.
				cbConstraintIndex.Text = value;
			} // set
		}

		
		[Description("Index Name")]
		[Category("Database")]			
		public string ConstraintIndexName
		{
			get
			{
				//index is not for windows
				if (connection == null || connection.Type != "DB2ZOS")
					return "";
				else 
					return cbConstraintIndex.Text;
			}
			set					
			{
				cbConstraintIndex.Text = value;
			} // set
		}

		[Description("Table Name")]
		[Category("Database")]		
		public string TableName
		{
			get
			{
				return m_tableName;
			}				
		}

		[Description("Table Schema")]
		[Category("Database")]			
		public string TableSchema
		{
			get
			{
				return m_tableSchema;
			}				
		}

		[Description("ComboBox Control")]			
		public DevExpress.XtraEditors.ComboBoxEdit ComboBoxControl
		{
			get
			{
				return cbConstraintIndex;
			}							
		}

		/// <summary>
		/// When the dialog box loads, the first entry is not selected automatically,
		/// since the control is going to be loaded with the current table schema and name.
		/// </summary>
		public void RetrieveTableConstraints(String TableSchema, String TableName, bool loading)
		{
			m_tableName = TableName;
			m_tableSchema = TableSchema;
            object[] objParams;

            // The items are rebuilt inside BeginUpdate/EndUpdate so the list is redrawn once.
            cbConstraintIndex.Properties.BeginUpdate();
			cbConstraintIndex.Properties.Items.Clear();
			// Clearing the text keeps a name from the previous table from surviving a table
			// change.
			cbConstraintIndex.Text = "";

			if (connection != null)
			{
				// The order matches the two placeholders in both queries: schema first, then
				// table.
				objParams = new Object [2] {TableSchema, TableName};
				string sql = null;
                IDbConnection conn = connection.DbWithoutTransaction();
                Connection.RollbackConnection(conn);
				try
				{
					// For any connection type other than DB2 or DB2ZOS, sql stays null and the
					// list stays empty.
					if (connection.Type == "DB2")
					{
						// TYPE 'P' and 'U' select primary-key and unique constraints; rtrim strips
						// padding from the name.
						sql = "SELECT SYSIBM.rtrim(CONSTNAME) as NAME from SYSCAT.TABCONST\r\n" +
							"                              WHERE (TYPE = 'P' OR TYPE = 'U') AND TABSCHEMA = ? AND TABNAME = ? \r\n" +
							"                              FOR FETCH ONLY WITH UR";
					}
					else if (connection.Type == "DB2ZOS")
					{
						// Returns the creator and the name of indexes with UNIQUERULE P, C or R,
						// so each entry can be shown qualified.
						sql = "SELECT i.CREATOR as SCHEMA, i.NAME\r\n" +
							"                            from SYSIBM.SYSINDEXES i LEFT OUTER JOIN SYSIBM.SYSTABCONST t\r\n" +
							"                              on i.TBCREATOR = t.TBCREATOR and i.TBNAME = t.TBNAME and\r\n" +
							"                                 i.CREATOR = t.IXOWNER and i.NAME = t.IXNAME \r\n" +
							"                             WHERE i.TBCREATOR = ? AND i.TBNAME = ? AND i.UNIQUERULE IN ('P', 'C', 'R')\r\n" +
							"                             FOR FETCH ONLY WITH UR";
					}

					if (!string.IsNullOrEmpty(sql))
					{
                        ITrlScheme trlScheme = Connection.Scheme;
					    FastTable ft = new FastTable();
						IFastDataAdapter dataAdapter = Connection.Adapter(sql, objParams);
						dataAdapter.Fill(ft);
						TrlUtil.SetBlankInsteadOfEmpty(ft);

						foreach (FastRow row in ft.Rows)
						{
							if (connection.Type == "DB2")
							{
                                cbConstraintIndex.Properties.Items.Add(row["NAME"].ToString());
							}
							else
							{
								string part = row["SCHEMA"].ToString().TrimEnd();
								string qualifiedName = trlScheme.NeedsQuoteInSql(Connection, part) ? DB2TrlParser.DoubleQuote(part) : part;
								qualifiedName += ".";
								part = row["NAME"].ToString().TrimEnd();
								qualifiedName += trlScheme.NeedsQuoteInSql(Connection, part) ? DB2TrlParser.DoubleQuote(part) : part;
								cbConstraintIndex.Properties.Items.Add(qualifiedName);
							}
						}
					}
				}
				catch (Exception)
				{}
				finally
				{
                    // Runs in finally so the connection is released even when the query fails.
                    // Errors are swallowed, which leaves the list empty or partly filled.
                    Connection.Release(conn);
                }
			} // if (connection != null)

			// A single entry is selected automatically only outside loading. That selection raises
			// SelectedIndexChanged and so ConstraintOrIndexChanged.
			if (cbConstraintIndex.Properties.Items.Count == 1 && !loading)
			{
				cbConstraintIndex.SelectedIndex = 0;
			}

            cbConstraintIndex.Properties.EndUpdate();
        }

		[Browsable(true)]
		public event System.EventHandler ConstraintOrIndexChanged
		{
			// Handlers attach directly to the combo's SelectedIndexChanged, so the sender they
			// receive is the combo, not this control.
			add
			{
                cbConstraintIndex.SelectedIndexChanged += value;
			} 
			remove
			{
				cbConstraintIndex.SelectedIndexChanged -= value;
			}
		}
		
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConstraintOrIndexListControl));
            this.cbConstraintIndex = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cbConstraintIndex.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cbConstraintIndex
            // 
            resources.ApplyResources(this.cbConstraintIndex, "cbConstraintIndex");
            this.helpTopicProvider.SetHelpFile(this.cbConstraintIndex, resources.GetString("cbConstraintIndex.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this.cbConstraintIndex, resources.GetString("cbConstraintIndex.HelpTopic"));
            this.cbConstraintIndex.Name = "cbConstraintIndex";
            this.cbConstraintIndex.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbConstraintIndex.Properties.Buttons"))))});
            this.cbConstraintIndex.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // ConstraintOrIndexListControl
            // 
            this.Controls.Add(this.cbConstraintIndex);
            this.helpTopicProvider.SetHelpFile(this, resources.GetString("$this.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this, resources.GetString("$this.HelpTopic"));
            this.Name = "ConstraintOrIndexListControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.cbConstraintIndex.Properties)).EndInit();
            this.ResumeLayout(false);

        }

    }
	#endregion

	#region Constraint
	/// <summary>
	/// Hides the TRLs and table fields from the property grid and shows Name and Comment in that
	/// order.
	/// </summary>
	public class ConstraintProperties: BaseObjectProperties
	{
		#region Private properties
		protected ITrl tableTrl = null;
		protected ITrl constraintTrl = null;

		protected string tableSchema;
		protected string tableName;
		protected string serializationType;
		
		protected string name = string.Empty;
		protected string comment = string.Empty;
        #endregion //Private properties

        #region Constructors
        /// <summary>
        /// Leaves both TRLs, the schema and the table null, while name and comment stay empty
        /// strings.
        /// </summary>
        public ConstraintProperties()
		{
        }

		public ConstraintProperties(ITrl tableTrl)
		{
			this.tableTrl = tableTrl;
			
			// The schema and table come from parsing the table TRL, not from a catalog query.
			TrlParser parser = new TrlParser(tableTrl);
			tableSchema = parser.Schema;
			tableName = parser.DatabaseObject;
        }

		/// <summary>
		/// Chains to the table constructor first, so the schema and table are set before the
		/// constraint is read.
		/// </summary>
		public ConstraintProperties(ITrl tableTrl, ConstraintTrl constraintTrl) :
			this(tableTrl)
		{
			this.constraintTrl = constraintTrl;

			TrlParser parser = new TrlParser(constraintTrl);
			ConstraintPropertiesTrl constraintPropertiesTrl = 
				new ConstraintPropertiesTrl(constraintTrl.Location, parser.Schema, parser.DatabaseObject, constraintTrl.Connection);
			// The name is taken from constraintTrl.Name rather than from the parsed object name.
			name = constraintTrl.Name;

			FastTable ft = constraintPropertiesTrl.FastTable;
			// The comment stays empty when the catalog returns no rows or no COMMENT column.
			if (ft.Rows.Count > 0)
			{
				if (ft.Columns.Contains("COMMENT"))
				{
					comment = ft.Rows[0]["COMMENT"].ToString();
				}
			}
		}

		/// <summary>
		/// Uses the given name and comment without any catalog lookup, and constraintTrl stays
		/// null.
		/// </summary>
		public ConstraintProperties(ITrl tableTrl, String name, String comment) :
			this(tableTrl)
		{
			this.name = name;
			this.comment = comment;
        }
        #endregion //Constructors

        #region Public properties
        /// <summary>
        /// No constructor here sets this value, so it is null until assigned.
        /// </summary>
        [Browsable(false)]
        public string SerializationType
		{
			get
			{
				return serializationType;
			}
			set
			{
				serializationType = value;
			}
		}

		[Browsable(false)]
		public ITrl Table
		{
			get
			{
				return tableTrl;
			}
		}

		/// <summary>
		/// Non-null only when the object was built with a ConstraintTrl.
		/// </summary>
		[Browsable(false)]
		public ITrl Constraint
		{
			get
			{
				return constraintTrl;
			}
		}

		[GlobalizedName("Comment")]
		[GlobalizedCategory(" General")]
		[PropertyOrder(2)]
		[Description("Constraint Comment")]
		public string Comment
		{
			get	
			{
				return comment;
			}
			set
			{
				comment = value;
			}
		} // Comment

		[Browsable(false)]
		public string TableName
		{
			get	
			{
				return tableName;
			}
			// Setting this does not update tableTrl, so the two can disagree.
			set	
			{
				tableName = value;
			}
		} // TableName

		[Browsable(false)]
		public string TableSchema
		{
			get	
			{
				return tableSchema;
			}
			set	
			{
				tableSchema = value;
			}
		} // TableSchema

		[GlobalizedName("Name")]
		[GlobalizedCategory(" General")]
		[PropertyOrder(1)]
		[Description("Constraint Name")]
		public string Name
		{
			get	
			{
				return name;
			}
			set	
			{
				name = value;
			}
		} // Name
        #endregion //Public properties
    }
	#endregion
}
