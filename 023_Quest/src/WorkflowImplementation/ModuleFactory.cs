/*
 * Builds the document form for a ModuleEnum value and configures it for use inside a workflow.
 * When Plugin reports that the call must be marshalled, the creation is moved onto the thread
 * Plugin requires.
 */
using System;
using Quest.Toad.Gui;
using Quest.Toad.Editor;
using Quest.Toad.QueryBuilder;
using Quest.Toad.DimensionalBrowser;
using Quest.Toad.Gui.Module;
using Quest.Toad.ETL.ETLTransformCleanse;
using Quest.Toad.Profiling;
using Quest.Toad.PivotGrid;
using Quest.Toad.Plugin;
using Quest.WorkflowInterface;

namespace Quest.WorkflowImplementation
{
    /// <summary>
    /// Třída, která je používaná pro vytvoření formuláře podle typu.
    /// </summary>
    public class ModuleFactory : IModuleFactory
    {

        /// <summary>
        /// Metoda, která vyvoří formulář podle typu.
        /// </summary>
        /// <param name="moduleEnum"></param>
        /// <returns></returns>
        public IDocumentForm GetModule(Quest.WorkflowInterface.ModuleEnum moduleEnum)
        {
            // When InvokeRequired is true, a delegate runs GetModule again through Plugin.Invoke,
            // and the object that call returns is cast to IDocumentForm. The form is therefore
            // built by that nested call, not in this one.
            if (Plugin.InvokeRequired)
            {
                return (IDocumentForm)Plugin.Invoke(new Func<IDocumentForm>(delegate { return GetModule(moduleEnum); }));
            }


            // Every call creates a new form instance, so no form is cached or shared between
            // callers.
            switch (moduleEnum)
            {
                case WorkflowInterface.ModuleEnum.VisualProfiler:
                    {
                        return new Quest.Toad.PivotGrid.PivotGridForm(true);
                    }
                case WorkflowInterface.ModuleEnum.TransfomeCleanse:
                    {
                        ETLForm dlg = new ETLForm(true);
                        // The ETL form's profiling option is fixed to PivotGridPro.
                        dlg.ProfilingTypeFor = ProfilingOptionType.PivotGridPro;
                        return dlg;
                    }
                case WorkflowInterface.ModuleEnum.DimensionalBrowser:
                    {
                        ToadDimensionalBrowser frm = new ToadDimensionalBrowser(true);
                        return frm;
                    }
                case WorkflowInterface.ModuleEnum.QueryBuilder:
                    {
                        QueryBuilder frm = new QueryBuilder();
                        // The query builder stays on its existing connection, and its save-results
                        // dialog is turned off.
                        frm.CanShowDialogSaveResults = false;
                        frm.CanChangeConnection = false;
                        return frm;
                    }
                case WorkflowInterface.ModuleEnum.SqlEditor:
                    {
                        EditorForm frm = new EditorForm();
                        // The SQL editor hides its publishing menu item.
                        frm.IsPublishingMenuItemVisible = false;
                        return frm;
                    }
                default:
                    {
                        // Any ModuleEnum value without a case above throws
                        // NotImplementedException, and the message names that value.
                        throw new NotImplementedException(string.Format("For {0} type is not define how to create module.", moduleEnum));
                    }
            }//end of switch
        }
    }//end of class ModuleFactory




}
