/*
 * Lists artifact exceptions for a comma-separated set of artifact types. Validate splits the
 * requested types and checks each one against a fixed list. DoProcess then runs one DAL query per
 * requested type and stores it in the matching list of the result. The action works on the whole
 * set rather than on one artifact key, so it derives from BaseAction.
 */
using RALLEREXService.Entity.Artifact;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using ToadBIIdentityService;
using RALLEREXService.IDAL;

using Unity.Attributes;
using Unity;


namespace RALLEREXService.BLL.Artifact
{
    class ListArtifactExceptionsAction : BaseAction<ListArtifactExceptionResult>
    {
        private ListArtifactExceptionResult result;

        /// <summary>
        /// Set only by Validate; if DoProcess runs without it, the result comes back with no lists
        /// filled.
        /// </summary>
        private string[] objectTypes;

        private GetArtifactExceptionStatusListParams queryParams;

        /// <summary>
        /// Shared by all instances and used for a case-sensitive membership test in Validate.
        /// </summary>
        private static readonly ICollection<string> SupportedTypes = new List<string> { "SNAPSHOT", "SCRIPT", "WORKBOOK","VIEW" };

        private IUserDAL UserDal { get; set; }

        private IArtifactDAL ArtifactDal { get; set; }

        [InjectionConstructor]
        public ListArtifactExceptionsAction(IUserContext userContext, IUserDAL userDal, IArtifactDAL artifactDal)
        {
            this.UserDal = userDal;
            this.ArtifactDal = artifactDal;
            this.LoginUserContext = userContext;
        }

        public void InitActionParameters(GetArtifactExceptionStatusListParams queryParams)
        {
            this.queryParams = queryParams;
        }

        protected override void DoProcess()
        {
            result = new ListArtifactExceptionResult();
            // Guards against DoProcess running before Validate has split the types.
            if (objectTypes != null)
            {
                foreach (string type in objectTypes)
                {
                    // Repeating a type runs its query again and overwrites the same list; SCRIPT
                    // and WORKBOOK both fill AutomationExceptionList.
                    if ("SNAPSHOT".EqualsIgnoreCase(type))
                    {
                        GetSnapshotExceptions();
                    }
                    else if ("SCRIPT".EqualsIgnoreCase(type) || "WORKBOOK".EqualsIgnoreCase(type))
                    {
                        GetAutomationScriptExceptions();
                    }
                    else if("VIEW".EqualsIgnoreCase(type))
                    {
                        GetViewExceptions();
                    }
                }
            }

            Result = result;
        }


        private void GetAutomationScriptExceptions()
        {
            List<ArtifactException> automationExceptionList = new List<ArtifactException>();
            var found = ArtifactDal.GetAutomationScriptExceptions();
            // Each getter replaces a null DAL result with an empty list, so every requested list
            // is non-null.
            if (found != null)
            {
                automationExceptionList = found;
            }
            result.AutomationExceptionList = automationExceptionList;
        }

        private void GetSnapshotExceptions()
        {
            List<ArtifactException> snapshotExceptions = new List<ArtifactException>();
            var found = ArtifactDal.GetSnapshotExceptions();
            if (found != null)
            {
                snapshotExceptions = found;
            }
            result.SnapshotExceptionList = snapshotExceptions;
        }



        private void GetViewExceptions()
        {
            List<ArtifactException> viewExceptions = new List<ArtifactException>();
            var found = ArtifactDal.GetViewExceptions();
            if(found != null)
            {
                viewExceptions = found;
            }
            result.ViewExceptionList = viewExceptions;
        }


        protected override bool Validate()
        {
            // queryParams must have been set by InitActionParameters, or reading ObjectTypes here
            // throws.
            string objectTypes = queryParams.ObjectTypes;
            if (string.IsNullOrEmpty(objectTypes))
            {
                throw new RALLEREXException("Artifact types of exception list can't be null.", HttpStatusCode.BadRequest);
            }
            // The parts are not trimmed, so "SNAPSHOT, VIEW" yields " VIEW", which fails the check
            // below.
            this.objectTypes = objectTypes.Split(',');

            foreach (var t in this.objectTypes)
            {
                // The match is exact and case-sensitive: "snapshot" is rejected here even though
                // DoProcess compares types ignoring case.
                if (!SupportedTypes.Contains(t))
                {
                    throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "Artifact type '{0}' is not support for this service.", t), System.Net.HttpStatusCode.BadRequest);
                }
            }

            return true;
        }
    }
}
