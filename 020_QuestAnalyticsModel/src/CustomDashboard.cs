/*
 * Dashboard made of view containers, each stored with its item properties in a MirandaCollection.
 * Every constructor starts from the parameterless one, which sets an empty container collection
 * and new properties. The constructors that take a workbook also register a random URL key. GetXml
 * appends each container's XML to the base dashboard element, and Load leaves all parsing to the
 * base class before registering a new URL key.
 */
using System.Xml;
using Quest.Analytics.Utils;


namespace Quest.Analytics.Model
{
    public partial class CustomDashboard : Dashboard
    {
        public CustomDashboard()
            : base()
        {
            this.ViewContainers = new MirandaCollection<ViewContainer, MirandaItemProperties>();
            Properties = new DashboardProperties();
        }

        public CustomDashboard(Workbook wb)
            : this()
        {
            this.CurrentWorkbook = wb;
            AddMappedURL();
        }

        /// <summary>
        /// Only this constructor assigns a new GUID before mapping; the workbook-only constructor
        /// maps whatever ViewGuid the base left.
        /// </summary>
        public CustomDashboard(DashboardProperties properties, Workbook wb)
            : this()
        {
            this.ViewGuid = System.Guid.NewGuid();
            this.CurrentWorkbook = wb;
            this.Properties = properties;
            AddMappedURL();
        }

        public override System.Xml.XmlElement GetXml(System.Xml.XmlDocument xDoc)
        {
            try
            {
                var viewDashBoard = base.GetXml(xDoc);

                foreach (ViewContainer vc in ViewContainers.Keys)
                {

                    viewDashBoard.AppendChild(vc.GetXml(xDoc));
                }
                return viewDashBoard;
            }
            catch (System.Exception err)
            {
                throw err;
            }
        }

        public override void Load(System.Xml.XmlElement objXmlEleComponent)
        {

            try
            {
                base.Load(objXmlEleComponent);

                AddMappedURL();
            }
            catch (System.Exception err)
            {
                throw err;
            }
        }

        public override ViewDataBase CopyClone(System.Guid newGuid)
        {
            CustomDashboard v = new CustomDashboard();
            v.CurrentWorkbook = this.CurrentWorkbook;
            // Cloning with the same GUID keeps the URL key; otherwise the key is built from the
            // workbook's view count. The mapping added here uses the clone's key and GUID.
            if (ViewGuid == newGuid)
                v.MappedUrl = this.MappedUrl;
            else
                v.MappedUrl = "Dashboard" + this.CurrentWorkbook.Views.Count;

            v.ViewGuid = newGuid;
            Quest.Analytics.Utils.UrlMapping.AddMapping(v.MappedUrl, "dashboardcontainer.html?basehtml=dashboard.xhtml&dashboardid=" + v.ViewGuid.ToString());
            // Properties and each container are cloned, but the containers keep the same item
            // property objects as the source, and the workbook is shared.
            v.Properties = (DashboardProperties)this.Properties.Clone();
            foreach (var vc in ViewContainers)
            {
                v.ViewContainers.Add((ViewContainer)vc.Key.Clone(), vc.Value, false);

            }
            return v;

        }

        /// <summary>
        /// Unlike CopyClone, this maps the key directly to dashboard.xhtml, not through
        /// dashboardcontainer.html.
        /// </summary>
        public override void AddMappedURL()
        {
            MappedUrl = Randomizer.GetRendomNumber(1111, 999999).ToString();
            UrlMapping.AddMapping(MappedUrl, "dashboard.xhtml?dashboardid=" + ViewGuid.ToString());
        }
    }
}
