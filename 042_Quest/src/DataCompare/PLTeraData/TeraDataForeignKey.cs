/*
 * Holds one foreign key. The referencing (child) side and the referenced (parent) side each have
 * their own database, table and column list. Both column lists are null until OnCreated creates
 * them, and the loader appends one column to each per catalog row.
 */
using Quest.DataCompare.PL;
using Quest.DataCompare.PL.Enumerators;
using System.Collections.Generic;

namespace Quest.DataCompare.PLTeraData
{
	public class TeraDataForeignKey : DatabaseEntity
	{
	    public string ReferencedOwner { get; set; }

	    public string ReferencedTableName { get; set; }

	    public List<string> ReferencedColumns { get; set; }

	    public string ReferencedDatabaseName { get; set; }

	    public string ReferencingTableName { get; set; }

	    public List<string> ReferencingColumns { get; set; }

	    public string ReferencingOwner { get; set; }

	    public string ReferencingDatabaseName { get; set; }

	    public override SQLObject ItemType
	    {
	        get { return SQLObject.FOREIGNKEY; }
	    }

	    /// <summary>
	    /// Creates both lists before base.OnCreated runs.
	    /// </summary>
	    public override void OnCreated()
		{
            ReferencingColumns = new List<string>();
            ReferencedColumns = new List<string>();
			base.OnCreated();
		}

	}
}
