/*
 * Holds the SQL text, as static strings, that reads Teradata catalog views (DBC.DatabasesV,
 * TablesV/TablesVX, ColumnsV, FunctionsV/FunctionsVX, All_RI_ChildrenV, TableSizeV, TableTextV)
 * and runs HELP and SHOW commands. Most queries take their inputs as positional ? markers, in
 * database-then-object order, so values must be bound in that order. A few strings also carry a
 * {0} slot that must be filled before the text is valid SQL. The HELP and SHOW strings wrap each ?
 * in a {{Quote(?)}} marker instead. Coded catalog values such as type, protection and kind codes
 * are turned into readable labels by CASE expressions inside the SQL itself.
 */
namespace Quest.Toad.Teradata.SQLs {
  /// <summary>
  /// Holds no state beyond these strings. Its members are internal, so only this assembly can reach
  /// them.
  /// </summary>
  static class SelectStatements {
                
    #region IndexListSql
    /// <summary>
    /// IndexListSql is the only const here; every other member is a static field, which can be
    /// reassigned at run time. In a C# verbatim literal the doubled braces stay as written, so this
    /// text keeps its {{Quote(?)}} markers around the database and object name.
    /// </summary>
    internal const string IndexListSql = @"HELP INDEX {{Quote(?)}}.{{Quote(?)}}";
    #endregion
    #region GetDatabaseInfo
    /// <summary>
    /// Returns one row for the database named by the single ? parameter, and no row if the name is
    /// unknown. Space columns divide bytes by 1024*1024 = 1048576 and cast to Decimal(38,3), so a
    /// PermSpace of 5242880 shows as 5.000. ProtectionType and DBKind codes other than the two
    /// listed show as 'Unknown'.
    /// </summary>
    internal static string GetDatabaseInfo = @"Select  DatabaseName ""Database name"" , CreatorName ""Creator"" , OwnerName ""Owner"",
        AccountName ""Account name"",
        Case 
            when ProtectionType = 'F' Then 'Fallback'
            when ProtectionType = 'N' Then 'None'
            else 'Unknown' 
          end ""Protection type"",        
        JournalFlag,  -- we deal with Journal in the code
        -- Returns an integer indicating the total space allocated to the database on all AMPs.
        Cast(PermSpace / (1024 * 1024) as Decimal(38, 3)) as ""Curent size on all AMPs (Mb)"" ,        
        -- Returns an integer indicating the maximum spool space allowed for the database.
        -- SpoolSpace is 0 if DatabaseName is PUBLIC.
        Cast(SpoolSpace / (1024 * 1024) as Decimal(38, 3)) as ""Max spool space allowed (Mb)"" ,
        -- Returns the maximum temporary space allocated for a database, profile, or user in bytes.
        Cast(TempSpace / (1024 * 1024) as Decimal(38, 3)) as ""Max temp space allocated (Mb)"" ,        
        CommentString ""Comment"",
        CreateTimeStamp ""Create time"",
        LastAlterName ""Last alter name"",
        LastAlterTimeStamp ""Last alter time"",
        Case 
            when DBKind = 'D' Then 'Database'
            when DBKind = 'U' Then 'User'
            else 'Unknown' 
          end ""Kind"",
        -- DBKind,
       -- AccessCount,
        LastAccessTimeStamp ""Last access time""
       FROM DBC.DatabasesV 
       WHERE DatabaseName = ? ";
    #endregion

    #region ListOfDatabases
    /// <summary>
    /// Takes no parameters and returns one column listing every database name in the view, sorted.
    /// </summary>
    internal static string ListOfDatabases = @"SELECT DatabaseName FROM DBC.DatabasesV ORDER BY DatabaseName";
    #endregion

