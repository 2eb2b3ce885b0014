/*
 * Builds the foreign-key relations of one table, in both directions, from a catalog query.
 * GetReferedBy and GetReferedTo each create a private instance for the given node; its location is
 * extended with /REFERENCESTRL, and its Sql and Parameters depend on the connection type. Rows
 * typed FK describe keys this table holds towards other tables, and rows typed PK describe keys
 * other tables hold towards this one. On DB2ZOS the query returns one row per column pair, and
 * consecutive rows are grouped by constraint. On DB2 it returns one row per constraint with
 * space-separated column lists, which getNextKeyColumn splits and checks one name at a time
 * against SYSCAT.KEYCOLUSE.
 */
using System;
using System.Data;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Cache;
using Quest.Toad.Loading;
using Quest.Toad.DB2.Trl.Table;

namespace Quest.Toad.DB2.Trl.References
{
  public sealed class ReferencesTrl : DB2BaseSqlTrl
  {
    private static Sql sqlReferences;

    /// <summary>
    /// Must run before any instance is created: the DB2 text is the default, and the DB2ZOS text is
    /// added as its variant at 8.1.
    /// </summary>
    public static void Init()
    {
      sqlReferences = new Sql(typeof(ReferencesTrl), "GetReferences", "Get integrity references", strReferences, "DB2", "8.1");
      sqlReferences.Add(strReferences_ZOS, "DB2ZOS", "8.1");
    }

    /// <summary>
    /// Node whose references are read; only the ITrl constructor sets it, and both relation
    /// builders use its Connection.
    /// </summary>
    private readonly ITrl trl;

    /// <summary>
    /// The node's own connection is reused, and the location is the node's location plus
    /// /REFERENCESTRL.
    /// </summary>
    private ReferencesTrl(ITrl trl)
      : this(trl.Location + "/REFERENCESTRL", trl.Connection)
    {
      this.trl = trl;
    }

    private ReferencesTrl(string trl, IConnection conn)
      : base(trl, conn)
    {
      TrlParser parser = new TrlParser(trl);
      Sql = sqlReferences;
      // Binds the ? markers of the chosen text: DB2 needs two (schema, name) for the Param CTE,
      // and DB2ZOS needs four because its RefTo and RefBy parts each filter on schema and name.
      // Other connection types leave Parameters unset.
      if (conn.Type == "DB2")
      {
        Parameters = new object[] { parser.Schema, parser.DatabaseObject };
      }
      else if (conn.Type == "DB2ZOS")
      {
        Parameters = new object[] { parser.Schema, parser.DatabaseObject, parser.Schema, parser.DatabaseObject };
      }
    }

    private  ITrl getRefTrl(string type, string trl, IConnection connection)
    {
        // Maps the type chosen from REFTABTYPE to a node; any other type returns null, and that
        // null becomes the relation's other end.
        switch (type)
        {
            case "TABLE":
                return new TableTrl(trl, null, connection);
            case "NICKNAME":
                return new Toad.DB2.Trl.Nickname.NicknameTrl(trl, connection);
        }
        return null;
    }

