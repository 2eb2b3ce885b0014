// Namespaces the ODBC plug-in's files import whose classes are not part of this plug-in (kept so the imports stand).
namespace Quest.Toad.Odbc.Scheme.CatalogList { }
namespace Quest.Toad.Odbc.Scheme.DatabaseList { }
namespace Quest.Toad.Odbc.Scheme.Indexes { }
namespace Quest.Toad.Odbc.Scheme.ObjectSource { }
namespace Quest.Toad.Odbc.Scheme.OwnerList { }
namespace Quest.Toad.Odbc.Errors { }
