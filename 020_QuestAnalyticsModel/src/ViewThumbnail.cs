/*
 * Holds the metadata of a saved view image and turns it into an "Image" XML element and back.
 * GetXml writes the six properties as attributes under the same names that Load reads, so a saved
 * element reloads into equal values. Load expects all six attributes, and the two guids must
 * parse. DBSessionViewThumbnail is a plain holder that links a container and its title to a
 * database session id and a sharing flag.
 */
using Quest.Analytics.Utils;
using System;
using System.Xml;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// This class store the view image properties.
    /// </summary>
    public class ViewThumbnail
    {
        public Guid WorkbookGuid { get; set; }

        public string WorkBookTempDirPath { get; set; }

        public Guid ViewGuid { get; set; }

        public string ViewName { get; set; }

        public string ThumbnailName { get; set; }

        public string ViewDataSheetType { get; set; }

        /// <summary>
        /// This function is used to get xml of Image class.
        /// </summary>
        /// <param name="xDoc"></param>
        /// <returns></returns>
        public XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xeViewComponent = xDoc.CreateElement("Image");
            // Guids are written in their default hyphenated form, which Guid.Parse in Load
            // accepts.
            xeViewComponent.SetAttribute("WorkbookGuid", Convert.ToString(this.WorkbookGuid));
            xeViewComponent.SetAttribute("WorkBookTempDirPath", Convert.ToString(this.WorkBookTempDirPath));
            xeViewComponent.SetAttribute("ViewGuid", Convert.ToString(this.ViewGuid));
            xeViewComponent.SetAttribute("ViewName", Convert.ToString(this.ViewName));
            xeViewComponent.SetAttribute("ThumbnailName", Convert.ToString(this.ThumbnailName));
            xeViewComponent.SetAttribute("ViewDataSheetType", Convert.ToString(this.ViewDataSheetType));

            return xeViewComponent;
        }

        /// <summary>
        /// This function is used to load value of image class.
        /// </summary>
        /// <param name="objXmlEleComponent"></param>
        public void Load(XmlElement objXmlEleComponent)
        {
            // Every attribute is required here: a missing one makes the attribute lookup return
            // null and reading Value throws, and a malformed guid makes Guid.Parse throw.
            this.WorkbookGuid = Guid.Parse(Convert.ToString(objXmlEleComponent.Attributes["WorkbookGuid"].Value));
            this.WorkBookTempDirPath = Convert.ToString(objXmlEleComponent.Attributes["WorkBookTempDirPath"].Value);
            this.ViewGuid = Guid.Parse(Convert.ToString(objXmlEleComponent.Attributes["ViewGuid"].Value));
            this.ViewName = Convert.ToString(objXmlEleComponent.Attributes["ViewName"].Value);
            this.ThumbnailName = Convert.ToString(objXmlEleComponent.Attributes["ThumbnailName"].Value);
            this.ViewDataSheetType = Convert.ToString(objXmlEleComponent.Attributes["ViewDataSheetType"].Value);
        }
    }

    /// <summary>
    /// Plain data with no XML support; IsSharingDbSession defaults to false and the strings to
    /// null.
    /// </summary>
    public class DBSessionViewThumbnail
    {
        public string DbSessionGuid { get; set; }
        public string ContainerGuid { get; set; }
        public string ContainerTitle { get; set; }
        public bool IsSharingDbSession { get; set; }
    }
}
