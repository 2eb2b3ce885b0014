using System.Collections;
using System.Collections.Generic;
using System.Data;
using DorleRia.Schema.Common.PlInterfaces;
using DevExpress.XtraGrid;

namespace DorleRia.General.UI
{
    /// <summary>
    /// A class which holds the queries in lists and shows them in a master-detail grid
    /// <para/> Класс, хранит запросы в списках и отображает их в гриде.
    /// </summary>
    public class QuerieHolder
    {
        private GridControl c_Grid;

        private IList t_ListUDB;
        private IList t_ListZOS;

        private DBInd t_tempBD;
        private ICNSVersion t_tempVersion;

        /// <summary>
        /// constructor, initialize the holder with the Grid.
        /// <para/> конструктор, инициализирует объект класса связанный с гридом (Grid).
        /// </summary>
        /// <param name="Grid">Grid used to show the queries<para/>Грид для отображения запросов</param>
        public QuerieHolder(GridControl Grid)
        {
            c_Grid = Grid;
        }

        /// <summary>
        /// Initialize main lists and fill the grid
        /// <para/> Инициализирует основные списки и заполняет грид
        /// </summary>
        /// <param name="UDB">List of queries which used for the DB2LUW<para/>Список запросов, используемых для DB2LUW</param>
        /// <param name="ZOS">List of queries which used for the DB2ZOS<para/>Список запросов, используемых для DB2ZOS</param>
        public void InsertQuirieList(IList UDB, IList ZOS)
        {            
            t_ListUDB = UDB;
            t_ListZOS = ZOS;
            CalculateTree();
        }

        /// <summary>
        /// Copies the Active flags of the held queries to the given lists
        /// <para/> Переносит признак Active хранимых запросов в переданные списки
        /// </summary>
        /// <param name="UDB">UDB list<para/>Список UDB</param>
        /// <param name="ZOS">ZOS list<para/>Список ZOS</param>
        public void SetChecks(IList UDB, IList ZOS)
        {
            //UDB
            foreach (IQuerieDetails dtt in t_ListUDB)
            {
                // Queries are matched by name and version, so a query missing from the held list
                // keeps its own Active flag, and duplicates all take the same value.
                foreach (IQuerieDetails dtDt in UDB)
                {
                    if (dtDt.Name == dtt.Name && dtDt.VersionObject == dtt.VersionObject)
                        dtDt.Active = dtt.Active;
                }
            }
            //ZOS
            foreach (IQuerieDetails dtt in t_ListZOS)
            {
                foreach (IQuerieDetails dtDt in ZOS)
                {
                    if (dtDt.Name == dtt.Name && dtDt.VersionObject == dtt.VersionObject)
                        dtDt.Active = dtt.Active;
                }
            }
        }

        /// <summary>
        /// Recalculate and fill the grid
        /// <para/> Делает перерасчёт и заполнение грида
        /// </summary>
        public void Calcul()
        {
            CalculateTree();
        }

