/*
 * Holds the editable settings of a database view for a property grid and turns them into a CREATE
 * VIEW script followed by COMMENT statements. For an existing view the constructor reads the query
 * text, column names, comments and the read-only or check option from metadata objects. It then
 * copies each value into an "Orig" field so that ChangesFound can compare later edits with the
 * loaded state. Column names can also be derived through LoadColumnAliases, either from the
 * query's result schema or from an object type's attributes, and the result is cached against the
 * inputs that produced it. HarmonizeColumnComments fits the comment table to the current column
 * list, and GetCreateSQL builds statements from all fields.
 */
using System;
using System.ComponentModel;
using System.Web.UI.Design;
using System.Collections;
using System.Linq;
using System.Text;
using Quest.FastData;
using Quest.Toad.Oracle.Trl;
using Quest.Toad.Oracle.Trl.Views;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Doe.View
{
	public sealed class ViewAttributes : GlobalizedObject
	{
		# region Properties
		/// <summary>
		/// Properties marked Browsable(false) are hidden from the grid; only the five in the View
		/// Attributes category are shown, in PropertyOrder sequence.
		/// </summary>
		[Browsable(false)]
		public ITrl ITrl
		{
			get
			{
				return _itrl;
			}
		}

		[Browsable(false)]
		public bool NewView
		{
			get
			{
				return _newView;
			}
		}

		[Browsable(false)]
		public System.Collections.ArrayList ColumnAliases
		{
			get
			{
				return _columnAliases;
			}
			set
			{
				_columnAliases = value;
			}
		}

		[Browsable(false)]
		public FastTable ColumnComments
		{
			get
			{
				return _columnComments;
			}
			set
			{
				_columnComments = value;
			}
		}

		[Browsable(false)]
		public string ViewOwner
		{
			get
			{
				return _viewOwner;
			}
			set
			{
				_viewOwner = value;
			}
		}

		[Browsable(false)]
		public string ViewName
		{
			get
			{
				return _viewName;
			}
			set
			{
				_viewName = value;
			}
		}

		[Browsable(false)]
		public string ViewQueryText
		{
			get
			{
				return _viewQueryText;
			}
			set
			{
				_viewQueryText = value;
			}
		}

		[Browsable(false)]
		public bool ObjectIdentifier
		{
			get
			{
				return _objectIdentifier;
			}
			set
			{
				_objectIdentifier = value;
			}
		}

		[Browsable(false)]
		public string TypeOwner
		{
			get
			{
				return _typeOwner;
			}
			set
			{
				_typeOwner = value;
			}
		}

		[Browsable(false)]
		public string TypeName
		{
			get
			{
				return _typeName;
			}
			set
			{
				_typeName = value;
			}
		}

		[Browsable(false)]
		public string Under
		{
			get
			{
				return _under;
			}
			set
			{
				_under = value;
			}
		}

		[Browsable(false)]
		public string Comment
		{
			get
			{
				return _viewComment;
			}
			set
			{
				_viewComment = value;
			}
		}

		[GlobalizedCategory("View Attributes")]
		[GlobalizedName("Use Force Option")]
		[PropertyOrder(0)]
		[DefaultValue(false)]
		public bool Force
		{
			get
			{
				return _force;
			}
			set
			{
				_force = value;
				// Each grid-visible setter raises OnPropertiesUpdated with null arguments so that
				// subscribers learn of the edit.
				OnPropertiesUpdated(this, null);
			}
		}

		[GlobalizedCategory("View Attributes")]
		[GlobalizedName("With")]
		[PropertyOrder(1)]
		[PropertyChange(true)]
		[DefaultValue(false)]
		public bool With
		{
			get
			{
				return _with;
			}
			set
			{
				_with = value;
				OnPropertiesUpdated(this, null);
			}
		}

		[GlobalizedCategory("View Attributes")]
		[GlobalizedName("Read Only")]
		[PropertyOrder(2)]
		[PropertyChange(true)]
		public bool WithReadOnly
		{
			get
			{
				return _withReadOnly;
			}
			set
			{
				_withReadOnly = value;
				// The two options are kept opposite: setting WithReadOnly to false turns
				// WithCheckOption on, and the reverse setter below does the same.
				_withCheckOption = !_withReadOnly;
				OnPropertiesUpdated(this, null);
			}
		}

		[GlobalizedCategory("View Attributes")]
		[GlobalizedName("Check Option")]
		[PropertyOrder(3)]
		[PropertyChange(true)]
		public bool WithCheckOption
		{
			get
			{
				return _withCheckOption;
			}
			set
			{
				_withCheckOption = value;
				_withReadOnly = !_withCheckOption;
				OnPropertiesUpdated(this, null);
			}
		}

		[GlobalizedCategory("View Attributes")]
		[GlobalizedName("Check Constraint Name")]
		[PropertyOrder(4)]
		public string CheckConstraintName
		{
			get
			{
				return _checkConstraintName;
			}
			set
			{
				_checkConstraintName = value;
				OnPropertiesUpdated(this, null);
			}
		}
		# endregion Properties

		# region CtrDetr
		/// <summary>
		/// For a new view only the owner is filled from the parser; every other field keeps its
		/// default (empty strings, With false, WithReadOnly true). For an existing view, _itrl must
		/// be a ViewTrl because of the casts below.
		/// </summary>
		public ViewAttributes(ITrl itrl, bool newView)
		{
			_itrl = itrl;
			_newView = newView;

			TrlParser oTrlParser = new TrlParser(_itrl);

			// Created in both cases, but its table is read only in the existing-view branch.
			ViewAttributesTrl viewAttributesTrl = new ViewAttributesTrl(ITrl.Location + "/ViewAttributesTrl", ITrl.Connection);

			_viewOwner = oTrlParser.Schema;

			if (!_newView)
			{
				_viewName = ((ViewTrl)_itrl).Name;

				ViewQueryTextTrl vqt = new ViewQueryTextTrl(((ViewTrl)_itrl).Location + "/ViewQueryTextTrl", ((ViewTrl)_itrl).Connection);

				// The first cell of the first row holds the query; ParseToString turns a null cell
				// into "". The trailing clauses are removed case-insensitively because they are
				// held in the With flags and re-added by GetCreateView, so they would otherwise
				// appear twice.
				ViewQueryText = ParseToString(vqt.FastTable.Rows[0][0]).Trim();
				ViewQueryText = CutTailIfEqual(ViewQueryText, "WITH READ ONLY");
				ViewQueryText = CutTailIfEqual(ViewQueryText, "WITH CHECK OPTION");

				if (ColumnAliases == null)
				{
					ColumnAliases = new System.Collections.ArrayList();
				}
				else
				{
					ColumnAliases.Clear();
				}

				TableCommentTrl tableCommentTrl = new TableCommentTrl(oTrlParser.ToString(), itrl.Connection);
				Comment = tableCommentTrl.Comment;
				ColumnAliases = ReadColumnAliases();
				ColumnComments = ReadColumnComments();

				// Quoting happens after all metadata reads, and the quoted names are what
				// GetCreateView writes as owner.name.
				ViewName = Utils.DoeUtils.QuoteSql(ViewName);
				ViewOwner = Utils.DoeUtils.QuoteSql(ViewOwner);

				// Strips trailing semicolons and line feeds and removes every carriage return,
				// e.g. "select * from t;" becomes "select * from t".
				ViewQueryText = ViewQueryText.TrimEnd(new char[] { (char)';', (char)'\n' }).Replace("\r", "");

				// Snapshots are taken after normalisation, so ChangesFound compares against the
				// cleaned text. The type and under fields are still "" at this point.
				_viewQueryTextOrig = _viewQueryText;
				_typeOwnerOrig = _typeOwner;
				_typeNameOrig = _typeName;
				_underOrig = _under;

				_columnAliasesOrig = new ArrayList();

				if (_columnAliases != null && _columnAliases.Count > 0)
				{
					// The ArrayList is cloned so that later Add or Remove calls on _columnAliases
					// leave the snapshot list unchanged.
					_columnAliasesOrig = (ArrayList)_columnAliases.Clone();
				}

				if (_columnComments != null && _columnComments.Rows != null && _columnComments.Rows.Count > 0)
				{
					_columnCommentsOrig = _columnComments.Copy();
				}
				else
				{
					// An empty comment table is stored as null, which ChangesFound counts as zero
					// rows, just like an empty table.
					_columnCommentsOrig = null;
				}

				_viewCommentOrig = _viewComment;
				_forceOrig = _force;
				_withOrig = _with;

				Quest.FastData.FastTable OraFT = viewAttributesTrl.FastTable;
				// Column 1 of the first row selects the clause. "V" means check option, with its
				// constraint name in column 0, and "O" means read only. Any other value, or no
				// row, leaves the defaults.
				if (OraFT != null && OraFT.Rows.Count != 0)
				{
					Quest.FastData.FastRow row = OraFT.Rows[0];
					string rdOrChk = row[1] as string;
					if (rdOrChk.Equals("V"))
					{
						_withCheckOption = true;
						_withReadOnly = false;
						_checkConstraintName = (string)row[0];
						_with = true;
					}
					else if (rdOrChk.Equals("O"))
					{
						_withReadOnly = true;
						_withCheckOption = false;
						_with = true;
					}
				}

				// Taken again after the option row has been read, so a freshly loaded view reports
				// no change.
				_withOrig = _with;
				_withReadOnlyOrig = _withReadOnly;
				_withCheckOptionOrig = _withCheckOption;
				_checkConstraintNameOrig = _checkConstraintName;
			}
		}
		# endregion CtrDetr

		private bool _newView = false;
		private ITrl _itrl;
		private string _viewOwner = "";
		private string _viewName = "";
		private string _viewQueryText = "";
		private bool _objectIdentifier = false;
		private string _typeOwner = "";
		private string _typeName = "";
		private string _under = "";
		private string _viewComment = "";
		private bool _force = false;
		private bool _with = false;
		/// <summary>
		/// Defaults to true, so when With is switched on for a new view, read only is the initial
		/// choice.
		/// </summary>
		private bool _withReadOnly = true;
		private bool _withCheckOption = false;
		private string _checkConstraintName = "";
		private System.Collections.ArrayList _columnAliases;
		private FastTable _columnComments;
		/// <summary>
		/// Result of the last LoadColumnAliasesHard call, reused while the fields it was computed
		/// from are unchanged.
		/// </summary>
		private System.Collections.ArrayList _columnAliasesLastLoaded;

		/// <summary>
		/// Values of the query text, object identifier flag, type owner, type name and under that
		/// produced _columnAliasesLastLoaded.
		/// </summary>
		private string _sqlText2 = "";
		private bool _objectIdentifier2 = false;
		private string _typeOwner2 = "";
		private string _typeName2 = "";
		private string _under2 = "";

		/// <summary>
		/// Values captured by the constructor for an existing view; ChangesFound compares the live
		/// fields against them.
		/// </summary>
		private string _viewQueryTextOrig = "";
		private string _typeOwnerOrig = "";
		private string _typeNameOrig = "";
		private string _underOrig = "";
		private System.Collections.ArrayList _columnAliasesOrig;
		private FastTable _columnCommentsOrig;
		private string _viewCommentOrig = "";
		private bool _forceOrig = false;
		private bool _withOrig = false;
		private bool _withReadOnlyOrig = true;
		private bool _withCheckOptionOrig = false;
		private string _checkConstraintNameOrig = "";

		/// <summary>
		/// Replaces any edited comments with the ones stored in metadata; a new view has nothing to
		/// read, so nothing happens.
		/// </summary>
		public void ReReadColumnComments()
		{
			if (!_newView)
			{
				ColumnComments = ReadColumnComments();
			}
		}

		/// <summary>
		/// Rebuilds the comment table with one row per current column, numbering IDs from 1 and
		/// carrying over a comment when a name matches case-insensitively (the first match wins).
		/// Example: columns [A, B] and existing row (b, "x") give (1, A, "") and (2, B, "x"). If no
		/// columns can be found, the table is left untouched.
		/// </summary>
		public void HarmonizeColumnComments()
		{
			System.Collections.ArrayList cols = _columnAliases;

			if (_columnAliases == null || _columnAliases.Count < 1)
			{
				cols = LoadColumnAliases();
			}

			if (cols != null && cols.Count > 0)
			{
				FastColumn column1 = new FastColumn("COLUMN_ID", typeof(string));
				FastColumn column2 = new FastColumn("COLUMN_NAME", typeof(string));
				FastColumn column3 = new FastColumn("COLUMN_COMMENT", typeof(string));

				FastTable HarFT = new FastTable();
				HarFT.Columns.Add(column1);
				HarFT.Columns.Add(column2);
				HarFT.Columns.Add(column3);

				// With no existing comments, ColumnComments is first filled with empty comments,
				// and a fresh empty table is prepared for the loop below, so every resulting
				// comment is "".
				if (ColumnComments == null || ColumnComments.Rows.Count < 1)
				{
					for (int loop1 = 0; loop1 < cols.Count; loop1++)
					{
						HarFT.AddRowAccepted(new Object[] {(loop1 + 1).ToString(), cols[loop1], string.Empty });
					}

					ColumnComments = HarFT;

					HarFT = new FastTable();
					column1 = new FastColumn("COLUMN_ID", typeof(string));
					column2 = new FastColumn("COLUMN_NAME", typeof(string));
					column3 = new FastColumn("COLUMN_COMMENT", typeof(string));

					HarFT.Columns.Add(column1);
					HarFT.Columns.Add(column2);
					HarFT.Columns.Add(column3);
				}

				for (int loop1 = 0; loop1 < cols.Count; loop1++)
				{
					FastRow row1 = HarFT.AddRowEmpty();
					row1["COLUMN_ID"] = (loop1 + 1).ToString();

					string colNameLoop1 = cols[loop1].ToString();
					row1["COLUMN_NAME"] = colNameLoop1;
					row1["COLUMN_COMMENT"] = "";

					if (_columnComments != null)
					{
						foreach (Quest.FastData.FastRow row2 in _columnComments.Rows)
						{
							if (string.Compare(row2["COLUMN_NAME"].ToString(), colNameLoop1, true) == 0)
							{
								row1["COLUMN_COMMENT"] = row2["COLUMN_COMMENT"];
								break;
							}
						}
					}
				}

				_columnComments = HarFT;
			}
		}

		/// <summary>
		/// Reloads when any input differs from the cached ones, or when the cache is empty, so an
		/// empty result is fetched again on each call. It returns a new list holding the cached
		/// items, so callers can change that list without touching the cache.
		/// </summary>
		public System.Collections.ArrayList LoadColumnAliases()
		{
			System.Collections.ArrayList cols = new System.Collections.ArrayList();

			if ((_sqlText2 != _viewQueryText) ||
					(_objectIdentifier2 != _objectIdentifier) ||
					(_typeOwner2 != _typeOwner) ||
					(_typeName2 != _typeName) ||
					(_under2 != _under))
			{
				_sqlText2 = _viewQueryText;
				_objectIdentifier2 = _objectIdentifier;
				_typeOwner2 = _typeOwner;
				_typeName2 = _typeName;
				_under2 = _under;

				_columnAliasesLastLoaded = LoadColumnAliasesHard();
			}

			if (_columnAliasesLastLoaded == null || _columnAliasesLastLoaded.Count < 1)
			{
				_columnAliasesLastLoaded = LoadColumnAliasesHard();
			}

			if (_columnAliasesLastLoaded != null)
			{
				for (int loop1 = 0; loop1 < _columnAliasesLastLoaded.Count; loop1++)
				{
					cols.Add(_columnAliasesLastLoaded[loop1]);
				}
			}

			return cols;
		}

		/// <summary>
		/// For an object view without a super view, reads the attribute names of
		/// TypeOwner.TypeName. With _under set, it returns an empty list. Otherwise it asks the
		/// adapter for the schema of the query text and takes the column names of the first table.
		/// </summary>
		private System.Collections.ArrayList LoadColumnAliasesHard()
		{
			System.Collections.ArrayList cols = new System.Collections.ArrayList();

			if (_objectIdentifier)
			{
				if (string.IsNullOrEmpty(_under))
				{
					TrlParser oTrlParser = new TrlParser(_itrl.Connection.TypeTrl);

					oTrlParser.Schema = _typeOwner;
					oTrlParser.DatabaseObject = _typeName;

					SelectViewAttributesTrl viewAttributesTrl = new SelectViewAttributesTrl(oTrlParser.ToString() + "/" + _typeOwner + "/" + _typeName + "/SelectViewAttributesTrl", _itrl.Connection);

					if (viewAttributesTrl.FastTable != null)
					{
						foreach (Quest.FastData.FastRow row in viewAttributesTrl.FastTable.Rows)
						{
							cols.Add(row["ATTR_NAME"].ToString());
						}
					}
				}
			}
			else
			{
				if (string.IsNullOrEmpty(_viewQueryText))
				{
					return cols;
				}

				Quest.FastData.IFastDataAdapter ad = _itrl.Connection.Adapter(_viewQueryText);
				Quest.FastData.IFastTable tab = ad.FillSchema().First();

				foreach (Quest.FastData.FastColumn column in tab.Columns)
				{
					cols.Add(column.ColumnName);
				}
			}

			return cols;
		}

		/// <summary>
		/// Ends each statement with ";" and a newline, then squeezes the whole script; text inside
		/// quoted comments keeps its spacing.
		/// </summary>
		public string GetCreateSQL()
		{
			StringBuilder sql = new StringBuilder();
			System.Collections.ArrayList sqlText = GetCreateView();

			foreach (string str in sqlText)
			{
				sql.Append(string.Format("{0};{1}", str, Environment.NewLine));
			}

			return Squeeze(sql.ToString());
		}

		/// <summary>
		/// The first element is always the CREATE statement. A table comment and one column comment
		/// per row with both a name and a comment may follow it.
		/// </summary>
		private System.Collections.ArrayList GetCreateView()
		{
			System.Collections.ArrayList sqlTrls = new System.Collections.ArrayList();

			string createStr;

			if (NewView)
			{
				createStr = "CREATE";
			}
			else
			{
				createStr = "CREATE OR REPLACE";
			}

			if (_force)
			{
				createStr += " FORCE";
			}

			createStr = createStr + " VIEW " + _viewOwner + "." + _viewName + Environment.NewLine;

			if (_columnAliases != null && _columnAliases.Count > 0)
			{
				// The column list is written for a relational view, or for an object view that has
				// UNDER but no type name.
				if (!_objectIdentifier || (string.IsNullOrEmpty(_typeName) && !string.IsNullOrEmpty(_under)))
				{
					createStr += "(";

					for (int loop1 = 0; loop1 < _columnAliases.Count; loop1++)
					{
						string colName;

						// An alias equal to the loaded one at the same position is quoted; an
						// edited alias is written as typed. Example: original [A, B] and current
						// [A, C] give a quoted A and a raw C.
						if (_columnAliasesOrig != null && _columnAliasesOrig.Count > loop1 && _columnAliasesOrig[loop1].ToString().CompareTo(_columnAliases[loop1].ToString()) == 0)
						{
							colName = Utils.DoeUtils.QuoteSql(_columnAliases[loop1].ToString());
						}
						else
						{
							colName = _columnAliases[loop1].ToString();
						}

						createStr = createStr + colName + ", ";
					}

					// Removes the trailing ", "; the second call catches a bare trailing comma.
					createStr = CutTailIfEqual(createStr, ", ");
					createStr = CutTailIfEqual(createStr, ",");
					createStr = createStr + ")" + Environment.NewLine;
				}
			}

			// Type and super-view names are uppercased, and the super view is qualified with the
			// view's owner. WITH OBJECT IDENTIFIER lists every alias and is used only when there
			// is no UNDER.
			if (_objectIdentifier)
			{
				if (!string.IsNullOrEmpty(_typeName))
				{
					createStr = createStr + "OF " + _typeOwner.ToUpper() + "." + _typeName.ToUpper() + Environment.NewLine;
				}

				if (!string.IsNullOrEmpty(_under))
				{
					createStr = createStr + "UNDER " + _viewOwner + "." + _under.ToUpper() + Environment.NewLine;
				}
				else if (_columnAliases != null && _columnAliases.Count > 0)
				{
					createStr += "WITH OBJECT IDENTIFIER (";

					for (int loop1 = 0; loop1 < _columnAliases.Count; loop1++)
					{
						createStr = createStr + _columnAliases[loop1].ToString() + ", ";
					}

					createStr = CutTailIfEqual(createStr, ", ");
					createStr = CutTailIfEqual(createStr, ",");
					createStr = createStr + ")" + Environment.NewLine;
				}
			}

			createStr = createStr + "AS " + _viewQueryText;

			// Read only takes priority over the check option, and a constraint name is added only
			// to the check option.
			if (_with)
			{
				if (_withReadOnly)
				{
					createStr = createStr + Environment.NewLine + "WITH READ ONLY";
				}
				else if (_withCheckOption)
				{
					createStr = createStr + Environment.NewLine + "WITH CHECK OPTION";

					if (!string.IsNullOrEmpty(_checkConstraintName))
					{
						createStr = createStr + " CONSTRAINT " + _checkConstraintName;
					}
				}
			}

			sqlTrls.Add(createStr);

			createStr = "";

			if (!string.IsNullOrEmpty(_viewComment))
			{
				// Single quotes are doubled so that the comment stays one SQL literal, e.g. it's
				// becomes 'it''s'.
				createStr = "COMMENT ON TABLE " + _viewOwner + "." + _viewName + " IS " +
						"'" + _viewComment.Replace("'", "''") + "'";
				sqlTrls.Add(Squeeze(createStr));
			}

			if (_columnComments != null)
			{
				foreach (FastRow row in _columnComments.Rows)
				{
					createStr = "";

					string comment = "";
					string colName = "";

					// A row without these columns leaves both values empty, so no statement is
					// emitted for it.
					try
					{
						comment = row["COLUMN_COMMENT"].ToString();
						colName = row["COLUMN_NAME"].ToString();
					}
					catch
					{
					}

					if (!string.IsNullOrEmpty(comment) && !string.IsNullOrEmpty(colName))
					{
						createStr = "COMMENT ON COLUMN " + _viewOwner + "." + _viewName + "." + colName + " IS " +
								"'" + comment.Replace("'", "''") + "'";
						sqlTrls.Add(createStr);
					}
				}
			}

			return sqlTrls;
		}

		/// <summary>
		/// A new view always counts as changed. Otherwise scalar fields are compared with their
		/// snapshots, aliases by count and then by position, and comments by row count and then by
		/// the COLUMN_COMMENT at each position, ignoring names. If nothing differs, the final
		/// return yields false.
		/// </summary>
		public bool ChangesFound()
		{
			if (_newView)
			{
				return true;
			}

			if (_viewQueryTextOrig != _viewQueryText)
			{
				return true;
			}

			if (_typeOwnerOrig != _typeOwner)
			{
				return true;
			}

			if (_typeNameOrig != _typeName)
			{
				return true;
			}

			if (_underOrig != _under)
			{
				return true;
			}

			if (_viewCommentOrig != _viewComment)
			{
				return true;
			}

			if (_forceOrig != _force)
			{
				return true;
			}

			if (_withOrig != _with)
			{
				return true;
			}

			if (_withReadOnlyOrig != _withReadOnly)
			{
				return true;
			}

			if (_withCheckOptionOrig != _withCheckOption)
			{
				return true;
			}

			if (_checkConstraintNameOrig != _checkConstraintName)
			{
				return true;
			}

			int colAliasesCount1 = 0;
			int colAliasesCount2 = 0;

			if (_columnAliasesOrig != null)
			{
				colAliasesCount1 = _columnAliasesOrig.Count;
			}

			if (_columnAliases != null)
			{
				colAliasesCount2 = _columnAliases.Count;
			}

			if (colAliasesCount1 != colAliasesCount2)
			{
				return true;
			}

			for (int loop1 = 0; loop1 < colAliasesCount2; loop1++)
			{
				if (_columnAliases[loop1].ToString() != _columnAliasesOrig[loop1].ToString())
				{
					return true;
				}
			}

			colAliasesCount1 = 0;
			colAliasesCount2 = 0;

			// A null table, null rows or zero rows all count as 0, so a null snapshot matches an
			// empty table.
			if (_columnComments != null && _columnComments.Rows != null && _columnComments.Rows.Count > 0)
			{
				colAliasesCount2 = _columnComments.Rows.Count;
			}

			if (_columnCommentsOrig != null && _columnCommentsOrig.Rows != null && _columnCommentsOrig.Rows.Count > 0)
			{
				colAliasesCount1 = _columnCommentsOrig.Rows.Count;
			}

			if (colAliasesCount1 != colAliasesCount2)
			{
				return true;
			}

			for (int loop1 = 0; loop1 < colAliasesCount2; loop1++)
			{
				string comment = string.Empty;
				string origComment = string.Empty;

				if (_columnComments.Rows[loop1]["COLUMN_COMMENT"] != null)
				{
					comment = _columnComments.Rows[loop1]["COLUMN_COMMENT"].ToString();
				}

				if (_columnCommentsOrig.Rows[loop1]["COLUMN_COMMENT"] != null)
				{
					origComment = _columnCommentsOrig.Rows[loop1]["COLUMN_COMMENT"].ToString();
				}

				if (comment != origComment)
				{
					return true;
				}
			}

			return _newView;
		}

		public void UpdateQuery(string newquery)
		{
			ViewQueryText = newquery;
		}

		/// <summary>
		/// Produces the same three-column shape that HarmonizeColumnComments builds, with one row
		/// per view column in metadata order and string IDs starting at "1".
		/// </summary>
		private FastTable ReadColumnComments()
		{
			Quest.FastData.FastColumn column1 = new Quest.FastData.FastColumn("COLUMN_ID", typeof(string));
			Quest.FastData.FastColumn column2 = new Quest.FastData.FastColumn("COLUMN_NAME", typeof(string));
			Quest.FastData.FastColumn column3 = new Quest.FastData.FastColumn("COLUMN_COMMENT", typeof(string));

			Quest.FastData.FastTable Rca = new Quest.FastData.FastTable();
			Rca.Columns.Add(column1);
			Rca.Columns.Add(column2);
			Rca.Columns.Add(column3);

			ViewTrl oViewTrl = (ViewTrl)_itrl;
			TrlCollection oColumns = oViewTrl.GetColumnTrls();

			for (int loop1 = 0; loop1 < oColumns.Count; loop1++)
			{
				ColumnTrl oColumn = (ColumnTrl)oColumns[loop1];
				Rca.AddRowAccepted(new Object[] { (loop1 + 1).ToString(), oColumn.Name, oColumn.Comment });
			}

			return Rca;
		}

		private System.Collections.ArrayList ReadColumnAliases()
		{
			System.Collections.ArrayList cols = new System.Collections.ArrayList();

			ViewTrl oViewTrl = (ViewTrl)_itrl;
			TrlCollection oColumns = oViewTrl.GetColumnTrls();

			for (int loop1 = 0; loop1 < oColumns.Count; loop1++)
			{
				ColumnTrl oColumn = (ColumnTrl)oColumns[loop1];
				cols.Add(oColumn.Name);
			}

			return cols;
		}

		/// <summary>
		/// Case-insensitive suffix removal: ("x with read only", "WITH READ ONLY") gives "x ",
		/// leaving any preceding space in place.
		/// </summary>
		private static string CutTailIfEqual(string Str, string Tail)
		{
			string res = "";

			if (Str.ToUpper().EndsWith(Tail.ToUpper()))
			{
				res = Str.Substring(0, Str.Length - Tail.Length);
			}
			else
			{
				res = Str;
			}

			return res;
		}

		/// <summary>
		/// Prefix counterpart of CutTailIfEqual, also case-insensitive.
		/// </summary>
		private static string CutHeadIfEqual(string Str, string Head)
		{
			if (Str.ToUpper().StartsWith(Head.ToUpper()))
			{
				return Str.Substring(Head.Length);
			}

			return Str;
		}

		/// <summary>
		/// Trims the text, and outside single-quoted string literals normalises line breaks to
		/// Environment.NewLine and collapses runs of spaces and blank lines until nothing more
		/// changes. For example, "a  \n\n b" becomes "a" + NewLine + "b".
		/// </summary>
		private static string Squeeze(string str)
		{
			// Strings of length 0 or 1 are returned as they are, without trimming.
			if (str.Length <= 1)
			{
				return str;
			}

			// A doubled quote inside a literal yields an empty even part, so escaped literals such
			// as 'it''s' are rejoined unchanged.
			string[] parts = str.Trim().Split('\'');

			string StNl = Environment.NewLine + Environment.NewLine;
			string StsNl = " " + Environment.NewLine;
			string NlSt = Environment.NewLine + " ";

			// Even parts lie outside literals; odd parts are literal text and are kept as they are.
			for (int i = 0; i < parts.Length; i += 2)
			{
				string squeezed = parts[i].Replace("\r", "").Replace("\n", Environment.NewLine);
				string previous = "";

				// Repeats until nothing changes, because one pass shrinks three spaces only to
				// two; the next pass makes them one.
				while (squeezed != previous)
				{
					previous = squeezed;

					squeezed = previous.Replace("  ", " ");
					squeezed = squeezed.Replace(StNl, Environment.NewLine);
					squeezed = squeezed.Replace(StsNl, Environment.NewLine);
					squeezed = squeezed.Replace(NlSt, Environment.NewLine);
				}

				parts[i] = squeezed;
			}

			return string.Join("'", parts);
		}

		/// <summary>
		/// Returns "" for a null value, since the exception from ToString is swallowed.
		/// </summary>
		private static string ParseToString(object o)
		{
			string res = "";

			try
			{
				res = o.ToString();
			}
			catch
			{
			}

			return res;
		}

		/// <summary>
		/// Returning true locks a property in the grid. Both option flags are editable only while
		/// With is on, and CheckConstraintName only when With and WithCheckOption are both on;
		/// every other property stays editable. Example: With true and WithCheckOption false locks
		/// the constraint name.
		/// </summary>
		protected override bool ForceReadOnly(System.ComponentModel.PropertyDescriptor oProp)
		{
			bool ena = true;

			if (oProp.Name == "WithReadOnly")
			{
				ena = this.With;
			}

			if (oProp.Name == "WithCheckOption")
			{
				ena = this.With;
			}

			if (oProp.Name == "CheckConstraintName")
			{
				ena = (this.WithCheckOption && this.With);
			}

			return !ena;
		}
	}
}
