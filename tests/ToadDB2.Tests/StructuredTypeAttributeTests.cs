/*
 * Checks the one-line definition AttributeProperties builds for a structured type attribute from
 * its name and type options. A built-in type gets its size in parentheses, LOB and DATALINK
 * options follow the size, and a type outside SYSIBM is written as a quoted two-part name.
 */
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Doe.StructuredType;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>Structured type editor: the DDL clause of an attribute, built from the type options entered.</summary>
    public class StructuredTypeAttributeTests
    {
        [Fact]
        public void ClauseCarriesTheSizeAndTheLobOptions()
        {
            var name = new AttributeProperties("NAME", new DBTypeOptions("SYSIBM", "VARCHAR") { Length = 20 });
            // The schema is empty here, yet DECIMAL is still expected unquoted, with precision and
            // scale written as (9, 2).
            var price = new AttributeProperties("PRICE", new DBTypeOptions("", "DECIMAL") { Precision = 9, Scale = 2 });
            var doc = new AttributeProperties("DOC", new DBTypeOptions("SYSIBM", "CLOB") { Length = 1048576, IsLogged = BoolOptionValues.Yes, IsCompact = BoolOptionValues.No });
            var addr = new AttributeProperties("ADDR", new DBTypeOptions("APP", "ADDRESS_T"));

            Assert.Equal("NAME VARCHAR (20)", name.GetDefinitionClause());
            Assert.Equal("PRICE DECIMAL (9, 2)", price.GetDefinitionClause());
            // IsLogged Yes and IsCompact No are expected to print as LOGGED and then NOT COMPACT,
            // after the length.
            Assert.Equal("DOC CLOB (1048576) LOGGED NOT COMPACT", doc.GetDefinitionClause());
            Assert.Equal("ADDR \"APP\".\"ADDRESS_T\"", addr.GetDefinitionClause());
        }

        [Fact]
        public void DatalinkWithoutLinkControlCarriesOnlyThatClause()
        {
            // Only the link control option is set, yet the expected text also carries LINKTYPE URL
            // before NO LINK CONTROL.
            var link = new AttributeProperties("LINK", new DBTypeOptions("SYSIBM", "DATALINK") { IsFileLinkControl = BoolOptionValues.No });

            Assert.Equal("LINK DATALINK LINKTYPE URL NO LINK CONTROL", link.GetDefinitionClause());
        }

        [Fact]
        public void TypeNameSetAgainKeepsAFixedTypeWithoutSize()
        {
            // TypeName is set again to the value the constructor already got, and INTEGER must
            // still print with no size.
            var count = new AttributeProperties("CNT", new DBTypeOptions("SYSIBM", "INTEGER") { TypeName = "INTEGER" });

            Assert.Equal("CNT INTEGER", count.GetDefinitionClause());
        }
    }
}
