/*
 * Reports the outcome of a login and of a version check. Both start with empty strings, and Error,
 * Success and Wait only switch State to a fixed constant, so a caller sets ErrorMessage and the
 * version strings separately.
 */
namespace RALLEREX.Web.Model
{
    public class LoginResultModel
    {
        public const string STATE_ERROR = "error";
        public const string STATE_SUCCESS = "success";

        public string State { get; set; }
        public string ErrorMessage { get; set; }

        public LoginResultModel()
        {
            this.State = string.Empty;
            this.ErrorMessage = string.Empty;
        }

        public void Error()
        {
            this.State = LoginResultModel.STATE_ERROR;
        }

        public void Success()
        {
            this.State = LoginResultModel.STATE_SUCCESS;
        }
    }

    public class CheckVersionResultModel : LoginResultModel
    {
        /// <summary>
        /// A third state next to error and success; only CheckVersionResultModel can set it.
        /// </summary>
        public const string STATE_WAIT = "wait";

        public string RallerexVersion { get; set; }
        public string WebVersion { get; set; }
        public string MinRallerexVersion { get; set; }
        public string MajorMinorVersion { get; set; }

        public CheckVersionResultModel() : base()
        {
            this.RallerexVersion = string.Empty;
            this.WebVersion = string.Empty;
            this.MinRallerexVersion = string.Empty;
            this.MajorMinorVersion = string.Empty;
        }

        public void Wait()
        {
            this.State = CheckVersionResultModel.STATE_WAIT;
        }
    }
}
