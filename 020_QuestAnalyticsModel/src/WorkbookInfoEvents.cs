using Quest.Analytics.Model.Enums;
using System;
using System.Xml;

namespace Quest.Analytics.Model
{
    // eventHandler arg when workbookXml is poorly formed
    public class WorkbookEventArgs : EventArgs
    {
    }

    //when workbook is being loaded/saved 0-100%
    public class WorkbookSaveLoadEventArgs : WorkbookEventArgs
    {
        /// <summary>
        /// Starts with no error; handlers set ErrorException on failure.
        /// </summary>
        public WorkbookSaveLoadEventArgs()
        {
            ErrorException = null;
        }
        /// <summary>
        /// Percent complete, 0 to 100.
        /// </summary>
        public int Persent { get; set; } // for refresh INT value to represent percent
        public string StatusMessage { get; set; }
        public ProgressStatus Status { get; set; }
        public Exception ErrorException { get; set; }
    }

    // eventHandler arg when workbookXml is not of current version
    public class WorkbookNotCompatibleEventArgs : WorkbookEventArgs
    {
        public string WorkbookPath { get; set; }
        public string WorkbookVersionInXml { get; set; }
        public XmlDocument WorkbookXml { get; set; }
        public System.Xml.XmlDocument ConvertedWorkbookXml { get; set; }


        /// <summary> Set to true when the eventHandler wants to cancel the load
        /// </summary>
        public bool Cancel { get; set; }

        /// <summary>
        /// Viewer module requires to know when workbook is of a newest version
        /// </summary>
        public bool IsNewerWorkbook { get; set; }

        public WorkbookNotCompatibleEventArgs(XmlDocument workbookXmlDoc, string workbookPath, string workbookVersion)
        {
            WorkbookPath = workbookPath;
            WorkbookVersionInXml = workbookVersion;
            WorkbookXml = workbookXmlDoc;
            Cancel = false;
        }
    }


    // eventHandler arg for events/methods related to :
    //	WorkbookLoadedFromApplication
    //	List_AddWorkbook
    //	ReportXmlInitialized
    //	FactSelected
    public class WorkbookActionEventArgs : WorkbookEventArgs
    {
        public Guid ViewGuid { get; set; }
        public SendToOption SendTo { get; set; }

        public object EventObject { get; set; }

        public bool Cancel { get; set; }

        /// <summary>
        /// EventObject holds the view object and Cancel starts false so handlers can veto the
        /// action.
        /// </summary>
        public WorkbookActionEventArgs(Guid guid, object view, SendToOption sendTo)
        {
            EventObject = view;
            ViewGuid = guid;
            SendTo = sendTo;
            Cancel = false;
        }
    }
}
