/*
 * Checks the JSON of a telemetry event, the one instance kept per product GUID, and the argument
 * rules of SendEventEvent.
 */
using System;
using System.Collections.Generic;
using Quest.Reactive;
using Xunit;

public class ReactiveTelemetryTests
{
    [Fact]
    public void EventJsonCarriesTheTypeByName()
    {
        var json = new Event { EventType = EventType.Feature, Text = "open" }.ToJson();
        // The enum is written by name under the key Type, and the property name EventType never
        // appears.
        Assert.Contains("\"Type\":\"Feature\"", json);
        Assert.DoesNotContain("\"EventType\"", json);
    }

    [Fact]
    public void GetReturnsOneInstancePerProduct()
    {
        var product = Guid.NewGuid();
        // The same product GUID must give the same instance, and a new GUID a different one.
        Assert.Same(ReactiveTelemetry.Get(product), ReactiveTelemetry.Get(product));
        Assert.NotSame(ReactiveTelemetry.Get(product), ReactiveTelemetry.Get(Guid.NewGuid()));
    }

    [Fact]
    public void SendEventRefusesLocalTimeAndBadKeys()
    {
        var telemetry = ReactiveTelemetry.Get(Guid.NewGuid());
        var none = new Dictionary<string, string>();
        // DateTime.Now has local kind and is refused, as is a property key containing a space in
        // the next call.
        Assert.Throws<ArgumentException>(() => telemetry.SendEventEvent(Guid.NewGuid(), DateTime.Now, EventType.Feature, "t", "v", none));
        var bad = new Dictionary<string, string> { { "my key", "1" } };
        Assert.Throws<ArgumentException>(() => telemetry.SendEventEvent(Guid.NewGuid(), DateTime.UtcNow, EventType.Feature, "t", "v", bad));
        // A key with a dot, a dash, a digit and an underscore is accepted, so no exception is
        // expected here.
        telemetry.SendEventEvent(Guid.NewGuid(), DateTime.UtcNow, EventType.Feature, "t", "v", new Dictionary<string, string> { { "ab.c-1_x", "1" } });
    }
}
