/*
 * Models a DB2 field whose datatype is created on first use and bound to the field. NeedRecreateTo
 * decides whether moving to a new state needs the field dropped and recreated. CopyTo carries a
 * cloned datatype to another field. GetUDT resolves a user-defined type through the schema that
 * owns it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel
{
	public class CNS2Field : CNS2Node, IHasDatatype, IOrdered
	{
		public override bool NeedRecreateTo(ICNSNode newState)
		{
			if (base.NeedRecreateTo(newState))
				return true;
			// The cast throws InvalidCastException if the base check passes for a node that is not
			// a CNS2Field.
			return NeedRecreateTo((CNS2Field) newState);
		}

		private bool NeedRecreateTo(CNS2Field oTarget)
		{
			// A change in datatype or in position (SeqNo) forces recreation. Reading Datatype here
			// creates an empty datatype on either side that has none.
			return !Datatype.IsEquals(oTarget.Datatype, RootManager.Mapper, true)
				|| SeqNo != oTarget.SeqNo;
		}

		private CNS2Datatype m_Datatype;

		public CNS2Datatype Datatype
		{
			get { return m_Datatype ?? (m_Datatype = new CNS2Datatype(this)); }
			set { m_Datatype = value; }
		}

		public bool HasUDT
		{
			get { return Datatype.TypeInd == DataTypeInd.UserDefined; }
		}
		public ICNSNode GetUDT()
		{
			if (HasUDT && Datatype.Custom != null)
			{
				CNS2Schema udtholder;
				// A type with no owner is looked up in the field's own schema. Otherwise the
				// owner's schema is created or obtained from the database.
				if (Datatype.Custom.Owner == null)
					udtholder = ParentSchema;
				else
					udtholder = ((CNS2Database)ParentSchema.Parent).CreateSchema(Datatype.Custom.Owner);
				if (Datatype.TypeInd == DataTypeInd.UserDefined)
					return udtholder.DatatypesDistinct[Datatype.Custom.Name];
			}
			return null;
		}

		public override SQLObject ItemType
		{
			get { return SQLObject.Field; }
		}
		public override DBInd DBType
		{
			get { return DBInd.UDB; }
		}

		#region COPYING
		public override void CopyTo(ICNSNode iNodeTarget)
		{
			base.CopyTo(iNodeTarget);
			CNS2Field oTarget = iNodeTarget as CNS2Field;
			if (oTarget == null)
				return;
			// If the source never created a datatype, the target keeps its own; otherwise the
			// clone is bound to the target field, not to this one.
			if (m_Datatype != null)
				oTarget.m_Datatype = m_Datatype.Clone(oTarget);
		}
		#endregion

		#region CheckProperties
		public override void CheckProperties(List<string> lMessages)
		{
			base.CheckProperties(lMessages);
			var cfg = AssertConfig.SwitchOn;

			// Uses the Datatype property, so a datatype is created if none was accessed or
			// assigned.
			Datatype.CheckProperties(this);
		}
		#endregion

		public int SeqNo { get; set; }

		public long PlaneID { get; set; }
	}
}
