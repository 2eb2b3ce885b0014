/*
 * Turns a parameter value into an assembly-qualified type name plus a byte array written by that
 * type's FastSerialize serializer, so the value can travel as a serializable object. GetValue
 * rebuilds it with the serializer for the stored type name.
 */
namespace Quest.Toad.Db.ConnectionProxy
{
  [System.Serializable]
  public class FastSerializedParameterValue
  {
    private string type;
    private byte[] data;
    public FastSerializedParameterValue(object val)
    {
      if (val == null)
      {
        this.type = (string) null;
        this.data = (byte[]) null;
      }
      else
      {
        if (val is System.DBNull)
        {
          this.type = typeof (System.DBNull).AssemblyQualifiedName;
          return;
        }
        this.type = val.GetType().AssemblyQualifiedName;
        FastData.FastSerialize fastSerialize = FastData.FastSerialize.GetSerializer(val.GetType());
        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
          using (System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter((System.IO.Stream) memoryStream))
            fastSerialize.Serialize(binaryWriter, val);
          this.data = memoryStream.ToArray();
        }
      }
    }

    public object GetValue()
    {
      // The two fields encode three cases: both null means null, a type with no data means DBNull,
      // and both set means a serialized value.
      if (this.data == null)
        return this.type == null ? (object) null : (object) System.DBNull.Value;
      FastData.FastSerialize serializer = FastData.FastSerialize.GetSerializer(System.Type.GetType(this.type));
      using (System.IO.BinaryReader binaryReader = new System.IO.BinaryReader((System.IO.Stream) new System.IO.MemoryStream(this.data)))
        return serializer.Deserialize(binaryReader);
    }
  }
}
