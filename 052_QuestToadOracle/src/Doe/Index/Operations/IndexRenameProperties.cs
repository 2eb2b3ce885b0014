/*
 * Holds the single new-name value that the rename-index property grid edits, with a globalized
 * category, label and description.
 */
using System;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.Index.Operations
{
	public sealed class IndexRenameProperties : GlobalizedObject
	{
		private string newName;

		[GlobalizedCategory("Rename Index")]
		[GlobalizedName("New Name")]
		[GlobalizedDescriptionAttribute("Enter new name for index.")]	
		public string NewName
		{
			get { return newName; }
			set { newName = value; }
		}
	}
}
