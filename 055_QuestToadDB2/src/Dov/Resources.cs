namespace Quest.Toad.DB2.Dov
{
    /// <summary>Texts of the DB2 detail tabs.</summary>
    internal static class Resources
    {
        /// <summary>
        /// The restricted and pending states -DISPLAY DATABASE reports for z/OS objects: one line
        /// per state, its code, a tab and its description.
        /// </summary>
        public static readonly string PendingCodes =
            "ACHKP\tAuxiliary check pending\r\n" +
            "AREO*\tAdvisory reorg pending\r\n" +
            "AREOR\tPending definition changes (advisory reorg pending)\r\n" +
            "AREST\tAdvisory restart pending\r\n" +
            "AUXW\tAuxiliary warning\r\n" +
            "CHKP\tCheck pending\r\n" +
            "COPY\tCopy pending\r\n" +
            "DBETE\tDBET error\r\n" +
            "GRECP\tGroup buffer pool recovery pending\r\n" +
            "ICOPY\tInformational copy pending\r\n" +
            "LPL\tLogical page list entries\r\n" +
            "LSTOP\tLogical partition stopped\r\n" +
            "PSRBD\tPage set rebuild pending\r\n" +
            "RBDP\tRebuild pending\r\n" +
            "RBDP*\tRebuild pending (logical partition)\r\n" +
            "RECP\tRecover pending\r\n" +
            "REFP\tRefresh pending\r\n" +
            "REORP\tReorg pending\r\n" +
            "RESTP\tRestart pending\r\n" +
            "RO\tRead-only access\r\n" +
            "RW\tRead and write access\r\n" +
            "STOP\tStopped\r\n" +
            "STOPE\tStopped: invalid log RBA or LRSN\r\n" +
            "STOPP\tStop pending\r\n" +
            "UT\tUtility access only\r\n" +
            "UTRO\tUtility read-only access\r\n" +
            "UTRW\tUtility read and write access\r\n" +
            "UTUT\tUtility exclusive access\r\n" +
            "WEPR\tWrite error page range\r\n";
    }
}