    /// <summary>
    /// Returns one TrlRelation per constraint from the FK rows, with the other table as the first
    /// end and this node as the second. The array is sized for one relation per row and trimmed to
    /// count at the end, so a result with no FK rows gives an empty array.
    /// </summary>
    private TrlRelation[] getReferedBy()
    {
      TrlParser fktrl = new TrlParser(Location);
      TrlParser pktrl = new TrlParser(Location);
      FastTable table = Data as FastTable;
      TrlRelation[] relations = new TrlRelation[table.Rows.Count];
      string lastFKName = string.Empty;
      string fkName = string.Empty;
      string tabschema = string.Empty;
      string tabname = string.Empty;
      int index = 0;
      int count = 0;
      while (index < table.Rows.Count)
      {
        FastRow row = table.Rows[index];
        if (row["TYPE"].ToString().TrimEnd(null) == "FK")
        {
          // Need to combine the ones that are the same and have the same FK name
          TrlCollection fkRelations = new TrlCollection();
          TrlCollection pkRelations = new TrlCollection();
          lastFKName = row["FKNAME"].ToString().TrimEnd(null);
          tabschema = row["REFTABSCHEMA"].ToString().TrimEnd(null);
          tabname = row["REFTABNAME"].ToString().TrimEnd(null);
          // fktrl starts from this node's location and is repointed at the referenced table, while
          // pktrl keeps addressing this table.
          fktrl.Schema = row["REFTABSCHEMA"].ToString().TrimEnd(null);
          fktrl.DatabaseObject = row["REFTABNAME"].ToString().TrimEnd(null);
          // Codes other than T and N leave fktrl.Type at whatever it already held, either from the
          // parsed location or from an earlier row.
          switch (row["REFTABTYPE"].ToString().TrimEnd(null))
          {
            case "T":
              fktrl.Type = "TABLE";
              break;
            case "N":
              fktrl.Type = "NICKNAME";
              break;
          }
          // DB2ZOS rows come one per column pair, sorted by type, referenced schema, table,
          // constraint and colseq, so a constraint's pairs are contiguous and in key order.
          if (string.CompareOrdinal(trl.Connection.Type, "DB2ZOS")==0)
          {
            // The test reads the row at i, so grouping stops at the first row of a different
            // constraint. index is then moved past all rows of this constraint.
            int i = index;
            // The first pass always matches the row at index, so index advances by at least one
            // row and the outer loop cannot stall.
            for (; (i < table.Rows.Count) && (lastFKName == table.Rows[i]["FKNAME"].ToString().TrimEnd(null)) && (tabschema == table.Rows[i]["REFTABSCHEMA"].ToString().TrimEnd(null)) && (tabname == table.Rows[i]["REFTABNAME"].ToString().TrimEnd(null)); ++i)
            {
              row = table.Rows[i];
              fkName = row["PKCOLNAME"].ToString().TrimEnd(null);
              // Each pair adds the referenced column (PKCOLNAME) to the other table's list and
              // this table's column (FKCOLNAME) to pktrl's list, which keeps both lists in the
              // same key order.
              fktrl.Extra = new string[] { "COLUMNS", fkName };
              fkRelations.Add(new BaseTrl(fktrl.ToString()));
              fkName = row["FKCOLNAME"].ToString().TrimEnd(null);
              pktrl.Extra = new string[] { "COLUMNS", fkName };
              pkRelations.Add(new BaseTrl(pktrl.ToString()));
            }
            index = i;
          }
          else
          {
            // On DB2 one row holds the whole constraint: FKCOLUMNS and PKCOLUMNS list its columns
            // separated by spaces, and each pass consumes one name from each list.
            string fkConstraintName = row["FKNAME"].ToString().Trim();
            string pkConstraintName = row["PKNAME"].ToString().Trim();
            string fkColumns = row["FKCOLUMNS"].ToString().Trim();
            string pkColumns = row["PKCOLUMNS"].ToString().Trim();
            string currPkColumn = string.Empty;
            string currFkColumn = string.Empty;

            while (!string.IsNullOrEmpty(fkColumns) && !string.IsNullOrEmpty(pkColumns))
            {
              // Each side is checked against the table and constraint that own it. This table's
              // columns are checked under the foreign-key name and the referenced table's under
              // the parent-key name. For example, FKCOLUMNS 'A B' and PKCOLUMNS 'X Y' give the
              // pairs A–X and B–Y.
              currPkColumn = getNextKeyColumn(fkConstraintName, pktrl.Schema, pktrl.DatabaseObject, ref fkColumns);
              currFkColumn = getNextKeyColumn(pkConstraintName, tabschema, tabname, ref pkColumns);
              if (string.IsNullOrEmpty(currPkColumn) || string.IsNullOrEmpty(currFkColumn))
              {
                // This means we wasn't able to parse the FK column. We'll want to short circuit
                break;
              }
              fktrl.Extra = new string[] { "COLUMNS", currFkColumn };
              fkRelations.Add(new BaseTrl(fktrl.ToString()));
              pktrl.Extra = new string[] { "COLUMNS", currPkColumn };
              pkRelations.Add(new BaseTrl(pktrl.ToString()));
            }
            // A DB2 constraint takes one row, so only that row is skipped.
            index++; 
          }
          // Clearing Extra makes fktrl address the referenced object itself rather than one of its
          // columns.
          fktrl.Extra = null;
          ITrl refTrl = getRefTrl(fktrl.Type, fktrl.ToString(), trl.Connection);
          relations[count] = new TrlRelation(lastFKName,
            refTrl,
            fkRelations.ToArray(),
            trl,
            pkRelations.ToArray());
          count++;
        }
        else
          index++;
      }
      Array.Resize(ref relations, count);
      return relations;
    }

