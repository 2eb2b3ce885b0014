/*
 * Pairs a DB2 alias with a host; ToString returns the alias, and CompareTo orders by comparing
 * Alias with the other object's ToString text, which for another AliasItem is its alias.
 */
using System;
using IBM.Data.DB2;
using System.Data.Common;

namespace Quest.Toad.DB2
{
    public class AliasItem : IComparable
    {
        public AliasItem(string alias, string host)
        {
            Alias = alias;
            Host = host;
        }

        public string Alias { get; set; }
        public string Host { get; set; }

        public override string ToString()
        {
            return Alias;
        }

        public int CompareTo(Object obj)
        {
            return Alias.CompareTo(obj.ToString());
        }
    }
}
