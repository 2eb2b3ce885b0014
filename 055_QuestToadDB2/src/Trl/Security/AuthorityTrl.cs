/*
 * Represents one authority, using image index 114 like AuthorityListTrl. It has no child nodes and
 * reports InSchema as false.
 */
using Quest.Toad.Trl;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Trl.Security {
	public sealed class AuthorityTrl : DB2ObjectTrl {
		public AuthorityTrl(string trl, IConnection conn)
			: base(trl, conn) {
			ImageIndex = 114;
		}

		protected override object EncapsulateData(object data) {
			return new AccessObjectCache(this, data);
		}

		protected internal override Quest.Toad.Trl.TrlCollection CreateTlrCollection() {
			return new TrlCollection();
		}

		public override bool InSchema {
			get {
				return false;
			}
		}
	}
}
