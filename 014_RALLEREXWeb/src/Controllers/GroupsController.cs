/*
 * Holds group-creation and group-list data in two classes with no logic; only GroupInfo changes
 * how Newtonsoft.Json handles it.
 */
using System.Diagnostics.CodeAnalysis;

using log4net;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;

using RALLEREX.Web.Util;

namespace RALLEREX.Web.Controllers
{
    public class CreateGroupParam
    {
        public string GrpName { get; set; }
        public string FullName { get; set; }
        public string GrpDesc { get; set; }
        public string[] GrpMembers { get; set; }
        public string WinDomain { get; set; }
        public string Email { get; set; }
        public string GrpCount { get; set; }
    }

    public class AddADGroupsParam
    {
        /// <summary>
        /// Newtonsoft.Json reads and writes GroupInfo through ArrayConverter instead of its default
        /// array handling.
        /// </summary>
        [JsonConverter(typeof(ArrayConverter))]
        public string[] GroupInfo { get; set; }
    }
}
