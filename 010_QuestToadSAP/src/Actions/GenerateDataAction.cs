/*
 * Opens the data generator wizard as a modal dialog for the tables to fill. From a table data view
 * it takes the parent table of the view's data tab, and does nothing unless that parent is an ASE
 * table; from anywhere else it takes the data trls of the invocation point. The using block
 * disposes the wizard when it closes.
 */
using DevExpress.XtraBars;
using Quest.Toad.ActionManagement;
using Quest.Toad.Dov;
using Quest.Toad.SAP.DataGenerator;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.Trl;
using Quest.Toad.Trl.CA;

namespace Quest.Toad.SAP.Actions
{
	public sealed class GenerateDataAction
	{

        public static void GenerateData(object sender, ItemClickEventArgs e)
        {
            UIActionEntry currentUIActionEntry = UIActionEntry.GetUIActionEntry(e.Item);
            // Without an action entry for the clicked item no wizard is created.
            if (currentUIActionEntry != null)
            {
                using (DataGeneratorWizard frm = new DataGeneratorWizard())
                {
                    // if called from the DataTab
                    if (sender is TableDataViewControl)
                    {
                        TableDataViewControl tableDataViewControl = (TableDataViewControl)sender;
                        TableDataTab tableDataTab = (TableDataTab)tableDataViewControl.GetTrl;
                        if (tableDataTab != null && tableDataTab.ParentObject != null && tableDataTab.ParentObject is Trl.ASE.Table.TableTrl)
                        {
                            frm.TableTrls = new ITrl[] { tableDataTab.ParentObject };
                        }
                        else
                        {
                            // Returning here leaves the using block, so the wizard is disposed
                            // without being shown.
                            return;
                        }
                    }
                    else
                    {
                        frm.TableTrls = currentUIActionEntry.UIInvocationPoint.GetDataTrls();
                    }
                    frm.ShowDialog();
                }
            }
        }
	}
}
