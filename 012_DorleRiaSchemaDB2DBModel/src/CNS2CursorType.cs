using System;
using System.Collections.Generic;
using System.Linq;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
	/// <summary>
	/// An interface to manipulate with cursor type. 
	/// </summary>
	/// <remarks>
	/// All these interfaces were created separetely to make the metadata strongly typed.
	/// </remarks>
	public class CNS2CursorType : CNS2NodeSubSchema
	{
		private NodeId m_BaseObject;
		private string m_BaseType;
		private string m_GlobalVarType;
		private bool m_Anchored;

		/// <summary>
		/// Table or View is used in row type been refered with.
		/// </summary>
		public NodeId BaseObject
		{
			// Reads go through GetMapped, so callers may receive a mapped ID and not the stored
			// one; CopyTo copies the raw field.
			get { return GetMapped(m_BaseObject); }
			set { m_BaseObject = value; }
		}

		/// <summary>
		/// Table type been refered with.
		/// </summary>
		public string BaseType
		{
			get { return m_BaseType; }
			set { m_BaseType = value; }
		}

		/// <summary>
		/// Sign that row type been defined according to the table.
		/// </summary>
		public bool Anchored
		{
			get { return m_Anchored; }
			set { m_Anchored = value; }
		}

		/// <summary>
		/// Global Variable type been refered with.
		/// </summary>
		public string GlobalVarType
		{
			get { return m_GlobalVarType; }
			set { m_GlobalVarType = value; }
		}
		/// <summary>
		/// The current database type is DB2 UDB.
		/// </summary>
		public override DBInd DBType
		{
			get { return DBInd.C8_UDB; }
		}
		/// <summary>
		/// Type of the database object
		/// </summary>
		public override SQLObject ItemType
		{
			get
			{
				return SQLObject.C66_CursorType;
			}
		}
		/// <summary>
		///Whether the cursor type is published
		/// </summary>
		public bool Published { get; set; }
		#region ICNSNode Members
		/// <summary>
		/// A base-level change decides first; otherwise only a change in Published forces a
		/// recreate.
		/// </summary>
		public override bool NeedRecreateTo(ICNSNode newState)
		{
			if (base.NeedRecreateTo(newState))
				return true;
			// The cast throws if the new state is not a CNS2CursorType.
			return NeedRecreateTo((CNS2CursorType)newState);
		}
		private bool NeedRecreateTo(CNS2CursorType oTarget)
		{
			// No other cursor-type attribute is checked here; a changed base type or anchoring
			// alone does not force a recreate.
			return !(this.Published == oTarget.Published);
		}
		/// <summary>
		/// It copy all attributes of current object to "succsessor" and some additional information from DDL parsing.
		/// </summary>
		/// <param name="iNodeTarget">Object to copy attributes to.</param>
		public override void CopyTo(ICNSNode iNodeTarget)
		{
			base.CopyTo(iNodeTarget);
			// The result is not checked for null, so a target of another type fails with a
			// NullReferenceException on the next line after the base copy has run.
			CNS2CursorType tmp = iNodeTarget as CNS2CursorType;

			tmp.m_BaseObject = this.m_BaseObject;
			tmp.m_BaseType = this.m_BaseType;
			tmp.m_Anchored = this.m_Anchored;
			tmp.m_GlobalVarType = this.m_GlobalVarType;
			tmp.Published = Published;
		}

		#endregion
	}
}
