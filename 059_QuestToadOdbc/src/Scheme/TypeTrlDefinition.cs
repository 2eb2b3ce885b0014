/*
 * Defines one object type of the scheme: its tab definitions and the InSchema, InInsight and
 * ImageIndex settings, read from and written to XML. The tabs come from Tab child elements, each
 * built by the implementation of the facility that element names. UpdateTypes then gives each tab
 * a unique upper-case id and indexes it for GetTab. Tabs added to TabTrls directly are not found
 * by GetTab until UpdateTypes runs again.
 */
using System.Collections.Generic;
using System.Xml;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme
{
    public class TypeTrlDefinition : BaseTrlDefinition
    {
        /// <summary>
        /// Tabs are kept in load order, and this order decides which duplicate name gets which
        /// suffix.
        /// </summary>
        private readonly List<BaseTrlDefinition> tabTrls = new List<BaseTrlDefinition>();
        private readonly Dictionary<string, BaseTrlDefinition> tabMap = new Dictionary<string, BaseTrlDefinition>();
        /// <summary>
        /// These flags default to true and are saved only when false.
        /// </summary>
        private bool inSchema = true;
        private bool inInsight = true;
        /// <summary>
        /// -1 means no image index, and the attribute is saved only when the value is 0 or more.
        /// </summary>
        private int imageIndex = -1;

        public TypeTrlDefinition(Facility facility) : base(facility)
        {
        }

        /// <summary>
        /// Stores each tab's Clone result rather than the original tab objects, then rebuilds this
        /// copy's own id map.
        /// </summary>
        public TypeTrlDefinition(TypeTrlDefinition copy) : base(copy)
        {
            foreach (BaseTrlDefinition tab in copy.TabTrls)
                tabTrls.Add((BaseTrlDefinition)tab.Clone());
            inSchema = copy.inSchema;
            inInsight = copy.inInsight;
            imageIndex = copy.imageIndex;
            UpdateTypes();
        }

        public TypeTrlDefinition(Facility parentFacility, XmlElement rootElem) : base(parentFacility, rootElem)
        {
            if (rootElem == null)
                return;

            foreach (XmlNode node in rootElem.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element == null)
                    continue;
                if (element.Name == "Tab")
                {
                    // The Facility attribute selects the implementation that creates the tab. Its
                    // Instance is cast to BaseTrlImplementation, so a facility of any other kind
                    // throws InvalidCastException.
                    Facility tabFacility = FacilityFactory.GetFacility(element.GetAttribute("Facility"));
                    BaseTrlImplementation implementation = (BaseTrlImplementation)tabFacility.Instance;
                    BaseTrlDefinition tabDefinition = implementation.CreateDefinition(tabFacility, element);
                    tabTrls.Add(tabDefinition);
                }
            }
            UpdateTypes();
            if (rootElem.HasAttribute("ImageIndex"))
                imageIndex = int.Parse(rootElem.GetAttribute("ImageIndex"));
            if (rootElem.HasAttribute("InSchema"))
                inSchema = SchemeDefinition.GetBooleanValue(rootElem.GetAttribute("InSchema"));
            if (rootElem.HasAttribute("InInsight"))
                inInsight = SchemeDefinition.GetBooleanValue(rootElem.GetAttribute("InInsight"));
        }

        public List<BaseTrlDefinition> TabTrls => tabTrls;

        public BaseTrlDefinition GetTab(string id)
        {
            // Ids are upper-case and may carry a suffix, and an id that is not in the map throws
            // KeyNotFoundException.
            return tabMap[id];
        }

        public bool InSchema
        {
            get { return inSchema; }
            set { inSchema = value; }
        }

        public bool InInsight
        {
            get { return inInsight; }
            set { inInsight = value; }
        }

        public int ImageIndex
        {
            get { return imageIndex; }
            set { imageIndex = value; }
        }

        /// <summary>
        /// Tabs named Index, index and INDEX get the ids INDEX, INDEX0 and INDEX1.
        /// </summary>
        public void UpdateTypes()
        {
            tabMap.Clear();
            foreach (BaseTrlDefinition tab in tabTrls)
            {
                string id = tab.Name.ToUpper();
                if (tabMap.ContainsKey(id))
                {
                    int suffix = 0;
                    while (tabMap.ContainsKey(id + suffix))
                        suffix++;
                    id += suffix;
                }
                tab.AssignId(id);
                tabMap[id] = tab;
            }
        }

        public override void SaveDefinition(XmlElement rootElement)
        {
            base.SaveDefinition(rootElement);
            // Writes one Tab child per tab in list order, so reloading restores that order and
            // therefore the same ids.
            foreach (BaseTrlDefinition tab in TabTrls)
            {
                XmlElement tabElement = rootElement.OwnerDocument.CreateElement("Tab");
                tab.SaveDefinition(tabElement);
                rootElement.AppendChild(tabElement);
            }
            if (!inSchema)
                rootElement.SetAttribute("InSchema", "No");
            if (!inInsight)
                rootElement.SetAttribute("InInsight", "No");
            if (imageIndex >= 0)
                rootElement.SetAttribute("ImageIndex", imageIndex.ToString());
        }

        public override object Clone()
        {
            return new TypeTrlDefinition(this);
        }
    }
}
