// Namespaces of this plug-in that some files import but whose types are not in the repository.
namespace Quest.Toad.Postgres.Console { }
namespace Quest.Toad.Postgres.Query { }
namespace Quest.Toad.Postgres.Trl.Functions { }
namespace Quest.Toad.Postgres.Trl.UDT { }
