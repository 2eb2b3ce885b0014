/*
 * Checks that a six-digit HTML color gets alpha 255, while an eight-digit one takes its first pair
 * as alpha, 0x80 here.
 */
using System.Drawing;
using Quest.Analytics.Utils;
using Xunit;

public class ColorExtensionsMendTests
{
    [Fact]
    public void SixDigitHtmlColorIsOpaque()
    {
        Color c = ColorExtensions.FromHTMLColor("#336699");
        Assert.Equal(Color.FromArgb(255, 0x33, 0x66, 0x99), c);
        Assert.Equal(0x80, ColorExtensions.FromHTMLColor("#80336699").A);
    }
}