    /// <summary>
    /// Mirrors getReferedBy over PK rows. pktrl is repointed at the referencing table while fktrl
    /// stays on this table, and this node is the first end of each relation.
    /// </summary>
    private TrlRelation[] getReferedTo()
    {
      TrlParser fktrl = new TrlParser(Location);
      TrlParser pktrl = new TrlParser(Location);
      FastTable table = Data as FastTable;
      TrlRelation[] relations = new TrlRelation[table.Rows.Count];
      string lastFKName = string.Empty;
      string pkName = string.Empty;
      string tabschema = string.Empty;
      string tabname = string.Empty;
      int index = 0;
      int count = 0;
      while (index < table.Rows.Count)
      {
        FastRow row = table.Rows[index];
        if (row["TYPE"].ToString().TrimEnd(null) == "PK")
        {
          // Need to combine the ones that are the same and have the same FK name
          TrlCollection fkRelations = new TrlCollection();
          TrlCollection pkRelations = new TrlCollection();
          lastFKName = row["FKNAME"].ToString().TrimEnd(null);
          tabschema = row["REFTABSCHEMA"].ToString().TrimEnd(null);
          tabname = row["REFTABNAME"].ToString().TrimEnd(null);
          pktrl.Schema = row["REFTABSCHEMA"].ToString().TrimEnd(null);
          pktrl.DatabaseObject = row["REFTABNAME"].ToString().TrimEnd(null);
          switch (row["REFTABTYPE"].ToString().TrimEnd(null))
          {
            case "T":
              pktrl.Type = "TABLE";
              break;
            case "N":
              pktrl.Type = "NICKNAME";
              break;
          }
          if (string.CompareOrdinal(trl.Connection.Type, "DB2ZOS")==0)
          {
            // Here index itself walks the group, so after the loop it already sits on the first
            // row of the next constraint.
            for (; (index < table.Rows.Count) && ((lastFKName == table.Rows[index]["FKNAME"].ToString().TrimEnd(null)) && (tabschema == table.Rows[index]["REFTABSCHEMA"].ToString().TrimEnd(null)) && (tabname == table.Rows[index]["REFTABNAME"].ToString().TrimEnd(null))); ++index)
            {
              row = table.Rows[index];
              // FKCOLNAME is the referencing table's column and goes to pktrl; PKCOLNAME is this
              // table's key column and goes to fktrl.
              pkName = row["FKCOLNAME"].ToString().TrimEnd(null);
              pktrl.Extra = new string[] { "COLUMNS", pkName };
              pkRelations.Add(new BaseTrl(pktrl.ToString()));
              pkName = row["PKCOLNAME"].ToString().TrimEnd(null);
              fktrl.Extra = new string[] { "COLUMNS", pkName };
              fkRelations.Add(new BaseTrl(fktrl.ToString()));
            }
          }
          else
          {
            string fkConstraintName = row["FKNAME"].ToString().Trim();
            string pkConstraintName = row["PKNAME"].ToString().Trim();
            string fkColumns = row["FKCOLUMNS"].ToString().Trim();
            string pkColumns = row["PKCOLUMNS"].ToString().Trim();
            string currPkColumn = string.Empty;
            string currFkColumn = string.Empty;

            while (!string.IsNullOrEmpty(fkColumns) && !string.IsNullOrEmpty(pkColumns))
            {
              // Referencing-table columns are checked under the foreign-key name, and this table's
              // columns under its parent-key name.
              currPkColumn = getNextKeyColumn(fkConstraintName, tabschema, tabname, ref fkColumns);          
              currFkColumn = getNextKeyColumn(pkConstraintName, fktrl.Schema, fktrl.DatabaseObject, ref pkColumns);
              if (string.IsNullOrEmpty(currPkColumn) || string.IsNullOrEmpty(currFkColumn))
              {
                // This means we wasn't able to parse the FK column. We'll want to short circuit
                break;
              }
              pktrl.Extra = new string[] { "COLUMNS", currPkColumn };
              pkRelations.Add(new BaseTrl(pktrl.ToString()));
              fktrl.Extra = new string[] { "COLUMNS", currFkColumn };
              fkRelations.Add(new BaseTrl(fktrl.ToString()));
            }
            index++;
          }
          pktrl.Extra = null;
          ITrl refTrl = getRefTrl(pktrl.Type, pktrl.ToString(), trl.Connection);
          relations[count] = new TrlRelation(lastFKName,
            trl,
            fkRelations.ToArray(),
            refTrl,
            pkRelations.ToArray());
          count++;
        }
        else
          index++;
      }
      Array.Resize(ref relations, count);
      return relations;
    }

