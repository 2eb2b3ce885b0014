namespace Quest.Toad.Oracle.Debugger.Exceptions
{
    /// <summary>
    /// Represents JDWP_ERR_NOT_CONNECTED error condition returned by the JDWP interface.
    /// </summary>
    internal sealed class JdwpNotConnectedException : JdwpException
    {
        /// <summary>
        /// Carries only text, so ErrorCode stays 0 and ErrorType is whatever 0 maps to in the enum.
        /// </summary>
        public JdwpNotConnectedException(string message)
            : base(message, null) {}
    }
}
