// Namespaces some files import without taking anything from them (the viewer's own, the host's or
// other parts' not at hand); declared empty so the imports resolve.
namespace Quest.Analytics.Application.Assignment { }
namespace Quest.Analytics.Dimensional.Providers { }
namespace Quest.Toad.Db.Advanced { }
namespace Quest.Toad.Db.CompletionProviders { }
namespace Quest.Toad.Db.TnsNames { }
namespace Quest.Toad.Dimensional.Application { }
namespace Quest.Toad.DimensionalBrowser.Extension { }
namespace Quest.Toad.DimensionalSecurity { }
namespace Quest.Toad.Export { }
namespace Quest.Toad.Generic { }
namespace Quest.Toad.IMDDB { }
namespace Quest.Toad.Parsing { }
namespace Quest.Toad.Reports { }
namespace Quest.Toad.SimplifyWorkflow { }
namespace Quest.Toad.Util.DevEx { }
