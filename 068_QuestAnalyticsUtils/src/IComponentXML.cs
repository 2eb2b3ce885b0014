/*
 * Declares contracts for components that save to and load from XML, and for events that can be
 * raised.
 */
using System.Xml;

namespace Quest.Analytics.Utils
{
    public interface IComponentXML
    {
        XmlElement GetXml(XmlDocument xDoc);

        void Load(XmlElement objXmlEleComponent);

        object GetComponentType();
    }

    public interface IMirandaEvent
    {
        void Raise();
    }
}
