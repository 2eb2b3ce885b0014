/*
 * Returns the current page of artifacts active for a given user, each labelled with the folder it
 * belongs to. DoProcess fetches the page and the page count. PopulateFolder then loads the
 * artifact-to-folder links and all folders and resolves each link's full path. Finally, a folder
 * label is copied onto every artifact whose database name, object name and object type match a
 * link. The Result is the report object itself, not a JSON stream.
 */
using System;
using System.Collections.Generic;
using System.Net;
using RALLEREXService.BLL.Folder;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Folder;
using RALLEREXService.Entity.Report;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Report
{
	internal class GetActiveUserArtifactsReportAction : ReportBaseAction<ActiveUserArtifactsReport>
	{
		private QueryParamsGetActiveUserArtifacts queryParams;

		[InjectionConstructor]
		public GetActiveUserArtifactsReportAction(IReportDAL reportDal) : base(reportDal)
		{
		}

		public void InitActionParameters(QueryParamsGetActiveUserArtifacts queryParams)
		{
			InitBaseActionParameters(queryParams);
			this.queryParams = queryParams;
		}

		protected override bool Validate()
		{
			// A missing username is rejected before the base checks run.
			if (string.IsNullOrEmpty(this.queryParams.Username))
			{
				throw new RALLEREXException("User's name cannot be null or empty.",
					HttpStatusCode.BadRequest);
			}
			return base.Validate();
		}

		protected override void DoProcess()
		{
			ActiveUserArtifactsReport report = new ActiveUserArtifactsReport();

			int totalPages;
			List<ActiveUserArtifact> activeUserArtifacts = GetActiveUserArtifactsList(out totalPages);
			if (activeUserArtifacts != null)
			{
				report.ActiveUserArtifacts = activeUserArtifacts;
			}
			report.Count = report.ActiveUserArtifacts.Count;
			// TotalPages is 0 when the page is empty, whatever the DAL reported.
			report.TotalPages = report.ActiveUserArtifacts.Count == 0 ? 0 : totalPages;

			List<ArtifactFolder> af = PopulateFolder();
			foreach (ActiveUserArtifact au in report.ActiveUserArtifacts)
			{
				foreach (ArtifactFolder af1 in af)
				{
					// Every link is scanned for every artifact. If several links match, the last
					// one decides the label, and an artifact with no match keeps its Folder
					// unchanged.
					if (au.DatabaseName == af1.DatabaseName &&
						au.ObjectName == af1.ObjectName &&
						au.ObjectType == af1.ObjectType)
					{
						// A deleted object takes precedence over its folder id.
						if ("1" == af1.ObjectDeleted)
						{
							au.Folder = "N/A";
						}
						else if (String.IsNullOrEmpty(af1.FolderId))
						{
							au.Folder = "No folder assigned";	
						}
						else
						{
							au.Folder = af1.FolderFullPath;
						}
					}
				}
			}

			Result = report;
		}

		private List<ArtifactFolder> PopulateFolder()
		{ 
			List<ArtifactFolder> afs = new List<ArtifactFolder>();
			List<ArtifactFolder> af = ReportDal.GetActiveUserArtifactsDataArtifactFolderList(queryParams);
			if (null != af)
			{
				afs = af;
			}

			List<FolderEntity> folders = new List<FolderEntity>();
			List<FolderEntity> allFolders = ReportDal.GetAllFoldersList();
			if (null != allFolders)
			{
				folders = allFolders;
			}

			foreach (ArtifactFolder af1 in afs)
			{
				// is top-level folder
				bool isRootFolder = false;
				string folderFullPath = string.Empty;
				int realFolderId = -1;
				// An empty FolderId marks a top-level entry and passes -1 as the id. A non-numeric
				// id makes Convert.ToInt32 throw FormatException.
				if (string.Empty == af1.FolderId)
				{
					isRootFolder = true;
				}
				else
				{
					realFolderId = Convert.ToInt32(af1.FolderId);
				}
				// The path is built into folderFullPath by reference and stored on the link, where
				// DoProcess uses it for the matching step.
				FolderUtils.GetFolderFullPathRecursive(folders, realFolderId, ref isRootFolder, ref folderFullPath);
				af1.FolderFullPath = folderFullPath;	
			}

			return afs;
		}

		private List<ActiveUserArtifact> GetActiveUserArtifactsList(out int totalPages)
		{
			totalPages = 1;

			int pageTotal = ReportDal.GetActiveUserArtifactsReportDataTotalPages(queryParams);
			totalPages = pageTotal;

			List<ActiveUserArtifact> entities = ReportDal.GetActiveUserArtifactsDataActiveUserArtifactList(queryParams);

			return entities;
		}
	}
}
