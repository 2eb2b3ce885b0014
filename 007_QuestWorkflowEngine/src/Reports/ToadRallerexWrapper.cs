/*
 * Forwards publishing, object-existence, notification and catalog-refresh calls to host services.
 * Publish alone carries logic: it picks a multi-output or single-action publishing engine, checks
 * a caller-owned cancel flag before and after running it, and turns error lines in the results
 * into an exception.
 */
using Quest.FastData;
using Quest.Toad.CloudDB.Publishing;
using Quest.Toad.CloudDB.Trl.Publishing;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.Notification;
using Quest.Toad.Publishing;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.WorkflowInterface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using static Quest.WorkflowEngine.Reports.ReportRallerex;

namespace Quest.WorkflowEngine.Reports
{
    /// <summary>
    /// Thin adapter that forwards workflow calls to the host application's publishing, notification
    /// and catalog services, so callers depend only on IToadRallerexWrapper.
    /// </summary>
    public class ToadRallerexWrapper : IToadRallerexWrapper
    {
        public bool ObjectExists(bool supportObjectExistanceCheck, IConnection targetConnection, PublishingAction publishingAction, string ObjectName, string defaultSchema, out bool inFolder)
        {
            return PublishingHelper.ObjectExists(supportObjectExistanceCheck, targetConnection, publishingAction, ObjectName, defaultSchema, out inFolder);
        }

        public bool PublishDataset(List<FastTable> tables, object settings, bool engineOnly = false, bool hideIndexingOptions = false, bool hideAppend = false)
        {
            return Toad.CloudDB.Publishing.PublishingWizardAero.PublishDataset(tables, settings, engineOnly, hideIndexingOptions, hideAppend);
        }

        public void DBObjectAlert(object sender, ITrl trl, ObjectActivity activity, XmlElement data)
        {
            NotificationManager.DBObjectAlert(sender, trl, activity, data);
        }


        public IConnection GetPublishConnection(string connectOptionsXml)
        {
            var connectMediator = ConnectMediator.CreateInstance(connectOptionsXml);
            var publishConnection = ConnectionFacade.GetConnection(connectMediator, true);
            return publishConnection;
        }

        /// <summary>
        /// The refetch runs on a thread-pool task, so the call returns at once; a null report trl
        /// is ignored and failures are only logged.
        /// </summary>
        public void InvalidateAndRefetchRALLEREX(ITrl reportTrl)
        {
            Task.Run(
            () =>
            {
                if (reportTrl == null) return;
                try
                {

                    RALLEREXAllObjectInfoTrl.InvalidateAndRefetch(reportTrl.Connection);
                    RALLEREXAllTagsTrl.InvalidateAndRefetch(reportTrl.Connection);
                    RALLEREXObjectSharedWithUserTrl.InvalidateAndRefetch(reportTrl);
                    RALLEREXObjectSharedWithGroupTrl.InvalidateAndRefetch(reportTrl);
                    RALLEREXObjectVisibilityInfoTrl.InvalidateAndRefetch(reportTrl);
                }
                catch (Exception ex)
                {
                    WorkflowLogging.LogError(ex);
                }
            });

        }

    
        /// <summary>
        /// Activates the object explorer only if the browser tool window is already open.
        /// </summary>
        public void FindOpenedToolWin()
        {
            if (Global.MainForm.FindOpenedToolWin(typeof(Toad.Analyst.AnalystBrowserControl)) is Toad.Analyst.AnalystBrowserControl browser)
            {
                browser.ActivateObjectExplorer();
            }
        }

        /// <summary>
        /// A one-action engine is built only to remove the object left by a previous publish.
        /// </summary>
        public void RemovePreviousObject(PublishingAction action, IConnection publishConnection)
        {
            var engine = new PublishingEngine(new List<PublishingAction> { action }, null, string.Empty, publishConnection);
            engine.RemovePreviousObject(action, true);
        }

        /// <summary>
        /// The multi-output engine is used only when no output index is given and the step has more
        /// than one output; otherwise a single action from the callback runs on the step's
        /// connection and last schema, which requires stepWorkflow to be a Step. The ref cancel
        /// flag is read before and after Start, and a set flag returns false.
        /// </summary>
        public bool Publish(CreateNewPublishingActionCallback createNewPublAct, int? multipleOutputIndex, IStepWorkflow stepWorkflow, MultiDatasetPublishingOptions publishOptions, IConnection publishConnection, ref bool cancel)
        {
            var outputList = multipleOutputIndex.HasValue || stepWorkflow.AvailableOutputs.Count <= 1 ? null :
                stepWorkflow.AvailableOutputs.ToList();

            PublishingEngine engine;
            if (outputList != null && outputList.Count > 1)
            {
                engine = publishOptions.CreatePublishingEngine(publishOptions.ContainersList, outputList, publishConnection);
            }
            else
            {
                engine = new PublishingEngine(new List<PublishingAction> { createNewPublAct(publishOptions, publishConnection) },
                ((Step)stepWorkflow).StepConnection, ((Step)stepWorkflow).StepConnection.LastSchema, publishConnection);
            }

            if (cancel)
            {
                return false;
            }

            if (engine == null)
            {
                throw new BaseException("Unable to instantiate publishing engine.");
            }

            engine.HidePopups = true;
            engine.Start(false);

            if (cancel)
            {
                return false;
            }

            // The thrown message is the results text with "Error:" removed and trimmed.
            if (!string.IsNullOrEmpty(engine.PublishingResults) && PublishingEngineResultsContainError(engine))
            {
                throw new BaseException(engine.PublishingResults.Replace("Error:", string.Empty).Trim());
            }

            return true;
        }

        /// <summary>
        /// Implements a DATASET trl for the destination schema and object name; publishConnection
        /// must be a Connection.
        /// </summary>
        public ITrl ImplementTrl(IConnection publishConnection, MultiDatasetPublishingOptions publishOptions)
        {
            return ((Connection)publishConnection).Scheme.ImplementTrl("DATASET", publishOptions.DestinationSchema, publishOptions.ObjectName, "", "", publishConnection);
        }

        /// <summary>
        /// Counts as an error if nothing finished, or if any non-empty CRLF-separated line,
        /// uppercased, contains ERROR without SUCCESS; e.g. "Error: table exists" counts, while
        /// "SUCCESS with error" does not.
        /// </summary>
        private static bool PublishingEngineResultsContainError(PublishingEngine engine)
        {
            return engine.FinishedSteps == 0 //if no objects were published.
                || engine.PublishingResults.ToUpper().Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries)
                                        .Any(r => r.Contains("ERROR") && !r.Contains("SUCCESS"));
        }
    }
}