    #region TableColumnListSql
    /// <summary>
    /// Bound with database then table name; returns one row per column, ordered by ColumnId. Type
    /// rebuilds a DDL-style type from the code and size columns, and each size part is wrapped in
    /// COALESCE because || with NULL gives NULL. A DECIMAL with 10 and 2 digits gives
    /// DECIMAL(10,2); with no fraction it gives DECIMAL(10). For CharType 2 or 4 the byte length is
    /// halved, so a ColumnLength of 200 prints as VARCHAR(100). For NUMBER, a fractional value of
    /// -128 gives bare NUMBER, and a total of -128 prints '*', giving NUMBER( *, 3). Identity is
    /// NULL for IdColType values other than GA, GD or null.
    /// </summary>
    internal static string TableColumnListSql = @"select ColumnId, ColumnName as Name, 
      ColumnType,
      Case 
        when Cols.ColumnType = 'I' Then 'INTEGER'
        when Cols.ColumnType = 'D' Then 
          'DECIMAL' || COALESCE('(' || DecimalTotalDigits || 
          COALESCE(',' || DecimalFractionalDigits, '') || ')', '')    
        when Cols.ColumnType = 'I1' Then 'BYTEINT' 
        when Cols.ColumnType = 'I2' Then 'SMALLINT' 
        when Cols.ColumnType = 'I8' Then 'BIGINT' 
        when Cols.ColumnType = 'F' Then 'FLOAT' 
        when Cols.ColumnType = 'DA' Then 'DATE' 
        when Cols.ColumnType = 'AT' Then 'TIME' || 
          COALESCE('(' || DecimalFractionalDigits || ')', '')   
        when Cols.ColumnType = 'TS' Then 'TIMESTAMP' || 
          COALESCE('(' || DecimalFractionalDigits || ')', '')
        when Cols.ColumnType = 'TZ' Then 'TIME' || 
          COALESCE('(' || DecimalFractionalDigits || ')', '') || ' WITH TIME ZONE'    
        when Cols.ColumnType = 'SZ' Then 'TIMESTAMP' || 
          COALESCE('(' || DecimalFractionalDigits || ')', '') || ' WITH TIME ZONE'      
        when Cols.ColumnType = 'YR' Then 'INERVAL YEAR' || 
          COALESCE('(' || DecimalTotalDigits || ')', '')    
        when Cols.ColumnType = 'YM' Then 'INERVAL YEAR' || 
          COALESCE('(' || DecimalTotalDigits || ')', '')  || ' TO MONTH'
        when Cols.ColumnType = 'MO' Then 'INERVAL MONTH' || 
          COALESCE('(' || DecimalTotalDigits || ')', '')  
        when Cols.ColumnType = 'DY' Then 'INERVAL DAY' || 
          COALESCE('(' || DecimalTotalDigits || ')', '')  
        when Cols.ColumnType = 'DH' Then 'INERVAL DAY' || 
          COALESCE('(' || DecimalTotalDigits || ')', '')  || ' TO HOUR'
        when Cols.ColumnType = 'DM' Then 'INERVAL DAY' || 
          COALESCE('(' || DecimalTotalDigits || ')', '')  || ' TO MINUTE'    
        when Cols.ColumnType = 'DS' Then 'INERVAL DAY' || 
          COALESCE('(' || DecimalTotalDigits || ')', '')  || ' TO SECOND' 
            || COALESCE('(' || DecimalFractionalDigits || ')', '')
         when Cols.ColumnType = 'HR' Then 'INERVAL HOUR' || 
          COALESCE('(' || DecimalTotalDigits || ')', '')    
         when Cols.ColumnType = 'HM' Then 'INERVAL HOUR' || 
          COALESCE('(' || DecimalTotalDigits || ')', '') || ' TO MINUTE'    
        when Cols.ColumnType = 'HS' Then 'INERVAL HOUR' || 
          COALESCE('(' || DecimalTotalDigits || ')', '')  || ' TO SECOND' 
            || COALESCE('(' || DecimalFractionalDigits || ')', '')
        when Cols.ColumnType = 'MI' Then 'INERVAL MINUTE' || 
          COALESCE('(' || DecimalTotalDigits || ')', '')   
        when Cols.ColumnType = 'MS' Then 'INERVAL MINUTE' || 
          COALESCE('(' || DecimalTotalDigits || ')', '') || ' TO SECOND' 
            || COALESCE('(' || DecimalFractionalDigits || ')', '')  
        when Cols.ColumnType = 'SC' Then 
          'INERVAL SECOND' || COALESCE('(' || DecimalTotalDigits || 
          COALESCE(',' || DecimalFractionalDigits, '') || ')', '')
        when Cols.ColumnType = 'PD' Then 'PERIOD(DATE)'  
        when Cols.ColumnType = 'PT' Then 
          'PERIOD(TIME' || COALESCE('(' || DecimalFractionalDigits || ')', '') || ')'    
        when Cols.ColumnType = 'PZ' Then 
          'PERIOD(TIME' || COALESCE('(' || DecimalFractionalDigits || ')', '') || ' WITH TIME ZONE)'    
        when Cols.ColumnType = 'PS' Then 
          'PERIOD(TIMESTAMP' || COALESCE('(' || DecimalFractionalDigits || ')', '') || ')'    
        when Cols.ColumnType = 'PM' Then 
          'PERIOD(TIMESTAMP' || COALESCE('(' || DecimalFractionalDigits || ')', '') || 
          ' WITH TIME ZONE)'    
        when Cols.ColumnType = 'CF' Then 'CHAR' || 
          case  -- CAST is needed to avoid expression like CHAR(2,300 ).
                -- for unlnown reasons TOAD/or Client or something else formats the number ?????
            when CharType = 2 or CharType = 4  then -- UNICODE or GRAPHIC
              COALESCE('(' || TRIM(CAST(ColumnLength/2 as INTEGER))  || ')', '')     
            else
              COALESCE('(' || TRIM(CAST(ColumnLength as INTEGER)) || ')', '')     
          end   
        when Cols.ColumnType = 'CV' Then 'VARCHAR' || 
          case 
            when CharType = 2 or CharType = 4  then -- UNICODE or GRAPHIC
              COALESCE('(' || TRIM(CAST(ColumnLength/2 as INTEGER))  || ')', '')     
            else
              COALESCE('(' || TRIM(CAST(ColumnLength as INTEGER)) || ')', '')     
          end   
        when Cols.ColumnType = 'CO' Then 'CLOB' || 
          case -- need cast to avoid expression like clob(20,300,300 )
            when CharType = 2 or CharType = 4  then -- UNICODE or GRAPHIC
              COALESCE('(' || TRIM(CAST(ColumnLength/2 as INTEGER))  || ')', '')     
            else 
              COALESCE('(' || TRIM(CAST(ColumnLength as INTEGER)) || ')', '')     
          end
        when Cols.ColumnType = 'BF' Then 
          'BYTE' || COALESCE('(' || TRIM(CAST(ColumnLength as INTEGER)) || ')', '')   
        when Cols.ColumnType = 'BV' Then 
          'VARBYTE' || COALESCE('(' || TRIM(CAST(ColumnLength as INTEGER)) || ')', '')   
        when Cols.ColumnType = 'BO' Then 
          'BLOB' || COALESCE('(' || TRIM(CAST(ColumnLength as INTEGER)) || ')', '')           
        when Cols.ColumnType = 'N' Then 
          'NUMBER' || 
          CASE WHEN DecimalFractionalDigits = -128 THEN  ''
          ELSE           
            COALESCE('( ' ||             
            CASE WHEN DecimalTotalDigits = -128 THEN  '*'
            ELSE 
              CAST (DecimalTotalDigits AS varchar(20))
            end
            || COALESCE(', ' || CAST(DecimalFractionalDigits AS varchar(20)), '') || ')', '')
          end
        else 'Unknown Type'
      end  ""Type"", 
      case 
        when Cols.CharType = 1 then 'LATIN'
        when Cols.CharType = 2 then 'UNICODE'
        when Cols.CharType = 3 then 'KANJISJIS'
        when Cols.CharType = 4 then 'GRAPHIC'
        when Cols.CharType = 5 then 'KANJI1'
        else ''
      end ""Character Set"", 
        ColumnFormat as ""Format"", ColumnTitle, 
        Nullable,

