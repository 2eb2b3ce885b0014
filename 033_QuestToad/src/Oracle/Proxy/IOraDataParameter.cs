using System;
using System.Data;
using Devart.Data.Oracle;

namespace Quest.Toad.Oracle.Proxy
{
	/// <summary>
	/// Represents a parameter of an <see cref="OracleCommand"/>
	/// </summary>
	/// <remarks>See : <see cref="OracleParameter"/></remarks>
	public interface IOraDataParameter : IDbDataParameter
	{
		
		/// <summary>
		/// Gets or sets the OracleDbType of the parameter
		/// <para>The <see cref="OracleDbType"/> defines the data type of a parameter.</para>
		/// </summary>
		OracleDbType OracleDbType
		{
			// Implementations must keep this in step with the base DbType, since both describe the
			// parameter's type.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the name of the object type in the database.
		/// </summary>
		/// <remarks>The ObjectTypeName specifies the type name of the custom object and is used in parameters of CLOB, BLOB, BFILE and user-defined types. You must qualify the object type name with its owner. Optionally, you can use double quotes to avoid case change.</remarks>
		String ObjectTypeName
		{
			// Must be owner-qualified; without double quotes the name may be case-changed before
			// lookup.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="IOraDataParameter"/> is nullable.
		/// </summary>
		/// <value><c>true</c> if nullable; otherwise, <c>false</c>.</value>
		/// <remarks>IsNullable indicates if an array of primitive values or an array of fixed-length type objects can contain null values.</remarks>
		bool IsNullable
		{
			// This refers to elements of array parameters, not to whether the scalar value itself
			// may be null.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the length of the array of Oracle object.
		/// </summary>
		/// <remarks>The ArrayLength is used to indicate that a parameter is a PL/SQL table and to set the length of the array.</remarks>
		Int32 ArrayLength
		{
			// A non-zero value marks the parameter as a PL/SQL table and fixes how many elements
			// are bound.
			get;
			set;
		}

		/// <summary>
		/// SourceColumnNullMapping indicates, that a parameter is mapped to the Null-value column of the DataSet, used to supply a parameter value.
		/// <para><c>true</c> = null value is mapped.</para>
		/// <para><c>false</c> = null value is not mapped. This value is default.</para>
		/// </summary>
		bool SourceColumnNullMapping
		{
			// Default is false; set true only when the parameter mirrors a DataSet column's null
			// flag.
			get;
			set;
		}

		/// <summary>
		/// OracleValue specifies this parameter's value in .NET Framework-supported form:
		/// </summary>
		/// <remarks>
		/// <para>ObjectValue is an alias for <see cref="IDbDataParameter.Value"/>.</para>
		/// </remarks>
		Object OracleValue
		{
			// An alias for Value, so setting either must be visible through the other in every
			// implementation.
			get;
			set;
		}

		/// <summary>
		/// Creates a new <see cref="IOraDataParameter"/> that is a copy of the current instance.
		/// </summary>
		/// <returns>A new <see cref="IOraDataParameter"/> that is a copy of this instance.</returns>
		/// <remarks>See : <see cref="OracleParameter.Clone()"/></remarks>
		IOraDataParameter Clone();
	}
}
