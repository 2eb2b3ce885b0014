using System;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel.Loader {
	/// <summary>
	/// LoaderBase is the abstract class which declares a set of methods, which depend on the way of acquaring or presentation,
	/// and can be called by the CNS2Loader (non-abstract part) when necessary.
	/// </summary>
	public abstract class LoaderBase {

		/// <summary>
		/// Database, that is need to load to.
		/// </summary>
		protected CNS2Database Database { get; private set; }

		/// <summary>
		/// Progress alerter
		/// </summary>
		protected CNSPLProgress Progress { get; private set; }

		/// <summary>
		/// Fill the database or its limited subset
		/// </summary>
		public abstract void Fill();

		/// <summary>
		/// Limitations to the loaded dml.
		/// </summary>
		protected CNS2Loader.LimitationsPack LimitationsPack { get; private set; }

		/// <summary>
		/// Progress weights of the loading stages.
		/// </summary>
		public static double
			s_nProgressOverall = 90,
			s_nProgressReadingPath = 1,
			s_nProgressForAssembling = 20,
			s_nProgressOverallPerOneDb = s_nProgressOverall - s_nProgressForAssembling;

		/// <summary>
		/// Creates the new instance of the LoaderBase.
		/// </summary>
		protected LoaderBase(CNS2Database database, CNSPLProgress progress, CNS2Loader.LimitationsPack limitationPack) {
			Database = database;
			Progress = progress;
			LimitationsPack = limitationPack;
		}

		/// <summary>
		/// Some shortender for RootManager.
		/// </summary>
		protected ICNSRootManager RootManager {
			get { return Database.RootManager; }
		}

		/// <summary>
		/// Callback from CNS2Loader reading iterations.
		/// </summary>
		protected void ProgressCallBackRead(CNS2Loader.QueryInd indDT, CNSPLProgress plProgress) {
			try {
				if (CNS2Loader.IsReferenceQuery(indDT)) {
					// Several query kinds share the ReadTables step, and unknown kinds map to step
					// 0.
					plProgress.Refresh(PLHelper.GetResString("Loader__Read_References"), (int)SwitchDTInd(indDT));
					RootManager.PLLogger.LogInfo(PLHelper.GetResString("Log__Read_References") + indDT.ToString());
				} else {
					// The resource key is built from the enum name, so renaming a QueryInd member
					// needs a matching "Loader__Read_" and "Log__Read_" resource.
					plProgress.Refresh(PLHelper.GetResString("Loader__Read_" + indDT.ToString()), (int)SwitchDTInd(indDT));
					RootManager.PLLogger.LogInfoRes("Log__Read_" + indDT.ToString());
				}
			} catch (Exception) { }
		}
		private static ProgressSteps SwitchDTInd(CNS2Loader.QueryInd indDT) {
			switch (indDT) {
				case CNS2Loader.QueryInd.Tables:
					return ProgressSteps.ReadTables;
				case CNS2Loader.QueryInd.Views:
					return ProgressSteps.ReadViews;
				case CNS2Loader.QueryInd.Aliases:
					return ProgressSteps.ReadTables;
				case CNS2Loader.QueryInd.Indexes:
					return ProgressSteps.ReadTables;
				case CNS2Loader.QueryInd.FKeys:
					return ProgressSteps.ReadTables;
				case CNS2Loader.QueryInd.Triggers:
					return ProgressSteps.ReadTriggers;
				default:
					return 0;
			}
		}

		/// <summary>
		/// Returns node adapter by its type.
		/// </summary>
		/// <param name="node">ICNSNode</param>
		/// <returns>Node adpter or null.</returns>
		protected abstract INodeAdapter GetNodeAdapter(ICNSNode node);
	}
}
