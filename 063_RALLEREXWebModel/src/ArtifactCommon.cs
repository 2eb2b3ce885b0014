// Namespace the artifact models import; its types are not used by this part.
namespace RALLEREX.Artifact.Common
{
}
