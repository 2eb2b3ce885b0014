using System.Data;

namespace Quest.Toad.DB2
{
    public sealed partial class DB2ToadConnection
    {
        /// <summary>
        /// Puts the command in the transaction open on its session (none when the session has no
        /// open transaction), so it sees and joins the work not yet committed.
        /// </summary>
        public void ForceAttachTransaction(IDbCommand command)
        {
            command.Transaction = GetExistingTransaction(command.Connection);
        }
    }
}
