namespace Quest.DataCompare.PL
{
    /// <summary>How to reach a compared server.</summary>
    public class ConnectParams
    {
        public ConnectParams()
        {
            TimeOut = 30;
        }

        public string DataSource { get; set; }
        public string Port { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public string CurrentDB { get; set; }
        public string CharSet { get; set; }
        /// <summary>Seconds to wait for the connection.</summary>
        public int TimeOut { get; set; }
        /// <summary>The desktop connection's saved options (its mediator XML), when the compare starts from one.</summary>
        public string OriginalMediatorXML { get; set; }
    }
}
