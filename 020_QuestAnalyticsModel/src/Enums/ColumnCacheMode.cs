using System;

namespace Quest.Analytics.Model.Enums
{
    /// <summary>
    /// Bit flags, so each value must stay a distinct power of two and modes combine with OR, e.g.
    /// 1|4 = 5.
    /// </summary>
    [Flags]
    public enum ColumnCacheMode
    {
        /// <summary>
        /// Zero means no flag set; it is not a mode of its own.
        /// </summary>
        dummyNeverUse = 0,
        dimkeylookup = 1,    //1 dimension key to actual value lookup used in column selector mode
        dimvaluelookup = 2,    //2 actual value to dimension key lookup for faster multidatasetmerge
        fmrrowlookup = 4,    //3 fmrrow data caching for faster serial dataaccesed data used in pivot-chart mode
        fmrvaluelookup = 8,    //4 actual value to completly loaded fmr lookup baed on fmrrowindex number and can be used for faster merge
        fmronlykeys = 16,    //5 flag to tell only fmr keys to extract during column extraction from fmr fact cache
        // The read buffers of the column store, by the lookups above they serve (so ClearCache() clears them).
        SimpleReadBuffer = dimkeylookup,
        FmrByRowReadBuffer = fmrrowlookup,
        DimByKeyReadBuffer = fmrvaluelookup,
        FmrByKeyReadBuffer = fmronlykeys,
        // The modes below combine the four read buffers: SimpleReadBuffer (key to value),
        // FmrByRowReadBuffer (row to key), DimByKeyReadBuffer (key to rows), FmrByKeyReadBuffer (keys).
        BYROW = FmrByRowReadBuffer,
        BYROW_BUFFER = FmrByRowReadBuffer,
        BYROW_BOTH = SimpleReadBuffer | FmrByRowReadBuffer,
        Cache = SimpleReadBuffer | FmrByRowReadBuffer,
        ColumnValueCache = SimpleReadBuffer | FmrByRowReadBuffer,
        Dictionary = SimpleReadBuffer | FmrByRowReadBuffer,
        FullFill = SimpleReadBuffer | FmrByRowReadBuffer,
        DimsByRowAndFmrByRow = SimpleReadBuffer | FmrByRowReadBuffer,
        Cache_Existing_Values_Only = SimpleReadBuffer | FmrByRowReadBuffer,
        Cache_Existing_Values_And_Open = SimpleReadBuffer | FmrByRowReadBuffer | DimByKeyReadBuffer | FmrByKeyReadBuffer,
        Dim = SimpleReadBuffer | FmrByRowReadBuffer,
        DimensionKeyCache = SimpleReadBuffer | FmrByRowReadBuffer,
        DimensionValueCache = SimpleReadBuffer | FmrByRowReadBuffer,
        Reverse = DimByKeyReadBuffer,
        Reverse_Lookup = DimByKeyReadBuffer,
        KeyswFmr = SimpleReadBuffer | DimByKeyReadBuffer,
        KeyswFmr_KeyswEmptyFmr = FmrByKeyReadBuffer | DimByKeyReadBuffer
    }
}