      case 
        when IdColType is null then ''
        when idColType = 'GA' then 'Generated always'
        when idColType = 'GD' then 'Generated by default'
      end ""Identity"",
        COALESCE(DefaultValue, '') as ""Default Value"",
        DecimalTotalDigits, 
        DecimalFractionalDigits,
        ColumnLength, 
        UpperCaseFlag,
        CommentString

      from dbc.columnsV Cols
      where       
        DatabaseName = ?  -- 'Samples' 
        and TableName = ?  -- 'Test_Type'
      order by ColumnId ";
    #endregion

    #region TablesSqlVX
    /// <summary>
    /// The database name is the one ? parameter. Returns tables of kind 'T' or 'O' from
    /// DBC.TablesVX, sorted by name. TablesSqlV runs the same query against DBC.TablesV.
    /// </summary>
    internal static string TablesSqlVX = @"Select tabs.DatabaseName, tabs.TableName, tabs.TableKind
        from DBC.TablesVX tabs
        where tabs.DatabaseName = ?         
        and (tabs.TableKind = 'T' or tabs.TableKind = 'O' )
        order by tabs.TableName ";
    #endregion

    #region ObjectsSqlVX
    /// <summary>
    /// The {0} slot sits outside quotes, so whatever is put there must already be a quoted literal
    /// such as 'V', which produces TableKind = 'V'. A bare letter would not be a string literal
    /// there. The ? before it still binds the database name.
    /// </summary>
    internal static string ObjectsSqlVX = @"Select tabs.DatabaseName, tabs.TableName, tabs.TableKind
        from DBC.TablesVX tabs
        where tabs.DatabaseName = ? 
        and tabs.TableKind = {0}   
        order by tabs.TableName ";
    #endregion

