/*
 * Holds the fields of an Oracle SDO_GEOMETRY as decimals and decimal arrays. ReadGeometryObject
 * builds an instance from a Devart OracleObject. GetGType, GetDims and GetLrsDim decode digit
 * groups of SdoGType, and ToString formats every field. The copy constructor duplicates the arrays
 * and the point, while the five-argument constructor stores the references it is given.
 */
using System;

using Devart.Data.Oracle;

namespace Quest.Toad.Oracle.Proxy
{
	/// <summary>
	/// Object model for a geometry read from SDO_GEOMETRY; a default instance has empty arrays and
	/// a copy of Point3D.Empty.
	/// </summary>
	public class SdoGeometry
	{
		/// <summary>
		/// A zero-length array shared by every default instance, so none of them allocates its own.
		/// </summary>
		private static readonly decimal[] emptyDecimalArray = new decimal[0];

		private decimal sdoGType;
		private decimal sdoSrid;
		private decimal[] sdoElemInfo;
		private decimal[] sdoOrdinate;
		private Point3D sdoPoint;

		public SdoGeometry()
		{
			sdoGType = 0;
			sdoSrid = 0;
			sdoElemInfo = emptyDecimalArray;
			sdoOrdinate = emptyDecimalArray;
			// Copies the coordinates into a new Point3D, so changing this point does not change
			// the public static Point3D.Empty.
			sdoPoint = new Point3D(Point3D.Empty.X, Point3D.Empty.Y, Point3D.Empty.Z);
		}

		public SdoGeometry(SdoGeometry obj) : this()
		{
			// With a null obj, the instance keeps the defaults set by this().
			if (this != obj && obj != null)
			{
				sdoGType = obj.SdoGType;
				sdoSrid = obj.SdoSrid;
				sdoElemInfo = new decimal[obj.SdoElemInfo.Length];
				obj.SdoElemInfo.CopyTo(sdoElemInfo, 0);
				sdoOrdinate = new decimal[obj.SdoOrdinate.Length];
				obj.SdoOrdinate.CopyTo(sdoOrdinate, 0);
				sdoPoint = obj.SdoPoint != null
					? new Point3D(obj.SdoPoint.X, obj.SdoPoint.Y, obj.SdoPoint.Z)
					: null;
			}
		}

		/// <summary>
		/// No copy is made, so the arrays and point stay shared with the caller.
		/// </summary>
		public SdoGeometry(decimal gType, decimal srid, Point3D point, decimal[] elemInfo, decimal[] ordinate)
		{
			this.sdoGType = gType;
			this.sdoSrid = srid;
			this.sdoPoint = point;
			this.sdoElemInfo = elemInfo;
			this.sdoOrdinate = ordinate;
		}

		public decimal SdoGType
		{
			get { return sdoGType; }
			set { sdoGType = value; }
		}

		public decimal SdoSrid
		{
			get { return sdoSrid; }
			set { sdoSrid = value; }
		}

		public Point3D SdoPoint
		{
			get { return sdoPoint; }
			set { sdoPoint = value; }
		}

		public decimal[] SdoElemInfo
		{
			get { return sdoElemInfo; }
			set { sdoElemInfo = value; }
		}

		public decimal[] SdoOrdinate
		{
			get { return sdoOrdinate; }
			set { sdoOrdinate = value; }
		}

		public int GetGType()
		{
			// Example: for SdoGType 3302, 3302 % 100 gives 2.
			return (int)(sdoGType % 100);
		}

		public int GetDims()
		{
			// Decimal division keeps the fraction and the cast truncates it: 3302 / 1000 = 3.302
			// gives 3.
			return (int)(sdoGType / 1000);
		}

		public int GetLrsDim()
		{
			// Example: 3302 / 100 = 33.02 truncates to 33, and 33 % 10 gives 3.
			var lrsDim = (int)(sdoGType / 100);
			lrsDim %= 10;
			return lrsDim;
		}

