/*
 * Enumerates five activity measures valued 0 to 4 by declaration order, each with an upper-case
 * display name of spaced words, such as ACTIVITY QUEUE TIME.
 */
using Quest.Toad.GlobalizedProperties;

namespace DorleRia.Schema.DB2.DBModel
{
    public enum HistTemplInd
    {
        [GlobalizedName("ACTIVITY LIFETIME")]
        Activity_Lifetime = 0,
        [GlobalizedName("ACTIVITY QUEUE TIME")]
        Activity_Queuetime,
        [GlobalizedName("ACTIVITY EXECUTE TIME")]
        Activity_Executetime,
        [GlobalizedName("ACTIVITY ESTIMATED COST")]
        Activity_Estimatedcost,
        [GlobalizedName("ACTIVITY INTER ARRIVAL TIME")]
        Activity_Interarrivaltime
    }
}
