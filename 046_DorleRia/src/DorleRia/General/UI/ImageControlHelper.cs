/*
 * Holds two 16 by 16 image lists loaded from the control's resources, one for toolbar images and
 * one for object images. It returns single images or whole lists. An image is picked either by
 * group and position or by an enum value whose number is used as the position. Each enum's member
 * order must therefore match the order of the images stored in its list.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DorleRia.General.UI
{
	/// <summary>
	/// Summary description for ImageControlHelper.
	/// </summary>
	public class ImageControlHelper : System.Windows.Forms.UserControl
	{
        private System.Windows.Forms.ImageList imageListTools;
		private System.Windows.Forms.ImageList imageListObjects;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ImageControlHelper()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Component Designer generated code
        /// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ImageControlHelper));
            this.imageListTools = new System.Windows.Forms.ImageList(this.components);
            this.imageListObjects = new System.Windows.Forms.ImageList(this.components);
            // 
            // imageListTools
            // 
            this.imageListTools.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListTools.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTools.ImageStream")));
            this.imageListTools.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imageListObjects
            // 
            this.imageListObjects.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListObjects.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListObjects.ImageStream")));
            this.imageListObjects.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ImageControlHelper
            // 

            this.Name = "ImageControlHelper";

		}
		#endregion
		#region Properties
		/// <summary>
		/// A group other than the two handled returns null. An index outside the chosen list's
		/// range makes the ImageList collection throw.
		/// </summary>
		public Image this[ImageGroupList list, int index]
		{
			get
			{
				switch(list)
				{
					case ImageGroupList.ToolBarList:
						return imageListTools.Images[index];
					case ImageGroupList.ObjectList:
						return imageListObjects.Images[index];
					default:
						return null;
				}
			}
		}
		public Image this[ImageTypeTool toolbarEnum]
		{
			get
			{
				// For example, an ImageTypeTool member with value 3 returns the fourth image in
				// the toolbar list.
				return imageListTools.Images[(int)toolbarEnum];
			}
		}
		public Image this[ImageTypeObj objectEnum]
		{
			get
			{
				return imageListObjects.Images[(int)objectEnum];
			}
		}
		/// <summary>
		/// Returns the ImageList object itself, so a change the caller makes to it affects every
		/// later lookup on this control. A group other than the two handled gives null.
		/// </summary>
		public ImageList GetImageList(ImageGroupList list )
		{
			switch(list)
			{
				case ImageGroupList.ToolBarList:
					return imageListTools;
				case ImageGroupList.ObjectList:
					return imageListObjects;
				default:
					return null;
			}
		}
	    #endregion  
    }

}
