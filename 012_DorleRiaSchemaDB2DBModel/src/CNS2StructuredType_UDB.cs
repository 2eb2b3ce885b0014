/*
 * Models a DB2 LUW structured type as a schema node with columns and a collection of methods, and
 * decides how it differs from a target state. NeedAlterTo and NeedRecreateTo first defer to the
 * base class and then compare this type's own data. Methods matched by name decide alteration,
 * while flags, supertype, source type and column order decide recreation. OnCreated registers the
 * method collection that Methods reads, so it must run before methods are created or compared.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.General.SysInterfaces;


namespace DorleRia.Schema.DB2.DBModel
{
	public class CNS2StructuredType_UDB : CNS2NodeWithColumns			
	{
		public CNS2StructuredType_UDB() : base() { }

		#region Compare

		public override bool NeedAlterTo(ICNSNode newState)
		{
			if (base.NeedAlterTo(newState))
				return true;

			// The cast throws InvalidCastException if newState is not a CNS2StructuredType_UDB, so
			// both sides must be the same node kind.
			return NeedAlterTo((CNS2StructuredType_UDB)newState);
		}

		bool NeedAlterTo(CNS2StructuredType_UDB oTarget)
		{
			IEnumerable<CNS2Routine> sourceSeq = Methods.Cast<CNS2Routine>();
			IEnumerable<CNS2Routine> targetSeq = oTarget.Methods.Cast<CNS2Routine>();

			// Methods are paired by Name. A pair with exactly one null side means the method
			// exists on only one side, which forces an alter. When both sides are present, the
			// source method's own NeedAlterTo decides.
			if (
				sourceSeq
				.CollectPairs(
					targetSeq
					, m => { return m.Name; }
					, m => { return m.Name; }
					, (sourceMethod, targetMethod) => { return new { SourceMethod = sourceMethod, TargetMethod = targetMethod }; }
					)
				.Any(pair => (  pair.SourceMethod == null
							^ pair.TargetMethod == null
							) 
							|| pair.SourceMethod.NeedAlterTo(pair.TargetMethod))
				)
				return true;

			return false;
		}




		public override bool NeedRecreateTo(ICNSNode newState)
		{
			if (base.NeedRecreateTo(newState))
				return true;

			return NeedRecreateTo((CNS2StructuredType_UDB)newState);
		}

		private bool NeedRecreateTo(CNS2StructuredType_UDB oTarget)
		{
			if (InlineLength != oTarget.InlineLength)
				return true;

			if (HasFunctionAccess != oTarget.HasFunctionAccess)
				return true;

			if (Instantiable != oTarget.Instantiable)
				return true;

			if (Final != oTarget.Final)
				return true;

			if (WithoutComparisions != oTarget.WithoutComparisions)
				return true;

            // The supertype differs when only one side has one, or when both have one and Equals
            // fails. Both reads go through GetMapped.
            if (     (Super == null) ^ (oTarget.Super == null)
                || (Super != null) && (!Super.Equals(oTarget.Super))
				)
				return true;

			// The source types are compared with the target database's mapper.
			if (!oTarget.SourceType.IsEquals(SourceType, oTarget.ParentDatabase.Mapper, true))
				return true;

			// Column order matters only when fields are not sorted by name. For example, SeqNo
			// 1,2,3 against 1,3,2 forces a recreate.
			if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.SortFieldsByName))
			{
			    if (!Columns.Cast<CNS2Column>().Select(c => c.SeqNo).SequenceEqual(oTarget.Columns.Cast<CNS2Column>().Select(c => c.SeqNo)))
			       return true;
			}

			return false;
		}
		#endregion




		protected override SQLObject ColumnType
		{
			get { return SQLObject.UDTColumn; }
		}

		#region Properties

		public int InlineLength
		{
			get { return m_nInlineLength; }
			set { m_nInlineLength = value; }
		}
		private int m_nInlineLength = 0;

		public bool HasFunctionAccess
		{
			get { return m_bHasFunctionAccess; }
			set { m_bHasFunctionAccess = value; }
		}
		private bool m_bHasFunctionAccess = false;

		public bool WithoutComparisions
		{
			get { return m_bWithoutComparisions; }
			set { m_bWithoutComparisions = value; }
		}
		private bool m_bWithoutComparisions = false;

		public bool Instantiable
		{
			get { return m_bInstantiable; }
			set { m_bInstantiable = value; }
		}
		private bool m_bInstantiable = false;

		public bool Final
		{
			get { return m_bFinal; }
			set { m_bFinal = value; }
		}
		private bool m_bFinal = false;

		public NodeId Super
		{
			// Reads return the mapped id, while CopyTo copies the raw field.
			get { return GetMapped(m_SuperType, null); }
			set { m_SuperType = value; }
		}
		private NodeId m_SuperType = null;

		public CNS2Datatype SourceType
		{
			set { m_SourceType = value; }
			// Created lazily, so this getter never returns null. CheckProperties and CopyTo read
			// the field directly, so they skip a source type that was never touched.
			get { return m_SourceType != null ? m_SourceType : (m_SourceType = new CNS2Datatype(this)); }
		}
		private CNS2Datatype m_SourceType = null;

		/// <summary>
		/// SQLObject.Method
		/// </summary>
		public NodeCollection Methods
		{
			get { return CollectionPack[SQLObject.Method]; }
		}



		#endregion

		public override SQLObject ItemType { get { return SQLObject.UDType; } }

		#region Methods
		public override void OnCreated()
		{
			base.OnCreated();

			CollectionPack.Add(SQLObject.Method, new NodeCollection());

			// Accessing SourceType here creates it, so every created node starts with a source
			// type marked as none.
			SourceType.TypeInd = DataTypeInd.sourceTypeIndNone;
		}

		/// <summary>
		/// Возвращает тип базы данных.
		/// </summary>
		public override DBInd DBType { get { return DBInd.UDB; } }

		public override void CopyTo(ICNSNode iNodeTarget)
		{
			base.CopyTo(iNodeTarget);

			CNS2StructuredType_UDB target = iNodeTarget as CNS2StructuredType_UDB;

			if (target == null)
				return;

			target.m_nInlineLength = m_nInlineLength;
			target.m_bHasFunctionAccess = m_bHasFunctionAccess;
			target.m_bInstantiable = m_bInstantiable;
			target.m_bFinal = m_bFinal;
			target.m_bWithoutComparisions = m_bWithoutComparisions;
			// When this node has no supertype or source type, the target keeps its existing values
			// instead of being cleared.
			if (m_SuperType != null)
				target.m_SuperType = m_SuperType;
			if (m_SourceType != null)
				target.m_SourceType = m_SourceType.Clone();

			// The target's masks are cleared first, so afterwards they match this node's masks
			// exactly, and Add cannot hit a key already in the target.
			target.m_idictMethodsMasks.Clear();

			foreach (KeyValuePair<string, string> maskOfMethod in m_idictMethodsMasks)
				target.m_idictMethodsMasks.Add(maskOfMethod.Key, maskOfMethod.Value);
		}

		public CNS2Routine_UDB GetMethod(string sSpecificName)
		{
			// Looks up by Name, which is the specific name passed to NewNode. First throws
			// InvalidOperationException if no method matches.
			return (CNS2Routine_UDB)Methods.First(m => m.Name == sSpecificName);
		}

		public CNS2Routine_UDB CreateMethod(string sMethodName, int nParmsCount)
		{
			return CreateMethod(sMethodName, nParmsCount, GenerateFakeName());
		}
		public CNS2Routine_UDB CreateMethod(string sMethodName, int nParmsCount, string sSpecificName)
		{
			// Uniqueness is checked on the specific name, so several methods may share the same
			// TrueName but not the same specific name.
			if (Methods.ContainsKey(NodeId.Create(RealFullID, sSpecificName, SQLObject.Method, null)))
				throw new ApplicationExceptionCNS2("Exc_TypeMethodExists", new object[] { Name, sSpecificName });

			CNS2Method_UDB oNewMethodUDB = (CNS2Method_UDB)NewNode(typeof(CNS2Method_UDB), sSpecificName, this);
			oNewMethodUDB.Parent = this;
			oNewMethodUDB.Language = CNS2Routine.LanguageInd.SQL;
			oNewMethodUDB.TrueName = sMethodName;
			oNewMethodUDB.ParamsCount = nParmsCount;

			Methods.Add(oNewMethodUDB);

			return oNewMethodUDB;
		}

		public override void CheckProperties(List<string> lMessages)
		{
			base.CheckProperties(lMessages);

			if (m_SourceType != null)
				m_SourceType.CheckProperties(this);
		}

		#endregion

		private readonly IDictionary<string, string> m_idictMethodsMasks = new Dictionary<string, string>();

	}
}
