/*
 * Declares small option enums for yes/no, share-level and statement-generation choices, each
 * member tagged with GlobalizedName text. The explicit values put 0 on the first member of every
 * enum, so a default or uninitialized field reads as that member.
 */
using System;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Common
{
	public enum DefaultYesNoEnum
	{
		[GlobalizedName("Default")]
		Default = 0,

		[GlobalizedName("Yes")]
		Yes = 1,

		[GlobalizedName("No")]
		No = 2
	}
    
    public enum NoYesEnum
	{
		[GlobalizedName("No")]
		No = 0,

		[GlobalizedName("Yes")]
		Yes = 1
	}

    /// <summary>
    /// Yes is 0 here while NoYesEnum.Yes is 1, so casting a value from one enum to the other flips
    /// its answer.
    /// </summary>
    [Serializable]
    public enum YesNoEnum
	{
		[GlobalizedName("Yes")]
		Yes = 0,

		[GlobalizedName("No")]
		No = 1
	}

	public enum ShrLevelEnum
	{
		[GlobalizedName("Reference")]
		Reference = 0,

		[GlobalizedName("Change")]
		Change = 1,

		[GlobalizedName("None")]
		None = 2
	}
	
	public enum StatementGenerationEnum
	{
		[GlobalizedName("Individual Statements")]
		IndividualStatements = 0,

		[GlobalizedName("One Statement")]
		OneStatement = 1
	}
}
