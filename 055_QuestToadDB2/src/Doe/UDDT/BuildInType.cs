/*
 * Names the DB2 built-in data types by their SQL keyword texts, along with the two DECFLOAT
 * precisions. The namespace is Uddt, which C# treats as separate from the UDDT namespace used by
 * SizeUnit.
 */
using System;

namespace Quest.Toad.DB2.Doe.Uddt
{
    /// <summary>
    /// The 19 members count up from SmallInt at 0 to DB2SecurityLabel at 18; Decimal is 3 and Xml
    /// is 17.
    /// </summary>
    public enum BuildInType
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("SMALLINT")]
        SmallInt,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("INTEGER")]
        Integer,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("BIGINT")]
        BigInt,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("DECIMAL")]
        Decimal,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("REAL")]
        Real,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("DOUBLE")]
        Double,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("DECFLOAT")]
        DecFloat,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("CHARACTER")]
        Character,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("VARCHAR")]
        VarChar,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("CLOB")]
        Clob,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("GRAPHIC")]
        Graphic,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("VARGRAPHIC")]
        VarGraphic,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("DBCLOB")]
        DBClob,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("BLOB")]
        Blob,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("DATE")]
        Date,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("TIME")]
        Time,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("TIMESTAMP")]
        TimeStamp,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("XML")]
        Xml,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("DB2SECURITYLABEL")]
        DB2SecurityLabel
    };

    /// <summary>
    /// The member value is not the digit count: DecFloat34 is 0, so it is the default, and
    /// DecFloat16 is 1.
    /// </summary>
    public enum DecFloatLength
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("34")]
        DecFloat34,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("16")]
        DecFloat16
    };
}
