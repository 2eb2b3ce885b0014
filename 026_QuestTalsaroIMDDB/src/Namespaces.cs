// Namespaces some files import without taking anything from them; declared empty so the imports
// resolve.
namespace FastData { }
namespace Quest.Talsaro.DataStore { }
namespace Quest.Talsaro.IMDDB.AdhocMetricsManager { }
namespace Quest.Talsaro.IMDDB.Aggregation { }
namespace Quest.Talsaro.IMDDB.BaseManagers { }
namespace Quest.Talsaro.IMDDB.DataCache { }
namespace Quest.Talsaro.IMDDB.Factory { }
namespace Quest.Talsaro.IMDDB.ManageFastTable { }
namespace Quest.Talsaro.IMDDB.MDV { }
namespace Quest.Talsaro.IMDDB.Utils { }
namespace Quest.Analytics.DataStore.Imdb { }
namespace Quest.Analytics.Model.IMDB { }
namespace Quest.Analytics.Model.Impl { }
namespace Quest.Analytics.Model.PixieEnums { }
namespace Quest.Analytics.Model.Schema { }
