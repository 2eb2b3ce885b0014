/*
 * Models a DB2 LUW usage list node. Its target object, size limit and activation flags decide how
 * a schema change is applied. NeedAlterTo and NeedRecreateTo each ask the base class first and
 * compare the usage-list fields only when the base finds no difference. The size limit and the two
 * activation flags can be altered in place, while a different target object forces recreation.
 * CopyTo moves every field across, including Valid, which neither check reads.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.General.SysInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    [DataContract]
    [KnownType(typeof(NodeId))]
    public class CNS2UsageList : CNS2NodeWithParentLink
    {
        //special structure to find usage list in DBModel
        [DataMember]
        private NodeId _targetObject;

        #region ICNState Members

        public override bool NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState))
                return true;
            // The cast assumes newState is a CNS2UsageList; any other node type throws
            // InvalidCastException here.
            return NeedAlterTo((CNS2UsageList)newState);
        }

        private bool NeedAlterTo(CNS2UsageList oTarget)
        {
            if (   MaxListSize != oTarget.MaxListSize
                || WhenFullDeactivate != oTarget.WhenFullDeactivate
                || OnStartActive != oTarget.OnStartActive
               )
                return true;
            return false;
        }

        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
                return true;
            return NeedRecreateTo((CNS2UsageList)newState);
        }

        private bool NeedRecreateTo(CNS2UsageList oTarget)
        {
            if (!TargetObject.Equals(oTarget.TargetObject))
                return true;
            return false;
        }
        #endregion

        public NodeId TargetObject
        {
            // Reads go through GetMapped instead of returning the field, so NeedRecreateTo
            // compares whatever GetMapped yields for the stored id, while the setter stores the
            // value as given.
            get { return GetMapped(_targetObject, null); }
            set { _targetObject = value; }
        }

        [DataMember]
        public bool Valid { get; set; }

        [DataMember]
        public int MaxListSize { get; set; }

        [DataMember]
        public bool WhenFullDeactivate { get; set; }

        [DataMember]
        public bool OnStartActive { get; set; }





        public override DBInd DBType { get { return DBInd.UDB; } }
        public override SQLObject ItemType { get { return SQLObject.USAGE; } }

        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);

            CNS2UsageList oNodeTarget = (CNS2UsageList)iNodeTarget;
            oNodeTarget.TargetObject = TargetObject;
            oNodeTarget.Valid = Valid;
            oNodeTarget.MaxListSize = MaxListSize;
            oNodeTarget.WhenFullDeactivate = WhenFullDeactivate;
            oNodeTarget.OnStartActive = OnStartActive;
        }
    }
}
