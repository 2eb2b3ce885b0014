/*
 * A payload for dragged columns. Assigning colList rebuilds two serializable lists from it: the
 * GUID strings of the columns, and a flat string dictionary for each column. colList and
 * GetColumnGuid are marked to be skipped by JSON and XML serialization, so GetJSON and ToString
 * emit id, DragColumnGUIDs and DragColumns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Windows.Forms;
using System.Xml.Serialization;
using Quest.Analytics.Model;

namespace Quest.Toad.DimensionalBrowser
{
    using Formatting = Newtonsoft.Json.Formatting;
    public class DragData
    {
        public Guid id;
        private ArrayList _colList;

        [JsonIgnore]
        [XmlIgnore]
        public ArrayList colList
        {
            get
            {
                return _colList;
            }
            set
            {
                // Both derived lists are recomputed on each assignment. They are not updated if
                // the ArrayList is changed afterwards.
                _colList = value;
                DragColumnGUIDs = GetColumnGuid;
                DragColumns = GetDragColumns();
            }
        }

        public List<string> DragColumnGUIDs;
        public List<object> DragColumns;
        
        [JsonIgnore]
        [XmlIgnore]
        public List<string> GetColumnGuid
        {
            get
            {
                var guids = new List<string>();
                foreach (var item in colList)
                {
                    // The type checks are exact, so subclasses other than ValueGroupFactColumn are
                    // skipped both as direct items and as TreeNode tags.
                    if (item.GetType() == typeof(FactColumn) || item.GetType() == typeof(ValueGroupFactColumn))
                    {
                        guids.Add(((FactColumn)item).GUID.ToString());
                    }
                    else if (item.GetType() == typeof(TreeNode))
                    {
                        TreeNode tn = (TreeNode)item;
                        if (tn.Tag != null)
                        {
                            if (tn.Tag.GetType() == typeof(FactColumn) || tn.Tag.GetType() == typeof(ValueGroupFactColumn))
                            {
                                guids.Add(((FactColumn)tn.Tag).GUID.ToString());
                            }
                        }
                    }
                }
                return guids;
            }
        }

        public List<object> GetDragColumns()
        {
            var cols = new List<object>();
            foreach (var item in colList)
            {
                FactColumn col = null;
                if (item.GetType() == typeof(FactColumn) || item.GetType() == typeof(ValueGroupFactColumn))
                {
                    col = (FactColumn)item;
                }
                else if (item.GetType() == typeof(TreeNode))
                {
                    TreeNode tn = (TreeNode)item;
                    if (tn.Tag != null)
                    {
                        // This list accepts two more tag types than GetColumnGuid, so
                        // HierarchyFactColumn and TransposeFactColumn nodes show up in DragColumns
                        // but not in DragColumnGUIDs.
                        if (tn.Tag.GetType() == typeof(FactColumn) || tn.Tag.GetType() == typeof(ValueGroupFactColumn) || tn.Tag.GetType() == typeof(HierarchyFactColumn) || tn.Tag.GetType() == typeof(TransposeFactColumn))
                        {
                            col = (FactColumn)tn.Tag;
                        }
                    }
                }

                // Casting to object makes this a plain reference check, so no equality operator
                // defined on FactColumn is involved.
                if ((object)col != null)
                {
                    // Each column becomes a dictionary of strings; non-string properties are
                    // stored through ToString.
                    Dictionary<string, string> newcol = new Dictionary<string, string>();
                    newcol["guid"] = col.GUID.ToString();
                    newcol["FriendlyName"] = col.FriendlyName;
                    newcol["InternalName"] = col.InternalName;
                    newcol["DataType"] = col.DataType.ToString();
                    newcol["DateViewOption"] = col.DateViewOption.ToString();
                    newcol["GroupRootGuid"] = col.GroupRootGuid.ToString();
                    newcol["IsGroupMember"] = col.IsGroupMember.ToString();
                    newcol["IsTreatAsDim"] = col.IsTreatAsDim.ToString();
                    newcol["ParentFactName"] = col.ParentFactName;
                    newcol["Aggregate"] = col.Aggregate.ToString();
                    cols.Add(newcol);
                }
            }
            return cols;
        }

        public string GetJSON()
        {
            // Null members are left out of the indented JSON, so a DragData whose colList was
            // never assigned serializes only its id.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
        }

        public override string ToString()
        {
            return GetJSON();
        }
    }

}
