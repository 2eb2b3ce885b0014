// The namespace of the identity service's version 1 contracts, named by the BLL's script
// execution classes; the automation service contract they call lives in the BLL itself.
namespace ToadBIIdentityService.Contract.v1
{
	internal static class NamespaceMarker { }
}
