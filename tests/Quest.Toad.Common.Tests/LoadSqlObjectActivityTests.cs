/*
 * Runs LoadSqlObjectActivity inside Windows Workflow sequential workflows and hands it a loaded
 * object through the workflow queue. A remoting proxy implements IConnection, answering only Name,
 * GetHashCode and Equals, so that the runtime manager can give out a runtime for it. ReadySource
 * is a source that is already ready. Each test starts a workflow and enqueues a pair of a name and
 * a source on the TABLES queue. It then checks that the TrlLoaded handlers see the instance id,
 * that the workflow completes with SqlObject set to the source, or that a pair carrying another
 * name terminates it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Workflow.Activities;
using System.Workflow.Runtime;
using Quest.Toad.Common.Activities;
using Quest.Toad.Common.Workflows;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Xunit;

namespace Quest.Toad.Common.Tests
{
    public class LoadSqlObjectActivityTests
    {
        private sealed class ConnectionProxy : RealProxy
        {
            public ConnectionProxy() : base(typeof(IConnection)) { }
            /// <summary>
            /// Every call made on the transparent proxy arrives here, and any member other than the
            /// three below gets a null result.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object result = null;
                if (call.MethodName == "get_Name") result = "test";
                else if (call.MethodName == "GetHashCode") result = GetHashCode();
                else if (call.MethodName == "Equals") result = ReferenceEquals(call.Args[0], GetTransparentProxy());
                // The result comes back with no out-arguments, and the call's logical context is
                // returned unchanged.
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        private sealed class ReadySource : ITrlSourceAsynchronous
        {
            /// <summary>
            /// IsReady is always true and SourcesReady keeps no handlers, so this source never
            /// signals readiness later.
            /// </summary>
            public bool IsReady { get { return true; } }
            public void StartSourcesPreparation(EventArgs eventArgs) { }
            public event EventHandler SourcesReady { add { } remove { } }
            public string Source { get { return null; } }
            public string RecreateSource { get { return null; } }
        }

        public class LoadWorkflow : SequentialWorkflowActivity
        {
            public LoadWorkflow()
            {
                Name = "LoadWorkflow";
                // The LoadingId TABLES is also the queue name the tests enqueue on.
                Activities.Add(new LoadSqlObjectActivity { Name = "load", LoadingId = "TABLES" });
            }
        }

        public class NotifyingLoadActivity : LoadSqlObjectActivity
        {
            /// <summary>
            /// This public field is written by the handler so that the test can read the event args
            /// after the run.
            /// </summary>
            public LoadSqlObjectActivity.ObjectLoadedEventArgs Loaded;

            public NotifyingLoadActivity()
            {
                TrlLoaded += (s, e) => Loaded = e;
            }
        }

        public class NotifyingLoadWorkflow : SequentialWorkflowActivity
        {
            public NotifyingLoadWorkflow()
            {
                Name = "NotifyingLoadWorkflow";
                Activities.Add(new NotifyingLoadActivity { Name = "load", LoadingId = "TABLES" });
            }
        }

        [Fact]
        public void Loaded_object_is_announced_to_the_TrlLoaded_handlers()
        {
            var connection = (IConnection)new ConnectionProxy().GetTransparentProxy();
            // The runtime is obtained for the proxy connection, and its events are hooked before
            // any workflow starts.
            WorkflowRuntime runtime = WorkflowRuntimeManager.RuntimeManager.GetRuntime(connection);
            Exception terminated = null;
            runtime.WorkflowTerminated += (s, e) => terminated = e.Exception;

            WorkflowInstance instance = runtime.CreateWorkflow(typeof(NotifyingLoadWorkflow));
            instance.Start();
            // The pair's key must equal LoadingId; here both are TABLES.
            instance.EnqueueItem("TABLES", new KeyValuePair<string, ITrlSourceAsynchronous>("TABLES", new ReadySource()), null, null);

            Assert.Null(terminated);
            var load = (NotifyingLoadActivity)instance.GetWorkflowDefinition().GetActivityByName("load");
            // The event args must carry the id of the instance that ran the load.
            Assert.Equal(instance.InstanceId, load.Loaded.WorkflowInstanceID);
        }

        [Fact]
        public void Workflow_waits_for_the_loaded_object_then_completes()
        {
            var connection = (IConnection)new ConnectionProxy().GetTransparentProxy();
            WorkflowRuntime runtime = WorkflowRuntimeManager.RuntimeManager.GetRuntime(connection);
            bool completed = false;
            Exception terminated = null;
            runtime.WorkflowCompleted += (s, e) => completed = true;
            runtime.WorkflowTerminated += (s, e) => terminated = e.Exception;

            WorkflowInstance instance = runtime.CreateWorkflow(typeof(LoadWorkflow));
            instance.Start();
            // Start alone must not complete the workflow, because the load activity is still
            // waiting for its item.
            Assert.False(completed);

            var source = new ReadySource();
            instance.EnqueueItem("TABLES", new KeyValuePair<string, ITrlSourceAsynchronous>("TABLES", source), null, null);

            Assert.Null(terminated);
            Assert.True(completed);
            var load = (LoadSqlObjectActivity)instance.GetWorkflowDefinition().GetActivityByName("load");
            // SqlObject must be the very source object from the queued pair, not a copy.
            Assert.Same(source, load.SqlObject);
        }

        [Fact]
        public void Item_for_another_queue_name_terminates_the_workflow()
        {
            var connection = (IConnection)new ConnectionProxy().GetTransparentProxy();
            WorkflowRuntime runtime = WorkflowRuntimeManager.RuntimeManager.GetRuntime(connection);
            Exception terminated = null;
            runtime.WorkflowTerminated += (s, e) => terminated = e.Exception;

            WorkflowInstance instance = runtime.CreateWorkflow(typeof(LoadWorkflow));
            instance.Start();
            // The queue is TABLES but the pair's key is VIEWS, and the test expects that mismatch
            // to terminate the workflow with an InvalidOperationException.
            instance.EnqueueItem("TABLES", new KeyValuePair<string, ITrlSourceAsynchronous>("VIEWS", new ReadySource()), null, null);

            Assert.IsType<InvalidOperationException>(terminated);
        }
    }
}
