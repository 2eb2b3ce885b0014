using System;
using System.Xml;
using DorleRia.General.SysInterfaces;

namespace DorleRia.General.UI {
    public static class WriteElements {
        /// <summary>
        /// Writes PL options element as element node with value supplied
        /// </summary>
        /// <param name="tw">Text Writer</param>
        /// <param name="ns">Caption of Element node</param>
        /// <param name="value">String value of node</param>
        public static void SavePLOptionsElement(this XmlTextWriter tw, string ns, object value) {
            // A null value writes nothing, so the element is left out rather than written empty.
            // Any other value is written through its ToString().
            if (value != null)
                tw.WriteElementString(ns, value.ToString());
        }
    }
} // namespace DorleRia.General.UI
