/*
 * Builds the server version response from the stored server properties. It holds a fixed API
 * version "1", the build platform, the build time in UTC, and the build version split into
 * numbers.
 */
using Unity.Attributes;
using RALLEREXService.Entity.Version;
using RALLEREXService.IDAL;

namespace RALLEREXService.BLL.Version
{
    public class GetVersionAction : BaseAction<GetVersionResponse>
    {
        protected IVersionDAL VersionDal { get; set; }

        [InjectionConstructor]
        public GetVersionAction(IVersionDAL versionDal)
        {
            VersionDal = versionDal;
        }

        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            var serverProps = VersionDal.LoadServerProperties();

            this.Result = new GetVersionResponse() { APIVersion = "1" };
            this.Result.BuildPlatform = serverProps.BuildPlatform;
            // The build time is converted to UTC and written in ISO 8601 form with a literal Z
            // suffix.
            this.Result.BuildTimestamp = serverProps.BuildTimestamp.ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'");

            int vMajor = 0, vMinor = 0, vSP = 0, vBuild = 0;
            try
            {
                string[] versions = serverProps.BuildVersion.Split('.');
                vMajor = System.Int32.Parse(versions[0]);
                vMinor = System.Int32.Parse(versions[1]);
                vSP = System.Int32.Parse(versions[2]);
                vBuild = System.Int32.Parse(versions[versions.Length - 1]);
            }
            catch (System.Exception) { }
            this.Result.RALLEREXVersion = new RALLEREXVersionData() { Major = vMajor, Minor = vMinor, Revision = vSP, Build = vBuild, VersionString = serverProps.BuildVersion };
        }
    }
}
