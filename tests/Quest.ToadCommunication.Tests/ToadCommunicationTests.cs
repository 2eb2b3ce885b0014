using System;
using System.IO;
using System.ServiceModel;
using System.Threading;
using Quest.Common.Communication;
using Quest.Toad;
using Quest.Toad.Communication;
using Quest.Toad.Interprocess;
using Xunit;

namespace Quest.ToadCommunication.Tests
{
    public class ToadCommunicationTests : IDisposable
    {
        static bool IsMono => Type.GetType("Mono.Runtime") != null;

        public void Dispose()
        {
            DesktopProgramFixture.Unregister();
            ToadSingletonServicesHelper.AllowedToStartToadProcess = false;
        }

        // Job: find the installed desktop program (INSTALLDIR under HKLM\SOFTWARE\Quest Software\<app> <identity>\<A.B>).
        [Fact]
        public void FindsInstallDirOfRegisteredApplication()
        {
            Assert.Equal(@"SOFTWARE\Quest Software\Toad Data Point Trial\4.3", ToadRegistry.RegistryKeyNameApp(DesktopProgramFixture.AppId));
            Assert.Null(ToadRegistry.StringValue(ToadRegistry.ValueName_INSTALLDIR, DesktopProgramFixture.AppId));

            DesktopProgramFixture.Register(DesktopProgramFixture.InstallDir);

            Assert.Equal(DesktopProgramFixture.InstallDir, ToadRegistry.StringValue(ToadRegistry.ValueName_INSTALLDIR, DesktopProgramFixture.AppId));
        }

        // Job: start the desktop program from its registered installation directory.
        [Fact]
        public void StartsRegisteredApplication()
        {
            Assert.False(ToadProcess.StartToadProcess(DesktopProgramFixture.AppId));   // not installed

            DesktopProgramFixture.Register(DesktopProgramFixture.InstallDir);

            Assert.True(ToadProcess.StartToadProcess(DesktopProgramFixture.AppId));
            Assert.True(SpinWait.SpinUntil(() => File.Exists(DesktopProgramFixture.Marker), 5000));
        }

        // Job: find a running desktop program: the services owner holds the single slot of the named semaphore.
        [Fact]
        public void FindsRunningApplicationBySingletonServicesSemaphore()
        {
            Assert.False(ToadSingletonServicesHelper.WaitIsInterprocessSingletonServicesPresent());

            using (var services = new Semaphore(1, 1, ToadAddresses.DellToadSingletonServicesSemaphoreName))
            {
                Assert.False(ToadSingletonServicesHelper.WaitIsInterprocessSingletonServicesPresent());   // slot free: nobody serves
                services.WaitOne();
                Assert.True(ToadSingletonServicesHelper.WaitIsInterprocessSingletonServicesPresent());
                Assert.True(ToadSingletonServicesHelper.WaitIsInterprocessSingletonServicesPresent());    // the check does not take the slot
                services.Release();
            }
        }

        // "Starting" state: only the first setter wins, and waiting returns once it is reset.
        [Fact]
        public void StartingStateIsSetOnceAndWaitEndsAfterReset()
        {
            Assert.True(ToadProcess.SetInterprocessAppStartingState());
            Assert.False(ToadProcess.SetInterprocessAppStartingState());
            Assert.True(ToadProcess.ResetInterprocessAppStartingState());
            Assert.False(ToadProcess.ResetInterprocessAppStartingState());
            Assert.True(ToadProcess.WaitInterprocessWhileAllToadAppsStarted());
        }

        // Job: open the command channel, starting the program when its services are absent. The started program
        // here is a script that serves nothing, so the channel manager reports the missing service.
        [Fact]
        public void GetCommandServiceStartsApplicationThenReportsMissingService()
        {
            ToadSingletonServicesHelper.AllowedToStartToadProcess = true;

            var notInstalled = Assert.Throws<InvalidOperationException>(() => ToadExtCommandChannelManager.GetToadExtCommandService(DesktopProgramFixture.AppId));
            Assert.Contains("Could not found Toad", notInstalled.Message);

            DesktopProgramFixture.Register(DesktopProgramFixture.InstallDir);
            Assert.Throws<CommunicationException>(() => ToadExtCommandChannelManager.GetToadExtCommandService(DesktopProgramFixture.AppId));
            Assert.True(File.Exists(DesktopProgramFixture.Marker));
        }

        class CommandService : IToadExtCommandContract
        {
            public bool ExecuteCommand(string commandLine) => commandLine == "ping";
        }

        // Job: open the command channel to a running program and run an operation over it (net.pipe).
        // Mono's WCF has no client for the net.pipe duplex session channel: there the open fails; on Windows it runs.
        [Fact]
        public void OpensCommandChannelToRunningApplication()
        {
            var host = new ServiceHost(typeof(CommandService));
            host.AddServiceEndpoint(typeof(IToadExtCommandContract), new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport), ToadAddresses.ToadExtCommandService);
            host.Open();
            try
            {
                if (IsMono)
                {
                    var ex = Assert.Throws<InvalidOperationException>(() => ToadExtCommandChannelManager.GetToadExtCommandService(DesktopProgramFixture.AppId));
                    Assert.Contains("IDuplexSessionChannel", ex.Message);
                }
                else
                {
                    Assert.True(ToadExtCommandChannelManager.RunOperation(c => c.ExecuteCommand("ping"), DesktopProgramFixture.AppId));
                    ToadExtCommandChannelManager.StopAndClearChannel();
                }
            }
            finally
            {
                host.Abort();
            }
        }
    }
}
