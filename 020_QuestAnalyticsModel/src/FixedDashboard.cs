/*
 * Keeps a fixed dashboard's layout as a tree of ViewContainers, stored as the keys of
 * ViewContainers and linked to their parent through the ParentContainerGuid string. CreateLayout
 * builds the first tree from the selected fixed layout by splitting a body-sized root in two,
 * horizontally or vertically. Update resizes the root (SequenceNumber 1) and pushes the percentage
 * change down the tree through updateChildren, undoing the resize when any pane would drop below
 * 200. RemoveContainer collapses a split so the surviving sibling takes its place. Building,
 * loading or cloning a dashboard registers a new mapped URL.
 */
using Newtonsoft.Json;
using Quest.Analytics.Utils;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Quest.Analytics.Model.Enums;

namespace Quest.Analytics.Model
{
    public class FixedDashboard : Dashboard
    {
        /// <summary>
        /// Set true by Update just before the tree walk and cleared by updateChildren when any
        /// child drops under 200 in the resized dimension; nothing inside the walk sets it back, so
        /// one failure marks the whole resize.
        /// </summary>
        public bool IsValidPageSizeChange { get; set; }

        /// <summary>
        /// The other constructors chain here, so the container collection and properties exist
        /// before they assign anything.
        /// </summary>
        public FixedDashboard() : base()
        {
            ViewContainers = new MirandaCollection<ViewContainer, MirandaItemProperties>();
            Properties = new DashboardProperties();
        }

        /// <summary>
        /// The mapped URL is built from whatever ViewGuid the object holds at this point.
        /// </summary>
        public FixedDashboard(Workbook wb) : this()
        {
            CurrentWorkbook = wb;
            AddMappedURL();
        }

        public FixedDashboard(DashboardProperties properties, Workbook wb) : this()
        {
            // The new guid is set before AddMappedURL, so the mapping and print URL carry it.
            ViewGuid = System.Guid.NewGuid();
            CurrentWorkbook = wb;
            Properties = properties;
            AddMappedURL();
        }

