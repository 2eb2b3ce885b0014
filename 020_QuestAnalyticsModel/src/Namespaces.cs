// The model's own sub-namespaces that files import; the types they hold stand in their own files.
namespace Quest.Analytics.Model.Auth { }
namespace Quest.Analytics.Model.Calculation { }
namespace Quest.Analytics.Model.ChartViews { }
namespace Quest.Analytics.Model.Common { }
namespace Quest.Analytics.Model.Config { }
namespace Quest.Analytics.Model.Csv { }
namespace Quest.Analytics.Model.DataObject { }
namespace Quest.Analytics.Model.DataSession.BackEnd { }
namespace Quest.Analytics.Model.FactColumnFilters { }
namespace Quest.Analytics.Model.FilterComponents { }
namespace Quest.Analytics.Model.Functions { }
namespace Quest.Analytics.Model.General { }
namespace Quest.Analytics.Model.Misc { }
namespace Quest.Analytics.Model.Rules { }
namespace Quest.Analytics.Model.Sheets { }
namespace Quest.Analytics.Common { }
namespace Quest.Analytics.Components { }
namespace Quest.Analytics.Delegate { }
namespace Quest.Analytics.Plots { }
namespace Quest.Analytics.SafeDataWrapper { }

// Namespaces some files import without taking anything from them (from the host, other parts or
// libraries not at hand); declared empty so the imports resolve.
namespace Components.StringResources { }
namespace DBSchema { }
namespace FastData.Workbench { }
namespace IMDWidgets { }
namespace MirandaLoggerSpace { }
namespace SharedKnowledge { }
namespace Spatialmap { }
namespace ToadCore.Analytics { }
namespace ToadPlugin { }
namespace Quest.Syveto.DataProviders.Utilities { }
namespace Quest.Analytics.StringResources.Constants { }
namespace Quest.Analytics.Utils.Loggging { }
namespace Quest.Analytics.Utils.Model.Excel { }
namespace Quest.Analytics.Utils.Resources { }
namespace Quest.Talsaro.Logger.Logging { }
