using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace Quest.Toad.SAP.Util
{
    public class ObjectSerializeHelper
    {
        /// <summary>
        /// Relation the object to a file
        /// </summary>
        /// <param name="fileName">the file name, can specify the folder path</param>
        /// <param name="seriObject">the object to relation</param>
        public static void SerializeToFile(string fileName, object seriObject)
        {
            FileStream fStream = null;
            try {
                int separatorIndex = fileName.LastIndexOf("\\");
                if (separatorIndex > 0)
                {
                    string folder = fileName.Substring(0, separatorIndex);
                    if (!System.IO.Directory.Exists(folder)) { System.IO.Directory.CreateDirectory(folder); }
                }
                if (File.Exists(fileName)) { File.Delete(fileName); }
                
                using ( fStream = new FileStream(fileName, FileMode.OpenOrCreate) ) {
                    IFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(fStream, seriObject);
                }
            } finally {
                // The using block has already disposed the stream, so this second Close adds
                // nothing.
                if ( fStream != null ) { fStream.Close(); }
            }
        }

        /// <summary>
        /// Generate object from a file
        /// </summary>
        /// <param name="fileName">the file name, can specify the folder path</param>
        /// <returns></returns>
        public static object DeserializeFromFile(string fileName)
        {
            FileStream fStream = null;
            try {
                if (!File.Exists(fileName)) { return null; }
                
                fStream = new FileStream(fileName, FileMode.Open);
                IFormatter formatter = new BinaryFormatter();
                object newObject = formatter.Deserialize(fStream);
                
                return newObject;
            } finally {
                if (fStream != null) { fStream.Close(); }
            }
        }
    }
}
