/*
 * Oracle built-in datatype names as members, each with its display text in a GlobalizedName
 * attribute; None is the zero default. Values are assigned implicitly by position, from None = 0
 * to INTERVAL__DAY__TO__SECOND = 40, with Other at 41. Inserting a member anywhere shifts every
 * later value, which matters wherever these values are compared or stored as numbers.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.Common.Enums
{
    /// <summary>
    /// Possible Oracle builtin Datatypes
    /// </summary>
    public enum EnumBuiltInDatatype
    {
        /// <summary>
        /// Zero, so an unset field or new array element reads as None rather than as any real type.
        /// </summary>
        [GlobalizedName("None")]
        None = 0,
        
        /// <summary>
        /// Each member's value is one more than the one before, so VARCHAR2 is 1, CHAR 2 and NUMBER
        /// 3.
        /// </summary>
        [GlobalizedName("VARCHAR2")]
        VARCHAR2,
        
        [GlobalizedName("CHAR")]
        CHAR,
        
        [GlobalizedName("NUMBER")]
        NUMBER,
        
        [GlobalizedName("INTEGER")]
        INTEGER,
        
        [GlobalizedName("DATE")]
        DATE,
        
        [GlobalizedName("LONG")]
        LONG,
        
        /// <summary>
        /// A double underscore in a member name stands for a space in the display string: LONG__RAW
        /// shows as "LONG RAW".
        /// </summary>
        [GlobalizedName("LONG RAW")]
        LONG__RAW,
        
        [GlobalizedName("RAW")]
        RAW,
        
        [GlobalizedName("NVARCHAR2")]
        NVARCHAR2,
        
        [GlobalizedName("ROWID")]
        ROWID,
        
        [GlobalizedName("NCHAR")]
        NCHAR,
        
        [GlobalizedName("CLOB")]
        CLOB,
        
        [GlobalizedName("NCLOB")]
        NCLOB,
        
        [GlobalizedName("BLOB")]
        BLOB,
        
        [GlobalizedName("BFILE")]
        BFILE,
        
        [GlobalizedName("FLOAT")]
        FLOAT,
        
        [GlobalizedName("UROWID")]
        UROWID,
        
        [GlobalizedName("BINARY_DOUBLE")]
        BINARY_DOUBLE,
        
        [GlobalizedName("BINARY_FLOAT")]
        BINARY_FLOAT,
        
        [GlobalizedName("URITYPE")]
        URITYPE,
        
        [GlobalizedName("CHAR VARYING")]
        CHAR__VARYING,
        
        [GlobalizedName("CHARACTER")]
        CHARACTER,
        
        [GlobalizedName("CHARACTER VARYING")]
        CHARACTER__VARYING,
        
        [GlobalizedName("DECIMAL")]
        DECIMAL,
        
        [GlobalizedName("DOUBLE PRECISION")]
        DOUBLE__PRECISION,
        
        [GlobalizedName("INT")]
        INT,
        
        [GlobalizedName("NATIONAL CHAR")]
        NATIONAL__CHAR,
        
        [GlobalizedName("NATIONAL CHAR VARYING")]
        NATIONAL__CHAR__VARYING,
        
        [GlobalizedName("NATIONAL CHARACTER")]
        NATIONAL__CHARACTER,
        
        [GlobalizedName("NATIONAL CHARACTER VARYING")]
        NATIONAL__CHARACTER__VARYING,
        
        [GlobalizedName("NCHAR VARYING")]
        NCHAR__VARYING,
        
        [GlobalizedName("NUMERIC")]
        NUMERIC,
        
        [GlobalizedName("REAL")]
        REAL,
        
        [GlobalizedName("SMALLINT")]
        SMALLINT,
        
        [GlobalizedName("VARCHAR")]
        VARCHAR,
        
        /// <summary>
        /// The multi-word timestamp and interval types follow the same double-underscore pattern;
        /// for example, TIMESTAMP__WITH__TIME__ZONE is 37.
        /// </summary>
        [GlobalizedName("TIMESTAMP")]
        TIMESTAMP,
        
        [GlobalizedName("TIMESTAMP WITH TIME ZONE")]
        TIMESTAMP__WITH__TIME__ZONE,
        
        [GlobalizedName("TIMESTAMP WITH LOCAL TIME ZONE")]
        TIMESTAMP__WITH__LOCAL__TIME__ZONE,
        
        [GlobalizedName("INTERVAL YEAR TO MONTH")]
        INTERVAL__YEAR__TO__MONTH,

        [GlobalizedName("INTERVAL DAY TO SECOND")]
        INTERVAL__DAY__TO__SECOND,
        /// <summary>
        /// Other is 41 and, unlike the members above it, has no GlobalizedName attribute.
        /// </summary>
        Other
    }
}
