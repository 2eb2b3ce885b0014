/*
 * Extension methods on XmlElement that read attributes as Guid, object, string, bool or int,
 * falling back to a default when the attribute is absent, plus a setter and a child remover.
 */
using System;



using System.Xml;

namespace Quest.Analytics.Utils

{
    public static class XMLExtensions
    {
        public static Guid getGUIDAttributeValue(this XmlElement x,string name)
        {
            Guid g = Guid.Empty;
            if(x.HasAttribute(name))
            {
                // A present but malformed value throws FormatException from the Guid constructor;
                // only absence yields Guid.Empty.
                g = new Guid(x.Attributes[name].Value);
            }
            return g;

        }
        public static Object getAttributeValue(this XmlElement x, string name)
        {
            Object g = "";
            if (x.HasAttribute(name))
            {
                g = x.Attributes[name].Value;
            }
            return g;

        }
        public static void setStringAttributeValue(this XmlElement x, string name,string value)
        {
            // Null or empty values are skipped, so an existing attribute keeps its old value
            // rather than being cleared.
            if (!string.IsNullOrEmpty(value))
                x.SetAttribute(name, value);
        }
        public static string getStringAttributeValue(this XmlElement x, string name)
        {
            Object g = "";
            if (x.HasAttribute(name))
            {
                g = x.Attributes[name].Value ??"";
            }
            return Convert.ToString(g);

        }
        public static bool getBoolAttributeValue(this XmlElement x, string name , bool defBool)
        {
            bool b = defBool;
            if (x.HasAttribute(name))
            {
                try
                {
                    // bool.Parse accepts only true or false, ignoring case and surrounding
                    // whitespace; anything else falls back to defBool.
                    b = bool.Parse(x.Attributes[name].Value);

                }
                catch
                {
                    b = defBool;

                }
            }
            return b;

        }
        public static int getIntAttributeValue(this XmlElement x, string name, int defInt)
        {
            int val=defInt;
            if (x.HasAttribute(name))
            {
                try
                {
                    // Non-numeric or out-of-range text, such as 3000000000, returns defInt.
                    val = Int32.Parse(x.Attributes[name].Value);
                }
                catch
                {
                    val=defInt;
                }
            }
            return val;

        }
        public static void removeAllChilden(this XmlElement x)
        {
            int nodeCount = x.ChildNodes.Count;
            // The count is fixed first and index 0 removed each time, because ChildNodes is live
            // and shifts after every removal.
            for(int i=0;i< nodeCount;i++)
            {
                x.RemoveChild(x.ChildNodes[0]);

            }
        }

    }
}
