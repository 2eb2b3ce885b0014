/*
 * Checks GetDefaultPkgName, which takes a package name from the path in BindFile.
 */
using Quest.Toad.DB2.Doe.PackageLUW;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>LUW package editor: the package name taken from the bind file's name.</summary>
    public class PackageLUWPropertiesTests
    {
        /// <summary>
        /// A .bnd extension is dropped, a dot in a folder name is not taken for an extension, and a
        /// leading @ on the file name is removed.
        /// </summary>
        [Theory]
        [InlineData(@"C:\binds\payroll.bnd", "payroll")]
        [InlineData(@"C:\release.2\binds\payroll", "payroll")]
        [InlineData(@"C:\binds\@payroll", "payroll")]
        public void DefaultPackageName_IsTheBindFileNameWithoutItsExtension(string bindFile, string expected)
        {
            var package = new PackageLUWProperties { BindFile = bindFile };

            Assert.Equal(expected, package.GetDefaultPkgName());
        }
    }
}
