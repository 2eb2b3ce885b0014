using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Exceptions;

namespace Quest.Toad.DB2.Trl{

	//<trlname name="VolumeCatalogs" type="List" version="8.1">
	//<comment>VolumeCatalogs</comment>
	//<syntax>/VOLUMECATALOG</syntax>
	//<trlparm accepts="child" displayname="VolumeCatalogList" name="volume catalog list">
	//<doc text=""/>
	//<examples>
	//<example>List of VolumeCatalogs</example>
	//</examples>
	//</trlparm>
	//</trlname>

	/// <summary>
	/// this class lists the volume catalog names on machine
	/// </summary>
	public sealed class VolumeCatalogListTrl : SqlTrl{
		private static Sql sqlVolumeCatalogs;
		
		#region Constructors

		/// <summary>
		/// The parser argument is not read; every instance shares one query, which is null until
		/// Init has run.
		/// </summary>
		public VolumeCatalogListTrl(string trl, TrlParser parser, IConnection conn) : base(trl, conn) {
			Sql = sqlVolumeCatalogs;
		}

		public VolumeCatalogListTrl(string trl, IConnection conn) : this(trl, new TrlParser(trl), conn) { }
		#endregion

		#region Static Methods
		public static void Init(){
			// DISTINCT removes duplicates after trimming, so names differing only in trailing
			// blanks appear once. Uncommitted read, DB2ZOS 8.1 or later.
			sqlVolumeCatalogs = new Sql(typeof(VolumeCatalogListTrl), "VolumeCatalogs", "Volume Catalogs",
			"SELECT DISTINCT SysIbm.RTrim (VCatName)as VCatName  \r\n\t\t\t\t    FROM SysIbm.SysStoGroup \r\n\t\t\t\t   ORDER BY 1 FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");
		}
		#endregion

		public override string Name {
			get {
				return "VolumeCatalogs";
			}
		}

		protected override object EncapsulateData(object data) {
			// Results are wrapped in a DBObjectLiveCache tied to this list.
			return new DBObjectLiveCache(this, data);
		}
	}
}
