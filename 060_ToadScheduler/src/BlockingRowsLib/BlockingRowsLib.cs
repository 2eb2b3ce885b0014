// ToadProcess names this namespace in a using directive and takes nothing from it: the namespace is declared so that the
// directive resolves.
namespace Toad.Scheduler.BlockingRowsLib
{
}
