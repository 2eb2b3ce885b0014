/*
 * Holds the model of one dashboard page: a keyed collection of view containers, the DB sessions
 * that charts built on identical data sets share, and the global legends drawn across the charts
 * of each shared session. Containers enter through AddContainer or AddNewContainer, which give
 * each a sequence number and guid. CreateDefaultSharedDBSession then groups charts with matching
 * data sets into a SharedDBSession backed by a cloned DBSession, and CreateOrUpdateGlobalLegends
 * rebuilds the shape, colour and axis legends per session from the charts' drop columns.
 * RemoveContainer and RemoveContainerFromSharedDBSession undo these links, GetXml and Load persist
 * the state, and CopyCloneBase duplicates a page with its container guids remapped. All
 * user-interface work is handed to subscribers through the events and delegates, which the model
 * only raises.
 */
using IMDWidgets;
using Newtonsoft.Json;
using Quest.Analytics.Model.Calculation;
using Quest.Analytics.Model.DataSession;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Model.General;
using Quest.Analytics.StringResources;
using Quest.Analytics.Utils;
using Spatialmap;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;

namespace Quest.Analytics.Model
{
    public abstract partial class Dashboard : ViewDataBase
    {
        /// <summary>
        /// Backing field of EditDashboard; the constructor starts it at true, but Load sets it to
        /// false when the saved element has no EditDashboard attribute.
        /// </summary>
        bool _editDashboard;
        /// <summary>
        /// Backing field of Annotations; Load replaces it with a new list before reading the
        /// Annotations element, so loading never appends to earlier annotations.
        /// </summary>
        MirandaList<ChartAnnotation> m_annotations;
        /// <summary>
        /// Backing field of Properties; it is only written through the property setter, which
        /// recalculates the dashboard body on every assignment.
        /// </summary>
        DashboardProperties properties;
        /// <summary>
        /// Unlike the members below, this is a plain public delegate field rather than an event, so
        /// code outside the class can assign or invoke it directly; InvokeOnOpenAddContentDialog
        /// calls it and CopyCloneBase resets it to null on the copy.
        /// </summary>
        public EV_OpenAddContentDialog OnAddContentDialogOpened;
        public event EV_CloseAddContentDialog OnAddContentDialogClosed;
        public event CloseViewSelected OnCloseViewSeleted;
        /// <summary>
        /// Raised by UpdateViewOnChartRemove when a container with a view is removed; the second
        /// argument is the container the filter UI should rebind to, or null when the removed
        /// chart's session no longer exists.
        /// </summary>
        public event UpdateFilterUI OnContainerChartRemoved;
        public event RequestToChangeUI OnInitRibbionBarStyleMenu;
        public event RequestToChangeRibbonBar UpdateRibbonBar;
        public event OpenViewSelected OnOpenViewSelected;
        public event RequestToChangeUI OnPageSizeChanged;
        public event RequestToChangeUI OnStyleChanged;
        /// <summary>
        /// SetOperatingChart only records SetOperatingChartContainer while this has a subscriber,
        /// so with no handler attached the operating container guid is not updated by that method.
        /// </summary>
        public event SetOperatingChartHandler SetOperatingChartToDashboard;
        /// <summary>
        /// The bool result is handed back by InvokeOnOpenAddContentDialog; the first parameter
        /// receives whatever the caller passed as its first argument.
        /// </summary>
        public delegate bool EV_OpenAddContentDialog(string dashboardLayout, string selectedContainerGuid, string splitType);
        public delegate bool EV_CloseAddContentDialog(System.Collections.Generic.Dictionary<string, object> ActionData);
        /// <summary>
        /// Shared signature for the page-size, style and ribbon style-menu requests; each passes a
        /// WebUIArgs carrying an action name and an argument array.
        /// </summary>
        public delegate void RequestToChangeUI(object sender, WebUIArgs agrs);
        public delegate void RequestToChangeRibbonBar(object sender, EventArgs agrs);
        public delegate void OpenViewSelected(ViewDataBase view);
        public delegate void CloseViewSelected(ViewDataBase view);
        public delegate void UpdateFilterUI(ViewDataBase view, ViewContainer containerToBind);
        public delegate void SetOperatingChartHandler(ViewContainer container);

        /// <summary>
        /// Derived page types supply the layout logic for the given width and height; the base
        /// class never calls it itself.
        /// </summary>
        public abstract bool Update(int width, int height);

        public MirandaList<ChartAnnotation> Annotations
        {
            get { return m_annotations; }
            set { m_annotations = value; }
        }

        public bool EditDashboard
        {
            get { return _editDashboard; }
            set { _editDashboard = value; }
        }

        /// <summary>
        /// Flat union of the GlobalLegendList of every shared session on the page;
        /// CreateOrUpdateGlobalLegends rebuilds it from scratch, while Load and CopyCloneBase
        /// append each session's legends to it.
        /// </summary>
        public List<GlobalLegend> GlobalLegendList { get; set; }

        public bool IsCreating { get; set; }

        public bool IsLoaded { get; set; }

        public bool IsPageRefreshed { get; set; }

        public bool IsPageSizeChangeAllowed { get; set; }

        public bool IsQuickFilterPaneVisible { get; set; }

        public bool IsWindowResizeRequiredForFilter { get; set; }

        /// <summary>
        /// Assigning a DashboardProperties instance immediately runs CalculateDashboardBody on it,
        /// including when CopyCloneBase assigns a cloned instance to the copy.
        /// </summary>
        public DashboardProperties Properties
        {
            get { return properties; }
            set
            {
                properties = value;
                properties.CalculateDashboardBody();
            }
        }

        /// <summary>
        /// Guid string of the container whose chart the ribbon currently operates on; written by
        /// SetOperatingChart, by Load from the saved attribute or the first container with a view,
        /// and reset to empty on some removal paths.
        /// </summary>
        public string SetOperatingChartContainer { get; set; }

        /// <summary>
        /// Guid string of the container shown as selected; RemoveContainer moves it to the chart it
        /// picks as the new operating chart.
        /// </summary>
        public string VisuallySelectedContainer { get; set; }

        /// <summary>
        /// Each entry lists, as guid strings, the containers sharing one DBSession; its SessionId
        /// must equal the SessionID text of an entry in DBSessions for GetDBSession to resolve it.
        /// </summary>
        public List<SharedDBSession> SharedDBSessionViews { get; set; }

        /// <summary>
        /// Keyed by container, with per-item properties as the value; the constructor does not
        /// create it, so it must be assigned before AddContainer, Load, Dispose or any lookup here
        /// runs.
        /// </summary>
        public MirandaCollection<ViewContainer, MirandaItemProperties> ViewContainers { get; set; }

        public string ColorPaletteFilePath { get; set; }

        /// <summary>
        /// Sets up empty annotation, shared-session and legend lists and the default flags;
        /// ViewContainers and Properties are left for the caller to assign.
        /// </summary>
        public Dashboard()
        {
            ViewDataSheetType = DataSheetType.Dashboard;
            Annotations = new MirandaList<ChartAnnotation>();
            SharedDBSessionViews = new List<SharedDBSession>();
            GlobalLegendList = new List<GlobalLegend>();
            EditDashboard = true;
            IsPageSizeChangeAllowed = true;
            IsWindowResizeRequiredForFilter = false;
            IsPageRefreshed = false;
        }

        /// <summary>
        /// Before the base cleanup, removes from the workbook every hidden view whose guid equals a
        /// container's AttachedViewGuid, so views created only to back this page's containers do
        /// not outlive it.
        /// </summary>
        public void Dispose()
        {
            // remove hidden views from the workbook if any exsist
            foreach (var container in ViewContainers.Keys)
            {
                // Guids are compared as strings because AttachedViewGuid is converted with
                // Convert.ToString; SingleOrDefault throws if two workbook views share the same
                // guid.
                var view = CurrentWorkbook.Views.Keys.SingleOrDefault(v => v.ViewGuid.ToString() == Convert.ToString(container.AttachedViewGuid));

                if (view != null && view.IsHidden)
                {
                    CurrentWorkbook.Views.Remove(view);
                }
            }
            // The base cleanup runs last, after the workbook lookups above.
            base.Dispose();
        }

        /// <summary>
        /// Forwards any caller's request straight to the UpdateRibbonBar subscribers; nothing
        /// happens when none are attached.
        /// </summary>
        public void InvokeUI(object sender, EventArgs e)
        {
            UpdateRibbonBar?.Invoke(sender, e);
        }

        /// <summary>
        /// Registers a container on this page, filling in what it lacks; containerName is not read
        /// here.
        /// </summary>
        public ViewContainer AddContainer(ViewContainer container, string containerName)
        {
            // The sequence number is overwritten even when the container already has one. If the
            // container is already in the collection with the highest number, it receives that
            // number plus one.
            container.SequenceNumber = GetNextSequenceNo();
            // A guid is generated only when none was set, so containers created from saved XML
            // keep their identity.
            if (container.ContainerGuid == Guid.Empty)
            {
                container.ContainerGuid = Guid.NewGuid();
            }

            // Set the Dashboard layout of container
            container.DashboardLayout = Properties.DashboardLayout;
            // The ContainsKey check prevents a duplicate-key add; re-adding an existing container
            // only refreshes its sequence number, layout, position and parent reference.
            if (!ViewContainers.ContainsKey(container))
            {
                ViewContainers.Add(container, new MirandaItemProperties());
            }

            // Set container 's left and Top for Fixed layout
            if (container.DashboardLayout == Quest.Analytics.Model.Enums.Layout.Custom)
            {
                // In Custom layout new containers cascade by 10 per container, counted after the
                // add: with two containers already present the third gets Top = Left = 30.
                container.Top = 10 * (ViewContainers.Count);
                container.Left = 10 * (ViewContainers.Count);
            }

            // Set container parent dashboard reference
            container.ParentDashboard = this;
            return container;
        }

        /// <summary>
        /// Compares guid strings; when nothing matches, FirstOrDefault yields a default pair whose
        /// Key is null, so the method returns null rather than throwing.
        /// </summary>
        public ViewContainer GetContainer(Guid containerGuid)
        {
            return ViewContainers.Where<KeyValuePair<ViewContainer, MirandaItemProperties>>(c => c.Key.ContainerGuid.ToString() == containerGuid.ToString().Trim()).FirstOrDefault().Key;
        }