    #region FunctionSqlVX
    /// <summary>
    /// Returns every column of DBC.FunctionsVX for one database, limited to FunctionType 'F' and
    /// sorted by FunctionName. FunctionSqlV differs only in reading DBC.FunctionsV.
    /// </summary>
    internal static string FunctionSqlVX = @"Select * from DBC.FunctionsVX
        where DatabaseName = ? 
        and FunctionType = 'F'   
        order by FunctionName ";
    #endregion
    #region ObjectsSqlV
    /// <summary>
    /// Same as ObjectsSqlVX, including the unquoted {0} slot that needs a quoted kind value, but
    /// reads DBC.TablesV.
    /// </summary>
    internal static string ObjectsSqlV = @"Select tabs.DatabaseName, tabs.TableName, tabs.TableKind
        from DBC.TablesV tabs
        where tabs.DatabaseName = ? 
        and tabs.TableKind = {0}   
        order by tabs.TableName ";
    #endregion

    #region TablesSqlV
    /// <summary>
    /// Same filter on kinds 'T' and 'O', same parameter and same order as TablesSqlVX, against
    /// DBC.TablesV.
    /// </summary>
    internal static string TablesSqlV = @"Select tabs.DatabaseName, tabs.TableName, tabs.TableKind
        from DBC.TablesV tabs
        where tabs.DatabaseName = ? 
        and (tabs.TableKind = 'T' or tabs.TableKind = 'O' )  
        order by tabs.TableName ";
    #endregion
    #region FunctionSqlV
    /// <summary>
    /// Same function listing as FunctionSqlVX, against DBC.FunctionsV. Because it selects *, the
    /// returned columns are whatever that view defines.
    /// </summary>
    internal static string FunctionSqlV = @"Select * from DBC.FunctionsV
        where DatabaseName = ? 
        and FunctionType = 'F'   
        order by FunctionName ";
    #endregion
    #region GetChildsSql
    /// <summary>
    /// Finds the rows where the given table is the parent of a referential constraint. Binding
    /// order is parent database, then parent table. Ordering by ChildDB, ChildTable and IndexID
    /// keeps the rows of one child and constraint together.
    /// </summary>
    internal static string GetChildsSql = @"select * from dbc.All_RI_ChildrenV
        where ParentDB = ? -- 'Samples'
        and ParentTable = ? -- 'Parent'
        order by  ChildDB, ChildTable, IndexID";
    #endregion
    #region GetParentsSql
    /// <summary>
    /// Reverse lookup over the same view: it binds the child database, then the child table, and
    /// lists the parents that child refers to, grouped by ParentDB, ParentTable and IndexID.
    /// </summary>
    internal static string GetParentsSql = @"select * from dbc.All_RI_ChildrenV
        where ChildDB = ? -- 'Samples'
        and ChildTable = ? -- 'Parent'
        order by ParentDB, ParentTable, IndexID ";
    #endregion
    #region TablePropertiesSql
    /// <summary>
    /// Binds database then table name. The derived table sums CurrentPerm and PeakPerm over all
    /// DBC.TableSizeV rows of each table. Because of the inner join, a table with no TableSizeV
    /// rows returns no row at all. Sizes are bytes divided by 1048576, so a summed CurrentPerm of
    /// 3145728 shows as 3.000.
    /// </summary>
    internal static string TablePropertiesSql = @"Select  tables.DatabaseName ""Database"", tables.TableName ""Name"", tables.Version,
          tables.CommentString as ""Comment"", 
          Cast(CurrentPerm / (1024 * 1024) as Decimal(38, 3)) as ""Curent size (Mb)"" ,
          Cast(PeakPerm / (1024 * 1024) as Decimal(38, 3)) as ""Peak size (Mb)"",
          tables.CreatorName as Creator,
          Case 
            when tables.ProtectionType = 'F' Then 'Fallback'
            when tables.ProtectionType = 'N' Then 'None'
            else 'Unknown' 
          end ""Protection type"",
          tables.JournalFlag -- changed in QueryDone
       FROM DBC.TablesV tables
    , (select DatabaseName, TableName, Sum(CurrentPerm) as CurrentPerm, Sum(PeakPerm) as PeakPerm
         from DBC.TableSizeV group by DatabaseName, TableName) tableSize
       WHERE 
          tables.DatabaseName =  tableSize.DatabaseName
          and tables.TableName = tableSize.TableName  
          and tables.DatabaseName = ? 
          and tables.TableName = ?  ";
    #endregion
    #region FunctionPropertiesSql
    /// <summary>
    /// Returns the catalog row for one function, bound by database name and then by SpecificName
    /// rather than FunctionName, so the value passed second must be the specific name.
    /// </summary>
    internal static string FunctionPropertiesSql = @"Select 
          DatabaseName  ""Database"",
          FunctionName  ""Function name"",
          SpecificName  ""Specific name"",
          FunctionId  ""Function Id"",
          NumParameters,
          ParameterDataTypes,
          FunctionType,
          ExternalName,
          SrcFileLanguage,
          NoSQLDataAccess,
          ParameterStyle,
          DeterministicOpt,
          NullCall,
          -- PrepareCount,
          ExecProtectionMode

