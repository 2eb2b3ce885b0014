using System;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Editor;
using Quest.Toad.Gui;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Oracle.Dov;

namespace Quest.Toad.Oracle.Trl.Procedures
{
	/// <summary>
	/// Trl for manage a package body
	/// </summary>
	public sealed class PackageBodyTrl : ObjectTrl
	{
		/// <summary>
		/// Constructor for trl for managing a package body
		/// </summary>
		/// <param name="trl">path for the trl object</param>
		/// <param name="parser">parser for this trl object</param>
		/// <param name="conn">connection for for the trl object</param>
		public PackageBodyTrl(string trl, TrlParser parser, Connection conn)
      : base(trl, conn)
		{
			Name = Global.GetString("Script (Body)");
			Description = Global.GetString("{0} {1}", ProcedureListTrl.ConvertTypeName(parser.Type), Name);
		}

		/// <summary>
		/// Constructor for trl for managing a package body
		/// </summary>
		/// <param name="trl">path for the trl object</param>
		/// <param name="conn">connection for the trl object</param>
		public PackageBodyTrl(string trl, Connection conn)
			: this(trl, new TrlParser(trl), conn)
		{
			
		}

		/// <summary>
		/// Get list of the TRLs
		/// </summary>
    /// <returns>list of framework left panels</returns>
		public override TrlCollection GetTrls()
		{
			// The only child panel is the body source.
			return new TrlCollection(
				new ITrl[] { new PackageBodySourceTrl(Location + "/SCRIPT", Connection) }
				);
		}
	}
}
