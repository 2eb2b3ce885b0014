/*
 * Base for single DB2 objects. It builds a display description from the registered type info, uses
 * the object name as its name, and fetches its DDL through a script item. It also lazily creates a
 * collection of child items and disposes them along with itself.
 */
using System;
using Quest.Toad.Dov;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.DB2.DB;
using Quest.FastData;

namespace Quest.Toad.DB2.Trl {
	public abstract class DB2ObjectTrl : ObjectTrl {
		private TrlCollection _trls;
		private readonly Object _trlsSyncRoot = new Object();
		protected DB2ObjectTrl(string trl, IConnection conn)
			: base(trl, conn) {
			Init();
		}
		protected DB2ObjectTrl(TrlParser parser, IConnection conn)
			: base(parser, conn) {
			Init();
		}
		/// <summary>
		/// Runs from the constructors, so an overridden Module is called before any subclass
		/// constructor body. For example, a type named Table with schema S and object T gives
		/// "Table S.T"; with an empty or placeholder schema it gives "Table T".
		/// </summary>
		private void Init() {
			if (!string.IsNullOrEmpty(this.Parser.Type) && DB2ObjectTypeInfo.IsRegistered(this.Parser.Type)) {
				DB2ObjectTypeInfo info = DB2ObjectTypeInfo.Get(this.Parser.Type);
				if (!string.IsNullOrEmpty(Parser.Schema) && Parser.Schema != "QUEST_SCHEMA_PLACE_HOLDER") {
					if (!string.IsNullOrEmpty(this.Module))
						this.Description = string.Format("{0} {1}.{2}.{3}", info.LocalizedName, Parser.Schema, Module, Parser.DatabaseObject);
					else
						this.Description = string.Format("{0} {1}.{2}", info.LocalizedName, Parser.Schema, Parser.DatabaseObject);
				} else {
					this.Description = string.Format("{0} {1}", info.LocalizedName, Parser.DatabaseObject);
				}
				
			}
		}
		#region ITrl Members

		/// <summary>
		/// The setter ignores values, so the name always follows the parsed object.
		/// </summary>
		public override string Name {
			get {
				return Parser.DatabaseObject;
			}
			set {
			}
		}

		#endregion



		#region ITrlModuleExtended Members

		public virtual string Module {
			get { return null; }
		}

		#endregion


		protected override object EncapsulateData(object data) {
			return new AccessObjectCache(this, data);
		}

		#region ITrlSource Members

		public virtual string Source {
			get {
				// Builds the script item from this path plus /SCRIPT, and the script item strips
				// that suffix again before generating.
				DB2ScriptTrl scrTrl = new DB2ScriptTrl(Location + "/SCRIPT", Connection);
				return scrTrl.Script;
			}
		}

		public string RecreateSource {
			get { return Source; }
		}


		#endregion

		#region ITrlBeforeDrop Members

		public ITrl[] GetDropExtraTrls(object options) {
			return null;
		}

		#endregion

		#region ITrlHelpTopic Members

		public string HelpFile { get { return "Toad.chm"; } }

		#endregion

		/// <summary>
		/// Double-checked creation: the collection is built only once, on the first call.
		/// </summary>
		public override TrlCollection GetTrls() {
			if (_trls == null) {
				lock (_trlsSyncRoot) {
					if (_trls == null) {
						_trls = CreateTlrCollection();
					}
				}
			}
			return _trls;
		}
		protected internal virtual TrlCollection CreateTlrCollection() {
			return new TrlCollection();
		}

		/// <summary>
		/// Each disposable child is disposed before the collection is emptied.
		/// </summary>
		protected override void Dispose(bool disp) {
			base.Dispose(disp);
			lock (this) {
				if (_trls != null) {
					foreach (var trl in _trls) {
						var disposable = trl as System.IDisposable;
						if (disposable != null) {
							disposable.Dispose();
						}
					}
					_trls.Clear();
				}
			}
		}
	}
}
