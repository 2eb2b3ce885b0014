/*
 * Static helpers that look up groups through a given DAL and check the character set of local
 * group full names.
 */
using System;
using System.Text.RegularExpressions;
using RALLEREXService.Entity.Group;
using RALLEREXService.IDAL;

namespace RALLEREXService.BLL.Group
{
    public class GroupUtils
    {
        public static GroupBase GetSingle(IGroupDAL groupDal, string groupName)
        {
            if(string.IsNullOrEmpty(groupName))
            {
                // Both a null and an empty name end up here, so CheckExists throws this exception
                // rather than returning false.
                throw new ArgumentNullException("groupName");
            }
            return groupDal.GetSingle(groupName);
        }
        public static bool MatchGroupName(string groupName)
        {
            // Allows only letters, digits, dash, space, underscore and period, after trimming. For
            // example, " Sales-Team " passes and "R&D" fails.
            return Regex.Match(groupName.Trim(), @"^[A-Za-z0-9\- _.]+$", RegexOptions.IgnoreCase).Success;
        }
        public static bool CheckExists(IGroupDAL groupDal, string groupName)
        {
            return GetSingle(groupDal, groupName) != null;
        }
    }
}
