/*
 * Checks two debugger helpers: splitting the routine id returned by the debug service into object
 * name and version, and sizing a text variable in UTF-8 bytes.
 */
using Quest.Toad.DB2.Debugger;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>SQL PL debugger: the routine name and version read back from the id the debug service returns.</summary>
    public class DebuggerRoutineIdTests
    {
        [Fact]
        public void NameAndVersionComeFromTheReturnedId()
        {
            Assert.Equal("PROC", Routine.UnifiedRidObj("0.SCHEMA.PROC.V1"));
            Assert.Equal("V1", Routine.UnifiedRidVersion("0.SCHEMA.PROC.V1"));
            // An id with nothing after the routine name gives a null version.
            Assert.Null(Routine.UnifiedRidVersion("0.SCHEMA.PROC"));
        }

        [Fact]
        public void SetTextVariable_SendsTheUtf8ByteCount()
        {
            CommandsBuilder commands = new CommandsBuilder(new Quest.Toad.Db.DatabaseVersion(11, 5), true, false);

            commands.SetTextVars(new Variable(null, "V1"), "h\u00e9llo");

            Assert.Equal(6, commands.Binary.Length);
            Assert.Contains("bsize=\"6\"", commands.XMLText);
        }
    }
}
