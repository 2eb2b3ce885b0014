/*
 * Builds a LicenseList from the license rows the DAL returns with UseSpecialUser set. It copies
 * the row count into Count, so callers receive both the items and their number in one object. The
 * action takes no parameters, and its Validate accepts every request.
 */
using RALLEREXService.Entity.License;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.License
{
    /// <summary>
    /// Fetch hub license list from database.
    /// </summary>
    public class ListLicensesAction : BaseAction<LicenseList>
    {
        private ILicenseDAL LicenseDAL { get; set; }

        [InjectionConstructor]
        public ListLicensesAction(ILicenseDAL licenseDAL)
        {
            LicenseDAL = licenseDAL;
        }

        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            Result = new LicenseList();
            LicenseDAL.UseSpecialUser = true;
            Result.Licenses = LicenseDAL.FetchLicenseList();
            Result.Count = Result.Licenses.Count;
        }
    }
}
