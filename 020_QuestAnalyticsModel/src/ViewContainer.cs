/*
 * Models one rectangular slot on a dashboard: its position, size, margins, padding, styling and
 * header, and what it shows, which is a chart view from the owning workbook, a legend, or nothing.
 * The attached content is persisted only as a GUID string and a type-name string. The AttachedView
 * property resolves the live object from ParentDashboard.CurrentWorkbook.Views on each read, so
 * ParentDashboard must be set before views are attached, split, copied or removed. GetXml and Load
 * turn the layout and style into a Container element and back, while Update, SetStyle and the two
 * clone methods copy state between containers. SplitContainer, SetViewToContainer and
 * RemoveViewFromContainer change the content and keep the dashboard's shared DB sessions, global
 * legends and operating chart in step with it.
 */
namespace Quest.Analytics.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using Newtonsoft.Json;
    using Utils;
    using System.Xml.Serialization;
    using Quest.Analytics.Model.Enums;
    using Newtonsoft.Json.Linq;
    using Quest.Analytics.Utils.Loggging;
    using Quest.Analytics.Model.ChartViews;
    using Quest.Analytics.Model.DataSession;

    /// <summary>
    /// Members such as Top, Left, Width, Height, Padding, Margin, ZIndex, DashboardLayout and the
    /// colour and font values are used here but are not declared in this class.
    /// </summary>
    public class ViewContainer : ContainerProperty,IComponentXML
    {
        public Guid ContainerGuid { get; set; }

        public string ContainerName { get; set; }

        /// <summary>
        /// Created eagerly so that GetXml, Clone and the split code can use it without a null
        /// check. Load replaces it only when the XML carries a ContainerHeader/ElementContainer
        /// node. Update assigns the other container's instance by reference.
        /// </summary>
        public ElementContainer Header = new ElementContainer();

        /// <summary>
        /// Backing string for AttachedViewGuid. Load writes it directly, bypassing the AttachedView
        /// setter, so loading does not raise ViewAddedToContainer. An empty string means no
        /// content.
        /// </summary>
        public string _attachedViewGuid;

        public string AttachedViewGuid { get => _attachedViewGuid; set => _attachedViewGuid = value; }

        private bool _IsSelected;

        public bool IsSelected { get => _IsSelected; set => _IsSelected = value; }

        /// <summary>
        /// Holds the class name of the attached view as returned by GetType().Name. Load falls back
        /// to BarChart when the attribute cannot be read.
        /// </summary>
        public string _attachedViewType;

        public string AttachedViewType { get => _attachedViewType; set => _attachedViewType = value; }

        /// <summary>
        /// Cache of the last resolved view. When the workbook's Views is null, the getter returns
        /// this cached reference instead of looking the view up.
        /// </summary>
        private ViewDataBase _attachedView;

        [JsonIgnore]
        [XmlIgnore]
        public ViewDataBase AttachedView
        {
            // Resolves the view by comparing each workbook view's ViewGuid string with
            // AttachedViewGuid, so the result follows the workbook rather than the cache. For any
            // content type other than Chart the cache is cleared and null is returned, even though
            // a legend container still stores a GUID.
            get
            {
                if(ContentViewType == ContainerContentType.Chart)
                {
                    if (ParentDashboard.CurrentWorkbook.Views != null)
                    {
                        // FirstOrDefault gives null when no view has that GUID, which includes the
                        // case where AttachedViewGuid is empty.
                        _attachedView = ParentDashboard.CurrentWorkbook.Views.Keys.Where(v => v.ViewGuid.ToString() == AttachedViewGuid).FirstOrDefault(); ;
                    }
                }
                else
                {
                    _attachedView = null;
                }
                return _attachedView;

            }
            set
            {
                // Raises ViewAddedToContainer before the field changes, so handlers still see this
                // container's previous state. A null assignment raises nothing, and the handler's
                // bool result is not read.
                if (value != null)
                {
                    this.ViewAddedToContainer?.Invoke(value);
                }
                _attachedView = value;
                // Keeps the two persisted strings in step with the object: a view stores its GUID
                // and class name, and null stores empty strings. SplitContainer and
                // RemoveViewFromContainer rely on this to empty a container.
                if (_attachedView != null)
                {
                    _attachedViewGuid = _attachedView.ViewGuid.ToString();
                    _attachedViewType = _attachedView.GetType().Name;
                }
                else
                {
                    _attachedViewGuid = "";
                    _attachedViewType = "";
                }
            }
        }

        public delegate Boolean SetViewHandeler(ViewDataBase view);
        /// <summary>
        /// Handlers receive the view being attached; only non-null assignments to AttachedView
        /// raise this event.
        /// </summary>
        public event SetViewHandeler ViewAddedToContainer;

        [JsonIgnore]
        [XmlIgnore]
        public Dashboard ParentDashboard { get; set; }

        /// <summary>
        /// Defaults to Static in the constructor. GetXml writes the enum name and Load parses it
        /// ignoring case.
        /// </summary>
        public Position PostioningMethod { get; set; }

        /// <summary>
        /// True means the container shows the workbook view itself. False means it shows a hidden
        /// copy that it owns, created by SetViewToContainer or CopyClone and deleted from the
        /// workbook by RemoveViewFromContainer.
        /// </summary>
        public bool IsViewLinked { get; set; }

        /// <summary>
        /// GUID string of the container this one was split from; SplitContainer sets it on both
        /// children.
        /// </summary>
        public string ParentContainerGuid { get; set; }

        /// <summary>
        /// Holds a SplitType name. A split container keeps Vertical or Horizontal, its children get
        /// None, and the constructor starts it as an empty string.
        /// </summary>
        public string splitType { get; set; }

        /// <summary>
        /// Holds a SplitLocation name, Left, Right, Top or Bottom, telling which half of the parent
        /// a split child occupies.
        /// </summary>
        public string splitLocation { get; set; }

        public int SequenceNumber { get; set; }

        /// <summary>
        /// Decides how AttachedViewGuid is read: as a workbook view for Chart, or as a global
        /// legend key for Legend. None means the container is empty.
        /// </summary>
        public ContainerContentType ContentViewType { get; set; }
        /// <summary>
        /// OriginalChart_StyleName, OriginalChart_Style and OriginalViewGuid record the source
        /// chart's style and GUID at attach time. They therefore still name the source view when
        /// the container shows an unlinked copy.
        /// </summary>
        public string OriginalChart_StyleName { get; set; }
        public string OriginalChart_Style { get; set; }
        /// <summary>
        /// Computed from the dashboard rather than stored: true only when the dashboard style is
        /// Quiet. GetXml writes it, Load does not read it back, and reading it requires
        /// ParentDashboard to be set.
        /// </summary>
        public bool ApplyOriginalChartStyle
        {
            get
            {
                if (ParentDashboard.Properties.DashboardStyle == Style.Quiet)
                    return true;
                else
                    return false;
            }
        }
        public string OriginalViewGuid { get; set; }
        /// <summary>
        /// Zeroes the position and creates fresh Padding and Margin objects, so Load and Update can
        /// assign their sides in place. ContainerGuid stays Guid.Empty until a caller or Load sets
        /// it.
        /// </summary>
        public ViewContainer()
        {
            this.Top = 0;
            this.Left = 0;
            this.Padding = new ElementPadding();
            this.Padding.Left = 0;
            this.Padding.Top = 0;
            this.Padding.Bottom = 0;
            this.Padding.Right = 0;
            this.Margin = new ElementPadding();
            this.Margin.Top = 0;
            this.Margin.Left = 0;
            this.Margin.Bottom = 0;
            this.Margin.Right = 0;
            this.PostioningMethod = Position.Static;//initially default is static
            this.IsViewLinked = true;
            DashboardLayout = Layout.Fluid;
            this.splitType = "";
            this.ContainerName = "";
            this.ContentViewType = ContainerContentType.None;
        }

       /// <summary>
       /// Writes every layout, link, split and style value as an attribute of a new Container
       /// element and nests the header under a ContainerHeader child; Load reads the same attribute
       /// names. The element is created in xDoc but not appended, so the caller must insert it.
       /// </summary>
       public XmlElement GetXml(XmlDocument xDoc)
        {
            try
            {
                XmlElement objXmlEleComponent = xDoc.CreateElement("Container");
                objXmlEleComponent.SetAttribute("GUID", this.ContainerGuid.ToString());
                objXmlEleComponent.SetAttribute("Name", this.ContainerName);
                objXmlEleComponent.SetAttribute("Top", this.Top.ToString());
                objXmlEleComponent.SetAttribute("Left", this.Left.ToString());
                objXmlEleComponent.SetAttribute("Width", this.Width.ToString());
                objXmlEleComponent.SetAttribute("Height", this.Height.ToString());
                objXmlEleComponent.SetAttribute("LeftMargin", this.Margin.Left.ToString());
                objXmlEleComponent.SetAttribute("RightMargin", this.Margin.Right.ToString());
                objXmlEleComponent.SetAttribute("TopMargin", this.Margin.Top.ToString());
                objXmlEleComponent.SetAttribute("BottomMargin", this.Margin.Bottom.ToString());
                objXmlEleComponent.SetAttribute("LeftPadding", this.Padding.Left.ToString());
                objXmlEleComponent.SetAttribute("RightPadding", this.Padding.Right.ToString());
                objXmlEleComponent.SetAttribute("TopPadding", this.Padding.Top.ToString());
                objXmlEleComponent.SetAttribute("BottomPadding", this.Padding.Bottom.ToString());
                objXmlEleComponent.SetAttribute("Position", this.PostioningMethod.ToString());
                objXmlEleComponent.SetAttribute("DashboardLayout", DashboardLayout.ToString());
                // Convert.ToString passes these string values through unchanged and turns the
                // bool, int and enum values into text, such as True or 0.
                objXmlEleComponent.SetAttribute("AttachedViewGuid", Convert.ToString(AttachedViewGuid));
                objXmlEleComponent.SetAttribute("AttachedViewType", Convert.ToString(AttachedViewType));
                objXmlEleComponent.SetAttribute("ParentContainerGuid", Convert.ToString(ParentContainerGuid));
                objXmlEleComponent.SetAttribute("SplitType", Convert.ToString(splitType));
                objXmlEleComponent.SetAttribute("IsViewLinked", Convert.ToString(IsViewLinked));
                objXmlEleComponent.SetAttribute("SequenceNumber", Convert.ToString(SequenceNumber));
                objXmlEleComponent.SetAttribute("SplitLocation", Convert.ToString(splitLocation));
                // Load ignores this attribute, and the property recomputes the value from the
                // dashboard on each read.
                objXmlEleComponent.SetAttribute("ApplyOriginalChartStyle", Convert.ToString(ApplyOriginalChartStyle));
                objXmlEleComponent.SetAttribute("OriginalViewGuid", Convert.ToString(OriginalViewGuid));
                objXmlEleComponent.SetAttribute("ContentViewType", Convert.ToString(ContentViewType.ToString()));
                // With no stored style, both style attributes are written as empty strings. The
                // element therefore always carries them, and Load then sets both properties to
                // empty strings.
                if (!string.IsNullOrEmpty(OriginalChart_Style) && !string.IsNullOrEmpty(OriginalChart_Style))
                {
                    objXmlEleComponent.SetAttribute("OriginalChart_Style", OriginalChart_Style);
                    objXmlEleComponent.SetAttribute("OriginalChart_StyleName", OriginalChart_StyleName);
                }
                else
                {
                    objXmlEleComponent.SetAttribute("OriginalChart_Style", string.Empty);
                    objXmlEleComponent.SetAttribute("OriginalChart_StyleName", string.Empty);
                }
                objXmlEleComponent.SetAttribute("ForeColorHex", this.ForeColorHex);
                objXmlEleComponent.SetAttribute("BackColorHex", this.BackColorHex);
                objXmlEleComponent.SetAttribute("Font", this.Font);
                objXmlEleComponent.SetAttribute("FontSize", this.FontSize.ToString());
                // These two attributes are optional: a null colour writes no attribute, and Load
                // then leaves the current value unchanged.
                if (BorderColor != null)
                    objXmlEleComponent.SetAttribute("BorderColor", BorderColor);
                if (SelectionColor != null)
                    objXmlEleComponent.SetAttribute("SelectionColor", SelectionColor);
                // The header XML sits one level down, where Load looks for an ElementContainer
                // element inside this wrapper.
                XmlElement header = xDoc.CreateElement("ContainerHeader");
                header.AppendChild(Header.GetXml(xDoc));
                objXmlEleComponent.AppendChild(header);
                return objXmlEleComponent;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Restores a container from a Container element written by GetXml. These attributes are
        /// required: GUID, Name, the position, size, margin and padding values, Position,
        /// DashboardLayout, AttachedViewGuid, ParentContainerGuid, SplitType and IsViewLinked. A
        /// missing one makes the Attributes lookup return null, and reading Value then throws. The
        /// remaining attributes have fallbacks.
        /// </summary>
        public void Load(XmlElement objXmlEleComponent)
        {
            try
            {
                this.ContainerGuid = Guid.Parse(Convert.ToString(objXmlEleComponent.Attributes["GUID"].Value));
                this.ContainerName = Convert.ToString(objXmlEleComponent.Attributes["Name"].Value);
                this.Top = Convert.ToInt32(objXmlEleComponent.Attributes["Top"].Value);
                this.Left = Convert.ToInt32(objXmlEleComponent.Attributes["Left"].Value);
                this.Width = Convert.ToInt32(objXmlEleComponent.Attributes["Width"].Value);
                this.Height = Convert.ToInt32(objXmlEleComponent.Attributes["Height"].Value);
                this.Margin.Left = Convert.ToInt32(objXmlEleComponent.Attributes["LeftMargin"].Value);
                this.Margin.Right = Convert.ToInt32(objXmlEleComponent.Attributes["RightMargin"].Value);
                this.Margin.Top = Convert.ToInt32(objXmlEleComponent.Attributes["TopMargin"].Value);
                this.Margin.Bottom = Convert.ToInt32(objXmlEleComponent.Attributes["BottomMargin"].Value);
                this.Padding.Left = Convert.ToInt32(objXmlEleComponent.Attributes["LeftPadding"].Value);
                this.Padding.Right = Convert.ToInt32(objXmlEleComponent.Attributes["RightPadding"].Value);
                this.Padding.Top = Convert.ToInt32(objXmlEleComponent.Attributes["TopPadding"].Value);
                this.Padding.Bottom = Convert.ToInt32(objXmlEleComponent.Attributes["BottomPadding"].Value);
                // Position is parsed ignoring case. DashboardLayout and ContentViewType below are
                // parsed case-sensitively and throw on an unknown name.
                this.PostioningMethod = (Position)Enum.Parse(typeof(Position), objXmlEleComponent.Attributes["Position"].Value, true);
                DashboardLayout = (Layout)Enum.Parse(typeof(Layout), Convert.ToString(objXmlEleComponent.Attributes["DashboardLayout"].Value));
                // Set through the field so loading does not raise ViewAddedToContainer. The view
                // object itself is resolved later by the AttachedView getter.
                this._attachedViewGuid = Convert.ToString(objXmlEleComponent.Attributes["AttachedViewGuid"].Value);
                // A missing AttachedViewType attribute makes .Value throw; the exception is caught
                // here and the type becomes BarChart.
                try
                {

                    this._attachedViewType = Convert.ToString(objXmlEleComponent.Attributes["AttachedViewType"].Value);
                }
                catch
                {
                    this._attachedViewType = "BarChart";
                }
                this.ParentContainerGuid = Convert.ToString(objXmlEleComponent.Attributes["ParentContainerGuid"].Value);
                this.splitType = Convert.ToString(objXmlEleComponent.Attributes["SplitType"].Value);
                this.IsViewLinked = Convert.ToBoolean(objXmlEleComponent.Attributes["IsViewLinked"].Value);
                // A missing SplitLocation leaves the field unchanged, which is null for a freshly
                // constructed container.
                if (objXmlEleComponent.Attributes["SplitLocation"] != null)
                {
                    this.splitLocation = Convert.ToString(objXmlEleComponent.Attributes["SplitLocation"].Value);
                }
                // An element without ContentViewType is taken to hold a chart, unlike the
                // constructor default of None.
                if (objXmlEleComponent.Attributes["ContentViewType"] != null)
                {
                    ContentViewType =(ContainerContentType)Enum.Parse(typeof(ContainerContentType),Convert.ToString(objXmlEleComponent.Attributes["ContentViewType"].Value));
                }
                else
                {
                    ContentViewType = ContainerContentType.Chart;
                }
                // A missing or non-numeric SequenceNumber falls back to 0.
                try
                {
                    this.SequenceNumber = Convert.ToInt32(objXmlEleComponent.Attributes["SequenceNumber"].Value);
                }
                catch
                {
                    this.SequenceNumber = Convert.ToInt32(0);
                }

                //load container properties
                if (objXmlEleComponent.Attributes["ForeColorHex"] != null)
                    this.ForeColorHex = objXmlEleComponent.Attributes["ForeColorHex"].Value;
                if (objXmlEleComponent.Attributes["BackColorHex"] != null)
                    this.BackColorHex = objXmlEleComponent.Attributes["BackColorHex"].Value;
                if (objXmlEleComponent.Attributes["Font"] != null)
                    this.Font = objXmlEleComponent.Attributes["Font"].Value;
                if (objXmlEleComponent.Attributes["FontSize"] != null)
                    this.FontSize = Convert.ToInt32(objXmlEleComponent.Attributes["FontSize"].Value);
                if (objXmlEleComponent.Attributes["BorderColor"] != null)
                    this.BorderColor = objXmlEleComponent.Attributes["BorderColor"].Value;
                if (objXmlEleComponent.Attributes["SelectionColor"] != null)
                    this.SelectionColor = objXmlEleComponent.Attributes["SelectionColor"].Value;

                // The .// path searches all descendants, so the first ElementContainer under any
                // ContainerHeader is used. If none is found, the existing Header is kept.
                XmlElement ContainerHeader = (XmlElement)objXmlEleComponent.SelectSingleNode(".//ContainerHeader/ElementContainer");
                if (ContainerHeader != null)
                {
                    Header = new ElementContainer();
                    Header.Load(ContainerHeader);
                }

                if (objXmlEleComponent.Attributes["OriginalViewGuid"] != null)
                {
                    OriginalViewGuid = Convert.ToString(objXmlEleComponent.Attributes["OriginalViewGuid"].Value);
                }
                if (objXmlEleComponent.Attributes["OriginalChart_StyleName"] != null)
                {
                    OriginalChart_StyleName = Convert.ToString(objXmlEleComponent.Attributes["OriginalChart_StyleName"].Value);
                }
                if (objXmlEleComponent.Attributes["OriginalChart_Style"] != null)
                {
                    OriginalChart_Style = Convert.ToString(objXmlEleComponent.Attributes["OriginalChart_Style"].Value);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Copies the eight colour, font and border values from another property set. Update calls
        /// it last to finish copying a container.
        /// </summary>
        public void SetStyle(ContainerProperty containerProps)
        {
            this.BackColor = containerProps.BackColor;
            this.ForeColor = containerProps.ForeColor;
            this.BackColorHex = containerProps.BackColorHex;
            this.ForeColorHex = containerProps.ForeColorHex;
            this.FontSize = containerProps.FontSize;
            this.Font = containerProps.Font;
            this.BorderColor = containerProps.BorderColor;
            this.SelectionColor = containerProps.SelectionColor;
        }

        /// <summary>
        /// Reads the dashboard_container_style entry of a style object. That entry and each of
        /// backcolor, color, font, bordercolor and selection_backcolor are turned to text and
        /// parsed again with JsonConvert before use. If any of these keys is missing, the indexer
        /// returns null and the call throws. Only font_size is optional.
        /// </summary>
        public void SetStyle(JObject styleObj)
        {

            JObject styleProp = (JObject)JsonConvert.DeserializeObject(styleObj["dashboard_container_style"].ToString());
            string BackColor = JsonConvert.DeserializeObject(styleProp["backcolor"].ToString()).ToString();
            string ForeColor = JsonConvert.DeserializeObject(styleProp["color"].ToString()).ToString();
            string FontName = JsonConvert.DeserializeObject(styleProp["font"].ToString()).ToString();
            string Borders = JsonConvert.DeserializeObject(styleProp["bordercolor"].ToString()).ToString();
            string selections = JsonConvert.DeserializeObject(styleProp["selection_backcolor"].ToString()).ToString();
            this.BackColorHex = BackColor;
            this.ForeColorHex = ForeColor;
            this.Font = FontName;
            this.BorderColor = Borders;
            this.SelectionColor = selections;


            // Without font_size, the size resets to 16 rather than keeping the previous value.
            if (styleProp["font_size"] != null)
            {
                this.FontSize = Convert.ToInt32(JsonConvert.DeserializeObject(styleProp["font_size"].ToString()));
            }

            else
                this.FontSize = 16;
        }

        /// <summary>
        /// Maps a style name to its index in ChartStyles.ChartStylesList and casts that index to
        /// ElementStyle, so the list order must match the enum; a name at position 3 gives
        /// (ElementStyle)3. If no name matches, the loop ends with id equal to the list length.
        /// Returns false when the getter yields no view, which includes any non-Chart content.
        /// </summary>
        public bool SetAttachedViewStyle(string stylename)
        {
            //convert string name to enum ID
            int id = 0;
            for(int i=0;i< ChartStyles.ChartStylesList.Length;i++)
            {
                if (ChartStyles.ChartStylesList[i] == stylename)
                    break;
                id++;
            }
            ElementStyle elementStyle = (ElementStyle)id;
            bool result = false;
            if(this.AttachedView!=null)
            {
                ((ChartViewBase)AttachedView).SetChartStyle(elementStyle);
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Copies layout, linking, selection, split and style values from updatedObj. The GUID,
        /// attached view, content type and Original values are left alone. Padding and Margin are
        /// copied side by side into this container's own objects, but Header is taken by reference,
        /// so both containers then share one header. Returns true unless a step throws.
        /// </summary>
        public bool Update(ViewContainer updatedObj)
        {
            try
            {
                this.ContainerName = updatedObj.ContainerName;
                this.Width = updatedObj.Width;
                this.Height = updatedObj.Height;
                this.Top = updatedObj.Top;
                this.Left = updatedObj.Left;
                this.Padding.Left = updatedObj.Padding.Left;
                this.Padding.Top = updatedObj.Padding.Top;
                this.Padding.Bottom = updatedObj.Padding.Bottom;
                this.Padding.Right = updatedObj.Padding.Right;
                this.Margin.Top = updatedObj.Margin.Top;
                this.Margin.Left = updatedObj.Margin.Left;
                this.Margin.Bottom = updatedObj.Margin.Bottom;
                this.Margin.Right = updatedObj.Margin.Right;
                this.ZIndex = updatedObj.ZIndex;
                this.IsViewLinked = updatedObj.IsViewLinked;
                this.IsSelected = updatedObj.IsSelected;
                this.ParentContainerGuid = updatedObj.ParentContainerGuid;
                this.splitType = updatedObj.splitType;
                this.SequenceNumber = updatedObj.SequenceNumber;
                this.splitLocation = updatedObj.splitLocation;
                this.Header = updatedObj.Header;
                SetStyle(updatedObj);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy, so Padding, Margin and Header are cloned again to
        /// keep layout edits on the copy away from the original. Other references stay shared,
        /// including ParentDashboard, the cached view and the ViewAddedToContainer subscribers, and
        /// the GUID is the same.
        /// </summary>
        public override object Clone()
        {
            ViewContainer copy = (ViewContainer)MemberwiseClone();
            copy.Padding = (ElementPadding)this.Padding.Clone();
            copy.Margin = (ElementPadding)this.Margin.Clone();
            copy.Header = (ElementContainer)this.Header.Clone();
            return copy;
        }

        /// <summary>
        /// Makes a duplicate container with a new GUID and cloned Padding, Margin and Header. A
        /// linked container's copy points at the same workbook view. An unlinked one gets its own
        /// hidden copy of the source view, registered in the workbook, when that source view is
        /// found.
        /// </summary>
        public object CopyClone()
        {
            ViewContainer copy = new ViewContainer();
            copy = (ViewContainer)MemberwiseClone();
            copy.ContainerGuid = Guid.NewGuid();
            copy.Padding = (ElementPadding)this.Padding.Clone();
            copy.Margin = (ElementPadding)this.Margin.Clone();
            copy.Header = (ElementContainer)this.Header.Clone();
            if (!this.IsViewLinked)
            {
                // SingleOrDefault throws if more than one workbook view has this GUID and gives
                // null when none does. In the null case the copy keeps the original's GUID and
                // type strings.
                var selectedView = ParentDashboard.CurrentWorkbook.Views.Keys.Where(v => v.ViewGuid.ToString() == Convert.ToString(AttachedViewGuid)).SingleOrDefault();
                if (selectedView != null)
                {
                    var dupView = selectedView.CopyClone(Guid.NewGuid());
                    dupView.IsHidden = true;
                    // Assigning through the setter updates the copy's GUID and type strings and
                    // raises ViewAddedToContainer for the subscribers that MemberwiseClone carried
                    // over.
                    copy.AttachedView = dupView;
                    ParentDashboard.CurrentWorkbook.Views.Add(dupView, new MirandaItemProperties());
                }
            }
            return copy;

        }

        /// <summary>
        /// This function will split a container into two, side by side (vertical) or stacked (horizontal)
        /// </summary>
        /// <returns></returns>
        public List<ViewContainer> SplitContainer(SplitType splitType)
        {
            // Returns the two new children: the first holds any content this container had, and
            // the second starts empty. This container stays in the dashboard as their parent with
            // its content cleared. A SplitType other than Vertical or Horizontal returns an empty
            // list but still records the split type and rebuilds the global legends.
            List<ViewContainer> SplittedContainers = new List<ViewContainer>();

            this.splitType = splitType.ToString();
            // An odd width is made even first; for example, 401 becomes 400.
            if (this.Width % 2 != 0)
            {
                this.Width = this.Width - 1;
            }

            this.Update(this);
            // Four units are taken off the split dimension before it is halved.
            var pad = 4;
            if (splitType == SplitType.Vertical)
            {
                
                // Because the width is even at this point, wid is even too and both halves match.
                // With Width 400 and Left 100, the first child gets Width 198 at Left 102.
                var wid = this.Width - pad;
                var half_wid = wid / 2;


                //First Container
                var firstContainer = new ViewContainer();
                firstContainer.ContainerGuid = Guid.NewGuid();
                firstContainer.ContainerName = this.ContainerName;
                // The header object is shared with this container, so Html set on it below also
                // changes this container's Header.
                firstContainer.Header = this.Header;
                firstContainer.Width = half_wid;
                firstContainer.Left = this.Left + 2;
                firstContainer.Height = this.Height;
                firstContainer.ParentContainerGuid = this.ContainerGuid.ToString();
                firstContainer.splitLocation = SplitLocation.Left.ToString();
                firstContainer.splitType = SplitType.None.ToString();
                firstContainer.IsViewLinked = this.IsViewLinked;
                firstContainer.ParentDashboard = this.ParentDashboard;
                // Content moves only when a GUID is attached; with none, both children start empty
                // and this container keeps its name.
                if (!string.IsNullOrEmpty(AttachedViewGuid))
                {
                    // A chart moves as the live view. The first child takes the view, its header
                    // text, and this container's place in the shared DB session and global
                    // legends; then this container drops the view.
                    if (this.ContentViewType == ContainerContentType.Chart)
                    {
                        firstContainer.OriginalViewGuid = OriginalViewGuid;
                        firstContainer.OriginalChart_StyleName = OriginalChart_StyleName;
                        firstContainer.OriginalChart_Style = OriginalChart_Style;
                        firstContainer.AttachedView = AttachedView;
                        firstContainer.Header.Html = ((ChartViewBase)AttachedView).Containers["Header"].Html;
                        firstContainer.ContainerName = ((ChartViewBase)AttachedView).Containers["Header"].GetPureText();
                        firstContainer.ContentViewType = this.ContentViewType;
                        // The legend entry keyed by this container's GUID is switched to the
                        // child's GUID, the child joins the session, and then this container
                        // leaves it.
                        var session = ParentDashboard.GetSharedDBSession(this.ContainerGuid.ToString());
                        if (session!=null)
                        {
                            ParentDashboard.ReplaceGlobalLegendsContainerWithNewContainer(session, this.ContainerGuid.ToString(), firstContainer.ContainerGuid.ToString());
                            ParentDashboard.AddContainerToSharedDBSession(firstContainer, session);
                            ParentDashboard.RemoveContainerFromSharedDBSession(this, session);
                        }
                        // Clears the view through the setter, which already empties the GUID and
                        // type strings before the explicit clears below.
                        this.AttachedView = null;
                    }
                    else
                    {
                        // Non-chart content, such as a legend, moves by its GUID and type strings
                        // alone, without raising ViewAddedToContainer.
                        firstContainer.ContentViewType = ContentViewType;
                        firstContainer.AttachedViewGuid = AttachedViewGuid;
                        firstContainer.AttachedViewType = AttachedViewType;
                    }
                    this.OriginalViewGuid = "";
                    this.ContainerName = "";
                    this.ContentViewType = ContainerContentType.None;
                     this.AttachedViewGuid = "";
                    this.AttachedViewType = "";
                    this.ContainerName = "";

                }
                
                // The first child becomes the visually selected and operating container before it
                // is added to the dashboard.
                ParentDashboard.VisuallySelectedContainer = firstContainer.ContainerGuid.ToString();
                ParentDashboard.SetOperatingChart(firstContainer);
                ParentDashboard.AddContainer(firstContainer);

                SplittedContainers.Add(firstContainer);


                // Second Container
                var secondContainer = new ViewContainer();
                secondContainer.ContainerGuid = Guid.NewGuid();
                secondContainer.Width = wid - half_wid;
                // The second box's Left is offset from this.Left by the halved width.
                // With Width 400 and Left 100, wid is 396, half_wid is 198 and Left becomes 298.
                secondContainer.Left = this.Left + wid - half_wid;
                secondContainer.ParentContainerGuid = this.ContainerGuid.ToString();
                secondContainer.Height = this.Height;
                secondContainer.splitLocation = SplitLocation.Right.ToString();
                secondContainer.splitType = SplitType.None.ToString();
                // The right-hand child starts empty and keeps its constructor defaults, such as
                // IsViewLinked true and zero margins.
                secondContainer.ContentViewType = ContainerContentType.None;
                secondContainer.ParentDashboard = this.ParentDashboard;
                ParentDashboard.AddContainer(secondContainer);
                SplittedContainers.Add(secondContainer);


            }
            else if (splitType == SplitType.Horizontal)
            {
                // Height is not made even, so an odd hig gives the extra unit to the second child:
                // Height 305 gives hig 301, a first Height of 150 and a second Height of 151.
                var hig = this.Height - pad;
                var half_hig = hig / 2;

                //First Container
                var firstContainer = new ViewContainer();
                firstContainer.ContainerGuid = Guid.NewGuid();
                firstContainer.ContainerName = this.ContainerName;
                firstContainer.Header = this.Header;
                firstContainer.Width = this.Width;
                firstContainer.Height = half_hig;
                // The first child is placed at this container's margin offsets, not at its Top and
                // Left.
                firstContainer.Top = this.Margin.Top;
                firstContainer.Left = this.Margin.Left;
                firstContainer.ParentContainerGuid = this.ContainerGuid.ToString();
                
                firstContainer.splitType = SplitType.None.ToString();
                firstContainer.splitLocation = SplitLocation.Top.ToString();
                firstContainer.ParentDashboard = this.ParentDashboard;
                // Unlike the vertical case, the Original values are copied for any attached
                // content. IsViewLinked is copied only inside this branch, so without content the
                // child keeps the default of true.
                if (!string.IsNullOrEmpty(AttachedViewGuid))
                {
                    firstContainer.OriginalViewGuid = OriginalViewGuid;
                    firstContainer.OriginalChart_StyleName = OriginalChart_StyleName;
                    firstContainer.OriginalChart_Style = OriginalChart_Style;
                    if (this.ContentViewType == ContainerContentType.Chart)
                    {
                        firstContainer.AttachedView = AttachedView;
                        firstContainer.Header.Html = ((ChartViewBase)AttachedView).Containers["Header"].Html;
                        firstContainer.ContainerName = ((ChartViewBase)AttachedView).Containers["Header"].GetPureText();
                        firstContainer.ContentViewType = ContainerContentType.Chart;
                        var session = ParentDashboard.GetSharedDBSession(this.ContainerGuid.ToString());
                        if (session != null)
                        {
                            ParentDashboard.ReplaceGlobalLegendsContainerWithNewContainer(session, this.ContainerGuid.ToString(), firstContainer.ContainerGuid.ToString());
                            ParentDashboard.AddContainerToSharedDBSession(firstContainer, session);
                            ParentDashboard.RemoveContainerFromSharedDBSession(this, session);
                        }
                        this.AttachedView = null;
                    }
                    else
                    {
                        firstContainer.ContentViewType = ContentViewType;
                        firstContainer.AttachedViewGuid = AttachedViewGuid;
                        firstContainer.AttachedViewType = AttachedViewType;


                    }
                    this.OriginalViewGuid = "";
                    
                    this.ContainerName = "";
                    this.ContentViewType = ContainerContentType.None;
                    this.AttachedViewGuid = "";
                    this.AttachedViewType = "";
                    this.ContainerName = "";
                    firstContainer.IsViewLinked = IsViewLinked;


                }
             
                ParentDashboard.VisuallySelectedContainer = firstContainer.ContainerGuid.ToString();
                ParentDashboard.SetOperatingChart(firstContainer);
                ParentDashboard.AddContainer(firstContainer);
                SplittedContainers.Add(firstContainer);


                var secondContainer = new ViewContainer();
                secondContainer.ContainerGuid = Guid.NewGuid();
                secondContainer.Width = this.Width;
                secondContainer.Height = hig - half_hig;
                // Top is measured from zero plus the new child's own margin, which its constructor
                // sets to 0; with hig 301, the child sits at Top 151.
                secondContainer.Top = hig - half_hig + secondContainer.Margin.Top;
                // The new child's margin is zero, so Left equals this container's Left.
                secondContainer.Left = this.Left + secondContainer.Margin.Left;
                secondContainer.ParentContainerGuid = this.ContainerGuid.ToString();
                secondContainer.splitType = SplitType.None.ToString();
                secondContainer.splitLocation = SplitLocation.Bottom.ToString();
                // Read after the clears above, so it is empty whenever content moved to the first
                // child.
                secondContainer.OriginalViewGuid = OriginalViewGuid;
                secondContainer.ContentViewType = ContainerContentType.None;
                secondContainer.ParentDashboard = this.ParentDashboard;
                ParentDashboard.AddContainer(secondContainer);
                SplittedContainers.Add(secondContainer);
            }
            // Runs for every split type, after both children exist.
            ParentDashboard.CreateOrUpdateGlobalLegends();
            return SplittedContainers;

        }

        /// <summary>
        /// Attaches the workbook view with viewGuid and returns what the container now shows: the
        /// view itself when linked, or a new hidden copy when not. Guid.Empty changes nothing and
        /// returns null. The view must exist in the workbook and be a ChartViewBase, since it is
        /// cast without a check.
        /// </summary>
        public ViewDataBase SetViewToContainer(Guid viewGuid, bool IsViewLinked,bool IsApplyOriginalChartStyle)
        {
            if (viewGuid != Guid.Empty)
            {
                this.IsViewLinked = IsViewLinked;
                var view = ParentDashboard.CurrentWorkbook.Views.Where(v => v.Key.ViewGuid == viewGuid).FirstOrDefault().Key;
                // The Original values are taken from the source view before any copy is made, so
                // they keep naming the source for an unlinked container.
                OriginalViewGuid = view.ViewGuid.ToString();
                OriginalChart_StyleName = ((ChartViewBase)view).StyleName;
                OriginalChart_Style = ((ChartViewBase)view).Style.ToString();
                if (IsViewLinked)
                {
                    AttachedView = view;
                   
                }
                else
                {
                    // The copy gets a fresh GUID, is registered in the workbook, hidden and
                    // attached. The view variable is then switched so the overrides below act on
                    // the copy and leave the source view untouched.
                    var copyview = view.CopyClone(Guid.NewGuid());
                    ParentDashboard.CurrentWorkbook.Views.Add(copyview, new MirandaItemProperties());
                    copyview.IsHidden = true;
                    AttachedView = copyview;
                    view = copyview;

                }
                // Set after AttachedView, because the getter resolves a view only for Chart
                // content; the setter does not read it.
                ContentViewType = ContainerContentType.Chart;
                // Fills an empty container header from the chart, then hides the chart's own
                // header, footer and margin elements.
                OverrideChartElementProperties(view);
                OverrideChartElementsVisibility(view);
                ParentDashboard.updateSchemaState();
                // Marks the container as unsplit.
                splitType = "None";
                return view;
            }
            return null;
        }

        /// <summary>
        /// Sets the IsVisible flag of the same eight chart elements that
        /// OverrideChartElementsVisibility hides, taking each flag from OContainers under the same
        /// key. Any element the chart lacks is skipped.
        /// </summary>
        public void KeepChartElementsVisibilityAsIs(MirandaDictionary<string, ElementContainer> OContainers,ViewDataBase view)
        {
            ChartViewBase chart = (ChartViewBase)view;

            if(chart.Containers.ContainsKey(ChartElementType.Header.ToString()))
            {
                chart.Containers[ChartElementType.Header.ToString()].IsVisible = OContainers[ChartElementType.Header.ToString()].IsVisible;
            }
            if (chart.Containers.ContainsKey(ChartElementType.SubHeader.ToString()))
            {
                chart.Containers[ChartElementType.SubHeader.ToString()].IsVisible = OContainers[ChartElementType.SubHeader.ToString()].IsVisible;
            }
            if (chart.Containers.ContainsKey(ChartElementType.Footer.ToString()))
            {
                chart.Containers[ChartElementType.Footer.ToString()].IsVisible = OContainers[ChartElementType.Footer.ToString()].IsVisible;
            }
            if (chart.Containers.ContainsKey(ChartElementType.LeftMargin.ToString()))
            {
                chart.Containers[ChartElementType.LeftMargin.ToString()].IsVisible = OContainers[ChartElementType.LeftMargin.ToString()].IsVisible;
            }
            if (chart.Containers.ContainsKey(ChartElementType.RightMargin.ToString()))
            {
                chart.Containers[ChartElementType.RightMargin.ToString()].IsVisible = OContainers[ChartElementType.RightMargin.ToString()].IsVisible;
            }
            if (chart.Containers.ContainsKey(ChartElementType.TopMargin.ToString()))
            {
                chart.Containers[ChartElementType.TopMargin.ToString()].IsVisible = OContainers[ChartElementType.TopMargin.ToString()].IsVisible;
            }
            if (chart.Containers.ContainsKey(ChartElementType.BottomMargin.ToString()))
            {
                chart.Containers[ChartElementType.BottomMargin.ToString()].IsVisible = OContainers[ChartElementType.BottomMargin.ToString()].IsVisible;
            }
            if (chart.Containers.ContainsKey(ChartElementType.ExtraFooter.ToString()))
            {
                chart.Containers[ChartElementType.ExtraFooter.ToString()].IsVisible = OContainers[ChartElementType.ExtraFooter.ToString()].IsVisible;
            }
        }
        /// <summary>
        /// Hides the chart's Header, SubHeader, Footer, ExtraFooter and four margin elements
        /// wherever present. The literal "Header" used below is the text that
        /// ChartElementType.Header.ToString() returns.
        /// </summary>
        public void OverrideChartElementsVisibility(ViewDataBase view)
        {
            ChartViewBase chart = (ChartViewBase)view;
            
            if (chart.Containers.ContainsKey(ChartElementType.Header.ToString()))
            {
                chart.Containers["Header"].IsVisible = false;
            }
            if (chart.Containers.ContainsKey(ChartElementType.SubHeader.ToString()))
            {
                chart.Containers[ChartElementType.SubHeader.ToString()].IsVisible = false;
            }
            if (chart.Containers.ContainsKey(ChartElementType.Footer.ToString()))
            {
                chart.Containers[ChartElementType.Footer.ToString()].IsVisible = false;
            }
            if (chart.Containers.ContainsKey(ChartElementType.LeftMargin.ToString()))
            {
                chart.Containers[ChartElementType.LeftMargin.ToString()].IsVisible = false;
            }
            if (chart.Containers.ContainsKey(ChartElementType.RightMargin.ToString()))
            {
                chart.Containers[ChartElementType.RightMargin.ToString()].IsVisible = false;
            }
            if (chart.Containers.ContainsKey(ChartElementType.TopMargin.ToString()))
            {
                chart.Containers[ChartElementType.TopMargin.ToString()].IsVisible = false;
            }
            if (chart.Containers.ContainsKey(ChartElementType.BottomMargin.ToString()))
            {
                chart.Containers[ChartElementType.BottomMargin.ToString()].IsVisible = false;
            }
            if (chart.Containers.ContainsKey(ChartElementType.ExtraFooter.ToString()))
            {
                chart.Containers[ChartElementType.ExtraFooter.ToString()].IsVisible = false;
            }
        }

        /// <summary>
        /// Copies the chart's header HTML and plain text into the container only when the
        /// container's header is empty, so a header set earlier, for example by a split, is kept.
        /// Under the Quiet dashboard style it also moves the chart legend to the right. A null view
        /// does nothing.
        /// </summary>
        public void OverrideChartElementProperties(ViewDataBase view)
        {
            if (view != null)
            {
                if(string.IsNullOrEmpty(Header.Html))
                {
                    Header.Html = ((ChartViewBase)view).Containers["Header"].Html;
                    ContainerName = ((ChartViewBase)view).Containers["Header"].GetPureText();
                }
                var style = ParentDashboard.Properties.DashboardStyle;
                if (style== Style.Quiet)
                    ((ChartViewBase)view).Legend.Position = ChartLegendPosition.Right;

            }
        }

        public Quest.Analytics.Model.DataSession.DBSession GetAttachedChartActiveDBSession()
        {
            // Returns whatever session the dashboard associates with this container.
            return ParentDashboard.GetDBSession(this);
        }

        /// <summary>
        /// Empties the container and undoes what attaching set up: shared session membership,
        /// global legends, the operating chart, an owned view copy and the header. Always returns
        /// true.
        /// </summary>
        public bool RemoveViewFromContainer()
        {
            var session = ParentDashboard.GetSharedDBSession(ContainerGuid.ToString());
            List<GlobalLegend> globalLegends = null;
            if (session != null)
            {
                // Legends are read before the container is removed from them, so their first chart
                // can still be used further down.
                globalLegends = ParentDashboard.GetGlobalLegendForChart(ContainerGuid.ToString());
                ParentDashboard.RemoveChartContainerFromGlobalLegend(ContainerGuid.ToString(), session);
                ParentDashboard.RemoveContainerFromSharedDBSession(this, session);
                // When other containers remain in the session, the first of them is passed to
                // UpdateViewOnChartRemove along with the removed view. SingleOrDefault throws if
                // two containers share that GUID.
                if (session.Containers.Count > 0)
                {
                    var remainingSheet = ParentDashboard.ViewContainers.SingleOrDefault(con => con.Key.ContainerGuid.ToString() == session.Containers[0]);
                    if (remainingSheet.Key != null)
                    {
                        ParentDashboard.UpdateViewOnChartRemove(AttachedView, remainingSheet.Key);
                    }
                }
            }
            else
            {
                // The getter gives null for non-chart content, so in that case
                // UpdateViewOnChartRemove is skipped.
                if (AttachedView != null)
                {
                    ParentDashboard.UpdateViewOnChartRemove(AttachedView, null);
                }
            }
            
            // A legend container hands the operating chart to the first chart of its legend. A
            // chart that fed global legends hands it to the first chart of the first legend. The
            // header is cleared in every case.
            if (this.ContentViewType == ContainerContentType.Legend)
            {
                var legend = ParentDashboard.GetGlobalLegend(AttachedViewGuid);
                if (legend != null)
                {
                    var newSourceChart = legend.GetFirstChartGuid;
                    ParentDashboard.SetOperatingChartContainer = newSourceChart;
                    Header.Html = "";
                }
            }
            else if (globalLegends != null && globalLegends.Count > 0)
            {
                var newSourceChart = globalLegends[0].GetFirstChartGuid;
                ParentDashboard.SetOperatingChartContainer = newSourceChart;
                Header.Html = "";
            }
            else
            {
                Header.Html = "";
            }
            // Legend content is reset here, before the general reset below, and the ribbon style
            // menu is rebuilt.
            if (ContentViewType == ContainerContentType.Legend)
            {
                ContentViewType = ContainerContentType.None;
                ParentDashboard.InitilizeRibbonBarStyleMenu();
            }
            // An unlinked container owns its view copy, so the copy is removed from the workbook.
            // The lookup uses AttachedViewGuid and must come before AttachedView is set to null,
            // which empties that GUID.
            if (!IsViewLinked)
            {
                var view = ParentDashboard.CurrentWorkbook.Views.Where(v => v.Key.ViewGuid.ToString() == AttachedViewGuid).FirstOrDefault().Key;
                if (view != null)
                {
                    view.CurrentWorkbook.Views.Remove(view);
                }
            }
            // The setter empties the GUID and type strings. Page size changes are then allowed
            // again and the dashboard schema state is refreshed.
            AttachedView = null;
            ContainerName = "";
            ContentViewType = ContainerContentType.None;
            ParentDashboard.IsPageSizeChangeAllowed = true;
            ParentDashboard.updateSchemaState();
            return true;
        }
    }
}