		/// <summary>
		/// Returns the String representation for Geometry
		/// </summary>
		/// <returns>String containing SdoGType, SdoSrid, SdoPoint, SdoElemInfo and SdoOrdinate</returns>
		public override string ToString()
		{
			var ret = "SDO_GTYPE(" + Convert.ToString(sdoGType) + ")";
			ret += ", SDO_SRID(" + Convert.ToString(sdoSrid) + ")";
			if (sdoPoint != null)
			{
				ret += ", " + sdoPoint;
			}

			var elemInfo = string.Empty;
			if (SdoElemInfo.Length > 0)
			{
				elemInfo = ", SDO_ELEM_INFO(";
				foreach (var item in SdoElemInfo)
				{
					elemInfo += Convert.ToString(item) + ",";
				}

				// Removes the trailing comma left by the loop.
				elemInfo = elemInfo.TrimEnd(new char[] { ',' });
				elemInfo = elemInfo + ")";
				ret += elemInfo;
			}

			if (SdoOrdinate.Length > 0)
			{
				// The elemInfo variable is reused to build the ordinates text.
				elemInfo = ", SDO_ORDINATES(";
				foreach (var item in SdoOrdinate)
				{
					elemInfo += Convert.ToString(item) + ",";
				}

				elemInfo = elemInfo.TrimEnd(new char[] { ',' });
				elemInfo = elemInfo + ")";
				ret += elemInfo;
			}

			return ret;
		}

		public static SdoGeometry ReadGeometryObject(OracleObject obj)
		{
			// A null geometry returns a default instance, not null.
			if (obj.IsNull)
			{
				return new SdoGeometry();
			}

			Point3D sdoPoint;
			decimal[] sdoElemInfo;
			decimal[] sdoOrdinate;

			// The short-circuit keeps a DBNull SDO_POINT from reaching the OracleObject cast. A
			// missing point becomes null here, unlike the default constructor's zero point.
			if (obj["SDO_POINT"] == DBNull.Value || ((OracleObject)obj["SDO_POINT"]).IsNull)
			{
				sdoPoint = null;
			}
			else
			{
				var point = (OracleObject)obj["SDO_POINT"];
				// A null Z coordinate, as in two-dimensional points, is stored as 0.
				if (point.GetOracleValue("Z") != DBNull.Value)
				{
					sdoPoint = new Point3D((decimal)point["X"], (decimal)point["Y"], (decimal)point["Z"]);
				}
				else
				{
					sdoPoint = new Point3D((decimal)point["X"], (decimal)point["Y"], 0);
				}
			}

			if (obj["SDO_ELEM_INFO"] != DBNull.Value)
			{
				var data = (OracleArray)obj["SDO_ELEM_INFO"];
				sdoElemInfo = new decimal[data.Count];
				for (var i = 0; i < data.Count; i++)
				{
					sdoElemInfo[i] = (decimal)data[i];
				}
			}
			else
			{
				sdoElemInfo = new decimal[] { };
			}

			if (obj["SDO_ORDINATES"] != DBNull.Value)
			{
				var data = (OracleArray)obj["SDO_ORDINATES"];
				sdoOrdinate = new decimal[data.Count];
				for (var i = 0; i < data.Count; i++)
				{
					sdoOrdinate[i] = (decimal)data[i];
				}
			}
			else
			{
				sdoOrdinate = new decimal[] { };
			}

			// A null SDO_SRID becomes 0. SDO_GTYPE is cast directly, so a DBNull there throws
			// InvalidCastException.
			if (obj["SDO_SRID"] != DBNull.Value)
			{
				return new SdoGeometry((decimal)obj["SDO_GTYPE"], (decimal)obj["SDO_SRID"], sdoPoint, sdoElemInfo, sdoOrdinate);
			}

			return new SdoGeometry((decimal)obj["SDO_GTYPE"], 0, sdoPoint, sdoElemInfo, sdoOrdinate);
		}
	}
}
