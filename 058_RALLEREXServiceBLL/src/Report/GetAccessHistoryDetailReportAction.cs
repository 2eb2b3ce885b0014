/*
 * Builds a paged access-history detail report as a JSON stream, with each row's folder id resolved
 * to the folder's full path. DoProcess first turns the DAL's flat folder list into an id-to-path
 * map. It then fetches the current page of rows, fills each row's Folder from that map and adds
 * the total page count. Validate runs the base checks before it checks the shape of AccessTime.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using RALLEREXService.BLL.Folder;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Folder;
using RALLEREXService.Entity.Report;
using RALLEREXService.IBLL;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Report
{
	internal class GetAccessHistoryDetailReportAction : ReportBaseAction<Stream>
	{
		private QueryParamsGetAccessHistoryDetail queryParams;

		[InjectionConstructor]
		public GetAccessHistoryDetailReportAction(IReportDAL reportDal) : base(reportDal)
		{
		}

		public void InitActionParameters(QueryParamsGetAccessHistoryDetail queryParams)
		{
			InitBaseActionParameters(queryParams);
			this.queryParams = queryParams;
		}

		protected override bool Validate()
		{
			if (!base.Validate())
			{
				return false;
			}
			string paramDate = this.queryParams.AccessTime;
			// Accepts a year, a year and month, or a full date, each of which must match the whole
			// value: 2024, 2024-05 and 2024-05-01 pass, but 2024-5 does not.
			if (!string.IsNullOrEmpty(paramDate) && !Regex.IsMatch(paramDate.Trim(), @"^\d{4}$|^\d{4}-\d{2}$|^\d{4}-\d{2}-\d{2}$"))
			{
				throw new RALLEREXException("The date parameter has an invalid format. Only ISO 8601 UTC date are accepted: YYYY-MM-DD.",
					HttpStatusCode.BadRequest);
			}
			return true;
		}

		private void FillFolder(Dictionary<int, string> folders, AccessHistory entity)
		{
			// A FolderId of 0 means no folder and leaves Folder unset. Any other id that is
			// missing from the map makes the indexer throw KeyNotFoundException.
			if (entity.FolderId != 0)
			{
				entity.Folder = folders[entity.FolderId];
			}
		}

		protected override void DoProcess()
		{
			AccessHistoryDetailReport report = new AccessHistoryDetailReport();
			List<AccessHistory> details = new List<AccessHistory>();
			report.Detail = details;

			Dictionary<int, string> folders = GetAllFolders();

			List<AccessHistory> sqlRowList = this.ReportDal.GetAccessHistoryDetailReportDataAccessHistoryList(queryParams);
			if (sqlRowList != null)
			{
				sqlRowList.ForEach(x => { FillFolder(folders, x); });
				report.Detail = sqlRowList;
			}

			int totalPages = this.ReportDal.GetAccessHistoryDetailReportDataTotalPages(queryParams);
			// When there are no rows, the page count is reported as 0 whatever the DAL returned.
			report.TotalPages = report.Detail.Count == 0 ? 0 : totalPages;

			string json = JsonConvert.SerializeObject(report);
			Result = new MemoryStream(Encoding.UTF8.GetBytes(json));
		}

		private Dictionary<int, string> GetAllFolders()
		{
			Dictionary<int, string> fullPathMap = new Dictionary<int, string>();

			Dictionary<int, FolderEntity> allFolders = new Dictionary<int, FolderEntity>();
			List<FolderEntity> allFoldersList = this.ReportDal.GetAllFoldersList();
			if (allFoldersList != null)
			{
				// Dictionary.Add throws if the DAL returns two folders with the same id.
				allFoldersList.ForEach(x => { FillFolder(x, allFolders); });
			}
			foreach (KeyValuePair<int,FolderEntity> pair in allFolders)
			{
				// Only entries already in fullPathMap are reused. Parents resolved during the
				// recursion are not stored, so each one is rebuilt again when its own turn in the
				// loop comes.
				fullPathMap.Add(pair.Key, RecursiveBuildParentPath(pair.Value, fullPathMap, allFolders));
			}
			return fullPathMap;
		}

		private void FillFolder(FolderEntity folder, Dictionary<int, FolderEntity> allFolders)
		{
			allFolders.Add(folder.FolderId, folder);
		}

		private string RecursiveBuildParentPath(FolderEntity folder, Dictionary<int, string> fullPathMap, Dictionary<int,FolderEntity> allFolders)
		{
			// Prepends each ancestor's path until a FolderParent of -1 ends the chain. For
			// example, folder 3 named B under root folder 1 named A gives "/A" + "/B" = "/A/B".
			string parentPath = "/" + folder.FolderName;
			if (folder.FolderParent != -1)
			{
				int pf = folder.FolderParent;
				string pp;
				if (fullPathMap.ContainsKey(pf))
				{
					pp = fullPathMap[pf];
				}
				else
				{
					FolderEntity parentFolder = allFolders[pf];
					pp = RecursiveBuildParentPath(parentFolder, fullPathMap, allFolders);
				}
				parentPath = pp + parentPath;
			} 
			
			return parentPath;
		}
	}
}
