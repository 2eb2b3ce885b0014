/*
 * Provides a Dictionary that XmlSerializer can write and read as item elements, hex and lightening
 * helpers for System.Drawing colors, and a method that saves command-line arguments to a per-user
 * file with retries.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Drawing;
using System.Collections.Generic;

namespace Quest.Analytics.Utils
{
    [XmlRoot("dictionary")]
    public class SerializableDictionary<TKey, TValue>
        : Dictionary<TKey, TValue>, IXmlSerializable
    {

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // The nested serializers write each key and value with their own root element inside
            // the key and value wrappers.
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // Must be read before Read, which moves past the element. An empty <dictionary/>
            // leaves the dictionary unchanged.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();
            if (wasEmpty)
                return;

            // Each pass consumes the item, key and value start and end tags in that order, and
            // MoveToContent skips whitespace before the next check.
            while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
            {
                reader.ReadStartElement("item");

                reader.ReadStartElement("key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("value");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                // Entries are added to any existing ones, and a repeated key throws
                // ArgumentException.
                this.Add(key, value);

                reader.ReadEndElement();
                reader.MoveToContent();
            }
            reader.ReadEndElement();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // No root is written here; the serializer calling WriteXml supplies the enclosing
            // element.
            foreach (TKey key in this.Keys)
            {
                writer.WriteStartElement("item");

                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();

                writer.WriteStartElement("value");
                TValue value = this[key];
                valueSerializer.Serialize(writer, value);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }
    }

    public class ColorCodeConverter
    {
        static readonly char[] hexDigits = {
             '0', '1', '2', '3', '4', '5', '6', '7',
             '8', '9', 'A', 'B', 'C', 'D', 'E', 'F'};

        public static string ColorToHexString(Color color)
        {
            byte[] bytes = new byte[3];
            bytes[0] = color.R;
            bytes[1] = color.G;
            bytes[2] = color.B;
            // Each byte becomes two hex digits, high nibble first: R=255, G=128, B=0 gives
            // "#FF8000". Alpha is dropped.
            char[] chars = new char[bytes.Length * 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                int b = bytes[i];
                chars[i * 2] = hexDigits[b >> 4];
                chars[i * 2 + 1] = hexDigits[b & 0xF];
            }
            return "#" + new string(chars);
        }

        /// <summary>
        /// Get a lighter color of the base color based on the sized by passed by the option
        /// Note: Positive value of the option will lighten the color
        ///       Negative value of the option will darken the color
        /// </summary>
        /// <param name="BaseColor"></param>
        /// <param name="option"></param>
        /// <returns></returns>
        public static Color GetLighterColor(Color BaseColor, int option)
        {
            // Each channel is shifted by option and clamped to 0..255, so option 40 on (230, 100,
            // 10) gives (255, 140, 50). FromArgb with three values returns an opaque color.
            int Red = BaseColor.R + option;
            Red = Red > 255 ? 255 : Red;
            Red = Red < 0 ? 0 : Red;

            int Green = BaseColor.G + option;
            Green = Green > 255 ? 255 : Green;
            Green = Green < 0 ? 0 : Green;

            int Blue = BaseColor.B + option;
            Blue = Blue > 255 ? 255 : Blue;
            Blue = Blue < 0 ? 0 : Blue;

            return Color.FromArgb(Red, Green, Blue);
        }
    }

    public static class CommandLineArg
    {
        public static void UpdateCMDLineArgsFile(string[] args)
        {
            FileStream fStream = null;
            int retry = 0;
            // Makes up to three attempts, pausing 500 ms only when the IOException message says
            // the file is used by another process. Any other IOException ends the loop, and other
            // exception types propagate.
            while (retry < 3)
            {
                try
                {
                    string cmdArgsFile = WindowsUserDataEnvironment.GetCmdArgsFileDataPath();
                    // FileMode.Create truncates any existing file.
                    fStream = new FileStream(cmdArgsFile, FileMode.Create, FileAccess.ReadWrite);
                    String cmdline = String.Empty;
                    foreach (String arg in args)
                    {
                        // Each argument is preceded by a space, so {"-a", "b"} is written as " -a
                        // b".
                        cmdline = cmdline + " " + arg;
                    }
                    StreamWriter sw = new StreamWriter(fStream);
                    sw.Write(cmdline);
                    sw.Flush();
                    fStream.Close();
                    break;
                }
                catch (IOException ex)
                {
                    //Some other process latched the file for reading
                    if (ex.Message.Contains("used by another process"))
                    {
                        retry++;
                        System.Threading.Thread.Sleep(500);
                    }
                    else
                        break;
                }
                finally
                {
                    if (fStream != null)
                        fStream.Close();
                }
            }
        }
    }
}