      from
        DBC.FunctionsV
        where DatabaseName = ?
        and SpecificName = ? ";
    #endregion
    #region CreateFunctionSql
    internal static string CreateFunctionSql = @"
    select LineNo, DatabaseName, TableName, RequestText from 
    (
      Select 0 as LineNo, RequestText, DatabaseName, TableName 
      from DBC.TablesV 
      where 
        TableKind = '{0}' 
        and (RequestTxtOverflow is null or RequestTxtOverflow <> 'R')
      union all
      select LineNo, RequestText, DatabaseName, TableName 
      from DBC.TableTextV 
      where 
        TableKind = '{0}' 
    ) as tmp
    where DatabaseName = ?
    and TableName = ?
    order by 
      tmp.LineNo";
    #endregion
    #region ParamList
    /// <summary>
    /// Uses the same column query and type labels as TableColumnListSql, bound with database name
    /// and then with the object name held in TableName. It differs in also returning
    /// SPParameterType and in having no NUMBER or Identity expression.
    /// </summary>
    internal static string ParamList = @"select ColumnId, SPParameterType,
      ColumnName as Name, 
      ColumnType,
      Case 
        when Cols.ColumnType = 'I' Then 'INTEGER'
        when Cols.ColumnType = 'D' Then 
          'DECIMAL' || COALESCE('(' || DecimalTotalDigits || 
          COALESCE(',' || DecimalFractionalDigits, '') || ')', '')    
        when Cols.ColumnType = 'I1' Then 'BYTEINT' 
        when Cols.ColumnType = 'I2' Then 'SMALLINT' 
        when Cols.ColumnType = 'I8' Then 'BIGINT' 
        when Cols.ColumnType = 'F' Then 'FLOAT' 
        when Cols.ColumnType = 'DA' Then 'DATE' 
        when Cols.ColumnType = 'AT' Then 'TIME' || 
          COALESCE('(' || DecimalFractionalDigits || ')', '')   
        when Cols.ColumnType = 'TS' Then 'TIMESTAMP' || 
          COALESCE('(' || DecimalFractionalDigits || ')', '')
        when Cols.ColumnType = 'TZ' Then 'TIME' || 
          COALESCE('(' || DecimalFractionalDigits || ')', '') || ' WITH TIME ZONE'    
        when Cols.ColumnType = 'SZ' Then 'TIMESTAMP' || 
          COALESCE('(' || DecimalFractionalDigits || ')', '') || ' WITH TIME ZONE'      
        when Cols.ColumnType = 'YR' Then 'INERVAL YEAR' || 
          COALESCE('(' || DecimalTotalDigits || ')', '')    
        when Cols.ColumnType = 'YM' Then 'INERVAL YEAR' || 
          COALESCE('(' || DecimalTotalDigits || ')', '')  || ' TO MONTH'
        when Cols.ColumnType = 'MO' Then 'INERVAL MONTH' || 
          COALESCE('(' || DecimalTotalDigits || ')', '')  
        when Cols.ColumnType = 'DY' Then 'INERVAL DAY' || 
          COALESCE('(' || DecimalTotalDigits || ')', '')  
        when Cols.ColumnType = 'DH' Then 'INERVAL DAY' || 
          COALESCE('(' || DecimalTotalDigits || ')', '')  || ' TO HOUR'
        when Cols.ColumnType = 'DM' Then 'INERVAL DAY' || 
          COALESCE('(' || DecimalTotalDigits || ')', '')  || ' TO MINUTE'    
        when Cols.ColumnType = 'DS' Then 'INERVAL DAY' || 
          COALESCE('(' || DecimalTotalDigits || ')', '')  || ' TO SECOND' 
            || COALESCE('(' || DecimalFractionalDigits || ')', '')
         when Cols.ColumnType = 'HR' Then 'INERVAL HOUR' || 
          COALESCE('(' || DecimalTotalDigits || ')', '')    
         when Cols.ColumnType = 'HM' Then 'INERVAL HOUR' || 
          COALESCE('(' || DecimalTotalDigits || ')', '') || ' TO MINUTE'    
        when Cols.ColumnType = 'HS' Then 'INERVAL HOUR' || 
          COALESCE('(' || DecimalTotalDigits || ')', '')  || ' TO SECOND' 
            || COALESCE('(' || DecimalFractionalDigits || ')', '')
        when Cols.ColumnType = 'MI' Then 'INERVAL MINUTE' || 
          COALESCE('(' || DecimalTotalDigits || ')', '')   
        when Cols.ColumnType = 'MS' Then 'INERVAL MINUTE' || 
          COALESCE('(' || DecimalTotalDigits || ')', '') || ' TO SECOND' 
            || COALESCE('(' || DecimalFractionalDigits || ')', '')  
        when Cols.ColumnType = 'SC' Then 
          'INERVAL SECOND' || COALESCE('(' || DecimalTotalDigits || 
          COALESCE(',' || DecimalFractionalDigits, '') || ')', '')
        when Cols.ColumnType = 'PD' Then 'PERIOD(DATE)'  
        when Cols.ColumnType = 'PT' Then 
          'PERIOD(TIME' || COALESCE('(' || DecimalFractionalDigits || ')', '') || ')'    
        when Cols.ColumnType = 'PZ' Then 
          'PERIOD(TIME' || COALESCE('(' || DecimalFractionalDigits || ')', '') || ' WITH TIME ZONE)'    
        when Cols.ColumnType = 'PS' Then 
          'PERIOD(TIMESTAMP' || COALESCE('(' || DecimalFractionalDigits || ')', '') || ')'    
        when Cols.ColumnType = 'PM' Then 
          'PERIOD(TIMESTAMP' || COALESCE('(' || DecimalFractionalDigits || ')', '') || 
          ' WITH TIME ZONE)'    
        when Cols.ColumnType = 'CF' Then 'CHAR' || 
          case  -- CAST is needed to avoid expression like CHAR(2,300 ).
                -- for unlnown reasons TOAD/or Client or something else formats the number ?????
            when CharType = 2 or CharType = 4  then -- UNICODE or GRAPHIC
              COALESCE('(' || TRIM(CAST(ColumnLength/2 as INTEGER))  || ')', '')     
            else
              COALESCE('(' || TRIM(CAST(ColumnLength as INTEGER)) || ')', '')     
          end   
        when Cols.ColumnType = 'CV' Then 'VARCHAR' || 
          case 
            when CharType = 2 or CharType = 4  then -- UNICODE or GRAPHIC
              COALESCE('(' || TRIM(CAST(ColumnLength/2 as INTEGER))  || ')', '')     
            else
              COALESCE('(' || TRIM(CAST(ColumnLength as INTEGER)) || ')', '')     
          end   
        when Cols.ColumnType = 'CO' Then 'CLOB' || 
          case -- need cast to avoid expression like clob(20,300,300 )
            when CharType = 2 or CharType = 4  then -- UNICODE or GRAPHIC
              COALESCE('(' || TRIM(CAST(ColumnLength/2 as INTEGER))  || ')', '')     
            else 
              COALESCE('(' || TRIM(CAST(ColumnLength as INTEGER)) || ')', '')     
          end
        when Cols.ColumnType = 'BF' Then 
          'BYTE' || COALESCE('(' || TRIM(CAST(ColumnLength as INTEGER)) || ')', '')   
        when Cols.ColumnType = 'BV' Then 
          'VARBYTE' || COALESCE('(' || TRIM(CAST(ColumnLength as INTEGER)) || ')', '')   
        when Cols.ColumnType = 'BO' Then 
          'BLOB' || COALESCE('(' || TRIM(CAST(ColumnLength as INTEGER)) || ')', '')   
        else 'Unknown Type'
      end  ""Type"", 
      case 
        when Cols.CharType = 1 then 'LATIN'
        when Cols.CharType = 2 then 'UNICODE'
        when Cols.CharType = 3 then 'KANJISJIS'
        when Cols.CharType = 4 then 'GRAPHIC'
        when Cols.CharType = 5 then 'KANJI1'
        else ''
      end ""Character Set"", 
        ColumnFormat as ""Format"", ColumnTitle, 
        Nullable,
        COALESCE(DefaultValue, '') as ""Default Value"",
        DecimalTotalDigits, 
        DecimalFractionalDigits,
        ColumnLength, 
        UpperCaseFlag,
        CommentString
      from dbc.columnsV Cols
      where       
        DatabaseName = ?  -- 'Samples' 
        and TableName = ?  -- 'Test_Type'
      order by ColumnId ";
    #endregion
    #region CreateMacroSql
    /// <summary>
    /// Same two-branch line assembly as CreateFunctionSql, but with TableKind fixed to 'M' instead
    /// of a {0} slot, so no formatting step is needed. It binds the database and then the name.
    /// </summary>
    internal static string CreateMacroSql = @" select LineNo, DatabaseName, TableName, RequestText from 
    (
      Select 0 as LineNo, RequestText, DatabaseName, TableName 
      from DBC.TablesV
      where 
        TableKind = 'M' 
        and (RequestTxtOverflow is null or RequestTxtOverflow <> 'R')
      union all
      select LineNo, RequestText, DatabaseName, TableName 
      from DBC.TableTextV
      where 
        TableKind = 'M' 
    ) as tmp
    where DatabaseName = ?
    and TableName = ?
    order by tmp.LineNo";
    #endregion
    #region CreateProcedureSql
    /// <summary>
    /// Text of a SHOW PROCEDURE command. As in the other HELP and SHOW strings, the database and
    /// object name each sit inside a {{Quote(?)}} marker rather than a bare ?.
    /// </summary>
    internal static string CreateProcedureSql = @"SHOW PROCEDURE {{Quote(?)}}.{{Quote(?)}}";
    #endregion

