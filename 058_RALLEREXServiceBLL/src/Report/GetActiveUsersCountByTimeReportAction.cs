/*
 * Returns the count of active users for the query's time window as a UsersCount, taken from a
 * single DAL call; validation is left to the base class.
 */
using RALLEREXService.Entity.Report;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Report
{
	internal class GetActiveUsersCountByTimeReportAction : ReportBaseAction<UsersCount>
	{
		private QueryParamsGetActiveUsersCountByTime queryParams;

		[InjectionConstructor]
		public GetActiveUsersCountByTimeReportAction(IReportDAL reportDal) : base(reportDal)
		{
		}

		public void InitActionParameters(QueryParamsGetActiveUsersCountByTime queryParams)
		{
			// Must run before DoProcess, which hands the stored queryParams to the DAL.
			InitBaseActionParameters(queryParams);
			this.queryParams = queryParams;
		}

		protected override bool Validate()
		{
			return base.Validate();
		}

		protected override void DoProcess()
		{
			UsersCount usersCount = new UsersCount();
			usersCount.Count = ReportDal.GetActiveUsersCountByTimeReportDataCount(queryParams);
			Result = usersCount;
		}
	}
}
