/*
 * Builds a schema comparison or migration report from a root manager's object pairs and exports it
 * to a file whose format follows the file extension. SaveReport fills ReportItems through
 * FillReportItems when the list is null or empty. It passes the items, the root manager and the
 * options to one of two report classes chosen by ManageMode, then renders and exports the
 * document. PrepareReportItems walks each pair the root manager accepts for the report and records
 * its scripts, names and compare status, computing differences only for differing pairs. While it
 * scripts, it switches off the isolation-mode option and changes the manager's Direction and
 * mapping flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DevExpress.XtraReports.UI;
using static DorleRia.General.Sys.Logger;
using DorleRia.General.SysInterfaces;
using DorleRia.General.UI.Properties;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;

namespace DorleRia.General.UI
{
  public class Report
  {
    public Report(ICNSRootManager rootManager)
    {
      this.RootManager = rootManager;
      // Defaults to comparison mode, so SaveReport uses CNSPrintReportSM and each item's result
      // comes from its pair's compare status.
      this.ManageMode = ManageModeInd.mmDiff;
    }

    public ICNSRootManager RootManager
    {
      get;
      set;
    }

    public List<ReportItem> ReportItems
    {
      get;
      set;
    }

    public ManageModeInd ManageMode { get; set; }

    /// <summary>
    /// Only mmMigrate counts as migrate mode when items are prepared, while SaveReport picks the
    /// second report class for every value except mmDiff.
    /// </summary>
    public bool IsMigrateMode => ManageMode == ManageModeInd.mmMigrate;

    public void SaveReport(string reportFileName, bool addCompareDetails = true, bool ignoreEqualObjects = true)
    {
      if (RootManager == null)
      {
        throw new ArgumentNullException(nameof(RootManager), "RootManager has to be specified");
      }

      var version = Assembly.GetEntryAssembly().GetName().Version.ToString();
      var eventArgs = new CNSPrintEventArgs { RootManager = RootManager, AddCompareDetails = addCompareDetails, IgnoreEqualObjects = ignoreEqualObjects, Version = version };
      // Items a caller already set are kept; only a null or empty list triggers preparation from
      // RootManager.
      if (this.ReportItems == null || this.ReportItems.Count() <= 0)
      {
        FillReportItems();
      }
      eventArgs.ReportItems = this.ReportItems;
      XtraReport currentReport;
      if (this.ManageMode == ManageModeInd.mmDiff)
      {
        currentReport = new CNSPrintReportSM();
        ((CNSPrintReportSM)currentReport).FillReport(eventArgs);
      }
      else
      {
        currentReport = new CNSPrintReportSM2();
        ((CNSPrintReportSM2)currentReport).FillReport(eventArgs);
      }

      currentReport.CreateDocument();
      // The bookmark title is a resource string in comparison mode and a fixed English title
      // otherwise.
      currentReport.PrintingSystem.Document.Bookmark = this.ManageMode == ManageModeInd.mmDiff ? Resources.Schema_UI_SchemaWizard_Report_Header : "DB2 Migration Report";
      // The extension is matched without case and without its dot: "Report.Htm" yields "HTM" and
      // goes to the HTML export, and a name with no extension yields an empty string and reaches
      // the default branch.
      string extension = System.IO.Path.GetExtension(reportFileName).ToUpper().Replace(".", string.Empty);
      switch (extension)
      {
        case "HTML":
        case "HTM":
          currentReport.PrintingSystem.ExportToHtml(reportFileName);
          break;
        case "MHT":
          currentReport.PrintingSystem.ExportToMht(reportFileName);
          break;
        case "RTF":
          currentReport.PrintingSystem.ExportToRtf(reportFileName);
          break;
        case "CSV":
          currentReport.PrintingSystem.ExportToCsv(reportFileName);
          break;
        case "XLSX":
          currentReport.PrintingSystem.ExportToXlsx(reportFileName);
          break;
        case "XLS":
          currentReport.PrintingSystem.ExportToXls(reportFileName);
          break;
        case "PDF":
          currentReport.PrintingSystem.ExportToPdf(reportFileName);
          break;
        default:
          // Any other extension, such as DOCX, ends here after the document has already been
          // created.
          throw new NotImplementedException($"File format: \"{extension}\" is not supported.");
      }
    }

    public void FillReportItems()
    {
      var reportItems = PrepareReportItems(RootManager, IsMigrateMode);
      ReportItems = reportItems;
    }

    public static List<ReportItem> PrepareReportItems(ICNSRootManager rootManager, bool isMigrateMode = false)
    {
      if (rootManager == null)
      {
        throw new ArgumentNullException(nameof(rootManager), "RootManager has to be specified");
      }

      var reportItems = new List<ReportItem>();

      rootManager.GetRootPair();
      var items = rootManager.GetFullPairList();

      // If isolation mode is on, it is switched off for the loop and switched back on at the end;
      // if it is off, it is left untouched.
      var tempDirection = rootManager.PLSettings.GetBoolean(PlOptionIdx.Gen_UseIsolationMode);
      if (tempDirection)
      {
        rootManager.PLSettings.SetOption(PlOptionIdx.Gen_UseIsolationMode, false);
      }

      var isAssessmentMode = rootManager.PLSettings.GetBoolean(PlOptionIdx.Gen_ShowMissingDifferences);
      // Holds the key IDs of filtered objects marked for structure migration; only source nodes in
      // this set get the extra scripts below.
      var filterIDs = new HashSet<NodeId>(rootManager.FilterComponent.GetIDsListPreview().Where(id => id.MigrateStructure).Select(id => id.KeyObject));

      // Unless missing differences are shown, pairs with no source node are dropped (kept outside migrate mode
      // when the target's objects may be dropped: their drops are in the script). In migrate mode this also
      // keeps NodeFirst from being null when it is dereferenced further down.
      if (!isAssessmentMode && (isMigrateMode || !rootManager.PLSettings.GetBoolean(PlOptionIdx.AllowDropTarget)))
      {
        items = items.Where(p => p.NodeFirst != null).ToList();
      }

      foreach (var pair in items.Where(p => rootManager.IsForObjectCompareReport(p)))
      {
        var docs = new CNSComparedDocs(new TextDocumentSE(), new TextDocumentSE());
        docs.ClearTextFirst();
        docs.ClearTextSecond();
        docs.BeginUpdate();
        // Scripted with the manager's current Direction for every pair and stored as ScriptSecond.
        var scriptFirstSource = pair.ScriptCreate(new ScriptBuilder(pair.RootManager.Direction));
        string scriptFirst = null;
        string scriptFirstWithoutMapping = null;

        // Source nodes in the filter are scripted twice with Direction false, first with mapping
        // and then with mapping disabled, after which mapping is re-enabled and Direction is set
        // to true rather than to its earlier value.
        if (pair.NodeFirst != null && filterIDs.Contains(pair.NodeFirst.RealFullID))
        {
          pair.RootManager.Direction = false;

          scriptFirst = pair.ScriptCreate(new ScriptBuilder(pair.RootManager.Direction));
          pair.RootManager.Mapper.MappingIsDisabled = true;

          scriptFirstWithoutMapping = pair.ScriptCreate(new ScriptBuilder(pair.RootManager.Direction));
          pair.RootManager.Mapper.MappingIsDisabled = false;
          pair.RootManager.Direction = true;
        }

        // In migrate mode every Result is SourceOnly whatever the pair's real status.
        var reportitem = new ReportItem
        {
          Type = pair.ItemType.ToString(),
          Result = isMigrateMode ? CompareStatus.SourceOnly.ToString() : pair.GetCompareStatus().ToString(),
          PairObject = pair,
          ScriptFirst = scriptFirst,
          ScriptFirstwithoutMapping = scriptFirstWithoutMapping,
          ScriptSecond = scriptFirstSource,
          Selected = true
        };

        if (pair.NodeFirst != null)
        {
          var firstId = pair.NodeFirst.RealFullID;
          reportitem.SourceName = firstId.Current.ToString();
          if (firstId.Parent != null)
          {
            reportitem.SourceParent = firstId.Parent.ToString();
          }
        }

        // In migrate mode the target name is the source ID as returned by the mapper's
        // GetMappedOrEqual; otherwise it comes from the second node, and it stays null when that
        // node is missing.
        if (isMigrateMode)
        {
          if (pair.NodeFirst != null)
          {
            var migratedSourceId = pair.NodeFirst.RealFullID;
            migratedSourceId = rootManager.Mapper.GetMappedOrEqual(migratedSourceId);
            reportitem.TargetName = migratedSourceId.Current.ToString();
            if (migratedSourceId.Parent != null)
            {
              reportitem.TargetParent = migratedSourceId.Parent.ToString();
            }
          }
        }
        else
        {
          if (pair.NodeSecond != null)
          {
            var secondId = pair.NodeSecond.RealFullID;
            reportitem.TargetName = secondId.Current.ToString();
            if (secondId.Parent != null)
            {
              reportitem.TargetParent = secondId.Parent.ToString();
            }
          }
        }

        // Differences are computed only for the different status; in migrate mode Result is always
        // "SourceOnly", so this never runs there.
        if (reportitem.Result == CompareStatus.DiffObject.ToString())
        {
          reportitem.Differences = FindReportItemDifferences(reportitem);
        }

        reportItems.Add(reportitem);
      }

      if (tempDirection)
      {
        rootManager.PLSettings.SetOption(PlOptionIdx.Gen_UseIsolationMode, true);
      }

      return reportItems;
    }

    /// <summary>
    /// A failing comparison is logged at error level and yields an empty list instead of an
    /// exception; a missing PairObject still throws.
    /// </summary>
    private static List<DifferenceTreeNode> FindReportItemDifferences(ReportItem reportItem)
    {
      if (reportItem.PairObject == null)
      {
        throw new NullReferenceException("PairObject cannot be null");
      }

      try
      {
        var differences = ComparePair(reportItem.PairObject);
        return differences;
      }
      catch (Exception ex)
      {
        LoggerInstance.Write($"Object comparison failed:{ex.Message}", LogInfoLevel.Error);
        return new List<DifferenceTreeNode>();
      }
    }

    /// <summary>
    /// Returns the children of the root of the first node's difference tree against the second
    /// node, or null when either node lacks ICNSModelDifferences or the tree or its root is null.
    /// </summary>
    private static List<DifferenceTreeNode> ComparePair(ICNSPair pair)
    {
      DifferenceTree diffTree = null;

      if (pair.NodeFirst is ICNSModelDifferences && pair.NodeSecond is ICNSModelDifferences)
      {
        diffTree = (pair.NodeFirst as ICNSModelDifferences).GetDifferences(pair.NodeSecond);
      }
      if (diffTree == null || diffTree.RootNode == null)
      {
        return null;
      }
      return diffTree.RootNode.Children;
    }
  }
}
