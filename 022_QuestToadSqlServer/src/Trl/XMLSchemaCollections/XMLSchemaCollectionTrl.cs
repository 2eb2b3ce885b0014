/*
 * Builds the node of one XML schema collection. Its location is built from connection, database,
 * owner and name under the type XMLSCHEMACOLLECTION.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl.XMLSchemaCollections
{
    /// <summary>The node of an XML schema collection (TRL type XMLSCHEMACOLLECTION).</summary>
    public class XMLSchemaCollectionTrl : SqlObjectTrl
    {
        public const string TrlType = "XMLSCHEMACOLLECTION";

        public XMLSchemaCollectionTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
        }

        public static XMLSchemaCollectionTrl GetTrl(IConnection conn, string database, string owner, string name)
        {
            // The literal matches TrlType, so locations built here agree with lists that use the
            // constant.
            return new XMLSchemaCollectionTrl(GetObjectTrlLocation(conn, "XMLSCHEMACOLLECTION", database, owner, name), conn);
        }
    }
}
