/*
 * Lazily creates one process-wide wrapper around the Reactive telemetry client, attaching product
 * identifiers, the assembly version and the current license type to each event it sends. The
 * opt-in flag comes from the ui.CollectUsageStats server property, read from the database both at
 * construction and on each Activate call. Every Send method throws while the transmit queue is
 * offline, so Activate must come first. Close deactivates the queue, waiting up to ten seconds for
 * it to flush, then closes the client.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using Quest.Reactive;
using RALLEREXService.BLL.License;
using RALLEREXService.DBConnector;

namespace ToadBI.AppServer
{
    internal sealed class ReactiveWrapper
    {
        /// <summary>
        /// ProductID selects the client instance and is passed again to Close; SubProductID is
        /// attached to every event.
        /// </summary>
        private static readonly Guid ProductID = new Guid("874fe151-1fa5-46b9-b5c9-ef0eb734691b");
        private static readonly Guid SubProductID = new Guid("512c9f52-9d9f-4131-9dea-632dfa14e3d4");
        private static readonly Guid TestID = new Guid("1ed9a922-8a62-4d76-bc4f-921d6ee9f2a2");
        /// <summary>
        /// volatile so a thread that sees a non-null value without the lock also sees a fully
        /// constructed object.
        /// </summary>
        private static volatile ReactiveWrapper instance;
        private static object syncRoot = new object();

        private ReactiveTelemetry _reactive;
        private string _clientVersion;
        private Dictionary<string, string> _additionalValues;

        public static ReactiveWrapper Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        // Checked again under the lock so two threads that both passed the first
                        // check create only one instance.
                        if (instance == null)
                            instance = new ReactiveWrapper();
                    }
                }

                return instance;
            }
        }

        private string Tier
        {
            get
            {
                // Read on every send, so a license change shows up in later events.
                return LicenseUtil.CurrentLicenseType;

            }
        }

        private ReactiveWrapper()
        {
            _reactive = ReactiveTelemetry.Get(ProductID);
            // Queries the database; if that throws, the exception leaves Instance with the field
            // still null, and the next access tries again.
            _reactive.SetOptInState(GetOptInState());

            // Read the software version for the "clientVersion" parameter in the functions below
            Version clientVersion = Assembly.GetExecutingAssembly().GetName().Version;
            _clientVersion = clientVersion.Major.ToString() + "." + clientVersion.Minor.ToString() + "." + clientVersion.Build.ToString();

            _additionalValues = new Dictionary<string, string>();
            _additionalValues.Add("VersionMajor", clientVersion.Major.ToString());
            _additionalValues.Add("VersionMinor", clientVersion.Minor.ToString());
            _additionalValues.Add("VersionPatch", clientVersion.Build.ToString());
            _additionalValues.Add("VersionBuild", clientVersion.Revision.ToString());
        }

        public bool GetOptInState()
        {
            // Stays false when the property row is missing or its text is not a boolean;
            // bool.TryParse ignores case.
            bool optin = false;
            using (IDbConnection conn = Connector.GetOpenConnection(true, "hub_information_schema"))
            {
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT property_value FROM hub_get_server_properties WHERE property_name = 'ui.CollectUsageStats'";
                    using (IDataReader r = cmd.ExecuteReader())
                    {
                        if (r.Read())
                        {                        
                            bool.TryParse(r.GetString(0), out optin);
                        }
                    }
                }
            }
            return optin;
        }

        public void Activate()
        {
            // Opt-in is refreshed before activation so a changed setting takes effect on this
            // pass.
            _reactive.SetOptInState(GetOptInState());
            _reactive.ActivateTransmitQueue();
        }

        public void Close()
        {
            _reactive.DeactivateTransmitQueue(true, TimeSpan.FromSeconds(10));
            _reactive.Close(ProductID);
        }

        /// <summary>
        /// Marked obsolete as an error, so any call to either Deactivate overload fails to compile.
        /// </summary>
        [Obsolete("It will be removed in later sprint.", true)]
        public void Deactivate(bool waitForFlush)
        {
            _reactive.DeactivateTransmitQueue(waitForFlush);
        }

        [Obsolete("It will be removed in later sprint.", true)]
        public void Deactivate(bool waitForFlush, TimeSpan timeOut)
        {
            _reactive.DeactivateTransmitQueue(waitForFlush, timeOut);
        }

        public void SendAppStartEvent(DateTime timestamp)
        {
            // The same offline check guards every Send method.
            if (_reactive.GetQueueState() == QueueState.Offline)
                throw new ApplicationException("Reactive transmit queue is not activated. Call Activate() first.");

            _reactive.AppStartEvent(SubProductID, timestamp, _clientVersion, Tier, _additionalValues);
        }

        public void SendSystemProfileEvent(DateTime timestamp)
        {
            if (_reactive.GetQueueState() == QueueState.Offline)
                throw new ApplicationException("Reactive transmit queue is not activated. Call Activate() first.");

            _reactive.SystemProfileEvent(SubProductID, timestamp, _clientVersion, Tier, _additionalValues);
        }

        public void SendAppStopEvent(DateTime timestamp)
        {
            if (_reactive.GetQueueState() == QueueState.Offline)
                throw new ApplicationException("Reactive transmit queue is not activated. Call Activate() first.");

            _reactive.AppStopEvent(SubProductID, timestamp, _clientVersion, Tier, _additionalValues);
        }

        public void SendExceptionEvent(DateTime timestamp, string exceptionMessage, string exceptionDescription)
        {
            if (_reactive.GetQueueState() == QueueState.Offline)
                throw new ApplicationException("Reactive transmit queue is not activated. Call Activate() first.");

            _reactive.ExceptionEvent(SubProductID, timestamp, exceptionMessage, exceptionDescription, _clientVersion, Tier, _additionalValues);
        }

        public void SendFeatureClickStreamEvent(DateTime timestamp, string featureId)
        {
            if (_reactive.GetQueueState() == QueueState.Offline)
                throw new ApplicationException("Reactive transmit queue is not activated. Call Activate() first.");

            _reactive.FeatureClickStreamEvent(SubProductID, timestamp, featureId, _clientVersion, Tier, _additionalValues);
        }

        public void SendFeatureEvent(DateTime timestamp, string featureId, Dictionary<string, string> values)
        {
            if (_reactive.GetQueueState() == QueueState.Offline)
                throw new ApplicationException("Reactive transmit queue is not activated. Call Activate() first.");

            // ToDictionary throws ArgumentException if values repeats a key already present, such
            // as VersionMajor.
            Dictionary<string, string> v = _additionalValues.Concat(values).ToDictionary(pair => pair.Key, pair => pair.Value);
            // Every feature event is sent with the Enter type.
            _reactive.FeatureEvent(SubProductID, timestamp, featureId, FeatureEventType.Enter, _clientVersion, Tier, v);
        }
    }
}
