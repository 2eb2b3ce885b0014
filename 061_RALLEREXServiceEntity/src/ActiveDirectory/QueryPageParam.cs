/*
 * Two parameter holders for domain queries; the second replaces the auth ticket with a start index
 * and search text.
 */
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.ActiveDirectory
{
    [DataContract()]
    public class QueryPageParam
    {
        public string DomainName { get; set; }

        public int PageNumber { get; set; }
        public string Authticket { get; set; }
        /// <summary>
        /// Paging applies only to page numbers above zero, so a PageNumber of 0 (the default) or
        /// any negative value means a non-paged query.
        /// </summary>
        public bool IsPageQuery { get { return PageNumber > 0; } }
    }
    [DataContract()]
    public class QueryPageParam2
    {
        public string DomainName { get; set; }
        public int PageNumber { get; set; }
        public int StartIndex { get; set; }
        public string Search { get; set; }
        public bool IsPageQuery { get { return PageNumber > 0; } }
    }
}
