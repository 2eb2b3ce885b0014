using System;
using Quest.Toad.Db;
using Quest.Toad.Oracle.Doe.Common.Attributes.Physical;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Xunit;

namespace Quest.Toad.Oracle.Tests
{
    public class PhysicalAttributesTests
    {
        /// <summary>A partition's attributes as the partitions page alters them: the loaded ones are copied, the copy is edited,
        /// and a difference found by NotEqual is scripted with GetCreateSql.</summary>
        [Fact]
        public void PartitionAlterScriptsChangedCompressAndKeepsLogging()
        {
            var loaded = new AttrPhysical(EnumPhysicalAttributeType.Partition, null, ToadObjectType.Table, EnumActionType.Alter);
            loaded.Logging = true;
            var edited = loaded.Copy();
            edited.Compress = true;

            Assert.True(edited.NotEqual(loaded));
            var lines = edited.GetCreateSql().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Contains("LOGGING", lines);
            Assert.Contains("COMPRESS", lines);
        }
    }
}
