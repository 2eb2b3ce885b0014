/*
 * Exposes a single Message Level option, under the Drop Options category, as a localized property
 * that simply stores a FlagEnum value.
 */
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DB2.Doe.PackageZOS;

namespace Quest.Toad.DB2.Doe
{
	public sealed class PlanDropOption : GlobalizedObject
	{
		private FlagEnum flag;

		[GlobalizedCategoryAttribute("Drop Options"),
		 GlobalizedNameAttribute("Message Level"),
		 GlobalizedDescriptionAttribute("Specifies the type(s) of messages returned.")]
		public FlagEnum Flag
		{
			get {return flag;}
			set {this.flag = value;}
		}
	}
}
