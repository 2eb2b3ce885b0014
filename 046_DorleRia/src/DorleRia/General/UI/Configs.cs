/*
 * Gives static access to one shared ImageControlHelper and to two image lists taken from it, one
 * for toolbars and one for object pictures.
 */
using System.Windows.Forms;

namespace DorleRia.General.UI

{
	#region public enum ImageGroupList
	public enum ImageGroupList
	{
		ToolBarList = 0,	//набор картинок для тулбаров
		ObjectList			//набор картинок для изображения объектов
	}
	#endregion
	/// <summary>
	/// Summary description for Configs.
	/// </summary>
	public class Configs 
	{
		/// <summary>
		/// Created on the first read of any of the three properties below and reused afterwards, so
		/// every caller gets its lists from the same helper instance.
		/// </summary>
		private static ImageControlHelper s_imageHelperControl = null;
        #region public static ImageList ToolImageList
        public static ImageList ToolImageList
        {
            get
            {
                if (s_imageHelperControl == null)
                    s_imageHelperControl = new ImageControlHelper();
                // The enum value passed here picks which of the helper's lists is returned.
                return s_imageHelperControl.GetImageList(ImageGroupList.ToolBarList);
            }
        }
        #endregion
        #region public static ImageList ObjectImageList
        public static ImageList ObjectImageList
        {
            get
            {
                if (s_imageHelperControl == null)
                    s_imageHelperControl = new ImageControlHelper();
                return s_imageHelperControl.GetImageList(ImageGroupList.ObjectList);
            }
        }
        #endregion
		public static ImageControlHelper Instance
		{
			get
			{
				if (s_imageHelperControl == null)
					s_imageHelperControl = new ImageControlHelper();
				return s_imageHelperControl;
			}
		}
	}
}
