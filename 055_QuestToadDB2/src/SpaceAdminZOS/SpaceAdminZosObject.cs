/*
 * Base for the z/OS space objects, derived from GlobalizedObject. The constructor starts every
 * instance with Status None and DatabaseObject true. All its properties are hidden from browsing,
 * and Schema, Name, Creator and Database are virtual so that subclasses can override them.
 */
namespace Quest.Toad.DB2.SpaceAdminZOS
{
  #region Using Directives
  using Quest.Toad.DB2.Trl;
  using System.ComponentModel;
  using Quest.Toad.GlobalizedProperties;

  #endregion

  public class SpaceAdminZosObject : GlobalizedObject
  {
    public SpaceAdminZosObject()
    {
      Status = ObjectStatusEnum.None;
      DatabaseObject = true;
    }

    #region Properties

    [Browsable(false)]
    public ObjectStatusEnum Status { get; set; }

    [Browsable(false)]
    public bool DatabaseObject { get; set; }

    [Browsable(false)]
    public virtual string Schema { get; set; }

    [Browsable(false)]
    public virtual string Name { get; set; }

    [Browsable(false)]
    public virtual string Creator { get; set; }

    [Browsable(false)]
    public virtual string Database { get; set; }

    [Browsable(false)]
    public Quest.Toad.Trl.ITrl Trl { get; set; }
    #endregion
  }
}
