/*
 * Loads a GUID token from a marker file whose path comes from PathUtils, once for a single shared
 * instance created when the type is first used. The private constructor runs Initialize, which
 * reads the whole file and parses it as a GUID. HasDevSubProductToken becomes true only after
 * parsing succeeds, so a missing, unreadable or malformed file leaves the flag false and the token
 * Guid.Empty. Read and parse errors are logged and not rethrown.
 */
using System;
using System.IO;

using Quest.Reactive.Utils;

namespace Quest.Reactive
{
    public sealed class DevelopmentEnvironment
    {
        #region Class Members
        /// <summary>
        /// Static initializers run in textual order, so FLog is set before FInstance's constructor
        /// can call FLog.Error.
        /// </summary>
        private static Log FLog = Log.Get();

        private static DevelopmentEnvironment FInstance = new DevelopmentEnvironment();

        // Indicates whether this telemetry engine has a valid development subproduct token.
        private bool FHasDevSubProductToken = false;

        // Development subproduct token we should use if we have a valid one.
        private Guid FDevSubProductToken = Guid.Empty;
        #endregion

        #region Class Properties
        public bool HasDevSubProductToken => this.FHasDevSubProductToken;
        public Guid DevSubProductToken => this.FDevSubProductToken;

        public static DevelopmentEnvironment Instance
        {
            get
            {
                if (FInstance == null)
                {
                    FInstance = new DevelopmentEnvironment();
                }

                return DevelopmentEnvironment.FInstance;
            }
        }
        #endregion

        #region Constructors
        private DevelopmentEnvironment()
        {
            this.Initialize();
        }
        #endregion

        #region Initialization routines
        private void Initialize()
        {
            this.FDevSubProductToken = this.GetDevSubProductTokenFromFile();
        }

        private Guid GetDevSubProductTokenFromFile()
        {
            try
            {
                if (File.Exists(PathUtils.GetEnableDevDebugFullPath()))
                {
                    // The whole text is used as it stands, so any extra characters beyond the GUID
                    // itself make the parse below fail.
                    var lTextOrEmptyFromFile = File.ReadAllText(PathUtils.GetEnableDevDebugFullPath());

                    // Throws on text that is not a GUID; the catch then logs it and the flag stays
                    // false.
                    var lGuid = new Guid(lTextOrEmptyFromFile);
                    // Set only after the parse succeeds, so the flag never reports a token that
                    // failed to parse.
                    this.FHasDevSubProductToken = true;

                    return lGuid;
                }
            }
            catch (Exception e)
            {
                FLog.Error("Fail to parse the text in 'reactive.devtest.enable' file to GUID: " + Environment.NewLine + e.Message);
            }

            // Reached when the file is absent or when reading or parsing threw.
            return Guid.Empty;
        }
        #endregion
    }
}
