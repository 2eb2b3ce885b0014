/*
 * Writes a two-rule stylesheet to a temp file and reads its palettes. A rule name splits at the
 * underscore into palette and colour name, and a rule whose fill has no hex colour comes out gray.
 */
using System.Drawing;
using System.IO;
using Quest.Analytics.Model;
using Xunit;

public class ColorPalettesTests
{
    [Fact]
    public void StylesheetWithRuleWithoutHexColour_StillGivesItsPalettes()
    {
        string path = Path.GetTempFileName();
        try
        {
            File.WriteAllText(path,
                ".Ocean_Blue{ fill: #0000ff; }\n" +
                ".Ocean_Clear{ fill: none; }\n");

            var palette = ColorPalettes.GetAllColorPalette(path)["Ocean"];

            Assert.Equal(Color.FromArgb(0, 0, 255).ToArgb(), palette.PaletteColor["Blue"].ToArgb());
            Assert.Equal(Color.Gray, palette.PaletteColor["Clear"]);
        }
        finally
        {
            File.Delete(path);
        }
    }
}
