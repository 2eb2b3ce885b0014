// Namespaces the controllers and the compiled views import; their types are not used by this part.
namespace RALLEREX.Web.Data.ClusterDB
{
}

namespace Quest.Reactive.ReactiveResult.Wrapper
{
}

namespace Quest.Reactive.ReactiveActionResult.Wrapper
{
}

namespace RALLEREX.Common
{
}

namespace RALLEREX.ViewModels.SettingServer
{
}

namespace RALLEREX.ViewModels.RALLEREXEntities
{
}

namespace RALLEREX.ViewModels.RALLEREXEnums
{
}

namespace RALLEREX.ViewModels.User
{
}

namespace RALLEREX.ViewModels.Email
{
}

namespace RALLEREX.ViewModels.HealthCheck
{
}

namespace RALLEREX.ViewModels.Artifacts
{
}