        /// <summary>
        /// Calculate and fill the grid
        /// <para/> Делает перерасчёт и заполнение грида
        /// </summary>
        private void CalculateTree()
        {
            if (c_Grid != null)
            {
                DataSet ds = new DataSet();
                DataTable dt = new DataTable("Master");
                DataTable dtDt = new DataTable("Detail");

                dt.Columns.Add("Name",      typeof(string));
                dt.Columns.Add("Version",   typeof(string));
                dt.Columns.Add("Active",    typeof(bool));
                dt.Columns.Add("ID",        typeof(int));
                dt.Columns.Add("PID",       typeof(int));
                dt.Columns.Add("DbType",    typeof(DBInd));
                dt.Columns.Add("Level",     typeof(string));
                dt.Columns.Add("Gray",      typeof(bool));

                dtDt.Columns.Add("Objects", typeof(string));
                dtDt.Columns.Add("IDS",     typeof(int));
                dtDt.Columns.Add("PIDS",    typeof(int));

                // Both lists must be set, otherwise the grid is bound to empty tables with the
                // same columns and relation.
                if (t_ListUDB != null && t_ListZOS != null)
                {
                    IList tmpQDcollection = null;
                    // Only UDB and ZOS choose a list; any other DataBaseIndex leaves the grid
                    // empty.
                    switch (t_tempBD)
                    {
                        case DBInd.UDB:
                            {
                                tmpQDcollection = t_ListUDB;
                                break;
                            }
                        case DBInd.ZOS:
                            {
                                tmpQDcollection = t_ListZOS;
                                break;
                            }
                        default:
                            break;
                    }
                    if (tmpQDcollection != null)
                    {
                        // Master IDs count from 0 in list order, and each detail row points back
                        // through PIDS; for example the third query gets ID 2 and its objects PIDS
                        // 2.
                        int inc = 0;
                        foreach (IQuerieDetails qDet in tmpQDcollection)
                        {
                            DataRow topRow = dt.NewRow();

                            topRow["ID"] = inc;
                            topRow["PID"] = -1;

                            topRow["Name"] = qDet.Name;
                            topRow["Version"] = qDet.VersionObject;
                            // A query whose version is newer than the server version is marked
                            // Gray; equal or older versions are not. VersionServer must be set
                            // before the grid is filled, or this call throws.
                            if (t_tempVersion.CompareTo(qDet.VersionObject) >= 0)
                                topRow["Gray"] = false;
                            else
                                topRow["Gray"] = true;
                            topRow["Level"] = qDet.Level.ToString();
                            
                            topRow["Active"] = qDet.Active;
                            topRow["DbType"] = t_tempBD;

                            List<SQLObject> lst = qDet.Objects;
                            for (int i = 0; i < lst.Count; i++)
                            {
                                DataRow childRow = dtDt.NewRow();
                                childRow["Objects"] = qDet.Objects[i].ToString();
                                // Detail rows are numbered from 1 inside each query, so IDS
                                // repeats across queries and only PIDS ties a row to its master.
                                childRow["IDS"] = i + 1;
                                childRow["PIDS"] = inc;
                                dtDt.Rows.Add(childRow);
                            }
                            dt.Rows.Add(topRow);
                            inc++;
                        }
                    }
                }
                ds.Tables.Add(dt);
                ds.Tables.Add(dtDt);
                // The relation "Details" joins Master.ID to Detail.PIDS, which gives the grid its
                // master-detail view.
                ds.Relations.Add("Details", ds.Tables["Master"].Columns["ID"], ds.Tables["Detail"].Columns["PIDS"]);
                // Only the master table is bound; the details are reached through the relation in
                // the same DataSet.
                c_Grid.DataSource = ds.Tables["Master"];
            }
        }

        /// <summary>
        /// Data extraction from UDB list
        /// <para/> Извлечение данных из списка UDB
        /// </summary>
        public IList UDB
        {
            get
            {
                // Checkboxes edited in the grid are copied back into the held list on every read;
                // the grid must already have a DataTable source, or the cast fails.
                foreach (DataRow rw in ((DataTable)c_Grid.DataSource).Rows)
                {
                    foreach (IQuerieDetails dtt in t_ListUDB)
                    {
                        // The DbType test means rows filled for ZOS never change UDB items, even
                        // when name and version are equal.
                        if (dtt.Name == (string)rw["Name"] && 
                            dtt.VersionObject == (string)rw["Version"] && 
                            (DBInd)rw["DbType"] == DBInd.UDB)
                            dtt.Active = (bool)rw["Active"];
                    }
                }
                return t_ListUDB;
            }
        }

        /// <summary>
        /// Data extraction from ZOS list
        /// <para/> Извлечение данных из списка ZOS
        /// </summary>
        public IList ZOS
        {
            get
            {
                foreach (DataRow rw in ((DataTable)c_Grid.DataSource).Rows)
                    foreach (IQuerieDetails dtt in t_ListZOS)
                        if (dtt.Name == (string)rw["Name"] && 
                            dtt.VersionObject == (string)rw["Version"] && 
                            (DBInd)rw["DbType"] == DBInd.ZOS)
                            dtt.Active = (bool)rw["Active"];
                // Rows shown for UDB leave this list unchanged, so it only holds grid edits when
                // the grid shows ZOS.
                return t_ListZOS;
            }
        }

        /// <summary>
        /// Recognize DB Type (UDB, ZOS, ...)
        /// <para/> Распознает тип Базы Данных
        /// </summary>
        public DBInd DataBaseIndex
        {
            get { return t_tempBD; }
            set { t_tempBD = value; }
        }

        /// <summary>
        /// Version "Sever" (SyncTargetServer; SyncSourceServer)
        /// <para/> Версия "Сервера" (синхронизируемого целевого или исходного сервера)
        /// </summary>
        public ICNSVersion VersionServer
        {
            get { return t_tempVersion; }
            set { t_tempVersion = value; }
        }
    }
}
