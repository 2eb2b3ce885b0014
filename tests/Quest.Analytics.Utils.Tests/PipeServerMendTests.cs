/*
 * Starts two named pipe servers and sends a command with ping on to a listener that has no
 * callback, so nothing ever answers.
 */
using System;
using System.Threading;
using Quest.Analytics.Utils;
using Quest.Analytics.Utils.Web;
using Xunit;

public class PipeServerMendTests
{
    [Fact]
    public void UnansweredCommandTimesOutWhenPingIsOn()
    {
        var name = "t" + Guid.NewGuid().ToString("N").Substring(0, 8);
        var done = new ManualResetEvent(false);
        PipeCommand reply = new PipeCommand();
        using (var listener = new PipeServer(name))
        using (var sender = new PipeServer(name + "client"))
        {
            listener.Start();
            // Start(true) turns ping on for the sender, which is what lets an unanswered command
            // time out.
            sender.Start(true);
            Assert.True(sender.SendCommand(new PipeCommand(PipeAction.ReloadPage), c => { reply = c; done.Set(); }));
            // Waits up to 15 seconds for the reply callback to fire.
            Assert.True(done.WaitOne(15000));
        }
        // The reply starts as a non-null command, so it is null here only if the timeout passed
        // null to the callback.
        Assert.Null(reply);
    }
}
