/*
 * Carries one object chosen for CHECK DATA, with its partition list and clone-count state. Both
 * constructors create the list empty. Each CheckDataPartitions entry records a part number and a
 * selection flag, and AllPartsSelected scans these flags.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Quest.Toad.Db;
using Quest.Toad.UtilityPrompter;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.CheckData
{
	//--------------------------------------------------------------------------------------
	public sealed class CheckDataObjProp : DB2BaseUtilObject
	{
		//--------------------------------------------------------------------------------------
		private List<CheckDataPartitions> m_llParts;

		//--------------------------------------------------------------------------------------
		public CheckDataObjProp()
		{
			m_llParts = new List<CheckDataPartitions>();
		}

		//--------------------------------------------------------------------------------------
		public CheckDataObjProp(string schema, string name) : this()
		{
			// Schema and Name are set after this() runs, so the partition list already exists.
			Schema = schema;
			Name = name;
		}

		//--------------------------------------------------------------------------------------

		[Browsable(false)]
		public bool IsPartitioned{ get; set;}

		[Browsable(false)]
		public bool PartsLoaded{get; set;}

		[Browsable(false)]
		public bool AllPartsSelected
		{
			get
			{
				// Stops at the first unselected part, and an empty list yields true. Example:
				// parts 1 and 2 selected and part 3 not gives false.
				bool bAllSelected = true;
				foreach(CheckDataPartitions cdTemp in m_llParts)
				{
					if(!cdTemp.Selected)
					{
						bAllSelected = false;
						break;

					}
				}
				return bAllSelected;
			}

		}

		[Browsable(false)]
		public string TablespaceName{ get; set;}

		[Browsable(false)]
		public List<CheckDataPartitions> Partitions
		{
			get { return m_llParts; }
			set { m_llParts = value; }
		}

		[Browsable(false)]
		public bool CloneCountLoaded{ get; set;}

		[Browsable(false)]
		public int CloneCount{ get; set;}



	}

	public sealed class CheckDataPartitions
	{
		public CheckDataPartitions(int _part)
		{
			PartNumber = _part;
			// New partitions start selected, so a freshly filled list reports AllPartsSelected as
			// true until one is cleared.
			Selected = true;
		}

		public bool Selected{ get; set;}
		public int PartNumber{ get; set;}


	}


}
