using System.Runtime.Serialization;

using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{

    /// <summary>
    /// Synonym on z/OS. Only the referenced table is compared beyond the base checks, and only the
    /// raw table id is serialized.
    /// </summary>
    [DataContract]
    [KnownType(typeof(CNS2FullName))]
    public class CNS2Synonym_ZOS : CNS2NodeSubSchema
    {
        #region Data Members Implementation

        [DataMember]
        private NodeId m_TargetTable = null;

        #endregion

        #region Comparing results API

        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
                return true;

            return NeedRecreateTo((CNS2Synonym_ZOS)newState);
        }

        private bool NeedRecreateTo(CNS2Synonym_ZOS oTarget)
        {
            // NodeId's != compares by value, on the mapped values, so two equal but separate
            // NodeId instances count as the same.
            if (TargetTable != oTarget.TargetTable)
                return true;

            return false;
        }
        #endregion

        #region CNS2ZOSViewOnTable Members

        /// <summary>
        /// Тип базового объекта, типов-наследников может быть достаточно много, поэтому для каждого свой тип
        /// </summary>
        public override SQLObject ItemType
        {
            get { return SQLObject.AliaseBase; }
        }

        #endregion

        #region CNSMSSQLNode Members

        /// <summary>
        /// Метод возвращает тип базы данных.
        /// </summary>
        public override DBInd DBType
        {
            get { return DBInd.ZOS; }
        }

        #endregion

        #region Non-Schema Module Properties
        /// <summary>
        /// Ссылка на таблицу. Ссылка будет разрешена только в Mapper'е.
        /// </summary>
        public NodeId TargetTable
        {
            // The stored id is resolved through GetMapped on every read.
            get { return GetMapped(m_TargetTable, null); }
            set { m_TargetTable = value; }
        }
        #endregion

        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);

            CNS2Synonym_ZOS target = iNodeTarget as CNS2Synonym_ZOS;

            if (target == null)
                return;


            // Copies the raw unmapped id; the target resolves it through its own mapping when
            // read.
            target.m_TargetTable = m_TargetTable;
        }

    }
}
