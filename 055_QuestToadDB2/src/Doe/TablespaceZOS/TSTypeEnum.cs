/*
 * Lists z/OS tablespace types with GlobalizedName texts, and in a second enum the
 * range-partitioned and partition-by-growth kinds plus an unlabelled Segmented member.
 */
using System;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.TablespaceZOS
{
	/// <summary>
	/// The tablespace type enum
	/// </summary>
	public enum TSTypeEnum
    {
        [GlobalizedName("Simple")]
        Simple,
        [GlobalizedName("Segmented")]
        Segmented,
        [GlobalizedName("Partitioned")]
        Partitioned,
        [GlobalizedName("LOB")]
        LOB,
        [GlobalizedName("Universal")]
        Universal,
        [GlobalizedName("XML Implicit")]
        XmlImplicit,
    };
    /// <summary>
    /// This Segmented has value 2, while TSTypeEnum.Segmented is 1, so a cast between the enums
    /// would not match them.
    /// </summary>
    public enum UniversalTSTypeEnum
    {
        [GlobalizedName("Range-partitioned")]
        RangePart,
        [GlobalizedName("Partition-by-growth")]
        PartByGrowth,
        // names the DB2 plug-in uses
        Segmented,
    };
}
