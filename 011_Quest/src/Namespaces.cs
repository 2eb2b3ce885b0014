// Namespaces some files import without taking anything from them; declared empty so the imports
// resolve.
namespace Quest.Analytics.Application.Connectors.Excel365 { }
namespace Quest.Analytics.Application.Task.MemoryViews { }
namespace Quest.Analytics.Data { }
namespace Quest.Analytics.Geography { }
namespace Quest.Analytics.Model.Connectors { }
namespace Quest.Analytics.Model.IMDBServices { }
