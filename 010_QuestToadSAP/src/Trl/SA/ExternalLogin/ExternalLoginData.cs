namespace Quest.Toad.SAP.Trl.SA.ExternalLogin
{
    #region ExternalLoginData
    /// <summary>
    /// Data object for the EXTERNALLOGIN OBJECT SYS.SYSEXTERNLOGIN. SA only
    /// </summary>
    public sealed class ExternalLoginData
    {
        public int ServerID { get; set; }

        public string ServerName { get; set; }

        public string ServerClass { get; set; }

        public int UserID { get; set; }

        public string UserName { get; set; }

        public string ServerLogin { get; set; }
    }
    #endregion
}
