using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
	/// <summary>Represents a Bufferpool for z/OS.</summary>
	public class CNS2Bufferpool_ZOS : CNS2Bufferpool
	{
		#region Built-in properties
		/// <summary>
		/// Every setting below is marked PropertyCompare, so each one is included in the generic
		/// comparison.
		/// </summary>
		private int m_nVPSIZE;
		/// <summary>Gets or sets VPSIZE of Bufferpool.</summary>
		[PropertyCompare]
		public int VPSIZE
		{
			get { return m_nVPSIZE; }
			set { m_nVPSIZE = value; }
		}
		private int m_nVPSEQT;
		/// <summary>Gets or sets VPSEQT of Bufferpool.</summary>
		[PropertyCompare]
		public int VPSEQT
		{
			get { return m_nVPSEQT; }
			set { m_nVPSEQT = value; }
		}
		private int m_nVPPSEQT;
		/// <summary>Gets or sets VPPSEQT of Bufferpool.</summary>
		[PropertyCompare]
		public int VPPSEQT
		{
			get { return m_nVPPSEQT; }
			set { m_nVPPSEQT = value; }
		}
		private int m_nVPXPSEQT;
		/// <summary>Gets or sets VPXPSEQT of Bufferpool.</summary>
		[PropertyCompare]
		public int VPXPSEQT
		{
			get { return m_nVPXPSEQT; }
			set { m_nVPXPSEQT = value; }
		}
		private int m_nDWQT;
		/// <summary>Gets or sets DWQT of Bufferpool.</summary>
		[PropertyCompare]
		public int DWQT
		{
			get { return m_nDWQT; }
			set { m_nDWQT = value; }
		}

		/// <summary>
		/// VDWQT holds two values, stored as two separate ints so that each one is compared on its
		/// own.
		/// </summary>
		private int m_nVDWQT_1;
		/// <summary>Gets or sets VDWQT{1} of Bufferpool.</summary>
		[PropertyCompare]
		public int VDWQT_1
		{
			get { return m_nVDWQT_1; }
			set { m_nVDWQT_1 = value; }
		}

		private int m_nVDWQT_2;
		/// <summary>Gets or sets VDWQT{2} of Bufferpool.</summary>
		[PropertyCompare]
		public int VDWQT_2
		{
			get { return m_nVDWQT_2; }
			set { m_nVDWQT_2 = value; }
		}

		/// <summary>
		/// Stored as a bool, so PGSTEAL can hold only the LRU choice or not LRU.
		/// </summary>
		private bool m_bPGSTEAL_LRU;
		/// <summary>Gets or sets PGSTEAL of Bufferpool.</summary>
		[PropertyCompare]
		public bool PGSTEAL_LRU
		{
			get { return m_bPGSTEAL_LRU; }
			set { m_bPGSTEAL_LRU = value; }
		}
		private bool m_bPGFIX;
		/// <summary>Gets or sets PGFIX of Bufferpool.</summary>
		[PropertyCompare]
		public bool PGFIX
		{
			get { return m_bPGFIX; }
			set { m_bPGFIX = value; }
		}
		#endregion

		#region Base class members

		/// <summary>Returns the type of a DB engine (DB) the current object belongs to. Always defined by an owner (SQLObject) of the current object.</summary>
		public override DBInd DBType
		{
			// This type has no CopyTo or compare overrides, so it relies entirely on the base
			// class for copying and comparing.
			get { return DBInd.ZOS; }
		}
		#endregion

	}
}
