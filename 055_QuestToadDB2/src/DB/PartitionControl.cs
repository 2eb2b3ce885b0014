/*
 * Holds two lists of partition names: Add fills the available list, and the selected list is set
 * from outside. ToString joins the selected entries with ", ", Clear empties only the selection,
 * and Clone shares both list instances rather than copying them. The two lists are excluded from
 * XML; StringPartitionList is serialized, but no member here sets it.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace Quest.Toad.DB2.DB
{
    /// <summary>
    /// PartitionControl is a controller/container class for partition arrays.
    /// </summary>
    public sealed class PartitionControl : ICloneable
    {
        #region Properties
        private ArrayList m_availableParts = new ArrayList();
        private ArrayList m_selectedParts = new ArrayList();

        [XmlIgnore]
        public ArrayList SelectedPartitionList
        {
            get {return m_selectedParts;}
            set {m_selectedParts = value;}
        }

        [XmlIgnore]
        public ArrayList AvailablePartitionList
        {
            get {return m_availableParts;}
            set {m_availableParts = value;}
        }

        public string StringPartitionList {get;set;}

        public void Add(string strPart)
        {
            m_availableParts.Add(strPart);
        }

        public override string ToString()
        {
            string strPartitionList = string.Empty;
            if (m_selectedParts != null)
            {
                // Example: a selection of ["P1", "P2", "P3"] gives "P1, P2, P3"; an empty or null
                // selection gives "".
                for (int i=0;i<m_selectedParts.Count;i++) 
                {
                    if (i > 0)
                    {
                        strPartitionList += ", " + m_selectedParts[i];
                    } 
                    else 
                    {
                        strPartitionList += m_selectedParts[i];
                    }
                }
            }
            return strPartitionList;
        }

        public void Clear()
        {
            // Replaces the list rather than emptying it, so a clone or any caller still holding
            // the old list keeps its entries.
            m_selectedParts = new ArrayList();
        }

        public object Clone()
        {
            PartitionControl cpart = new PartitionControl();
            // Both lists are shared with the copy, so Add on either object changes the other's
            // available list.
            cpart.m_availableParts = this.m_availableParts;
            cpart.m_selectedParts = this.m_selectedParts;
            return cpart;
        }

        object System.ICloneable.Clone()
        {
            return Clone();
        }
        #endregion
    }
}
