/*
 * Checks two string helpers. ToDateTime parses with a listed format, and a number that matches no
 * format is read as an OLE Automation date. A filter of one bracketed word has no quick filter
 * view.
 */
using System;
using System.Collections.Generic;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Xunit;

public class ModelStringExtensionsTests
{
    [Fact]
    public void ANumberStillReadsAsADateAfterAListedFormatMatched()
    {
        var formats = new List<string> { "yyyyMMdd" };

        Assert.Equal(new DateTime(2024, 1, 31), "20240131".ToDateTime(formats));
        Assert.Equal(DateTime.FromOADate(45000), "45000".ToDateTime(formats));
    }

    [Fact]
    public void AOneWordFilterHasNoQuickFilterView()
    {
        Assert.Equal(QuickFilterCurrentView.NOTSPECIFIED, "[Sales]".expressionNumericQFCurrentView(false));
    }
}
