// Stand-in for the desktop program's user-facing error (Quest.Toad.Exceptions, not here): one with its
// confirmation, icon, message and the exception behind it.
using System;
using System.Drawing;
using Quest.Toad.Gui.Confirmations;

namespace Quest.Toad.Exceptions
{
    public partial class InformationException
    {
        public InformationException(Confirmations confirmation, Icon icon, string message, Exception innerException)
            : base(message, innerException)
        {
            Confirmation = confirmation;
            Icon = icon;
        }
    }
}
