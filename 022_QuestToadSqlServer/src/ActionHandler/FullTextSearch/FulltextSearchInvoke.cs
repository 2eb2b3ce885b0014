/*
 * Controls the full-text search Windows service on the machine that hosts a connected SQL Server,
 * and drives the menu items that start, stop and restart it. The constructor works out the service
 * name from the server's major version and instance name, then binds a ServiceController to the
 * machine name the server reports. The Status property reads that service's state through the
 * auxiliary cache. The static click handlers build an instance for the first selected object,
 * check its status, and call Start, Stop or Restart; each of these shows a dialog on access errors
 * and refreshes the object palette. The idle delegates hide the items for major version 10 and
 * later, and otherwise enable them according to the current status.
 */
namespace Quest.Toad.SqlServer.ActionHandler.FullTextSearch
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.ServiceProcess;

    using DevExpress.XtraBars;

    using Quest.Toad.ActionManagement;
    using Quest.Toad.Cache;
    using Quest.Toad.DatabaseBrowser;
    using Quest.Toad.Gui.Confirmations;
    using Quest.Toad.Util;

    using Quest.Toad.SqlServer.Doe.Common.Enums;
    using Quest.Toad.SqlServer.Doe.Common.Exec;
    using Quest.Toad.SqlServer.Doe.Utils;
    using Quest.Toad.SqlServer.Trl.ServerProperties;

    using Trl = Quest.Toad.Trl;


    /// <summary>
    /// Wraps one ServiceController for one connection; every static entry point builds a fresh
    /// instance, so nothing carries over between calls except what the auxiliary cache holds.
    /// </summary>
    public sealed class FullTextSearchInvoke
    {
        /// <summary>
        /// Null when the server's machine name could not be read; Status then reports Paused
        /// without contacting any service.
        /// </summary>
        private ServiceController _MSFTESQL;
        private Trl.ITrl _trl;

        public FullTextSearchInvoke(Trl.ITrl Trl)
        {
            _trl = Trl;
            // Below major version 9 the name stays MSSEARCH; from 9 on, a named instance adds a
            // suffix, so instance SQL2 gives MSFTESQL$SQL2, while an instance name of length 0
            // leaves plain MSFTESQL.
            string nameService = "MSSEARCH";
            if (_trl.Connection.Version.Major >= 9)
            {
                nameService = "MSFTESQL";
                ServerPropertiesCommonTrl trlPropertiesServer = ServerPropertiesCommonTrl.GetServerPropertiesCommonTrl(_trl.Connection);
                if (trlPropertiesServer.InstanceName.Length > 0)
                    nameService += "$" + trlPropertiesServer.InstanceName;
            }
            // The controller targets the machine name the server reports rather than the local
            // machine, so every service call goes to that machine.
            object serverMachineName = DoeUtils.GetServerPropertyValue(_trl.Connection, EnumServerPropertySPParameters.MachineName);
            if (serverMachineName != null)
            {
                _MSFTESQL = new ServiceController(nameService, serverMachineName.ToString());
            }
        }

        public ServiceController MSFTESQL
        {
            get { return _MSFTESQL; }
            set { _MSFTESQL = value; }
        }

        public ServiceControllerStatus Status
        {
            get
            {
                // FetchStatus supplies the value when the cache calls for it, with Paused passed
                // in as the default; the cached object is cast back to the status enum.
                return (ServiceControllerStatus)AuxillaryCache.FetchAuxillaryCache(_trl, ServiceControllerStatus.Paused, new AuxillaryCache.AuxillaryCacheFetchHandler(FetchStatus), true);
            }
        }

        /// <summary>
        /// Cache fetch callback; it ignores its trl and type arguments and queries this instance's
        /// own controller.
        /// </summary>
        private object FetchStatus(Trl.ITrl trl, string type)
        {
            ServiceControllerStatus result = ServiceControllerStatus.Paused;
            if (_MSFTESQL == null)
                return result;
            // Reading Status throws Win32Exception or InvalidOperationException when, for example,
            // the service does not exist or the machine cannot be reached; both are swallowed so
            // Status yields Paused instead of failing.
            try
            {
                result = _MSFTESQL.Status;
            }
            catch (System.ComponentModel.Win32Exception)
            {
            }
            catch (InvalidOperationException)
            {
            }
            return result;
        }


        private void Notification()
        {
            // Refreshes the left side of the object palette so it can pick up the changed service
            // state.
            ObjectPaletteControl.RefreshLeft();
        }

        public void Start()
        {
            try
            {
                MSFTESQL.Start();
            }
            catch (Exception e)
            {
                // Only the two exception types ServiceController raises for access or state
                // problems turn into the message dialog; any other exception is rethrown, and the
                // finally block refreshes the palette in both cases.
                if (e is Win32Exception || e is System.InvalidOperationException)
                    ShowMessage();
                else
                    throw;
            }
            finally
            {
                this.Notification();
            }
        }

        public void Stop()
        {
            try
            {
                MSFTESQL.Stop();
            }
            catch (Exception e)
            {
                if (e is Win32Exception || e is System.InvalidOperationException)
                    ShowMessage();
                else
                    throw;
            }
            finally
            {
                this.Notification();
            }
        }

        public void Restart()
        {
            try
            {
                MSFTESQL.Stop();
                // Waits up to 30 seconds so that Start is not issued while the service is still
                // stopping; a timeout throws System.ServiceProcess.TimeoutException, which is
                // neither handled type and so is rethrown.
                MSFTESQL.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 30));
                MSFTESQL.Start();
            }
            catch (Exception e)
            {
                if (e is Win32Exception || e is System.InvalidOperationException)
                    ShowMessage();
                else
                    throw;
            }
            finally
            {
                this.Notification();
            }
        }

        public void ShowMessage()
        {
            ConfirmationForm.Show(SystemIcons.Error, Global.GetString("Unable to start or stop service. Probably you have not enough access rights to perform this operation. Please contact to your system administrator"));
        }

        public static void FullTextSearchStart(object sender, ItemClickEventArgs e)
        {
            Trl.TrlCollection trlCol = GetTrlCollection(e);
            // Only the first object in the selection decides which server's service is acted on.
            FullTextSearchInvoke invoke = new FullTextSearchInvoke(trlCol[0]);
            // Any status other than Running, including the Paused reported when the status is
            // unreadable, leads to a start attempt.
            if (invoke.Status != ServiceControllerStatus.Running)
            {
                invoke.Start();
            }
        }

        public static void FullTextSearchStop(object sender, ItemClickEventArgs e)
        {
            Trl.TrlCollection trlCol = GetTrlCollection(e);
            FullTextSearchInvoke invoke = new FullTextSearchInvoke(trlCol[0]);
            if (invoke.Status == ServiceControllerStatus.Running)
            {
                invoke.Stop();
            }
        }

        public static void FullTextSearchRestart(object sender, ItemClickEventArgs e)
        {
            Trl.TrlCollection trlCol = GetTrlCollection(e);
            FullTextSearchInvoke invoke = new FullTextSearchInvoke(trlCol[0]);
            // Restart runs only for a running service; a stopped one is left for the Start item.
            if (invoke.Status == ServiceControllerStatus.Running)
            {
                invoke.Restart();
            }
        }

        public static void IdleDelegateFullTextSearchStart(BarItem item)
        {
            Trl.ITrl _trl = getDataTrl(item);
            // Major version 10 and later hide and disable the item without touching the service;
            // older servers show it and enable it only when the service is not running.
            if (_trl.Connection.Version.Major >= 10)
            {
                item.Enabled = false;
                item.Visibility = BarItemVisibility.Never;
                return;
            }
            item.Visibility = BarItemVisibility.Always;
            FullTextSearchInvoke invoke = new FullTextSearchInvoke(_trl);
            item.Enabled = !(invoke.Status == ServiceControllerStatus.Running);
        }

        public static void IdleDelegateFullTextSearchStopAndRestart(BarItem item)
        {
            Trl.ITrl _trl = getDataTrl(item);
            if (_trl.Connection.Version.Major >= 10)
            {
                item.Enabled = false;
                item.Visibility = BarItemVisibility.Never;
                return;
            }
            item.Visibility = BarItemVisibility.Always;
            FullTextSearchInvoke invoke = new FullTextSearchInvoke(_trl);
            // The stop and restart items are enabled only while the service reports Running.
            item.Enabled = (invoke.Status == ServiceControllerStatus.Running);
        }

        private static Trl.ITrl getDataTrl(DevExpress.XtraBars.BarItem item)
        {
            // Uses the first data object of the invocation point and falls back to the context
            // object when there are none.
            UIActionEntry action = UIActionEntry.GetUIActionEntry(item);
            Trl.ITrl[] _trl = action.UIInvocationPoint.GetDataTrls();
            if (_trl == null || _trl.Length < 1)
                return UIActionEntry.GetContextTrl(action);
            return _trl[0];
        }

        internal static Trl.TrlCollection GetTrlCollection(DevExpress.XtraBars.ItemClickEventArgs e)
        {
            UIActionEntry action = UIActionEntry.GetUIActionEntry(e.Item);
            Trl.TrlCollection trlCol = null;
            if (action != null)
            {
                Trl.ITrl[] trls = action.UIInvocationPoint.GetDataTrls();
                // An empty data list is replaced by a one-element list holding the context object,
                // so callers that index [0] find an element; when no action entry exists the
                // method returns null.
                if (trls.Length == 0)
                {
                    trls = new Trl.ITrl[] { UIActionEntry.GetContextTrl(action) };
                }
                trlCol = new Trl.TrlCollection(trls);
            }
            return trlCol;
        }

        /// <summary>
        /// Return status of service MSFTESQLx
        /// </summary>
        /// <param name="trl"></param>
        /// <returns></returns>
        public static ServiceControllerStatus GetStatusFullTextSearch(Trl.ITrl trl)
        {
            // The status comes through the auxiliary cache rather than from instance state,
            // because each call builds a new controller.
            FullTextSearchInvoke fts = new FullTextSearchInvoke(trl);
            return fts.Status;
        }

    }
}
