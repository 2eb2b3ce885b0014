using System;
using System.Collections.Generic;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.General.UI
{
  public class CNSPrintEventArgs: EventArgs
  {
    #region Properties
    /// <summary>
    /// Carries the report settings to print handlers; every field is a plain value that stays unset
    /// until a caller assigns it.
    /// </summary>
    private ICNSRootManager mRootManager;
    public ICNSRootManager RootManager
    {
      get
      {
        return mRootManager;
      }
      set
      {
        mRootManager = value;
      }
    }

    private string mVersion;
    public string Version
    {
      get
      {
        return mVersion;
      }
      set
      {
        mVersion = value;
      }
    }
    private List<ReportItem> mReportItems;

    public List<ReportItem> ReportItems
    {
      get { return this.mReportItems; }
      set { this.mReportItems = value; }
    }
    /// <summary>
    /// the bool value to decide whether or not to add the compare details in the print report
    /// </summary>
    private bool addCompareDetails;

    public bool AddCompareDetails
    {
      get { return addCompareDetails; }
      set { addCompareDetails = value; }
    }

    /// <summary>
    /// the bool value to decide whether or not to ignore/filterout the "equal" DBObjects in the print report
    /// </summary>
    private bool ignoreEqualObjects;

    public bool IgnoreEqualObjects
    {
      get { return ignoreEqualObjects; }
      set { ignoreEqualObjects = value; }
    }

    #endregion
  }
}
