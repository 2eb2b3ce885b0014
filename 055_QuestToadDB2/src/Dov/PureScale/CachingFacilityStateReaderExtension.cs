/*
 * Maps state text to CachingFacilityStateEnum, comparing case-insensitively after upper-casing;
 * any text outside the listed names falls back to Unknown.
 */
using System;

namespace Quest.Toad.DB2.Dov.PureScale
{
    public static class CachingFacilityStateReaderExtension
    {
        public static CachingFacilityStateEnum ConvertToCachingFacilityState(this string dbState)
        {
            // ToUpper uses the current culture, and a null argument throws NullReferenceException;
            // CachingFacility.Assign only calls this with non-empty text.
            switch (dbState.ToUpper())
            {
                case "UNKNOWN" : return CachingFacilityStateEnum.Unknown;
                case "STOPPED" : return CachingFacilityStateEnum.Stopped;
                case "RESTARTING" : return CachingFacilityStateEnum.Restarting;
                case "BECOMING_PRIMARY" : return CachingFacilityStateEnum.BecomingPrimary;
                case "PRIMARY" : return CachingFacilityStateEnum.Primary;
                case "CATCHUP" : return CachingFacilityStateEnum.Catchup;
                case "PEER" : return CachingFacilityStateEnum.Peer;
                case "ERROR" : return CachingFacilityStateEnum.Error;
                default: return CachingFacilityStateEnum.Unknown;
            }
        }
    }
}
