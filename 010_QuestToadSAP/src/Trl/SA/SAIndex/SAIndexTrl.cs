using System;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.SA.SAIndex
{
    /// <summary>
    /// Tree node for one index of a SQL Anywhere table, as listed by SAInexListTrl. The string TRL
    /// holds the owner and the table name in its Extra entries, as for the other index nodes.
    /// </summary>
    public sealed class SAIndexTrl : BaseDatabaseObjectWithSourceTrl, ICloneable, ITrlDrop
    {
        private readonly SAIndexData indexData;

        public SAIndexTrl(string database, string indexName, string owner, string tableName, object indexData, IConnection conn) :
            base(TrlStrings.CreateNewStringTrl(typeof(SAIndexTrl), database, indexName, owner, tableName, null, indexData, conn), conn)
        {
            this.indexData = (SAIndexData)indexData;
        }

        public SAIndexData IndexData { get { return indexData; } }

        public override string Description
        {
            get { return Global.GetString("Index - ") + Parser.DatabaseObject; }
        }

        public override int ImageIndex
        {
            get { return 88; }
        }

        /// <summary>
        /// The index node has no statement of its own: its details come with the list rows.
        /// </summary>
        public static void Init()
        {
        }

        public object Clone()
        {
            return new SAIndexTrl(Parser.Schema, Name, IndexData.Owner, IndexData.TableName, IndexData, Connection);
        }

        #region ITrlDrop Members

        public string GetDropSql(object options)
        {
            SASqlBuilder b = new SASqlBuilder(Connection) { Batch = true };
            b.DropIQOrSAIndex(Name, IndexData.TableName, IndexData.Owner);
            return b.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        #endregion
    }
}