        /// <summary>
        /// Returns one more than the largest sequence number in use, without filling gaps: numbers
        /// 1, 4 and 2 give 5, and an empty page gives 1.
        /// </summary>
        public int GetNextSequenceNo()
        {
            int maxSeqNo = 0;
            foreach (ViewContainer container in ViewContainers.Keys)
            {
                maxSeqNo = container.SequenceNumber > maxSeqNo ? container.SequenceNumber : maxSeqNo;
            }

            maxSeqNo++;

            return maxSeqNo;
        }
        /// <summary>
        /// Returns null when no workbook view has the guid, since the default KeyValuePair has a
        /// null Key.
        /// </summary>
        public ViewDataBase GetViewFromCurrentWorkBook(Guid ViewGuid)
        {
            var view = this.CurrentWorkbook.Views.Where<KeyValuePair<ViewDataBase, MirandaItemProperties>>(v => v.Key.ViewGuid == ViewGuid).FirstOrDefault().Key;
            return view;
        }
        /// <summary>
        /// Removes the container, deletes its view as well
        /// </summary>
        /// <param name="containerGuid"></param>
        /// <returns></returns>
        public virtual bool RemoveContainer(Guid containerGuid)
        {
            // GetContainer returns null for an unknown guid and the next lines dereference the
            // result, so the guid must belong to a container on this page.
            var container = GetContainer(containerGuid);
            var ViewGuid = Convert.ToString(container.AttachedViewGuid);
            // Only an unlinked container's view is deleted from the workbook; a linked view is
            // left in place and only the container goes.
            if (!container.IsViewLinked && !String.IsNullOrEmpty(ViewGuid))
            {
                var view = this.CurrentWorkbook.Views.Where<KeyValuePair<ViewDataBase, MirandaItemProperties>>(v => v.Key.ViewGuid.ToString() == ViewGuid.ToString()).FirstOrDefault().Key;
                // The view is removed through its own CurrentWorkbook reference; if no workbook
                // view matches the guid, this step is skipped.
                view?.CurrentWorkbook.Views.Remove(view);
            }

            // Looked up while the container is still listed in its session, because the detach
            // steps further down need the session it belonged to.
            var sharedDBSession = GetSharedDBSession(containerGuid.ToString());
            // Legend and empty containers reselect an operating chart from the legend's charts or
            // from the remaining charts; chart containers are handled in the else branch.
            if (container.ContentViewType == ContainerContentType.Legend || container.ContentViewType == ContainerContentType.None)
            {
                // For a legend container, AttachedViewGuid holds the GlobalLegendGuid of the
                // legend it displays.
                var globalLegend = GetGlobalLegend(container.AttachedViewGuid);
                if (globalLegend != null)
                {
                    // Picks the legend's first chart guid unless that equals the container being
                    // removed, in which case the first guid in SharedViewsGuids is used; the
                    // chosen container must exist on the page.
                    var lastChartContainerGuid = container.ContainerGuid.ToString() != globalLegend.GetFirstChartGuid ? globalLegend.GetFirstChartGuid : globalLegend.SharedViewsGuids[0];
                    var viewConatiner = ViewContainers.Keys.Where(c => c.ContainerGuid.ToString() == lastChartContainerGuid).FirstOrDefault();
                    VisuallySelectedContainer = viewConatiner.ContainerGuid.ToString();
                    SetOperatingChart(viewConatiner);
                    // Clears the header HTML of the container being removed.
                    container.Header.Html = "";
                }
                if (container.ContentViewType == ContainerContentType.None)
                {
                    if (ViewContainers.Count != 0)
                    {
                        // Chooses the first other container, in collection order, whose content is
                        // a chart; with none found, the operating chart is left unchanged.
                        var chart = ViewContainers.FirstOrDefault(c => c.Key.ContainerGuid.ToString() != container.ContainerGuid.ToString().Trim() && c.Key.ContentViewType == ContainerContentType.Chart).Key;
                        if (chart != null)
                        {
                            // update ribbonbar to the new bar chart
                            VisuallySelectedContainer = chart.ContainerGuid.ToString();
                            SetOperatingChart(chart);
                        }
                    }
                    else
                    {
                        SetOperatingChartContainer = String.Empty;
                    }
                }
            }
            else
            {
                // For a chart container, the legends that include it decide which chart becomes
                // the operating one.
                var glegends = GetGlobalLegendForChart(container.ContainerGuid.ToString());
                if (glegends != null && glegends.Count > 0)
                {
                    // Same choice as for a legend container, applied to the first legend that
                    // lists this chart.
                    var lastChartContainerGuid = container.ContainerGuid.ToString() != glegends[0].GetFirstChartGuid ? glegends[0].GetFirstChartGuid : glegends[0].SharedViewsGuids[0];
                    var viewConatiner = ViewContainers.Keys.Where(c => c.ContainerGuid.ToString() == lastChartContainerGuid).FirstOrDefault();
                    VisuallySelectedContainer = viewConatiner.ContainerGuid.ToString();
                    SetOperatingChart(viewConatiner);
                    container.Header.Html = "";
                }
                else if (ViewContainers.Count != 0)
                {
                    // Without any legend, the first other chart container in collection order
                    // becomes both visually selected and operating.
                    var chart = ViewContainers.FirstOrDefault(c => c.Key.ContainerGuid.ToString() != container.ContainerGuid.ToString().Trim() && c.Key.ContentViewType == ContainerContentType.Chart).Key;
                    if (chart != null)
                    {
                        // update ribbonbar to the new bar chart
                        VisuallySelectedContainer = chart.ContainerGuid.ToString();
                        SetOperatingChart(chart);
                    }
                }
                else
                {
                    SetOperatingChartContainer = String.Empty;
                }
            }

            // A container in a shared session is first taken out of that session's legends and
            // then out of the session itself.
            if (sharedDBSession != null)
            {
                // Drops the container from each legend of the session; legends left with one chart
                // or fewer are removed and their legend containers emptied.
                RemoveChartContainerFromGlobalLegend(containerGuid.ToString(), sharedDBSession);
                // This call can dissolve the session entirely when only one container remains in
                // it, which the check below relies on.
                RemoveContainerFromSharedDBSession(container, sharedDBSession);

                // If the session still exists, the filter UI is rebound to its first remaining
                // container; if it was dissolved, subscribers get null as the container to bind.
                if (SharedDBSessionViews.Any(sdb => sdb.SessionId == sharedDBSession.SessionId))
                {
                    // Remove Filter UI from the dashboard page
                    var containerToBind = ViewContainers.SingleOrDefault((con) => con.Key.ContainerGuid.ToString() == sharedDBSession.Containers[0]);
                    if (containerToBind.Key != null)
                    {
                        UpdateViewOnChartRemove(container.AttachedView, containerToBind.Key);
                    }
                }
                else
                {
                    // Update Filter UI on dashboard fields page
                    UpdateViewOnChartRemove(container.AttachedView, null);
                }
            }
            else if (container.AttachedView != null)
            {
                // A container outside any shared session still raises the removal event when it
                // shows a view, with no container to rebind.
                UpdateViewOnChartRemove(container.AttachedView, null);
            }

            // The container leaves the collection only after the session, legend and
            // operating-chart updates above, which look containers up in ViewContainers.
            ViewContainers.Remove(container);
          
            // GetDashboardApplicableStyles returns a different style list once no legend container
            // remains, so removing a legend asks for the ribbon style menu to be rebuilt.
            if (container.ContentViewType == ContainerContentType.Legend)
            {
                InitilizeRibbonBarStyleMenu();
            }

            // Returns true whenever the method runs to the end.
            return true;
        }

        /// <summary>
        /// Swaps source and destination contaienrs positions
        /// </summary>
        /// <param name="sourceContainer"></param>
        /// <param name="destinationContainer"></param>
        /// <returns></returns>
        public bool SwapContainers(ref ViewContainer sourceContainer, ref ViewContainer destinationContainer)
        {
            // Exchanges position, parent, split location and sequence number between the two
            // containers; Width, Height and content stay with each object. The ref parameters are
            // not reassigned, so both callers' variables still point at the same objects.
            bool result = false;

            int sTop = sourceContainer.Top;
            int sLeft = sourceContainer.Left;
            string sParentCGuid = sourceContainer.ParentContainerGuid;
            SplitLocation sLocation = SplitLocation.None;
            // When splitLocation cannot be parsed, TryParse leaves the enum's zero value, and that
            // value is what gets written to the other container.
            Enum.TryParse(sourceContainer.splitLocation, out sLocation);
            int sSequenceNumber = sourceContainer.SequenceNumber;

            int dTop = destinationContainer.Top;
            int dLeft = destinationContainer.Left;
            string dParentCGuid = destinationContainer.ParentContainerGuid;
            SplitLocation dLocation = SplitLocation.None;
            Enum.TryParse(destinationContainer.splitLocation, out dLocation);
            int dSequenceNumber = destinationContainer.SequenceNumber;

            // All values were read into locals first, so the writes below cannot see half-swapped
            // state.
            sourceContainer.Top = dTop;
            sourceContainer.Left = dLeft;
            sourceContainer.ParentContainerGuid = dParentCGuid;
            sourceContainer.splitLocation = dLocation.ToString();
            sourceContainer.SequenceNumber = dSequenceNumber;

            destinationContainer.Top = sTop;
            destinationContainer.Left = sLeft;
            destinationContainer.ParentContainerGuid = sParentCGuid;
            destinationContainer.splitLocation = sLocation.ToString();
            destinationContainer.SequenceNumber = sSequenceNumber;

            // Returns true unconditionally.
            result = true;
            return result;
        }

