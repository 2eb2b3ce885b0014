/*
 * Base for database object wrappers: both constructors start with IsValid true, the second also
 * storing the connection, and every property is excluded from XML.
 */
using System.Xml.Serialization;
using Quest.Toad.Db;


namespace Quest.Toad.DB2.DB
{
    public class DBObject
    {
        public DBObject()
        {
            IsValid = true;
        }

        public DBObject(IConnection connection)
        {
            IsValid = true;
            Connection = connection;
        }

        [XmlIgnore]
        public bool IsValid { get; set; }

        [XmlIgnore]
        public string ObjectName { get; set; }

        [XmlIgnore]
        public string ObjectSchema { get; set; }

        [XmlIgnore]
        public IConnection Connection { get; set; }
    }
}
