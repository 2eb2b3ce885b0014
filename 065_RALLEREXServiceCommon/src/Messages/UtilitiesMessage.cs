/*
 * Holds fixed error text for when the server is not joined to a domain; neither string takes
 * arguments.
 */
namespace RALLEREXService.Common.Messages
{
    public static class UtilitiesMessage
    {
        public const string SERVER_NOT_ON_ANY_DOMAIN = "This Intelligence Central server is not on any domain. Join this server to an appropriate domain to enable authentication with Active Directory credentials.";

        public const string SERVER_NOT_JOIN_DOMAIN = "Computer is not joined to any domain.";
    }
}
