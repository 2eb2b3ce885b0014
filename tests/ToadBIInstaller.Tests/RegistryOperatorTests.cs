/*
 * Checks the Visual C++ x64 runtime probe against a real HKEY_LOCAL_MACHINE key that the test
 * creates, changes and then removes. The probe is run three times: with the key missing, with
 * Installed set to 0, and with Installed set to 1, and it must report true only in the last case.
 */
using Microsoft.Win32;
using ToadBIInstaller;
using Xunit;

// Registry operations: the VC++ runtime is requested only when the registry does not show it
// installed (Mono keeps the registry in files).
public class RegistryOperatorTests
{
    private const string Wow6432Node = @"SOFTWARE\Wow6432Node";
    private const string X64Key = Wow6432Node + @"\Microsoft\VisualStudio\14.0\VC\Runtimes\x64";

    [Fact]
    public void VCRedist_is_installed_only_when_the_Installed_flag_is_1()
    {
        // Records whether Wow6432Node existed beforehand, so that the cleanup removes only what
        // this test created.
        bool had_wow6432node;
        using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Wow6432Node))
        {
            had_wow6432node = key != null;
        }
        try
        {
            // This first assertion requires that the machine starts without the runtime key, or
            // without Installed set to 1.
            Assert.False(RegistryOperator.IsVCRedist2015or2017X64Installed());

            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(X64Key))
            {
                key.SetValue("Installed", 0, RegistryValueKind.DWord);
            }
            Assert.False(RegistryOperator.IsVCRedist2015or2017X64Installed());

            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(X64Key))
            {
                key.SetValue("Installed", 1, RegistryValueKind.DWord);
            }
            Assert.True(RegistryOperator.IsVCRedist2015or2017X64Installed());
        }
        finally
        {
            // If Wow6432Node already existed, only the runtime key's subtree is deleted; otherwise
            // the whole node is deleted. Passing false means a missing key raises no exception.
            Registry.LocalMachine.DeleteSubKeyTree(had_wow6432node ? X64Key : Wow6432Node, false);
        }
    }
}
