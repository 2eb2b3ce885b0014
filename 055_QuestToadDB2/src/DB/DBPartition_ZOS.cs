/*
 * Holds one partition of a z/OS partitioned table, index or tablespace: a part number, the kind of
 * object and an untyped list of key entries. Built with a column count, it starts with one empty
 * DBKeyPartition_ZOS per column.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.DB
{
    internal class DBPartition_ZOS : FilteredObject, ICloneable
    {
        #region Nested Enums

        /// <summary>
        /// Explicit values 0 to 2; ObjectType is set by no constructor, so it starts as
        /// ObjTypeTable, the 0 member.
        /// </summary>
        public enum PartObjType
        {
            ObjTypeTable = 0,
            ObjTypeIndex = 1,
            ObjTypeTablespace = 2
        }

        public enum GBPCache
        {
            Changed = 0,
            All = 1,
            None = 2
        }

        #endregion

        #region Private Fields
        
        private short   m_partNum = 0;
        private ArrayList partValues = new ArrayList();

        #endregion

        #region Constructor
        public DBPartition_ZOS()
        {
        }
        
        /// <summary>
        /// A count of zero or less leaves the list empty; a count of 4 adds four blank entries, one
        /// per partitioning column.
        /// </summary>
        public DBPartition_ZOS(int numColumns) : this()
        {
            if (numColumns > 0)
            {
                DBKeyPartition_ZOS keyPart;
                for ( short i = 0; i < numColumns; i++ )
                {
                    keyPart = new DBKeyPartition_ZOS();
                    partValues.Add(keyPart);
                }
            }
        }

        /// <summary>
        /// Does not run the column setup, so the list starts empty from its field initializer.
        /// </summary>
        [Browsable(false)]
        public DBPartition_ZOS(Connection conn)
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

        [Browsable(false)]
        public PartObjType ObjectType { get; set; }

        /// <summary>
        /// The setter replaces the whole list; entries added by this class are DBKeyPartition_ZOS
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
