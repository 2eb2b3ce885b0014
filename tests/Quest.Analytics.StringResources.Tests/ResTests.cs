/*
 * Checks that the string properties, the Resources alias and the key lookup all read one bundled
 * table, and that format messages take an argument.
 */
using Quest.Analytics.StringResources;
using Xunit;

public class ResTests
{
    [Fact]
    public void PropertiesAndKeysReadTheBundledTable()
    {
        Assert.Equal("User disabled.", Res.RALLEREX_user_disabled);
        Assert.Equal(Res.RALLEREX_user_disabled, Resources.RALLEREX_user_disabled);
        // The lookup ignores case, as Res documents.
        Assert.Equal(Res.RALLEREX_user_disabled, Res.GetResource("rallerex_USER_disabled"));
        // An unknown key yields null rather than throwing.
        Assert.Null(Res.GetResource("no_such_key"));
    }

    [Fact]
    public void FormatMessagesTakeTheirArgument()
    {
        // Only checks that the argument appears, so the wording around it can change.
        Assert.Contains("Salary", string.Format(Res.DimensionTreeUC_info_Delete_field, "Salary"));
    }
}
