// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    public partial class ChartControl : ISupportInitialize
    {
        public SeriesCollection Series { get; } = new SeriesCollection();
        public Series[] SeriesSerializable { get { return Series.ToArray(); } set { Series.Clear(); if (value != null) Series.AddRange(value); } }
        public SeriesBase SeriesTemplate { get; } = new SeriesBase();
        public Diagram Diagram { get; set; }
        public ChartTitleCollection Titles { get; } = new ChartTitleCollection();
        public Legend Legend { get; } = new Legend();
        public object DataSource { get; set; }
        public DefaultBoolean CrosshairEnabled { get; set; }
        public DefaultBoolean ToolTipEnabled { get; set; }
        public string PaletteName { get; set; }
        public string AppearanceNameSerializable { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        public Series GetSeriesByName(string name) { return Series.FirstOrDefault(s => s.Name == name); }

        /// <summary>Redraws the chart from its data.</summary>
        public void RefreshData() { Invalidate(); }

        /// <summary>Keeps the chart's layout (its titles) in a stream and reads it back.</summary>
        public void SaveToStream(Stream stream)
        {
            // Only the title texts go into the stream here, whereas DevExpress saves the whole
            // chart layout, so a layout stream written by DevExpress will not deserialize as a
            // string array.
            new XmlSerializer(typeof(string[])).Serialize(stream, Titles.Select(t => t.Text).ToArray());
        }

        public void LoadFromStream(Stream stream)
        {
            var texts = (string[])new XmlSerializer(typeof(string[])).Deserialize(stream);
            Titles.Clear();
            foreach (string text in texts) Titles.Add(new ChartTitle { Text = text });
        }
    }
}
