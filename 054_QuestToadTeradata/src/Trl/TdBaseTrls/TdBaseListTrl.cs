using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.Teradata.Trl.TdBaseTrls
{
  /// <summary>
  /// Folder node listing the objects of one kind in a database (the database name is the
  /// statement's only parameter); subclasses turn each row into a child node.
  /// </summary>
  public class TdBaseListTrl : TdBaseSqlTrl, ITrlImages, ITrlType, ITrlHelpTopic
  {
    public TdBaseListTrl(string location, IConnection conn)
      : base(location, conn)
    {
      Parameters = new object[] { Parser.Schema };
    }

    public virtual int ImageIndex
    {
      get { return -1; }
    }

    public int SelectedImageIndex
    {
      get { return ImageIndex; }
    }

    public int StateImageIndex
    {
      get { return -1; }
    }

    public bool InSchema
    {
      get { return true; }
    }

    public string ParentDescription
    {
      get { return null; }
    }

    public string SubFolder
    {
      get { return null; }
    }

    public string HelpTopic
    {
      get { return null; }
    }

    public string HelpFile
    {
      get { return null; }
    }
  }
}
