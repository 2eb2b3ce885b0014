/*
 * Defines one pie of a chart: its GUID, the GUIDs of the dimension, fact and measure columns it
 * uses, a date view option, a base colour, visibility and activity flags, label placement rules
 * and a legend. Pie writes these to a Pie XML element and reads them back in Load, and Clone
 * copies them with a separate legend and label map. PieGroup, PieData and PieDataItem carry plain
 * data: numeric values keyed by string, grouped under a pie ID.
 */
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace Quest.Analytics.Model
{
  public class Pie : IComponentXML, ICloneable
  {
    public string Name { get; set; }

    /// <summary>
    /// Each new Pie gets a fresh GUID unless Load or a caller replaces it.
    /// </summary>
    private Guid _GUID = System.Guid.NewGuid();
    public Guid GUID
    {
      get { return _GUID; }
      set { _GUID = value; }
    }

    private Color _baseColor = Color.Black;
    public Color BaseColor
    {
      get { return _baseColor; }
      set { _baseColor = value; }
    }

    private Guid _dimColumnGUID = Guid.Empty;
    public Guid DimColumnGUID
    {
      get { return _dimColumnGUID; }
      set { _dimColumnGUID = value; }
    }

    private Guid _dimFCGUID = Guid.Empty;
    public Guid DimFCGUID
    {
      get { return _dimFCGUID; }
      set { _dimFCGUID = value; }
    }
    private DateOptionView _DVO = DateOptionView.None;

    /// <summary>
    /// DVO is excluded from JSON; the read-only string dvo exposes the same value by name and is
    /// what GetXml writes.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public DateOptionView DVO
    {
      get { return _DVO; }
      set { _DVO = value; }
    }
    /// <summary>
    /// Readonly propeety
    /// </summary>
    public string dvo
    {
      get { return _DVO.ToString(); }
    }

    private bool _isActive = true;
    public bool IsActive
    {
      get { return _isActive; }
      set { _isActive = value; }
    }

    private Guid _measureColumnGUID = Guid.Empty;
    public Guid MeasureColumnGUID
    {
      get { return _measureColumnGUID; }
      set { _measureColumnGUID = value; }
    }

    private PieLegend _legend = new PieLegend();
    public PieLegend Legend
    {
      get { return _legend; }
      set { _legend = value; }
    }
    private string _parentFilterData;
    public string ParentFilterData
    {
      get { return _parentFilterData; }
      set { _parentFilterData = value; }
    }
    private bool _isVisible = true;
    public bool IsVisible
    {
      get { return _isVisible; }
      set { _isVisible = value; }
    }

    /// <summary>
    /// Maps a label token to where that label is placed; the constructor seeds one entry, and both
    /// GetXml and Clone copy every entry.
    /// </summary>
    public Dictionary<string, string> ShowLabels = new Dictionary<string, string>();
    public bool IsLabelShow = true;
    /// <summary>
    /// Added to handle the show of the connection line 
    /// </summary>
    public bool ShowConnectionLine { get; set; }

    private string dataLabelLocation = "Best Fit";

    public string DataLabelLocation
    {
      get { return dataLabelLocation; }
      set { dataLabelLocation = value; }
    }

    /// <summary>
    /// Each new pie starts with a percent label shown inside and the connection line on.
    /// </summary>
    public Pie()
    {
      ShowLabels.Add("~{[percent]}~", "inside");
      ShowConnectionLine = true;
    }

    /// <summary>
    /// BaseColor is stored as a signed ARGB integer, so the default black is -16777216. ShowLabels
    /// becomes one ShowLabel child per entry, and the legend is appended last.
    /// </summary>
    public XmlElement GetXml(XmlDocument xDoc)
    {
      XmlElement xQuestColumn = xDoc.CreateElement("Pie");
      xQuestColumn.SetAttribute("Name", Name);
      xQuestColumn.SetAttribute("GUID", GUID.ToString());
      xQuestColumn.SetAttribute("DimColumnGUID", DimColumnGUID.ToString());
      xQuestColumn.SetAttribute("DimFCGUID", DimFCGUID.ToString());
      xQuestColumn.SetAttribute("MeasureColumnGUID", MeasureColumnGUID.ToString());
      xQuestColumn.SetAttribute("IsActive", IsActive.ToString());
      xQuestColumn.SetAttribute("IsVisible", IsVisible.ToString());
      xQuestColumn.SetAttribute("ParentFilterData", ParentFilterData);
      xQuestColumn.SetAttribute("DVO", this.dvo);
      xQuestColumn.SetAttribute("BaseColor", BaseColor.ToArgb().ToString());
      xQuestColumn.SetAttribute("IsLabelShow", IsLabelShow.ToString());
      xQuestColumn.SetAttribute("ShowConnectionLine", ShowConnectionLine.ToString());
      xQuestColumn.SetAttribute("DataLabelLocation", DataLabelLocation);
      XmlElement xShowLabels = xDoc.CreateElement("ShowLabels");
      foreach (KeyValuePair<string, string> item in ShowLabels)
      {
        XmlElement xShowLabel = xDoc.CreateElement("ShowLabel");
        xShowLabel.SetAttribute("Key", item.Key);
        xShowLabel.SetAttribute("Value", item.Value);
        xShowLabels.AppendChild(xShowLabel);
      }
      xQuestColumn.AppendChild(xShowLabels);
      xQuestColumn.AppendChild(Legend.GetXml(xDoc));
      return xQuestColumn;
    }

    /// <summary>
    /// Name, the four GUIDs, IsActive, IsVisible, ParentFilterData, DVO and BaseColor are required
    /// and throw when missing or malformed. DataLabelLocation, IsLabelShow, ShowConnectionLine and
    /// ShowLabels are optional and keep their current values when absent.
    /// </summary>
    public void Load(XmlElement objXmlEleComponent)
    {
          Name = objXmlEleComponent.Attributes["Name"].Value;
          GUID = Guid.Parse(objXmlEleComponent.Attributes["GUID"].Value);
         DimColumnGUID = Guid.Parse(objXmlEleComponent.Attributes["DimColumnGUID"].Value);
         DimFCGUID = Guid.Parse(objXmlEleComponent.Attributes["DimFCGUID"].Value);
         MeasureColumnGUID = Guid.Parse(objXmlEleComponent.Attributes["MeasureColumnGUID"].Value);
         IsActive = bool.Parse(objXmlEleComponent.Attributes["IsActive"].Value);
         IsVisible = bool.Parse(objXmlEleComponent.Attributes["IsVisible"].Value);
         ParentFilterData = objXmlEleComponent.Attributes["ParentFilterData"].Value;
         DVO = (DateOptionView)Enum.Parse(typeof(DateOptionView), objXmlEleComponent.Attributes["DVO"].Value);
         BaseColor = Color.FromArgb(int.Parse(objXmlEleComponent.Attributes["BaseColor"].Value));

         if (objXmlEleComponent.Attributes["DataLabelLocation"] != null)
         {
           DataLabelLocation = objXmlEleComponent.Attributes["DataLabelLocation"].Value;
         }
         // Legend is loaded in place, so the existing PieLegend instance is reused.
         Legend.Load(objXmlEleComponent["PieLegend"]);
          if (objXmlEleComponent.Attributes["IsLabelShow"] != null)
          {
            IsLabelShow = bool.Parse(objXmlEleComponent.Attributes["IsLabelShow"].Value);
          }
         if (objXmlEleComponent.Attributes["ShowConnectionLine"] != null)
         {
            ShowConnectionLine= bool.Parse(objXmlEleComponent.Attributes["ShowConnectionLine"].Value);
         }
         // The seeded percent entry survives only when the XML has no ShowLabels element. When it
         // has one, the map is cleared and refilled, and a later duplicate key overwrites an
         // earlier one.
         if (objXmlEleComponent["ShowLabels"] != null)
         {
           ShowLabels.Clear();
           foreach (XmlElement item in objXmlEleComponent["ShowLabels"].ChildNodes)
           {
             ShowLabels[item.Attributes["Key"].Value] = item.Attributes["Value"].Value;
           }
         }
    }

    public object GetComponentType()
    {
      throw new NotImplementedException();
    }

        #region Clone Method
        /// <summary>
        /// MemberwiseClone would leave the copy sharing Legend and ShowLabels with the source, so
        /// both are replaced with copies; the GUID is kept, so the clone has the same identity.
        /// </summary>
        public object Clone()
        {
            Pie column = new Pie();
            column = (Pie)this.MemberwiseClone();
            column.Legend = (PieLegend)this.Legend.Clone();
            column.ShowLabels = new Dictionary<string, string>();
            foreach(KeyValuePair<string,string> pair in ShowLabels)
            {
                column.ShowLabels[pair.Key] = pair.Value;
            }
            return column;
        }
        #endregion Clone Method
    }

  public class PieGroup
  {
    public List<PieData> Pies = new List<PieData>();
    public PieGroup()
    {

    }
  }
  /// <summary>
  /// Holds a pie ID, which is Guid.Empty until set, and that pie's list of data items.
  /// </summary>
  public class PieData
  {
    public Guid PieID = Guid.Empty;
    public List<PieDataItem> Data = new List<PieDataItem>();
    public PieData()
    {

    }
  }
  public class PieDataItem
  {
    public double Value;
    public string Key;

    /// <summary>
    /// The parameter named Key shadows the field, so this.Key is needed to assign the field.
    /// </summary>
    public PieDataItem(double val, string Key)
    {
      Value = val;
      this.Key = Key;
    }
  }
}
