/*
 * Declares DB2 object, constraint, tablespace, data-link and referential-action enums, all with
 * implicit values counted from 0 in declaration order. Only DB2ObjTypeEnum carries GlobalizedName
 * text.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.DB
{
	/// <summary>
	/// Unknown is 0, so an unset field reads as Unknown, and the later names get 3 to 6 (False 3,
	/// True 6). Inserting a member shifts the number of every member after it.
	/// </summary>
	public enum BoolOptionValues
	{
		Unknown,
		Yes,
		No,
		// names the DB2 plug-in uses
		False,
		Notset,
		Null,
		True,
	}

    public enum ConsType
    {
        PrimaryKey,
        ForeignKey,
        Unique,
        Check
    } 

	public enum DB2ObjTypeEnum
	{
		[GlobalizedName("Alias")]
		Alias,

		[GlobalizedName("Constraint")]
		Constraint,

		[GlobalizedName("Database")]
		Database,

		[GlobalizedName("Index")]
		Index,

		[GlobalizedName("Table")]
		Table,

		[GlobalizedName("Tablespace")]
		Tablespace
	}

	/// <summary>
	/// Same names as ConsType in a different order: DDLConstraint.PrimaryKey is 2 but
	/// ConsType.PrimaryKey is 0, so convert between them by name, not by casting the number.
	/// </summary>
	public enum DDLConstraint
	{
		Unique,
		Check,
		PrimaryKey,
		ForeignKey
	}

    public enum DataLinkFilePermissions
    {
        Unknown,
        ByFileSystem,
        ByDatabase,
        ByManager,
        BlockDirectUpdates
    }

    public enum DataLinkUnlinkAction
    {
        Unknown,
        RestoreFilePermissions,
        DeleteFile,
        // names the DB2 plug-in uses
        No,
    }

    public enum DeleteAction
    {
        None,
        Restrict,
        Cascade,
        SetToNull
    }

    public enum PeriodColTypeEnum
    {
        None,
        Begin,
        End
    }

    public enum TablespaceType
    {
        Simple,
        Segmented,
        Partitioned,
        LOB,
        Universal
    }

    public enum UpdateAction
    {
        None,
        Restrict
    }

}
