using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DorleRia.General.UI.Tests
{
    public class DoubleProgressTests
    {
        /// <summary>One cancel on the double progress (set up as its dialog does, then shown) raises Abort once.</summary>
        [Fact]
        public void Cancel_RaisesAbortOnce()
        {
            using (var form = new Form())
            {
                var progress = new DoubleProgressCtrl { AbortEnable = true };
                int aborts = 0;
                progress.Abort += (s, e) => aborts++;
                form.Controls.Add(progress);
                progress.Init();
                form.Show();

                progress.PerformClick();

                Assert.Equal(1, aborts);
            }
        }

        /// <summary>
        /// A worker that ends before the progress dialog shows (its Deinit comes first) still closes the dialog, so
        /// Init returns; the same on the dialog's next run.
        /// </summary>
        [Fact]
        public void DeinitBeforeTheDialogShows_InitReturns()
        {
            using (var progress = new DoubleProgress())
            {
                for (int run = 0; run < 2; run++)
                {
                    var worker = new Thread(progress.Deinit);
                    worker.Start();
                    worker.Join();

                    bool forced = false;
                    var timer = new System.Windows.Forms.Timer { Interval = 3000 };
                    timer.Tick += (s, e) => { timer.Stop(); forced = true; progress.Close(); };
                    timer.Start();
                    progress.Init();
                    timer.Stop();

                    Assert.False(forced);
                }
            }
        }
    }
}
