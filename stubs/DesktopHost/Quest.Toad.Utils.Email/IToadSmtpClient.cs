// Stand-in for the desktop host's e-mail client (Quest.Toad.Utils.Email): only the members the parts call.
namespace Quest.Toad.Utils.Email
{
    public partial interface IToadSmtpClient
    {
        ToadMailMessage Message { get; set; }
        void Autodetect();
        void Add(ToadSmtpServer server);
        void Send();
    }
}
