/*
 * Lists the recycle bin contents of one schema as a filtered SQL list: dropped tables, triggers
 * and indexes, with original name, type, owner and recycle bin name. DBA connections read
 * DBA_RECYCLEBIN filtered by owner. Other connections read USER_RECYCLEBIN, where the owner column
 * is the connected user. Each row opens a RecycleBinTrl whose location packs those four values.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.FastData;
using Quest.Toad.Oracle.Filter;

namespace Quest.Toad.Oracle.Trl.RecycleBin {
  public class RecyclebinUserListTrl : FilteredSqlTrl, ITrlImages, ITrlHelpTopic, ITrlType {
    private static Sql RecycleDBABinSql = new Sql(typeof(RecyclebinUserListTrl), "DeletedObject", "Get list of objects in Recycle bin");
    /// <summary>
    /// The doubled braces stay as literal markers, since this text is not passed through
    /// string.Format here.
    /// </summary>
    private static string GetRecycleBinDba =
@"Select {{Count(Start)}} original_name, type, owner, object_name {{Count(End)}} 
   FROM sys.DBA_RECYCLEBIN 
   WHERE type in ('TABLE','TRIGGER', 'INDEX')
   and owner like :f1 {{Filter}}
";
    /// <summary>
    /// Reports the session user as owner and compares that user with the schema using LIKE, so a
    /// node for another schema returns no rows on a non-DBA connection.
    /// </summary>
    private static string GetRecycleBinNonDba =
@"Select {{Count(Start)}} original_name, type, user ""owner"", object_name {{Count(End)}} 
  FROM   sys.USER_RECYCLEBIN 
   WHERE user like :f1
 and type in ('TABLE','TRIGGER', 'INDEX') {{Filter}}";

    public override Type FilterInfoType {
      get { return typeof(RecyclebinUserFilterInfo); }
    }

    public RecyclebinUserListTrl(string location, IConnection conn)
        : base(location, conn) {
      Sql = RecycleDBABinSql;
      TrlParser pars = new TrlParser(location);
      // The schema is the only bind, :f1. Without wildcards in the name, LIKE acts as an equality
      // test.
      Parameters = new object[] { pars.Schema };
      Description = Global.GetString("User Recycle Bin {0}", pars.Schema);
      Name = Global.GetString("User Recycle Bin");
    }

    public static void Init() {
      // Both variants are registered for Oracle 10.0 only.
      RecycleDBABinSql.Add(GetRecycleBinNonDba, "Oracle", "10.0", "NONDBA");
      RecycleDBABinSql.Add(GetRecycleBinDba, "Oracle", "10.0", "DBA");
    }

    protected override ITrl CreateTrl(FastRow row) {
      // Column positions follow the select list. Owner (2) and original name (0) are quoted and
      // encoded and joined with a dot, then come type (1), the fixed USER segment and the recycle
      // bin name (3).
      return new RecycleBinTrl(this.Location + "/" + TrlParser.Encode(DoeUtils.QuoteSql(row[2].ToString())) + "." + TrlParser.Encode(DoeUtils.QuoteSql(row[0].ToString())) + "/" + TrlParser.Encode(row[1]) + "/USER/" + TrlParser.Encode(row[3].ToString()), Connection);
    }

    public int ImageIndex {
      get {
        return 394;
      }
    }

    public int SelectedImageIndex {
      get {
        return ImageIndex;
      }
    }

    public int StateImageIndex {
      get {
        return -1;
      }
    }

    public string HelpTopic {
      get {
        return null;
      }
    }

    public string HelpFile {
      get {
        return null;
      }
    }

    public virtual bool InSchema {
      get {
        return true;
      }
    }

    public string ParentDescription {
      get {
        return Global.GetString("Recycle Bin");
      }
    }

    public string SubFolder {
      get {
        return null;
      }
    }
  }
}
