/*
 * Adds constraint pairs and a FKeysFrom collection on top of the column pairing. OnCreated builds
 * both collections after the base ones, GetItems lists constraints after columns, and
 * FillConstraints pairs the two nodes' constraints through FillPairColl. ScriptConstraints creates
 * target-side or drops source-side constraint pairs filtered by item type. Add attaches constraint
 * pairs with this object as their parent.
 */
using System;
using System.Collections.Generic;

using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel
{
	public abstract class CNS2PairWithConstraints<TNode, TParent> : CNS2PairWithColumns<TNode, TParent>, ICNS2PairWithConstraints, IPairContainer
		where TNode : CNS2NodeWithConstraints
		where TParent : ICNSPair
	{
		private PairCollection m_icnsopaircolConstraints;
		private PairCollection m_icnsopaircolFKeysFrom;
		private Converter<string, string> m_change;

		#region ICNSPairWithConstraints Members
		public PairCollection Constraints
		{
			get { return m_icnsopaircolConstraints; }
		}

		//made universally due to table and view
		public void FillConstraints()
		{
			FillPairColl(
				typeof(CNS2PairConstraint),
				m_icnsopaircolConstraints,
				NodeFirst == null ? null : NodeFirst.Constraints,
				NodeSecond == null ? null : NodeSecond.Constraints,
				null);
		}
		#endregion

		#region ICNS2PairWithConstraints Members
		public PairCollection FKeysFrom
		{
			get { return m_icnsopaircolFKeysFrom; }
		}
		#endregion

		#region ICNSPair Members
		public override void OnCreated()
		{
			base.OnCreated();
			m_icnsopaircolFKeysFrom = new PairCollection(DB2SQLObject.REFCONSTRCOL);
			m_icnsopaircolConstraints = new PairCollection(DB2SQLObject.CONSTRAINTS);
		}

		public override ICNSItemsList GetItems()
		{
			ICNSItemsList items = base.GetItems();
			items.Add(Constraints);
			return items;
		}

		/// <summary>
		/// Pairs constraints by content rather than name. Each first-side constraint, walked from
		/// the end, is matched with the last remaining second-side one that IsEquals accepts, and
		/// both leave the work lists. Leftovers get one-sided pairs, so first {A, B} and second
		/// {B2, C} with B equal to B2 yield (B, B2), (A, null) and (null, C).
		/// </summary>
		private void FillIgnoringNames()
		{
			// Clearing first keeps a repeated call from duplicating pairs.
			m_icnsopaircolConstraints.Clear();
			CNS2NodeWithConstraints _nodeFirst = (CNS2NodeWithConstraints)NodeFirst;
			CNS2NodeWithConstraints _nodeSecond = (CNS2NodeWithConstraints)NodeSecond;
			List<CNS2Constraint> _collFirst = new List<CNS2Constraint>();
			List<CNS2Constraint> _collSecond = new List<CNS2Constraint>();
			Type _pairType = typeof(CNS2PairConstraint);
			PairCollection _paircoll = m_icnsopaircolConstraints;
			if (_nodeFirst != null)
				foreach (CNS2Constraint i in _nodeFirst.Constraints)
					_collFirst.Add(i);
			if (_nodeSecond != null)
				foreach (CNS2Constraint i in _nodeSecond.Constraints)
					_collSecond.Add(i);
			// Walking backwards keeps the outer index valid after RemoveAt(i).
			for (int i = _collFirst.Count - 1; i >= 0; i--)
			{
				CNS2Constraint _target = _collFirst[i];
				ICNSPair _pairNew = null;
				CNS2Constraint _similarSource;
				for (int j = _collSecond.Count - 1; j >= 0; j--)
				{
					_similarSource = _collSecond[j];
					if (_target.IsEquals(_similarSource, null))
					{
						_pairNew = NewPairNode(_pairType, _target, _similarSource);
						_collFirst.RemoveAt(i);
						_collSecond.RemoveAt(j);
						break;
					}
				}
				if (_pairNew == null)
					_pairNew = NewPairNode(_pairType, _target, null);

				_paircoll.Add(_pairNew);
				//Check is it equal (only simple compare)
				if (_pairNew.GetCompareStatus() != CompareStatus.Equal)
				{
					_paircoll.SetCompareStatus(CompareStatus.Unequal);
				}
			}
			for (int j = _collSecond.Count - 1; j >= 0; j--)
			{
				CNS2Constraint _target = _collSecond[j];
				ICNSPair _pairNew = null;
				_pairNew = NewPairNode(_pairType, null, _target);

				_paircoll.Add(_pairNew);
				if (_pairNew.GetCompareStatus() != CompareStatus.Equal)
				{
					_paircoll.SetCompareStatus(CompareStatus.Unequal);
				}
			}
		}

		/// <summary>
		/// ScriptConstraints copies a non-null value from the parent onto each constraint pair
		/// before scripting a create.
		/// </summary>
		public override Converter<string, string> ChangeBody
		{
			get { return m_change; }
			set { m_change = value; }
		}
		#endregion

		#region ICNS2PairWithConstraints Members
		/// <summary>
		/// Filters for ScriptConstraints: all four constraint types, then the set without
		/// REFCONSTRCOL, the set of REFCONSTRCOL and CONSTROL, and CONSTROL alone.
		/// </summary>
		protected static readonly SQLObject[] s_arConstrTypes =
			{
				DB2SQLObject.NOTNULLCONSTROL, 
				DB2SQLObject.UPRIKEYCONSTROL,
				DB2SQLObject.REFCONSTRCOL,
				DB2SQLObject.CONSTROL
			};

		protected static readonly SQLObject[] s_arConstrTypes_NoFKey =
			{
				DB2SQLObject.NOTNULLCONSTROL, 
				DB2SQLObject.UPRIKEYCONSTROL,
				DB2SQLObject.CONSTROL
			};

		protected static readonly SQLObject[] s_arConstrTypes_NoPUKeys =
			{
				DB2SQLObject.REFCONSTRCOL,
				DB2SQLObject.CONSTROL
			};

		protected static readonly SQLObject[] s_arConstrTypes_NoKeys =
			{
				DB2SQLObject.CONSTROL
			};

		/// <summary>
		/// Only pairs whose chosen node has an ItemType in arTypes are scripted, so an empty list
		/// scripts nothing. The builder is reset unless bContinuous, and the finally block restores
		/// the build mode even if scripting throws.
		/// </summary>
		public void ScriptConstraints(IScriptBuilder iSB, bool bCreate, bool bContinuous, params SQLObject[] arTypes)
		{
			List<SQLObject> _tokens = new List<SQLObject>(arTypes);
			if (!bContinuous)
				iSB.InitBuilder();
			iSB.SetNewBuildMode(ScriptBuildMode.OneElementSql);
			try
			{
				foreach (ICNSPair _pair in Constraints)
				{
					ICNSNode node = bCreate ? _pair.GetTarget(iSB.Direction) : _pair.GetSource(iSB.Direction);
					if (node != null && _tokens.Contains(node.ItemType))
					{
						if (bCreate)
						{
							if (_pair.Parent.ChangeBody != null)
								_pair.ChangeBody = _pair.Parent.ChangeBody;
							_pair.ScriptCreate(iSB);
						}
						else
							_pair.ScriptDrop(iSB);
					}
				}
			}
			finally { iSB.RestoreOldBuildMode(); }
		}

		#endregion

		#region IPairContainer Members
		/// <summary>
		/// Pairs other than CNS2PairConstraint are ignored. A CONSTROL pair whose FullID is already
		/// present is not added again, but every constraint pair is still re-parented here.
		/// </summary>
		public virtual void Add(ICNSPair pair)
		{
			CNS2PairConstraint constraint = pair as CNS2PairConstraint;
			if (constraint != null)
			{
				//Do not add dublicates
				if (pair.ItemType != DB2SQLObject.CONSTROL || !Constraints.ContainsKey(pair.FullID))
					Constraints.Add(constraint);
				((CNSPair)pair).Parent = this;
			}
		}
		#endregion
	}
}
