// Stand-in for EnterpriseDT.Net.Ftp (not served): an entry of a server directory listing.
using System;

namespace EnterpriseDT.Net.Ftp
{
    public class FTPFile
    {
        public string Name { get; set; }
        public string Path { get; set; }
        public long Size { get; set; }
        public DateTime LastModified { get; set; }
        public bool Dir { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
