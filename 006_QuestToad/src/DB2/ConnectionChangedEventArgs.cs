/*
 * Event data whose read-only flag, fixed at construction, says whether the connection is valid.
 */
using System;

namespace Quest.Toad.DB2
{
    public class ConnectionChangedEventArgs : EventArgs
    {
        public ConnectionChangedEventArgs(bool isValid)
        {
            IsValid = isValid;
        }

        public bool IsValid { get; private set; }
    }
}
