using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace RALLEREX.Web.Model
{
    /// <summary>
    /// Defines View Parameters Model.
    /// </summary>
    public class ViewParametersModel
    {
        /// <summary>
        /// Gets or sets source database name.
        /// </summary>
        [JsonProperty(propertyName: "database_name")]
        public string DatabaseName { get; set; }

        /// <summary>
        /// Gets or sets view name.
        /// </summary>
        [JsonProperty(propertyName: "object_name")]
        public string ViewName { get; set; }

        /// <summary>
        /// Gets or sets parameter list.
        /// </summary>
        [JsonProperty(propertyName: "parameters")]
        public List<Parameter> ParameterList { get; set; }

        /// <summary>
        /// Gets or sets dropdown list map
        /// </summary>
        [JsonProperty(propertyName: "dropdown_list_map")]
        public Dictionary<string, DropdownList> DropdownListMap { get; set; }
    }

    /// <summary>
    /// Defines Parameter Model.
    /// </summary>
    public class Parameter
    {
        /// <summary>
        /// Gets or sets parameter name.
        /// </summary>
        [JsonProperty(propertyName: "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets parameter description.
        /// </summary>
        [JsonProperty(propertyName: "description")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets parameter type.
        /// </summary>
        [JsonProperty(propertyName: "type")]
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets parameter value.
        /// </summary>
        [JsonProperty(propertyName: "value")]
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets dropdown list ID.
        /// </summary>
        [JsonProperty(propertyName: "dropdown_list_id")]
        public string DropdownListId { get; set; }
    }

    /// <summary>
    /// Defines Dropdown list Model.
    /// </summary>
    public class DropdownList
    {
        /// <summary>
        /// Gets or sets dropdown ID.
        /// </summary>
        [JsonProperty(propertyName: "id")]
        public string ID { get; set; }

        /// <summary>
        /// Gets or sets dropdown list name.
        /// </summary>
        [JsonProperty(propertyName: "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets SQL query of dropdown list.
        /// </summary>
        [JsonProperty(propertyName: "query_text")]
        public string QueryText { get; set; }

        /// <summary>
        /// Gets or sets SQL query to be used for Display purpose
        /// </summary>
        [JsonProperty(propertyName: "display_query_text")]
        public string DisplayQueryText { get; set; }

        /// <summary>
        /// Gets or sets field(s) to sort data by.
        /// </summary>
        [JsonProperty(propertyName: "order_by")]
        public string OrderBy { get; set; }

        /// <summary>
        /// Gets or sets max number of rows to be shown.
        /// </summary>
        [JsonProperty(propertyName: "max_rows")]
        public int? MaxRows { get; set; }

        /// <summary>
        /// Gets or sets creation date-time.
        /// </summary>
        [JsonProperty(propertyName: "created_at")]
        public DateTime? CreatedAt { get; set; }

        /// <summary>
        /// Gets or sets last refresh date-time.
        /// </summary>
        [JsonProperty(propertyName: "refreshed_at")]
        public DateTime? RefreshedAt { get; set; }

        /// <summary>
        /// Gets or sets list of values.
        /// </summary>
        [JsonProperty(propertyName: "value_list")]
        public List<string> ValueList { get; set; }
    }
}
