/*
 * Models a DB2 column mask as a mask/permission node that also names the masked column. A
 * different column forces a recreate on top of the base rules, and CopyTo carries the column after
 * the base copy. The UDB and z/OS subclasses differ only in the DBType they report.
 */
using System.Runtime.Serialization;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
	[DataContract]
	public class CNS2Mask : CNS2MaskPermission
	{
        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
                return true;

            // The base check runs first; a target of another type then fails the cast.
            return NeedRecreateTo((CNS2Mask) newState);
        }

        private bool NeedRecreateTo(CNS2Mask oTarget)
        {
            return Column != oTarget.Column;
        }

        [DataMember]
        [PropertyCompare]
        public string Column { get; set; }

        [PropertyCompare]
        public override SQLObject ItemType
        {
            get
            {
                return SQLObject.MASK;
            }
        }

        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);

            var mask = (CNS2Mask) iNodeTarget;

            // Column is copied after the base copy has set the shared mask/permission fields.
            mask.Column = Column;
        }
	}
	public class CNS2Mask_UDB : CNS2Mask
    {
        public override DBInd DBType
        {
            get { return DBInd.UDB; }
        }
    }

	public class CNS2Mask_ZOS : CNS2Mask
    {
        public override DBInd DBType
        {
            get { return DBInd.ZOS; }
        }
    }
}