        /// <summary>
        /// Fills a new dashboard with copies of this page's properties, containers, shared sessions
        /// and legends. Container guids are translated through copiedContainers so that sessions
        /// and legends on the copy refer to the copy's containers.
        /// </summary>
        protected void CopyCloneBase(Dashboard newDashboard)
        {
            // Assigned through the Properties setter, so CalculateDashboardBody runs on the cloned
            // properties.
            newDashboard.Properties = (DashboardProperties)Properties.Clone();

            // The copy starts with no UI subscriptions and no operating-chart or add-content
            // handler, so it does not raise into the source page's subscribers.
            newDashboard.UnSubscribeUIEvents();
            newDashboard.SetOperatingChartToDashboard = null;
            newDashboard.OnAddContentDialogOpened = null;
            newDashboard.ViewContainers = new MirandaCollection<ViewContainer, MirandaItemProperties>();

            // copied contaienrs and their guids
            var copiedContainers = new Dictionary<string, string>();
            // Maps a clone's guid to the source containers whose ParentContainerGuid is the
            // clone's source, so later children can be reparented to the clone.
            var groupedContainers = new Dictionary<Guid, List<ViewContainer>>();

            int outerCounter = 0;

            // Containers are visited in sequence order; a child finds its cloned parent in
            // groupedContainers only if the parent has a lower sequence number.
            foreach (var vcPair in ViewContainers.OrderBy(p => p.Key.SequenceNumber))
            {
                ViewContainer cloneContainer = new ViewContainer();
                if (this.Properties.DashboardLayout == Layout.Fixed)
                {
                    Guid cOldGuid = vcPair.Key.ContainerGuid;
                    // Finds the clone whose recorded children include this source container; with
                    // no match the default pair yields Guid.Empty, and SingleOrDefault throws if
                    // two groups both contain it.
                    Guid parentGuid = groupedContainers.SingleOrDefault(c => c.Value.SingleOrDefault(ch => ch.ContainerGuid == cOldGuid) != null).Key;
                    cloneContainer = (ViewContainer)vcPair.Key.CopyClone();

                    var isFacetted = false;
                    if (vcPair.Key.AttachedView != null)
                    {
                        // A container whose view's default session has filters counts as faceted,
                        // and faceted containers are marked selected on the copy.
                        isFacetted = vcPair.Key.AttachedView.DefaultDBSession.SessionFilters.Count > 0 ? true : false;
                    }
                    cloneContainer.IsSelected = vcPair.Key.IsSelected || isFacetted;
                    cloneContainer.IsViewLinked = vcPair.Key.IsViewLinked;
                    if (parentGuid != Guid.Empty)
                    {
                        cloneContainer.ParentContainerGuid = Convert.ToString(parentGuid);
                    }

                    // Children are found in the source collection by ParentContainerGuid equal to
                    // this container's source guid.
                    var childContainers = ViewContainers.Keys.Where(con => con.ParentContainerGuid == cOldGuid.ToString()).ToList();
                    if (childContainers.Count > 0)
                    {
                        groupedContainers.Add(cloneContainer.ContainerGuid, childContainers);
                    }
                    // The first container in sequence order is the root of the fixed layout and is
                    // reparented to the new dashboard, overriding any parent set above.
                    if (outerCounter == 0)
                    {
                        cloneContainer.ParentContainerGuid = newDashboard.ViewGuid.ToString();
                    }
                    outerCounter++;
                }
                else
                {
                    // In non-fixed layouts every clone hangs directly under the new dashboard, and
                    // AttachedView is read here without a null check, so each container needs a
                    // view.
                    cloneContainer = (ViewContainer)vcPair.Key.CopyClone();
                    cloneContainer.ParentContainerGuid = newDashboard.ViewGuid.ToString();
                    var isFacetted = false;
                    isFacetted = vcPair.Key.AttachedView.DefaultDBSession.SessionFilters.Count > 0 ? true : false;
                    cloneContainer.IsSelected = vcPair.Key.IsSelected || isFacetted;
                    cloneContainer.IsViewLinked = vcPair.Key.IsViewLinked;
                }

                cloneContainer.ParentDashboard = newDashboard;
                // The source entry's item properties value is passed to the copy's collection
                // along with the clone.
                newDashboard.ViewContainers.Add(cloneContainer, vcPair.Value, false);

                copiedContainers.Add(vcPair.Key.ContainerGuid.ToString(), cloneContainer.ContainerGuid.ToString());
            }

            // The copy's DBSessions contain only clones of this page's shared sessions; unshared
            // sessions are not copied here.
            newDashboard.SharedDBSessionViews = new List<SharedDBSession>();
            newDashboard.DBSessions = new List<DBSession>();
            newDashboard.GlobalLegendList = new List<GlobalLegend>();
            if (this.SharedDBSessionViews != null && this.SharedDBSessionViews.Count > 0)
            {
                foreach (var sharedDBSessionGuid in this.SharedDBSessionViews)
                {
                    var newSession = new SharedDBSession();
                    // Resolves the session by id on this page; it must exist, because Clone is
                    // called on it below.
                    var session = GetDBSession(sharedDBSessionGuid.SessionId);
                    var containerGuidList = new List<string>();
                    foreach (var container in sharedDBSessionGuid.Containers)
                    {
                        var newContainerGuid = copiedContainers[container];
                        containerGuidList.Add(newContainerGuid);
                    }

                    var newDBSession = (DBSession)session.Clone();
                    newDashboard.DBSessions.Add(newDBSession);


                    // The new shared session takes its id from the cloned DBSession, so it stays
                    // paired with that clone in the copy's DBSessions.
                    newSession.SessionId = newDBSession.SessionID.ToString();
                    newSession.ColorIndicator = sharedDBSessionGuid.ColorIndicator;
                    newSession.Containers = containerGuidList;
                    foreach (var containerGuid in containerGuidList)
                    {
                        // Each copied container that shows a view is pointed at the cloned session
                        // instead of the source page's session.
                        var newContainer = newDashboard.ViewContainers.SingleOrDefault(con => con.Key.ContainerGuid.ToString() == containerGuid).Key;
                        if (newContainer != null && newContainer.AttachedView != null)
                        {
                            newContainer.AttachedView.ActiveDBSession = newDBSession;
                        }
                    }

                    newDashboard.SharedDBSessionViews.Add(newSession);

                    // cloning global legends of the shared dbsession
                    var globalLegendLists = new List<GlobalLegend>();

                    // Legends are rebuilt field by field rather than cloned, so their container
                    // references can be translated.
                    if (sharedDBSessionGuid.GlobalLegendList != null && sharedDBSessionGuid.GlobalLegendList.Count > 0)
                    {
                        foreach (var gl in sharedDBSessionGuid.GlobalLegendList)
                        {
                            GlobalLegend newGlbObj = new GlobalLegend();
                            newGlbObj.DropColumnName = gl.DropColumnName;
                            newGlbObj.FCGuid = gl.FCGuid;
                            newGlbObj.StyleName = gl.StyleName;
                            newGlbObj.LegendType = gl.LegendType;
                            // Legends keep their GUID and are tied to the new session's ID.
                            newGlbObj.GlobalLegendGuid = gl.GlobalLegendGuid;
                            newGlbObj.SharedDBSessionGuid = newSession.SessionId;
                            newGlbObj.SeriesName = gl.SeriesName;
                            newGlbObj.SeriesGuid = gl.SeriesGuid;
                            newGlbObj.ParentDashboard = newDashboard;
                            var newshareViewsGuids = new List<string>();

                            foreach (var viewGuid in gl.SharedViewsGuids)
                            {
                                // Legend container guids go through the same mapping as session
                                // containers and throw if a legend lists a container not on this
                                // page.
                                var mappedGuid = copiedContainers[viewGuid];
                                newshareViewsGuids.Add(mappedGuid);
                            }
                            newGlbObj.SharedViewsGuids = newshareViewsGuids;
                            newGlbObj.SharedViewsNames = gl.SharedViewsNames;
                            globalLegendLists.Add(newGlbObj);
                        }
                    }

                    newSession.GlobalLegendList = globalLegendLists;
                    // Keeps the copy's page-level list equal to the union of its sessions' lists.
                    newDashboard.GlobalLegendList.AddRange(globalLegendLists);
                }
            }
        }

        /// <summary>
        /// Returns the selectable page styles: entries 0–4 and 6–8 of ChartStylesList, sorted, with
        /// entry 5 put first only when the page has no legend container. A page with a legend
        /// therefore gets eight styles and one without gets nine; ChartStylesList needs at least
        /// nine entries.
        /// </summary>
        public List<string> GetDashboardApplicableStyles()
        {
            var styles = new List<string>();
            styles.Add(ChartStyles.ChartStylesList[0]);
            styles.Add(ChartStyles.ChartStylesList[1]);
            styles.Add(ChartStyles.ChartStylesList[2]);
            styles.Add(ChartStyles.ChartStylesList[3]);
            styles.Add(ChartStyles.ChartStylesList[4]);
            styles.Add(ChartStyles.ChartStylesList[6]);
            styles.Add(ChartStyles.ChartStylesList[7]);
            styles.Add(ChartStyles.ChartStylesList[8]);
            styles.Sort();

            // Content types are compared by enum name text.
            var globalLegends = ViewContainers.Keys.Where(c => c.ContentViewType.ToString() == ContainerContentType.Legend.ToString()).ToList();
            var glegendCount = globalLegends.Count;
            if (glegendCount == 0)
            {
                styles.Insert(0, ChartStyles.ChartStylesList[5]);
            }
            return styles;
        }

