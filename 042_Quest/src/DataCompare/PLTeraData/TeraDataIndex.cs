/*
 * Holds one index: its flags and its indexed columns. The columns are kept in a SortedList keyed
 * by column name, which keeps them in key order and rejects a repeated name. IndexedColumns is
 * null until OnCreated runs.
 */
using Quest.DataCompare.PL;
using Quest.DataCompare.PL.Enumerators;
using System.Collections;

namespace Quest.DataCompare.PLTeraData
{
	public class TeraDataIndex : DatabaseEntity
	{
	    private SortedList m_listIndexedColumns;
        public SortedList IndexedColumns
        {
            get { return m_listIndexedColumns; }
        }

        public bool IsUnique { get; set; }

	    public bool OnUniqueConstraint { get; set; }

	    public bool OnPrimaryKey { get; set; }

	    public override SQLObject ItemType
	    {
	        get { return SQLObject.INDEX; }
	    }

	    /// <summary>
	    /// Returns the bare Name, so indexes on one parent are matched by name alone.
	    /// </summary>
	    public override string FullName
	    {
	        get
	        {
	            return Name;
	        }
	    }

        public override void OnCreated()
        {            
            m_listIndexedColumns = new SortedList();
        }
	}
}
