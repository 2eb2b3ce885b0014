// Stand-in for the desktop application host framework (not in the repository): its MySQL provider's table node can be dropped (the Local Storage report drops its table before writing it again).
using Quest.Toad.Trl;

namespace Quest.Toad.MySQL.Trl
{
    public partial class BaseTableTrl : ITrlDrop
    {
    }
}
