/*
 * Gets a working named-pipe command channel to an external Toad process, first starting that
 * process when this process may do so and the service is absent. The start path runs through
 * ToadProcess and ToadSingletonServicesHelper, which wait on machine-wide semaphores. The channel
 * itself is cached in one static LazyReference. CreateAndOpenChannel fills that cache, and Reset
 * clears it whenever the channel is faulted, closing or closed. RunOperation wraps a caller's
 * operation. On a CommunicationException it resets the cache and retries the operation once on a
 * fresh channel.
 */
using System;
using Quest.Common;
using Quest.Common.Communication;
using Quest.Common.Map;
using Quest.Common.Threading;
using Quest.Toad.Interprocess;


using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Quest.Toad.Communication
{
    /// <summary>
    /// Helper class that provides communication channel with Externally running Toad Application
    /// </summary>
    public static class ToadExtCommandChannelManager
    {
        /// <summary>
        /// statically access to 'Toad external command service' . Start Toad process if its service is not running
        /// </summary>
        /// <returns> May block for long if Exernal Toad failed to start or response for very long</returns>
        public static IToadExtCommandContract GetToadExtCommandService( ToadAppId toadAppId   )
        {
            // The start path is tried only when starting is allowed and this process is not the
            // one that hosts the singleton services. Otherwise the code goes straight to the
            // cached channel.
            if (ToadSingletonServicesHelper.AllowedToStartToadProcess == true &&
                ToadProcess.IsInterprocessSingletonServices == false)
            {
                // If another Toad app is still starting, that app may bring the service up, so the
                // presence check waits until no app is starting.
                if (ToadProcess.WaitInterprocessWhileAllToadAppsStarted() == true)
                {
                    if (ToadSingletonServicesHelper.WaitIsInterprocessSingletonServicesPresent() == false)
                    {
                        if (ToadProcess.StartToadProcess(toadAppId) == true)
                        {
                            // A false result here, or at the earlier wait, does not throw. Control
                            // falls through and the code still tries to reach the channel.
                            if (ToadProcess.WaitInterprocessWhileToadAppBeginAndEndStarting() == true)
                            {
                                // This second presence check, done after the new process has
                                // finished starting, is the last chance before giving up with a
                                // CommunicationException.
                                if (ToadSingletonServicesHelper.WaitIsInterprocessSingletonServicesPresent() == false)
                                {
                                    throw new CommunicationException(
                                        string.Format("Could not found Toad external command service. Try to start '{0}' manually",
                                        CommonConstants.AppFileNameWExtention));
                                }
                            }

                        }
                        else
                        {
                            // This is reached when StartToadProcess returns false, for example
                            // when no INSTALLDIR value is found in the registry for toadAppId.
                            throw new InvalidOperationException(
                                        string.Format("Could not found Toad. Try to start '{0}' manually",
                                        CommonConstants.AppFileNameWExtention));
                        }
                    }
                }
            }

            // The channel is fetched the same way whether or not the start path ran. Any failure
            // to connect surfaces from this property.
            var toadExtCommandContract = ToadExtCommandService;
            return toadExtCommandContract;
        }

        /// <summary>
        /// channel helper  acccessing to 'Toad external command service' 
        /// </summary>
        /// <returns></returns>
        private static IToadExtCommandContract ToadExtCommandService
        {
            get
            {
                IToadExtCommandContract toadExtCommandContract = null;
                Exception failedToGetService = null;
                try
                {
                    toadExtCommandContract = s_lzIToadExtCommandContract.Value;
                    // Channels made by ChannelFactory implement ICommunicationObject. A Faulted,
                    // Closing or Closed channel can no longer carry calls, so it is dropped and
                    // one new channel is made.
                    CommunicationState state = ((ICommunicationObject)toadExtCommandContract).State;
                    if (state == CommunicationState.Faulted ||
                        state == CommunicationState.Closed ||
                        state == CommunicationState.Closing)
                    {
                        Reset();
                        toadExtCommandContract = s_lzIToadExtCommandContract.Value;
                    }
                }
                catch (Exception ex)
                {
                    // The failure is kept rather than rethrown at once, so the cache can be reset
                    // before the caller sees it.
                    failedToGetService = ex;
                }
                if (failedToGetService != null)
                {
                    // we should be able to produce at least one working connection during second manipulation
                    Exception failedToReset = null;
                    try
                    {
                        // Clearing the cache lets the next call build a new channel instead of
                        // reusing a broken one.
                        Reset();
                    }
                    catch (Exception exx)
                    {
                        failedToReset = exx;
                    }
                    if (failedToReset != null)
                    {
                        // Both the original failure and the reset failure are reported together.
                        failedToGetService = new AggregateException(failedToGetService, failedToReset);
                    }
                    throw failedToGetService;
                }

                return toadExtCommandContract;
            }
        }

        private static void Reset()
        {
            try
            {
                // A CommunicationObjectFaultedException can come from disposing an already faulted
                // channel. It is swallowed, so Reset never throws it.
                s_lzIToadExtCommandContract.Reset();
            }
            catch (CommunicationObjectFaultedException)
            {
            }
        }
        private static IToadExtCommandContract CreateAndOpenChannel()
        {
            var epa = new EndpointAddress(new Uri(ToadAddresses.ToadExtCommandService));
            // Transport security is used on the named pipe. The endpoint address comes from
            // ToadAddresses.ToadExtCommandService.
            var commandChannel = ChannelFactory<IToadExtCommandChannel>.CreateChannel(new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport), epa);
            // Opening here makes connection errors appear during lazy creation, inside the try
            // block of ToadExtCommandService.
            commandChannel.Open();
            return commandChannel;
        }

        private static void OnChannelFaulted(object sender, EventArgs eventArgs)
        {
            Reset();
        }

        private static void OnChannelClosing(object sender, EventArgs eventArgs)
        {
            Reset();
        }
        private static void OnChannelClosed(object sender, EventArgs eventArgs)
        {
            Reset();
        }

        /// <summary>
        ///  Close and clear the cached command channel
        /// </summary>
        public static void StopAndClearChannel()
        {
            // Unlike Reset, this does not catch CommunicationObjectFaultedException.
            s_lzIToadExtCommandContract.Reset();
        }

        private static void StopAndClearChannel(IToadExtCommandContract itoadExtCommandContract)
        {
            try
            {
                // The contract is cast back to the channel type and disposed by the empty using
                // block.
                var commandChanel = (IToadExtCommandChannel)itoadExtCommandContract;
                using (commandChanel)
                {
                }
            }
            catch (CommunicationObjectFaultedException)
            {
            }
        }

        /// <summary>
        /// Helper method to access to service with restart if failed to get one more instance
        /// </summary>
        /// <param name="funcChannelOperation"></param>
        /// <returns></returns>
        public static bool RunOperation(Func<IToadExtCommandContract, bool> funcChannelOperation, ToadAppId toadAppId)
        {
            bool bSucceed = false;
            var toadExtCommandContract = GetToadExtCommandService(toadAppId);
            Exception failedException = null;
            try
            {
                // Only a CommunicationException leads to a retry. Any other exception from the
                // operation propagates unchanged.
                bSucceed = funcChannelOperation(toadExtCommandContract);
            }
            catch (CommunicationException ex)
            {
                failedException = ex;
            }
            if (failedException != null)
            {
                // we should be able to produce at least one working connection during second manipulation
                Exception failedReset = null;
                try
                {
                    Reset();
                }
                catch (Exception exx)
                {
                    failedReset = exx;
                }
                if (failedReset != null)
                {
                    failedException = new AggregateException(failedException, failedReset);
                    // When the reset also fails, no retry is made.
                    throw failedException;
                }
                toadExtCommandContract = GetToadExtCommandService(toadAppId);
                // The single retry is not guarded, so a second failure goes straight to the
                // caller.
                bSucceed = funcChannelOperation(toadExtCommandContract);
            }
            return bSucceed;
        }
        
        /// <summary>
        /// The cache uses CreateAndOpenChannel as its factory, and the private StopAndClearChannel
        /// overload disposes a cached contract.
        /// </summary>
        private static LazyReference<IToadExtCommandContract> s_lzIToadExtCommandContract =
                            new LazyReference<IToadExtCommandContract>(CreateAndOpenChannel, true,
                                                                      (itoadExtCommandContract) => StopAndClearChannel(itoadExtCommandContract));
    }
}
