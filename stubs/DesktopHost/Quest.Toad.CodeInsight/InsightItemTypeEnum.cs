// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.CodeInsight
{
    public enum InsightItemTypeEnum { Object, Column, Keyword, Function, Variable, ExtraInformation }
}