    /// <summary>
    /// Each call builds a fresh instance, so nothing is shared between the two directions or
    /// between calls.
    /// </summary>
    public static TrlRelation[] GetReferedBy(ITrl trl)
    {
      ReferencesTrl refs = new ReferencesTrl(trl);
      return refs.getReferedBy();
    }

    public static TrlRelation[] GetReferedTo(ITrl trl)
    {
      ReferencesTrl refs = new ReferencesTrl(trl);
      return refs.getReferedTo();
    }

    /// <summary>
    /// Cuts the next column name off the front of columns and returns it, or returns empty when no
    /// accepted name can be formed. A token the key lookup rejects is widened with the following
    /// blanks and token until it is accepted or the list runs out. For example, 'A B' gives 'A' and
    /// leaves 'B'; for 'MY COL ID' with key column 'MY COL', it tries 'MY', then 'MY COL', and
    /// leaves 'ID'. Each try costs one database query.
    /// </summary>
    private string getNextKeyColumn(string keyname, string tableSchema, string tableName, ref string columns)
    {
      string nextColumn = string.Empty;
      int space = columns.IndexOf(' ');
      // No space past position 0 means the rest is taken as one name, or the list began with a
      // blank; either way all of it is taken and columns is emptied.
      if (space <= 0)
      {
        // We've got a column left in the string. Clean up the 
        // string and validate this is a column.
        nextColumn = columns.TrimStart(null);
        columns = string.Empty;
        if (!validKeyColumn(keyname, tableSchema, tableName, nextColumn)){
          nextColumn = string.Empty;
        }
      }
      else
      {
        nextColumn = columns.Substring(0, space);
        columns = columns.Substring(space);
        // Validate column.
        while (!validKeyColumn(keyname, tableSchema, tableName, nextColumn))
        {
          // The list is exhausted while the candidate is still rejected, so no name is returned.
          if (string.IsNullOrEmpty(columns))
          {
            // no column at all here, exit the loop.
            nextColumn = string.Empty;
            break;
          }

          // We haven't matched the included columns here. Add the next part
          // First move the string up to the next character past the space
          while ((string.IsNullOrEmpty(columns) == false) && columns[0] == ' ')
          {
            nextColumn += " ";
            columns = columns.Substring(1);
          }

          if ((space = columns.IndexOf(' ')) > 0)
          {
            // pick up the next column in the list
            nextColumn += columns.Substring(0, space);
            columns = columns.Substring(space);
          }
          else
          {
            // last column in the list
            nextColumn += columns;
            columns = string.Empty;
          }
        }
        // Strips the leading separator so the next call starts on a name.
        columns = columns.TrimStart(null);
      }

      return nextColumn;
    }

