using System;

namespace Quest.Toad.Oracle.Proxy
{
	/// <summary>
	/// Class representing Point3D type.
	/// </summary>
	public class Point3D
	{

		/// <summary>
		/// represents an empty <see cref="Point3D"/>
		/// </summary>
		public static Point3D Empty = new Point3D(0, 0, 0);

		/// <summary>
		/// All coordinates default to 0.
		/// </summary>
		public Point3D()
		{
		}

		public Point3D(Decimal x, Decimal y, Decimal z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		#region Properties

		public Decimal X
		{
			get { return x; }
			set { x = value; }
		}

		public Decimal Y
		{
			get { return y; }
			set { y = value; }
		}

		public Decimal Z
		{
			get { return z; }
			set { z = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns a string
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return string.Format("SDO Point (X: {0}, Y: {1}, Z: {2})", X, Y, Z);
		}

		#endregion

		#region Members

		private Decimal x;
		private Decimal y;
		private Decimal z;

		#endregion
	}
}
