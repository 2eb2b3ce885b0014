/*
 * Holds a DB2 object name as an optional schema, a name and an optional name context, and converts
 * it between text and model nodes. ParseName splits dotted, possibly double-quoted text and
 * normalizes each part through RealObjectName. ScriptFullName and ToString quote the parts back
 * into script text. GetNode finds the object inside a CNS2Database by getting a schema node and
 * then indexing its CollectionPack by object type and Name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;

using DorleRia.General.SysInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    [DataContract]
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CNS2FullName : CNSFullName, ICloneable, IEquatable<CNS2FullName>
    {
        public CNS2FullName()
        {
        }

        public CNS2FullName(string sSchemaName, string sObjectName)
            : base(sSchemaName, sObjectName) { }

        public CNS2FullName(string sSchemaName, string sObjectName, string sObjectNameContext)
            : base(sSchemaName, sObjectName, sObjectNameContext) { }

        public string ScriptFullName(QuotingTypeInd indQuoting)
        {
            // A null fallback schema means only the object's own Schema can appear in the result.
            return ScriptFullName(null, indQuoting);
        }

        public string ScriptFullName(string sSchemaName)
        {
            return ScriptFullName(sSchemaName, QuotingTypeInd.Actual);
        }

        /// <summary>
        /// Parts are joined as schema, context, name. A non-null Schema wins over sSchemaName,
        /// which is only a fallback. With Schema null, no context, Name T and sSchemaName S, the
        /// result is quoted S, a dot, then quoted T.
        /// </summary>
        override public string ScriptFullName(string sSchemaName, QuotingTypeInd indQuoting)
        {
            string fullName = (string.IsNullOrEmpty(NameContext) ? string.Empty : CNS2Node.QuoteName(NameContext, indQuoting) + ".") +
                CNS2Node.QuoteName(Name, indQuoting);
            
            if (Schema != null)
                return CNS2Node.QuoteName(Schema, indQuoting) + "." + fullName;
            if (string.IsNullOrEmpty(sSchemaName))
                return fullName;
           
            return CNS2Node.QuoteName(sSchemaName, indQuoting) + "." + fullName;
            
        }

        /// <summary>
        /// The schema node comes from CreateSchema, using the own Schema when it is not null and
        /// sAlternativeSchemaName otherwise.
        /// </summary>
        public ICNSNode GetNode(ICNSNode inodeDatabase, string sAlternativeSchemaName, SQLObject sqlobjType)
        {
            CNS2Database dbDatabase = inodeDatabase as CNS2Database;
            if (dbDatabase == null) throw new ArgumentException("Wrong node type", "inodeDatabase");

            ICNSNode inodeSchema;
            if (Schema != null)
                inodeSchema = dbDatabase.CreateSchema(Schema);
            else
                inodeSchema = dbDatabase.CreateSchema(sAlternativeSchemaName);

            return GetNode(inodeSchema, sqlobjType);
        }

        ICNSNode GetNode(ICNSNode inodeSchema, SQLObject sqlobjType)
        {
            // Returns null for a null Name. Otherwise the lookup uses Name exactly as stored on
            // this instance.
            if (Name == null)
            {
                return null;
            }

            CNS2Schema dbSchema = inodeSchema as CNS2Schema;
            if (dbSchema == null) throw new ArgumentException("Wrong schema type", "inodeSchema");
            return dbSchema.CollectionPack[sqlobjType][Name];
        }

        public CNS2FullName Clone()
        {
            return new CNS2FullName(Schema, Name, NameContext);
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Each pass takes one part. An unquoted part ends at the first dot, and a quoted one ends
        /// at the first dot outside quotes. For a."b.c" the parts are A and b.c, giving schema A
        /// and name b.c.
        /// </summary>
        public static CNS2FullName ParseName(string sFullName)
        {
            List<string> names = new List<String>();
            string sName = (sFullName == null) ? null : sFullName.Trim();

            while (!string.IsNullOrEmpty(sName))
            {
                bool isQuated = sName[0] == '\"';
                int curSeparator = -1;

                if (!isQuated)
                {
                    curSeparator = sName.IndexOf('.');
                }
                else
                {
                    for (int i = 1; i < sName.Length; i++)
                    {
                        if (sName[i] == '\"')
                        {
                            if (isQuated)
                            {
                                // quoted '"'
                                if (i + 1 < sName.Length && sName[i + 1] == '\"')
                                {
                                    continue;
                                }

                                isQuated = false;
                                continue;
                            }

                            isQuated = true;
                            continue;
                        }

                        if (!isQuated && sName[i] == '.')
                        {
                            curSeparator = i;
                            break;
                        }
                    }
                }

                string name;

                // If no separator lies past the first character, as with a leading dot, or a quote
                // is still open, the whole rest becomes the last part and the loop ends.
                if (curSeparator <= 0 || isQuated)
                {
                    name = RealObjectName(sName);
                    sName = null;
                }
                else
                {

                    name = RealObjectName(curSeparator > 0 ? sName.Substring(0, curSeparator) : sName);
                    sName = sName.Substring(curSeparator + 1);
                }

                // Parts that normalize to an empty string are dropped.
                if (!string.IsNullOrEmpty(name))
                {
                    names.Add(name);
                }
            }

            // Zero parts keep the raw input as the name. Three or more use the first as schema,
            // the second as name and the last as context, dropping those in between.
            switch (names.Count)
            {
                case 0:
                    return new CNS2FullName(null, sFullName);
                case 1:
                    return new CNS2FullName(null, names[0]);
                case 2:
                    return new CNS2FullName(names[0], names[1]);
                default:
                    return new CNS2FullName(names[0], names[1], names[names.Count - 1]);
            };
        }

        public static string RealObjectName(string name)
        {
            if (name == null)
                return null;

            // A double-quoted name keeps its case and has doubled quotes collapsed, so "My""T"
            // becomes My"T. Anything else is upper-cased, so abc becomes ABC. Length >= 2 keeps a
            // lone quote character from being stripped.
            name = name.Trim();
            if (name.StartsWith("\"") && name.EndsWith("\"") && name.Length >= 2)
                return name.Substring(1, name.Length - 2).Replace("\"\"", "\"");

            return name.ToUpper();
        }


        #region IEquatable<CNS2FullName> Members

        public bool Equals(CNS2FullName other)
        {
            if ((object)other == null) return false;
            // Ordinal, case-sensitive comparison of all three parts.
            return Name == other.Name && NameContext == other.NameContext && Schema == other.Schema;
        }
        #endregion

        /// <summary>
        /// Unlike ScriptFullName, this leaves out NameContext and also skips an empty Schema, not
        /// just a null one.
        /// </summary>
        public string ToString(QuotingTypeInd indQuoting)
        {
            string schema = "";
            if (!string.IsNullOrEmpty(Schema)) schema = CNSTextHelper.QuoteForScripting(Schema, DBInd.DB2, indQuoting) + ".";
            return schema + CNSTextHelper.QuoteForScripting(Name, DBInd.DB2, indQuoting);
        }
    }
}
