/*
 * Handles a fluid dashboard, whose construction, XML output, loading, cloning and URL mapping
 * follow the fixed dashboard's pattern. It keeps no layout tree logic: there is no layout creation
 * or removal of splits, and a resize only records the new page size and recomputes the body. No
 * print URL is set.
 */
using Newtonsoft.Json;
using Quest.Analytics.Utils;
using System.Xml;
using Quest.Analytics.Model.Enums;

namespace Quest.Analytics.Model
{
    public class FluidDashboard : Dashboard
    {
        public FluidDashboard() : base()
        {
            ViewContainers = new MirandaCollection<ViewContainer, MirandaItemProperties>();
            Properties = new DashboardProperties();
        }

        public FluidDashboard(Workbook wb) : this()
        {
            CurrentWorkbook = wb;
            AddMappedURL();
        }

        public FluidDashboard(DashboardProperties properties, Workbook wb) : this()
        {
            // The new guid is set before AddMappedURL, so the mapping carries it.
            ViewGuid = System.Guid.NewGuid();
            CurrentWorkbook = wb;
            Properties = properties;
            AddMappedURL();
        }

        public override XmlElement GetXml(XmlDocument xDoc)
        {
            try
            {
                XmlElement ele = base.GetXml(xDoc);
                // Containers follow the base element as children, in key order.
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
            FluidDashboard dash = new FluidDashboard(CurrentWorkbook);
            // A shallow copy, so reference fields are shared unless CopyCloneBase replaces them;
            // the clone then gets its own mapped URL.
            dash = (FluidDashboard)this.MemberwiseClone();
            dash.ViewGuid = newGuid;
            CopyCloneBase(dash);
            dash.AddMappedURL();
            return dash;
        }

        /// <summary>
        /// Takes any size, including zero or odd widths, with no minimum-size check, and always
        /// reports success.
        /// </summary>
        public override bool Update(int width, int height)
        {
            Properties.Width = width;
            Properties.Height = height;
            Properties.CalculateDashboardBody();
            return true;
        }

        public override void AddMappedURL()
        {
            // Each call adds a mapping under a new random key without removing earlier ones.
            MappedUrl = Randomizer.GetRendomNumber(1111, 999999).ToString();

            UrlMapping.AddMapping(MappedUrl, @"dashboardcontainer.html?basehtml=dashboard.xhtml&dashboardid=" + ViewGuid.ToString());            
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
