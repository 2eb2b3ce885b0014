/*
 * Checks that description() of a combined flags value gives the comma-separated flag names, the
 * same text as the enum's ToString.
 */
using System.IO;
using Quest.Analytics.Utils;
using Xunit;

public class PrimitiveTypeExtensionsMendTests
{
    [Fact]
    public void DescriptionOfFlagsCombinationIsItsName()
    {
        Assert.Equal("ReadOnly, Hidden", (FileAttributes.ReadOnly | FileAttributes.Hidden).description());
    }
}
