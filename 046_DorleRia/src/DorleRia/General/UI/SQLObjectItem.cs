/*
 * Bundles a SQL object's kind, name and icon into one value. The constructor sets all three
 * fields, while default(SQLObjectItem) leaves Name and Icon null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.General.UI
{
	/// <summary>
	/// Holds information about single SQL Object.
	/// </summary>
	public struct SQLObjectItem
	{
        public SQLObject ObjectType;
		public string Name;
		public Image Icon;
        public SQLObjectItem(SQLObject indObjectType, string sName, Image imgIcon)
		{
			ObjectType = indObjectType;
			Name = sName;
			Icon = imgIcon;
		}
	}
	
}
