/*
 * Maps between the editable column grid of a DB2 LUW global temporary table dialog and the CNS2
 * table model, and checks the grid before a script is built. LoadColumns turns each model column
 * into a CGTTableColumnProperties_LUW row, and SaveColumns turns the rows back into model columns.
 * Both read and write the DataSource list inherited from GridController, which the constructor
 * also binds to the page control. Validate walks the same rows and adds ScriptError entries. The
 * schema for rows added by hand comes from the general page's schema-changed event, so new rows
 * only get a schema after that event has fired with a non-empty value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.DB2.Doe.Base;
using Quest.Toad.DB2.Doe.Components;
using Quest.Toad.DB2.Doe.Table;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.DB2.Trl.TableColumns;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Util;


namespace Quest.Toad.DB2.Doe.CGTTable
{
  /// <summary>
  /// Grid controller for the column page. The rows in DataSource are always
  /// CGTTableColumnProperties_LUW instances, because SaveColumns and Validate cast each element to
  /// that type.
  /// </summary>
  internal class CGTTableColumnsPageConstroller_LUW : GridController<IBaseColumnProperties>, ICGTTableColumnsPageController_LUW
  {
    /// <summary>
    /// Page control that shows the grid. Validate uses its PropertyGrid and DoeGridControl to tie
    /// each error to a property name or to a row index.
    /// </summary>
    private readonly CGTTableColumnsPageControl control;
    /// <summary>
    /// Schema given to rows added by hand. It stays null until SchemaChangedEventHandler sees a
    /// non-empty schema name.
    /// </summary>
    private string tableSchema;

    public CGTTableColumnsPageConstroller_LUW(IConnection connection, CGTTableColumnsPageControl control, GeneralPageControl generalPageControl) : base(connection)
    {
      this.control = control;
      // Binds the control to the inherited DataSource, so rows added or removed by LoadColumns or
      // control_RequestNewRow show in the grid without a separate refresh.
      control.DataSource = DataSource;
      control.RequestNewRow += control_RequestNewRow;
      // The general page owns the schema selector, and this subscription is the only way
      // tableSchema gets updated.
      generalPageControl.SchemaChanged += SchemaChangedEventHandler;
    }

    private void control_RequestNewRow(object sender, EventArgs e)
    {
      // A row added by hand is built with the last schema seen, and both boolean flags set to
      // true, where LoadColumns passes IsAlter and false.
      IBaseColumnProperties ncp = new CGTTableColumnProperties_LUW(Connection, tableSchema, true, true);
      DataSource.Add(ncp);
    }

    /// <summary>
    /// returns a display name for a specified <see cref="DataTypeInd"/>.
    /// </summary>
    private static string GetColPropDatatype(DataTypeInd _type)
    {
      switch (_type)
      {
        case DataTypeInd.Distinct:
          return "<User defined>";
        case DataTypeInd.Structured:
          return "<Structured type>";
        case DataTypeInd.Reference:
          return "<Referenced>";
        case DataTypeInd.Graphic:
        case DataTypeInd.LONG_VARGRAPHIC:
          // Only these two cases turn underscores into spaces here. For example, LONG_VARGRAPHIC
          // becomes "LONG VARGRAPHIC". Other names keep their underscores, and LoadColumns
          // replaces them afterwards for every type that is not user defined, structured or
          // referenced.
          return _type.ToString().ToUpperInvariant().Replace("_", " ");
        default:
          return _type.ToString().ToUpperInvariant();
      }
    }

    private void SchemaChangedEventHandler(object sender, EventArgs e)
    {
      // The sender is cast to DB2TrlComboBoxEdit, so this handler only works when it is raised by
      // that combo box. An empty or null Text is ignored and the previous schema is kept.
      string schema = ((DB2TrlComboBoxEdit)sender).Text;
      if (!string.IsNullOrEmpty(schema))
      {
        tableSchema = schema;
      }
    }

    /// <summary>
    /// Clears DataSource and rebuilds it with one row per model column, in the order of
    /// m_cnsTable.Columns. IsAlter decides whether rows count as existing columns (alter) or new
    /// ones (create), and SaveColumns and Validate later act on that flag.
    /// </summary>
    public BindingList<IBaseColumnProperties> LoadColumns(CNS2Table_UDB m_cnsTable,
      bool IsAlter)
    {
      DataSource.Clear();
      SortedList<int, LuwTableColumnProperties> sortedColumns = new SortedList<int, LuwTableColumnProperties>();

      foreach (CNS2Column_UDB cnsColumn in m_cnsTable.Columns)
      {
        // Both Name and OriginalName start as the UI form of the model name. SaveColumns compares
        // the two to find columns the user renamed.
        string colName = DB2BaseDoeForm.NameToUI(cnsColumn.Name);
        CGTTableColumnProperties_LUW ncp = new CGTTableColumnProperties_LUW(Connection, m_cnsTable.Parent.Name, IsAlter, false)
        {
          Name = colName,
          OriginalName = colName,
          IsNewColumn = !IsAlter,
          DataType = GetColPropDatatype(cnsColumn.Datatype.TypeInd)
        };
        // Turns the remaining underscores into spaces for system types only. The three custom
        // kinds keep the display labels from GetColPropDatatype.
        if (cnsColumn.Datatype.TypeInd != DataTypeInd.Distinct && cnsColumn.Datatype.TypeInd != DataTypeInd.Structured && cnsColumn.Datatype.TypeInd != DataTypeInd.Reference)
        {
          ncp.DataType = ncp.DataType.Replace('_', ' ');
        }

        // A CHARACTER type with a precision of 32700 is shown as LONG VARCHAR. The
        // CHAR/VARCHAR/LONG VARCHAR case below and the checks in Validate then treat it by that
        // name.
        if (ncp.DataType == "CHARACTER" && cnsColumn.Datatype.Precision == 32700)
        {
          ncp.DataType = "LONG VARCHAR";
        }

        // LastDatatype and LastLength hold the values as loaded, before any edit by the user.
        ncp.LastDatatype = ncp.DataType;
        TabColumnTypeTrl trl;
        SchemaTrl schemaTrl;
        DistinctTypeTrl distinctTypeTrl;
        if (cnsColumn.Datatype.TypeInd == DataTypeInd.Distinct || cnsColumn.Datatype.TypeInd == DataTypeInd.Structured || cnsColumn.Datatype.TypeInd == DataTypeInd.Reference)
        {
          string name = cnsColumn.Datatype.Custom.Owner;
          string name2 = cnsColumn.Datatype.Custom.Name;
          DataTypeInd typeInd = cnsColumn.Datatype.TypeInd;
          // Only distinct types look up their translator objects. Structured and reference columns
          // keep just the display label and get no DatatypeTrl.
          if (typeInd == DataTypeInd.Distinct)
          {
            LuwTableProperties.FindDistinctTypeTrls(Connection, name, name2, out trl, out schemaTrl, out distinctTypeTrl);
            ncp.DatatypeTrl = trl;
            // The schema and type name are set only when the lookup found a schema. Otherwise they
            // keep their constructor values.
            if (schemaTrl != null)
            {
              ncp.DistinctTypeSchema = schemaTrl;
              ncp.DistinctTypeName = distinctTypeTrl;
            }
          }
        }
        // Precision is copied into Length for every type. The switch below also copies it into
        // Precision only for the types where it means numeric precision.
        ncp.Length = cnsColumn.Datatype.Precision;
        ncp.LastLength = ncp.Length;
        ncp.Scale = cnsColumn.Datatype.Scale;
        switch (ncp.DataType)
        {
          case "DECIMAL":
          case "DEC":
          case "NUMERIC":
          case "NUM":
            ncp.Precision = cnsColumn.Datatype.Precision;
            break;
          case "DECFLOAT":
            ncp.Precision = cnsColumn.Datatype.Precision;
            break;
          case "CLOB":
          case "BLOB":
          case "DBCLOB":
            ncp.LobUnit = SelectTypeControl.LOBUnits.Bytes;
            break;
          case "CHARACTER":
          case "CHAR":
          case "VARCHAR":
          case "LONG VARCHAR":
          {
            CNS2Datatype.SubtypeInd subtype = cnsColumn.Datatype.Subtype;
            // The unsigned cast folds a range check into one comparison. Only subtypes whose
            // underlying value is 2 or 3 pass, because any value below 2 wraps around to a very
            // large number.
            if ((uint)(subtype - 2) <= 1)
            {
              ncp.IsForBitData = true;
            }
            else
            {
              ncp.IsForBitData = false;
            }

            break;
          }
          case "TIMESTAMP":
            // From V97 on, the fractional-seconds digits of a timestamp are stored in the model's
            // Scale but edited as the row's Precision. SaveColumns reverses this mapping.
            if (Connection.Version >= Constants.Versions.V97)
            {
              ncp.Precision = cnsColumn.Datatype.Scale;
            }

            break;
        }
        ncp.IsNotNulls = cnsColumn.NotNullable;
        // A null DataDefault means the column has no default, so IsDefault stays unset. An empty
        // string still marks it as a default, and the empty-string branch below handles it.
        if (cnsColumn.DataDefault != null)
        {
          switch (cnsColumn.DataDefault)
          {
            case "CURRENT_SCHEMA":
            case "CURRENT SCHEMA":
              ncp.SystemDefault = ColumnSystemDefaultEnum.CurrentSchema;
              ncp.ColumnDataEnum = ColumnDataEnum.SysDefault;
              break;
            case "CURRENT_DATE":
            case "CURRENT DATE":
              ncp.SystemDefault = ColumnSystemDefaultEnum.CurrentDate;
              ncp.ColumnDataEnum = ColumnDataEnum.SysDefault;
              break;
            case "CURRENT_TIME":
            case "CURRENT TIME":
              ncp.SystemDefault = ColumnSystemDefaultEnum.CurrentTime;
              ncp.ColumnDataEnum = ColumnDataEnum.SysDefault;
              break;
            case "CURRENT_TIMESTAMP":
            case "CURRENT TIMESTAMP":
              ncp.SystemDefault = ColumnSystemDefaultEnum.CurrentTimestamp;
              ncp.ColumnDataEnum = ColumnDataEnum.SysDefault;
              break;
            case "CURRENT_USER":
              ncp.SystemDefault = ColumnSystemDefaultEnum.CurrentUser;
              ncp.ColumnDataEnum = ColumnDataEnum.SysDefault;
              break;
            case "SESSION_USER":
            case "USER":
              ncp.SystemDefault = ColumnSystemDefaultEnum.SessionUser;
              ncp.ColumnDataEnum = ColumnDataEnum.SysDefault;
              break;
            case "SYSTEM_USER":
              ncp.SystemDefault = ColumnSystemDefaultEnum.SystemUser;
              ncp.ColumnDataEnum = ColumnDataEnum.SysDefault;
              break;
            case "NULL":
              ncp.SystemDefault = ColumnSystemDefaultEnum.Null;
              ncp.ColumnDataEnum = ColumnDataEnum.SysDefault;
              break;
            default:
              // Any other non-empty text is treated as a literal user default. An empty string is
              // read as a system default, chosen by type: DATE gets CURRENT DATE, TIME gets
              // CURRENT TIME, TIMESTAMP gets CURRENT TIMESTAMP, and other types keep their current
              // SystemDefault.
              if (cnsColumn.DataDefault.Length > 0)
              {
                ncp.ColumnDataEnum = ColumnDataEnum.UserDefault;
                ncp.DefaultValue = cnsColumn.DataDefault;
              }
              else
              {
                ncp.ColumnDataEnum = ColumnDataEnum.SysDefault;
                switch (ncp.DataType)
                {
                  case "DATE":
                    ncp.SystemDefault = ColumnSystemDefaultEnum.CurrentDate;
                    break;
                  case "TIME":
                    ncp.SystemDefault = ColumnSystemDefaultEnum.CurrentTime;
                    break;
                  case "TIMESTAMP":
                    ncp.SystemDefault = ColumnSystemDefaultEnum.CurrentTimestamp;
                    break;
                }
              }

              break;
          }

          // Runs for every branch, so DefaultValue always holds the raw model text, including
          // keyword defaults such as "CURRENT DATE".
          ncp.DefaultValue = cnsColumn.DataDefault;
          ncp.IsDefault = true;
        }
        ncp.Comment = cnsColumn.Comments;

        // Identity settings
        ncp.IsIdentity = cnsColumn.Identity;
        if (ncp.IsIdentity)
        {
          // Identity overrides any ColumnDataEnum set by the default handling above.
          ncp.ColumnDataEnum = ColumnDataEnum.Identity;
          ncp.StartWith = Convert.ToInt64(cnsColumn.IdSequence.Start);
          ncp.Increment = Convert.ToInt32(cnsColumn.IdSequence.Increment);
          if (cnsColumn.Datatype.TypeInd == DataTypeInd.BIGINT)
          {
            // For BIGINT, text that cannot be parsed leaves the value at 0 instead of throwing.
            // The other branch uses Convert.ToInt64, which throws FormatException on non-numeric
            // text.
            Int64.TryParse(cnsColumn.IdSequence.MinValue, out long minValue);
            Int64.TryParse(cnsColumn.IdSequence.MaxValue, out long maxValue);
            ncp.MaxValue = maxValue;
            ncp.MinValue = minValue;
          }
          else
          {
            ncp.MinValue = Convert.ToInt64(cnsColumn.IdSequence.MinValue);
            ncp.MaxValue = Convert.ToInt64(cnsColumn.IdSequence.MaxValue);
          }
          ncp.NoMinValue = cnsColumn.IdSequence.IsNoMinValue();
          ncp.NoMaxValue = cnsColumn.IdSequence.IsNoMaxValue();
          ncp.IsCycle = cnsColumn.IdSequence.Cycled;
          ncp.Cache = cnsColumn.IdSequence.Cache;
          // A loaded cache below 2 is shown as 0, which stands for NO CACHE. Validate accepts 0
          // and rejects any other value below 2.
          if (ncp.Cache < 2)
          {
            ncp.Cache = 0;
          }
          ncp.IsOrder = cnsColumn.IdSequence.Ordered;
          ncp.IsGenerateByDefault = !cnsColumn.GeneratedAlways;
        }
        // Loaded rows never carry the generated flag, even when the model column is generated
        // always. Only IsGenerateByDefault reflects that flag, and only for identity columns.
        ncp.IsGenerated = false;

        DataSource.Add(ncp);
      }
      return DataSource;
    }

    /// <summary>
    /// Rebuilds _table.Columns and clears its partition columns, creating one model column per row
    /// at the row's grid index. With IsAlter the columns are created under their original names and
    /// renamed once all of them exist. origTable must be non-null whenever IsAlter is true and any
    /// row is an existing column, because its Columns are indexed without a null check.
    /// </summary>
    public void SaveColumns(CNS2Table_UDB _table, CNS2Table_UDB origTable, bool IsAlter, bool IsCreateLike)
    {
      _table.Columns.Clear();

      SortedList<string, string> renameColumnsList = null;
      _table.PartitionColumns.Clear();
      foreach (CGTTableColumnProperties_LUW ncp in DataSource)
      {
        // save up the list of renamed columns so that we can then use the SPInfo.Tables collection to continuously update
        //  all references for the tables
        if (IsAlter && !ncp.IsNewColumn && (DB2BaseDoeForm.NameToModel(ncp.Name) != DB2BaseDoeForm.NameToModel(ncp.OriginalName)))
        {
          if (renameColumnsList == null)
          {
            renameColumnsList = new SortedList<string, string>();
          }
          if (!renameColumnsList.ContainsKey(ncp.OriginalName))
          {
            renameColumnsList.Add(DB2BaseDoeForm.NameToModel(ncp.OriginalName), DB2BaseDoeForm.NameToModel(ncp.Name));
          }
        }

        string colName;
        if (!IsAlter)
        {
          colName = ncp.Name;
        }
        else
        {
          // In alter mode the column keeps its old name here, so properties and permissions can be
          // matched against origTable. The new name is applied by RenameColumn at the end.
          colName = ncp.OriginalName ?? ncp.Name;
        }
        string model_colName = DB2BaseDoeForm.NameToModel(colName);

        // The position comes from the row's index in DataSource, which keeps the model in grid
        // order.
        CNS2Column_UDB cnsColumn = (CNS2Column_UDB)_table.CreateColumn(model_colName, DataSource.IndexOf(ncp));

        // Copy old properties from the original table
        if ((IsAlter | IsCreateLike) && origTable != null && origTable.Columns.ContainsKey(cnsColumn.RealFullID))
        {
          // Copies the original column's properties first, so every property set below overrides
          // the copied value and only untouched properties keep their old values.
          origTable.Columns[model_colName].CopyTo((ICNSNode)cnsColumn);
        }

        if (ncp.ColDatatype == ColumnDatatypeEnum.System)
        {
          // Converts the display name back to a type indicator with CNS2Datatype.SwitchType.
          // Underscores that LoadColumns turned into spaces have to be understood by that method.
          cnsColumn.Datatype.TypeInd = CNS2Datatype.SwitchType(ncp.DataType);

          cnsColumn.Datatype.Subtype = ncp.IsForBitData ? CNS2Datatype.SubtypeInd.FOR_BIT_DATA : CNS2Datatype.SubtypeInd.NONE;
        }
        else
        {
          string owner = null;
          string name = null;
          // For a non-system type that is not UDDT, owner and name stay null and the type
          // indicator is not changed here.
          if (ncp.ColDatatype == ColumnDatatypeEnum.UDDT)
          {
            cnsColumn.Datatype.TypeInd = DataTypeInd.Distinct;
            owner = ncp.DistinctTypeSchema.Name;
            name = ncp.DistinctTypeName.Name;
          }
          cnsColumn.Datatype.SetCustom(owner, name);
          if (cnsColumn.Datatype.TypeInd == DataTypeInd.Distinct)
          {
            // Looks up the source type of the distinct type, so the model also keeps its base type
            // indicator.
            DistinctTypePropertyTrl trl = new DistinctTypePropertyTrl(ncp.DistinctTypeName.ToString(), ncp.DatatypeTrl.Connection);
            cnsColumn.Datatype.BaseTypeInd = CNS2Datatype.SwitchType(trl.SourceDataType);
          }
        }
        // Copies scale and precision as edited. The switch below then replaces precision with a
        // length for string and LOB types.
        cnsColumn.Datatype.Scale = ncp.Scale;
        cnsColumn.Datatype.Precision = ncp.Precision;
        if (ncp.ColDatatype == ColumnDatatypeEnum.System)
        {
          string dataType = ncp.DataType;
          switch (dataType)
          {
            case "BLOB":
            case "CLOB":
            case "DBCLOB":
              // For LOBs, the length is converted from its unit to bytes by GetLengthInBytes
              // before it is stored as precision.
              cnsColumn.Datatype.Precision = (int)ncp.GetLengthInBytes();
              break;
            case "CHARACTER":
            case "CHAR":
            case "VARCHAR":
            case "GRAPHIC":
            case "VARGRAPHIC":
              cnsColumn.Datatype.Precision = (int)ncp.Length;
              break;
            case "DECFLOAT":
              // DECFLOAT supports only two precisions. Any value up to 16 becomes 16, and anything
              // above becomes 34. For example, a precision of 20 is saved as 34.
              if (ncp.Precision <= 16)
              {
                cnsColumn.Datatype.Precision = 16;
              }
              else
              {
                cnsColumn.Datatype.Precision = 34;
              }
              break;
            case "TIMESTAMP":
              if (Connection.Version >= Constants.Versions.V97)
              {
                // This reverses the load mapping: the edited fractional-seconds digits go to
                // Scale, and Precision gets the derived column length from
                // GetTimestampColumnLength.
                cnsColumn.Datatype.Scale = ncp.Precision;
                cnsColumn.Datatype.Precision = ncp.GetTimestampColumnLength(ncp.Precision);
              }
              break;
          }
        }

        // Default for all
        cnsColumn.NotNullable = ncp.IsNotNulls;
        if (ncp.IsDefault)
        {
          // A NOT NULL column whose system default is NULL gets an empty default text, as does a
          // default with no value text.
          if (ncp.IsNotNulls && ncp.ColumnDataEnum == ColumnDataEnum.SysDefault && ncp.SystemDefault == ColumnSystemDefaultEnum.Null)
          {
            cnsColumn.DataDefault = "";
          }
          else if (ncp.DefaultValue == null)
          {
            cnsColumn.DataDefault = "";
          }
          else
          {
            // Keyword defaults such as CURRENT SCHEMA, NULL and the routine default are stored as
            // empty text. Every other system default and every user default keeps its DefaultValue
            // text.
            switch (ncp.SystemDefault)
            {
              case ColumnSystemDefaultEnum.CurrentSchema:
              case ColumnSystemDefaultEnum.Null:
              case ColumnSystemDefaultEnum.RoutineDefault:
                cnsColumn.DataDefault = "";
                break;
              default:
                cnsColumn.DataDefault = ncp.DefaultValue;
                break;
            }
          }
        }
        else
        {
          // A null DataDefault marks the column as having no default, which matches how
          // LoadColumns reads it.
          cnsColumn.DataDefault = null;
        }

        cnsColumn.Identity = ncp.IsIdentity;
        if (ncp.IsIdentity)
        {
          cnsColumn.GeneratedAlways = !ncp.IsGenerateByDefault;
          // Each save builds a new sequence object, replacing any sequence copied from the
          // original column. It shares the column's Datatype object.
          cnsColumn.IdSequence = new CNS2Sequence_UDB();
          cnsColumn.IdSequence.Datatype = cnsColumn.Datatype;
          cnsColumn.IdSequence.Start = Convert.ToString(ncp.StartWith);
          cnsColumn.IdSequence.Increment = Convert.ToString(ncp.Increment);
          cnsColumn.IdSequence.Cache = ncp.Cache;
          // The no-minimum and no-maximum flags take priority over the numeric bounds, which are
          // then not written.
          if (!ncp.NoMinValue)
          {
            cnsColumn.IdSequence.MinValue = Convert.ToString(ncp.MinValue);
          }
          else
          {
            cnsColumn.IdSequence.SetNoMinvalue();
          }

          if (!ncp.NoMaxValue)
            cnsColumn.IdSequence.MaxValue = Convert.ToString(ncp.MaxValue);
          else
            cnsColumn.IdSequence.SetNoMaxvalue();
          cnsColumn.IdSequence.Cycled = ncp.IsCycle;
          cnsColumn.IdSequence.Ordered = ncp.IsOrder;


          // When performing an ALTER, container RESTART WITH X in IDENTITY spec. 
          if (IsAlter && ncp.IsRestart)
          {
            // Restart is set only for alter scripts with the restart flag on. An empty string,
            // used when RestartWith has no value, still marks that a restart was requested.
            cnsColumn.IdSequence.Restart = ncp.RestartWith.HasValue ? ncp.RestartWith.ToString() : string.Empty;
          }

        }
        else
        {
          // For a column that is not an identity, GeneratedAlways follows IsGenerated, and the
          // generation expression is always cleared.
          cnsColumn.GeneratedAlways = ncp.IsGenerated;
          cnsColumn.GenerationExpression = null;
        }

        // An empty comment is stored as null.
        cnsColumn.Comments = string.IsNullOrEmpty(ncp.Comment) ? null : ncp.Comment;

        if (IsAlter && !ncp.IsNewColumn)
        {
          // The lookup uses the column's name as created, which in alter mode is the original
          // name, so it finds the matching original column before the rename.
          CNS2Column_UDB origColumn = (CNS2Column_UDB)origTable.Columns[cnsColumn.Name];
          if (origColumn != null)
          {
            origColumn.CopyCollectionTo(origColumn.Permissions, cnsColumn, cnsColumn.Permissions);
          }
        }
      }

      // Renames run after every column exists, and in the SortedList's key order, which is by
      // original model name.
      if (IsAlter && renameColumnsList != null)
      {
        foreach (KeyValuePair<string, string> itm in renameColumnsList)
        {
          _table.RenameColumn(itm.Key, itm.Value, true);
        }
      }
    }

    /// <summary>
    /// Adds errors to scriptInfo and stops at the first empty table. Errors are tied either to a
    /// property of the selected row through control.PropertyGrid, or to a row index in the grid.
    /// Some checks end the whole loop with break, so later columns are not checked once a column
    /// has a missing name, a missing user default or an invalid identity.
    /// </summary>
    public void Validate(ScriptInfo scriptInfo, DoePageControl pageControl, ICGTTableProperties_LUW tableProperties, bool isAlter)
    {
      BindingList<IBaseColumnProperties> localDataSource = DataSource;
      if (localDataSource.Count == 0)
      {
        scriptInfo.Errors.Add(new ScriptError(Util.Global.GetString("Missing columns"), Util.Global.GetString("You must define at least one column"), pageControl));
        return;
      }

      int index = 0;
      long recordLengthUsed = 0;
      const short numHiddenCols = 0;

      // Identity is counted over the whole table before the loop, so two identity columns give one
      // error, not one per column.
      int identityCount = localDataSource.Cast<CGTTableColumnProperties_LUW>().Where(cp => cp.IsIdentity).Count();
      if (identityCount > 1)
      {
        scriptInfo.Errors.Add(new ScriptError(Util.Global.GetString("Identity is specified more than one time"), Util.Global.GetString("A column with IDENTITY can only be specified once"), pageControl, control.PropertyGrid, nameof(ColumnDataEnum)));
      }

      foreach (CGTTableColumnProperties_LUW column in localDataSource)
      {
        // -- columns -- ...
        if (DB2BaseDoeForm.IsNullOrWhiteSpace(column.Name))
        {
          scriptInfo.Errors.Add(new ScriptError(Util.Global.GetString("Missing column name"), Util.Global.GetString("You must specify a column name"), pageControl, control.PropertyGrid, nameof(CGTTableColumnProperties_LUW.Name)));
          // The break ends the outer foreach, so columns after the first unnamed one are not
          // checked.
          break;
        }
        // Each column is compared with every other one, so a duplicate pair reports one error from
        // each side. The inner break only stops scanning for the current column. The comparison
        // uses the exact text, including case.
        foreach (CGTTableColumnProperties_LUW column2 in localDataSource)
        {
          if (column == column2) 
            continue;
          if (column.Name == column2.Name)
          {
            scriptInfo.Errors.Add(new ScriptError(Util.Global.GetString("Duplicated column name"), string.Format(Util.Global.GetString("Column name \"{0}\" is specified twice"), column.Name), pageControl, control.PropertyGrid, nameof(CGTTableColumnProperties_LUW.Name)));
            break;
          }
        }

        if (column.ColumnDataEnum == ColumnDataEnum.UserDefault && string.IsNullOrEmpty(column.DefaultValue))
        {
          scriptInfo.Errors.Add(new ScriptError(Util.Global.GetString("Missing default value"), Util.Global.GetString("You must specify a default value when selecting USER DEFAULT"), pageControl, control.PropertyGrid, nameof(CGTTableColumnProperties_LUW.DefaultValue)));
          break;
        }

        bool hasError = false;
        string errorMessage = "";
        bool canHaveDefault = false;
        switch (column.DataType)
        {
          case "VARGRAPHIC":
          case "LONG VARGRAPHIC":
          case "DECFLOAT":
            break;

          case "DECIMAL":
          case "DEC":
            if (column.Precision > 31)
            {
              hasError = true;
              errorMessage = Util.Global.GetString("Maximum precision for a DECIMAL column is 31");
            }
            else if (column.Scale > column.Precision)
            {
              hasError = true;
              errorMessage = Util.Global.GetString("The scale size cannot exceed the precision for a DECIMAL column");
            }
            break;

          case "CLOB":
          case "BLOB":
          case "DBCLOB":
            // Only CLOB can hold a character default. Byte-sized CLOBs under 128 are excluded,
            // matching the 128-character minimum checked below.
            if (column.DataType == "CLOB")
            {
              canHaveDefault = true;
              if (column.LobUnit == SelectTypeControl.LOBUnits.Bytes && column.Length < 128)
                canHaveDefault = false;
            }
            break;

          case "CHARACTER":
          case "CHAR":
            canHaveDefault = true;
            // The CHAR upper limit depends on the server version and comes from
            // DatatypeLimits.MaxCharSize.
            if (column.Length < 1 || column.Length > DatatypeLimits.MaxCharSize(Connection.Version))
            {
              hasError = true;
              errorMessage = Util.Global.GetString("Valid range for a CHARACTER column is 1-{0}", DatatypeLimits.MaxCharSize(Connection.Version));
            }
            break;

          case "VARCHAR":
            canHaveDefault = true;
            if (column.Length < 0 || column.Length > 32672)
            {
              hasError = true;
              errorMessage = Util.Global.GetString("Valid range for a VARCHAR column is 1-32,672");
            }
            break;

          case "TIMESTAMP":
            // The fractional-seconds range is checked only from V97 on. Before that, Precision is
            // not used for timestamps.
            if (Connection.Version >= Constants.Versions.V97 && (column.Precision < 0 || column.Precision > 12))
            {
              hasError = true;
              errorMessage = Util.Global.GetString("Valid range for a TIMESTAMP column is 0-12");
            }
            break;

          case "GRAPHIC":
            if (column.Length < 0 || column.Length > 127)
            {
              hasError = true;
              errorMessage = Util.Global.GetString("Valid range for a GRAPHIC column is 1-127");
            }
            break;
        }

        if (hasError)
        {
          scriptInfo.Errors.Add(new ScriptError(Util.Global.GetString("Invalid column specification"), errorMessage, pageControl, control.DoeGridControl.GridControl, index));
        }

        if (column.ColumnDataEnum == ColumnDataEnum.SysDefault)
        {
          switch (column.SystemDefault)
          {
            case ColumnSystemDefaultEnum.CurrentUser:
            case ColumnSystemDefaultEnum.SystemUser:
            case ColumnSystemDefaultEnum.CurrentSchema:
              // User and schema defaults need character data at least 128 long. For example,
              // VARCHAR(100) with CURRENT USER fails, while VARCHAR(128) passes. A CLOB measured
              // in a unit other than bytes passes whatever its Length.
              if (!canHaveDefault || column.Length < 128)
              {
                canHaveDefault = false;
                if (column.DataType == "CLOB" && column.LobUnit != SelectTypeControl.LOBUnits.Bytes)
                {
                  canHaveDefault = true;
                }
                if (!canHaveDefault)
                {
                  string defaultValue = column.DefaultValue;
                  if (column.SystemDefault == ColumnSystemDefaultEnum.SessionUser)
                  {
                    defaultValue = "SESSION USER";
                  }
                  else
                  {
                    // Builds the keyword for the message from DefaultValue by turning underscores
                    // into spaces. This assumes DefaultValue is non-null here.
                    defaultValue = defaultValue.Replace("_", " ");
                  }

                  scriptInfo.Errors.Add(new ScriptError(
                    Util.Global.GetString("Invalid specification"),
                    Util.Global.GetString("When specifying a system default value of {0}, the column datatype for column '{1}' must support character data with a minimum length of 128.", defaultValue, column.Name),
                    pageControl, control.DoeGridControl.GridControl,
                    index));
                }
              }
              break;

            case ColumnSystemDefaultEnum.CurrentDate:
              if (column.DataType != "DATE")
              {
                scriptInfo.Errors.Add(new ScriptError(Util.Global.GetString("Invalid specification"),
                  Util.Global.GetString("When specifying a system default value of CURRENT DATE, the column datatype for column '{0}' must be DATE.", column.Name),
                  pageControl, control.DoeGridControl.GridControl,
                  index));
              }
              break;

            case ColumnSystemDefaultEnum.CurrentTime:
              if (column.DataType != "TIME")
              {
                scriptInfo.Errors.Add(new ScriptError(Util.Global.GetString("Invalid specification"),
                  Util.Global.GetString("When specifying a system default value of CURRENT TIME, the column datatype for column '{0}' must be TIME.", column.Name),
                  pageControl, control.DoeGridControl.GridControl,
                  index));
              }
              break;

            case ColumnSystemDefaultEnum.CurrentTimestamp:
              if (column.DataType != "TIMESTAMP")
              {
                scriptInfo.Errors.Add(new ScriptError(Util.Global.GetString("Invalid specification"),
                  Util.Global.GetString("When specifying a system default value of CURRENT TIMESTAMP, the column datatype for column '{0}' must be TIMESTAMP.", column.Name),
                  pageControl, control.DoeGridControl.GridControl,
                  index));
              }
              break;
          }
        }

        // -- identity -- ...
        if (column.IsIdentity)
        {
          string err = string.Empty;
          bool isError = false;
          // In alter mode, an existing nullable column cannot become an identity. When that
          // applies, the type check is skipped.
          if (isAlter && !column.IsNewColumn && !column.IsNotNulls)
          {
            err = "A nullable column cannot be changed to become an identity column.";
            isError = true;
          }

          if (!isError)
          {
            // Set in advance as the message for every type in the rejected list below. Types not
            // named in the switch raise no error.
            err = Util.Global.GetString("An identity column cannot be specified for a column defined as {0}.", column.DataType);

            switch (column.DataType)
            {
              case "SMALLINT":
              case "INTEGER":
              case "BIGINT":
                break;
              case "DECIMAL":
              case "DEC":
                // A DECIMAL identity must have a scale of zero or less. For example, DECIMAL(10,0)
                // passes, while DECIMAL(10,2) gets its own message.
                if (column.Scale <= 0)
                  break;
                isError = true;
                err = Util.Global.GetString("An identity column defined for a DECIMAL column must have a scale of zero.");
                break;

              case "CLOB":
              case "BLOB":
              case "DBCLOB":
              case "CHARACTER":
              case "CHAR":
              case "VARCHAR":
              case "LONG VARCHAR":
              case "REAL":
              case "DATE":
              case "DOUBLE":
              case "TIME":
              case "TIMESTAMP":
              case "XML":
              case "GRAPHIC":
              case "VARGRAPHIC":
              case "LONG VARGRAPHIC":
              case "DECFLOAT":
                isError = true;
                break;
            }
          }
          if (isError)
          {
            scriptInfo.Errors.Add(new ScriptError(Util.Global.GetString("Invalid column specification"), err, pageControl, control.PropertyGrid, nameof(CGTTableColumnProperties_LUW.DatatypeTrl)));
            break;
          }
          else
          {
            // The cache check runs only when the identity passed the checks above. It uses the
            // same rule that LoadColumns applies.
            if (column.Cache < 2 && column.Cache != 0)
            {
              scriptInfo.Errors.Add(new ScriptError(Util.Global.GetString("Invalid cache value"), Util.Global.GetString("The minimum value for CACHE is 2, or specify 0 for NO CACHE"), pageControl, control.DoeGridControl.GridControl, index));
            }
          }
        }

        switch (column.ColDatatype)
        {
          case ColumnDatatypeEnum.System:
            switch (column.DataType)
            {
              case "DECIMAL":
              case "DEC":
                recordLengthUsed += column.Precision / 2 + 1;
                break;

              case "CHARACTER":
              case "CHAR":
                recordLengthUsed += column.Length;
                break;

              case "VARCHAR":
                recordLengthUsed += column.Length + 4;
                break;

              case "LONG VARCHAR":
                recordLengthUsed += 24;
                break;

              case "SMALLINT":
                recordLengthUsed += 2;
                break;

              case "INTEGER":
              case "REAL":
              case "DATE":
                recordLengthUsed += 4;
                break;

              case "BIGINT":
              case "DOUBLE":
                recordLengthUsed += 8;
                break;

              case "TIME":
                recordLengthUsed += 3;
                break;

              case "TIMESTAMP":
                recordLengthUsed += column.GetTimestampColumnLength(column.Precision);
                break;

              case "XML":
                recordLengthUsed += 84;
                break;
            }

            break;

          case ColumnDatatypeEnum.UDDT:
            // A column using a user-defined distinct type must have its type name selected.
            if (column.DistinctTypeName == null)
            {
              scriptInfo.Errors.Add(new ScriptError(Util.Global.GetString("Missing name"), Util.Global.GetString("You must specify a user-defined datatype name"), pageControl, control.PropertyGrid, nameof(CGTTableColumnProperties_LUW.DistinctTypeName)));
            }
            break;
        }

        if (!column.IsNotNulls)
        {
          recordLengthUsed++;
        }

        recordLengthUsed += 2;

        // index follows the grid row, so it only stays correct because every earlier row has been
        // counted here.
        index++;
      }

      // -- ensure that there is at least one visible column -- ...
      if (localDataSource.Count == numHiddenCols)
      {
        scriptInfo.Errors.Add(new ScriptError(Util.Global.GetString("Invalid column specification"), Util.Global.GetString("A table must contain at least one visible (non-hidden) column"), pageControl));
      }
    }
  }
}
