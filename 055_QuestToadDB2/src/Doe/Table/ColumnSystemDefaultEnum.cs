/*
 * Column system-default choices. None 0 to CurrentMember 9 carry labels, and four unlabelled
 * members follow; Null (1) and NullString (11) are separate values.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.Table
{
	public enum ColumnSystemDefaultEnum : int
	{
		[GlobalizedNameAttribute( "None" )]
		None,

		[GlobalizedNameAttribute( "NULL" )]
		Null,

		[GlobalizedNameAttribute( "CURRENT USER" )]
		CurrentUser,

		[GlobalizedNameAttribute( "SESSION_USER" )]
		SessionUser,

		[GlobalizedNameAttribute( "SYSTEM_USER" )]
		SystemUser,

		[GlobalizedNameAttribute( "CURRENT SCHEMA" )]
		CurrentSchema,

		[GlobalizedNameAttribute( "CURRENT DATE" )]
		CurrentDate,

		[GlobalizedNameAttribute( "CURRENT TIME" )]
		CurrentTime,

		[GlobalizedNameAttribute( "CURRENT TIMESTAMP" )]
		CurrentTimestamp,

		/// <summary>
		/// CurrentMember is 9, the last labelled value. The appended members take 10 to 13, from
		/// EmptyString first to UserDefined last.
		/// </summary>
		[GlobalizedNameAttribute( "CURRENT MEMBER" )]
		CurrentMember,
		// names the DB2 plug-in uses
		EmptyString,
		NullString,
		RoutineDefault,
		UserDefined,
	}
}
