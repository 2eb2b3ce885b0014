/*
 * Checks how SwitchToSQLObject maps a DB2TrlParser's Type and Extra to the SQLObject kind used for
 * DDL scripting.
 */
using System;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.Toad.DB2;
using Quest.Toad.DB2.ScriptGeneration;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>DDL scripts: the kind of object a browser node is scripted as (constraints by their code).</summary>
    public class ScriptObjectKindTests
    {
        private static SQLObject KindOf(string type, params string[] extra)
        {
            // Extra holds the parser's extra parts; for a constraint, the second element is its
            // code.
            return CNSScripterAdapter.SwitchToSQLObject(new DB2TrlParser { Type = type, Extra = extra });
        }

        [Fact]
        public void ConstraintsAreScriptedByTheirCodeAndTablesOfEveryKindAsTables()
        {
            // Code P maps to PrimaryKey and code K to Check, and MQTABLE is scripted as an
            // ordinary Table.
            Assert.Equal(SQLObject.PrimaryKey, KindOf("CONSTRAINT", "N", "P"));
            Assert.Equal(SQLObject.Check, KindOf("CONSTRAINT", "N", "K"));
            Assert.Equal(SQLObject.Table, KindOf("MQTABLE"));
            // An unknown constraint code throws ArgumentException, and an unknown object type
            // throws NotSupportedException.
            Assert.Throws<ArgumentException>(() => KindOf("CONSTRAINT", "N", "X"));
            Assert.Throws<NotSupportedException>(() => KindOf("NOSUCHTYPE"));
        }
    }
}
