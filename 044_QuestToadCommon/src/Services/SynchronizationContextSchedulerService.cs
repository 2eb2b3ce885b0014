/*
 * Runs workflow work items through a SynchronizationContext and drives timed schedules with a
 * single System.Threading.Timer. Immediate schedules go to the context captured at construction
 * or, if none, the one current at the call, using Send or Post per SynchronousDispatch; with no
 * context at all the callback runs inline. Timed schedules are kept in a priority queue ordered by
 * due time, with the timer armed for its head, re-armed when the head changes, and never set more
 * than five minutes ahead. An expired head is dequeued and its callback runs on the timer thread
 * rather than through the context. All timer state is guarded by locking timerQueue.
 */
using System;
using System.Collections.Generic;
using System.Workflow.Runtime.Hosting;
using System.Threading;
using System.Diagnostics;
using System.Workflow.Runtime;
using System.Security;
using System.Security.Permissions;

namespace Quest.Toad.Common.Services
{
	/// <summary>
	/// Custom scheduler service
	/// </summary>
	public sealed class SynchronizationContextSchedulerService : WorkflowSchedulerService
	{
		#region Constructor  ...
        
		/// <summary>
		/// Defaults to synchronous dispatch through Send.
		/// </summary>
		public SynchronizationContextSchedulerService()
            :this(true)
		{
		}

		public SynchronizationContextSchedulerService(bool bSynchronousDispatch)
		{
			// Captures the constructing thread's context, for example a Windows Forms UI thread;
			// when null, Schedule uses whatever context is current at each call.
			_synchronizationContext = SynchronizationContext.Current;
            _bSynchronousDispatch = bSynchronousDispatch;

			timerQueue = new KeyedPriorityQueue<Guid, CallbackInfo, DateTime>();
			// Init subscribes to the queue's head-change event, so it must follow the queue's
			// creation.
			Init();
		}

		#endregion
        
		#region Public Properties  ...

        public bool SynchronousDispatch
        {
            get { return _bSynchronousDispatch; }
        }

		#endregion

		#region ThreadSchedulerService members  ...

		protected override void OnStarted()
		{
			lock (timerQueue)
			{
				base.OnStarted();
				// Arms the timer for entries scheduled before start, since OnFirstElementChanged
				// does not arm while the service is not Started.
				CallbackInfo info = timerQueue.Peek();
				if (info != null)
				{
					callbackTimer = CreateTimerCallback(info);    
				}
			}

		}

		protected override void Stop()
		{
			lock (timerQueue)
			{
				// State changes inside the lock, so a concurrently firing OnTimerCallback sees the
				// service stopped and does not re-arm.
				base.Stop();
				if (null != callbackTimer)
				{
					callbackTimer.Dispose();
					callbackTimer = null;
				}            
			}
		}
		
		protected override void Cancel(Guid timerId)
		{
			if (timerId == Guid.Empty)
				throw new ArgumentException("Parameter 'timerId' cann't be empty.");

			lock (timerQueue)
			{
				timerQueue.Remove(timerId);
			}
		}

		protected override void Schedule(WaitCallback callback, Guid workflowInstanceId)
		{

			if (null == callback)
				throw new ArgumentNullException("callback");
			if (workflowInstanceId == Guid.Empty)
				throw new ArgumentException("Parameter 'workflowInstanceId' cann't be empty.");

			Debug.WriteLine(String.Format("Schedule workflow: begin ({0})", workflowInstanceId));

			SynchronizationContext synchronizationContext = _synchronizationContext ??SynchronizationContext.Current;

			if (synchronizationContext == null)
			{
				callback(workflowInstanceId);
				return;
			}
                
            SendOrPostCallback doAction = new SendOrPostCallback(
                delegate(object oUnused)
                {
                    Debug.Write(String.Format("Schedule workflow: execution ({0})", workflowInstanceId));

                    callback(workflowInstanceId);
                }
            );

            // Send blocks the scheduling thread until the callback finishes on the context; Post
            // returns at once.
            if (_bSynchronousDispatch)
			    synchronizationContext.Send(doAction, null);
			else
			    synchronizationContext.Post(doAction, null);    
		}

		protected override void Schedule(WaitCallback callback, Guid workflowInstanceId, DateTime whenUtc, Guid timerId)
		{
			if (null == callback)
				throw new ArgumentNullException("callback");
			if (timerId == Guid.Empty)
				throw new ArgumentException("Parameter 'timerId' cann't be empty.");
			if (workflowInstanceId == Guid.Empty)
				throw new ArgumentException("Parameter 'workflowInstanceId' cann't be empty.");

			// whenUtc is compared with DateTime.UtcNow, so it must be in UTC; the workflow
			// instance ID becomes the callback state.
			CallbackInfo info = new CallbackInfo(this, callback, workflowInstanceId, whenUtc);
			lock (timerQueue)
			{
				timerQueue.Enqueue(timerId, info, whenUtc);
			}
		}

		#endregion

		#region Private methods  ...

		private void Init()
		{
			timerCallback = new TimerCallback(OnTimerCallback);

			// On the first element change, we need to
			// re-arm the callback timer to fire at the time
			// when that luckly first item is set to execute
			timerQueue.FirstElementChanged += new EventHandler<KeyedPriorityQueueHeadChangedEventArgs<CallbackInfo>>(OnFirstElementChanged);
		}

