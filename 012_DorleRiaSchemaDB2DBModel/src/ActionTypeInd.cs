/*
 * Enumerates action types with explicit values 0 through 13, so each member keeps its number even
 * if members are reordered. Members with a GlobalizedName attribute get a spaced display text.
 * None, When and CollectAggregateRequestData have no such attribute. The Collect_Activity_Data
 * members 6 to 10 step up through detail, section and value options, and 11 and 12 are the
 * aggregate variants.
 */
using Quest.Toad.GlobalizedProperties;

namespace DorleRia.Schema.DB2.DBModel
{
    public enum ActionTypeInd
    {
        /// <summary>
        /// None is the zero value, so a field of this type that is never set reads as None.
        /// </summary>
        None = 0,
        [GlobalizedName("Map Activity Without Nested")]
        Map_Activity_Without_Nested = 1,
        [GlobalizedName("Map Activity With Nested")]
        Map_Activity_With_Nested = 2,
        When = 3,
        [GlobalizedName("Prevent Execution")]
        Prevent_Execution = 4,
        [GlobalizedName("Count Activity")]
        Count_Activity = 5,
        [GlobalizedName("Collect Activity Data Without Details")]
        Collect_Activity_Data_Without_Details = 6,
        [GlobalizedName("Collect Activity Data with Details")]
        Collect_Activity_Data_With_Details = 7,
        [GlobalizedName("Collect Activity Data With Details and Values")]
        Collect_Activity_Data_With_Details_And_Values = 8,
        [GlobalizedName("Collect Activity Data With Details and Section")]
        Collect_Activity_Data_With_Details_And_Section = 9,
        [GlobalizedName("Collect Activity Data With Details, Section and Values")]
        Collect_Activity_Data_With_Details_And_Section_And_Values = 10,
        [GlobalizedName("Collect Aggregate Activity Data Base")]
        Collect_Aggregate_Activity_Data_Base = 11,
        [GlobalizedName("Collect Aggregate Activity Data Extended")]
        Collect_Aggregate_Activity_Data_Extended = 12,
        // members the DB2 plug-in (055) uses
        CollectAggregateRequestData = 13,
    }
}
