/*
 * Holds the "Show" options for listing privileges, edited through globalized property-grid
 * attributes in a fixed order. These cover which kind of grantee to show, whether to show only
 * privileges the current user granted, and whether to show only users or roles that have grants
 * assigned.
 */
using System;
using System.Drawing.Design;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Util;
using System.Resources;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Quest.Toad.Oracle.Doe.Privileges
{
	#region The Properties

	public sealed class PrivilegesProperties : GlobalizedObject
	{
		[	GlobalizedName("Type"),
		 GlobalizedCategory("Show"),
    		PropertyOrder(1)]
		public ShowTypeEnum ShowType
		{
			get{ return showType; }
			set{ showType = value; }
		}

        [GlobalizedName("Only privileges I have granted"),
         GlobalizedCategory("Show"),
         PropertyOrder(2)]
        public bool UserGranted
        {
            get { return userGranted; }
            set { userGranted = value; }
        }
        private bool userGranted = false;

        [GlobalizedName("Only users/roles who have grants assigned"),
         GlobalizedCategory("Show"),
         PropertyOrder(3)]
        public bool GrantsAssigned
        {
            get { return grantsAssigned; }
            set { grantsAssigned = value; }
        }
        private bool grantsAssigned = true;

        /// <summary>
        /// By default both roles and users are shown, grants are not limited by grantor, and only
        /// grantees with grants appear.
        /// </summary>
        private ShowTypeEnum showType = ShowTypeEnum.ShowRolesAndUsers;
    }

	#endregion
}
