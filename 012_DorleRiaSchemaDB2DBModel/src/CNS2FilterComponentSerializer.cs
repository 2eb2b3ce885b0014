/*
 * Writes a filter component to a file as a Unicode header string followed by a BinaryFormatter
 * payload, and reads it back the same way. Save and Load must stay in step. Load skips the header
 * by reading one string with the same encoding, then deserializes from the same stream position
 * through a custom binder. After that it calls the component's post-load hook.
 */
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
	/// <summary>
	/// Provides serilization of CNS2FilterComponentBase instances
	/// </summary>
	public sealed class CNS2FilterComponentSerializer
	{
		#region public constants
		/// <summary>
		/// String that inserted in the beginning of filter files
		/// </summary>
		public const string FILTER_HEADER_STRING = "CNS Filter Object";
		#endregion	//public constants

		/// <summary>
		/// Serialize component to specified file
		/// </summary>
		/// <param name="file">file name for save</param>
		/// <param name="component">object for serialization</param>
		/// <param name="BeforeSerilization">action which executed before serialization</param>
		public void Save(string file, IFilterComponent component, System.Action BeforeSerilization)
		{
			System.IO.FileStream strm = null;
			System.IO.BinaryWriter wr = null;

			try
			{
				// FileMode.Create replaces any existing file, and FileShare.None keeps other
				// openers out until the stream is closed.
				strm = System.IO.File.Open(
					file,
					System.IO.FileMode.Create,
					System.IO.FileAccess.Write,
					System.IO.FileShare.None);

				wr = new System.IO.BinaryWriter(strm, System.Text.Encoding.Unicode);
				var b = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

				// BinaryWriter writes a 7-bit-encoded byte-length prefix and then the UTF-16 text,
				// so the 17-character header takes 1 + 34 = 35 bytes.
				wr.Write(FILTER_HEADER_STRING);

				// The callback runs after the header is written but before the payload, so any
				// state it changes is what gets serialized.
				BeforeSerilization();

				// The formatter writes to the underlying stream, so the payload directly follows
				// the header bytes.
				b.Serialize(strm, component);

			}
			finally
			{
				//Close files
				if (wr != null)
					wr.Close();

				if (strm != null)
					strm.Close();
			}
		}	//Save

		/// <summary>
		/// Deserializes file to component
		/// </summary>
		/// <param name="file">file name for load</param>
		/// <returns><see cref="IFilterComponent"/></returns>
		public IFilterComponent Load(string file)
		{
			System.IO.FileStream strm = null;
			System.IO.BinaryReader br = null;
			IFilterComponent component;

			try
			{
				strm = System.IO.File.Open(file,
											 System.IO.FileMode.Open,
											 System.IO.FileAccess.Read,
											 System.IO.FileShare.Read
							  );

				br = new System.IO.BinaryReader(strm, System.Text.Encoding.Unicode);
				var b = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

				//Retrieval of the object
				b.Binder = CNS2ModelDeserializationBinder.Instance;
				// The header is read with the same Unicode encoding Save used and then discarded
				// unchecked, which only moves the position to the payload.
				br.ReadString();

				// The cast throws InvalidCastException if the payload holds a type that does not
				// implement IFilterComponent.
				component = (IFilterComponent)b.Deserialize(strm);

				if (component != null)
				{
					component.AfterDeserilization();
				}
			}
			finally
			{
				if (br != null)
					br.Close();

				if (strm != null)
					strm.Close();
			}

			return component;
		}	//Load
	}	//CNS2FilterComponentSerializer
}	//DorleRia.Schema.DB2.DBModel
