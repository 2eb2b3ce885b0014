/*
 * Supplies an extension host with a name-to-index map and a matching image list, so each named
 * entry finds its icon by position in the list.
 */
using Quest.Toad.Plugin;
using System;
using System.Collections.Generic;
using DevExpress.Utils;
using DorleRia.Schema.DB2.Migration.Wrapper.Properties;

namespace DorleRia.Schema.DB2.Migration.Wrapper
{
    public class MigrationImages : IAssemblyExtensionCore
    {
        #region IAssemblyExtensionCore Members

        public object GetIconsType()
        {
            // Each index must equal the position at which GetImageList adds the matching image.
            Dictionary<String, Int32> map = new Dictionary<String, Int32>();
            map.Add("DB2Migration", 0);
            map.Add("DB2CnSComparePluginLaunchPlugin", 1);
            map.Add("DB2ExtractDLL", 2);
            return map;
        }

        public ImageCollection GetImageList()
        {
            // The add order sets the indexes: 0, 1 and 2 here line up with the map above.
            ImageCollection imageList = new ImageCollection();
            imageList.Images.Add(Resources.icoMigration.ToBitmap());
            imageList.Images.Add(Resources.DB2CnSComparePluginLaunchPlugin);
            imageList.Images.Add(Resources.base_export.ToBitmap());

            return imageList;
        }

        #endregion
    }
}
