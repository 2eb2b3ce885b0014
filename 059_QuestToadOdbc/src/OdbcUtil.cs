/*
 * Helpers shared by the ODBC code. ToDisplayName turns a space-separated name into title case,
 * optionally plural, and OdbcCachedTrl uses it to label its extra column. GetOwner reads the first
 * Extra entry of a parsed location. GetQoutedNameIfNeeded quotes an identifier through the
 * connection's scheme only when that scheme says it must.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Db;
using Quest.Toad.Filter;
using Quest.Toad.LiveCache;
using Quest.Toad.ModelerDrawing;
using Quest.Toad.ModelerDrawing.DrawingControls;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Trl;
using Quest.Toad.UserFunctions;
using Quest.Toad.Util;
using Quest.Toad.Util.Html;
using Quest.Toad.Util.Iterators;
using Quest.Toad.Util.Precompiled;
using Quest.Toad.QueryBuilder;
using Quest.Toad.VirtualViews.ToadView;
using Quest.Toad.Exceptions;


namespace Quest.Toad.Odbc
{
	public static class OdbcUtil
	{
		public static string ToDisplayName (string input)
		{
			return ToDisplayName (input, false);
		}

		/// <summary>
		/// Input must not be null. Empty pieces from repeated spaces are dropped, so "  TABLE owner
		/// " becomes "Table Owner". With makePlural it becomes "Table Owners", while "status" stays
		/// "Status" because it already ends in s, case ignored.
		/// </summary>
		public static string ToDisplayName (string input, bool makePlural)
		{
			string displayName = string.Empty;
			string[] nameParts = input.Split (new char[] { ' ' });

			foreach (string parts in nameParts) {
				if (parts.Length == 0)
					continue;
				displayName = displayName + parts.Substring (0, 1).ToUpper () + parts.Substring (1).ToLower () + " ";
			}

			if (makePlural && !displayName.Trim ().EndsWith ("s", StringComparison.InvariantCultureIgnoreCase)) {
				return displayName.Trim () + "s";
			} else {
				return displayName.Trim ();
			}
		}

		public static string GetOwner (TrlParser parser)
		{
			string owner = string.Empty;
			if (parser.Extra != null) {
				owner = parser.Extra [0];
			}
			return owner;
		}

		public static string GetOwner(ITrlParser parser)
        {
			string owner = string.Empty;
			if (parser.Extra != null)
			{
				owner = parser.Extra[0];
			}
			return owner;
		}

		public static string GetQoutedNameIfNeeded (string name, Quest.Toad.Db.IConnection connection)
		{
			if (!connection.Scheme.NeedsQuoteInSql (connection, name))
				return name;
			
			return connection.Scheme.Quote (connection, name, true);
		}
	}
}
