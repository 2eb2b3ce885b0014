/*
 * Gives a schema node a schema qualifier and a set of property indices marked as hidden.
 * HideProperty and ShowProperty add and remove PropertyToHideInd values, stored as ints, in a
 * lazily created set that HiddenProperty reads, and CopyTo carries both the set and the qualifier
 * to another node of this kind.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
	[DataContract]
	public abstract class CNS2NodeWithParentLink : CNS2Node, IHasQualifier
	{
		/// <summary>
		/// Stays null until the first HideProperty; a null set means nothing is hidden.
		/// </summary>
		[DataMember]
		private HashSet<int> m_listPropertiesShowModifiers;

		[DataMember]
		private string _qualifier;

		#region Properties

		public void HideProperty(PropertyToHideInd indProperty)
		{
			AddProperty((int)indProperty);
		}

		public void ShowProperty(PropertyToHideInd indProperty)
		{
			RemoveProperty((int)indProperty);
		}

		private void AddProperty(int nPropertyInd)
		{
			if (m_listPropertiesShowModifiers == null)
			{
				m_listPropertiesShowModifiers = new HashSet<int>();
			}

			if (!m_listPropertiesShowModifiers.Contains(nPropertyInd))
			{
				m_listPropertiesShowModifiers.Add(nPropertyInd);
			}
		}

		/// <summary>
		/// Does nothing when the set was never created.
		/// </summary>
		private void RemoveProperty(int nPropertyInd)
		{
			if (m_listPropertiesShowModifiers == null)
			{
				return;
			}

			if (m_listPropertiesShowModifiers.Contains(nPropertyInd))
			{
				m_listPropertiesShowModifiers.Remove(nPropertyInd);
			}
		}

		public bool HiddenProperty(PropertyToHideInd indProperty)
		{
			if (m_listPropertiesShowModifiers == null)
			{
				return false;
			}

			return m_listPropertiesShowModifiers.Contains((int)indProperty);
		}

		public override void CopyTo(ICNSNode iNodeTarget)
		{
			base.CopyTo(iNodeTarget);

			CNS2NodeWithParentLink nodeTarget = iNodeTarget as CNS2NodeWithParentLink;
			if (nodeTarget == null)
				return;

			if (m_listPropertiesShowModifiers == null)
			{
				nodeTarget.m_listPropertiesShowModifiers = null;
			}
			else
			{
				// A new HashSet is built, so the target doesn't share the source's set.
				nodeTarget.m_listPropertiesShowModifiers = new HashSet<int>(m_listPropertiesShowModifiers);
			}
			// The value copied is the one after mapping, so the target stores the mapped schema
			// name rather than the raw field.
			nodeTarget.Qualifier = Qualifier;
		}

		#endregion Properties

		#region IHasQualifier Members

		public virtual string Qualifier
		{
			get
			{
				// On every read, the stored name is passed through GetMapped as an OBJ_Schema;
				// null stays null.
				return _qualifier == null ? null : GetMapped(_qualifier, SQLObject.OBJ_Schema, null);
			}

			set { _qualifier = value; }
		}

		#endregion
	}
}
