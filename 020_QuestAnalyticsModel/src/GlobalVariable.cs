/*
 * Models a named variable with a type label, a string value, a data type, a usage flag and a Guid
 * identity, and saves it to or restores it from one XML element. GetXml and Load use the same
 * attribute names, so an element written by one can be read back by the other. The constructor
 * starts a variable as an empty-named Constant with a fresh Guid, and Load replaces those values.
 * IsNameValid checks a proposed name, and Compare tells whether an edited copy differs from an
 * earlier one.
 */
using System;
using System.Xml;
using Quest.Analytics.Utils;
using Quest.Analytics.Model.Enums;
using Quest.Talsaro.Logger;
using System.Linq;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// Represents a variable
    /// </summary>
    public partial class GlobalVariable : IComponentXML, ICloneable
    {
        public GlobalVariable()
        {
            m_varName = "";
            m_varDiscription = "";
            m_varType = "Constant";
            m_varValue = "";
            m_varIsUsed = false;
            GUID = Guid.NewGuid();
        }

        public object Clone()
        {
            // MemberwiseClone copies field values only, so the clone keeps the same GUID as the
            // original.
            return (GlobalVariable)this.MemberwiseClone();
        }

        public string m_varName { get; set; }
        public bool isMultiValued { get; set; }

        public Guid GUID { get; set; }
        /// <summary>
        /// Strips one leading '@' and then any '[' and ']' from both ends. For example "@[Sales]"
        /// becomes "[Sales]", then "Sales]", then "Sales". An '@' anywhere else in the name is
        /// kept.
        /// </summary>
        public string m_varNameClean
        {
            get
            {
                if (m_varName.IndexOf("@") == 0)
                {
                    return m_varName.Remove(m_varName.IndexOf('@'), 1).Trim(new char[] { '[' }).Trim(new char[] { ']' }); ;
                }
                else
                {
                    return m_varName.Trim(new char[] { '[' }).Trim(new char[] { ']' });
                }
            }
        }
        public string m_varNameInExpression
        {
            get
            {
                return "[" + m_varName + "]";
            }
        }
        public string m_varDiscription { get; set; }
        public string m_varType { get; set; }
        public string m_varValue { get; set; }
        public bool m_varIsUsed { get; set; }
        public DataType DataType { get; set; }

        /// <summary>
        /// Get Current Object XML
        /// </summary>
        /// <param name="xDoc">An XmlDocument object</param>

        public XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xEleVariableTag = xDoc.CreateElement("Variable");
            xEleVariableTag.SetAttribute("Name", m_varName);
            xEleVariableTag.SetAttribute("Discription", m_varDiscription);
            xEleVariableTag.SetAttribute("Type", m_varType);
            xEleVariableTag.SetAttribute("Value", m_varValue);
            xEleVariableTag.SetAttribute("IsUsed", m_varIsUsed.ToString());
            xEleVariableTag.SetAttribute("DataType", DataType.ToString());
            xEleVariableTag.SetAttribute("GUID", GUID.ToString());

            return xEleVariableTag;
        }

        /// <summary>
        /// Restore Current Object
        /// </summary>
        /// <param name="objXmlEleComponent">An Xml node</param>

        public void Load(XmlElement objXmlEleComponent)
        {
            if (objXmlEleComponent != null)
            {
                m_varName = objXmlEleComponent.getStringAttributeValue("Name").Trim();
                m_varDiscription = objXmlEleComponent.getStringAttributeValue("Discription").Trim();
                m_varType = objXmlEleComponent.getStringAttributeValue("Type").Trim();
                m_varValue = objXmlEleComponent.getStringAttributeValue("Value").Trim();
                m_varIsUsed = objXmlEleComponent.getBoolAttributeValue("IsUsed", false);
                // An element without a GUID attribute gets a new Guid, so its identity changes on
                // every load. A malformed value makes the Guid constructor throw.
                if (objXmlEleComponent.Attributes["GUID"] != null)
                {
                    GUID = new Guid(objXmlEleComponent.Attributes["GUID"].Value);
                }
                else {
                    GUID=Guid.NewGuid();
                }

                string dataType = objXmlEleComponent.getStringAttributeValue("DataType").Trim();
                // Parsing ignores case. Text that names no DataType member makes Enum.Parse throw,
                // and the fields assigned above stay changed.
                DataType = (DataType)Enum.Parse(typeof(DataType), dataType, true);
            }
        }

        /// <summary>
        /// Returns false as soon as the name holds any listed character. "Net-Sales" fails on '-',
        /// while "Net Sales" passes because a space is not listed.
        /// </summary>
        public static bool IsNameValid(string varName)
        {
            bool valid = true;
            string invalidCharacters = "=#$%^&*()!~/\\][+-`';.,}{|:?<>@";
            char[] invalidCharArray = invalidCharacters.ToArray();
            foreach (char invalidChar in invalidCharArray)
            {
                if (varName.Contains(invalidChar))
                {
                    valid = false;
                    break;
                }
            }
            return valid;
        }

        /// <summary>
        /// Returns true when the two differ in name, type, data type or value, checked in that
        /// order. Description, usage flag and GUID are not compared.
        /// </summary>
        public bool Compare(GlobalVariable preGV)
        {
            bool diff = false;
            if (this.m_varName != preGV.m_varName)
            {
                diff = true;
            }
            else if (this.m_varType != preGV.m_varType)
            {
                diff = true;
            }
            else if (this.DataType != preGV.DataType)
            {
                diff = true;
            }
            else if (this.m_varValue != preGV.m_varValue)
            {
                diff = true;
            }

            return diff;
        }
    }
}
