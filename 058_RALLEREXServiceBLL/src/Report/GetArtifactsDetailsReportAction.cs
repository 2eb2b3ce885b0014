/*
 * Builds a paged report of artifact counts, grouped by owner and then by visibility, and returns
 * it as a JSON stream. DoProcess gets the page count and the rows from the DAL and folds each row
 * into report.Data through FillArtifactsDetails. It sets TotalPages to 0 when no owner was found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using RALLEREXService.Entity.Report;
using RALLEREXService.Common.Exception;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Report
{
	public class GetArtifactsDetailsReportAction : ReportBaseAction<Stream>
	{
		/// <summary>
		/// Set by GetArtifactsOwnerDetailsList and read afterwards in DoProcess, so the page fetch
		/// must come first.
		/// </summary>
		private int totalPages = 0;

		private QueryParamsGetArtifactsDetails queryParams;

		[InjectionConstructor]
		public GetArtifactsDetailsReportAction(IReportDAL reportDal) : base(reportDal)
		{
		}

		public void InitActionParameters(QueryParamsGetArtifactsDetails queryParams)
		{
			InitBaseActionParameters(queryParams);
			this.queryParams = queryParams;
		}

		private List<ArtifactsOwnerDetails> GetArtifactsOwnerDetailsList(string objectType)
		{
			totalPages = 1;

			int pageTotal = ReportDal.GetArtifactsDetailsReportDataTotalPages(queryParams);
			

			totalPages = pageTotal;
			List<ArtifactsOwnerDetails> entities = ReportDal.GetArtifactsDetailsReportDataArtifactsOwnerDetailsList(queryParams);
			return entities;
		}

		protected override void DoProcess()
		{
			string objectType = queryParams.ObjectType;
			ArtifactsDetailsReport report = new ArtifactsDetailsReport();
			
			List<ArtifactsOwnerDetails> sqlRowList = GetArtifactsOwnerDetailsList(objectType);
			if (sqlRowList != null)
			{
				sqlRowList.ForEach(
					x => { FillArtifactsDetails(report, x); });
			}
			report.TotalPages = report.Data.Keys.Count == 0 ? 0 : totalPages;

			string json = JsonConvert.SerializeObject(report);
			Result = new MemoryStream(Encoding.UTF8.GetBytes(json));
		}

		private void FillArtifactsDetails(ArtifactsDetailsReport report, ArtifactsOwnerDetails entity)
		{
			string owner = entity.Owner;
			string visibility = entity.Visibility;
			Int64 objectCount = entity.ObjectCount;
			string fullname = entity.Fullname;
			

			// The first row for an owner creates its entry and fixes the FullName shown; later
			// rows for that owner keep it.
			if (!report.Data.ContainsKey(owner))
			{
				ArtifactsPublisherDetails apd = new ArtifactsPublisherDetails();
				apd.Total = 0;
				apd.FullName = fullname;
				apd.Details = new Common.AjaxDictionary<string, Int64>();
				report.Data[owner] = apd;
			}
			
			ArtifactsPublisherDetails artifactsPublisherDetails = report.Data[owner];
			// Only the first row for each owner and visibility is counted; a repeated pair is
			// skipped, not added. For example, rows (alice, public, 3) and (alice, private, 2)
			// give Total 5, with Details public 3 and private 2.
			if (!artifactsPublisherDetails.Details.ContainsKey(visibility))
			{
				artifactsPublisherDetails.Total = artifactsPublisherDetails.Total + objectCount;
				artifactsPublisherDetails.Details[visibility] = objectCount;
			}
		}
	}
}
