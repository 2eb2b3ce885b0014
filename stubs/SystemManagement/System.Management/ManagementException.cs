// Stand-in for WMI's System.Management.ManagementException.
using System;

namespace System.Management
{
    /// <summary>
    /// Lacks WMI's ErrorCode property.
    /// </summary>
    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message)
        {
        }
    }
}
