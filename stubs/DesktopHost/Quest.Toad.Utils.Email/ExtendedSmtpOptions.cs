// Stand-in for the desktop host's SMTP options.
using System;

namespace Quest.Toad.Utils.Email
{
    [Flags]
    public enum ExtendedSmtpOptions
    {
        None = 0,
        NoSendEHLO = 1,
        NoChunking = 2,
        NoPipelining = 4
    }
}
