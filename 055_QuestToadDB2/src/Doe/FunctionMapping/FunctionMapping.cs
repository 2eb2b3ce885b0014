/*
 * Declares the enumerations for function mapping: DataSourceEnum lists source kinds,
 * FunctionMappingServerTypeEnum chooses between name-based and type-based mapping, and a set of
 * ServerType enums lists the server types for individual source families. In the per-family enums,
 * member names add a family prefix or spell a slash as "slash", while the GlobalizedName string
 * holds the plain text, such as DB2/ZOS. Twelve of the fifteen ServerType enums have a single
 * member.
 */
using System;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.FunctionMapping
{
    #region function mapping enums

    /// <summary>
    /// Undefined is last, at ordinal 20, so default(DataSourceEnum) is BioRS, not Undefined; an
    /// unset marker has to be assigned as Undefined explicitly.
    /// </summary>
    public enum DataSourceEnum
    {
        [GlobalizedName("BioRS")]
        BioRS,
        [GlobalizedName("Blast")]
        Blast,
        [GlobalizedName("Entrez")]
        Entrez,
        [GlobalizedName("Excel")]
        Excel,
        [GlobalizedName("HMMER")]
        HMMER,
        /// <summary>
        /// Underscores stand in for spaces and slashes in the display text; for example, DB2_AS400
        /// displays as "DB2 System i and AS/400".
        /// </summary>
        [GlobalizedName("DB2 LUW")]
        DB2_LUW,
        [GlobalizedName("DB2 System i and AS/400")]
        DB2_AS400,
        [GlobalizedName("DB2 ZOS")]
        DB2_ZOS,
        [GlobalizedName("DB2 VM")]
        DB2_VM,
        [GlobalizedName("Informix")]
        Informix,
        [GlobalizedName("Microsoft SQL Server")]
        MSSQLSERVER,
        [GlobalizedName("ODBC")]
        ODBCDataSource,
        [GlobalizedName("OLE DB")]
        OLE_DB,
        [GlobalizedName("Oracle Net8")]
        OracleNet8,
        [GlobalizedName("Sybase CTLIB")]
        Sybase,
        [GlobalizedName("Table Structured file")]
        Table_Structured,
        [GlobalizedName("Teradata")]
        Teradata,
        [GlobalizedName("Web services")]
        Web_services,
        [GlobalizedName("WebSphere")]
        WebSphere,
        [GlobalizedName("XML")]
        XML_DataSource,
        [GlobalizedName("Undefined")]
        Undefined
    }

    /// <summary>
    /// NameBased is ordinal 0 and therefore the default.
    /// </summary>
    public enum FunctionMappingServerTypeEnum
    {
        [GlobalizedName("Name-based")]
        NameBased,
        [GlobalizedName("Type-based")]
        TypeBased
    }

    /// <summary>
    /// Each member name is its display text with a Blast_ prefix, so Blast_TBLASTX displays as
    /// TBLASTX. The Entrez, HMMER, Informix, Odbc, Oracle, Sybase, Teradata, SQLServer and WBI
    /// enums follow the same prefix pattern.
    /// </summary>
    public enum ServerTypeBlastEnum
    {
        [GlobalizedName("BLASTN")]
        Blast_BLASTN,
        [GlobalizedName("BLASTP")]
        Blast_BLASTP,
        [GlobalizedName("BLASTX")]
        Blast_BLASTX,
        [GlobalizedName("TBLASTN")]
        Blast_TBLASTN,
        [GlobalizedName("TBLASTX")]
        Blast_TBLASTX,
    }

    /// <summary>
    /// The DB2 server type enums write the "/" of the display text as "slash", because a C#
    /// identifier cannot contain "/".
    /// </summary>
    public enum ServerTypeDB2ISeriesEnum
    {
        [GlobalizedName("DB2/ISERIES")]
        DB2slashISERIES,
    }

    public enum ServerTypeDB2UDBEnum
    {
        [GlobalizedName("DB2/UDB")]
        DB2slashUDB,
    }

    public enum ServerTypeDB2VMEnum
    {
        [GlobalizedName("DB2/VM")]
        DB2slashVM,
    }

    public enum ServerTypeDB2ZOSEnum
    {
        [GlobalizedName("DB2/ZOS")]
        DB2slashZOS,
    }

    public enum ServerTypeEntrezEnum
    {
        [GlobalizedName("NUCLEOTIDE")]
        Entrez_NUCLEOTIDE,
        [GlobalizedName("OMIM")]
        Entrez_OMIM,
        [GlobalizedName("PUBMED")]
        Entrez_PUBMED,
    }

    public enum ServerTypeHMMEREnum
    {
        [GlobalizedName("PFAM")]
        HMMER_PFAM,
        [GlobalizedName("SEARCH")]
        HMMER_SEARCH,
    }

    public enum ServerTypeInformixEnum
    {
        [GlobalizedName("INFORMIX")]
        Informix_INFORMIX,
    }

    public enum ServerTypeOdbcEnum
    {
        [GlobalizedName("ODBC")]
        Odbc_ODBC,
    }

    public enum ServerTypeOracleEnum
    {
        [GlobalizedName("ORACLE")]
        Oracle_ORACLE,
    }

    public enum ServerTypeSQLServerEnum
    {
        [GlobalizedName("MSSQLSERVER")]
        MsSQLServer_MSSQLSERVER,
    }

    public enum ServerTypeSybaseEnum
    {
        [GlobalizedName("SYBASE")]
        Sybase_SYBASE,
    }

    public enum ServerTypeTeradataEnum
    {
        [GlobalizedName("TERADATA")]
        Teradata_TERADATA,
    }

    /// <summary>
    /// This Undefined matches the Undefined of DataSourceEnum only by name: it is ordinal 0 here,
    /// but ordinal 20 there.
    /// </summary>
    public enum ServerTypeUndefinedEnum
    {
        [GlobalizedName("Undefined")]
        Undefined,
    }
    
    public enum ServerTypeWBIEnum
    {
        [GlobalizedName("WBI")]
        WebSphere_WBI,
    }

    #endregion
}
