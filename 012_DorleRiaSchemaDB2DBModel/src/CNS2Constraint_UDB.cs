using System;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
	/// <summary>
	/// An interface to manipulate with constraint on a DB2 UDB.
	/// </summary>
	/// <remarks>
	/// Constraint is a restriction on allowed data in a table. They may be depended on each other.
	/// </remarks>
	public class CNS2Constraint_UDB : CNS2Constraint
	{
		CNS2Constraint.DB2FKeyAction m_OnUpdate;

		/// <summary>
		/// Update rule of a referential constraint. If a row is updated in a parent table, 
		/// this rule determines what actions should be for dependent rows in the dependent table. 
		/// </summary>
		[PropertyCompare()]
		public CNS2Constraint.DB2FKeyAction OnUpdate
		{
			get
			{
				return this.m_OnUpdate;
			}
			set
			{
				this.m_OnUpdate = value;
			}
		}

		/// <summary>
		/// Initialization on object creation.
		/// </summary>
		public override void OnCreated()
		{
			base.OnCreated();
		}
		#region Text Parsing

		internal override bool HasTextOrBody
		{
			get
			{
				// Only check constraints have text to parse; keys and referential constraints
				// return false here.
				return this.ItemType == SQLObject.C85_CheckConstraint;
			}
		}
		#endregion

		#region Overriden methods
		/// <summary>
		/// It checks whether two objects are identical.
		/// </summary>
		///<param name="oTarget">Object to compare with.</param>
		///<param name="plSettings">Some settings for copmarison, it should be ignored like always.</param>
		///<returns>true if objects are indentical. False – otherwise</returns>
		public override bool IsEquals(object oTarget, ICNSPLSettings plSettings = null)
		{
			// Any other node type is rejected with an exception rather than reported as unequal,
			// so callers must only compare constraints of this same class.
			CNS2Constraint_UDB tmp = oTarget as CNS2Constraint_UDB;

			if (tmp == null)
				throw new ArgumentException("Wrong type.", "oTarget");

			if (!base.IsEquals(oTarget))
				return false;

			// Only referential constraints carry an update rule and an Optimized flag worth
			// comparing; every other item type is equal once the base comparison passes.
			switch (this.ItemType)
			{
				case SQLObject.C84_ReferentialConstraint:

					if (this.OnUpdate != tmp.OnUpdate ||
						this.Optimized != tmp.Optimized)
						return false;
					break;
			}
			return true;
		}
		/// <summary>
		/// The current database type - DB2 UDB.
		/// </summary>
		public override DBInd DBType
		{
			get { return DBInd.C8_UDB; }
		}

		/// <summary>
		/// It copy all attributes of current object to "succsessor" and some additional information from DDL parsing.
		/// </summary>
		/// <param name="iNodeTarget">Object to copy attributes to.</param>
		public override void CopyTo(ICNSNode iNodeTarget)
		{
			// The base copy runs before the type check, so a target of the wrong type is already
			// partly overwritten when the exception is thrown.
			base.CopyTo(iNodeTarget);
			CNS2Constraint_UDB tmp = iNodeTarget as CNS2Constraint_UDB;

			if (tmp == null)
				throw new ArgumentException("Wrong type.", "iNodeTarget");

			// The field is written directly, bypassing the OnUpdate property.
			tmp.m_OnUpdate = this.m_OnUpdate;
			tmp.IsSystemCheckType = this.IsSystemCheckType;
		}
		#endregion

	}

}
