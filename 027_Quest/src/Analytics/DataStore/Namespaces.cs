// Namespaces some files import without taking anything from them; declared empty so the imports
// resolve.
namespace Quest.Analytics.DataStore.Columns { }
namespace Quest.Analytics.DataStore.Ientities { }
namespace Quest.Analytics.DataStore.StringExtension { }
namespace Quest.Analytics.Model.Configuration { }
namespace STSdb4.Storage { }
namespace STSdb4.WaterfallTree { }