    // This routine is to help handle a 'INCLUDE' statement as a part of the UNIQUE CONSTRAINT.
    // With this statement in the index definition, we can't trust that the space parsing super
    // parsed the columns correctly.
    // This routine will query the database to validate whether the column found was really a
    // column as apart of the KEY and not any thing else we might have picked up in the
    // previous logic.
    // Checked into the database to see if the column name was a valid
    // index column for this key but was actually a part of the INCLUDE statement.
    // YES, the syscat.keycoluse table doesn't contain include columns in the table
    // but I didn't want to go through the full base scripter to get the real answer.
    // This will be somewhat faster, (not much faster) and we only need to go to the
    // database when it's really needed here.
    private bool validKeyColumn(string keyname, string tableSchema, string tableName, string columnName)
    {
      // True when at least one KEYCOLUSE row matches all four values; null arguments are bound as
      // empty strings.
      bool foundColumn = false;

      string sql = "SELECT COLSEQ FROM SYSCAT.KEYCOLUSE WHERE CONSTNAME = ? AND TABSCHEMA = ? AND TABNAME = ? AND COLNAME = ? FOR FETCH ONLY WITH UR";

      // A connection without a transaction is taken, RollbackConnection is called on it before the
      // query, and it is released in finally even if the query throws.
      IDbConnection cnn = Connection.DbWithoutTransaction();
      Connection.RollbackConnection(cnn);
      try
      {
        // set up the query object
        using (IDbCommand cmd = cnn.CreateCommand())
        {
          cmd.CommandText = sql;
          cmd.Transaction = null;
          // Parameters are positional and follow the order of the ? markers: constraint, schema,
          // table, column.
          foreach (string value in new string[] { keyname, tableSchema, tableName, columnName })
          {
            IDbDataParameter param = cmd.CreateParameter();
            param.Value = value ?? string.Empty;
            cmd.Parameters.Add(param);
          }

          //  go get the result
          using (IDataReader reader = cmd.ExecuteReader())
          {
            if (reader.Read())
            {
              foundColumn = true;
            }
          }
        }
      }
      finally
      {
        Connection.Release(cnn);
      }

      return foundColumn;

    }

    #region Sql

    /// <summary>
    /// DB2 text: Param turns the two ? into one row. RefTo lists constraints this table holds (type
    /// FK, with the referenced table as RefTab), and RefBy lists those held against it (type PK,
    /// with schema and name swapped so RefTab is always the other table). Sorting by Type puts FK
    /// rows first.
    /// </summary>
    private static string strReferences =
@"with Param (schema, name) as (
					values ( cast ( ? as varchar(128)) , cast ( ? as varchar(128)))
				),
				RefTo (FKName, PKName, RefTabSchema, RefTabName, RefTabType, ColCount, TabSchema, TabName, FKColumns, PKColumns, Type) as (	
					select r.ConstName, r.RefKeyName, r.RefTabSchema, r.RefTabName, t.Type as RefTabType, 
						r.ColCount, r.TabSchema, r.TabName, r.FK_Colnames, r.PK_Colnames, 'FK' as Type 
					from  syscat.references r join syscat.tables t on 
						    (t.TabSchema = r.RefTabSchema and t.TabName = r.RefTabName), Param p
					where (r.TabSchema, r.TabName) = (p.schema, p.name)
				),		
				RefBy (FKName, PKName, RefTabSchema, RefTabName, RefTabType, ColCount, TabSchema, TabName, FKColumns, PKColumns, Type) as (
					select r.ConstName, r.RefKeyName,	r.TabSchema as RefTabSchema, r.TabName as RefTabName, t.Type as RefTabType,
							r.ColCount, r.RefTabSchema as TabSchema, r.RefTabName as TabName, r.FK_Colnames, r.PK_Colnames, 'PK' as type  
					from syscat.references r	join syscat.tables t on 
						    (t.TabSchema = r.TabSchema and t.TabName = r.TabName), Param p
					where (r.RefTabSchema, r.RefTabName) = (p.schema, p.name)
				)
				select * from RefTo
				union select * from RefBy
				order by Type, RefTabSchema, RefTabName, FKName
				for fetch only with UR";

    #endregion

