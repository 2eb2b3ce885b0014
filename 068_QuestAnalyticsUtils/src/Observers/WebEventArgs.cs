/*
 * Carries a notification about a view: the view's identifier, the kind of change that happened, an
 * optional in-process Tag and free-form string parameters. The object round-trips through JSON
 * with Newtonsoft: GetJSON writes it and GetObjectFromJSON reads it back, and Tag is left out of
 * both JSON and XML serialization. Command is not stored. It is computed on every read by looking
 * up EventType in the static WebEventCommandMapping table. The written JSON therefore includes the
 * derived command name beside the event type, but reading JSON back ignores it because the
 * property has no setter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using Newtonsoft.Json;

namespace Quest.Analytics.Utils.Observers
{
    public class WebEventArgs : EventArgs
    {
        /// <summary>
        /// Starts as an empty dictionary so callers can add parameters to a new instance without
        /// creating one first; the Params setter can still replace it, including with null.
        /// </summary>
        private Dictionary<string, string> _params = new Dictionary<string, string>();

        /// <summary>
        /// Newtonsoft uses this form when reading JSON; ViewGUID starts null and EventType starts
        /// at None.
        /// </summary>
        public WebEventArgs()
        {
        }

        /// <summary>
        /// Leaves Tag null and Params empty.
        /// </summary>
        public WebEventArgs(string ViewGUID, WebEventType Type)
        {
            this.ViewGUID = ViewGUID;
            this.EventType = Type;
        }

        public WebEventArgs(string ViewGUID, WebEventType Type, object Tag)
        {
            this.ViewGUID = ViewGUID;
            this.EventType = Type;
            this.Tag = Tag;
        }

        public string ViewGUID { get; set; }
        public WebEventType EventType { get; set; }
        /// <summary>
        /// Tag can hold any object for local handlers, so both serializers skip it and it is lost
        /// on a JSON round trip.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public object Tag { get; set; }
        /// <summary>
        /// Returns the command's enum member name; for example MeasureColumnRemoved maps to
        /// measuredata and yields the string "measuredata".
        /// </summary>
        public string Command { get { return WebEventCommandMapping.GetCommand(this.EventType).ToString(); } }

        public Dictionary<string, string> Params
        {
            get
            {
                return this._params;
            }

            set
            {
                this._params = value;
            }
        }

        public string GetJSON()
        {
            // Serializes public readable properties, so the output holds ViewGUID, EventType,
            // Command and Params but not Tag; with Newtonsoft's default settings the enum is
            // written as its numeric value.
            return JsonConvert.SerializeObject(this);
        }

        public static WebEventArgs GetObjectFromJSON(string JSON)
        {
            WebEventArgs e = null;
            // Any parse or conversion failure is swallowed, so a null result means either
            // malformed input or the literal JSON null, and callers must check for null before
            // use.
            try
            {
                e = (WebEventArgs)JsonConvert.DeserializeObject(JSON, typeof(WebEventArgs));
            }
            catch (Exception)
            {
            }

            return e;
        }
    }

    public static class WebEventCommandMapping
    {
        /// <summary>
        /// Filled once in the static constructor and never changed afterwards; Dictionary.Add
        /// throws on a repeated key, so each event type can be listed only once, while many event
        /// types may share one command.
        /// </summary>
        private static readonly Dictionary<WebEventType, WebEventCommand> _data = null;

        /// <summary>
        /// Runs before the first GetCommand call. Several types collapse onto one command:
        /// DimColumnAdded, FilterApplied, SwapColumn and ReOrderAxis all become schemaupdate, and
        /// UpdateRefLine shares editaxis with EditAxis.
        /// </summary>
        static WebEventCommandMapping()
        {
            WebEventCommandMapping._data = new Dictionary<WebEventType, WebEventCommand>();
            WebEventCommandMapping._data.Add(WebEventType.DimColumnAdded, WebEventCommand.schemaupdate);
            WebEventCommandMapping._data.Add(WebEventType.DimColumnRemoved, WebEventCommand.schemaupdate);
            WebEventCommandMapping._data.Add(WebEventType.MeasureColumnAdded, WebEventCommand.measuredata);
            WebEventCommandMapping._data.Add(WebEventType.MeasureColumnRemoved, WebEventCommand.measuredata);
            WebEventCommandMapping._data.Add(WebEventType.ViewDelete, WebEventCommand.error);
            WebEventCommandMapping._data.Add(WebEventType.FilterApplied, WebEventCommand.schemaupdate);
            WebEventCommandMapping._data.Add(WebEventType.DateChanged, WebEventCommand.schemaupdate);
            WebEventCommandMapping._data.Add(WebEventType.ViewAdded, WebEventCommand.info);
            WebEventCommandMapping._data.Add(WebEventType.None, WebEventCommand.none);
            WebEventCommandMapping._data.Add(WebEventType.CreateWorkBook, WebEventCommand.createworkbook);
            WebEventCommandMapping._data.Add(WebEventType.OpenWorkbook, WebEventCommand.openworkbook);
            WebEventCommandMapping._data.Add(WebEventType.CloseWorkBook, WebEventCommand.closeworkbook);
            WebEventCommandMapping._data.Add(WebEventType.ServerStop, WebEventCommand.serverstop);
            WebEventCommandMapping._data.Add(WebEventType.SaveWorkbook, WebEventCommand.saveworkbook);
            WebEventCommandMapping._data.Add(WebEventType.AddDatasetFact, WebEventCommand.adddatasetfact);
            WebEventCommandMapping._data.Add(WebEventType.RefreshDatasetCompleted, WebEventCommand.refreshdatasetcompleted);
            WebEventCommandMapping._data.Add(WebEventType.ColorColumnAdded, WebEventCommand.schemaupdate);
            WebEventCommandMapping._data.Add(WebEventType.ColorColumnRemoved, WebEventCommand.schemaupdate);
            WebEventCommandMapping._data.Add(WebEventType.EditAxis, WebEventCommand.editaxis);
            WebEventCommandMapping._data.Add(WebEventType.EditMark, WebEventCommand.editmark);
            WebEventCommandMapping._data.Add(WebEventType.EditStyle, WebEventCommand.editstyle);
            WebEventCommandMapping._data.Add(WebEventType.EditChartElement, WebEventCommand.editchartelement);
            WebEventCommandMapping._data.Add(WebEventType.LegendChanged, WebEventCommand.showlegend);
            WebEventCommandMapping._data.Add(WebEventType.ShowPaneLine, WebEventCommand.showpanelines);
            WebEventCommandMapping._data.Add(WebEventType.ChangeDashboardProperties, WebEventCommand.changedashboardproperties);
            WebEventCommandMapping._data.Add(WebEventType.ChangeViewContainerProperties, WebEventCommand.changeviewcontainerproperties);
            WebEventCommandMapping._data.Add(WebEventType.ContainerAdded, WebEventCommand.containeradded);
            WebEventCommandMapping._data.Add(WebEventType.ContainerRemoved, WebEventCommand.containerremoved);
            WebEventCommandMapping._data.Add(WebEventType.ViewAttachedToContainer, WebEventCommand.viewattachedtocontainer);
            WebEventCommandMapping._data.Add(WebEventType.ViewDetachedFromContainer, WebEventCommand.viewdetachedfromcontainer);
            WebEventCommandMapping._data.Add(WebEventType.SplitContainer, WebEventCommand.splitcontainer);
            WebEventCommandMapping._data.Add(WebEventType.Resize, WebEventCommand.resize);
            WebEventCommandMapping._data.Add(WebEventType.ApplyStyle, WebEventCommand.updatestyle);
            WebEventCommandMapping._data.Add(WebEventType.UpdateRefLine, WebEventCommand.editaxis);
            WebEventCommandMapping._data.Add(WebEventType.SwapColumn, WebEventCommand.schemaupdate);
            WebEventCommandMapping._data.Add(WebEventType.ReOrderAxis, WebEventCommand.schemaupdate);
            WebEventCommandMapping._data.Add(WebEventType.BindDatasetToView, WebEventCommand.binddatasettoview);
        }

        /// <summary>
        /// For an unmapped type the search finds no entry, so FirstOrDefault returns a default pair
        /// and its Value is the enum's zero member, schemaupdate. For example, ApplySort,
        /// ShowContinuousLine, SetHierarchyposition and Updatemarks all give schemaupdate. The
        /// search is linear over the entries.
        /// </summary>
        public static WebEventCommand GetCommand(WebEventType EventType)
        {
            return WebEventCommandMapping._data.Where(f => f.Key == EventType).FirstOrDefault().Value;
        }
    }
}
