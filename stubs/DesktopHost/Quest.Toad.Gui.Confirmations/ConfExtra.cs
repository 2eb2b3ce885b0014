// Stand-in for the desktop host's confirmation dialog: the extra details line shown under the message.
namespace Quest.Toad.Gui.Confirmations
{
    public partial class ConfExtra : ConfParam
    {
        public ConfExtra(string details)
        {
            Details = details;
        }

        public string Details { get; private set; }

        public override string ToString()
        {
            return Details;
        }
    }
}
