using System.Data;
using Devart.Data.Oracle;

namespace Quest.Toad.Oracle.Proxy
{
	/// <summary>
	/// Provides proxy and decorator support for the <see cref="OracleCommandBuilder"/>
	/// </summary>
	public interface IOraCommandBuilder
	{
		/// <summary>
		/// Gets or sets a value indicating how conflicts in the <see cref="OracleCommandBuilder.GetUpdateCommand"/> method are resolved.
		/// </summary>
		/// <remarks>
		/// See <see cref="OracleCommandBuilder.ConflictOption"/>
		/// </remarks>
		ConflictOption ConflictOption
		{
			// Every implementation, direct or proxied, must honour this setting for the update
			// command it generates, because it decides how the WHERE clause detects concurrent
			// changes.
			get;
			set;
		}
		/// <summary>
		/// Gets or sets a value indicating whether quotation marks are added to the statement returned by the GetInsertCommand, GetUpdateCommand, GetDeleteCommand methods.
		/// </summary>
		/// <remarks>See <see cref="OracleCommandBuilder.Quoted"/></remarks>
		bool Quoted
		{
			// Changing quoting alters the identifiers in every generated statement, so it should
			// be set before any of the Get...Command methods are called.
			get;
			set;
		}
		/// <summary>
		/// Gets or sets a value indicating whether to include all values in the WHERE clause.
		/// </summary>
		/// <remarks>See <see cref="OracleCommandBuilder.SetAllValues"/></remarks>
		bool SetAllValues
		{
			// This affects which columns the generated statements reference; set it before
			// requesting commands so both driver and proxy produce the same SQL.
			get;
			set;
		}
		/// <summary>
		/// Gets or sets a string used to generate dynamic Update statement.
		/// </summary>
		/// <remarks>
		/// See <see cref="OracleCommandBuilder.UpdatingFields"/>
		/// </remarks>
		string UpdatingFields
		{
			// When set, the generated update statement is built from this field list rather than
			// from all columns, so an empty or wrong list changes which columns are written.
			get;
			set;
		}
		/// <summary>
		/// Gets the automatically generated <see cref="IOraDbCommand"/> object required to perform insertions.
		/// </summary>
		/// <returns>The automatically generated <see cref="IOraDbCommand"/> object required to perform insertions</returns>
		/// <remarks>
		/// See <see cref="OracleCommandBuilder.GetInsertCommand()"/>
		/// </remarks>
		IOraDbCommand GetInsertCommand();
		/// <summary>
		/// Gets the automatically generated <see cref="IOraDbCommand"/> object required to perform insertions
		/// and sets the <paramref name="fields"/> of the resulting <see cref="IOraDbCommand"/> object to <paramref name="fields"/>. 
		/// If <paramref name="useColumnsForParameterNames"/> is true, generated <see cref="IOraDbCommand"/> object parameter names will match database column names.
		/// </summary>
		/// <param name="fields">An array of names of the fields being inserted.</param>
		/// <param name="useColumnsForParameterNames">
		/// If true, generated <see cref="IOraDbCommand"/> object parameter names will match database column names.
		/// </param>
		/// <returns>
		/// <para>
		/// The automatically generated <see cref="IOraDbCommand"/> object required to perform insertions,
		/// </para>
		/// <para>
		/// Only fields specified in <paramref name="fields"/> are inserted.
		/// </para>
		/// </returns>
		/// <remarks>
		/// See <see cref="OracleCommandBuilder.GetInsertCommand(string[], bool)"/>
		/// </remarks>
		IOraDbCommand GetInsertCommand(string[] fields, bool useColumnsForParameterNames);
		/// <summary>
		/// Gets the automatically generated <see cref="IOraDbCommand"/> object required to perform updates.
		/// </summary>
		/// <returns>The automatically generated <see cref="IOraDbCommand"/> object required to perform updates</returns>
		/// <remarks>
		/// See <see cref="OracleCommandBuilder.GetUpdateCommand()"/>
		/// </remarks>
		IOraDbCommand GetUpdateCommand();
		
		/// <summary>
		/// Gets the automatically generated <see cref="IOraDbCommand"/> object required to perform deletions.
		/// </summary>
		/// <returns>The automatically generated <see cref="IOraDbCommand"/> object required to perform deletions</returns>
		/// <remarks>
		/// See <see cref="OracleCommandBuilder.GetDeleteCommand()"/>
		/// </remarks>
		IOraDbCommand GetDeleteCommand();
	}
}
