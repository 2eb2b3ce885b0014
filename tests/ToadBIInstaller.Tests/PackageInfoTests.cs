/*
 * Checks how a package record parses a version out of its package id and how the install option it
 * offers follows from its detected state and any installed version. Each test builds a fresh
 * PackageInfo, sets one or two properties, and reads PackageVersion or OptionText back, so no
 * state is shared between tests.
 */
using System;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using ToadBIInstaller;
using Xunit;

// Detecting packages: the version comes from the package id, the offered option from the
// detected state and any older installed version (upgrade).
public class PackageInfoTests
{
    [Theory]
    [InlineData("ToadIntelligenceCentral_3.5.0.123_x64_En.msi", "3.5.0.123")]
    [InlineData("ToadDataPoint_pro_5.2.1.x64.msi", "5.2.1")]
    [InlineData("ToadIntelligenceCentralAdminConsole_3.5.0.12.msi", "3.5.0.12")]
    public void PackageId_gives_the_version_in_the_name(string packageId, string version)
    {
        PackageInfo info = new PackageInfo();
        info.PackageId = packageId;
        Assert.Equal(new Version(version), info.PackageVersion);
    }

    [Theory]
    [InlineData("")]
    [InlineData("IIS")]
    [InlineData("ToadDataPoint_pro_5.msi")]
    public void PackageId_without_a_version_gives_none(string packageId)
    {
        PackageInfo info = new PackageInfo();
        info.PackageId = packageId;
        Assert.Null(info.PackageVersion);
    }

    [Fact]
    public void Absent_package_is_offered_for_install_present_for_removal()
    {
        PackageInfo info = new PackageInfo();
        info.State = PackageState.Absent;
        Assert.Equal(OptionTextType.Install, info.OptionText);
        info.State = PackageState.Present;
        Assert.Equal(OptionTextType.Remove, info.OptionText);
    }

    [Fact]
    public void Older_installed_version_is_offered_for_upgrade()
    {
        PackageInfo info = new PackageInfo();
        // No PackageId is set here, so PackageVersion is never involved: any installed version on
        // an absent package is enough to make the offer Upgrade.
        info.State = PackageState.Absent;
        info.InstalledVersion = new Version(3, 4);
        Assert.Equal(OptionTextType.Upgrade, info.OptionText);
    }

    [Fact]
    public void Absent_package_without_installed_version_is_offered_for_install()
    {
        PackageInfo info = new PackageInfo();
        info.State = PackageState.Absent;
        info.InstalledVersion = null;
        Assert.Equal(OptionTextType.Install, info.OptionText);
    }

    [Fact]
    public void Superseded_package_with_installed_version_offers_nothing()
    {
        PackageInfo info = new PackageInfo();
        // The installed version is set before the state, and a newer 3.6 is used; for both
        // Superseded and Obsolete the expected offer is None.
        info.InstalledVersion = new Version(3, 6);
        info.State = PackageState.Superseded;
        Assert.Equal(OptionTextType.None, info.OptionText);
        info.State = PackageState.Obsolete;
        Assert.Equal(OptionTextType.None, info.OptionText);
    }
}
