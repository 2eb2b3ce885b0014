/*
 * Models DB2 row permissions as mask/permission nodes of item type Permission, with UDB and z/OS
 * variants. The UDB variant can also list the identifiers used in its expression by parsing that
 * expression as SQL.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using DorleRia.Schema.Common;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.QP5;

namespace DorleRia.Schema.DB2.DBModel
{
	[DataContract]
	public class CNS2RowPermission : CNS2MaskPermission
    {
        public override SQLObject ItemType
        {
            get { return SQLObject.Permission; }
        }
    }

    public class CNS2RowPermission_UDB : CNS2RowPermission
    {
        [PropertyCompare] 
        public override DBInd DBType
        {
            get { return DBInd.UDB; }
        }


        /// <summary>
        /// Wraps the expression in "SELECT 1 FROM DUMMY WHERE ..." so the parser sees a full DB2
        /// version 11 statement. It reads the token XML of the first piece of the last chunk and
        /// collects each token whose cat attribute is identifier, in any letter case. Tokens
        /// spelled exactly DUMMY are skipped, duplicates are kept, and a chunk with no pieces gives
        /// an empty list.
        /// </summary>
        internal List<string> GetExpressionIdentifiers()
        {
            var result = new List<string>();

            string attrbibyteExpr = string.Format("SELECT 1 FROM DUMMY WHERE {0}", Experession);
            using (Shell parser = new Shell(Language.SQL))
            {
                parser.SetParseInfoVersion(ParseInfoVersion.DB2_V11);
                // Last() throws InvalidOperationException if the parser yields no chunks.
                using (var chunk = parser.Chunks(attrbibyteExpr).Cast<Chunk>().Last())
                {
                    var firstPiece = chunk.Pieces.FirstOrDefault();
                    if (firstPiece != null)
                    {
                        var parseInfo = firstPiece.ParseInfo(ParseInfoFlag.Tokens | ParseInfoFlag.DetailedColumns | ParseInfoFlag.Terminate);
                        var allTokens = parseInfo.SelectNodes("//TOKEN");
                        foreach (XmlElement tokenNode in allTokens)
                        {
                            if (tokenNode.GetAttribute("cat").ToLower() == "identifier")
                            {
                                string identifier = tokenNode.GetAttribute("value");
                                if (identifier != "DUMMY")
                                {
                                    result.Add(identifier);
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }
    }
    public class CNS2RowPermission_ZOS : CNS2RowPermission
    {
        [PropertyCompare] 
        public override DBInd DBType
        {
            get { return DBInd.ZOS; }
        }
    }

}
