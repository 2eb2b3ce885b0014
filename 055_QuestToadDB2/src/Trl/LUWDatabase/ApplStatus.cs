/*
 * Turns a snapshot's numeric application status, given as text, into a readable caption using a
 * fixed table of codes 1 to 27, and passes the caption through Global.GetString before returning
 * it.
 */
using System.Collections.Generic;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.LUWDatabase
{
    /// <summary>
    /// The application status of a snapshot (the appl_status monitor element), in words.
    /// </summary>
    public static class ApplStatus
    {
        /// <summary>
        /// Keys are the status codes. A code not in this table, such as 0 or 28, falls through and
        /// the input comes back unchanged.
        /// </summary>
        private static readonly Dictionary<int, string> captions = new Dictionary<int, string>
        {
            { 1, "Connect Pending" },
            { 2, "Connect Completed" },
            { 3, "UOW Executing" },
            { 4, "UOW Waiting" },
            { 5, "Lock-wait" },
            { 6, "Commit Active" },
            { 7, "Rollback Active" },
            { 8, "Recompiling" },
            { 9, "Compiling" },
            { 10, "Request Interrupted" },
            { 11, "Disconnect Pending" },
            { 12, "Prepared Transaction" },
            { 13, "Heuristically Committed" },
            { 14, "Heuristically Rolled Back" },
            { 15, "Transaction Ended" },
            { 16, "Creating Database" },
            { 17, "Restarting Database" },
            { 18, "Restoring Database" },
            { 19, "Performing a Backup" },
            { 20, "Performing a Fast Load" },
            { 21, "Performing a Fast Unload" },
            { 22, "Wait to Disable Tablespace" },
            { 23, "Quiescing a Tablespace" },
            { 24, "Waiting for Remote Node" },
            { 25, "Pending Remote Request" },
            { 26, "Decoupled from Agent" },
            { 27, "Rollback to Savepoint" }
        };

        /// <summary>The caption of a status value; a value not known is returned as it is.</summary>
        public static string GetApplStatusCaption(string input)
        {
            int status;
            string caption;
            // Null input is returned as it is. Other text is trimmed before parsing, so " 5 "
            // gives the caption for "Lock-wait", while "abc" or "99" come back untouched.
            if (input != null && int.TryParse(input.Trim(), out status) && captions.TryGetValue(status, out caption))
                return Global.GetString(caption);
            return input;
        }
    }
}
