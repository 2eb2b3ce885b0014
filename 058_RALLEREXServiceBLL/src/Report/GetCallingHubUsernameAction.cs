/*
 * Looks up the calling-hub username for a given username through the report DAL, with no
 * validation. The DAL's string becomes Result unchanged.
 */
using Unity.Attributes;
using RALLEREXService.IDAL;

namespace RALLEREXService.BLL.Report
{
    class GetCallingHubUsernameAction : BaseAction<string>
    {
        private IReportDAL ReportDal { get; set; }
        /// <summary>
        /// Defaults to empty, so processing without InitActionParameters queries with an empty
        /// string.
        /// </summary>
        private string username = string.Empty;

        [InjectionConstructor]
        public GetCallingHubUsernameAction(IReportDAL reportDal) { this.ReportDal = reportDal; }

        public void InitActionParameters(string username)
        {
            this.username = username;
        }

        protected override bool Validate()
        {
            return true;
        }
        protected override void DoProcess()
        {
            var callingHubUsername = this.ReportDal.GetCallingHubUsername(this.username);
            Result = callingHubUsername;
        }
    }
}
