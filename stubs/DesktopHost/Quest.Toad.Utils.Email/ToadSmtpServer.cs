// Stand-in for the desktop host's SMTP server settings.
namespace Quest.Toad.Utils.Email
{
    public partial class ToadSmtpServer
    {
        public ToadSmtpServer() : this("localhost") { }

        public ToadSmtpServer(string name)
        {
            Name = name;
            Port = 25;
            SslMode = SslStartupMode.Manual;
        }

        public string Name { get; set; }
        public int Port { get; set; }
        public string AccountName { get; set; }
        public string Password { get; set; }
        public ExtendedSmtpOptions SmtpOptions { get; set; }
        public AuthenticationMethods AuthMethods { get; set; }
        public AuthenticationOptions AuthOptions { get; set; }
        public SslStartupMode SslMode { get; set; }
    }
}
