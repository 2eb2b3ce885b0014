/*
 * Workflow activity that waits on a workflow queue for a TRL data object, starts that object's
 * source preparation, and closes once the prepared object comes back through the same queue. The
 * queue is named by LoadingId, created in Initialize and deleted in Uninitialize, or, when
 * UseBaseLocationAsQueueName is set, named by BaseLocation and not created here. Execute
 * subscribes to the queue, and a key/object pair item starts preparation through OnExecute. Its
 * SourcesReady handler enqueues the object back into the workflow instance found by connection and
 * instance ID. That bare object item then raises TrlLoaded, may add a script activity to a
 * scripting workflow, and closes the activity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.Linq;

using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Workflow.ComponentModel.Compiler;
using System.Windows.Forms;

using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;

using Quest.Toad.Trl;
using Quest.Toad.Common.Services;
using Quest.Toad.TrlLoading.Enums;
using Quest.Toad.TrlLoading.Interfaces;
using Quest.Toad.Common.Workflows;
using Quest.Toad.TrlLoading.Conditions;
using Quest.Toad.Db;

namespace Quest.Toad.Common.Activities
{
	/// <summary>
	/// Экземпляр используемого объекта данных
	/// </summary>
	public class LoadSqlObjectActivity : Activity, ITrlBased
	{
		#region Public Types  ...

		/// <summary>
		/// Event
		/// </summary>
		public sealed class ObjectLoadedEventArgs : EventArgs
		{
			#region Constructors  ...
			#endregion

			#region Public properties  ...
			/// <summary>
			/// Connection taken from the execution context; OnObject_SourcesReady uses it to find
			/// the workflow runtime that holds the waiting instance.
			/// </summary>
			public IConnection Connection
			{
				get;
				set;
			}

			/// <summary>
			/// Filled only in the preparation arguments built in OnExecute, from the attached
			/// LoadingMode property; TrlLoaded handlers receive the enum's default value.
			/// </summary>
			[EditorBrowsableAttribute(EditorBrowsableState.Never)]
			public EnumTrlLoadingModes LoadingMode
			{
				get;
				set;
			}

			/// <summary>
			/// Together with Connection, identifies the workflow instance that receives the
			/// prepared object back through its queue.
			/// </summary>
			public Guid WorkflowInstanceID
			{
				get;
				set;
			}
			#endregion
		}
		#endregion

        #region Public properties to be used as activity parameters ...

		#region LoadingMode attached public property  ...

        /// <summary>
        /// Attached property, read through GetLoadingMode and cast to EnumTrlLoadingModes when the
        /// preparation arguments are built.
        /// </summary>
        public static readonly DependencyProperty LoadingModeProperty = DependencyProperty.RegisterAttached("LoadingMode", typeof(EnumTrlLoadingModes), typeof(LoadSqlObjectActivity));

		[Description("TRL loading mode")]
		[Category("General")]
		public static object GetLoadingMode(object oDependencyObject)
		{
			return ((DependencyObject)oDependencyObject).GetValue(LoadingModeProperty);
		}

		[Description("TRL loading mode")]
		[Category("General")]
		public static void SetLoadingMode(object oDependencyObject, object oValue)
		{
			((DependencyObject)oDependencyObject).SetValue(LoadingModeProperty, oValue);
		}
		#endregion

        #region LoadingId public property ...

		/// <summary>
		/// Registered as metadata, so the identifier is fixed in the workflow definition; it names
		/// the owned queue, is checked against each incoming key, and names the target child in the
		/// scripting workflow.
		/// </summary>
		public static readonly DependencyProperty LoadingIdProperty = DependencyProperty.Register("LoadingId", typeof(string), typeof(LoadSqlObjectActivity), new PropertyMetadata(DependencyPropertyOptions.Metadata));

		[Description("TRL loading identifier")]
		[Category("General")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string LoadingId
		{
			get { return (string)base.GetValue(LoadingIdProperty); }
			set { base.SetValue(LoadingIdProperty, value); }
		}
		#endregion

		#region BaseLocation public property  ...

		public static readonly DependencyProperty BaseLocationProperty = DependencyProperty.Register("BaseLocation", typeof(string), typeof(LoadSqlObjectActivity));
		[Description("Base TRL location")]
		[Category("General")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string BaseLocation
		{
			get
			{
				// With no explicit value, falls back to the assigned SqlObject, which must then
				// also implement ITrlBased; with neither, null is returned.
				string sRetVal = (string)base.GetValue(BaseLocationProperty);
				if (null == sRetVal && null != SqlObject)
				{
					sRetVal = ((ITrlBased)SqlObject).BaseLocation;
				}
				return sRetVal;
			}
			set { base.SetValue(BaseLocationProperty, value); }
		}
		#endregion

		#region UseBaseLocationAsQueueName public property  ...

		/// <summary>
		/// When true, the queue is looked up by BaseLocation and is neither created nor deleted by
		/// this activity; when false, LoadingId is used and the queue is owned here.
		/// </summary>
		public static readonly DependencyProperty UseBaseLocationAsQueueNameProperty = DependencyProperty.Register("UseBaseLocationAsQueueName", typeof(bool), typeof(LoadSqlObjectActivity), new PropertyMetadata(DependencyPropertyOptions.Metadata));
		[Description("Use base TRL location as a queue name")]
		[Category("General")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool UseBaseLocationAsQueueName
		{
			get { return (bool)base.GetValue(UseBaseLocationAsQueueNameProperty); }
			set { base.SetValue(UseBaseLocationAsQueueNameProperty, value); }
		}
		#endregion

		#region SqlObject public property  ...

        /// <summary>
        /// Set from the key/object pair dequeued in OnQueueItemAvailable, replacing any earlier
        /// value.
        /// </summary>
        public static readonly DependencyProperty SqlObjectProperty = DependencyProperty.Register("SqlObject", typeof(ITrlSourceAsynchronous), typeof(LoadSqlObjectActivity));

		[Description("Loading object")]
		[Category("General")]
		[Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public ITrlSourceAsynchronous SqlObject
		{
			get { return (ITrlSourceAsynchronous)base.GetValue(SqlObjectProperty); }
			set { base.SetValue(SqlObjectProperty, value); }
		}
		#endregion

		#region Ignore Condition Property  ...

        /// <summary>
        /// Attached condition evaluated in Execute: when absent or true the activity waits for
        /// data, when false it closes at once.
        /// </summary>
        public static readonly DependencyProperty IgnoreConditionProperty = DependencyProperty.RegisterAttached("IgnoreCondition", typeof(IgnoreLoadTrlDataCondition), typeof(LoadSqlObjectActivity));
		[Category("General")]
		[Description("Ignore Condition")]
		public static object GetIgnoreCondition(object oDependencyObject)
		{
			return ((DependencyObject)oDependencyObject).GetValue(IgnoreConditionProperty);
		}

		[Category("General")]
		[Description("Ignore Condition")]
		public static void SetIgnoreCondition(object oDependencyObject, object oValue)
		{
			((DependencyObject)oDependencyObject).SetValue(IgnoreConditionProperty, oValue);
		}
		#endregion

		#region Scripting Workflow Constructor Property  ...

		/// <summary>
		/// Attached composite activity; after loading, a SqlObjectScriptActivity holding the object
		/// is added to its child named LoadingId, which must be a CompositeActivity.
		/// </summary>
		public static readonly DependencyProperty ScriptWorkflowProperty = DependencyProperty.RegisterAttached("ScriptWorkflow", typeof(CompositeActivity), typeof(LoadSqlObjectActivity));
		[Category("General")]
		[Description("Scripting workflow to construct")]
		[Browsable(true)]
		public static object GetScriptWorkflow(object oDependencyObject)
		{
			return ((DependencyObject)oDependencyObject).GetValue(ScriptWorkflowProperty);
		}

		public static void SetScriptWorkflow(object oDependencyObject, object oValue)
		{
			((DependencyObject)oDependencyObject).SetValue(ScriptWorkflowProperty, oValue);
		}
		
		#endregion
        #endregion

		#region Internal properties to not be used as activity parameters ...

		#region LoadingParameters public property  ...

		/// <summary>
		/// Hidden from the designer and from serialization.
		/// </summary>
		public static readonly DependencyProperty LoadingParametersProperty = DependencyProperty.Register("LoadingParameters", typeof(IDictionary), typeof(LoadSqlObjectActivity));

		[Description("Current object loading parameters")]
		[Category("Internal")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IDictionary LoadingParameters
		{
			get { return ((IDictionary)(base.GetValue(LoadingParametersProperty))); }
			set { base.SetValue(LoadingParametersProperty, value); }
		}
		#endregion
		#endregion

		#region Public DependencyProperty event constructors  ...


		#region TrlLoaded event  ...
	
		/// <summary>
		/// Stores TrlLoaded handlers; OnObjectLoaded raises them after the prepared object has come
		/// back.
		/// </summary>
		public static DependencyProperty TrlLoadedEvent = DependencyProperty.Register("TrlLoaded", typeof(EventHandler<ObjectLoadedEventArgs>), typeof(LoadSqlObjectActivity));
		[Description("TrlLoaded")]
		[Category("General")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		protected event EventHandler<ObjectLoadedEventArgs> TrlLoaded
		{
			add { base.AddHandler(TrlLoadedEvent, value); }
			remove  { base.RemoveHandler(TrlLoadedEvent, value); }
		}
		#endregion
		#endregion
		
		#region Implementation of Activity  ...
		
		protected override void Initialize(IServiceProvider provider)
		{
			base.Initialize(provider);
			// Creating the queue here makes it exist before Execute looks it up; the second
			// argument makes it transactional.
			if (!this.UseBaseLocationAsQueueName)
			{
				WorkflowQueuingService queuingService = (WorkflowQueuingService)provider.GetService(typeof(WorkflowQueuingService));


				WorkflowQueue queue = null;
				queue = queuingService.CreateWorkflowQueue(LoadingId, true);
			}
		}

		protected override void Uninitialize(IServiceProvider provider)
		{
			base.Uninitialize(provider);
			if (!this.UseBaseLocationAsQueueName)
			{
				WorkflowQueuingService queuingService = (WorkflowQueuingService)provider.GetService(typeof(WorkflowQueuingService));
				// Only an existing queue is deleted, so a missing queue is skipped rather than
				// passed to DeleteWorkflowQueue.
				if (queuingService.Exists(LoadingId))
				{
					queuingService.DeleteWorkflowQueue(LoadingId);
				}
			}
		}

		protected override ActivityExecutionStatus Execute(ActivityExecutionContext activityExecutionContext)
		{
			if (ExecutionStatus == ActivityExecutionStatus.Executing)
			{
				object objIgnoreCondition = LoadSqlObjectActivity.GetIgnoreCondition(this);
				// Loading proceeds when no condition is attached or it evaluates to true;
				// otherwise the activity closes without waiting.
				if (null == objIgnoreCondition || ((ActivityCondition)objIgnoreCondition).Evaluate(this, activityExecutionContext))
				{
					WorkflowQueuingService queuingService = activityExecutionContext.GetService<WorkflowQueuingService>();
					WorkflowQueue queue = queuingService.GetWorkflowQueue(UseBaseLocationAsQueueName ? this.BaseLocation : LoadingId);
					queue.QueueItemAvailable += OnQueueItemAvailable;
					// Returning Executing keeps the activity open; it closes only in
					// OnObjectLoaded after the prepared object has been dequeued.
					return ActivityExecutionStatus.Executing;
				}
			}
			return ActivityExecutionStatus.Closed;
		}

		/// <summary>
		/// Queue notifier
		/// </summary>
		/// <param name="activityExecutionContext"></param>
		/// <param name="workflowQueueName"></param>
		protected virtual void OnQueueItemAvailable(ActivityExecutionContext activityExecutionContext, WorkflowQueue workflowQueueName)
		{
			// Each notification takes one item; its type decides whether it is a load request or a
			// finished object.
			object objQueueObject = workflowQueueName.Dequeue();
			// A pair is a load request whose key must match the queue name, e.g. with LoadingId
			// "Orders" the key "Orders" passes and "Clients" throws.
			if (objQueueObject is KeyValuePair<string, ITrlSourceAsynchronous>)
			{
				KeyValuePair<string, ITrlSourceAsynchronous> iterKeyValuePair = (KeyValuePair<string, ITrlSourceAsynchronous>)objQueueObject;

				CheckLoadingID(iterKeyValuePair.Key);

					SqlObject = iterKeyValuePair.Value;
				OnExecute(activityExecutionContext, iterKeyValuePair.Key, iterKeyValuePair.Value);
			}
			else
			{
				// A bare object is one enqueued by OnObject_SourcesReady after its preparation
				// finished.
				ITrlSourceAsynchronous itrlSourceAsynchronous = (objQueueObject as ITrlSourceAsynchronous);
				if (itrlSourceAsynchronous != null)
				{
					OnObject_Loaded(itrlSourceAsynchronous);
				}
				else
				{
					// Any other item type is rejected with an exception naming the item and the
					// queue.
					throw new System.InvalidOperationException(string.Format("Unexpected workflow queue data: '{0}' in '{1}'", objQueueObject, workflowQueueName));
				}
			}
		}
		
		/// <summary>
		/// Notifier about object loaded
		/// </summary>
		/// <param name="activityExecutionContext"></param>
		/// <param name="itrlSourceAsynchronous"></param>
		protected virtual void OnObjectLoaded(ActivityExecutionContext activityExecutionContext, ITrlSourceAsynchronous itrlSourceAsynchronous)
		{
			// The handlers are raised with ObjectLoadedEventArgs, matching their declared type.
			this.RaiseGenericEvent<ObjectLoadedEventArgs>(TrlLoadedEvent, this, new ObjectLoadedEventArgs()
				{
					Connection = activityExecutionContext.GetService<IConnection>(),
					WorkflowInstanceID = this.WorkflowInstanceId
				});
			#region If a scripting workflow is defined ...

			// The scripting workflow is optional; without it only TrlLoaded is raised before the
			// activity closes.
			object objScriptWorkflow = LoadSqlObjectActivity.GetScriptWorkflow(this);
			if (null != objScriptWorkflow)
			{
				SqlObjectScriptActivity sqlObjectScriptActivity = new SqlObjectScriptActivity();
				sqlObjectScriptActivity.SqlObject = itrlSourceAsynchronous;
				((CompositeActivity)((CompositeActivity)objScriptWorkflow).GetActivityByName(LoadingId)).Activities.Add(sqlObjectScriptActivity);
			}
			#endregion
		}
		#endregion

		#region BaseActions  ...

		private void OnQueueItemAvailable(object sender, QueueEventArgs e)
		{
			// Items arriving after the activity has left Executing are not dequeued and stay in
			// the queue.
			if (ExecutionStatus == ActivityExecutionStatus.Executing)
			{
				// The runtime passes the activity's execution context as sender, which the
				// protected overload needs for services and event arguments.
				ActivityExecutionContext activityExecutionContext = (ActivityExecutionContext)sender;
				WorkflowQueuingService queuingService = activityExecutionContext.GetService<WorkflowQueuingService>();
				WorkflowQueue queue = queuingService.GetWorkflowQueue(UseBaseLocationAsQueueName ? BaseLocation : LoadingId);
				OnQueueItemAvailable(activityExecutionContext, queue);
			}
		}

		private void OnExecute(ActivityExecutionContext activityExecutionContext, string sLoadingId, ITrlSourceAsynchronous itrlSourceAsynchronous)
		{
			// A null object or a missing queuing service returns without starting preparation,
			// leaving the activity Executing.
			if (null == itrlSourceAsynchronous)
			{
                return;
			}
			WorkflowQueuingService queuingService = activityExecutionContext.GetService<WorkflowQueuingService>();
			if (null == queuingService)
			{
				return;
			}
			// Built through a delegate because the same values serve both StartSourcesPreparation
			// and the direct call below.
			Func<LoadSqlObjectActivity.ObjectLoadedEventArgs> AssignObjectLoadedEventArgs = (() =>
				{
					return new LoadSqlObjectActivity.ObjectLoadedEventArgs()
					{
						Connection = activityExecutionContext.GetService<IConnection>(),
						WorkflowInstanceID = this.WorkflowInstanceId,
						LoadingMode = (EnumTrlLoadingModes)LoadSqlObjectActivity.GetLoadingMode(this)
					};
				}
			);
			// Arguments are created up front only when preparation has to be started.
			LoadSqlObjectActivity.ObjectLoadedEventArgs objectLoadedEventArgs = ((!itrlSourceAsynchronous.IsReady) ? AssignObjectLoadedEventArgs() : null);

			if (!itrlSourceAsynchronous.IsReady)
			{
				// Subscribing before starting preparation lets a later SourcesReady raise route
				// the object back through OnObject_SourcesReady.
				itrlSourceAsynchronous.SourcesReady += this.OnObject_SourcesReady;
				itrlSourceAsynchronous.StartSourcesPreparation(objectLoadedEventArgs);
			}

			// Covers an object that was ready from the start or became ready during
			// StartSourcesPreparation; the handler is detached and called directly, with arguments
			// built here if none exist yet.
			if (itrlSourceAsynchronous.IsReady)
			{
				itrlSourceAsynchronous.SourcesReady -= OnObject_SourcesReady;
				if (null == objectLoadedEventArgs)
				{
					objectLoadedEventArgs = AssignObjectLoadedEventArgs();
				}

				OnObject_SourcesReady(itrlSourceAsynchronous, objectLoadedEventArgs);
			}
		}
		#endregion

		#region EventHandlers  ...

		/// <summary>
		/// Throws unless the key of a load request equals the active queue name, BaseLocation or
		/// LoadingId depending on UseBaseLocationAsQueueName.
		/// </summary>
		private void CheckLoadingID(string sSqlObjectTypeName)
		{
			if (UseBaseLocationAsQueueName)
			{
                if (sSqlObjectTypeName.ToString() != BaseLocation)
				{
					throw new System.InvalidOperationException(string.Format("Property 'BaseLocation' '{0}' of 'LoadSqlObjectActivity' " +
						"must be equal to queue name: '{1}'", BaseLocation, sSqlObjectTypeName.ToString()));
				}
			}
            else if (sSqlObjectTypeName.ToString() != LoadingId)
			{
				throw new System.InvalidOperationException(string.Format("Property 'LoadingId' '{0}' of 'LoadSqlObjectActivity' " +
					"must be equal to enumerator loading action identifier: '{1}'", LoadingId, sSqlObjectTypeName.ToString()));
			}
		}

		private void OnObject_Loaded(ITrlSourceAsynchronous itrlSourceAsynchronous)
		{
			// Activity.Invoke schedules the handler within the workflow, so it receives the
			// execution context as sender.
			Invoke(new EventHandler<EventArgsAdv>(OnObjectLoaded), new EventArgsAdv(itrlSourceAsynchronous));
		}

		private void OnObjectLoaded(object sender, EventArgsAdv eventArgsAdv)
		{
			ActivityExecutionContext activityExecutionContext = (ActivityExecutionContext)sender;

			OnObjectLoaded(activityExecutionContext, (ITrlSourceAsynchronous)eventArgsAdv.Tag);
	
			// Closing after the virtual OnObjectLoaded lets overrides and TrlLoaded handlers run
			// while the activity is still Executing.
			activityExecutionContext.CloseActivity();
		}
		/// <summary>
		/// Data objects SourcesReady event handler
		/// </summary>
		/// <param name="oSender"></param>
		/// <param name="objectLoadedEventArgs"></param>
		private void OnObject_SourcesReady(object oSender, System.EventArgs objectLoadedEventArgs)		
		{
			// The cast requires the arguments built in OnExecute; any other EventArgs type throws
			// here.
			LoadSqlObjectActivity.ObjectLoadedEventArgs objectLoadedEventArgsReal = (LoadSqlObjectActivity.ObjectLoadedEventArgs)objectLoadedEventArgs;
			// The runtime is found by the connection, then the instance among its loaded workflows
			// by ID.
			System.Workflow.Runtime.WorkflowRuntime workflowRuntime = Quest.Toad.Common.Workflows.WorkflowRuntimeManager.RuntimeManager.GetRuntime(objectLoadedEventArgsReal.Connection);
			System.Workflow.Runtime.WorkflowInstance workflowInstance = workflowRuntime.GetLoadedWorkflows().FirstOrDefault(
				(workflowPar) => workflowPar.InstanceId == (objectLoadedEventArgsReal.WorkflowInstanceID)
				);
			// If the instance is not loaded, nothing is enqueued and the activity keeps waiting.
			if (null != workflowInstance)
			{
				// The sender, the prepared object, is enqueued on its own, so OnQueueItemAvailable
				// treats it as a finished object and closes the activity.
				workflowInstance.EnqueueItem(UseBaseLocationAsQueueName ? BaseLocation : LoadingId, oSender, null, null);
			}
		}
		#endregion
	}
}
