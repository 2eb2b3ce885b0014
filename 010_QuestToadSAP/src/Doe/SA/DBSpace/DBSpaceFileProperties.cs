/*
 * Holds the editable properties of one dbspace file for a property grid, and formats them as a SQL
 * file clause. An instance is built from defaults for a new file, from explicit values (used by
 * Clone), or from a FastRow whose size strings such as "8M" are split into a number and a unit.
 * Setters raise OnPropertiesUpdated only when a value really changes. PropertyFilter decides per
 * property whether the grid offers it, based on EditingInAlter, IsRaw and IsReadOnly. ToSQLString
 * builds the clause, and Equals compares the file's values.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

using Quest.Toad.Gui;
using Quest.Toad.Controls;
using Quest.Toad.Globalization; 
using Quest.Toad.DBConnectionInfo;
using Quest.Toad.GlobalizedProperties;
using Quest.ToadCommunication;

using Quest.FastData;

namespace Quest.Toad.SAP.Doe.SA.DBSpace
{
  public sealed class DBSpaceFileProperties : GlobalizedObject, ICloneable
  {
    private string fileName;
    private string filePath;
    private bool isRaw;
    private float fileSize;
    private FileUnitEnum fileUnit;
    private float reserveSize;
    private FileUnitEnum reserveUnit;
    private bool isReadOnly;

    /// <summary>
    /// A new file defaults to 8 MB with 2 MB reserve; isRaw is left false.
    /// </summary>
    public DBSpaceFileProperties(string dbspaceName)
    {
      this.DBSpaceName = dbspaceName;
      this.fileUnit = this.reserveUnit = FileUnitEnum.MB;
      this.fileSize = 8;
      this.reserveSize = 2;
    }
    

    /// <summary>
    /// isRaw is not a parameter here, so it stays false, and EditingInAlter and AddedInAlter stay
    /// false.
    /// </summary>
    public DBSpaceFileProperties(string dbspaceName, string fileName, string filePath, float fileSize, FileUnitEnum fileUnit,
      float reserveSize, FileUnitEnum reserveUnit,bool isReadOnly)
    {
      this.DBSpaceName = dbspaceName;
      this.fileName = fileName;
      this.filePath = filePath;
      this.fileSize = fileSize;
      this.fileUnit = fileUnit;
      this.reserveSize = reserveSize;
      this.reserveUnit = reserveUnit;
      this.isReadOnly = isReadOnly;
    }

    public DBSpaceFileProperties(string dbspaceName, bool add)
      : this(dbspaceName)
    {
      this.AddedInAlter = add;
    }

    /// <summary>
    /// Fields are assigned directly, not through the setters, so loading a row sets no Modified
    /// flag, raises no update event and does not recalculate the reserve.
    /// </summary>
    public DBSpaceFileProperties(string dbspaceName, FastRow row,bool forEditing)
    {
      this.DBSpaceName = dbspaceName;
      this.fileName = row["DBFileName"].ToString();
      this.filePath = row["Path"].ToString();
      TryParseFileSize(row["DBFileSize"].ToString(), ref this.fileSize, ref this.fileUnit);
      TryParseFileSize(row["Reserve"].ToString(), ref this.reserveSize, ref this.reserveUnit);
      // Only an RWMode of "RO", in any letter case, makes the file read-only; any other value
      // means read-write.
      this.isReadOnly = row["RWMode"].ToString().Equals("RO", StringComparison.InvariantCultureIgnoreCase);
      this.EditingInAlter = forEditing;
    }

    /// <summary>
    /// The last character is taken as the unit and the rest as an invariant-culture number: "512M"
    /// gives 512 MB, "1.5G" gives 1.5 GB, and an unknown letter such as "B" falls back to MB. Empty
    /// text makes Substring throw, and a single character leaves an empty number that
    /// Convert.ToSingle rejects.
    /// </summary>
    private void TryParseFileSize(string text, ref float size, ref FileUnitEnum unit)
    {
      size = Convert.ToSingle(text.Substring(0, text.Length - 1), CultureInfo.InvariantCulture);
      string strUnit = text.Substring(text.Length - 1);
      switch (strUnit.ToUpper())
      {
        case "K":
          unit = FileUnitEnum.KB;
          break;
        case "M":
          unit = FileUnitEnum.MB;
          break;
        case "G":
          unit = FileUnitEnum.GB;
          break;
        case "T":
          unit = FileUnitEnum.TB;
          break;
        default:
          unit = FileUnitEnum.MB;
          break;
      }
    }

    [Browsable(false)]
    public string DBSpaceName { get; set; }

    [Browsable(false)]
    [DefaultValue(false)]
    public bool EditingInAlter { get; set; }

    [Browsable(false)]
    [DefaultValue(false)]
    public bool AddedInAlter { get; set; }

    [GlobalizedName("Logical name"), GlobalizedCategory(" General"), PropertyOrder(1),
    GlobalizedDescription("The logical name for the file")]
    public string FileName
    {
      get { return this.fileName; }
      set
      {
        if (fileName != value)
        {
          fileName = value;
          // The flag is never cleared here, so it stays true even if the name is later set back to
          // its first value.
          this.FileNameModified = true;
          OnPropertiesUpdated(this, null);
        }
      }
    }

    [Browsable(false)]
    [DefaultValue(false)]
    public bool FileNameModified { get; set; }

    [GlobalizedName("File path"), GlobalizedCategory(" General"), PropertyOrder(2),
    GlobalizedDescription("The path to the physical file on disk")]
    public string FilePath
    {
      get { return this.filePath; }
      set
      {
        if (filePath != value)
        {
          filePath = value;
          OnPropertiesUpdated(this, null);
        }
      }
    }

    [GlobalizedName("Is raw device"), GlobalizedCategory(" General"), PropertyOrder(3),
    GlobalizedDescription("This is a raw device")]
    public bool IsRaw
    {
      get { return this.isRaw; }
      set
      {
        if (isRaw != value)
        {
          isRaw = value;
          OnPropertiesUpdated(this, null);
        }
      }
    }

    [GlobalizedName("File size"), GlobalizedCategory(" General"), PropertyOrder(4),
     GlobalizedDescription("File size"), DefaultValue(8)]
    public float FileSize
    {
      get { return this.fileSize; }
      set
      {
        if (fileSize != value)
        {
          fileSize = value;
          this.FileSizeModified = true;
          // The reserve follows the size at one third, rounded by Convert.ToInt32: a size of 8
          // gives 2.67, which rounds to 3, and 10 gives 3. This goes through the ReserveSize
          // setter, so one size change can raise two update events, and the reserve unit is left
          // unchanged.
          ReserveSize = Convert.ToInt32(fileSize * 0.333333333);
          OnPropertiesUpdated(this, null);
        }
      }
    }

    [Browsable(false)]
    [DefaultValue(false)]
    public bool FileSizeModified { get; set; }

    [GlobalizedName("File Unit"), GlobalizedCategory(" General"), PropertyOrder(5),
    GlobalizedDescription("File Unit"), DefaultValue(FileUnitEnum.MB)]
    public FileUnitEnum FileUnit
    {
      get { return this.fileUnit; }
      set
      {
        if (fileUnit != value)
        {
          fileUnit = value;
          OnPropertiesUpdated(this, null);
        }
      }
    }

    [GlobalizedName("Reserve size"), GlobalizedCategory(" General"), PropertyOrder(6)
     , GlobalizedDescription("Reserve size"), DefaultValue(2)]
    public float ReserveSize
    {
      get { return this.reserveSize; }
      set
      {
        if (reserveSize != value)
        {
          reserveSize = value;
          OnPropertiesUpdated(this, null);
        }
      }
    }

    [GlobalizedName("Reserve unit"), GlobalizedCategory(" General"), PropertyOrder(7),
    GlobalizedDescription("Reserve unit"), DefaultValue(FileUnitEnum.MB)]
    public FileUnitEnum ReserveUnit
    {
      get { return this.reserveUnit; }
      set
      {
        if (reserveUnit != value)
        {
          reserveUnit = value;
          OnPropertiesUpdated(this, null);
        }
      }
    }

    [GlobalizedName("Is Read-only"), GlobalizedCategory(" General"), PropertyOrder(8),
    GlobalizedDescription("This is Read-only or Read-Write"), DefaultValue(false)]
    public bool IsReadOnly
    {
      get { return this.isReadOnly; }
      set
      {
        if (isReadOnly != value)
        {
          this.isReadOnly = value;
          this.IsReadOnlyModified = true;
          OnPropertiesUpdated(this, null);
        }
      }
    }

    [Browsable(false)]
    [DefaultValue(false)]
    public bool IsReadOnlyModified { get; set; }

    /// <summary>
    /// Returns false to filter a property out of the grid. For example, when editing an existing
    /// read-write, non-raw file, IsRaw, FilePath, ReserveSize and ReserveUnit are filtered out,
    /// while FileSize, FileUnit and IsReadOnly remain. A read-only file keeps only FileName, plus
    /// IsReadOnly when EditingInAlter is set.
    /// </summary>
    protected override bool PropertyFilter(PropertyDescriptor oProp)
    {
      switch (oProp.Name)
      {
        case "IsRaw":
        case "ReserveSize":
        case "FilePath":
          return !EditingInAlter && !IsReadOnly;
        case "FileSize":
        case "FileUnit":
          return !IsRaw && !IsReadOnly;
        case "ReserveUnit":
          return !IsRaw && !EditingInAlter && !IsReadOnly;
        case "IsReadOnly":
          return EditingInAlter;
        default:
          return true;
      }
    }

    /// <summary>
    /// To SQL String
    /// </summary>
    /// <returns></returns>
    public string ToSQLString()
    {
      // Single quotes are doubled so the path stays one SQL string literal; a null path formats as
      // empty quotes.
      string escapedPath = FilePath == null ? null : FilePath.Replace("'", "''");
      // Example: name f1, path C:\a.iq, 8 MB and 3 MB reserve give "f1 'C:\a.iq' SIZE 8 MB RESERVE
      // 3 MB". Numbers are formatted with the invariant culture.
      return string.Format(CultureInfo.InvariantCulture, "{0} '{1}' SIZE {2} {3} RESERVE {4} {5}", FileName, escapedPath, FileSize, FileUnit, ReserveSize, ReserveUnit
        );
    }

    public object Clone()
    {
      // Only the values go into the copy: isRaw, EditingInAlter, AddedInAlter and the Modified
      // flags all return to their defaults in the clone.
      return new DBSpaceFileProperties(this.DBSpaceName, this.fileName, this.filePath, this.fileSize, this.fileUnit,
        this.reserveSize, this.reserveUnit, this.isReadOnly);
    }

    /// <summary>
    /// check whether current the dbspace file is modified
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public override bool Equals(object obj)
    {
      if (obj is DBSpaceFileProperties)
      {
        DBSpaceFileProperties target = obj as DBSpaceFileProperties;
        // IsRaw, the alter flags and the Modified flags are not compared, so a clone equals its
        // source even though those differ.
        if (this.DBSpaceName == target.DBSpaceName && FileName == target.FileName && FilePath == target.FilePath && this.FileSize == target.FileSize &&
          this.FileUnit == target.FileUnit && ReserveSize == target.ReserveSize && this.ReserveUnit == target.ReserveUnit && this.IsReadOnly ==
          target.IsReadOnly)
          return true;
        return false;
      }
      else
        return false;
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

  }
}
