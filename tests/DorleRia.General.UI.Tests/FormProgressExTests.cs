using DorleRia.General.UI.Progress;
using Xunit;

namespace DorleRia.General.UI.Tests
{
    public class FormProgressExTests
    {
        /// <summary>A worker that reports to the progress dialog after the dialog was closed and disposed goes on without an error.</summary>
        [Fact]
        public void BeginAndSetRangeAfterDispose_Return()
        {
            var progress = new FormProgressEx();
            progress.Dispose();

            progress.Begin();
            progress.Begin(0, 10);
            progress.SetRange(0, 10);
        }
    }
}
