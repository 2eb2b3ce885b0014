/*
 * Fills a docked image list box with entries fetched through the Connection property.
 * LoadAllLogins builds a LoginListTrl from Connection and adds each returned ITrl's name and image
 * index, so Connection must be set before loading.
 */
using System.Collections.Generic;
using DevExpress.XtraEditors;
using Quest.Toad.Controls;
using Quest.Toad.SAP.Trl.ASE.Login;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Doe.ASE.Login
{
    public partial class LoginListControl : BaseUserImageListControl
    {
        public LoginListControl()
        {
            InitializeComponent();
        }

        public Db.Connection Connection { get; set; }

        public void Clear()
        {
            imageListBoxControl1.Items.Clear();
        }

        public void LoadAllLogins()
        {
            // Pairing BeginUpdate with EndUpdate in finally stops redraws for each added item and
            // turns drawing back on even if the fetch throws.
            imageListBoxControl1.BeginUpdate();
            try
            {
                imageListBoxControl1.Items.Clear();
                LoginListTrl trl = new LoginListTrl(Connection);
                List<ITrl> items = trl.GetTrls();
                foreach (ITrl item in items)
                {
                    imageListBoxControl1.Items.Add(item.Name, item.ImageIndex());
                }
            }
            finally
            {
                imageListBoxControl1.EndUpdate();
            }
        }
    }
}
