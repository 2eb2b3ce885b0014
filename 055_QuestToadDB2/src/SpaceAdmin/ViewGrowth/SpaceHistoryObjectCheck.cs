/*
 * Checks whether the Space History repository exists on a DB2 connection and, if it is missing or
 * out of date, offers the user a script that installs it. CheckObjects calls
 * SpaceHistoryRepoNeedsCreation, which reads SYSCAT.COLUMNS for the three QUEST.SH_* tables and
 * SYSCAT.ROUTINES for the QUEST.SH_SNAPSHOT procedure. Each table it finds must match the column
 * count held at the same index in the two parallel arrays at the end of the class. When anything
 * is missing or mismatched the user is prompted, and on Yes CreateSpaceHistoryRepoObjects fills
 * the DDL templates with the chosen tablespace and the connection's statement terminator.
 * CheckObjects then opens that script in a new SQL document instead of running it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using IBM.Data.DB2;
using Quest.Toad.Util;
using Quest.Toad.Notification;
using Quest.Toad.Db;
using SqlDocument = Quest.Toad.Gui.SqlDocument;

namespace Quest.Toad.DB2.SpaceAdmin.ViewGrowth
{
    /// <summary>
    /// Holds no state besides the connection, so each CheckObjects call queries the catalog afresh.
    /// </summary>
    public sealed class SpaceHistoryObjectCheck
    {
        #region Fields

        private readonly DB2ToadConnection connection;

        #endregion

        #region Construction

        public SpaceHistoryObjectCheck(IConnection conn)
        {
            // The cast throws InvalidCastException for any IConnection that is not a
            // DB2ToadConnection, so only DB2 connections can be passed.
            this.connection = (DB2ToadConnection)conn;
        }

        #endregion

        #region Public

        /// <summary>
        /// Returns true only when all three tables and the procedure exist and every table has its
        /// expected column count. False means the user was prompted, whether or not a script came
        /// of it. sender must be a ContainerControl, because the helper casts it to one for the
        /// prompt.
        /// </summary>
        public bool CheckObjects(object sender)
        {
            string createObjectsSQL = string.Empty;

            // Despite its name, the helper returns true when nothing needs creating, and in that
            // case no prompt is shown.
            if (this.SpaceHistoryRepoNeedsCreation(sender, out createObjectsSQL))
            {
                return true;
            }

            // The script stays empty when the user declines the prompt, so no document is opened
            // in that case.
            if(!string.IsNullOrEmpty(createObjectsSQL))
            {
                // The script is only handed to the editor and is not executed here, so the user
                // sees it before running it.
                SqlDocument doc = SqlDocument.NewSqlDocument();
                doc.ReceiveSql(createObjectsSQL);
            }

            return false;
        }
        #endregion

        #region Private
        /// <summary>
        /// Returns true when the repository is complete. Otherwise it prompts the user and returns
        /// false, with repoScript holding the install script if the user answered Yes and empty if
        /// not.
        /// </summary>
        private bool SpaceHistoryRepoNeedsCreation(object sender, out string repoScript)
        {
            repoScript = string.Empty;

            bool bTablesOK = true;
            bool bTablesFound = false;
            int nTablesFound = 0;
            bool bProcFound = false;

            // Whatever the queries do, the connection is handed back through Release in the
            // finally block.
            IDbConnection conn = connection.DbWithoutTransaction();
            connection.RollbackConnection(conn);
            try
            {
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    // Yields one row per QUEST table that exists among the three, with its column
                    // count at ordinal 0 and its name at ordinal 1, which is how the reader below
                    // reads it.
                    cmd.CommandText = m_spaceHistoryRepoCheckSQL;
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            bTablesFound = true;
                            nTablesFound = nTablesFound + 1;
                            // RepoTableOK is true only for a known table name whose count matches,
                            // so the loop stops at the first table that fails and bTablesOK stays
                            // false.
                            bTablesOK = RepoTableOK(reader.GetInt32(0), reader.GetString(1));

                            if (!bTablesOK)
                                break;
                        }
                    }
                }

                using (IDbCommand cmd = conn.CreateCommand())
                {
                    // Any returned row means the procedure exists; the row's content is not read.
                    cmd.CommandText = m_spaceHistoryProcCheckSQL;
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            bProcFound = true;
                            break;
                        }
                    }
                }
            }
            catch (DB2Exception ex)
            {
                // The error is reported but not rethrown. A failure before any row is read leaves
                // bTablesFound and bProcFound false, so the code below offers the full install.
                NotificationManager.Exception(this, ex);
            }
            finally
            {
                connection.Release(conn);
            }

            // If any of the tables were not found, then assume they are not OK, even if the procedure was found.
            // This can happen if a user accidentally deleted the tables.
            if (bTablesFound == false || nTablesFound < m_spaceHistoryRepoTableNames.Length)
            {
                // Example: if only SH_TABLESPACES and SH_TABLES exist, with 19 and 20 columns,
                // nTablesFound is 2. That is fewer than the 3 names, so the tables need installing
                // even though both rows passed RepoTableOK.
                bTablesOK = false;
            }

            if (bTablesOK == false || bProcFound == false)
            {
                string message = string.Empty;
                // The message names only what is missing: both kinds of object, only the tables,
                // or only the procedure.
                if (bTablesOK == false && bProcFound == false)
                {
                    message = Global.GetString("The Space History tables and procedure need to be installed. Would you like to run the install script for these objects?");
                }
                else if (bTablesOK == false)
                {
                    message = Global.GetString("The Space History tables need to be installed. Would you like to run the install script for these tables?");
                }
                else if (bProcFound == false)
                {
                    message = Global.GetString("The Capture Space History procedure needs to be installed. Would you like to run the install script for this procedure?");
                }

                string script = string.Empty;
                CreateSpaceHistoryObjectsForm tablespaceForm = new CreateSpaceHistoryObjectsForm(this.connection);
                // The fourth argument tells the form whether tables will be created, the only case
                // in which the tablespace it returns is used. The script argument is passed empty.
                if (tablespaceForm.Show(message, script, !bTablesOK, (ContainerControl)sender) == DialogResult.Yes)
                {
                    // bTablesOK and bProcFound are passed as the found flags, so a table set with
                    // a wrong column count gets the same create script as a missing one.
                    repoScript = this.CreateSpaceHistoryRepoObjects(tablespaceForm.Tablespace, bTablesOK, bProcFound);
                }
                tablespaceForm.Dispose();

                // Returns false whether or not the user accepted; repoScript is how the caller
                // tells the two apart.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the install script from the two templates, adding only the part whose flag is
        /// false. With both flags false it gives the table DDL, a COMMIT, then the procedure DDL
        /// and a second COMMIT. With both flags true it returns an empty string.
        /// </summary>
        private string CreateSpaceHistoryRepoObjects( string Tablespace, bool TableFound, bool ProcFound)
        {
            System.Text.StringBuilder script = new System.Text.StringBuilder();

            if( TableFound == false )
            {
                // Create the tables used for the SpaceHistory feature
                string tsString = string.Empty;
                if(!string.IsNullOrEmpty(Tablespace))
                {
                    // Example: Tablespace "USERSPACE1" gives "IN USERSPACE1", which is placed
                    // after each DATA CAPTURE NONE clause. A null or empty tablespace leaves that
                    // clause out.
                    tsString = "IN " + Tablespace;
                }

                // m_tablesScript is a composite format string using {0} for the tablespace clause
                // and {1} for the terminator. Any literal brace added to it must be doubled, or
                // AppendFormat throws FormatException.
                script.AppendFormat(m_tablesScript, tsString, this.connection.StatementTerminator);
                script.AppendLine(string.Empty);
                // The whole table script, covering all three tables, is emitted whenever any one
                // of them is missing or mismatched.
                script.AppendLine("COMMIT" + this.connection.StatementTerminator);
                script.AppendLine(string.Empty);
            }
            
            // The procedure template uses only {0}, for the terminator, which ends every statement
            // inside the procedure body as well as the CREATE and the GRANT.
            if (ProcFound == false)
            {
                // Create the stored procedure needed to capture the space usage stats.
                script.AppendFormat(m_procedureScript, this.connection.StatementTerminator);
                script.AppendLine(string.Empty);
                script.AppendLine("COMMIT" + this.connection.StatementTerminator);
            }

            return script.ToString();
        }

        /// <summary>
        /// Looks up name in m_spaceHistoryRepoTableNames and compares count with the entry at the
        /// same index in m_spaceHistoryRepoTableColCounts. A name not in the list returns false.
        /// Example: ("SH_TABLES", 20) matches index 1 and returns true, while ("SH_TABLES", 19)
        /// returns false.
        /// </summary>
        private bool RepoTableOK(int count, string name)
        {
            bool ok = false;

            int i = 0;
            foreach (string tableName in m_spaceHistoryRepoTableNames)
            {
                if (tableName == name)
                {
                    // i tracks the position in the names array, so the two arrays must keep the
                    // same order and length.
                    if (m_spaceHistoryRepoTableColCounts[i] != count)
                    {
                        // Table column count does not match the expected count - so wrong version of the table most likely
                        break;
                    }
                    else
                    {
                        ok = true;
                    }

                    break;
                }

                i = i + 1;
            }

            return ok;
        }
        #endregion

        #region Objects

        #region SQL_Statements

        #region Tables_DDL
        /// <summary>
        /// Template for the three repository tables. SH_TABLESPACES comes first because SH_TABLES
        /// and SH_INDEXES carry foreign keys to its (SNAP_TIMESTAMP, TBSP_NAME, MEMBER) key.
        /// Through ON DELETE CASCADE, deleting a tablespace snapshot row removes its table and
        /// index rows. The column lists here must stay in step with
        /// m_spaceHistoryRepoTableColCounts.
        /// </summary>
        private static string m_tablesScript = @"
------------------------------
-- Tablespace Space History
------------------------------
CREATE TABLE QUEST.SH_TABLESPACES
 (SNAP_TIMESTAMP            TIMESTAMP     NOT NULL,
  TBSP_NAME                 VARCHAR(128)  NOT NULL,
  MEMBER                    SMALLINT      NOT NULL,
  TBSP_ID                   BIGINT        NOT NULL,  
  TBSP_TYPE                 VARCHAR(10)   NOT NULL,
  TBSP_USING_AUTO_STORAGE   SMALLINT      NOT NULL,
  TBSP_AUTO_RESIZE_ENABLED  SMALLINT      NOT NULL,
  RECLAIMABLE_SPACE_ENABLED SMALLINT      NOT NULL,
  AUTO_STORAGE_HYBRID       SMALLINT      NOT NULL, 
  TBSP_CONTENT_TYPE         VARCHAR(10)   NOT NULL,
  TBSP_PAGE_SIZE            BIGINT        NOT NULL,
  TBSP_STATE                VARCHAR(256), 
  TBSP_USED_PAGES           BIGINT        NOT NULL,
  TBSP_FREE_PAGES           BIGINT        NOT NULL,
  TBSP_USABLE_PAGES         BIGINT        NOT NULL,
  TBSP_TOTAL_PAGES          BIGINT        NOT NULL,
  TBSP_PENDING_FREE_PAGES   BIGINT        NOT NULL,
  TBSP_PAGE_TOP             BIGINT        NOT NULL,
  TBSP_MAX_PAGE_TOP         BIGINT        NOT NULL,
  CONSTRAINT SH_TS_PKEY PRIMARY KEY (SNAP_TIMESTAMP, TBSP_NAME, MEMBER)
 )
  DATA CAPTURE NONE
  {0}{1}
  
ALTER TABLE QUEST.SH_TABLESPACES
  LOCKSIZE ROW
  APPEND OFF
  NOT VOLATILE{1}

------------------------------
-- Table Space History
------------------------------
CREATE TABLE QUEST.SH_TABLES
 (SNAP_TIMESTAMP            TIMESTAMP    NOT NULL,
  TBSP_NAME                 VARCHAR(128) NOT NULL,
  MEMBER                    SMALLINT     NOT NULL,  
  TABSCHEMA                 VARCHAR(128) NOT NULL,
  TABNAME                   VARCHAR(128) NOT NULL,
  DBPARTITIONNUM            SMALLINT     NOT NULL,
  DATA_PARTITION_ID         INTEGER      NOT NULL, 
  DATA_OBJECT_L_SIZE        BIGINT       NOT NULL,
  DATA_OBJECT_P_SIZE        BIGINT       NOT NULL, 
  INDEX_OBJECT_L_SIZE       BIGINT       NOT NULL,
  INDEX_OBJECT_P_SIZE       BIGINT       NOT NULL,
  LONG_OBJECT_L_SIZE        BIGINT       NOT NULL,
  LONG_OBJECT_P_SIZE        BIGINT       NOT NULL,
  LOB_OBJECT_L_SIZE         BIGINT       NOT NULL,
  LOB_OBJECT_P_SIZE         BIGINT       NOT NULL,
  XML_OBJECT_L_SIZE         BIGINT       NOT NULL, 
  XML_OBJECT_P_SIZE         BIGINT       NOT NULL, 
  DICTIONARY_SIZE           BIGINT       NOT NULL, 
  RECLAIMABLE_SPACE         BIGINT       NOT NULL, 
  XML_DICTIONARY_SIZE       BIGINT       NOT NULL,
  CONSTRAINT SH_TB_PKEY PRIMARY KEY (SNAP_TIMESTAMP, TBSP_NAME, TABSCHEMA, TABNAME, MEMBER, DATA_PARTITION_ID),
  CONSTRAINT SH_TB_TS_FKEY FOREIGN KEY (SNAP_TIMESTAMP, TBSP_NAME, MEMBER)
  REFERENCES QUEST.SH_TABLESPACES (SNAP_TIMESTAMP, TBSP_NAME, MEMBER)
  ON DELETE CASCADE
  ON UPDATE NO ACTION
  ENFORCED
  ENABLE QUERY OPTIMIZATION
 )
  DATA CAPTURE NONE
  {0}{1}

ALTER TABLE QUEST.SH_TABLES
  LOCKSIZE ROW
  APPEND OFF
  NOT VOLATILE{1}

------------------------------
-- Index Space History
------------------------------
CREATE TABLE QUEST.SH_INDEXES
 (SNAP_TIMESTAMP            TIMESTAMP       NOT NULL,
  TBSP_NAME                 VARCHAR(128)    NOT NULL,
  MEMBER                    SMALLINT        NOT NULL,
  TABSCHEMA                 VARCHAR(128)    NOT NULL,
  TABNAME                   VARCHAR(128)    NOT NULL,
  DBPARTITIONNUM            SMALLINT        NOT NULL,
  DATA_PARTITION_ID         INTEGER         NOT NULL, 
  INDSCHEMA                 VARCHAR(128)    NOT NULL,
  INDNAME                   VARCHAR(128)    NOT NULL,
  COMPRESS_ATTR             CHAR(1)         NOT NULL, 
  INDEX_COMPRESSED          CHAR(1)         NOT NULL, 
  INDEX_PARTITIONING        CHAR(1)         NOT NULL, 
  INDEX_REQUIRES_REBUILD    CHAR(1)         NOT NULL, 
  INDEX_OBJECT_L_SIZE       BIGINT          NOT NULL, 
  INDEX_OBJECT_P_SIZE       BIGINT          NOT NULL,  
  RECLAIMABLE_SPACE         BIGINT          NOT NULL,  
  CONSTRAINT SH_IX_PKEY PRIMARY KEY (SNAP_TIMESTAMP, TBSP_NAME, INDSCHEMA, INDNAME, MEMBER, DATA_PARTITION_ID),
  CONSTRAINT SH_IX_TS_FKEY FOREIGN KEY (SNAP_TIMESTAMP, TBSP_NAME, MEMBER)
  REFERENCES QUEST.SH_TABLESPACES (SNAP_TIMESTAMP, TBSP_NAME, MEMBER)
  ON DELETE CASCADE
  ON UPDATE NO ACTION
  ENFORCED
  ENABLE QUERY OPTIMIZATION
 )
  DATA CAPTURE NONE
  {0}{1}
  
ALTER TABLE QUEST.SH_INDEXES
  LOCKSIZE ROW
  APPEND OFF
  NOT VOLATILE{1}

------------------------------
-- Grant Access to PUBLIC
------------------------------
GRANT SELECT, INSERT, UPDATE, DELETE ON TABLE QUEST.SH_TABLESPACES TO PUBLIC{1}
GRANT SELECT, INSERT, UPDATE, DELETE ON TABLE QUEST.SH_TABLES TO PUBLIC{1}
GRANT SELECT, INSERT, UPDATE, DELETE ON TABLE QUEST.SH_INDEXES TO PUBLIC{1}";
        #endregion

        #region Procedure_DDL

        /// <summary>
        /// Creates QUEST.SH_SNAPSHOT, which takes one tablespace name and stamps every row it
        /// writes with a single timestamp read once from SYSIBM.SYSDUMMY1. It passes '-1' as the
        /// member argument of MON_GET_TABLESPACE when a row can be fetched from
        /// SYSIBMADM.ENV_CF_SYS_RESOURCES, and '-2' otherwise. Tablespace rows are inserted first
        /// because the table and index rows, keyed by timestamp, PARM_TSNAME and DBPARTITIONNUM,
        /// reference them. Table and index rows follow for each table that SYSCAT.TABLES places in
        /// that tablespace, directly or through a data partition.
        /// </summary>
        private static string m_procedureScript = @"
------------------------------
-- Space History Snapshot Procedure
------------------------------
CREATE PROCEDURE QUEST.SH_SNAPSHOT ( IN PARM_TSNAME VARCHAR(128) )
  LANGUAGE SQL
  NOT DETERMINISTIC
  AUTONOMOUS
  EXTERNAL ACTION
  MODIFIES SQL DATA
  CALLED ON NULL INPUT
  INHERIT SPECIAL REGISTERS
SNAPSHOT: BEGIN ATOMIC
  DECLARE SQLCODE integer DEFAULT 0{0}
  DECLARE SQLSTATE CHAR(5) DEFAULT '00000'{0}

  DECLARE snapTimestamp TIMESTAMP{0}
  DECLARE tabschema VARCHAR(128){0}
  DECLARE tabname VARCHAR(128){0}
  DECLARE monMember CHAR(2) DEFAULT '-2'{0}
  DECLARE numID SMALLINT DEFAULT 0{0}
  
  DECLARE cursorPS CURSOR FOR SELECT ID FROM SYSIBMADM.ENV_CF_SYS_RESOURCES{0}
  DECLARE cursorTS CURSOR FOR SELECT CURRENT_TIMESTAMP FROM SYSIBM.SYSDUMMY1{0} 

  ------------------------------
  -- Check for PureScale
  ------------------------------
  OPEN cursorPS{0}
  FETCH FROM cursorPS INTO numID{0}
  
  IF SQLSTATE = '00000' THEN
    SET monMember = '-1'{0}
  ELSE
    SET monMember = '-2'{0}
  END IF{0}

  CLOSE cursorPS{0}

  ------------------------------
  -- Snapshot Timestamnp
  ------------------------------
  OPEN cursorTS{0}
  FETCH FROM cursorTS INTO snapTimestamp{0} 
  CLOSE cursorTS{0}

  ------------------------------
  -- Tablespace Space History Snapshot
  ------------------------------
  FOR TS AS tsStats CURSOR FOR 
    SELECT
      TBSP_NAME,
      DBPARTITIONNUM,
      TBSP_ID,
      TBSP_TYPE,
      TBSP_USING_AUTO_STORAGE,
      TBSP_AUTO_RESIZE_ENABLED,
      RECLAIMABLE_SPACE_ENABLED,
      AUTO_STORAGE_HYBRID,
      TBSP_CONTENT_TYPE,
      TBSP_PAGE_SIZE,
      TBSP_STATE,
      TBSP_USED_PAGES,
      TBSP_FREE_PAGES,
      TBSP_USABLE_PAGES,
      TBSP_TOTAL_PAGES,
      TBSP_PENDING_FREE_PAGES,
      TBSP_PAGE_TOP,
      TBSP_MAX_PAGE_TOP
    FROM TABLE ( MON_GET_TABLESPACE ( PARM_TSNAME, monMember))
    ORDER BY TBSP_NAME, DBPARTITIONNUM
  DO 
    INSERT INTO QUEST.SH_TABLESPACES 
    VALUES (
      snapTimestamp,
      TS.TBSP_NAME,
      TS.DBPARTITIONNUM,
      TS.TBSP_ID,
      TS.TBSP_TYPE,
      TS.TBSP_USING_AUTO_STORAGE,
      TS.TBSP_AUTO_RESIZE_ENABLED,
      TS.RECLAIMABLE_SPACE_ENABLED,
      TS.AUTO_STORAGE_HYBRID,
      TS.TBSP_CONTENT_TYPE,
      TS.TBSP_PAGE_SIZE,
      TS.TBSP_STATE,
      TS.TBSP_USED_PAGES,
      TS.TBSP_FREE_PAGES,
      TS.TBSP_USABLE_PAGES,
      TS.TBSP_TOTAL_PAGES,
      TS.TBSP_PENDING_FREE_PAGES,
      TS.TBSP_PAGE_TOP,
      TS.TBSP_MAX_PAGE_TOP){0}
  END FOR{0}
    
  ------------------------------
  -- Tables and Indexes Space History Snapshots
  ------------------------------    
  FOR TS_TB AS tsTables CURSOR FOR
    SELECT SYSIBM.RTRIM(TABSCHEMA) AS TABSCHEMA, SYSIBM.RTRIM(TABNAME) AS TABNAME 
    FROM SYSCAT.TABLES
    WHERE TYPE IN  ('S', 'T', 'U', 'H')
               AND (TBSPACE = PARM_TSNAME OR INDEX_TBSPACE = PARM_TSNAME OR LONG_TBSPACE = PARM_TSNAME)
               OR  (TBSPACE IS NULL
                    AND ((TABSCHEMA, TABNAME) = ANY (SELECT DP.TABSCHEMA, DP.TABNAME 
                                                     FROM SYSCAT.DATAPARTITIONS DP
                                                     WHERE DP.TBSPACEID = (SELECT TBSPACEID 
                                                                           FROM SYSCAT.TABLESPACES 
                                                                           WHERE TBSPACE = PARM_TSNAME)
                                                     OR DP.LONG_TBSPACEID = (SELECT TBSPACEID 
                                                                             FROM SYSCAT.TABLESPACES 
                                                                             WHERE TBSPACE = PARM_TSNAME)
                                                     OR DP.INDEX_TBSPACEID = (SELECT TBSPACEID 
                                                                              FROM SYSCAT.TABLESPACES 
                                                                              WHERE TBSPACE = PARM_TSNAME)
                                                    )
                        )
                   )
  DO
    SET tabSchema = TS_TB.TABSCHEMA{0}
    SET tabName = TS_TB.TABNAME{0}

    ------------------------------
    -- Tables Space History Snapshots
    ------------------------------
    FOR TB AS tbStats CURSOR FOR
      SELECT
        DBPARTITIONNUM,  
        TABSCHEMA,
        TABNAME,
        DATA_PARTITION_ID,
        DATA_OBJECT_L_SIZE,
        DATA_OBJECT_P_SIZE, 
        INDEX_OBJECT_L_SIZE,
        INDEX_OBJECT_P_SIZE,
        LONG_OBJECT_L_SIZE,
        LONG_OBJECT_P_SIZE,
        LOB_OBJECT_L_SIZE,
        LOB_OBJECT_P_SIZE,
        XML_OBJECT_L_SIZE,
        XML_OBJECT_P_SIZE,
        DICTIONARY_SIZE,
        RECLAIMABLE_SPACE,
        XML_DICTIONARY_SIZE
      FROM TABLE( SYSPROC.ADMIN_GET_TAB_INFO( tabschema, tabname ))
      ORDER BY TABSCHEMA, TABNAME, DBPARTITIONNUM, DATA_PARTITION_ID
    DO 
      INSERT INTO QUEST.SH_TABLES 
      VALUES (
        snapTimestamp,
        PARM_TSNAME,
        TB.DBPARTITIONNUM,
        TB.TABSCHEMA,
        TB.TABNAME,
        TB.DBPARTITIONNUM,
        TB.DATA_PARTITION_ID,
        TB.DATA_OBJECT_L_SIZE,
        TB.DATA_OBJECT_P_SIZE,
        TB.INDEX_OBJECT_L_SIZE,
        TB.INDEX_OBJECT_P_SIZE,
        TB.LONG_OBJECT_L_SIZE,
        TB.LONG_OBJECT_P_SIZE,
        TB.LOB_OBJECT_L_SIZE,
        TB.LOB_OBJECT_P_SIZE,
        TB.XML_OBJECT_L_SIZE,
        TB.XML_OBJECT_P_SIZE,
        TB.DICTIONARY_SIZE,
        TB.RECLAIMABLE_SPACE,
        TB.XML_DICTIONARY_SIZE){0}
    END FOR{0}
      
    ------------------------------
    -- Indexes Space History Snapshots
    ------------------------------
    FOR IX AS ixStats CURSOR FOR
      SELECT
        DBPARTITIONNUM,
        DATAPARTITIONID,
        INDSCHEMA,
        INDNAME,
        COMPRESS_ATTR,
        INDEX_COMPRESSED,
        INDEX_PARTITIONING,
        INDEX_REQUIRES_REBUILD,
        INDEX_OBJECT_L_SIZE,
        INDEX_OBJECT_P_SIZE,
        RECLAIMABLE_SPACE
      FROM TABLE( SYSPROC.ADMIN_GET_INDEX_INFO('T', tabSchema, tabName) )
      ORDER BY INDSCHEMA, INDNAME, DBPARTITIONNUM, DATAPARTITIONID
    DO 
      INSERT INTO QUEST.SH_INDEXES 
      VALUES (
        snapTimestamp,
        PARM_TSNAME,
        IX.DBPARTITIONNUM,
        tabSchema,
        tabName,
        IX.DBPARTITIONNUM,
        IX.DATAPARTITIONID,
        IX.INDSCHEMA,
        IX.INDNAME,
        IX.COMPRESS_ATTR,
        IX.INDEX_COMPRESSED,
        IX.INDEX_PARTITIONING,
        IX.INDEX_REQUIRES_REBUILD,
        IX.INDEX_OBJECT_L_SIZE,
        IX.INDEX_OBJECT_P_SIZE,
        IX.RECLAIMABLE_SPACE){0}
    END FOR{0}      

  END FOR{0} 

END SNAPSHOT{0}

------------------------------
-- Grant Access to the snapshot procedure to PUBLIC
------------------------------
GRANT EXECUTE ON PROCEDURE QUEST.SH_SNAPSHOT TO PUBLIC{0}";

        #endregion

        #region Metadata_SQL

        /// <summary>
        /// Counts distinct column names per table under uncommitted read. Only this count is
        /// compared later, not the names themselves. A table absent from the catalog yields no row,
        /// which the caller detects through nTablesFound.
        /// </summary>
        private static string m_spaceHistoryRepoCheckSQL = "SELECT COUNT(DISTINCT COLNAME) as COLCOUNT, TABNAME FROM SYSCAT.COLUMNS WHERE TABSCHEMA = 'QUEST' and TABNAME IN ('SH_TABLESPACES', 'SH_TABLES', 'SH_INDEXES') GROUP BY TABSCHEMA, TABNAME FOR READ ONLY WITH UR";
        /// <summary>
        /// Matches only a procedure (ROUTINETYPE 'P') named SH_SNAPSHOT in schema QUEST.
        /// </summary>
        private static string m_spaceHistoryProcCheckSQL = "SELECT ROUTINENAME FROM SYSCAT.ROUTINES WHERE ROUTINESCHEMA = 'QUEST' AND ROUTINENAME = 'SH_SNAPSHOT' AND ROUTINETYPE = 'P'";
        #endregion  
        #endregion

        #region Repo_Objects
        /// <summary>
        /// The names must match the TABNAME values the check query returns exactly, since
        /// RepoTableOK compares them with ==. Their count sets how many rows the check must see.
        /// </summary>
        private static string[] m_spaceHistoryRepoTableNames = new string[] { "SH_TABLESPACES", "SH_TABLES", "SH_INDEXES" };
        /// <summary>
        /// These are the column counts of the tables in m_tablesScript: 19 for SH_TABLESPACES, 20
        /// for SH_TABLES and 16 for SH_INDEXES. A change to a table's DDL must update its count
        /// here, or the newly installed tables will be reported as mismatched.
        /// </summary>
        private static int[] m_spaceHistoryRepoTableColCounts = new int[] { 19, 20, 16 };
        #endregion

        #endregion
    }
}
