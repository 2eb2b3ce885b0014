/*
 * Builds the "uses" and "used by" dependency lists for a DB2 distinct type, against either the LUW
 * or the z/OS catalog. A static Init fills shared Sql objects, each holding catalog query variants
 * registered under a platform tag and a version string. The constructor parses the type's schema
 * and name from the trl string into bind-parameter arrays. The two Generate methods pick queries
 * by connection type, pair each one with a location path and its parameters, and attach a
 * completion callback. When a query finishes, the callback relabels the result columns for that
 * platform, folds the specific name into the displayed name, and translates object type codes.
 * Init must have run before either Generate method, since both read the static fields it sets.
 */
using System;
using System.Data.Common;

using Quest.FastData;
using Quest.Toad.DB2;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Metadata;
using Quest.Toad.DB2.Trl;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.DistinctType
{
  /// <summary>
  /// This class implements dependency for DISTINCTTYPE/USESBY type.
  /// </summary>
  internal sealed class DistinctTypeDependencyTrl: DB2DependencyTrl, ITrlImages
  {
    /// <summary>
    /// Initialize sql queries.
    /// </summary>
    public static void Init()
    {
      // Uses

      // SCHEMA, NAME, OBJTYPE
      if (sqlUsesSchema == null)
      {
        // Every Sql field below is assigned inside this single null check, so testing
        // sqlUsesSchema alone makes later Init calls do nothing. The schema query binds the type's
        // schema and name and yields at most one row: a null SCHEMA, the type's own schema as
        // NAME, and the literal 'Schema' as object type, with DISTINCT collapsing repeats.
        sqlUsesSchema = new Sql(typeof (DistinctTypeDependencyTrl), "SchemaUses", "Schema Uses",
          " select distinct cast(null as varchar(128)) as SCHEMA, TYPESCHEMA as NAME, 'Schema' as objtype " +
          " from SysCat.Datatypes " +
          " where METATYPE in ('T', 'A') " +
          " and " +
          " TYPESCHEMA = ? and " +
          " TYPENAME = ? " +
          " for fetch only with UR",
          "DB2", "8.1");

        // The z/OS variant, tagged DB2ZOS, reads SYSIBM.SYSDATATYPES and trims trailing blanks
        // from the schema name; it has no DISTINCT, so each matching catalog row yields a row.
        sqlUsesSchema.Add(
          " SELECT cast(null as varchar(128)) as SCHEMA,  SYSIBM.RTRIM(SCHEMA) as NAME, 'Schema' as objtype " +
          " FROM SYSIBM.SYSDATATYPES " +
          " WHERE METATYPE in ('T', 'A') and " +
          " SCHEMA = ? and " +
          " NAME = ? " +
          " FOR FETCH ONLY WITH UR",
          "DB2ZOS", "8.1");


        // Used By next group

        // Tables
        // SCHEMA, NAME, specicifname, OBJTYPE
        // Tables used in columns

        sqlUsedByTable1 = new Sql(typeof (DistinctTypeDependencyTrl), "Table1UsedBy", "Table Used By",
          " select distinct t.TABSCHEMA as schema, " +
          "cast(t.TABNAME as varchar(254)) as name , " +
          "cast('' as varchar(128)) as specificname, " +
          "t.TYPE as objtype " +
          "from " +
          "syscat.columns c, " +
          "syscat.tables t " +
          " where " +
          "c.typeschema= ? and " +
          "c.typename = ? and " +
          " (c.tabschema, c.tabname) = (t.tabschema, t.tabname) " +
          " order by 4, 1, 2 " +
          " for fetch only with UR",
          "DB2", "8.1");

        // The version 10.0 variant is the same column query with t.control added as a fifth
        // column. Every used-by query keeps schema, name, specificname and the type column as its
        // first four columns, which order by 4, 1, 2 relies on to sort by object type, then
        // schema, then name.
        sqlUsedByTable1.Add(
          " select distinct t.TABSCHEMA as schema, " +
          "cast(t.TABNAME as varchar(254)) as name , " +
          "cast('' as varchar(128)) as specificname, " +
          "t.TYPE as objtype, t.control " +
          "from " +
          "syscat.columns c, " +
          "syscat.tables t " +
          " where " +
          "c.typeschema= ? and " +
          "c.typename = ? and " +
          " (c.tabschema, c.tabname) = (t.tabschema, t.tabname) " +
          " order by 4, 1, 2 " +
          " for fetch only with UR",
          "DB2", "10.0");

        // Tables where the distinct type is the target type
        // SCHEMA, NAME, specicifname, OBJTYPE
        sqlUsedByTable2 = new Sql(typeof (DistinctTypeDependencyTrl), "Table2UsedBy", "Table Used By",
          " select distinct t.TABSCHEMA as schema, " +
          "cast(t.TABNAME as varchar(254)) as name , " +
          "cast('' as varchar(128)) as specificname, " +
          "t.TYPE as objtype " +
          "from " +
          "syscat.columns c, " +
          "syscat.tables t " +
          " where target_typeschema = ? and " +
          "target_typename = ? and " +
          " (c.tabschema, c.tabname) = (t.tabschema, t.tabname) " +
          " order by 4, 1, 2 " +
          " for fetch only with UR",
          "DB2", "8.1");

        // Tables with rowtype
        // SCHEMA, NAME, specicifname, OBJTYPE
        sqlUsedByTable3 = new Sql(typeof (DistinctTypeDependencyTrl), "Table3UsedBy", "Table Used By",
          " select distinct t.tabschema as schema, " +
          "cast(t.tabname as varchar(254)) as name, " +
          "cast('' as varchar(128)) as specificname, " +
          "t.type as objtype " +
          "from " +
          "syscat.tables t " +
          " where " +
          "t.rowtypeschema = ? and " +
          "t.rowtypename = ? " +
          " order by 4, 1, 2 " +
          " for fetch only with UR",
          "DB2", "8.1");


        // Routines where the distinct type is in the parameter list
        // SCHEMA, NAME, specicifname, OBJTYPE
        sqlUsedByRoutine1 = new Sql(typeof (DistinctTypeDependencyTrl), "Routine1UsedBy", "Routine Used By",
          " select distinct r.routineschema as schema, " +
          "cast(r.routinename as varchar(254)) as name, " +
          "r.specificname as specificname, " +
          "r.routinetype as objtype " +
          "from " +
          "syscat.routineparms p, " +
          "syscat.routines r " +
          " where " +
          "p.typeschema = ? and " +
          "p.typename = ? and " +
          " r.Origin != 'N' and r.Origin != 'S' and " +
          " (p.routineschema, p.specificname) = (r.routineschema, r.specificname) " +
          " order by 4, 1, 2 " +
          " for fetch only with UR",
          "DB2", "8.1");

        // Routines where the specific type is used
        // SCHEMA, NAME, specicifname, OBJTYPE
        sqlUsedByRoutine1.Add(
          " select distinct r.routineschema as schema, " +
          " cast(r.routinename as varchar(254)) as name, " +
          " r.specificname as specificname, " +
          " r.routinetype as objtype " +
          " from" +
          " syscat.routinedep rd," +
          "syscat.datatypes dt," +
          "SYSCAT.ROUTINES r " +
          " where  " +
          " dt.typeschema = rd.bschema AND " +
          " dt.typename = rd.bname AND " +
          " r.SPECIFICNAME = rd.SPECIFICNAME AND " +
          " rd.BTYPE = 'R' " +
          " AND " +
          " dt.METATYPE = 'T' " +
          " AND " +
          " dt.typeschema = ? " +
          " AND " +
          " dt.typename = ? " +
          " order by 4, 1, 2 " +
          " for fetch only with UR",
          "DB2", "9.7");

        // Index extensions where the distinct type is in the parameter list
        // SCHEMA, NAME, specicifname, OBJTYPE
        sqlUsedByIndexExtension = new Sql(typeof (DistinctTypeDependencyTrl), "IndexExtensionUsedBy", "Index Used By",
          " select distinct ieschema as schema, " +
          "cast(iename as varchar(254)) as name, " +
          "cast('' as varchar(128)) as specificname, " +
          "'Index Extension' as objtype " +
          " from syscat.indexextensionparms " +
          " where typeschema = ? and " +
          "typename = ? " +
          " order by 4, 1, 2 " +
          " for fetch only with UR",
          "DB2", "8.1");


        // Sequences where the data type is used
        // SCHEMA, NAME, specicifname, OBJTYPE
        sqlUsedBySequence = new Sql(typeof (DistinctTypeDependencyTrl), "SequenceUsedBy", "Routine Used By",
          " select distinct seqschema as schema, " +
          "cast(seqname as varchar(254)) as name, " +
          "cast('' as varchar(128)) as specificname, " +
          "'Sequence' as objtype " +
          " from syscat.sequences s, syscat.datatypes d " +
          " where d.typeschema = ? and " +
          "d.typename = ? and " +
          " s.datatypeid = d.typeid " +
          " order by 4, 1, 2 " +
          " for fetch only with UR",
          "DB2", "8.1");


        // Structure Types
        // SCHEMA, NAME, specicifname, OBJTYPE
        sqlUsedByStructuredType = new Sql(typeof (DistinctTypeDependencyTrl), "StructuredTypeUsedBy",
          "Structured Type Used By",
          " select distinct typeschema as schema, " +
          "cast(typename as varchar(254)) as name, " +
          "cast('' as varchar(128)) as specificname, " +
          "'Structured Type' as objtype " +
          " from syscat.attributes " +
          " where attr_typeschema = ? and " +
          "attr_typename = ? " +
          " order by 4, 1, 2 " +
          " for fetch only with UR",
          "DB2", "8.1");

        // Package names join the trimmed package name and version with a dot, and the specific
        // name is a hex string literal of unique_id. For example, package PKG with version V1 and
        // a two-byte id 0x0A0B gives name PKG.V1 and specificname X'0A0B'. The type is matched
        // through bschema and bname with btype 'R'.
        sqlUsedByPackage = new Sql(typeof (DistinctTypeDependencyTrl), "PackageUsedBy", "Package Used By",
          " select distinct pkgschema as schema, " +
          " cast(SYSIBM.rtrim(pkgname) || '.' || SYSIBM.rtrim(pkgversion) as varchar(254)) as name, " +
          " cast('X''' || HEX(unique_id) || '''' as varchar(128)) as specificname, " +
          "'Package' as objtype " +
          " from" +
          "\tsyscat.packagedep " +
          " where " +
          "bschema = ? and " +
          "bname = ? and btype = 'R' " +
          " order by 4, 1, 2 " +
          " for fetch only with UR",
          "DB2", "8.1");

        // Used By next group

        // Tables
        // SCHEMA, NAME, specicifname, OBJTYPE
        // Tables used in columns
        // ZOS version

        sqlUsedByTable1.Add(
          " select\tDISTINCT SYSIBM.RTRIM(t.creator) as schema, " +
          "cast(SYSIBM.RTRIM(t.name) as varchar(254)) as name, " +
          " cast('' as varchar(128)) as specificname, " +
          "t.type as objtype " +
          "from sysibm.syscolumns c, " +
          "sysibm.systables t " +
          " where c.typeschema = ? and" +
          " c.typename = ? AND " +
          " c.tbcreator = t.creator\tAND c.tbname = t.name AND " +
          " (t.type = 'T' OR t.type = 'G' OR t.type = 'M' OR t.type = 'X' OR " +
          " t.type = 'V' OR t.type = 'A') " +
          " order by 4, 1, 2 " +
          " for fetch only with UR",
          "DB2ZOS", "8.1");

        // The z/OS 10.0 variant repeats the 8.1 column query with t.control added. Both keep only
        // the table types listed in the type filter and trim the padded creator and name values.
        sqlUsedByTable1.Add(
          " select\tDISTINCT SYSIBM.RTRIM(t.creator) as schema, " +
          "cast(SYSIBM.RTRIM(t.name) as varchar(254)) as name, " +
          " cast('' as varchar(128)) as specificname, " +
          "t.type as objtype, t.control " +
          "from sysibm.syscolumns c, " +
          "sysibm.systables t " +
          " where c.typeschema = ? and" +
          " c.typename = ? AND " +
          " c.tbcreator = t.creator\tAND c.tbname = t.name AND " +
          " (t.type = 'T' OR t.type = 'G' OR t.type = 'M' OR t.type = 'X' OR " +
          " t.type = 'V' OR t.type = 'A') " +
          " order by 4, 1, 2 " +
          " for fetch only with UR",
          "DB2ZOS", "10.0");

        // Routines where the distinct type is in the parameter list
        // SCHEMA, NAME, specicifname, OBJTYPE
        // ZOS uses DISTINCT TYPE
        sqlUsedByRoutine1.Add(
          @"
          SELECT distinct
            SYSIBM.RTRIM(DEP.DSCHEMA) SCHEMA,
            SYSIBM.RTRIM(DEP.DNAME) NAME,
            SYSIBM.RTRIM(R.SPECIFICNAME) AS SPECIFICNAME,
            case
              WHEN DEP.DTYPE = 'O'
              THEN 'P' 
              ELSE DEP.DTYPE
            END
              AS objtype
          FROM
            SYSIBM.SYSDEPENDENCIES DEP
            join SYSIBM.SYSDATATYPES DT on DEP.BSCHEMA = DT.""SCHEMA"" and DEP.BNAME = DT.NAME
            join SYSIBM.SYSROUTINES R ON DEP.DSCHEMA = R.""SCHEMA"" AND DEP.DNAME = R.NAME
          WHERE
            BTYPE = 'U' 
            AND DTYPE IN ('O','F')
            AND DEP.BSCHEMA = ?
            AND DEP.BNAME = ? " +
          "UNION " +
          "select distinct SYSIBM.RTRIM(R.SCHEMA) as schema, " +
          "cast(SYSIBM.RTRIM(R.NAME) as varchar(254)) as name, " +
          " SYSIBM.RTRIM(R.SPECIFICNAME) as specificname, " +
          "R.ROUTINETYPE as objtype " +
          "from SYSIBM.SYSROUTINES R, " +
          "SYSIBM.SYSPARMS P " +
          " where P.TYPESCHEMA = ? and p.typename = ? AND " +
          " r.Origin != 'S' AND (p.schema, p.specificname) = (r.schema, r.specificname) " +
          " UNION " +
          " select distinct SYSIBM.RTRIM(R.SCHEMA) as schema, " +
          "cast(SYSIBM.RTRIM(R.NAME) as varchar(254)) as name, " +
          " SYSIBM.RTRIM(R.SPECIFICNAME) as specificname, " +
          "R.ROUTINETYPE as objtype " +
          "from SYSIBM.SYSROUTINES R" +
          " , SYSIBM.SYSDATATYPES D " +
          " where D.SCHEMA = ? and D.name = ? AND " +
          " r.Origin != 'S' AND R.RETURN_TYPE = D.DATATYPEID " +
          " order by 4, 1, 2 " +
          " for fetch only with UR",
          "DB2ZOS", "8.1");

        // Sequences where the data type is used
        // SCHEMA, NAME, specicifname, OBJTYPE
        sqlUsedBySequence.Add(
          " select distinct SYSIBM.RTRIM(S.SCHEMA) as schema, " +
          "cast(SYSIBM.RTRIM(S.NAME) as varchar(254)) as name, " +
          " cast('' as varchar(128)) as specificname, " +
          "'Sequence' as objtype " +
          " from SYSIBM.SYSSEQUENCES S," +
          " SYSIBM.SYSDATATYPES D " +
          " where D.SCHEMA = ? and D.name = ? AND " +
          " S.DATATYPEID = D.DATATYPEID " +
          " order by 4, 1, 2 " +
          " for fetch only with UR",
          "DB2ZOS", "8.1");

        // The trigger query is registered only for LUW 9.7 and names its type column OBJECT TYPE
        // directly rather than OBJTYPE. It reaches SYSCAT.TRIGGERS by joining SYSCAT.TRIGDEP to
        // the type's own catalog row.
        sqlUsedByTrigger = new Sql(typeof (DistinctTypeDependencyTrl), "UsedByTrigger", "Used By Trigger",
          " select distinct t.TRIGSCHEMA as schema, " +
          "   cast(t.TRIGNAME as varchar(254)) as name, " +
          "  cast('' as varchar(128)) as specificname, " +
          "  'Trigger' as \"OBJECT TYPE\" " +
          " from " +
          "SYSCAT.TRIGDEP td,syscat.datatypes dt,SYSCAT.TRIGGERS t " +
          "   where " +
          "   dt.typeschema = td.bschema AND " +
          " dt.typename = td.bname AND " +
          " td.TRIGNAME = t.TRIGNAME AND " +
          " dt.typeschema = ? " +
          " AND " +
          " dt.typename = ? AND  dt.METATYPE = 'T'" +
          " AND " +
          " td.BTYPE = 'R' " +
          " order by 4, 1, 2 " +
          " for fetch only with UR",
          "DB2", "9.7");
      }
    }


    /// <summary>
    /// This is a constructor.
    /// </summary>
    /// <param name="trl">Data.</param>
    /// <param name="conn">Connection.</param>
    public DistinctTypeDependencyTrl(string trl, Quest.Toad.Db.IConnection conn)
      : base(trl, conn)
    {
      // Sets the help file and topic this node opens.
      this.HelpFile = "Toad.chm";
      this.HelpTopic = "1003";

      // Only the parser's Schema and DatabaseObject parts are used, as the type's schema and name.
      var t = new TrlParser(trl);

      // Bind values for every query that has two placeholders, in placeholder order: the schema
      // first, then the type name.
      parameters = new object[]
        {
          t.Schema,
          t.DatabaseObject
        };


      // The z/OS routine query unions three selects, each with its own schema and name
      // placeholders. The pair is therefore repeated three times to fill all six markers in order.
      unionParameters = new object[]
        {
          t.Schema,
          t.DatabaseObject,
          t.Schema,
          t.DatabaseObject,
          t.Schema,
          t.DatabaseObject
        };

      // Example: a type MONEY in schema FIN gives the description Distinct Type FIN.MONEY.
      Description = "Distinct Type " + t.Schema + "." + t.DatabaseObject;
    }

    /// <summary>
    /// Called to generate dependencies.
    /// </summary>
    /// <returns></returns>
    protected override TrlCollection GenerateDependUsedBy()
    {
      // Collects the entries from every query chosen for this connection.
      var c = new TrlCollection();

      // Only a Type of exactly DB2 takes the LUW queries; any other type falls through to the z/OS
      // set below.
      if (Connection.Type == "DB2")
      {
        // Each call pairs one query with its own location path, SQL1 to SQL9, and the LUW
        // callback, which relabels the result columns once that query is done.
        c.AddRange(TrlUtil.CreateDependencyCollection(
                     String.Concat(Location, "/USEDBY/SQL1"), Connection,
                     sqlUsedByTable1, parameters, new QueryDoneProcessing(QueryDone_LUW)));
        c.AddRange(TrlUtil.CreateDependencyCollection(
                     String.Concat(Location, "/USEDBY/SQL2"), Connection,
                     sqlUsedByTable2, parameters, new QueryDoneProcessing(QueryDone_LUW)));
        c.AddRange(TrlUtil.CreateDependencyCollection(
                     String.Concat(Location, "/USEDBY/SQL3"), Connection,
                     sqlUsedByTable3, parameters, new QueryDoneProcessing(QueryDone_LUW)));
        // sqlUsedByRoutine1 holds an 8.1 LUW variant over routine parameters and a 9.7 LUW variant
        // over SYSCAT.ROUTINEDEP. Both have two placeholders, so the two-item parameters array
        // fits either.
        c.AddRange(TrlUtil.CreateDependencyCollection(
                     String.Concat(Location, "/USEDBY/SQL4"), Connection,
                     sqlUsedByRoutine1, parameters, new QueryDoneProcessing(QueryDone_LUW)));
        c.AddRange(TrlUtil.CreateDependencyCollection(
                     String.Concat(Location, "/USEDBY/SQL5"), Connection,
                     sqlUsedByIndexExtension, parameters, new QueryDoneProcessing(QueryDone_LUW)));
        c.AddRange(TrlUtil.CreateDependencyCollection(
                     String.Concat(Location, "/USEDBY/SQL6"), Connection,
                     sqlUsedBySequence, parameters, new QueryDoneProcessing(QueryDone_LUW)));
        c.AddRange(TrlUtil.CreateDependencyCollection(
                     String.Concat(Location, "/USEDBY/SQL7"), Connection,
                     sqlUsedByStructuredType, parameters, new QueryDoneProcessing(QueryDone_LUW)));
        c.AddRange(TrlUtil.CreateDependencyCollection(
                     String.Concat(Location, "/USEDBY/SQL8"), Connection,
                     sqlUsedByTrigger, parameters, new QueryDoneProcessing(QueryDone_LUW)));
        c.AddRange(TrlUtil.CreateDependencyCollection(
                     String.Concat(Location, "/USEDBY/SQL9"), Connection,
                     sqlUsedByPackage, parameters, new QueryDoneProcessing(QueryDone_LUW)));

        // Returning here keeps the z/OS queries below out of the LUW result.
        return c;
      }
      // The z/OS set has three queries, at paths SQL1, SQL2 and SQL4. The second and third table
      // queries and the index extension, structured type, package and trigger queries are
      // registered only for LUW and are not run here.
      c.AddRange(TrlUtil.CreateDependencyCollection(
                   String.Concat(Location, "/USEDBY/SQL1"), Connection,
                   sqlUsedByTable1, parameters, new QueryDoneProcessing(QueryDone_ZOS)));
      // The routine query is the only one given unionParameters, matching the six markers of its
      // z/OS union.
      c.AddRange(TrlUtil.CreateDependencyCollection(
                   String.Concat(Location, "/USEDBY/SQL2"), Connection,
                   sqlUsedByRoutine1, unionParameters, new QueryDoneProcessing(QueryDone_ZOS)));
      c.AddRange(TrlUtil.CreateDependencyCollection(
                   String.Concat(Location, "/USEDBY/SQL4"), Connection,
                   sqlUsedBySequence, parameters, new QueryDoneProcessing(QueryDone_ZOS)));

      return c;
    }

    /// <summary>
    /// Called to generate dependencies
    /// </summary>
    /// <returns></returns>
    protected override TrlCollection GenerateDependUses()
    {
      var c = new TrlCollection();

      // The schema query is the same call on both platforms; only the callback differs, and it
      // decides whether the SCHEMA column is captioned as schema or as owner.
      if (Connection.Type == "DB2")
      {
        c.AddRange(TrlUtil.CreateDependencyCollection(String.Concat(Location, "/USES/SQL1"), Connection,
                                                      sqlUsesSchema, parameters, new QueryDoneProcessing(QueryDone_LUW)));
      }
      else
      {
        c.AddRange(TrlUtil.CreateDependencyCollection(
                     String.Concat(Location, "/USES/SQL1"), Connection,
                     sqlUsesSchema, parameters, new QueryDoneProcessing(QueryDone_ZOS)));
      }

      return c;
    }

    /// <summary>
    /// This function is called when db query is done.
    /// </summary>
    public void QueryDone_LUW(object sender, EventArgs e)
    {
      // The finished query's result table is taken from the sender; when there is none, the
      // callback returns without relabeling anything.
      FastTable t = TrlUtil.GetDataTable(sender);
      if (t == null)
      {
        return;
      }

      // LUW results caption the first column as schema; after this, both platforms share the same
      // steps.
      FastUtil.RenameCaption(t, "SCHEMA", DB2Captions.Schema);

      CommonUsedByQueryDone(t);
    }

    /// <summary>
    /// This function is called when db query is done.
    /// </summary>
    public void QueryDone_ZOS(object sender, EventArgs e)
    {
      FastTable t = TrlUtil.GetDataTable(sender);
      if (t == null)
      {
        return;
      }

      // On z/OS the same SCHEMA column is captioned as owner instead.
      FastUtil.RenameCaption(t, "SCHEMA", DB2Captions.Owner);

      CommonUsedByQueryDone(t);
    }

    /// <summary>
    /// Relabels the columns shared by all dependency queries and turns object type codes into
    /// display names. Used-by results carry SPECIFICNAME and take the branch; the schema uses query
    /// has no such column and skips it.
    /// </summary>
    private void CommonUsedByQueryDone(FastTable ft)
    {
      // Only the caption changes here; the column is still looked up as NAME by the name-building
      // step below.
      FastUtil.RenameCaption(ft, "NAME", DB2Captions.Name);

      if (ft.Columns.Contains("SPECIFICNAME"))
      {
        // SetColumnName renames the column and sets its caption, so from here on the column is
        // found as SPECIFIC NAME.
        TrlUtil.SetColumnName(ft, "SPECIFICNAME", "SPECIFIC NAME", DB2Captions.SpecificName);
        // OBJTYPE is renamed before the hide and name-building steps, which look it up as OBJECT
        // TYPE.
        TrlUtil.SetColumnName(ft, "OBJTYPE", "OBJECT TYPE", DB2Captions.ObjectType);
        // Changes are accepted after the renames and before hiding, so the hidden column and the
        // built name see the renamed columns.
        ft.AcceptChanges();
        // The specific name stays in the table for the name-building step but is not displayed.
        TrlUtil.HideColumn(ft, "SPECIFIC NAME");

        // The type column is already OBJECT TYPE here, as the trigger query names it; the name is
        // built from the hidden specific name.
        TrlUtil.BuildNameWithSpecificID(ft, "NAME", "NAME", "SPECIFIC NAME", "OBJECT TYPE");
      }
      // For the schema uses query, which skips the branch above, this is the only rename of
      // OBJTYPE to OBJECT TYPE, the column the translation below reads.
      TrlUtil.SetColumnName(ft, "OBJTYPE", "OBJECT TYPE", DB2Captions.ObjectType);
      // Codes in OBJECT TYPE are replaced with display names through the base class, once every
      // result has been brought to that column name.
      TranslateDB2ObjectTypeName(ft, "OBJECT TYPE");
    }

    #region ITrlImages Members

    /// <summary>
    /// This function returns the index of the image that is used for tree nodes
    /// when they are not selected.
    /// </summary>
    public int ImageIndex
    {
      // Fixed index into the tree's image list for distinct type nodes.
      get { return 232; }
    }

    /// <summary>
    /// This function returns the index of the image that is used for tree nodes
    /// when they are selected.
    /// </summary>
    public int SelectedImageIndex
    {
      // Selected nodes reuse the unselected image, so changing ImageIndex changes both.
      get { return ImageIndex; }
    }


    /// <summary>
    /// This function returns the index of the image a node uses in
    /// the TreeView's ImageList property.
    /// </summary>
    public int StateImageIndex
    {
      // -1 means the node shows no state image.
      get { return -1; }
    }

    #endregion

    #region Sql

    /// <summary>
    /// All Sql fields are static, shared by every instance and set only by Init. They stay null
    /// until Init runs, so Init must be called before either Generate method.
    /// </summary>
    private static Sql sqlUsesSchema;
    /// <summary>
    /// Holds LUW and z/OS variants for tables with columns of the type, at versions 8.1 and 10.0;
    /// the later versions add the control column.
    /// </summary>
    private static Sql sqlUsedByTable1;
    private static Sql sqlUsedByTable2;
    private static Sql sqlUsedByTable3;
    /// <summary>
    /// Holds the LUW 8.1 and 9.7 routine variants plus the z/OS union, which is the one that needs
    /// unionParameters.
    /// </summary>
    private static Sql sqlUsedByRoutine1;
    private static Sql sqlUsedByIndexExtension;
    /// <summary>
    /// Holds one LUW and one z/OS sequence variant; both match the sequence's data type id against
    /// the type's catalog row.
    /// </summary>
    private static Sql sqlUsedBySequence;
    private static Sql sqlUsedByStructuredType;
    private static Sql sqlUsedByPackage;
    private static Sql sqlUsedByTrigger;

    /// <summary>
    /// Per-instance bind values, schema then name, set once in the constructor.
    /// </summary>
    private readonly object[] parameters;
    /// <summary>
    /// Six values for the z/OS routine union: three schema and name pairs.
    /// </summary>
    private readonly object[] unionParameters;

    #endregion

  }
}
