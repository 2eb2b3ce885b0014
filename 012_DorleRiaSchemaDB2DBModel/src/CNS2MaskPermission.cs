/*
 * Holds what masks and row permissions share: the table, alias, expression text, enable flag and
 * implicit flag. Toggling Enable needs only an alter. A change of table, alias or expression needs
 * a recreate, and the expressions are compared through the mapper, honouring the INH_COMMENTS and
 * INH_INDENTATION options. Creation may be skipped for an implicit object when its parent table is
 * created in the same script, and GetDifferences reports only real changes.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using DorleRia.Schema.Common;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.QP5;

namespace DorleRia.Schema.DB2.DBModel
{
	[DataContract]
	[KnownType(typeof(NodeId))]
	public abstract class CNS2MaskPermission : CNS2NodeWithParentLink, IModelDifferences
    {
        [DataMember]
	    private NodeId _table;

        [DataMember]
        private string _alias;

        #region Helpers

        public override bool NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState))
                return true;

            return NeedAlterTo((CNS2MaskPermission)newState);
        }

        private bool NeedAlterTo(CNS2MaskPermission oTarget)
        {
            return oTarget.Enable != Enable;
        }

        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
                return true;

            return NeedRecreateTo((CNS2MaskPermission)newState);
        }

        private bool NeedRecreateTo(CNS2MaskPermission oTarget)
        {
            // Text comparison is delegated to the mapper, so whether comments and indentation
            // count as differences depends on the INH_COMMENTS and INH_INDENTATION settings.
            return !Table.Equals(oTarget.Table) ||
                   Alias != oTarget.Alias ||
                   !RootManager.Mapper.AreTextsEqual(Experession, oTarget.Experession, RootManager.PLSettings.GetBoolean(PlOptionIdx.INH_COMMENTS),
                       RootManager.PLSettings.GetBoolean(PlOptionIdx.INH_INDENTATION), RootManager.DBType);
        }

        public override bool CanOmitCreate(CNSScriptMachine pScriptMachine = null, ICNSPair pCNSPair = null)
        {
            var permission = (CNS2MaskPermission) this;

            // Mask and Permission created implicitly while create table
            if (permission == null || !permission.Implicit)
                return false;

            NodeId idParentTableSource = permission.Table;
            // Without a script machine there is no pair to look up, and the decision falls to the
            // base class.
            ICNSPair pairParentTable = pScriptMachine != null ? pScriptMachine.PairByFullId(idParentTableSource) : null;
            if (pairParentTable != null && pairParentTable.WillCreated)
                return true;

            return base.CanOmitCreate(pScriptMachine, pCNSPair);
        }

        #endregion

        [PropertyCompare]
        public NodeId Table
        {
            // Reads are mapped through GetMapped, so Table.Equals in NeedRecreateTo compares
            // mapped ids.
            get { return GetMapped(_table, null); }
            set { _table = value; }
        }

        [PropertyCompare]
        public string Alias
        {
            // A null alias reads as "", so null and empty aliases compare equal.
            get { return _alias ?? ""; }
            set { _alias = value; }
        }

        [DataMember]
        [PropertyCompare]
        public string Experession { get; set; }

        [DataMember]
        [PropertyCompare]
        public bool Enable { get; set; }

        [PropertyCompare]
        public bool Implicit { get; set; }

        [PropertyCompare]
        public override DBInd DBType
        {
            get { return DBInd.BASE; }
        }

        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);

            var mask = (CNS2MaskPermission) iNodeTarget;

            // Table is read through the mapping getter, so the target receives the mapped id.
            mask.Table = Table;
            mask.Alias = Alias;
            mask.Enable = Enable;
            mask.Experession = Experession;
        }

        /// <summary>
        /// Returns null both for a target of another type and for a difference tree with no
        /// changes, so callers see null whenever there is nothing to report.
        /// </summary>
        public override DifferenceTree GetDifferences(ICNSNode pTarget)
        {
            var targetMask = pTarget as CNS2MaskPermission;

            if (targetMask == null)
                return null;

            DifferenceTree differences = base.GetDifferences(pTarget);
            return differences.HasChanges ? differences : null;
        }

        protected CNS2MaskPermission() { }
    }
}
