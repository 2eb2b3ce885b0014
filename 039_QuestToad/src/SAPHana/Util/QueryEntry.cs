namespace Quest.Toad.SAPHana.Util
{
    /// <summary>
    /// An entry in the sql.ini file.
    /// </summary>
    public sealed class QueryEntry
    {
        public string ServerName { get; set; }

        /// <summary>
        /// The numeric values follow the order of the driver names accepted in SqlInterface.
        /// </summary>
        public enum NetworkDriverEnum
        {
            NLMSNMP = 0,
            NLWNSCK = 1,
            NLNWLINK = 2,
            TCP = 3,
            SPX = 4,
        }
        public NetworkDriverEnum NetworkDriver { get; set; }

        public enum Service
        {
            Master = 0,
            Query = 1
        }
        public QueryEntry.Service ServiceType { get; set; }

        /// <summary>
        /// The server host name
        /// </summary>
        public string Host { get; set; }

        /// <summary>
        /// The port.
        /// </summary>
        public string Port { get; set; }

        /// <summary>
        /// ServerName is the display text, for example in list controls.
        /// </summary>
        public override string ToString()
        {
            return ServerName;
        }
    }
}
