/*
 * Checks the names the installer reports for each edition. InstallerType holds the edition and
 * version as shared state that every later call reads, so the first test restores the suite
 * edition in finally, which the second test expects as its starting state.
 */
using ToadBIInstaller;
using Xunit;

// Registration: what product and title the registration and the windows use for each edition.
public class InstallerTypeTests
{
    [Fact]
    public void Registration_names_the_product_of_the_edition()
    {
        try
        {
            InstallerType.SetInstallerType(InstallerType.INSTALLER_TYPE.ToadDataPointProfessionalInstaller);
            Assert.Equal("Toad Data Point Professional", InstallerType.GetRegistrationProductName());
            Assert.Equal("Toad™ Data Point Professional Installer", InstallerType.GetInstallerWindowTitle());

            InstallerType.SetInstallerType(InstallerType.INSTALLER_TYPE.ToadIntelligenceCentralWebServerInstaller);
            Assert.Equal("Toad Intelligence Central", InstallerType.GetRegistrationProductName());
            Assert.Equal("Toad™ Intelligence Central Server Installer", InstallerType.GetInstallerWindowTitle());

            // The product version is set and read back unchanged.
            InstallerType.SetRegistrationProductVersion("3.5.0.123");
            Assert.Equal("3.5.0.123", InstallerType.GetRegistrationProductVersion());
        }
        finally
        {
            // Puts back the suite edition so later tests see the default whatever the order.
            InstallerType.SetInstallerType(InstallerType.INSTALLER_TYPE.ToadBISuiteInstaller);
        }
    }

    [Fact]
    public void Suite_is_the_default_title()
    {
        Assert.Equal(InstallerType.INSTALLER_TYPE.ToadBISuiteInstaller, InstallerType.GetInstallerType());
        Assert.Equal("Toad™ Business Intelligence Suite Installer", InstallerType.GetInstallerWindowTitle());
    }
}