    #region Sql
    /// <summary>
    /// DB2ZOS text: one row per column of each constraint, pairing each foreign-key column with the
    /// parent-key column of the same COLSEQ from SYSKEYCOLUSE. Only parent constraints of type P or
    /// U, and other objects of type T, are kept. The ordering ends with colseq, so the grouping
    /// loops see each constraint's pairs in key order.
    /// </summary>
    private static string strReferences_ZOS =
@"
WITH RefTo (FKName,
            FKColName,
            colseq,
            PKName,
            PKColName,
            reftabschema,
            reftabname,
            reftabtype,
            colcount,
            tabschema,
            tabname,
            type)
        AS (SELECT r.RELNAME,
                   c.COLNAME AS FKColName,
                   c.COLSEQ AS colseq,
                   const.CONSTNAME AS PKName,
                   colUse.COLNAME AS PKColName,
                   R.REFTBCREATOR,
                   R.REFTBNAME,
                   t.TYPE,
                   t.KEYCOLUMNS,
                   r.CREATOR,
                   r.tbname,
                   'FK' AS type
              FROM (sysibm.sysrels R
                    JOIN sysibm.SYSFOREIGNKEYS c
                       ON (    r.RELNAME = c.relname
                           AND r.CREATOR = c.CREATOR
                           AND r.tbname = c.tbname))
                   JOIN SYSIBM.SYSKEYCOLUSE colUse
                      ON (    R.REFTBCREATOR = colUse.TBCREATOR 
                          AND R.REFTBNAME = colUse.TBNAME  
                          AND c.COLSEQ = colUse.COLSEQ)
                   JOIN sysibm.SYSTABCONST const
                      ON (    const.TBCREATOR = r.REFTBCREATOR
                          AND const.TBNAME = r.REFTBNAME
                          AND const.Type IN ('P', 'U'))
                   JOIN sysibm.SYSTABLES T
                      ON (    T.CREATOR = r.REFTBCREATOR
                          AND t.Name = r.REFTBNAME
                          AND t.type = 'T')
             WHERE r.CREATOR = ? AND r.tbname = ?),
     RefBy (FKName,
            FKColName,
            colseq,
            PKName,
            PKColName,
            reftabschema,
            reftabname,
            reftabtype,
            colcount,
            tabschema,
            tabname,
            type)
        AS (SELECT r.RELNAME AS FKName,
                 c.COLNAME AS FKColName,
                 c.COLSEQ AS colseq,
                 const.CONSTNAME AS PKName,
                 colUse.COLNAME AS PKColName,
                 r.CREATOR AS reftabschema,
                 r.TBNAME AS reftabname,
                 t.TYPE,
                 t.KEYCOLUMNS,
                 R.REFTBCREATOR AS tabschema,
                 R.REFTBNAME AS tabname,
                 'PK' AS type
            FROM (sysibm.sysrels R
                  JOIN sysibm.SYSFOREIGNKEYS c
                     ON (    r.RELNAME = c.relname
                         AND r.CREATOR = c.CREATOR
                         AND r.tbname = c.tbname))
                 JOIN sysibm.SYSTABCONST const
                    ON (    const.TBCREATOR = r.REFTBCREATOR
                        AND const.TBNAME = r.REFTBNAME
                        AND const.Type IN ('P', 'U'))
                 JOIN SYSIBM.SYSKEYCOLUSE colUse
                    ON (    R.REFTBCREATOR = colUse.TBCREATOR
                        AND R.REFTBNAME = colUse.TBNAME
                        AND c.COLSEQ = colUse.COLSEQ)
                 JOIN sysibm.SYSTABLES T
                    ON (T.CREATOR = r.CREATOR AND t.Name = r.TBNAME AND t.type = 'T')
           WHERE R.REFTBCREATOR = ? AND R.REFTBNAME = ?)
SELECT * FROM refTo
UNION
SELECT * FROM refBy
ORDER BY type,
         reftabschema,
         reftabname,
         FKName,
         colseq
FOR FETCH ONLY
  WITH UR;
";
    #endregion
  }
}