    #region CreateTableScriptSql
    /// <summary>
    /// SHOW TABLE for one table, using the same two-marker pattern of database then table.
    /// </summary>
    internal static string CreateTableScriptSql = @"SHOW TABLE {{Quote(?)}}.{{Quote(?)}}";
    #endregion

    #region CreateViewScriptSql
    /// <summary>
    /// SHOW VIEW for one view, using the same two-marker pattern of database then view.
    /// </summary>
    internal static string CreateViewScriptSql = @"SHOW VIEW {{Quote(?)}}.{{Quote(?)}}";
    #endregion
    #region ViewColumnListSql
    /// <summary>
    /// HELP COLUMN * asks for every column of the named object. Unlike TableColumnListSql, the
    /// column details come from the command's own output rather than from dbc.columnsV.
    /// </summary>
    internal static string ViewColumnListSql = @"HELP COLUMN * From {{Quote(?)}}.{{Quote(?)}}";
    #endregion
    #region FunctionParamsSql
    /// <summary>
    /// HELP SPECIFIC FUNCTION takes the specific name as its second marker. This matches
    /// FunctionPropertiesSql, which also filters on SpecificName.
    /// </summary>
    internal static string FunctionParamsSql = @"HELP SPECIFIC FUNCTION {{Quote(?)}}.{{Quote(?)}}";
    #endregion
  }
}
