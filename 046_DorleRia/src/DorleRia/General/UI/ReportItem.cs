/*
 * Holds one row of the object report: the compared pair, its type, the source and target names
 * with their parents, the compare result text, the generated scripts and the difference nodes.
 * Report.PrepareReportItems fills it through the parameterless constructor and property setters.
 * The other constructors set the names, result and selection, and one of them also sets the pair.
 */
using System;
using System.Collections.Generic;
using static DorleRia.General.Sys.Logger;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;

namespace DorleRia.General.UI
{
  public class ReportItem
  {
    public ReportItem()
    {
    }


    public ReportItem(string type, string sourceParent, string sourceName, string targetParent, string targetName, string result, bool selected)
    {
      this.Type = type;
      this.Selected = selected;
      this.SourceParent = sourceParent;
      this.SourceName = sourceName;
      this.TargetParent = targetParent;
      this.TargetName = targetName;
      this.Result = result;
    }

    public ReportItem(string type, string sourceParent, string sourceName, string targetParent, string targetName, string result, ICNSPair pair, bool selected)
      : this(type, sourceParent, sourceName, targetParent, targetName, result, selected)
    {
      this.PairObject = pair;
    }

    public ICNSPair PairObject
    {
      get;
      set;
    }

    public bool Selected
    {
      get;
      set;
    }

    public String Type
    {
      get;
      set;
    }

    public string SourceParent
    {
      get;
      set;
    }

    public string SourceName
    {
      get;
      set;
    }

    public string TargetParent
    {
      get;
      set;
    }

    public string TargetName
    {
      get;
      set;
    }

    public string Result
    {
      get;
      set;
    }

    /// <summary>
    /// Set only for source nodes in the migration filter, from scripting with Direction false;
    /// otherwise null, as is ScriptFirstwithoutMapping.
    /// </summary>
    public string ScriptFirst
    {
      get;
      set;
    }

    public string ScriptSecond
    {
      get;
      set;
    }

    public string ScriptFirstwithoutMapping
    {
      get;
      set;
    }

    /// <summary>
    /// Filled only when Result equals the DiffObject status text, and may then be null or empty.
    /// </summary>
    public List<DifferenceTreeNode> Differences
    {
      get;
      set;
    }
  }
}
