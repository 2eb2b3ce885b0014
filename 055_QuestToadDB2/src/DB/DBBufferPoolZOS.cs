using System;
using System.Xml.Serialization;
using Quest.Toad.Db;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.DB2.Trl.Tablespace;

namespace Quest.Toad.DB2.DB
{
    [XmlRoot(ElementName = "BufferPoolZOS")]
    public sealed class DBBufferPoolZOS : DBObject, IDisposable
    {
        public string Name { get; set; }
        public string ID { get; set; }
        public Int64 UseCount { get; set; }
        public Int64 VBPSize { get; set; }
        public Int64 VBPsAllocated { get; set; }
        public Int64 VBPsToBeDeleted { get; set; }
        public Int64 VBPsInUse { get; set; }
        public string VBPTypeCurrent { get; set; }

        /// <summary>
        /// Fills Name from one line of a DISPLAY BUFFERPOOL report, keyed by the first seven
        /// characters; a line shorter than seven characters throws.
        /// </summary>
        public void ParseDisplayReport(String ReportLine)
        {
            String msg = ReportLine.Substring(0, 7);
            switch (msg)
            {
                case "DSNB401":      //NAME for BP
                    {
                        String[] parts = ReportLine.Split(',');
                        foreach (String part in parts)
                        {
                            // A NAME match at index 0 is skipped, since IndexOf must be above
                            // zero.
                            if (part.IndexOf("NAME") > 0)
                            {
                                int i = part.IndexOf("NAME");
                                // Skips "NAME" and the character after it; for " BUFFERPOOL NAME
                                // BP0" this gives "BP0".
                                Name = part.Substring(i + 5, part.Length - (i + 5));
                                break;
                            }
                        }
                        break;
                    }
                case "DSNB402":      //BUFFERPOOL SIZE = 80000 BUFFERS, LOCATION IS BELOW 2 GB
                    break;
                case "DSNB403":      //VIRTUAL BUFFERPOOL ALLOCATED = 75003
                    break;
                case "DSNB404":      //VBPOOL TO BE DELETED = 0
                    break;
                case "DSNB405":      //VBPOOL IN USE = 47949  PAGEABLE = 3  FIXED = 4  REF = 0
                    break;
                case "DSNB406":      //VIRTUAL BUFFERPOOL TYPE, CURRENT = 4K
                    break;
                case "DSNB407":      //BUFFERPOOL USE COUNT = 1
                    break;
                case "DSNB408":      //HIPERPOOL SIZE = 0 BUFFERS, NON-ASSIGNABLE
                    break;
                case "DSNB409":      //HIPERPOOL COUNT = 0
                    break;
                case "DSNB410":      //HIPERPOOL TO BE DELETED = 0
                    break;
                case "DSNB411":      //HIPERPOOL COUNTS  CURRENT = 0  BACKING = 0  INELIGIBLE = 0
                    break;
                case "DSNB412":      //HIPERPOOL TYPE, REQUESTED = ECS
                    break;
                case "DSNB413":      //HIPERPOOL ASSOCIATED DATA SPACES = 0, CURRENT = ECS
                    break;
                case "DSNB414":      //END OF DISPLAY BUFFERPOOL REPORT
                    break;
                case "DSNB750":      //GROUP BUFFER POOL name ... FOLLOWS
                    {
                        int start = ReportLine.IndexOf("GROUP BUFFER POOL");
                        if (start > 0)
                        {
                            int end = ReportLine.IndexOf("FOLLOWS");
                            if (end > 0)
                            {
                                 // Takes the text between "GROUP BUFFER POOL " (18 characters) and
                                 // the character before "FOLLOWS", so a trailing space before
                                 // FOLLOWS is dropped.
                                 Name = ReportLine.Substring(start + 18, end -1 - (start + 18));
                            }
                        }
                        break;
                    }
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
    }
}
