// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Gui.Confirmations;
using System.Drawing;

namespace Quest.Toad.Exceptions
{
    /// <summary>A message for the user rather than an error.</summary>
    [Serializable]
    public partial class InformationException : Exception
    {
        public const string ItIsImpalaCancel = "ItIsImpalaCancel";
        public InformationException(Confirmations confirmation, string message) : base(message) { Confirmation = confirmation; }
        public InformationException(Confirmations confirmation, Icon icon, string message) : base(message) { Confirmation = confirmation; Icon = icon; }
        public InformationException(Icon icon, string message) : base(message) { Icon = icon; }
        public InformationException(Icon icon, string message, Exception innerException) : base(message, innerException) { Icon = icon; }
        public InformationException(string message) : base(message) { }
        public Confirmations Confirmation { get; private set; }
        public Icon Icon { get; private set; }
    }
}
