namespace Quest.Toad.Oracle.Debugger.Exceptions
{
    /// <summary>
    /// Represents JDWP_ERR_NO_CURRENT_FRAME error condition returned by the JDWP interface or a result of incorrect state.
    /// </summary>
    internal sealed class JdwpNullStateException : JdwpException
    {
        /// <summary>
        /// Also used when the client's own state is wrong, not only when the VM reports no current
        /// frame. ErrorCode stays 0.
        /// </summary>
        public JdwpNullStateException(string message)
            : base(message, null) { }
    }
}