        public override XmlElement GetXml(XmlDocument xDoc)
        {
            try
            {
                // The element is written with this exact name; Load reads whatever element it is
                // handed and does not check the name.
                System.Xml.XmlElement xmlEle = xDoc.CreateElement("Dashbaord");

                xmlEle.SetAttribute("GUID", this.ViewGuid.ToString());
                xmlEle.SetAttribute("EditDashboard", this.EditDashboard.ToString());
                xmlEle.SetAttribute("Name", this.Name);
                xmlEle.SetAttribute("DisplayName", this.DisplayName);
                xmlEle.SetAttribute("SetOperatingChartContainer", this.SetOperatingChartContainer);
                xmlEle.SetAttribute("VisuallySelectedContainer", this.VisuallySelectedContainer);
                xmlEle.SetAttribute("IsQuickFilterPaneVisible", Convert.ToString(this.IsQuickFilterPaneVisible));
                // Stored as bool text, which Load parses back with bool.Parse.
                xmlEle.SetAttribute("isTabNameChanged", this.isTabNameChanged.ToString());
                //xml for Dashboard properties
                xmlEle.AppendChild(Properties.GetXml(xDoc));

                // Each annotation writes its own element under Annotations, in list order.
                System.Xml.XmlElement xAnnotations = xDoc.CreateElement("Annotations");
                foreach (ChartAnnotation annotation in Annotations)
                {
                    xAnnotations.AppendChild(annotation.GetXml(xDoc));
                }
                xmlEle.AppendChild(xAnnotations);


                // Every DBSession of the page is written in full here; the shared-session entries
                // below refer to them only by SessionId.
                System.Xml.XmlElement xmDBSessions = xDoc.CreateElement("DBSessions");

                foreach (var session in this.DBSessions)
                {
                    xmDBSessions.AppendChild(session.GetXml(xDoc));
                }
                xmlEle.AppendChild(xmDBSessions);


                // Shared sessions list only their container guids. Their legends go into a
                // separate sibling GlobalLegends element flattened across sessions, and Load
                // matches them back through each legend's SharedDBSessionGuid attribute.
                System.Xml.XmlElement xmlSessionsViews = xDoc.CreateElement("ViewsSharingDBSessions");
                System.Xml.XmlElement xmlGLendList = xDoc.CreateElement("GlobalLegends");

                foreach (var sessionView in this.SharedDBSessionViews)
                {
                    System.Xml.XmlElement xViewSession = xDoc.CreateElement("ViewsSharingDBSession");
                    // SessionId is trimmed before saving, while Load compares the attribute text
                    // to each legend's SharedDBSessionGuid value.
                    xViewSession.SetAttribute("SessionId", sessionView.SessionId.Trim());

                    foreach (var container in sessionView.Containers)
                    {
                        System.Xml.XmlElement xSharedContainer = xDoc.CreateElement("SharedViewContainer");
                        xSharedContainer.SetAttribute("ContainerGuid", container);
                        xViewSession.AppendChild(xSharedContainer);
                    }

                    // If writing the colour throws, a freshly generated random colour is saved
                    // instead, so the saved colour can differ from the one held in memory.
                    try
                    {
                        xViewSession.SetAttribute("SessionIndicatorColor", sessionView.ColorIndicator);
                    }
                    catch
                    {
                        xViewSession.SetAttribute("SessionIndicatorColor", sessionView.GetRandomColor());
                    }

                    xmlSessionsViews.AppendChild(xViewSession);

                    // Each session's GlobalLegendList must be non-null here, because it is
                    // enumerated without a check.
                    foreach (var gl in sessionView.GlobalLegendList)
                    {
                        XmlElement xGlobalLegend = gl.GetXml(xDoc);
                        xmlGLendList.AppendChild(xGlobalLegend);
                    }
                }

                xmlEle.AppendChild(xmlSessionsViews);
                xmlEle.AppendChild(xmlGLendList);

                return xmlEle;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Restores the page from the element GetXml writes: identity and flags, properties,
        /// containers, annotations, DB sessions, then shared sessions with their legends.
        /// ViewContainers, Properties and CurrentWorkbook must already be set, and GlobalLegendList
        /// is appended to rather than reset.
        /// </summary>
        public override void Load(System.Xml.XmlElement objXmlEleComponent)
        {
            try
            {
                // GUID is required; a missing attribute throws, and the exception is rethrown to
                // the caller.
                this.ViewGuid = Guid.Parse(Convert.ToString(objXmlEleComponent.Attributes["GUID"].Value));
                if (objXmlEleComponent.Attributes["isTabNameChanged"] != null)
                {
                    isTabNameChanged = bool.Parse(objXmlEleComponent.Attributes["isTabNameChanged"].Value);
                }

                // An absent EditDashboard attribute means false, not the constructor's default of
                // true.
                if (objXmlEleComponent.Attributes["EditDashboard"] != null)
                {
                    this.EditDashboard = Convert.ToBoolean(objXmlEleComponent.Attributes["EditDashboard"].Value);
                }
                else
                {
                    this.EditDashboard = false;
                }
                // Name is required in the same way as GUID.
                this.Name = Convert.ToString(objXmlEleComponent.Attributes["Name"].Value);

                // Loading Display Name 
                try
                {
                    // Both a missing DisplayName attribute (the access throws) and an empty one
                    // fall back to the text "Dashboard".
                    this.DisplayName = (String.IsNullOrEmpty(Convert.ToString(objXmlEleComponent.Attributes["DisplayName"].Value)))
                        ? "Dashboard"
                        : Convert.ToString(objXmlEleComponent.Attributes["DisplayName"].Value);
                }
                catch
                {
                    this.DisplayName = "Dashboard";
                }

                try
                {
                    // A missing attribute leaves an empty string, which lets the container loop
                    // below choose the operating container.
                    SetOperatingChartContainer = Convert.ToString(objXmlEleComponent.Attributes["SetOperatingChartContainer"].Value);
                }
                catch
                {
                    SetOperatingChartContainer = string.Empty;
                }

                // Without the attribute, VisuallySelectedContainer keeps whatever value it already
                // had.
                if (objXmlEleComponent.Attributes["VisuallySelectedContainer"] != null)
                {
                    this.VisuallySelectedContainer = Convert.ToString(objXmlEleComponent.Attributes["VisuallySelectedContainer"].Value);
                }

                try
                {
                    // Missing or unparseable values both leave the quick filter pane hidden.
                    IsQuickFilterPaneVisible = Convert.ToBoolean(objXmlEleComponent.Attributes["IsQuickFilterPaneVisible"].Value);
                }
                catch (Exception)
                {
                    IsQuickFilterPaneVisible = false;
                }

                //loading Dashboard properties
                XmlElement xEle = (XmlElement)objXmlEleComponent.SelectSingleNode(".//DashboardProperties");
                Properties.Load(xEle);

                // ".//Container" also matches nested elements, and those whose parent is
                // ContainerHeader are skipped; only the rest become page containers.
                foreach (XmlElement xmlE in objXmlEleComponent.SelectNodes(".//Container"))
                {
                    if (xmlE.ParentNode.Name != "ContainerHeader")
                    {
                        var container = new ViewContainer();
                        container.Load(xmlE);
                        container.ParentDashboard = this;
                        // A saved sequence number of 0 is replaced by the count plus one, so a
                        // third container saved with 0 gets 3; this can equal a number another
                        // container saved.
                        container.SequenceNumber = container.SequenceNumber == 0 ? this.ViewContainers.Count + 1 : container.SequenceNumber;
                        this.ViewContainers.Add(container, new MirandaItemProperties());
                        // While no operating container is known, each container overwrites the
                        // value: one without a view sets it to empty, so the first container that
                        // has a view becomes the operating one.
                        if (string.IsNullOrEmpty(SetOperatingChartContainer))
                        {
                            this.SetOperatingChartContainer = !string.IsNullOrEmpty(container.AttachedViewGuid) ? Convert.ToString(container.ContainerGuid) : string.Empty;
                        }
                    }
                }

                // Annotations start empty, and each child of the Annotations element is loaded as
                // one annotation.
                Annotations = new MirandaList<ChartAnnotation>();
                if (objXmlEleComponent["Annotations"] != null)
                {
                    foreach (System.Xml.XmlNode annotationNode in objXmlEleComponent["Annotations"])
                    {
                        ChartAnnotation annotation = new ChartAnnotation();
                        annotation.Load((System.Xml.XmlElement)annotationNode);
                        Annotations.Add(annotation);
                    }
                }


                // The session list is replaced before reading, so sessions from earlier loads do
                // not remain.
                this.DBSessions = new List<DBSession>();

                if (objXmlEleComponent["DBSessions"] != null)
                {
                    // Clear exsiting dbsessions for loaded dashboard page
                    if (objXmlEleComponent["DBSessions"].ChildNodes.Count > 0)
                    {
                        this.DBSessions.Clear();
                    }
                    foreach (System.Xml.XmlNode dbSessionNode in objXmlEleComponent["DBSessions"])
                    {
                        // Each session is built against the workbook's IMDDB and given the keys of
                        // the workbook's data sets, so CurrentWorkbook and its DataSheet must be
                        // available.
                        var dbsession = new DBSession(this.CurrentWorkbook.IMDDB);
                        dbsession.Load((System.Xml.XmlElement)dbSessionNode, this.CurrentWorkbook.DataSheet.DataSets.Select(d => d.Key).ToList());
                        this.DBSessions.Add(dbsession);
                    }
                }


                this.SharedDBSessionViews = new List<SharedDBSession>();
                if (objXmlEleComponent["ViewsSharingDBSessions"] != null && objXmlEleComponent["ViewsSharingDBSessions"].ChildNodes.Count > 0)
                {
                    // Clear existing dbsessions list for loaded dashboard page
                    this.SharedDBSessionViews.Clear();

                    foreach (XmlNode xSharedViewdSession in objXmlEleComponent["ViewsSharingDBSessions"])
                    {
                        var sharedViewdSession = new SharedDBSession();
                        // SessionId is required on every shared-session node.
                        sharedViewdSession.SessionId = Convert.ToString(xSharedViewdSession.Attributes["SessionId"].Value);
                        try
                        {
                            // A missing colour attribute gets a random colour, as in GetXml.
                            sharedViewdSession.ColorIndicator = Convert.ToString(xSharedViewdSession.Attributes["SessionIndicatorColor"].Value);
                        }
                        catch
                        {
                            sharedViewdSession.ColorIndicator = sharedViewdSession.GetRandomColor();
                        }

                        // Every child node is read as a shared container and must carry a
                        // ContainerGuid attribute.
                        foreach (XmlNode xSharedSessionContainers in xSharedViewdSession.ChildNodes)
                        {
                            var containerGuid = Convert.ToString(xSharedSessionContainers.Attributes["ContainerGuid"].Value);
                            sharedViewdSession.Containers.Add(containerGuid);
                        }

                        // Legends are taken from the sibling GlobalLegends element; each legend
                        // node must have a SharedDBSessionGuid attribute and is kept only for the
                        // session whose id equals it.
                        if (objXmlEleComponent["GlobalLegends"] != null)
                        {
                            var globalLegendList = new List<GlobalLegend>();
                            foreach (XmlNode xGlobalLegendNode in objXmlEleComponent["GlobalLegends"])
                            {
                                if (sharedViewdSession.SessionId == xGlobalLegendNode.Attributes["SharedDBSessionGuid"].Value)
                                {
                                    var globalLegendObj = new GlobalLegend();
                                    globalLegendObj.ParentDashboard = this;
                                    globalLegendObj.Load(xGlobalLegendNode);
                                    // Only legends whose FCGuid is non-null after loading are
                                    // attached to the session.
                                    if (globalLegendObj.FCGuid != null)
                                    {
                                        globalLegendList.Add(globalLegendObj);
                                    }
                                }
                            }
                            sharedViewdSession.GlobalLegendList = globalLegendList;
                            // The page-level list accumulates across sessions, so it ends up
                            // holding the legends of every shared session loaded here.
                            this.GlobalLegendList.AddRange(sharedViewdSession.GlobalLegendList);
                        }
                        this.SharedDBSessionViews.Add(sharedViewdSession);
                    }
                }
                // Registers the page's MappedUrl against the dashboard container page, passing
                // ViewGuid as dashboardid; it runs last, after ViewGuid has been read.
                UrlMapping.AddMapping(this.MappedUrl, "dashboardcontainer.html?basehtml=dashboard.xhtml&dashboardid=" + this.ViewGuid);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Adds a new Container based on input and 
        /// chooses correct margin Top and Left depending on the 
        /// LayoutType dashboard is using currently
        /// </summary>
        /// <param name="cWidth">Width of the container to create</param>
        /// <param name="cHeight">Height of the container to create</param>
        /// <returns>New created container</returns>
        public ViewContainer AddNewContainer(int cWidth, int cHeight)
        {
            // Builds a split-free container parented to this page, sets its margin by layout, and
            // registers it through AddContainer.
            ViewContainer viewContainer = null;
            try
            {
                viewContainer = new ViewContainer();
                viewContainer.Width = cWidth;
                viewContainer.Height = cHeight;
                viewContainer.ParentContainerGuid = this.ViewGuid.ToString();
                viewContainer.splitType = SplitType.None.ToString();
                // Fixed layouts use no margin; every other layout gets 5 on top and left, and
                // Custom layout containers are then also cascaded by AddContainer.
                if (this.Properties.DashboardLayout == Quest.Analytics.Model.Enums.Layout.Fixed)
                {
                    viewContainer.Margin.Top = 0;
                    viewContainer.Margin.Left = 0;
                }
                else
                {
                    viewContainer.Margin.Top = 5;
                    viewContainer.Margin.Left = 5;
                }
                // AddContainer assigns the sequence number, guid, layout and parent dashboard, so
                // the returned container is already on the page.
                AddContainer(viewContainer, string.Empty);
            }
            catch (Exception exc)
            {
                throw exc;
            }

            return viewContainer;
        }
        /// <summary>
        /// Raises OnPageSizeChanged with the action "DashboardPageSizeChanged" and the paper name
        /// as the only argument; nothing happens when there is no subscriber.
        /// </summary>
        public void ChangeDashboardPageSize(string paperName)
        {
            if (OnPageSizeChanged != null)
            {
                WebUIArgs webuiargs = new WebUIArgs("DashboardPageSizeChanged", new Object[] { paperName });
                OnPageSizeChanged(this, webuiargs);
            }

        }
        /// <summary>
        /// Change the Dashboard Page Style
        /// </summary>
        /// <param name="styleName">HTML Style Name</param>
        public void ChangeDashboardStyle(string styleName)
        {
            // The style name travels as the single argument of a "DashboardStyleChanged" request,
            // and nothing happens when there is no subscriber.
            if (OnStyleChanged != null)
            {
                WebUIArgs webuiargs = new WebUIArgs("DashboardStyleChanged", new Object[] { styleName });
                OnStyleChanged(this, webuiargs);
            }
        }
        public void CloseSelectedView(ViewDataBase view)
        {
            OnCloseViewSeleted?.Invoke(view);
        }
        public void InitilizeRibbonBarStyleMenu()
        {
            // Sends the menu request with a single empty-string argument; subscribers receive the
            // action name only.
            WebUIArgs webuiargs = new WebUIArgs("InitilizeRibbonBarStyleMenu", new Object[] { "" });
            OnInitRibbionBarStyleMenu?.Invoke(this, webuiargs);
        }
        /// <summary>
        /// Invokes to check wheather controller has called something assigned to OnCloseAddContentDialog event
        /// </summary>
        /// <param name="ActionData"></param>
        /// <returns></returns>
        public bool InvokeOnCloseAddContentDialog(System.Collections.Generic.Dictionary<string, object> ActionData)
        {
            // Defaults to true when no handler is attached; with several handlers, a multicast
            // delegate returns the result of the last one.
            bool isProcessComplete = true;

            if (OnAddContentDialogClosed != null)
            {
                isProcessComplete = this.OnAddContentDialogClosed(ActionData);
            }

            return isProcessComplete;
        }
        public bool InvokeOnOpenAddContentDialog(string dashboardGuid, string selectedContainerGuid, string splitType)
        {
            // Same default of true without a handler; the three strings are passed to the handler
            // in the given order.
            bool isProcessComplete = true;

            if (OnAddContentDialogOpened != null)
            {
                isProcessComplete = this.OnAddContentDialogOpened(dashboardGuid, selectedContainerGuid, splitType);
            }

            return isProcessComplete;
        }
        public void OpenSelectedView(ViewDataBase view)
        {
            OnOpenViewSelected?.Invoke(view);
        }
        /// <summary>
        /// Does nothing without a subscriber, which is why RemoveContainerFromSharedDBSession
        /// writes SetOperatingChartContainer itself before calling this.
        /// </summary>
        public void SetOperatingChart(ViewContainer container)
        {
            if (SetOperatingChartToDashboard != null)
            {
                SetOperatingChartContainer = container.ContainerGuid.ToString();
                SetOperatingChartToDashboard(container);
            }
        }
        public void UpdateViewOnChartRemove(ViewDataBase view, ViewContainer containerToBind)
        {
            OnContainerChartRemoved?.Invoke(view, containerToBind);
        }
        /// <summary>
        /// Moves the container into the given shared session and returns whether it was added; if
        /// it is already listed there, nothing changes and false is returned.
        /// </summary>
        public bool AddContainerToSharedDBSession(ViewContainer container, SharedDBSession sharedDBSession)
        {
            try
            {
                bool isAdded = false;

                if (!CheckIsContainerInSharedDBSession(container.ContainerGuid.ToString(), sharedDBSession))
                {
                    // remove from other shared sessions if already in 
                    SharedDBSession sdbSession = GetSharedDBSession(container.ContainerGuid.ToString());
                    if (sdbSession != null)
                    {
                        RemoveContainerFromSharedDBSession(container, sdbSession);
                    }

                    sharedDBSession.Containers.Add(container.ContainerGuid.ToString());
                    // The view must be attached; its active session becomes the session's
                    // DBSession, or null when SessionId matches no entry in DBSessions.
                    container.AttachedView.ActiveDBSession = GetDBSession(sharedDBSession.SessionId);
                    container.AttachedView.updateSchemaState();
                    isAdded = true;
                }

                return isAdded;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        /// <summary>
        /// A null session or a session without the guid gives false; guids are compared as exact
        /// strings.
        /// </summary>
        public bool CheckIsContainerInSharedDBSession(string containerGuid, SharedDBSession sharedDBSession)
        {
            bool isThere = false;

            if (sharedDBSession != null && sharedDBSession.Containers.Any(c => c == containerGuid))
            {
                isThere = true;
            }

            return isThere;
        }
        /// <summary>
        /// Scans every session without stopping early and skips null entries; true if any session
        /// lists the guid.
        /// </summary>
        public bool CheckIsContainerInAnySharedDBSession(string containerGuid)
        {
            bool isThere = false;
            foreach (SharedDBSession sdbSession in SharedDBSessionViews)
            {
                if (sdbSession != null)
                {
                    if (sdbSession.Containers.Any(c => c == containerGuid))
                    {
                        isThere = true;
                    }
                }
            }

            return isThere;
        }
        /// <summary>
        /// Groups charts with identical data sets into shared sessions. For example, with A, B, C
        /// on the same data sets and D on others, visiting A yields [A, B, C], a session is created
        /// from A, and B and C join it; B and C are then skipped as already shared, and D matches
        /// only itself, so nothing happens for it.
        /// </summary>
        public void CreateDefaultSharedDBSession(ViewContainer firstAddedContainer = null)
        {
            // SharedDBSession is for multiple views added on dashbaord with same DataSets for all are added (Join/ONE data set)

            SharedDBSession sdbs = null;

            var chartViews = ViewContainers.Keys.Where(c => c.AttachedView != null).ToList();
            // With fewer than two charts that have views, nothing is shared.
            if (chartViews.Count > 1)
            {
                foreach (ViewContainer container in chartViews)
                {
                    bool isInSharedSession = CheckIsContainerInAnySharedDBSession(container.ContainerGuid.ToString());
                    if (!isInSharedSession)
                    {
                        // means this view is not in shared build a shared session 
                        var matchingViews = GetViewsHavingSameDataSets(container.ContainerGuid);
                        if (matchingViews.Count > 1)
                        {
                            ViewContainer actualContainerToKeep = null;
                            // When firstAddedContainer is given, it is used as the kept container
                            // for every group found in this pass.
                            if (firstAddedContainer != null)
                            {
                                actualContainerToKeep = firstAddedContainer;
                            }
                            else
                            {
                                actualContainerToKeep = matchingViews[0];
                            }
                            // The kept container is taken out of the list so that only the others
                            // are appended to the new session, which already lists the kept one.
                            matchingViews.Remove(actualContainerToKeep);
                            if (matchingViews.Count > 0)
                            {
                                sdbs = CreateNewSharedDBSession(actualContainerToKeep);
                            }

                            if (sdbs != null)
                            {
                                List<string> containerGuids = matchingViews.Select(c => c.ContainerGuid.ToString()).ToList();
                                if (containerGuids.Count > 0)
                                {
                                    sdbs.Containers.AddRange(containerGuids);
                                    // Every joining chart is pointed at the shared DBSession.
                                    foreach (var matchingView in matchingViews)
                                    {
                                        // Joining charts use the session's DBSession through
                                        // GetDBSession, which CreateNewSharedDBSession has just
                                        // added to DBSessions.
                                        matchingView.AttachedView.ActiveDBSession = GetDBSession(sdbs.SessionId);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Starts a shared session from one container: its view's default session is cloned, made
        /// active and added to DBSessions, and a SharedDBSession listing only this container is
        /// registered with a colour no other session uses.
        /// </summary>
        public SharedDBSession CreateNewSharedDBSession(ViewContainer container)
        {
            DBSession newDBSession = (DBSession)container.AttachedView.DefaultDBSession.Clone();
            container.AttachedView.ActiveDBSession = newDBSession;
            DBSessions.Add(newDBSession);

            List<string> chartContainers = new List<string>();
            chartContainers.Add(container.ContainerGuid.ToString());
            SharedDBSession session = new SharedDBSession();
            session.SessionId = newDBSession.SessionID.ToString();
            session.Containers = chartContainers;

            // The query is lazy, so each pass of the loop re-reads the current sessions' colours;
            // the new session is added only afterwards, so its own colour is not counted.
            var colors = SharedDBSessionViews.Select(c => c.ColorIndicator);
            string hexColor = string.Empty;
            // Random colours are drawn until one differs from every existing session colour.
            do
            {
                hexColor = session.GetRandomColor();
                session.ColorIndicator = hexColor;
            }
            while (colors.Contains(hexColor));

            SharedDBSessionViews.Add(session);

            return session;
        }
        /// <summary>
        /// Finds the first shared session that lists the container, then its DBSession by id;
        /// returns null when the container is not shared or no DBSession has that id.
        /// </summary>
        public DBSession GetDBSession(ViewContainer container)
        {
            DBSession session = null;
            foreach (var dbSessionView in this.SharedDBSessionViews)
            {
                var gUidList = dbSessionView.Containers.Where(s => s == container.ContainerGuid.ToString()).ToList();
                if (gUidList != null && gUidList.Count > 0)
                {
                    session = this.DBSessions.Where(f => f.SessionID.ToString() == dbSessionView.SessionId).FirstOrDefault();
                    break;
                }
            }

            return session;
        }
        /// <summary>
        /// Matches on the SessionID text; returns null when nothing matches.
        /// </summary>
        public DBSession GetDBSession(string dbsessionKey)
        {
            DBSession session = null;
            session = this.DBSessions.Where(f => f.SessionID.ToString() == dbsessionKey).FirstOrDefault();

            return session;
        }
        /// <summary>
        /// Returns the SessionId of the last shared session listing any of the given containers;
        /// with containers spread over sessions S1 and S2 in that order, S2's id is returned, and
        /// an empty string when none match.
        /// </summary>
        public string GetDBSessionGuid(List<ViewContainer> containers)
        {
            string singleId = string.Empty;

            foreach (var dbSessionView in SharedDBSessionViews)
            {
                var gUidList = dbSessionView.Containers.Join(containers, s => s, c => c.ContainerGuid.ToString(), (s, c) => s).ToList();
                if (gUidList != null && gUidList.Count > 0)
                {
                    singleId = dbSessionView.SessionId;
                }
            }

            return singleId;
        }
        /// <summary>
        /// Returns the first session listing the guid, or null.
        /// </summary>
        public SharedDBSession GetSharedDBSession(string containerGuid)
        {
            return this.SharedDBSessionViews.Where(sdb => sdb.Containers.Where(c => c == containerGuid).Count() > 0).FirstOrDefault();
        }
        /// <summary>
        /// Collects the containers whose views use exactly the same data sets as the given
        /// container's, the container itself included. References {d1, d2} match a view with {d2,
        /// d1}, but not {d1, d3} or {d1} alone.
        /// </summary>
        public List<ViewContainer> GetViewsHavingSameDataSets(Guid viewContainerGuid)
        {
            var viewLst = ViewContainers.Keys.Where(c => c.AttachedView != null).ToList();

            var viewsWithCompleteMatch = new List<ViewContainer>();

            // The reference container must be on the page with a view; otherwise FirstOrDefault
            // yields null and the following Select throws.
            var vDataSetGuidLstOfViewId = viewLst.Where(v => v.ContainerGuid == viewContainerGuid && v.AttachedView != null).Select(v => v.AttachedView.AllDatasets).FirstOrDefault().Select(dsn => dsn.GUID).ToList();
            foreach (var v in viewLst)
            {
                // Counts are compared first, so a view with a different number of data sets is
                // rejected before the join.
                if (v.AttachedView != null && v.AttachedView.AllDatasets.Count == vDataSetGuidLstOfViewId.Count)
                {

                    var matchedList = v.AttachedView.AllDatasets.Join(vDataSetGuidLstOfViewId, vdsg => vdsg.GUID, d => d, (vdsg, d) => vdsg.GUID).ToList();
                    if (vDataSetGuidLstOfViewId != null && matchedList != null && matchedList.Count == vDataSetGuidLstOfViewId.Count)
                    {
                        viewsWithCompleteMatch.Add(v);
                    }
                }
            }

            return viewsWithCompleteMatch;
        }
        /// <summary>
        /// Builds thumbnails for every container in the same shared session as the given one, the
        /// given one included, in ViewContainers order; the result is empty when that container is
        /// not shared.
        /// </summary>
        public List<DBSessionViewThumbnail> GetViewsOfSharedDBSession(string containerGuid)
        {
            List<DBSessionViewThumbnail> listOfViews = new List<DBSessionViewThumbnail>();
            var session = GetSharedDBSession(containerGuid);

            if (session != null)
            {
                listOfViews = ViewContainers.Keys.Join(session.Containers, d => d.ContainerGuid.ToString(), mc =>mc, (d, mc) => new DBSessionViewThumbnail()
                {
                    ContainerGuid= d.ContainerGuid.ToString(),
                    ContainerTitle=d.ContainerName,
                    DbSessionGuid= session.SessionId,
                    IsSharingDbSession=true
                }).ToList();
            }
            return listOfViews;
        }
        /// <summary>
        /// Detaches a container from a shared session and returns true in every case. The outer
        /// check looks at all sessions, not only the one passed in.
        /// </summary>
        public bool RemoveContainerFromSharedDBSession(ViewContainer container, SharedDBSession sharedDBSession)
        {
            if (CheckIsContainerInAnySharedDBSession(container.ContainerGuid.ToString()))
            {
                #region ContiainerToBeRemovedManage
                if (container.AttachedView != null)
                {
                    // The view's first session is replaced with a clone of the shared session's
                    // current state, so it keeps that state privately; ActiveDBSession must be
                    // non-null here.
                    container.AttachedView.DBSessions[0] = (DBSession)container.AttachedView.ActiveDBSession.Clone();
                    container.AttachedView.ActiveDBSession = null;
                    // A second entry in DBSessions is dropped, leaving only the private copy.
                    if (container.AttachedView.DBSessions.Count > 1)
                    {
                        container.AttachedView.DBSessions.Remove(container.AttachedView.DBSessions[1]);
                    }
                    container.AttachedView.updateSchemaState();
                }
                #endregion


                // The guid leaves the session before the legend cleanup, so legends are judged on
                // the remaining containers.
                sharedDBSession.Containers.Remove(container.ContainerGuid.ToString());

                // Legends of this session that fall to one chart or fewer are removed and their
                // legend containers emptied.
                RemoveChartContainerFromGlobalLegend(container.ContainerGuid.ToString(), sharedDBSession);

                // A session left with one container is dissolved: removing B from a session of A
                // and B leaves A, which becomes a normal view with its own session copy.
                if (sharedDBSession.Containers.Count == 1)
                {
                    // if there is only 1 view in the dbsession, trasform it into that normal view from shared.

                    string containerGuid = sharedDBSession.Containers.FirstOrDefault();
                    ViewContainer viewContainer = GetContainer(Guid.Parse(containerGuid));
                    if (viewContainer.AttachedView != null)
                    {
                        // The remaining view's private copy comes from the removed view's active
                        // session while that is still set, and otherwise from its own active
                        // session.
                        if (container.AttachedView != null && container.AttachedView.ActiveDBSession != null)
                        {
                            viewContainer.AttachedView.DBSessions[0] = (DBSession)container.AttachedView.ActiveDBSession.Clone();
                        }
                        else
                        {
                            viewContainer.AttachedView.DBSessions[0] = (DBSession)viewContainer.AttachedView.ActiveDBSession.Clone();
                        }

                        viewContainer.AttachedView.ActiveDBSession = null;
                        if (viewContainer.AttachedView.DBSessions.Count > 1)
                        {
                            viewContainer.AttachedView.DBSessions.Remove(viewContainer.AttachedView.DBSessions[1]);
                        }
                    }
                    viewContainer.AttachedView.updateSchemaState();

                    // The shared DBSession is deleted from the page and the SharedDBSession entry
                    // removed, so GetDBSession and GetSharedDBSession no longer find it.
                    var sharedDBSessionObj = this.DBSessions.Where(p => p.SessionID.ToString() == sharedDBSession.SessionId).FirstOrDefault();
                    DBSessions.Remove(sharedDBSessionObj);
                    SharedDBSessionViews.Remove(sharedDBSession);

                    SetOperatingChartContainer = viewContainer.ContainerGuid.ToString();
                    SetOperatingChart(viewContainer);
                }
                else if (sharedDBSession.Containers.Count > 1)
                {
                     // When two or more containers remain, the first one listed becomes the
                     // operating chart.
                     string containerGuid = sharedDBSession.Containers.FirstOrDefault();
                    ViewContainer viewContainer = GetContainer(Guid.Parse(containerGuid));

                    SetOperatingChartContainer = viewContainer.ContainerGuid.ToString();
                    SetOperatingChart(viewContainer);
                }
            }
            return true;
        }
        /// <summary>
        /// Creates the Color legends for a dashboard page, one per each attached dbsession
        /// Only views under same session in the container ids list passed as param will come under the Global color Legend
        /// </summary>
        /// <returns></returns>
        public List<GlobalLegend> CreateOrUpdateGlobalLegends()
        {
            // Rebuilds every legend on the page. For each shared session it runs three passes —
            // shape legends grouped by the MarkShape column's FCGUID, colour legends grouped by
            // the colour column's FCGUID, and one axis legend for charts whose unmarked series
            // match — keeping a legend only when it covers more than one container. Existing
            // legends that match are reused, so their guids and legend containers survive.
            this.GlobalLegendList = new List<GlobalLegend>();

            // Iterates over a snapshot of the session ids and looks each session up again by id.
            var sseesionIds = this.SharedDBSessionViews.Select(s => s.SessionId).ToList();
            foreach (var sharedDBSessionGuid in sseesionIds)
            {
                var sharedDBSession = this.SharedDBSessionViews.Where(s => s.SessionId == sharedDBSessionGuid).FirstOrDefault();

                List<GlobalLegend> newColorLegends = new List<GlobalLegend>();
                //Page Color Legends
                #region Create/Update ShapeLegend
                var objContainerContent = from a in ViewContainers.Keys.Join(sharedDBSession.Containers, v => v.ContainerGuid.ToString(), j => j, (v, j) => new { v, j })
                                          where a.v.AttachedView != null && ((ChartViewBase)a.v.AttachedView).GetAllDropColumns().Where(d => d.DROP_AREA == "MarkShape").ToList().Count != 0
                                          select new ContainerShapeDropColumn
                                          {
                                              ContainerGuid = a.v.ContainerGuid.ToString(),
                                              Chart_ShapeDropColumn = ((ChartViewBase)a.v.AttachedView).GetAllDropColumns().Where(d => d.DROP_AREA == "MarkShape").FirstOrDefault()
                                          };
                if (objContainerContent.ToArray().Count() > 0)
                {


                    // One group per MarkShape column FCGUID, each holding the containers that use
                    // it.
                    var objShapeGroup = from sl in objContainerContent.ToArray()
                                        group sl by sl.Chart_ShapeDropColumn.FCGUID into g
                                        select new { key = g.Key, gl = g };

                    foreach (var gl in objShapeGroup)
                    {
                        #region ShapelegendObject
                        GlobalLegend glObj = new GlobalLegend();
                        glObj.LegendType = ContentLegendType.ShapeLegend;
                        glObj.GlobalLegendGuid = Guid.NewGuid();
                        glObj.FCGuid.Add(gl.key);
                        glObj.SharedDBSessionGuid = sharedDBSessionGuid;
                        glObj.ParentDashboard = this;
                        glObj.StyleName = Style.Corporate.ToString();
                        var containers = gl.gl;
                        var cNames = new List<string>();
                        var cGuids = new List<string>();
                        foreach (var containerchartShapeDropCol in containers.ToList())
                        {
                            // DropColumnName is cleared on every iteration, so only the last
                            // container's column friendly name remains.
                            glObj.DropColumnName.Clear();
                            glObj.DropColumnName.Add(containerchartShapeDropCol.Chart_ShapeDropColumn.Column.FriendlyName);
                            var c = ViewContainers.Keys.Where(c1 => c1.ContainerGuid.ToString() == containerchartShapeDropCol.ContainerGuid.ToString()).FirstOrDefault();
                            // A container is listed once per legend even if it appears several
                            // times in the group.
                            if (!cGuids.Contains(c.ContainerGuid.ToString()))
                            {
                                cGuids.Add(c.ContainerGuid.ToString());
                                cNames.Add(c.Header.Html);
                            }
                        }
                        #endregion
                        #region MatchingEventsFound
                        // An existing legend matches when all of its FCGuid entries also appear in
                        // the new one's and the legend type is the same: existing {x} matches new
                        // {x}, while existing {x, y} does not.
                        var alreadyglObj = (from p in sharedDBSession.GlobalLegendList
                                            where p.FCGuid.Intersect(glObj.FCGuid).Count() == p.FCGuid.Count
                                            && glObj.LegendType == p.LegendType
                                            select p).FirstOrDefault();

                        // Reusing the existing legend keeps its GlobalLegendGuid, so the legend
                        // container whose AttachedViewGuid points at it stays bound; the new glObj
                        // is discarded.
                        if (alreadyglObj != null)
                        {
                            alreadyglObj.SharedViewsGuids = cGuids;
                            alreadyglObj.SharedViewsNames = cNames;

                            // A reused legend covering one container or none is dropped and its
                            // legend container emptied.
                            if (cGuids.Count <= 1)
                            {
                                sharedDBSession.GlobalLegendList.Remove(alreadyglObj);
                                var container = ViewContainers.Keys.Where(c => c.AttachedViewGuid == alreadyglObj.GlobalLegendGuid.ToString()).FirstOrDefault();
                                if (container != null)
                                {
                                    container.RemoveViewFromContainer();
                                }
                            }
                            else
                            {
                                newColorLegends.Add(alreadyglObj);
                            }
                        }
                        #endregion
                        #region CreatingNewGlobalLobjShape
                        else
                        {
                            // A new legend is created only when at least two containers share the
                            // column.
                            if (cGuids.Count > 1)
                            {
                                glObj.SharedViewsGuids = cGuids;
                                glObj.SharedViewsNames = cNames;
                                if (glObj.FCGuid != null)
                                {
                                    sharedDBSession.GlobalLegendList.Add(glObj);
                                    newColorLegends.Add(glObj);
                                }

                            }
                        }
                        #endregion
                    }
                }
                #endregion


                var newColorLegends2 = new List<GlobalLegend>();

                #region Create/Update ColorLegend
                // Gathers every chart's marks per container, since one chart can colour several
                // marks by different columns.
                var objContainerChartMarks = (from a in ViewContainers.Keys.Join(sharedDBSession.Containers, v => v.ContainerGuid.ToString(), j => j, (v, j) => new { v, j })
                                              where a.v.AttachedView != null
                                              select new
                                              {
                                                  ContainerGuid = a.v.ContainerGuid,
                                                  Chart_Marks = ((ChartViewBase)a.v.AttachedView).GetChartMarks()
                                              }).ToArray();

                if (objContainerChartMarks.Length > 0)
                {
                    var objContainerChartMark = new List<ContainerChartMark>();
                    foreach (var containerMarks in objContainerChartMarks)
                    {
                        foreach (var chartMark in containerMarks.Chart_Marks)
                        {
                            ContainerChartMark containerChartMark = new ContainerChartMark();
                            containerChartMark.ContainerGuid = containerMarks.ContainerGuid.ToString();
                            containerChartMark.Chart_Mark = chartMark;
                            objContainerChartMark.Add(containerChartMark);
                        }
                    }

                    // Marks without colour, or with colour not bound to a dropped column, cannot
                    // form a colour legend and are skipped.
                    var objColorGroup = from sl in objContainerChartMark
                                        where sl.Chart_Mark.Color != null
                                            && sl.Chart_Mark.Color.DroppedColumn != null
                                        group sl by sl.Chart_Mark.Color.DroppedColumn.FCGUID into g
                                        select new { key = g.Key, gl = g };
                    foreach (var gl in objColorGroup)
                    {
                        #region ColorlegendObject
                        GlobalLegend glObj = new GlobalLegend();
                        glObj.GlobalLegendGuid = Guid.NewGuid();
                        glObj.LegendType = ContentLegendType.ColorLegend;
                        glObj.FCGuid.Add(gl.key);
                        glObj.SharedDBSessionGuid = sharedDBSessionGuid;
                        glObj.ParentDashboard = this;
                        glObj.StyleName = Style.Corporate.ToString();
                        var containers = gl.gl;
                        var cNames = new List<string>();
                        var cGuids = new List<string>();
                        // As in the shape pass, the drop column name ends up as the last
                        // container's and container guids are de-duplicated.
                        foreach (var containerchartMark in containers.ToList())
                        {
                            glObj.DropColumnName.Clear();
                            glObj.DropColumnName.Add(containerchartMark.Chart_Mark.Color.DroppedColumn.Column.FriendlyName);
                            var c = ViewContainers.Keys.Where(c1 => c1.ContainerGuid.ToString() == containerchartMark.ContainerGuid.ToString()).FirstOrDefault();
                            if (!cGuids.Contains(c.ContainerGuid.ToString()))
                            {
                                cGuids.Add(c.ContainerGuid.ToString());
                                cNames.Add(c.Header.Html);
                            }
                        }
                        #endregion
                        #region MatchingEventsFound
                        var alreadyglObj = (from p in sharedDBSession.GlobalLegendList
                                            where p.FCGuid.Intersect(glObj.FCGuid).Count() == p.FCGuid.Count
                                            && glObj.LegendType == p.LegendType
                                            select p).FirstOrDefault();

                        if (alreadyglObj != null)
                        {
                            alreadyglObj.SharedViewsGuids = cGuids;
                            alreadyglObj.LegendType = ContentLegendType.ColorLegend;
                            alreadyglObj.SharedViewsNames = cNames;
                            // Series details come from the first non-scatter chart in the session,
                            // using its first series coloured by this group's column.
                            var item = (from s in ViewContainers.Keys.Join(sharedDBSession.Containers, vc1 => vc1.ContainerGuid.ToString(), d => d, (vc1, d) => new { vc1, d })
                                        where s.vc1.AttachedView != null && s.vc1.AttachedViewType != "ScatterPlot"
                                        select (ChartViewBase)s.vc1.AttachedView).FirstOrDefault();
                            if (item != null && item.Series.Count > 0)
                            {
                                var items = item.Series.Where(c => c.Marks != null && c.Marks.Color != null && c.Marks.Color.DroppedColumn != null && c.Marks.Color.DroppedColumn.FCGUID == gl.key).FirstOrDefault();
                                if (items != null)
                                {
                                    alreadyglObj.SeriesGuid = items.GUID.ToString();
                                    alreadyglObj.SeriesName = items.SeriesName;
                                }
                            }
                            // As for shapes, a reused colour legend covering one container or none
                            // is dropped and its container emptied.
                            if (cGuids.Count <= 1)
                            {
                                sharedDBSession.GlobalLegendList.Remove(alreadyglObj);
                                var container = ViewContainers.Keys.Where(c => c.AttachedViewGuid == alreadyglObj.GlobalLegendGuid.ToString()).FirstOrDefault();
                                if (container != null)
                                {
                                    container.RemoveViewFromContainer();
                                }
                            }
                            else
                            {
                                newColorLegends2.Add(alreadyglObj);
                            }
                        }
                        #endregion
                        #region CreatingNewGlobalLobjColor
                        else
                        {
                            if (cGuids.Count > 1)
                            {
                                glObj.SharedViewsGuids = cGuids;
                                glObj.SharedViewsNames = cNames;
                 
                                // For a new colour legend the first chart of the session is used,
                                // and scatter plots are not excluded here.
                                var item = (from s in ViewContainers.Keys.Join(sharedDBSession.Containers, vc1 => vc1.ContainerGuid.ToString(), d => d, (vc1, d) => new { vc1, d })
                                            where s.vc1.AttachedView != null
                                            select (ChartViewBase)s.vc1.AttachedView).FirstOrDefault();
                                if (item != null && item.Series.Count > 0)
                                {
                                    var items = item.Series.Where(c => c.Marks != null && c.Marks.Color != null && c.Marks.Color.DroppedColumn != null && c.Marks.Color.DroppedColumn.FCGUID == gl.key).FirstOrDefault();
                                    if (items != null)
                                    {
                                        glObj.SeriesGuid = items.GUID.ToString();
                                        glObj.SeriesName = items.SeriesName;
                                    }
                                }
                                if (glObj.FCGuid != null)
                                {
                                    sharedDBSession.GlobalLegendList.Add(glObj);
                                    newColorLegends2.Add(glObj);
                                }

                            }
                        }
                        #endregion
                    }
                }
                #endregion

                var newColorLegend3 = new List<GlobalLegend>();
                #region Create/Update AxisLegend
                // Collects each chart's series that have no marks, per container.
                var objContainerChartSeries = from a in ViewContainers.Keys.Join(sharedDBSession.Containers, v => v.ContainerGuid.ToString(), j => j, (v, j) => new { v, j })
                                              where a.v.AttachedView != null
                                              select new ContainerChartSeries
                                              {
                                                  ContainerGuid = a.v.ContainerGuid.ToString(),
                                                  Chart_Series = ((ChartViewBase)a.v.AttachedView).GetSeriesWithoutMarks()
                                              };

                // Self-join on series count keeps each container that has a different container
                // with the same number of series and every series key in common. The key is
                // FACT_COLUMN_GUID, except for "Count of rows", which uses friendly name plus
                // parent fact name. A {f1, f2} and B {f2, f1} both qualify; C {f1} does not.
                var newSeries = objContainerChartSeries.Join(objContainerChartSeries, s => s.Chart_Series.Count, t => t.Chart_Series.Count,
                                                (s, t) => new { s, t })
                                                    .Where(a => a.s.ContainerGuid != a.t.ContainerGuid && a.s.Chart_Series.Count > 0 && a.s.Chart_Series.Select(ss => ss.DropColumn.Column.FriendlyName == "Count of rows" ? ss.DropColumn.Column.FriendlyName + ss.DropColumn.Column.ParentFactName : ss.FACT_COLUMN_GUID).Intersect(a.t.Chart_Series.Select(ss => ss.DropColumn.Column.FriendlyName == "Count of rows" ? ss.DropColumn.Column.FriendlyName + ss.DropColumn.Column.ParentFactName : ss.FACT_COLUMN_GUID)).Count() == a.s.Chart_Series.Count)
                                                    .Select(a=>a.s);

                // All qualifying containers of the session go into a single axis legend, even when
                // they form several separate matching sets.
                if (newSeries.Count() > 0)
                {

                    var cNames = new List<string>();
                    var cGuids = new List<string>();
                    var fcGuids = new List<string>();
                    var DCNames = new List<string>();

                    // A container can appear several times in newSeries, so guids, names, fact
                    // column guids and drop column names are each de-duplicated.
                    foreach (var containerchartSeries in newSeries.ToList())
                    {
                        var c = ViewContainers.Keys.Where(c1 => c1.ContainerGuid.ToString() == containerchartSeries.ContainerGuid.ToString()).FirstOrDefault();

                        var containerGuid = c.ContainerGuid.ToString();
                        var containerName = c.Header.Html;
                        if (!cGuids.Contains(containerGuid))
                        {
                            cGuids.Add(containerGuid);
                        }
                        if (!cNames.Contains(containerName))
                        {
                            cNames.Add(containerName);
                        }

                        foreach (var chartS in containerchartSeries.Chart_Series)
                        {
                            var fcGuid = chartS.FACT_COLUMN_GUID;
                            if (!fcGuids.Contains(fcGuid))
                            {
                                fcGuids.Add(fcGuid);
                            }
                            var DCName = chartS.DropColumn.FCFriendlyName;
                            if (!DCNames.Contains(DCName))
                            {
                                DCNames.Add(DCName);
                            }
                        }

                    }


                    GlobalLegend glObj = new GlobalLegend();
                    glObj.GlobalLegendGuid = Guid.NewGuid();
                    glObj.LegendType = ContentLegendType.AxisLegend;
                    glObj.FCGuid = fcGuids;
                    glObj.SharedDBSessionGuid = sharedDBSessionGuid;
                    glObj.ParentDashboard = this;
                    glObj.StyleName = Style.Corporate.ToString();
                    glObj.DropColumnName = DCNames;

                    #region MatchingEventsFound
                    var alreadyglObj = (from p in sharedDBSession.GlobalLegendList
                                        where p.FCGuid.Intersect(glObj.FCGuid).Count() == p.FCGuid.Count
                                        && glObj.LegendType == p.LegendType
                                        select p).FirstOrDefault();

                    if (alreadyglObj != null)
                    {
                        alreadyglObj.SharedViewsGuids = cGuids;
                        alreadyglObj.SharedViewsNames = cNames;
                        var vcc = (from s in ViewContainers.Keys.Join(sharedDBSession.Containers, vc1 => vc1.ContainerGuid.ToString(), d => d, (vc1, d) => new { vc1, d })
                                   where s.vc1.AttachedView != null
                                   select (ChartViewBase)s.vc1.AttachedView).FirstOrDefault();
                        // The axis legend takes its series details from the first series of the
                        // session's first chart.
                        if (vcc != null && vcc.Series.Count > 0)
                        {
                            alreadyglObj.SeriesGuid = vcc.Series[0].GUID.ToString();
                            alreadyglObj.SeriesName = vcc.Series[0].SeriesName;
                        }
                        // A reused axis legend that covers one container or none is dropped and
                        // its container emptied.
                        if (cGuids.Count <= 1)
                        {
                            sharedDBSession.GlobalLegendList.Remove(alreadyglObj);
                            var container = ViewContainers.Keys.Where(c => c.AttachedViewGuid == alreadyglObj.GlobalLegendGuid.ToString()).FirstOrDefault();
                            if (container != null)
                            {
                                container.RemoveViewFromContainer();
                            }
                        }
                        else
                        {
                            newColorLegend3.Add(alreadyglObj);
                        }
                    }
                    #endregion
                    #region CreatingNewGlobalLobj
                    else
                    {
                        if (cGuids.Count > 1)
                        {
                            glObj.SharedViewsGuids = cGuids;
                            glObj.SharedViewsNames = cNames;
                   
                            var vcc = (from s in ViewContainers.Keys.Join(sharedDBSession.Containers, vc1 => vc1.ContainerGuid.ToString(), d => d, (vc1, d) => new { vc1, d })
                                       where s.vc1.AttachedView != null
                                       select (ChartViewBase)s.vc1.AttachedView).FirstOrDefault();
                            if (vcc != null && vcc.Series.Count > 0)
                            {
                                glObj.SeriesGuid = vcc.Series[0].GUID.ToString();
                                glObj.SeriesName = vcc.Series[0].SeriesName;
                            }
                            if (glObj.FCGuid != null)
                            {
                                sharedDBSession.GlobalLegendList.Add(glObj);
                                newColorLegend3.Add(glObj);
                            }

                        }
                    }
                    #endregion
                }
                #endregion

                // The session's list is replaced by exactly the legends kept or created in the
                // three passes, so any legend that was not matched again here drops out of the
                // session.
                sharedDBSession.GlobalLegendList.Clear();

                sharedDBSession.GlobalLegendList.AddRange(newColorLegends);
                sharedDBSession.GlobalLegendList.AddRange(newColorLegends2);
                sharedDBSession.GlobalLegendList.AddRange(newColorLegend3);

                this.GlobalLegendList.AddRange(sharedDBSession.GlobalLegendList);

                // This check runs on the last session pass, against the total of all sessions.
                if (sharedDBSessionGuid == sseesionIds[sseesionIds.Count - 1] && this.GlobalLegendList.Count == 0)
                {
                    // Every Legend container is emptied only when no shared session produced any
                    // legend; if the page has no shared sessions the loop never runs, and this
                    // does not happen.
                    var legendConainers = ViewContainers.Keys.Where(k => k.ContentViewType == ContainerContentType.Legend).ToList();
                    foreach (var container in legendConainers)
                    {
                        container.RemoveViewFromContainer();
                    }
                }
            }
            // Returns the same list now stored in GlobalLegendList.
            return this.GlobalLegendList;
        }
        /// <summary>
        /// Looks up a page-level legend by its guid text; returns null when there is none.
        /// </summary>
        public GlobalLegend GetGlobalLegend(string globalLegendGuid)
        {
            var g = GlobalLegendList.Where(p => p.GlobalLegendGuid.ToString() == globalLegendGuid).FirstOrDefault();
            return g;
        }
        /// <summary>
        /// Returns every page-level legend whose SharedViewsGuids lists the container, possibly an
        /// empty list.
        /// </summary>
        public List<GlobalLegend> GetGlobalLegendForChart(string containerGuid)
        {
            var g = GlobalLegendList.Where(g1 =>
            {
                return g1.SharedViewsGuids.Any(c => c == containerGuid);
            }).ToList();
            return g;
        }
        /// <summary>
        /// In each legend of the session that lists the source guid, its first occurrence is
        /// replaced by the target guid, which is appended at the end of the list. Always returns
        /// true.
        /// </summary>
        public bool ReplaceGlobalLegendsContainerWithNewContainer(SharedDBSession sharedDBSession, string sourceContainerGuid, string targetContaierGuid)
        {
            var legends = sharedDBSession.GlobalLegendList.Where(gl => gl.SharedViewsGuids.Contains(sourceContainerGuid)).ToList();
            if (legends != null)
            {
                foreach (var legend in legends)
                {
                    legend.SharedViewsGuids.Remove(sourceContainerGuid);
                    legend.SharedViewsGuids.Add(targetContaierGuid);
                }
            }
            return true;
        }
        /// <summary>
        /// The legend must exist, because a null from FirstOrDefault would be dereferenced; the
        /// method returns the legend's own colour mark value list.
        /// </summary>
        public List<SeriesMarkValue> GetMarkValuesOfGlobalLegend(string globalLegendGuid)
        {
            var gLegend = this.GlobalLegendList.Where(g => g.GlobalLegendGuid.ToString() == globalLegendGuid).FirstOrDefault();

            return gLegend.Marks.Color.MarkValues;
        }
        /// <summary>
        /// Removes the container from each legend of the session that lists it. A legend left with
        /// one chart or fewer is deleted from the page list and from the session whose id equals
        /// its SharedDBSessionGuid, which must exist, and its legend container is emptied. A legend
        /// on A, B, C keeps A and B when C goes, but is deleted when B goes too.
        /// </summary>
        public bool RemoveChartContainerFromGlobalLegend(string containerGuid, SharedDBSession dbsession)
        {
            var globalLegends = dbsession.GlobalLegendList.Where(g => g.SharedViewsGuids.Any(c => c == containerGuid)).ToList();
            foreach (var globalLegend in globalLegends)
            {
                if (globalLegend != null)
                {
                    globalLegend.SharedViewsGuids.Remove(containerGuid);
                    if (globalLegend.SharedViewsGuids.Count <= 1)
                    {
                        this.GlobalLegendList.Remove(globalLegend);

                        SharedDBSessionViews.Where(s => s.SessionId == globalLegend.SharedDBSessionGuid).FirstOrDefault().GlobalLegendList.Remove(globalLegend);

                        var container = ViewContainers.Keys.Where(c => c.AttachedViewGuid == globalLegend.GlobalLegendGuid.ToString()).FirstOrDefault();
                        if (container != null)
                        {
                            container.RemoveViewFromContainer();
                        }
                    }

                }
            }

            return true;
        }
        /// <summary>
        /// Switches off the chart's own legend for content now shown by a global legend, only when
        /// that legend has a container on the page.
        /// </summary>
        public void RemoveLegendsFromCharts(GlobalLegend globalLegend, string containerGuid)
        {
            var glContainer = GetGlobalLegendContainer(globalLegend);
            if (glContainer != null)
            {
                // The container must be on the page; a null Key here would throw when its
                // AttachedViewGuid is read.
                var con = ViewContainers.Where(c => c.Key.ContainerGuid.ToString() == containerGuid).FirstOrDefault().Key;
                ChartViewBase charView = (ChartViewBase)CurrentWorkbook.Views.Where(v => v.Key.ViewGuid.ToString() == con.AttachedViewGuid).FirstOrDefault().Key;
                if (charView != null)
                {
                    // Scatter plots and cross-tab charts hide their whole legend box and return
                    // early, skipping the per-series handling.
                    if (charView is ScatterPlot  || charView is CrossTabChart)
                    {
                        charView.Legend.LegendBoxForceVisible = false;
                        charView.CurrentWorkbook.IsModified = true;
                        charView.updateSchemaState();
                        return;
                    }
                    if (globalLegend.LegendType == ContentLegendType.ColorLegend)
                    {
                        // Only series coloured by the legend's first FCGuid are hidden; every
                        // series must have non-null Marks for this filter.
                        var item = charView.Series.Where(c => c.Marks.Color != null && c.Marks.Color.DroppedColumn != null && c.Marks.Color.DroppedColumn.FCGUID == globalLegend.FCGuid[0]).ToList();
                        foreach (var s in item)
                        {
                            s.LegendVisible = false;
                        }

                        // The legend box is hidden only when every series matched: with three
                        // series and all three matched it is hidden, with two of three it stays.
                        if (item.Count == charView.Series.Count)
                        {
                            charView.Legend.LegendBoxForceVisible = false;
                        }
                    }
                    else if (globalLegend.LegendType == ContentLegendType.AxisLegend)
                    {
                        charView.Legend.LegendBoxForceVisible = false;
                    }

                    // The workbook is flagged modified and the chart refreshed for colour, axis
                    // and shape legends alike, even though a shape legend changes nothing above.
                    charView.CurrentWorkbook.IsModified = true;

                    charView.updateSchemaState();

                }
            }
        }
        /// <summary>
        /// Copies a global legend's colours or shapes onto the chart in the given container, then
        /// refreshes the chart; nothing happens when the container or its chart is missing.
        /// </summary>
        public void UpdateChartMarksFromGlobalLegend(GlobalLegend globalLegend, string containerGuid)
        {
            var con = ViewContainers.Where(c => c.Key.ContainerGuid.ToString() == containerGuid).FirstOrDefault().Key;
            if (con != null)
            {
                ChartViewBase charView = (ChartViewBase)CurrentWorkbook.Views.Where(v => v.Key.ViewGuid.ToString() == con.AttachedViewGuid).FirstOrDefault().Key;
                if (charView != null)
                {
                    switch (globalLegend.LegendType)
                    {
                        case ContentLegendType.ColorLegend:
                            #region ColorLegend

                            // Colour values are matched by mark value, and each matched value
                            // takes the legend's hex colour, colour class and colour ID.
                            var item = charView.Series.Where(c => c.Marks.Color != null && c.Marks.Color.DroppedColumn != null && c.Marks.Color.DroppedColumn.FCGUID == globalLegend.FCGuid[0]).ToList();
                            foreach (var s in item)
                            {
                                foreach (var smv in s.Marks.Color.MarkValues)
                                {
                                    var matchingValues = globalLegend.Marks.Color.MarkValues.Where(v => v.Value == smv.Value).FirstOrDefault();
                                    if (matchingValues != null)
                                    {
                                        smv.HexColor = matchingValues.HexColor;
                                        smv.ColorClassName = matchingValues.ColorClassName;
                                        smv.ColorID = matchingValues.ColorID;
                                    }
                                }
                            }
                            // A chart with no series coloured by the legend's column applies the
                            // legend colours to its chart-level marks instead.
                            if (item.Count == 0)
                            {
                                foreach (var smv in charView.Marks.Color.MarkValues)
                                {
                                    var matchingValues = globalLegend.Marks.Color.MarkValues.Where(v => v.Value == smv.Value).FirstOrDefault();
                                    if (matchingValues != null)
                                    {
                                        smv.HexColor = matchingValues.HexColor;
                                        smv.ColorClassName = matchingValues.ColorClassName;
                                        smv.ColorID = matchingValues.ColorID;
                                    }
                                }
                            }
                            #endregion
                            break;
                        case ContentLegendType.AxisLegend:
                            #region AxisLegend
                            foreach (var ser in charView.Series)
                            {
                                // A series matches a legend series by equal FACT_COLUMN_GUID, or
                                // by equal friendly name plus parent fact name, which is how
                                // "Count of rows" series on the same fact pair up.
                                var matchingSeries = globalLegend.Series.Where(v => v.FACT_COLUMN_GUID == ser.FACT_COLUMN_GUID || v.DropColumn.Column.FriendlyName + v.DropColumn.Column.ParentFactName == ser.DropColumn.Column.FriendlyName + ser.DropColumn.Column.ParentFactName).FirstOrDefault();
                                if (matchingSeries != null)
                                {
                                    ser.Marks.Color.ColorClassName = matchingSeries.Marks.Color.ColorClassName;
                                    ser.Marks.Color.ColorID = matchingSeries.Marks.Color.ColorID;
                                    // The chart series' hex colour is compared before its colour
                                    // is overwritten below: when the colours differ the colour ID
                                    // is cleared, otherwise it is copied.
                                    if(matchingSeries.Marks.Color.HexColor != ser.Marks.Color.HexColor)
                                    {
                                        ser.Marks.Color.ColorID = null;
                                    }
                                    else
                                    {
                                        ser.Marks.Color.ColorID = matchingSeries.Marks.Color.ColorID;
                                    }
                                    ser.Marks.Color.Color = matchingSeries.Marks.Color.Color;
                                }
                            }

                            #endregion
                            break;
                        case ContentLegendType.ShapeLegend:
                            #region ShapeLegend
                            // Shapes are copied only when both the chart and the legend have shape
                            // values, and then the chart also takes the legend's shape, colour ID
                            // and hex colour.
                            if(charView.Marks.ShapeValues != null && globalLegend.Marks.ShapeValues != null)
                            {
                                charView.Marks.ShapeValues = globalLegend.Marks.ShapeValues;
                                charView.Marks.Shape = globalLegend.Marks.Shape;
                                charView.Marks.Color.ColorID = globalLegend.Marks.Color.ColorID;
                                charView.Marks.Color.HexColor = globalLegend.Marks.Color.HexColor;
                                charView.Marks.Color.ColorID = globalLegend.Marks.Color.ColorID;
                            }
                            #endregion
                            break;

                        default:
                            break;
                    }
                    // The chart is refreshed after every legend type, including unhandled ones;
                    // unlike RemoveLegendsFromCharts, IsModified is not set here.
                    charView.updateSchemaState();

                }
            }
        }
        /// <summary>
        /// A legend container is one whose AttachedViewGuid equals the legend's GlobalLegendGuid
        /// text; returns null when no container shows the legend.
        /// </summary>
        public ViewContainer GetGlobalLegendContainer(GlobalLegend globalLegend)
        {
            var c = ViewContainers.Where(c1 => c1.Key.AttachedViewGuid == globalLegend.GlobalLegendGuid.ToString()).FirstOrDefault().Key;
            return c;
        }
    }
}
