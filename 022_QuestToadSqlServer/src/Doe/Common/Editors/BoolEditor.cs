using System.ComponentModel;
using System.Drawing.Design;

namespace Quest.Toad.SqlServer.Doe.Common.Editors
{
	/// <summary>Edits a true/false property of an object editor by picking Yes or No from the list.</summary>
	public class BoolEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.None;
		}
	}
}
