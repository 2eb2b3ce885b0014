// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Filter
{
    public enum NumberFilterOperator { None, Equal, NotEqual, Less, LessOrEqual, Greater, GreaterOrEqual, Between }
}
