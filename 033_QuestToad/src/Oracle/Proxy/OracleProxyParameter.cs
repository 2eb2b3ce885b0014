/*
 * Mirrors a Devart OracleParameter through the ProxyConnectionParameter base. Ordinary properties
 * are read and written by name with GetProperty and SetProperty. OracleValue goes through
 * Toad64Client.Instance.Invoke, which runs the private Actual* handlers against the object from
 * GetActualParameter and moves the value wrapped in FastSerializedParameterValue. The two implicit
 * operators copy the same twelve properties in each direction between a plain OracleParameter and
 * a proxy; ObjectTypeName is not among them and is carried only by CopyParameter.
 */
using Devart.Data.Oracle;
using System;
using System.Data;
using Quest.Toad.Db.ConnectionProxy;

namespace Quest.Toad.Oracle.Proxy
{
	[Serializable]
	public class OracleProxyParameter : ProxyConnectionParameter, ICloneable
	{

		/// <summary>
		/// Builds a new standalone OracleParameter by reading each property from p, so a null p
		/// throws NullReferenceException.
		/// </summary>
		public static implicit operator OracleParameter(OracleProxyParameter p)
		{
			var newParam = new OracleParameter
			{
				ParameterName = p.ParameterName,
				DbType = p.DbType,
				OracleDbType = p.OracleDbType,
				Size = p.Size,
				Direction =  p.Direction,
				IsNullable = p.IsNullable,
				Precision = p.Precision,
				Scale = p.Scale,
				ArrayLength = p.ArrayLength,
				SourceColumn = p.SourceColumn,
				SourceVersion = p.SourceVersion,
				Value = p.Value
			};
			return newParam;
		}

		public static implicit operator OracleProxyParameter(OracleParameter p)
		{
			var newParam = new OracleProxyParameter()
			{
				ParameterName = p.ParameterName,
				DbType = p.DbType,
				OracleDbType = p.OracleDbType,
				Size = p.Size,
				Direction = p.Direction,
				IsNullable = p.IsNullable,
				Precision = p.Precision,
				Scale = p.Scale,
				ArrayLength = p.ArrayLength,
				SourceColumn = p.SourceColumn,
				SourceVersion = p.SourceVersion,
				Value = p.Value
			};
			return newParam;
		}

		public OracleProxyParameter(int objectId) : base(objectId)
		{
		}

		public OracleProxyParameter() : base(typeof(OracleParameter).AssemblyQualifiedName)
		{
		}

		public OracleProxyParameter(OracleProxyParameter copy) : base(copy)
		{
		}

		/// <summary>
		/// Both arguments are cast to OracleParameter after the base copy, so any other
		/// IDbDataParameter type throws InvalidCastException; Value is assigned again here after
		/// the Oracle-specific type fields have been set.
		/// </summary>
		protected override void CopyParameter(IDbDataParameter parameter, IDbDataParameter originalParameter)
		{
			base.CopyParameter(parameter, originalParameter);
			var destParameter = (OracleParameter)parameter;
			var sourceParameter = (OracleParameter)originalParameter;
			destParameter.ArrayLength = sourceParameter.ArrayLength;
			destParameter.IsNullable = sourceParameter.IsNullable;
			destParameter.ObjectTypeName = sourceParameter.ObjectTypeName;
			destParameter.OracleDbType = sourceParameter.OracleDbType;
			destParameter.SourceColumnNullMapping = sourceParameter.SourceColumnNullMapping;
			destParameter.Value = sourceParameter.Value;
		}

		public OracleDbType OracleDbType
		{
			// The boxed result is unboxed straight to OracleDbType, so the stored property must
			// hold that enum type.
			get { return (OracleDbType) GetProperty("OracleDbType"); }
			set { SetProperty("OracleDbType", value); }
		}

		public object OracleValue
		{
			get
			{
				// The handler wraps OracleValue in FastSerializedParameterValue, and GetValue
				// unwraps it on this side.
				var value = (FastSerializedParameterValue)Toad64Client.Instance.Invoke( new ProxyConnection.EmptyCallHandler( ActualGetOracleValue), null);
				return value.GetValue();
			}
			set
			{
				// The outer array is the argument list for the handler, and the inner array
				// becomes its parameters argument, whose element 0 ActualSetOracleValue reads as
				// the wrapper.
				Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(ActualSetOracleValue), new object[] { new object[] { new FastSerializedParameterValue(value) } });
			}
		}

		public int ArrayLength
		{
			get { return (int) GetProperty("ArrayLength"); }
			set { SetProperty("ArrayLength", value); }
		}

		public string ObjectTypeName
		{
			get { return (string) GetProperty("ObjectTypeName"); }
			set { SetProperty("ObjectTypeName", value); }
		}

		private object ActualGetOracleValue()
		{
			var param = (OracleParameter)GetActualParameter();
			return new FastSerializedParameterValue(param.OracleValue);
		}

		private object ActualSetOracleValue(object[] parameters)
		{
			var param = (OracleParameter)GetActualParameter();
			param.OracleValue = ((FastSerializedParameterValue)parameters[0]).GetValue();
			return null;
		}


		/// <summary>
		/// Delegates to the copy constructor, so what is copied is decided by the base class copy
		/// constructor.
		/// </summary>
		public object Clone()
		{
			return new OracleProxyParameter(this);
		}

	}
}
