// Stand-in for the desktop host's mail address.
namespace Quest.Toad.Utils.Email
{
    public class ToadEmailAddress
    {
        public string AsString { get; set; }
    }
}
