/*
 * Holds a serializable DB2 function mapping made of these parts: the mapped function id, a
 * specific-name switch, wrapper and server name, type and version, an infix flag and the node's
 * Options. NeedRecreateTo and CompareProperties report that the mapping must be recreated rather
 * than altered when these differ. CopyTo copies the scalar settings onto another mapping after the
 * base copy.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
	[DataContract, KnownType(typeof(NodeId))]
	public class CNS2FunctionMapping_UDB : CNS2NodeWithParentLink
	{
		[DataMember]
		public bool UseSpecific { get; set; }
		[DataMember]
		public NodeId Function { get; set; }
		/// <summary>
		/// The backing fields are themselves data members, so serialization reads and writes the
		/// fields rather than the wrapper properties.
		/// </summary>
		[DataMember]
		private string m_sWrapName;
		[DataMember]
		private string m_sServerName;
		[DataMember]
		private string m_sServerType;
		[DataMember]
		private string m_sServerVersion;
		[DataMember]
		private Boolean _infix;
		public Boolean Infix
		{
			get { return _infix; }
			set { _infix = value; }
		}

		public String WrapName
		{
			get { return m_sWrapName; }
			set { m_sWrapName = value; }
		}

		public String ServName
		{
			get { return m_sServerName; }
			set { m_sServerName = value; }
		}
		public String ServType
		{
			get { return m_sServerType; }
			set { m_sServerType = value; }
		}
		public String ServVersion
		{
			get { return m_sServerVersion; }
			set { m_sServerVersion = value; }
		}
		public override bool NeedRecreateTo(ICNSNode newState)
		{
			if (base.NeedRecreateTo(newState))
				return true;

			// The cast throws InvalidCastException when the base check passes for a node of
			// another type.
			return NeedRecreateTo((CNS2FunctionMapping_UDB)newState);
		}
		private bool NeedRecreateTo(CNS2FunctionMapping_UDB oNodeTarget)
		{
			// Function is compared by calling Equals on the target's value, so a null Function on
			// the target throws NullReferenceException.
			if (!oNodeTarget.Function.Equals(Function)
				|| oNodeTarget.UseSpecific != UseSpecific
				|| oNodeTarget.m_sWrapName != m_sWrapName
				|| oNodeTarget.m_sServerType != m_sServerType
				|| oNodeTarget.m_sServerVersion != m_sServerVersion
				|| oNodeTarget._infix != _infix
				|| oNodeTarget.m_sServerName != m_sServerName)
				return true;
			// Options must match as key/value pairs: the counts must be equal, and every target
			// key must be present here with a value that is equal under !=. For example, {A=1,B=2}
			// against {A=1,B=3} differs on B and returns true.
			if (oNodeTarget.Options.Count != Options.Count)
				return true;

			for (int i = 0; i < oNodeTarget.Options.Count; i++)
			{
				String sKey = oNodeTarget.Options.Keys[i];
				if (!Options.ContainsKey(sKey)
					|| Options[sKey] != oNodeTarget.Options[sKey])
					return true;
			}

			return false;
		}

		#region BASE REDEFINITION AREA

		public override SQLObject ItemType
		{
			get { return SQLObject.FunctionMapping; }
		}
		public override DBInd DBType
		{
			get { return DBInd.UDB; }
		}
		#endregion BASE REDEFINITION AREA

		#region COPYING&COMPARING AREA

		public override void CopyTo(ICNSNode iNodeTarget)
		{
			base.CopyTo(iNodeTarget);
			CNS2FunctionMapping_UDB oTarget = iNodeTarget as CNS2FunctionMapping_UDB;
			// A target of the wrong type is an error here, whereas the field node's CopyTo returns
			// silently.
			if (oTarget == null)
				throw new ArgumentException("Wrong type.", "iNodeTarget");

			oTarget.Function = Function;
			oTarget.UseSpecific = UseSpecific;
			oTarget.m_sWrapName = m_sWrapName;
			oTarget.m_sServerName = m_sServerName;
			oTarget.m_sServerType = m_sServerType;
			oTarget.m_sServerVersion = m_sServerVersion;
			oTarget._infix = _infix;
		}

		[SuppressMessage("ReSharper", "RedundantNameQualifier")]
		protected override CNSNode.InnerCompareStatusInd CompareProperties(ICNSNode iNodeTarget, CNSNode.InnerCompareModifierInd indCompareModifier)
		{
			if (iNodeTarget == null)
				throw new ArgumentNullException("iNodeTarget");

			CNS2FunctionMapping_UDB oTarget = iNodeTarget as CNS2FunctionMapping_UDB;
			if (oTarget == null)
				throw new ArgumentException("Wrong type.", "iNodeTarget");

			CNSNode.InnerCompareStatusInd rcCmpInd = CNSNode.InnerCompareStatusInd.Equal;

			// Any difference in wrapper, server settings or infix returns NonEqual_RecreationNeeds
			// at once, without consulting the base comparison. Only when these all match is the
			// base result OR-ed into Equal.
			if (oTarget.m_sWrapName != m_sWrapName
				|| oTarget.m_sServerType != m_sServerType
				|| oTarget.m_sServerVersion != m_sServerVersion
				|| oTarget._infix != _infix
				|| oTarget.m_sServerName != m_sServerName
				)
				return rcCmpInd | CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;

			rcCmpInd |= base.CompareProperties(iNodeTarget, indCompareModifier);
			return rcCmpInd;
		}

		#endregion COPYING&COMPARING AREA
	}
}
