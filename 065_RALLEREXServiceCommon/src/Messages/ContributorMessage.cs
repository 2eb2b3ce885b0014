/*
 * Holds contributor error message templates whose {0} and {1} placeholders are filled by string
 * formatting.
 */
namespace RALLEREXService.Common.Messages
{
    public class ContributorMessage
    {
        public const string CONTRIBUTOR_NOT_FOUND = "Contributor '{0}' has not been registered yet";
        public const string ARTIFACT_TYPE_ALREADY_REGISTERED = "Artifact type '{0}' is already registered by contributor '{1}'";
    }
}
