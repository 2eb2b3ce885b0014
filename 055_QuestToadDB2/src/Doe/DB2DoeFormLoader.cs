/*
 * Reads a DB2 object's node from the database on a BackgroundWorker before its editing form is
 * opened. The static LoadedNodes dictionary is the hand-off to the form controller: LoadForm
 * claims the object's identifier with a null placeholder, the worker fetches the node with a new
 * factory in DOE mode, and the completion handler either removes the entry (cancelled, failed, not
 * found) or stores node and factory and then opens the form, whose controller takes the entry and
 * removes it. When no mode is given, altering system objects other than indexes is refused before
 * any fetch. Progress and cancellation are reported through IBackgroundTask.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using DorleRia.Schema.Common.Pl.DBModel;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.PlInterfaces.Scripter;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.Scripter;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.Toad.Processing;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Util;
using Quest.Toad.DB2.ScriptGeneration;
using Quest.Toad.ActionManagement;


namespace Quest.Toad.DB2.Doe
{
    /// <summary>
    /// DB2 Doe Form Loader
    /// </summary>
    internal class DB2DoeFormLoader : BackgroundWorker, IBackgroundTask
    {
        /// <summary>
        /// Keys are object identifiers; a null value means loading is still running, a non-null
        /// value means the node is loaded and waiting for its form.
        /// </summary>
        public static Dictionary<NodeId, NodeWithFactory> LoadedNodes = new Dictionary<NodeId, NodeWithFactory>();

        /// <summary>
        /// Keeps the node together with the factory that read it, so the controller scripts with
        /// the same factory.
        /// </summary>
        public class NodeWithFactory
        {
            public readonly ICNSNode Node;
            public readonly DB2Scripter.Factory Factory;

            public NodeWithFactory(ICNSNode node, DB2Scripter.Factory factory)
            {
                Node = node;
                Factory = factory;
            }
        }

        /// <summary>
        /// Returned by Description; gains a "Canceling " prefix when Cancel takes effect.
        /// </summary>
        private string _taskDescription;
        // Background task status
        private bool _processing;

        // Information save across different task
        private readonly object _sender;
        private readonly UIActionEntry _uiActionEntry;
        /// <summary>
        /// Null mode is the only case in which the system-object check applies.
        /// </summary>
        private readonly string _mode;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="trl">DB2 trl Object</param>
        /// <param name="entry"></param>
        /// <param name="mode"></param>
        public DB2DoeFormLoader(object sender, ITrl trl, UIActionEntry entry = null, string mode = null)
        {
            _sender = sender;
            _mode = mode;
            _uiActionEntry = entry;
            // Construction starts the load at once; there is no separate start call.
            LoadForm(trl);
        }

        private bool isCanceling = false;
        private bool canCancel = true;

        /// <summary>
        /// LoadForm
        /// </summary>
        /// <param name="trl">DB2 trl Object</param>
        private void LoadForm(ITrl trl)
        {
            NodeId cnsIdentiffier = CNSScripterAdapter.GetCnsIdentifier(trl);

            // You can't open the same doe window twice, if the window already get openned, just simply return
            if (LoadedNodes.ContainsKey(cnsIdentiffier))
            {
                return;
            }
            // The null placeholder makes a second request for the same identifier return early
            // until the entry is removed.
            LoadedNodes.Add(cnsIdentiffier, null);


            // Start the background task
            WorkerSupportsCancellation = true;
            DoWork += bw_DoWork;
            RunWorkerCompleted += bw_RunWorkerCompleted;
            // Description uses the identifier's string form.
            _taskDescription = string.Format("Loading {0} DOE", cnsIdentiffier);
            RunWorkerAsync(trl);
        }

        /// <summary>
        /// Background task run complete 
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">RunWorkerCompletedEventArgs</param>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Handlers are detached so they do not stay subscribed after this run.
            DoWork -= bw_DoWork;
            RunWorkerCompleted -= bw_RunWorkerCompleted;

            BWReturnObject retObject = (BWReturnObject)e.Result;
            NodeId id = retObject.Id;

            // A null trl appears only in the result built when cancellation was pending, so the
            // placeholder is simply dropped.
            if (retObject.Trl == null)
            {
                LoadedNodes.Remove(id);
                return;
            }

            if (retObject.Exception != null)
            {
                LoadedNodes.Remove(id);

                // The notification shows the inner exception when there is one, else the error
                // itself, unless the error is the system-object denial below.
                Exception ex = retObject.Exception.InnerException ?? retObject.Exception;

                // A system-object refusal is shown as an information message formatted with the
                // identifier, not as an error.
                if (retObject.Exception is SystemObjectAlterException)
                {
                    ex = new InformationException(Confirmations.None, SystemIcons.Information, string.Format(retObject.Exception.Message, id));
                }

                NotificationManager.Exception(this, ex);
                return;
            }
            else
            {
                // Neither node nor error: the placeholder is removed and a warning is thrown from
                // the completion handler.
                if (retObject.Node == null)
                {
                    LoadedNodes.Remove(id);
                    throw new InformationException(Confirmations.None,
                        SystemIcons.Warning, Global.GetString("Unable to locate {0} in database.", id));
                }

                // The placeholder is replaced before the form opens, so the controller's
                // initialization finds node and factory.
                LoadedNodes[retObject.Id] = new NodeWithFactory(retObject.Node, retObject.Factory);
                DB2DoeFormWithControllerSupport.OpenFormAfterNodeLoaded(_sender, _uiActionEntry, new ITrl[] { retObject.Trl }, _mode);
            }
        }

        /// <summary>
        /// Worker do background jobs 
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Argument passed from RunAsyc</param>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // Argument to background task, in this case, it is DB2 trl object
            var trl = (ITrl)e.Argument;
            // Built from the same trl as in LoadForm, so it matches the dictionary key claimed
            // there.
            NodeId _cnsIdentiffier = CNSScripterAdapter.GetCnsIdentifier(trl);
            using (new BackgroundProcess(this))
            {
                _processing = true;

                ICNSNode node = null;
                Exception exception = null;
                DB2Scripter.Factory _factory = null;

                // The denial is recorded as the result's exception, so the completion handler
                // reports it and no fetch is made.
                if (_mode == null && ObjectAlterIsDenied(trl))
                {
                    exception = new SystemObjectAlterException(_cnsIdentiffier.ToString());
                }
                else
                {
                    try
                    {
                        // Each load gets its own factory, with DOE_MODE set before the node is
                        // fetched.
                        _factory = new DB2Scripter.Factory();
                        _factory.PLSettings.SetOption(ScripterOptionInd.DOE_MODE, true);
                        node = CNSScripterAdapter.GetCnsNode<CNS2Node>(trl.Connection, _cnsIdentiffier, _factory);
                    }
                    catch (Exception ex)
                    {
                        exception = ex;
                    }
                }

                object retObject = null;
                // Cancellation is checked only after the fetch returns; the result then carries a
                // null trl and discards any node or error.
                if (((BackgroundWorker)sender).CancellationPending)
                {
                    retObject = new BWReturnObject(null, _cnsIdentiffier, null, null, null);
                }
                else
                {
                    retObject = new BWReturnObject(trl, _cnsIdentiffier, node, _factory, exception);
                }

                e.Result = retObject;

                _processing = false;
            }
        }

        /// <summary>
        /// Background task description
        /// </summary>
        public string Description
        {
            get
            {
                return _taskDescription;
            }
        }

        /// <summary>
        /// You can cancel this task?
        /// </summary>
        public bool CanCancel
        {
            get
            {
                return canCancel;
            }
        }

        /// <summary>
        /// Progress steps, not used in BackgroundWorker
        /// </summary>
        public int TotalSteps
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Background task is working?
        /// </summary>
        public bool Processing
        {
            get
            {
                return _processing;
            }
        }

        /// <summary>
        /// Finished Steps, not used in BackgroundWorder
        /// </summary>
        public int FinishedSteps
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Cancel background worker
        /// </summary>
        public void Cancel()
        {
            // Takes effect once and only while the worker is busy; afterwards CanCancel reports
            // false.
            if (IsBusy && !isCanceling)
            {
                isCanceling = true;
                canCancel = false;
                // Notify the worker that a cancel has been requested.
                CancelAsync();
                _taskDescription = "Canceling " + _taskDescription;
            }
        }

        private class BWReturnObject
        {
            public readonly ITrl Trl;
            public readonly NodeId Id;
            public readonly ICNSNode Node;
            public readonly DB2Scripter.Factory Factory;
            public readonly Exception Exception;

            public BWReturnObject(ITrl trl, NodeId id, ICNSNode node, DB2Scripter.Factory factory, Exception exception)
            {
                Trl = trl;
                Id = id;
                Node = node;
                Factory = factory;
                Exception = exception;
            }
        }

        /// <summary>
        /// True for system objects of any parser type except "INDEX"; false for non-system objects
        /// and for trls that are not ObjectTrl.
        /// </summary>
        private static bool ObjectAlterIsDenied(ITrl trl)
        {
            if (trl is ObjectTrl && ((ObjectTrl)trl).SystemObject)
            {
                switch (((trl as ObjectTrl).Parser).Type)
                {
                    case "INDEX":
                        break;
                    default:	// not supposed to alter anything 
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Message names the object given at construction, through the localized format string.
        /// </summary>
        class SystemObjectAlterException : InvalidOperationException
        {
            private string objectName;

            public SystemObjectAlterException(string objectName)
            {
                this.objectName = objectName;
            }

            public override string Message
            {
                get
                {
                    return Global.GetString("Toad for DB2 does not permit you to alter system-required {0}.", objectName);
                }
            }
        }
    }

}
