// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Dov
{
    /// <summary>A viewer laid out by its designer around a node's grid.</summary>
    public class GenericBaseViewControl : BaseGridViewControl
    {
        public ViewControlDovType DovType { get; set; }
    }
}
