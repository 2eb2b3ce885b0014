/*
 * Models a database package as a parent-link node with owner, qualifier, dynamic-rules, SQL-error
 * and function-path settings, and decides whether a target state differs enough to need an alter.
 * NeedAlterTo first runs the base comparison, then checks these settings, and CopyTo moves the
 * same fields to another package. Subclasses supply CreatedBySystem and may replace the unset
 * DBType.
 */
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
	public abstract class CNS2Package : CNS2NodeWithParentLink
	{
		#region Data

		private string m_sOwner;
		private DynamicRulesInd m_indDynamicRules;
		private SQLErrorInd m_indSqlError;
		private string m_sFuncPath;

		private string m_sVersion;
		private string m_sPackageName;

		#endregion Data

		#region Properties

		public abstract bool CreatedBySystem { get; }

		#endregion Properties

		#region Methods

		#region NeedAlterTo Methods

		public override bool NeedAlterTo(ICNSNode newState)
		{
			if (base.NeedAlterTo(newState))
			{
				return true;
			}

			// Throws InvalidCastException if newState is not a CNS2Package.
			return NeedAlterTo((CNS2Package)newState);
		}

		private bool NeedAlterTo(CNS2Package oTarget)
		{
			// FuncPath is compared through the mapper's text comparison, which honours the
			// whitespace- and comment-ignoring settings and the database type; the settings
			// checked below must match exactly.
			if (!RootManager.Mapper.AreTextsEqual(FuncPath, oTarget.FuncPath, RootManager.PLSettings.GetBoolean(PlOptionIdx.bolIgnoreWhitespaces), RootManager.PLSettings.GetBoolean(PlOptionIdx.bolIgnoreComments), RootManager.DBType))
			{
				return true;
			}
			if (Owner != oTarget.Owner
				|| Qualifier != oTarget.Qualifier
				|| DynamicRules != oTarget.DynamicRules
				|| SqlError != oTarget.SqlError)
			{
				return true;
			}

			return false;
		}

		#endregion NeedAlterTo Methods

		public string Owner
		{
			get { return m_sOwner; }
			set { m_sOwner = value; }
		}

		/// <summary>
		/// Forwards to the base property, so reads return the mapped schema name.
		/// </summary>
		public string Qualifier
		{
			get { return base.Qualifier; }
			set { base.Qualifier = value; }
		}

		public DynamicRulesInd DynamicRules
		{
			get { return m_indDynamicRules; }
			set { m_indDynamicRules = value; }
		}

		public SQLErrorInd SqlError
		{
			get { return m_indSqlError; }
			set { m_indSqlError = value; }
		}

		public string FuncPath
		{
			get { return m_sFuncPath; }
			set { m_sFuncPath = value; }
		}

		public string Version
		{
			// Version and PackageName come from RealFullID, not from the m_sVersion and
			// m_sPackageName fields.
			get { return RealFullID.Version; }
		}

		public string PackageName
		{
			get { return RealFullID.Name; }
		}

		public override SQLObject ItemType
		{
			get { return SQLObject.OBJ_Package; }
		}
		public override DBInd DBType
		{
			get { return DBInd.UNSET; }
		}

		public override void CopyTo(ICNSNode iNodeTarget)
		{
			base.CopyTo(iNodeTarget);

			CNS2Package nodeTarget = iNodeTarget as CNS2Package;
			if (nodeTarget == null)
				return;

			nodeTarget.m_sOwner = m_sOwner;

			nodeTarget.m_indDynamicRules = m_indDynamicRules;
			nodeTarget.m_indSqlError = m_indSqlError;
			nodeTarget.m_sFuncPath = m_sFuncPath;

			nodeTarget.m_sVersion = m_sVersion;
			nodeTarget.m_sPackageName = m_sPackageName;
		}

		#endregion Methods

		#region Nested type: AccessPathCompare

		public enum AccessPathCompare
		{
			NONE,
			WARN,
			ERROR,
			Undefined = 3,
			/// <summary>
			/// NO is an alias of NONE, so both names share the value 0 and compare equal.
			/// </summary>
			NO = NONE,
		}

		#endregion

		#region Nested type: AccessPathReuse

		public enum AccessPathReuse
		{
			NONE,
			ERROR,
			Undefined = 2,
			NO = NONE,
			/// <summary>
			/// YES is set to 4, past Undefined, while NO aliases NONE.
			/// </summary>
			YES = 4,
		}

		#endregion

		#region Nested type: ConcurrentAccessResolution

		public enum ConcurrentAccessResolution
		{
			USE,
			WAIT,
			Undefined = 2,
			USE_CURRENTLY_COMMITTED = 3,
		}

		#endregion

		#region Nested type: SQLErrorInd

		public enum SQLErrorInd
		{
			NOPACKAGE,
			CHECK,
			CONTINUE,
			Undefined = 3
		}

		#endregion
	}
}