		/// <summary>
		/// This callback will get executed whenever 
		/// the next scheduled timer event occurs
		/// </summary>
		/// <param name="ignored"></param>
		private void OnTimerCallback(object ignored)
		{
			// Clears any trace correlation ID left on this pool thread before workflow work runs.
			Trace.CorrelationManager.ActivityId = Guid.Empty;

			CallbackInfo info = null;
			bool expired = false;
			try
			{
				lock (timerQueue)
				{
					if (State == WorkflowRuntimeServiceState.Started)
					{
						info = timerQueue.Peek();
						if (info != null)
						{
							// An unexpired head means the timer fired at the five-minute cap; e.g.
							// an entry due in 12 minutes fires at 5 and 10, then runs at 12.
							if (info.IsExpired)
							{
								timerQueue.Dequeue();
								expired = true;

								Debug.WriteLine(String.Format("Timer callback: Expired {0}", info.When.ToLongTimeString()));

							}
							else
							{
								callbackTimer = CreateTimerCallback(info);

								Debug.WriteLine(String.Format("Timer callback: Launched till {0}", info.When.ToLongTimeString()));
							}
						}
					}
				}

				// The callback runs outside the lock, so Schedule and Cancel are not blocked while
				// workflow work executes.
				if (expired && null != info)
					info.Callback(info.State);
			}
			catch (WorkflowOwnershipException)
			{
			}
			catch (ThreadAbortException conex)
			{
				// State holds the workflow instance ID given to Schedule; the abort is reported
				// and then rethrown.
				RaiseServicesExceptionNotHandledEvent(conex, (Guid)info.State);
				throw;
			}
			catch (Exception e)
			{
				RaiseServicesExceptionNotHandledEvent(e, (Guid)info.State);
			}
		}

		/// <summary>
		/// This event handler is called whenever the head of the 
		/// queue of scheduled callbacks has changed. We need to
		/// upodate our timer so that it is ready to fire at the
		/// time the scheduled callback should occur
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void OnFirstElementChanged(object source,
			KeyedPriorityQueueHeadChangedEventArgs<CallbackInfo> e)
		{
			// The old timer is always dropped; a new one is armed only for a non-empty queue while
			// the service is Started.
			if (callbackTimer != null)
			{
				callbackTimer.Dispose();
				callbackTimer = null;
			}

			if (e.NewFirstElement != null
				&& State == WorkflowRuntimeServiceState.Started)
			{
				callbackTimer = CreateTimerCallback(e.NewFirstElement);
			}
		}

		/// <summary>
		/// This method creates a TimerCallback object and
		/// encapsulates it into a Timer object. This method
		/// also makes sure that Timers don't last too long.
		/// It creates timers for up to 5 minute chunks. This
		/// makes sure that timer intervals are reasonable
		/// </summary>
		/// <param name="info"></param>
		/// <returns></returns>
		private Timer CreateTimerCallback(CallbackInfo info)
		{
			DateTime now = DateTime.UtcNow;
            // A past due time gives zero delay, so the timer fires immediately.
            TimeSpan delta = ((info.When > now) ? info.When - now : TimeSpan.Zero);
            if (delta > fiveMinutes)
                delta = fiveMinutes;
  			// With infinite as the period each timer fires once; re-arming is done by
  			// OnTimerCallback or OnFirstElementChanged.
  			return new Timer(timerCallback, info.State, delta, infinite);
		}

		#endregion

		#region Types  ...
		/// <summary>
		/// One timed schedule: the callback, its state (the workflow instance ID) and the UTC due
		/// time.
		/// </summary>
		internal class CallbackInfo
		{
			public CallbackInfo(WorkflowSchedulerService service, 
				WaitCallback callback, object state, DateTime when)
			{
				this.service = service;
				this.callback = callback;
				this.state = state;
				this.when = when;
			}

			public WaitCallback Callback
			{
				get
				{
					return callback;
				}
			}

			/// <summary>
			/// Evaluated against the clock at each read, so the same entry can turn expired between
			/// checks.
			/// </summary>
			public bool IsExpired
			{
				get
				{
					return (DateTime.UtcNow >= when);
				}
			}

			public object State
			{
				get
				{
					return state;
				}
			}

			public DateTime When
			{
				get
				{
					return when;
				}
			}

			WaitCallback callback;
			WorkflowSchedulerService service;
			object state;
			DateTime when;
		}

		#endregion Types

		#region Fields    ...
		static TimeSpan fiveMinutes = new TimeSpan(0, 5, 0);
		static TimeSpan infinite = new TimeSpan(-1);

		SynchronizationContext _synchronizationContext = null;
        bool _bSynchronousDispatch = true;
		#endregion


		#region Class Member Declarations
		/// <summary>
		/// Ordered by due time and keyed by timer ID; also the lock object for all timer state.
		/// </summary>
		KeyedPriorityQueue<Guid, CallbackInfo, DateTime> timerQueue;
		TimerCallback timerCallback;
		/// <summary>
		/// Timer armed for the current head, replaced each time the schedule is re-armed.
		/// </summary>
		Timer callbackTimer;
		#endregion

	}
}
