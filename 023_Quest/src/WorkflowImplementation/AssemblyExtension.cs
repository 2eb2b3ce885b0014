/*
 * Supplies the plugin's icon metadata: the Icons enum as the icon type, an empty image list, and a
 * static ImageIndex. ImageIndex maps an Icons value to an image index through a PluginAssembly,
 * which it caches on first use from the module of the "Workflow.CreateDock" action.
 */
using System.Windows.Forms;
using Quest.Toad.Plugin;
using Quest.Toad.Util;
using Quest.Toad.ActionManagement;
using DevExpress.Utils;
using Quest.Toad.Gui;
using Quest.Toad.Editor;
using Quest.Toad.QueryBuilder;
using Quest.Toad.Gui.Module;
using Quest.WorkflowUI.Gui;
using Quest.Toad.Grid;
using Quest.Toad.Db;
using Quest.WorkflowInterface;
using Quest.Toad.ETL.ETLTransformCleanse;
using Quest.Toad.Gui.Connector;
using Quest.Toad.Profiling;
using Quest.Toad.DimensionalBrowser;
using Quest.Toad.PivotGrid;
using Quest.WorkflowEngine;
using Quest.Common.FileManagement;


namespace Quest.WorkflowImplementation
{
    class AssemblyExtension : IAssemblyExtensionCore
    {

        public static PluginAssembly pluginAssembly;

        public enum Icons
        {
            Workflow = 0

        }

        public object GetIconsType()
        {
            return typeof(Icons);
        }

        public ImageCollection GetImageList()
        {

            ImageCollection imageList = new ImageCollection();
            
            return imageList;

        }

        public static int ImageIndex(Icons icon)
        {
            // The lookup runs only while the static field is unset, and later calls reuse the
            // cached assembly. The loop leaves the last entry of AssemblyPaths assigned.
            if (pluginAssembly == null)
            {
                ActionEntry actionEntry = ActionManager.GetActionByName("Workflow.CreateDock");
                foreach (PluginAssembly pa in actionEntry.Module.AssemblyPaths)
                {
                    pluginAssembly = pa;
                }
            }
            // The enum's integer value is passed as the icon number, for example 0 for Workflow.
            return pluginAssembly.GetImageIndex((int)icon);
        }




    }

}
