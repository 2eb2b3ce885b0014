/*
 * Declares the publishing operations a Rallerex wrapper supplies: checking whether a target object
 * exists, publishing datasets, raising object alerts, getting a publish connection from XML
 * options, removing earlier objects, and building and refreshing report TRLs.
 */
using Quest.Toad.Db;
using Quest.Toad.Publishing;
using Quest.WorkflowInterface;
using System.Collections.Generic;
using System.Xml;

namespace Quest.WorkflowEngine.Reports
{
	public interface IToadRallerexWrapper
	{
		/// <summary>
		/// inFolder is an extra result returned beside the existence flag.
		/// </summary>
		bool ObjectExists(bool supportObjectExistanceCheck, IConnection targetConnection, PublishingAction publishingAction, string ObjectName, string defaultSchema, out bool inFolder);

		/// <summary>
		/// The three trailing flags default to false, so callers may pass only the tables and
		/// settings.
		/// </summary>
		bool PublishDataset(List<Quest.FastData.FastTable> tables, object settings,
			bool engineOnly = false, bool hideIndexingOptions = false, bool hideAppend = false);

		void DBObjectAlert(object sender, Quest.Toad.Trl.ITrl trl, Quest.Toad.Notification.ObjectActivity activity, XmlElement data = null);

		IConnection GetPublishConnection(string connectOptionsXml);

		void InvalidateAndRefetchRALLEREX(Quest.Toad.Trl.ITrl reportTrl);

		void FindOpenedToolWin();

		void RemovePreviousObject(PublishingAction action, IConnection publishConnection);

		/// <summary>
		/// cancel is passed by ref, so the implementation can report a cancellation back to the
		/// caller through the same variable.
		/// </summary>
		bool Publish(ReportRallerex.CreateNewPublishingActionCallback createNewPublAct, int? multipleOutputIndex, IStepWorkflow stepWorkflow, MultiDatasetPublishingOptions publishOptions, IConnection publishConnection, ref bool cancel);

		Quest.Toad.Trl.ITrl ImplementTrl(IConnection publishConnection, MultiDatasetPublishingOptions publishOptions);
	}
}