        public override XmlElement GetXml(XmlDocument xDoc)
        {
            try
            {
                // Containers are appended as child elements after the base element, in the
                // collection's key order.
                XmlElement ele = base.GetXml(xDoc);
                foreach (var item in ViewContainers.Keys)
                    ele.AppendChild(item.GetXml(xDoc));
                return ele;
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }

        public override void Load(XmlElement objXmlEleComponent)
        {
            try
            {
                base.Load(objXmlEleComponent);
                // Runs after base.Load, so the mapping uses the ViewGuid as it stands after
                // loading.
                AddMappedURL();
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }

        public override ViewDataBase CopyClone(System.Guid newGuid)
        {
            FixedDashboard dash = new FixedDashboard(CurrentWorkbook);
            // MemberwiseClone copies fields shallowly, so reference fields such as ViewContainers
            // and Properties point at this dashboard's objects unless CopyCloneBase replaces them.
            dash = (FixedDashboard)this.MemberwiseClone();
            dash.ViewGuid = newGuid;
            CopyCloneBase(dash);
            // The clone registers its own mapped URL under newGuid.
            dash.AddMappedURL();
            return dash;
        }

        public override bool RemoveContainer(System.Guid containerGuid)
        {
            // Despite the names, parent is the container being removed and grandParent is its
            // direct parent, the split that holds it and its sibling.
            ViewContainer parent = GetContainer(containerGuid);
            System.Guid parentGuid = System.Guid.Parse(parent.ParentContainerGuid);
            ViewContainer grandParent = GetContainer(parentGuid);
            //Remove Parent
            base.RemoveContainer(containerGuid);
            //Get Sibling
            var allChild = GetChildContainers(parentGuid);
            // The split's remaining children minus the removed one; the first of them becomes the
            // survivor.
            allChild.Remove(parent);
            var sibling = allChild.FirstOrDefault();
            //update sibling
            if (GetChildContainers(sibling.ContainerGuid).Count > 0)
            {
                decimal perW = (decimal)(grandParent.Width - sibling.Width) / sibling.Width * 100;
                decimal perH = (decimal)(grandParent.Height - sibling.Height) / sibling.Height * 100;
                sibling.Height = grandParent.Height;
                sibling.Width = grandParent.Width;
                updateChildren(sibling, perW, perH);
            }

            sibling.Height = grandParent.Height;
            sibling.Width = grandParent.Width;
            sibling.splitLocation = grandParent.splitLocation;
            // The survivor takes the split's geometry and place in the tree; keeping its
            // SequenceNumber lets a survivor of the root become the root that Update looks for.
            sibling.ParentContainerGuid = grandParent.ParentContainerGuid;
            sibling.SequenceNumber = grandParent.SequenceNumber;
            sibling.Update(sibling);
            //remove Grand parent
            base.RemoveContainer(grandParent.ContainerGuid);
            return true;
        }

        public List<ViewContainer> GetChildContainers(System.Guid ParentContainerGuid)
        {
            // Matches by string, since ParentContainerGuid holds the guid's text.
            var allChild = ViewContainers.Keys.Where(c => c.ParentContainerGuid == ParentContainerGuid.ToString()).ToList();
            return allChild;
        }

        public override bool Update(int width, int height)
        {
            // Page width is rounded down to even, e.g. 1201 becomes 1200.
            if (width % 2 != 0)
                width = width - 1;

            if (width > 0 && height > 0)
            {
                Properties.Width = width;
                Properties.Height = height;

                // Old body size, kept to work out the percentage change and to roll back.
                var w = Properties.Body.Width;
                var h = Properties.Body.Height;
                if (w > 0)
                {
                    if (w % 2 != 0)
                        w = w - 1;
                    Properties.CalculateDashboardBody();
                    // Change from old to new body in percent, e.g. body width 1000 to 1200 gives
                    // perW = 20.
                    decimal perW = (decimal)(Properties.Body.Width - w) / w * 100;
                    decimal perH = (decimal)(Properties.Body.Height - h) / h * 100;
                    // The root container is the one with SequenceNumber 1.
                    var cont = ViewContainers.Keys.Where(c => c.SequenceNumber == 1).FirstOrDefault();
                    if (cont != null)
                    {
                        cont.Width = Properties.Body.Width;
                        cont.Height = Properties.Body.Height;
                    }


                    IsValidPageSizeChange = true;
                    IsPageSizeChangeAllowed = true;
                    if (cont == null)
                        return true;
                    bool retVal = updateChildren(cont, perW, perH);
                    if (!IsValidPageSizeChange)
                    {
                        // While the dashboard is being created, a failed resize drops every
                        // container except the root, which keeps the new body size.
                        if (IsCreating)
                        {
                            IsPageSizeChangeAllowed = false;

                            ViewContainers.Clear();
                            ViewContainers.Add(cont, new MirandaItemProperties());
                            return false;
                        }
                        // Otherwise the root goes back to its old size and the reverse percentages
                        // are applied, e.g. 1200 back to 1000 gives perW = -200 / 1200 * 100 ≈
                        // -16.67.
                        cont.Width = w;
                        cont.Height = h;
                        perW = (decimal)(w - Properties.Body.Width) / Properties.Body.Width * 100;
                        perH = (decimal)(h - Properties.Body.Height) / Properties.Body.Height * 100;
                        retVal = updateChildren(cont, perW, perH);
                        //restore size
                        Properties.Body.Width = w;
                        Properties.Body.Height = h;
                        Properties.Width = width;
                        Properties.Height = height;

                        IsPageSizeChangeAllowed = false;
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Walks the tree depth first, changing only containers with exactly two children. For a
        /// horizontal split both children take the container's width, the first child's height
        /// grows by perH percent rounded, and the second gets the rest less a 4-pixel gap; vertical
        /// splits do the same with width. Example: height 804, first child 400, perH 10 gives 440
        /// and 804 - 4 - 440 = 360. A rounded change of 0 leaves the children's sizes along the
        /// split as they were. Returns the shared IsValidPageSizeChange flag.
        /// </summary>
        public bool updateChildren(ViewContainer container, decimal perW, decimal perH)
        {
            var child = ViewContainers.Keys.Where(c => c.ParentContainerGuid == container.ContainerGuid.ToString()).ToList();
            if (child != null && child.Count == 2)
            {
                // Width is evened before hvw is derived from it.
                if ((container.Width % 2) != 0)
                    container.Width = container.Width - 1;
                int hbw = container.Height - 4;
                int hvw = container.Width - 4;
                if (container.splitType == SplitType.Horizontal.ToString())
                {
                    child[0].Width = container.Width;
                    child[1].Width = container.Width;

                    int height = (int)System.Math.Round(child[0].Height * perH / 100);
                    if (height != 0)
                    {
                        child[0].Height += height;
                        child[1].Height = hbw - child[0].Height;
                    }
                    if (child[0].Height < 200 || child[1].Height < 200)
                        IsValidPageSizeChange = false;
                }
                if (container.splitType == SplitType.Vertical.ToString())
                {
                    child[0].Height = container.Height;
                    child[1].Height = container.Height;
                    int width = (int)System.Math.Round(child[0].Width * perW / 100);
                    if (width != 0)
                    {
                        child[0].Width += width;
                        child[1].Width = hvw - child[0].Width;
                    }
                    if (child[0].Width < 200 || child[1].Width < 200)
                        IsValidPageSizeChange = false;
                }
                // Recurses after both children are sized, so grandchildren scale from their
                // parent's new size.
                updateChildren(child[0], perW, perH);
                updateChildren(child[1], perW, perH);
            }
            return IsValidPageSizeChange;
        }

        public override void AddMappedURL()
        {
            // Each call makes a new random key and adds a mapping; mappings added earlier are not
            // removed here.
            MappedUrl = Randomizer.GetRendomNumber(1111, 999999).ToString();

            UrlMapping.AddMapping(MappedUrl, @"dashboardcontainer.html?basehtml=dashboard.xhtml&dashboardid=" + ViewGuid.ToString());
            // The print URL points at the dashboard page with notifications turned off.
            Properties.PrintURL = "dashboard.xhtml?dashboardid=" + ViewGuid.ToString() + "&notificationactive=false";

        }

        public bool CreateLayout()
        {
            try
            {
                // The root container fills the dashboard body; FixedLayoutType.None leaves it as
                // the only container.
                ViewContainer container = AddNewContainer(Properties.Body.Width, Properties.Body.Height);
                FixedLayoutType type = Properties.SelectedFixedLayout;
                switch (type)
                {
                    case FixedLayoutType.None:
                        break;
                    case FixedLayoutType.FixedLayout1:
                        // SplitContainer returns the two new children, indexed 0 and 1, which
                        // later cases split again to build nested layouts.
                        var lvl1 = container.SplitContainer(SplitType.Horizontal);
                        lvl1[0].SplitContainer(SplitType.Vertical);
                        lvl1[1].SplitContainer(SplitType.Vertical);
                        break;
                    case FixedLayoutType.FixedLayout2:
                        var lvl2 = container.SplitContainer(SplitType.Horizontal);
                        lvl2[1].SplitContainer(SplitType.Vertical);
                        break;
                    case FixedLayoutType.FixedLayout3:
                        var lvl3 = container.SplitContainer(SplitType.Horizontal);
                        lvl3[0].SplitContainer(SplitType.Vertical);
                        break;
                    case FixedLayoutType.FixedLayout4:
                        var lvl4 = container.SplitContainer(SplitType.Horizontal);
                        break;
                    case FixedLayoutType.FixedLayout5:
                        var lvl5 = container.SplitContainer(SplitType.Vertical);
                        break;
                    case FixedLayoutType.FixedLayout6:
                        var lvl6 = container.SplitContainer(SplitType.Vertical);
                        lvl6[1].SplitContainer(SplitType.Horizontal);
                        break;
                    case FixedLayoutType.FixedLayout7:
                        var lvl7 = container.SplitContainer(SplitType.Vertical);
                        lvl7[0].SplitContainer(SplitType.Horizontal);
                        break;
                    case FixedLayoutType.FixedLayout8:
                        var lvl8 = container.SplitContainer(SplitType.Vertical);
                        // First column takes about two thirds, e.g. 1200 * 0.6666 = 799.92,
                        // truncated to 799, leaving 401; the widths are set before lvl8[0] is
                        // split.
                        int width = (int)(container.Width * 0.6666);
                        lvl8[0].Width = width;
                        lvl8[1].Width = container.Width - width;
                        lvl8[0].SplitContainer(SplitType.Vertical);
                        break;
                    case FixedLayoutType.FixedLayout9:
                        var lvl9 = container.SplitContainer(SplitType.Horizontal);
                        // Same two-thirds split on height, e.g. 900 * 0.6666 = 599.94 gives 599
                        // and 301.
                        int height = (int)(container.Height * 0.6666);
                        lvl9[0].Height = height;
                        lvl9[1].Height = container.Height - height;
                        lvl9[0].SplitContainer(SplitType.Horizontal);
                        break;
                    default:
                        break;
                }

                return true;
            }
            catch (System.Exception e)
            {

                throw e;
            }
        }

        public override MirandaList<FactColumn> GetSelectedFactColumns()
        {
            throw new System.NotImplementedException();
        }

        public override MirandaList<FactColumn> GetSelectedFactColumns(System.Guid tableGuid)
        {
            throw new System.NotImplementedException();
        }

        public override MirandaList<FactColumn> GetUnBoundSelectedFactColumns(System.Guid tableGuid)
        {
            throw new System.NotImplementedException();
        }

        public override void ReplaceDsUpdateColumnReferences(DataSetFact OldDs, DataSetFact newDs, DatasetJoinPair joinPair)
        {
            throw new System.NotImplementedException();
        }
    }
}
