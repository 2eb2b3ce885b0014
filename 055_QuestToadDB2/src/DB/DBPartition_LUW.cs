/*
 * Holds one partition of an LUW partitioned object: a part number and an untyped list of key
 * entries. Built with a column count, it starts with one empty DBPartitionKey_LUW per column.
 */
using System;
using System.Collections;
using Quest.Toad.Db;
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;


namespace Quest.Toad.DB2.DB
{
    class DBPartition_LUW : FilteredObject, ICloneable
    {
        #region Nested Enums

        public enum GBPCache
        {
            Changed = 0,
            All = 1,
            None = 2
        }

        #endregion
        #region Private Fields

        private short m_partNum = 0;
        private ArrayList partValues = new ArrayList();
        #endregion

        #region Constructor
        public DBPartition_LUW()
        {
        }
        /// <summary>
        /// A count of zero or less leaves the list empty; a count of 3 adds three blank entries,
        /// one per partitioning column.
        /// </summary>
        public DBPartition_LUW(int numColumns) : this()
        {
            if (numColumns > 0)
            {
                DBPartitionKey_LUW keyPart;
                for (short i = 0; i < numColumns; i++)
                {
                    keyPart = new DBPartitionKey_LUW();
                    partValues.Add(keyPart);
                }
            }
        }

        /// <summary>
        /// Does not run the column setup, so the list starts empty from its field initializer.
        /// </summary>
        [Browsable(false)]
        public DBPartition_LUW(Connection conn)
        {
            Connection = conn;
        }
        #endregion

        #region Properties
        [Browsable(false)]
        public Connection Connection { get; set; }

        /// <summary>
        /// The getter adds one to the stored value, so a stored 0 is shown as 1; the setter stores
        /// what it is given unchanged.
        /// </summary>
        [ReadOnly(true)]
		[PropertyOrder(1)]
        public short PartNum
        {
            get
            {
                return (short)(m_partNum + 1);
            }
            set
            {
                m_partNum = value;
            }
        }

        /// <summary>
        /// The setter replaces the whole list; entries added by this class are DBPartitionKey_LUW
        /// objects.
        /// </summary>
        [Browsable(false)]
        public ArrayList PartValues
        {
            get
            {
                return partValues;
            }
            set
            {
                partValues = value;
            }
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
