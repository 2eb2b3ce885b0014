/*
 * Tests the workflow scheduler service that runs timer callbacks through a synchronization
 * context, reaching its non-public Schedule overload by reflection. The first test registers the
 * service with a workflow runtime, schedules a callback due 200 ms ahead and only then starts the
 * runtime. The second test checks that an empty timer id is refused.
 */
using System;
using System.Threading;
using System.Workflow.Runtime;
using Quest.Toad.Common.Services;
using Xunit;

namespace Quest.Toad.Common.Tests
{
    public class SynchronizationContextSchedulerServiceTests
    {
        private sealed class TestableScheduler
        {
            public readonly SynchronizationContextSchedulerService Service = new SynchronizationContextSchedulerService();

            /// <summary>
            /// Looks up the non-public instance Schedule(WaitCallback, Guid, DateTime, Guid) by its
            /// exact parameter types and invokes it on Service, so any exception it throws reaches
            /// the caller wrapped in TargetInvocationException.
            /// </summary>
            public void Schedule(WaitCallback callback, Guid instance, DateTime whenUtc, Guid timerId)
            {
                typeof(SynchronizationContextSchedulerService)
                    .GetMethod("Schedule", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null,
                        new[] { typeof(WaitCallback), typeof(Guid), typeof(DateTime), typeof(Guid) }, null)
                    .Invoke(Service, new object[] { callback, instance, whenUtc, timerId });
            }
        }

        [Fact]
        public void Timer_callback_runs_when_due_after_the_runtime_starts()
        {
            var scheduler = new TestableScheduler();
            var runtime = new WorkflowRuntime();
            runtime.AddService(scheduler.Service);
            var done = new ManualResetEventSlim();
            Guid instance = Guid.NewGuid();
            object received = null;

            // The timer is queued before StartRuntime, so the test shows it still fires once the
            // runtime runs; the callback's state argument is expected to be the instance id.
            scheduler.Schedule(s => { received = s; done.Set(); }, instance, DateTime.UtcNow.AddMilliseconds(200), Guid.NewGuid());
            runtime.StartRuntime();

            // The five-second bound keeps a callback that never fires from hanging the test: Wait
            // returns false and the assertion fails.
            Assert.True(done.Wait(5000));
            Assert.Equal(instance, received);
            runtime.StopRuntime();
        }

        [Fact]
        public void Empty_timer_id_is_refused()
        {
            var scheduler = new TestableScheduler();
            // Reflection wraps the thrown ArgumentException, hence the outer
            // TargetInvocationException and the check on InnerException.
            var ex = Assert.Throws<System.Reflection.TargetInvocationException>(() =>
                scheduler.Schedule(s => { }, Guid.NewGuid(), DateTime.UtcNow, Guid.Empty));
            Assert.IsType<ArgumentException>(ex.InnerException);
        }
    }
}
