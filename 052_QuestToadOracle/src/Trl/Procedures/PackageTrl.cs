/*
 * Represents one database package as a browser node: it builds its child folders, the DROP
 * statement, its source text, and the list of procedures and functions inside it. The constructor
 * sets the description, the icon and the system flag from the parsed location. When a list row is
 * supplied, it also reads the validity and debug state from that row. Source is always fetched
 * through a new PackageSourceTrl. Both the declaration list and the entry-point list parse that
 * source. The entry points are cached in childTrls until InvalidateCache clears them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Quest.QP5;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.SqlParser;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Oracle.Trl.Privileges;
using Quest.Toad.Oracle.Dov;
using Quest.Toad.Map;
using System.Linq.Expressions;
using Quest.Toad.Gui;
using Quest.Toad.DatabaseBrowser;

namespace Quest.Toad.Oracle.Trl.Procedures {
	public sealed class PackageTrl : ObjectTrl, ITrlDrop, ITrlSource, ITrlDeclarationList, ITrlCode, ICloneable, ITrlCodeEntryPoints {
		/// <summary>
		/// Cache for GetChildEntries; null means not built yet, and InvalidateCache resets it to
		/// null.
		/// </summary>
		private TrlCollection childTrls = null;

		public PackageTrl (string trl, TrlParser parser, IConnection conn, FastRow row) : base(trl, conn) {
			Description = Global.GetString("Package {0}.{1}", Parser.Schema, Parser.DatabaseObject);
			ImageIndex = ImageList.Package;
			// A package owned by any schema in the shared system-schema set is flagged as a system
			// object.
			if (Users.SchemaTrl.systemSchemas.Contains(Parser.Schema))
			    SystemObject = true;
			if (row != null)
			{
				// The row columns hold the strings "true"/"false", which Boolean.Parse turns into
				// bools. An invalid package takes the first overlay; a valid package compiled with
				// debug info takes the second; otherwise the plain package icon stays.
				debug = Boolean.Parse(row["debuginfo"].ToString());
				bool valid = Boolean.Parse(row["valid"].ToString());
				if (!valid)
				{
					ImageIndex = CompositeImageManager.CompositeImageIndex(355, ImageIndex);
				}
				else if (debug)
				{
					ImageIndex = CompositeImageManager.CompositeImageIndex(357, ImageIndex);
				}
			}
		}

		public PackageTrl (string trl, IConnection conn) : this(trl, new TrlParser(trl), conn, null) { }
		public PackageTrl (string trl, IConnection conn, FastRow row) : this(trl, new TrlParser(trl), conn, row) { }

		public override void InvalidateCache ( ) {
			childTrls = null;
			base.InvalidateCache();
		}

		public override bool Equals (object obj) {
			// A PackageObjectTrl counts as equal to the package that owns it, so a member node
			// matches its package. Any other object falls back to the base comparison.
			PackageObjectTrl poBjectTrl = obj as PackageObjectTrl;
			if (poBjectTrl != null) return Equals(poBjectTrl.PackageTrl);
			return base.Equals(obj);
		}

		public override int GetHashCode ( ) {
			return base.GetHashCode();
		}

		public override TrlCollection GetTrls ( ) {
			// The analysts' application gets three child folders: details, synonyms and script.
			// Every other application also gets uses, used-by, grants and errors, seven folders in
			// all.
			if (MapValidation.IsAnalystsApp())
			{
				return new TrlCollection(new PackageDetailsTrl(Location + "/DETAILS", Connection),
										 new ProceduresSynonymsTrl(Location + "/SYNONYMS", Connection),
										 new PackageSourceTrl(Location + "/SCRIPT", Connection));
			}
			return new TrlCollection(new PackageDetailsTrl(Location + "/DETAILS", Connection),
									 new ProceduresSynonymsTrl(Location + "/SYNONYMS", Connection),
				                     new PackageDepsUsesTrl(Location + "/DEPSUSES", Connection),
									 new PackageDepsUsedByTrl(Location + "/DEPSUSEDBY", Connection),
									 new GrantsListTrl(Location + "/GRANTS", Connection),
									 new ProceduresErrorsTrl(Location + "/ERRORS", Connection), 
									 new PackageSourceTrl(Location + "/SCRIPT", Connection));
		}

		#region ITrlDrop Members

		/// <summary>
		/// The options argument is ignored. Schema and name are wrapped in double quotes, so their
		/// case is kept exactly; schema SCOTT and package PKG give DROP PACKAGE "SCOTT"."PKG".
		/// </summary>
		public string GetDropSql (object options) {
			TrlParser parser = new TrlParser(this);
			StringBuilder sb = new StringBuilder();
			sb.Append("DROP ");
			sb.Append("PACKAGE \"");
			sb.Append(parser.Schema);
			sb.Append("\".\"");
			sb.Append(parser.DatabaseObject);
			sb.Append("\"");

			return sb.ToString();
		}

		public ITrl[] GetDropExtraTrls (object options) {
			return null;
		}
		#endregion

		/// <summary>
		/// Opens an editor seeded with the "package" snippet. From the object palette it uses the
		/// palette's current schema; from the main form it uses the connection's default schema.
		/// Any other sender does nothing, and trls is unused.
		/// </summary>
		public static void CreatePackage (object sender, ITrl[] trls) {
			ObjectPaletteControl ctrl = sender as ObjectPaletteControl;
			if (ctrl != null) {
				EditorForm npl = new EditorForm();
				npl.InsertSnippet("package");
				npl.Connection = ctrl.Connection;
				npl.SelectedDatabase = ctrl.CurrentSchema;
				Global.MainForm.AddDocument(npl);
			}
			else {
				MainForm mainForm = sender as MainForm;
				if (mainForm != null) {
					EditorForm npl = new EditorForm();
					npl.InsertSnippet("package");
					npl.Connection = mainForm.Connection;
					npl.SelectedDatabase = mainForm.Connection.DefaultSchema;
					Global.MainForm.AddDocument(npl);
				}
			}
		}

		#region ITrlSource Members

		public string Source {
			get {
				// Not cached here: each read creates a new script node and reads its Source.
				PackageSourceTrl sourceTrl = new PackageSourceTrl(Location + "/SCRIPT", Connection);
				return sourceTrl.Source;
			}
		}

		public string RecreateSource {
			get {
				return Source;
			}
		}
		#endregion


		/// <summary>
		/// Defaults to true and is only overwritten when a list row is passed to the constructor,
		/// so packages built without a row start out as debug-enabled.
		/// </summary>
		bool debug = true;

		#region ITrlDeclarationList Members
		public TrlCollection GetDeclarationTrls () {
			// Background processing is switched off so the source is fetched inline. The finally
			// block restores the earlier setting even if parsing throws.
			bool oldBP = BackgroundProcessing;
			try {
				BackgroundProcessing = false;
				return DeclarationTrl.CreateFromSource(this, Source);
			}
			finally {
				BackgroundProcessing = oldBP;
			}
		}
		#endregion

		#region ITrlCode Members
		public string Language {
			get {
				return "JDWP";
			}
		}

		public bool CanDebugInformation ( ) {
			// When the package is not known to carry debug info, the decision is passed to
			// OracleScheme.ObjectDebugConfirmation for this name.
			return debug || OracleScheme.ObjectDebugConfirmation(Name);
		}

		public string TextFromServer {
			get {
				return Source;
			}
		}
		#endregion

		#region ITrlCodeEntryPoints Members
		public Quest.Toad.Trl.TrlCollection GetChildEntries ( ) {
			if (this.childTrls == null)
			   childTrls = GetChildCodeTrls();

			return this.childTrls;
		}
		#endregion

		private Quest.Toad.Trl.TrlCollection GetChildCodeTrls ( ) {
			TrlCollection trls = new TrlCollection();
			TrlParser trlParser = new TrlParser(this);
			//if trl has extra for example ORDERS_TRG:ORDERS:TABLE then toad must show this trigger as "Entry point"
			if (trlParser.Extra != null) {
				trls.Add(this);
			}
			if (this.Connection == null) return trls;
			if (trlParser.Extra != null) return trls;

			Quest.Toad.SqlParser.SqlParser sqlParser = new Quest.Toad.SqlParser.SqlParser(this.Connection, Quest.QP5.Language.JDWP.ToString(), Quest.Toad.Editor.EditorSettings.Instance.Encoding);
			try {
				string name         = string.Empty;
				string type         = string.Empty;

				TrlScheme scheme = (TrlScheme)this.Connection.Scheme;

				List<NavigatorNode> list = sqlParser.Parse(Source);
				// i counts complete statements; once two have been seen (i > 1), every later node
				// is skipped. Only Function and Procedure chunks with a non-empty name produce
				// entries.
				int i = 0;
				foreach (NavigatorNode node in list) {
					name = node.Name;

					if (i > 1) {
						i++;
						continue;
					}
					if (node.IsCompleteStatement) {
						i++;
						continue;
					}
					if (name.Length == 0) continue;
					switch (node.ChunkType) {
						case ChunkTypes.Function:
							type = scheme.ResolveTrlName(Connection, ToadObjectType.Function);
							break;
						case ChunkTypes.Procedure:
							type = scheme.ResolveTrlName(Connection, ToadObjectType.Procedure);
							break;
						default:
							continue;
					}

					ArrayList spaceSeparatedParts = EditorParser.ParseObjectName(name, scheme);

					// A multi-part name keeps only its last part.
					if (spaceSeparatedParts.Count > 1)
						name = spaceSeparatedParts[spaceSeparatedParts.Count - 1].ToString();

					if (name.Length > 0) {
						// last attempt
						string s = scheme.Unquote(Connection, name, true);
						// If Unquote leaves the length unchanged, the name is upper-cased;
						// otherwise the returned text keeps its case.
						if (s.Length == name.Length)
							name = s.ToUpper();
						else name = s;

						trls.Add(new PackageObjectTrl(this, name, this.Connection));
					}

				}
			}
			catch (Exception exc) {
				// A parse failure is reported, and the entries found before it are still returned.
				NotificationManager.Exception(this, exc);
			}
			return trls;
		}

		#region ICloneable Members

		public object Clone ( ) {
			// Built without a row, so the debug flag and the state icon are copied over by hand;
			// the cached child entries are not copied.
			PackageTrl trl = new PackageTrl(Location, Connection);
			trl.Name = Name;
			trl.Description = Description;

			trl.debug = this.debug;
			trl.ImageIndex = this.ImageIndex;

			return trl;
		}
		#endregion
	}
}
