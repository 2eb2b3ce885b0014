/*
 * Exposes fixed UI captions (dependency labels and schema object categories) as localized strings.
 * Each getter calls Global.GetString on every read, so the text comes from whatever that lookup
 * returns at the time, not from a value captured when the type loads.
 */
using System.Text;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Common
{
	internal static class GlobalString
	{
		internal static string Uses { get { return Global.GetString("Uses"); } }
		/// <summary>
		/// The lookup key contains a space, unlike the property name, so search by the quoted text
		/// when tracing this caption.
		/// </summary>
		internal static string UsedBy { get { return Global.GetString("Used By"); } }
		internal static string Parameters { get { return Global.GetString("Parameters"); } }
		internal static string Tables { get { return Global.GetString("Tables"); } }
		internal static string Views { get { return Global.GetString("Views"); } }
		internal static string Synonyms { get { return Global.GetString("Synonyms"); } }
		internal static string MaterializedViews { get { return Global.GetString("Materialized Views"); } }
		internal static string Functions { get { return Global.GetString("Functions"); } }
		internal static string Triggers { get { return Global.GetString("Triggers"); } }
		internal static string Procedures { get { return Global.GetString("Procedures"); } }
		internal static string Packages { get { return Global.GetString("Packages"); } }
	}
}
