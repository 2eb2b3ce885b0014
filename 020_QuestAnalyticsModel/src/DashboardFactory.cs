/*
 * Picks the concrete dashboard class for a layout: Fluid, Fixed or Custom. CreateDashboard builds
 * a new dashboard from given properties. LoadDashboardView reads only the Layout attribute of a
 * saved view's DashboardProperties element and creates an empty instance of the matching class.
 */
using System;
using System.Xml;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;

namespace Quest.Analytics.Model
{
    public class DashboardFactory
    {
        public Dashboard CreateDashboard(DashboardProperties properties,Workbook wb)
        {
            Dashboard objDashboard=null;

            // Any layout value other than these three cases leaves the result null.
            switch (properties.DashboardLayout)
            {
                case Quest.Analytics.Model.Enums.Layout.Fluid:
                    objDashboard = new Model.FluidDashboard(properties, wb);
                    break;

                case Quest.Analytics.Model.Enums.Layout.Fixed:
                    objDashboard = new Model.FixedDashboard(properties,wb);
                    break;

                case Quest.Analytics.Model.Enums.Layout.Custom:
                    objDashboard = new Model.CustomDashboard(properties, wb);
                    break;
            }
            return objDashboard;
        }
        public Dashboard LoadDashboardView(XmlElement nodeView, Workbook wb)
        {
            try
            {
                Dashboard objDashboard = null;
                // A missing DashboardProperties child or Layout attribute throws here. Enum.Parse
                // is case-sensitive, so "fluid" fails while "Fluid" works.
                string layout = System.Convert.ToString(nodeView["DashboardProperties"].Attributes["Layout"].Value);
                //Function to create instance of correct class based on type value stored in xml.
                Layout dashboardLayout = (Quest.Analytics.Model.Enums.Layout)Enum.Parse(typeof(Quest.Analytics.Model.Enums.Layout), layout);
                switch (dashboardLayout)
                {
                    case Layout.Fluid:
                        // Only the workbook is passed on; none of the rest of nodeView is given to
                        // the new instance here.
                        objDashboard = new Model.FluidDashboard(wb);
                        break;

                    case Layout.Fixed:
                        objDashboard = new Model.FixedDashboard(wb);
                        break;

                    case Layout.Custom:
                        objDashboard = new Model.CustomDashboard(wb);
                        break;
                }

                return objDashboard;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
