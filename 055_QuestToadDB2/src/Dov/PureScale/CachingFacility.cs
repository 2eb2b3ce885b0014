/*
 * Models a caching facility member filled from a data row. Assign lets the base class read the
 * shared member fields, maps the STATE text to an enum, and then swaps in a new empty resources
 * object, which discards any resource values set before the call.
 */
using System;
using Quest.Toad.DB2.Dov.ScriptHelper;

namespace Quest.Toad.DB2.Dov.PureScale
{
    public class CachingFacility : MemberBase
    {
        public virtual CachingFacilityStateEnum State { get; set; }

        public override string MemberType
        {
            get { return "CF"; }
        }

        public override string StateString
        {
            get { return State.ToString(); }
        }
        public CachingFacilityResourcesInfo ResourcesInfo { get; set; }

        public override void Assign(Quest.FastData.IFastRow row)
        {
            base.Assign(row);

            // DBNull converts to empty text, so a missing state reads as Unknown and the converter
            // is never called with it.
            if (string.IsNullOrEmpty(Convert.ToString(row["STATE"])))
            {
                State = CachingFacilityStateEnum.Unknown;
            }
            else
            {
                State = Convert.ToString(row["STATE"]).ConvertToCachingFacilityState();
            }

            ResourcesInfo = new CachingFacilityResourcesInfo();
        }
    }
}
