/*
 * Wraps the ReactiveTelemetry client in a lazily created singleton that sends feature usage events
 * for the web server. Activate applies the server's usage-statistics opt-in and starts the
 * transmit queue; it must run before click and during events are sent, because those two check the
 * queue and log an error instead of sending when it is offline. Page tracking keeps its state in
 * the caller's session under three keys (current page, enter-event token and enter time), which
 * the during and exit events read and replace. Each event copies the shared version values and
 * adds the login user id.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using log4net;
using Microsoft.AspNetCore.Http;
using Quest.Reactive;
using RALLEREX.Web.Extensions;
using RALLEREX.Web.Model;
using RALLEREX.Web.Repository;

namespace RALLEREX.Web.Util
{
    /// <summary>
    /// This class is a facade, it wraps the interface of ReactiveTelemetry.
    /// </summary>
    sealed class ReactiveWrapper
    {
        private static readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        private static readonly Guid ProductID = new Guid("874fe151-1fa5-46b9-b5c9-ef0eb734691b");
        private static readonly Guid WebServerID = new Guid("58ad858e-b883-40c1-8771-cb40799db37a");
        private static readonly Guid TestID = new Guid("1ed9a922-8a62-4d76-bc4f-921d6ee9f2a2");

        public const string KEY_CURRENT_FEATURE_TOKEN = "CURRENT_FEATURE_TOKEN";
        public const string KEY_CURRENT_ACCESSING_PAGE = "CURRENT_ACCESSING_PAGE";
        public const string KEY_CURRENT_FEATURE_ENTER_TIME = "ENTER_TIME";

        private static volatile ReactiveWrapper instance;
        private static object initLock = new Object();

        private ReactiveTelemetry _reactive;
        private string _clientVersion;
        private Dictionary<String, String> _additionalValues;
        private LicenseRepository _licenseRepository = new LicenseRepository();

        public static ReactiveWrapper Instance
        {
            get
            {
                // volatile lets this unlocked check see a fully built object written by another
                // thread; the second check under initLock stops two threads from both creating
                // one.
                if (instance == null)
                {
                    lock (initLock)
                    {
                        if (instance == null)
                        {
                            instance = new ReactiveWrapper();
                        }
                    }
                }

                return instance;
            }
        }
        /// <summary>
        /// The tier is fetched from the license repository each time an event is sent; it is not
        /// cached.
        /// </summary>
        private string Tier {
            get {
                return _licenseRepository.CurrentLicenseType;
            } 
        }

        private ReactiveWrapper()
        {
            _reactive = ReactiveTelemetry.Get(ProductID);
            GetVersion();
        }

        private void GetVersion()
        {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            _clientVersion = version.Major.ToString() + "." + version.Minor.ToString() + "." + version.Build.ToString();

            _additionalValues = new Dictionary<string, string>();
            _additionalValues.Add("VersionMajor", version.Major.ToString());
            _additionalValues.Add("VersionMinor", version.Minor.ToString());
            _additionalValues.Add("VersionPatch", version.Build.ToString());
            _additionalValues.Add("VersionBuild", version.Revision.ToString());
        }

        /// <summary>
        /// Reads the server property ui.CollectUsageStats. When no property comes back, or its
        /// value is not a Boolean, TryParse leaves state false and telemetry stays opted out.
        /// </summary>
        public bool GetOptInState()
        {
            var state = false;
        
            var repo = new ServerRepository();
            ServerModel server = repo.List("ui.CollectUsageStats");
            if (server != null)
            {
                Boolean.TryParse(server.PropertyValue, out state);
            }

            return state;
        }

        /// <summary>
        /// The opt-in query to the server repository is not caught here, so its failures reach the
        /// caller; Startup retries when that is a WebException.
        /// </summary>
        public void Activate()
        {
            _reactive.SetOptInState(GetOptInState());
            _reactive.ActivateTransmitQueue();
        }

        public void SetOptInState(bool state)
        {
            _reactive.SetOptInState(state);
        }

        public void Deactivate(bool waitForFlush)
        {
            _reactive.DeactivateTransmitQueue(waitForFlush); 
        }

        public void Deactivate(bool waitForFlush, TimeSpan timeOut)
        {
            _reactive.DeactivateTransmitQueue(waitForFlush, timeOut);
        }

        /// <summary>
        /// The event is sent on a new thread so the request does not wait; errors there are logged
        /// by _SendFeatureClickEvent and never reach the caller. The array order, feature id then
        /// user id, is the order that method reads.
        /// </summary>
        public void SendFeatureClickEvent(String featureId, String userId)
        {
            String[] parameters = { featureId, userId };
            new Thread(_SendFeatureClickEvent).Start(parameters);
        }

        /// <summary>
        /// Runs on the caller's thread, unlike the click event. The session keys are
        /// cleared even when no page was being tracked.
        /// </summary>
        public void SendFeatureExitEvent(String userId, ISession session)
        {
            String featureId = session.GetString(KEY_CURRENT_ACCESSING_PAGE);
            if (featureId != null) {
                Guid token = session.Get<Guid>(KEY_CURRENT_FEATURE_TOKEN);
                SendFeatureExitEvent(featureId, userId, token);
            }

            // Clean up
            session.Remove(KEY_CURRENT_ACCESSING_PAGE);
            session.Remove(KEY_CURRENT_FEATURE_TOKEN);
            session.Remove(KEY_CURRENT_FEATURE_ENTER_TIME);
        }

        public void SendFeatureExitEvent(String featureId, String userId, Guid token)
        {
            // The shared version values are copied so that adding LoginUserId leaves the base
            // dictionary unchanged for other events and threads.
            Dictionary<String, String> additionValues = new Dictionary<string, string>(_additionalValues);
            additionValues.Add("LoginUserId", userId);
            _reactive.FeatureExitEvent(WebServerID, token, DateTime.UtcNow, featureId, _clientVersion, Tier, additionValues);
        }

        /// <summary>
        /// The session is used on the caller's thread, while the request that owns it is still
        /// running.
        /// </summary>
        public void SendDuringEvent(String featureId, String userId, ISession session)
        {
            Object[] parameters = { featureId, userId, session };
            _SendDuringEvent(parameters);
        }

        private void _SendFeatureClickEvent(Object obj)
        {
            try
            {
                if (_reactive.GetQueueState() == QueueState.Offline)
                {
                    throw new ApplicationException("Reactive transmit queue is not activated. Call Activate() first.");
                }

                String[] parameters = (String[])obj;
                Dictionary<String, String> additionValues = new Dictionary<string, string>(_additionalValues);
                additionValues.Add("LoginUserId", parameters[1]);
                _reactive.FeatureClickStreamEvent(WebServerID, DateTime.UtcNow, parameters[0], _clientVersion, Tier, additionValues);
            }
            catch (Exception e)
            {
                log.Error("Fail to send Reactive click event.", e);
            }
        }

        private void _SendDuringEvent(Object obj)
        {
            try
            {
                if (_reactive.GetQueueState() == QueueState.Offline)
                {
                    throw new ApplicationException("Reactive transmit queue is not activated. Call Activate() first.");
                }

                Object[] parameters = (Object[])obj;
                String featuredId = (String) parameters[0];
                String userId = (String) parameters[1];
                ISession session = (ISession) parameters[2];
                if (session == null)
                {
                    log.Error("The session variable is null, CAN NOT send during event.");
                    return;
                }

                Dictionary<String, String> additionValues = new Dictionary<string, string>(_additionalValues);
                additionValues.Add("LoginUserId", userId);
                String oldPage = session.GetString(KEY_CURRENT_ACCESSING_PAGE);
                DateTime enterTime = session.Get<DateTime>(KEY_CURRENT_FEATURE_ENTER_TIME);

                // Revisiting the same page keeps the original enter time and token. A null feature
                // id throws here, and the catch below logs it.
                if (featuredId.Equals(oldPage)) // Accessing same page, do nothing.
                    return;

                // Post exit event for old page.
                if (oldPage != null && !FeatureLastingLongerThan(enterTime, TimeSpan.FromMinutes(30)))
                {
                    Guid oldToken = session.Get<Guid>(KEY_CURRENT_FEATURE_TOKEN);
                    _reactive.FeatureExitEvent(WebServerID, oldToken, DateTime.UtcNow, oldPage, _clientVersion, Tier, additionValues);
                }

                // Send enter event for new page.
                Guid token = _reactive.FeatureEnterEvent(WebServerID, DateTime.UtcNow, featuredId, _clientVersion, Tier, additionValues);
                // The keys are written only after the enter event returns its token, so a failed
                // enter event leaves the previous page's keys in place.
                session.Set(KEY_CURRENT_FEATURE_ENTER_TIME, DateTime.UtcNow);
                session.SetString(KEY_CURRENT_ACCESSING_PAGE, featuredId);
                session.Set(KEY_CURRENT_FEATURE_TOKEN, token);
            }
            catch (Exception e)
            {
                log.Error("Fail to send Reactive during event.", e);
            }
        }

        /// <summary>
        /// Both times are UTC, matching the enter time stored with DateTime.UtcNow; exactly 30
        /// minutes does not count as longer than the limit.
        /// </summary>
        private bool FeatureLastingLongerThan(DateTime enterTime, TimeSpan lasting)
        {
            DateTime now = DateTime.UtcNow;
            return now - enterTime > lasting;
        }
    }
}
