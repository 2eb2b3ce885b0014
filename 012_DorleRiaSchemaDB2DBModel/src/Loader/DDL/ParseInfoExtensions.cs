/*
 * Helpers the DDL adapters use to read the parse tree: presence tests, qualified-name to NodeId
 * conversion, index order, expression-or-literal text and object-type names. An element counts as
 * present when the item is not null and has a non-empty Name. ReadNodeId, ReadOrderInd and
 * ReadExprQnameLiteral all rely on that test.
 */
using System.Linq;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
    using DorleRia.Schema.Common.Pl;
    using Quest.QP5;
    public static class ParseInfoExtensions
    {
        public static bool ElementExists(this PiItem pi)
        {
            if (pi == null)
                return false;
            return !string.IsNullOrEmpty(pi.Name);
        }

        /// <summary>
        /// Returns true when the element is present and null, never false, when it is absent, so an
        /// absent clause maps to an unset nullable value.
        /// </summary>
        public static bool? ElementExistsOrNull(this PiItem pi)
        {
            if (ElementExists(pi))
            {
                return true;
            }
            return null;
        }

        public static NodeId ReadNodeId(
          this PiItem qnamePi,
          SQLObject objectType = SQLObject.Schema,
          NodeId parent = null,
          SQLObject objectTypeParent = SQLObject.Table)
        {
            if (qnamePi == null || !ElementExists(qnamePi))
            {
                return null;
            }

            // Each IDENTIFIER's @value is passed through NameToModel before use.
            var identifiers =
              qnamePi.SelectItems("IDENTIFIER/@value")
                .Select(ip => ip.Value.NameToModel())
                .ToList();

            NodeId result = null;
            // Parts map by count. A gives A of objectType, under parent when one is given. S.T
            // gives schema S, then T. S.T.C gives schema S, T of objectTypeParent, then C. Four or
            // more parts return null, and parent is ignored for two or three parts.
            var countElements = identifiers.Count();
            if (countElements == 0)
            {
                return result;
            }

            if (countElements == 1)
            {
                if (parent == null)
                {
                    result = NodeId.Create(identifiers[0], objectType);
                }
                else
                {
                    result = NodeId.Create(parent, identifiers[0], objectType);
                }
            }
            else if (countElements == 2)
            {
                result = NodeId.Create(
                  identifiers[0],
                  SQLObject.Schema,
                  identifiers[1],
                  objectType);
            }
            else if (countElements == 3)
            {
                result = NodeId.Create(
                  identifiers[0],
                  SQLObject.Schema,
                  identifiers[1],
                  objectTypeParent,
                  identifiers[2],
                  objectType);
            }

            return result;
        }

        public static CNS2Index.OrderInd ReadOrderInd(
          this PiItem indexItemPi,
          CNS2Index.OrderInd defaultValue = CNS2Index.OrderInd.Default)
        {
            // Checked in the order ASC, DESC, RANDOM; the first keyword present wins, and none
            // gives defaultValue.
            if (ElementExists(indexItemPi.SelectSingleItem("ASC")))
            {
                return CNS2Index.OrderInd.Asc;
            }

            if (ElementExists(indexItemPi.SelectSingleItem("DESC")))
            {
                return CNS2Index.OrderInd.Desc;
            }

            if (ElementExists(indexItemPi.SelectSingleItem("RANDOM")))
            {
                return CNS2Index.OrderInd.Random;
            }

            return defaultValue;
        }

        public static string ReadExprQnameLiteral(this PiItem pi, string defaultValue = null)
        {
            if (!ElementExists(pi))
            {
                return defaultValue;
            }

            string sqlText = null;
            // An EXPR child is preferred and read as SQL text; otherwise the LITERAL's @value is
            // used. Either result then goes through WithDefault with defaultValue.
            PiItem exprPi = pi.SelectSingleItem("EXPR");
            if (ElementExists(exprPi))
            {
                sqlText = exprPi.SqlText;
            }
            else
            {
                sqlText = pi.SelectSingleItem("LITERAL/@value").Value;
            }

            return sqlText.WithDefault(defaultValue);
        }

        public static SQLObject ToObjectType(this string type, SQLObject defaultValue = SQLObject.None)
        {
            // Underscore names are mapped explicitly, so "Foreign_Key" gives ForeignKey. Anything
            // else is parsed case-insensitively as an SQLObject name, so "view" gives View, and an
            // unknown name gives defaultValue.
            switch (type.ToLower())
            {
                case "primary_key":
                    return SQLObject.PrimaryKey;

                case "foreign_key":
                    return SQLObject.ForeignKey;

                case "unique":
                    return SQLObject.UniqueKey;

                case "check":
                    return SQLObject.CheckConstraint;

                case "distinct_type":
                    return SQLObject.DistinctType;
            }
            SQLObject sqlObject;
            return System.Enum.TryParse(type, true, out sqlObject) ? sqlObject : defaultValue;
        }
    }
}
