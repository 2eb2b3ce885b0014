using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.DimensionalBrowser;
using Xunit;

/// <summary>
/// The viewer's one-line input dialog. Needs an X display (DISPLAY).
/// </summary>
public class InputBoxMendTests
{
    [Fact]
    public void OkOnAGroupNameReturnsOk()
    {
        using (var box = new SimpleInputBox { InputType = SimpleInputBox.InputTypes.GroupName, TextValue = "East" })
        using (var timer = new Timer { Interval = 300 })
        {
            var ok = (SimpleButton)typeof(SimpleInputBox).GetField("btnOK", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
            int ticks = 0;
            // OK is pressed on the first tick; a dialog still open on the next one is closed, which returns Cancel.
            timer.Tick += (s, e) =>
            {
                if (++ticks == 1) ok.PerformClick();
                else if (box.Visible) box.Close();
            };
            timer.Start();
            Assert.Equal(DialogResult.OK, box.ShowDialog());
            Assert.Equal("East", box.TextValue);
        }
    }
}
