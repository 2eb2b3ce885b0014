using System;
using System.Xml.Serialization;


namespace Quest.Toad.DB2.SQLOptimizer
{
    /// <summary>
    /// The request handed to SQL Optimizer for DB2 LUW (written as XML): who calls, what to do,
    /// the connection to use and the SQL text.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType=true)]
    [XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class Command {

        [XmlElementAttribute("Connection")]
        public Connection Connection { get; set; }

        public string SQLText { get; set; }

        public string CallFrom { get; set; }

        [XmlAttributeAttribute()]
        public string Caller { get; set; }

        [XmlAttributeAttribute()]
        public CommandAction Action { get; set; }
    }

    /// <summary>
    /// The connection part of a SQL Optimizer request: the database alias, the user and the
    /// password (protected for the user), the schema and the DB2 client copy to use.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType=true)]
    public partial class Connection {

        public string UserName { get; set; }

        public string Password { get; set; }

        public string DbAlias { get; set; }

        public string DB2Client { get; set; }

        public string ClientPath { get; set; }

        public string SetSchema { get; set; }
    }
}
