/*
 * Wraps the two Devart parameter types behind IOraDataParameter. The generic base forwards the
 * standard IDbDataParameter members to the raw parameter. Each sealed subclass forwards the
 * Oracle-specific members to its own concrete type, since those members are reached through that
 * type rather than the shared interface. Cloning copies the raw parameter and wraps the copy, so a
 * clone never holds the same raw instance as its original. RawParameter is what the parameter
 * collection hands to the provider's own collection.
 */
using System.Data;
using Devart.Data.Oracle;

namespace Quest.Toad.Oracle.Proxy
{
	internal abstract class OraDataParameter<TParameter> :
		IOraDataParameter
		where TParameter : class, IDbDataParameter
	{
		// ReSharper disable once InconsistentNaming
		public TParameter RawParameter { get; private set; }

		protected OraDataParameter(TParameter rawParameter)
		{
			RawParameter = rawParameter;
		}

		public DbType DbType
		{
			get => RawParameter.DbType;
			set => RawParameter.DbType = value;
		}

		public ParameterDirection Direction
		{
			get => RawParameter.Direction;
			set => RawParameter.Direction = value;
		}

		/// <summary>
		/// The IDataParameter view of IsNullable goes to the abstract property, so both views read
		/// the subclass's raw parameter value.
		/// </summary>
		bool IDataParameter.IsNullable => IsNullable;
		public string ParameterName
		{
			get => RawParameter.ParameterName;
			set => RawParameter.ParameterName = value;
		}

		public string SourceColumn
		{
			get => RawParameter.SourceColumn;
			set => RawParameter.SourceColumn = value;
		}

		public DataRowVersion SourceVersion
		{
			get => RawParameter.SourceVersion;
			set => RawParameter.SourceVersion = value;
		}

		public object Value
		{
			get => RawParameter.Value;
			set => RawParameter.Value = value;
		}

		public byte Precision
		{
			get => RawParameter.Precision;
			set => RawParameter.Precision = value;
		}

		public byte Scale
		{
			get => RawParameter.Scale;
			set => RawParameter.Scale = value;
		}

		public int Size
		{
			get => RawParameter.Size;
			set => RawParameter.Size = value;
		}

		/// <summary>
		/// Abstract because each subclass reaches these members through its own concrete raw
		/// parameter type.
		/// </summary>
		public abstract string ObjectTypeName { get; set; }
		public abstract int ArrayLength { get; set; }
		public abstract bool SourceColumnNullMapping { get; set; }
		public abstract object OracleValue { get; set; }
		public abstract IOraDataParameter Clone();
		public abstract bool IsNullable { get; set; }
		public abstract OracleDbType OracleDbType { get; set; }
	}

	/// <summary>
	/// Wrapper for OracleParameter; every override forwards one-to-one to the raw parameter.
	/// </summary>
	internal sealed class OracleOraDataParameter
		: OraDataParameter<OracleParameter>
	{
		public OracleOraDataParameter(OracleParameter rawParameter) : base(rawParameter)
		{
		}

		/// <summary>
		/// Wraps the copy returned by OracleParameter.Clone, not the original raw parameter.
		/// </summary>
		private OracleOraDataParameter(OracleOraDataParameter origin) : base(origin.RawParameter.Clone())
		{
		}

		public override OracleDbType OracleDbType
		{
			get => RawParameter.OracleDbType;
			set => RawParameter.OracleDbType = value;
		}

		public override string ObjectTypeName
		{
			get => RawParameter.ObjectTypeName;
			set => RawParameter.ObjectTypeName = value;
		}

		public override IOraDataParameter Clone()
		{
			return new OracleOraDataParameter(this);
		}

		public override bool IsNullable
		{
			get => RawParameter.IsNullable;
			set => RawParameter.IsNullable = value;
		}

		public override int ArrayLength
		{
			get => RawParameter.ArrayLength;
			set => RawParameter.ArrayLength = value;
		}

		public override bool SourceColumnNullMapping
		{
			get => RawParameter.SourceColumnNullMapping;
			set => RawParameter.SourceColumnNullMapping = value;
		}

		public override object OracleValue
		{
			get => RawParameter.OracleValue;
			set => RawParameter.OracleValue = value;
		}
	}

	/// <summary>
	/// Wrapper for OracleProxyParameter; every override forwards one-to-one to the raw parameter.
	/// </summary>
	internal sealed class OracleProxyOraDataParameter
		: OraDataParameter<OracleProxyParameter>
	{
		public OracleProxyOraDataParameter(OracleProxyParameter rawParameter) : base(rawParameter)
		{
		}

		/// <summary>
		/// Builds the copy through the OracleProxyParameter constructor that takes another
		/// parameter.
		/// </summary>
		private OracleProxyOraDataParameter(OracleProxyOraDataParameter origin)
			: base(new OracleProxyParameter(origin.RawParameter))
		{ }

		public override OracleDbType OracleDbType
		{
			get => RawParameter.OracleDbType;
			set => RawParameter.OracleDbType = value;
		}

		public override string ObjectTypeName
		{
			get => RawParameter.ObjectTypeName;
			set => RawParameter.ObjectTypeName = value;
		}

		public override IOraDataParameter Clone()
		{
			return new OracleProxyOraDataParameter(this);
		}

		public override bool IsNullable
		{
			get => RawParameter.IsNullable;
			set => RawParameter.IsNullable = value;
		}

		public override int ArrayLength
		{
			get => RawParameter.ArrayLength;
			set => RawParameter.ArrayLength = value;
		}

		public override bool SourceColumnNullMapping
		{
			get => RawParameter.SourceColumnNullMapping;
			set => RawParameter.SourceColumnNullMapping = value;
		}

		public override object OracleValue
		{
			get => RawParameter.OracleValue;
			set => RawParameter.OracleValue = value;
		}
	}
}
