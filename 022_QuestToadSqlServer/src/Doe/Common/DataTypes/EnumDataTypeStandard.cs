namespace Quest.Toad.SqlServer.Doe.Common.DataTypes
{
    /// <summary>The system data types of SQL Server (the trailing '_' keeps key words usable as names).</summary>
    public enum EnumDataTypeStandard
    {
        unknown_ = 0,
        bigint_, binary_, bit_, char_, cursor_, date_, datetime_, datetime2_, datetimeoffset_, decimal_, float_,
        geography_, geometry_, hierarchyid_, image_, int_, money_, nchar_, ntext_, numeric_, nvarchar_, real_,
        smalldatetime_, smallint_, smallmoney_, sql_variant_, sysname_, table_, text_, time_, timestamp_, tinyint_,
        uniqueidentifier_, varbinary_, varchar_, xml_
    }
}
