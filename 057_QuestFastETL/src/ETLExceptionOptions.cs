/*
 * Holds the settings that decide how an ETL run deals with bad values: whether exception rows are
 * exported, the folder they go to, and which number, date and text values replace values that
 * fail. The same five properties travel through three paths: binary serialization through
 * GetObjectData and the matching constructor, XML through WriteXml and ReadXml (driven by ToXml
 * and FromXml via XmlSerializer), and Clone. A new setting must therefore be added to each path,
 * using the same key or element name.
 */
namespace Quest.FastETL
{
    using Quest.FastData;
    using Quest.FastETL.Steps;
    using System;
    using System.Collections.Concurrent;
    using System.Runtime.Serialization;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <summary>
    /// Serializable together with ISerializable means the runtime uses GetObjectData and the
    /// SerializationInfo constructor rather than copying fields itself.
    /// </summary>
    [Serializable]
    public class ETLExceptionOptions : ISerializable, IXmlSerializable, ICloneable
    {
        /// <summary>
        /// After construction no substitute is null: export is on, output goes to the user's
        /// Personal folder, the number default is 0, the date default is DateTime.MinValue and the
        /// text default is empty.
        /// </summary>
        public ETLExceptionOptions()
        {
            this.ExportExceptionOutput = true;
            this.OutputFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            this.NumberErrorDefault = 0M;
            this.DateTimeErrorDefault = DateTime.MinValue;
            this.TextErrorDefault = string.Empty;
        }

        /// <summary>
        /// The runtime calls this constructor when deserializing; it reads the keys written by
        /// GetObjectData, so key names in both places must stay identical.
        /// </summary>
        public ETLExceptionOptions(SerializationInfo sinfo, StreamingContext sc)
        {
            this.OutputFolder = sinfo.GetString("OutputFolder");
            this.ExportExceptionOutput = sinfo.GetBoolean("ExportExceptionOutput");
            object numberErrorDefault = sinfo.GetValue("NumberErrorDefault", typeof(decimal));
            if (numberErrorDefault == null)
            {
                this.NumberErrorDefault = null;
            }
            else
            {
                this.NumberErrorDefault = (decimal?) numberErrorDefault;
            }
            object dateTimeErrorDefault = sinfo.GetValue("DateTimeErrorDefault", typeof(DateTime?));
            if (dateTimeErrorDefault == null)
            {
                this.DateTimeErrorDefault = null;
            }
            else
            {
                this.DateTimeErrorDefault = (DateTime?) dateTimeErrorDefault;
            }
            this.TextErrorDefault = sinfo.GetString("TextErrorDefault");
        }

        public bool ExportExceptionOutput { get; set; }

        public string OutputFolder { get; set; }

        public Decimal? NumberErrorDefault { get; set; }

        public DateTime? DateTimeErrorDefault { get; set; }

        public string TextErrorDefault { get; set; }

        /// <summary>
        /// A nullable property without a value is stored as null, and the deserializing constructor
        /// turns that null back into an empty nullable.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ExportExceptionOutput", this.ExportExceptionOutput);
            info.AddValue("OutputFolder", this.OutputFolder);
            info.AddValue("NumberErrorDefault", this.NumberErrorDefault);
            info.AddValue("DateTimeErrorDefault", this.DateTimeErrorDefault);
            info.AddValue("TextErrorDefault", this.TextErrorDefault);
        }

        /// <summary>
        /// Returning null is the usual IXmlSerializable answer; the XML format is defined only by
        /// ReadXml and WriteXml.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads child elements by name, in any order, until the reader reaches end of file.
        /// XmlSerializer creates the object with the default constructor first, so an element that
        /// is absent keeps its default value.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            while (!reader.EOF)
            {
                // End tags, text and whitespace are stepped over one node at a time.
                if (!reader.IsStartElement())
                {
                    reader.Read();
                }
                else
                {
                    switch (reader.Name)
                    {
                        case "ExportExceptionOutput":
                            this.ExportExceptionOutput = bool.Parse(reader.ReadElementString());
                            break;

                        case "NumberErrorDefault":
                        {
                            string s = reader.ReadElementString();
                            // An empty element means no value, which matches what WriteXml emits
                            // for a null number. The number is parsed with the invariant culture,
                            // so '12.5' reads the same on any machine.
                            if (string.IsNullOrEmpty(s))
                            {
                                this.NumberErrorDefault = null;
                                break;
                            }
                            this.NumberErrorDefault = new Decimal?(Decimal.Parse(s, System.Globalization.CultureInfo.InvariantCulture));
                            break;
                        }
                        case "OutputFolder":
                            this.OutputFolder = reader.ReadElementString();
                            break;

                        case "DateTimeErrorDefault":
                        {
                            string dateText = reader.ReadElementString();
                            // Empty text gives null; any other text is parsed with the current
                            // culture.
                            if (string.IsNullOrEmpty(dateText))
                            {
                                this.DateTimeErrorDefault = null;
                                break;
                            }
                            this.DateTimeErrorDefault = new DateTime?(DateTime.Parse(dateText));
                            break;
                        }
                        case "TextErrorDefault":
                        {
                            // Empty text becomes null here rather than an empty string.
                            string defaultText = reader.ReadElementString();
                            if (string.IsNullOrEmpty(defaultText))
                            {
                                this.TextErrorDefault = null;
                            }
                            else
                            {
                                this.TextErrorDefault = defaultText;
                            }
                            break;
                        }
                        // Read does not skip an unknown element as a whole. It moves into the
                        // element, and the children are then matched by name like any other
                        // element.
                        default:
                            reader.Read();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the five values as sibling elements inside the element the caller has opened. The
        /// number uses the invariant culture and an empty element for null; the date uses the
        /// nullable's ToString, which is empty when there is no value.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementString("ExportExceptionOutput", this.ExportExceptionOutput.ToString());
            writer.WriteElementString("OutputFolder", this.OutputFolder.ToString());
            writer.WriteElementString("NumberErrorDefault", this.NumberErrorDefault.HasValue ? this.NumberErrorDefault.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) : string.Empty);
            writer.WriteElementString("DateTimeErrorDefault", this.DateTimeErrorDefault.ToString());
            writer.WriteElementString("TextErrorDefault", this.TextErrorDefault);
        }

        /// <summary>
        /// XmlSerializer wraps the WriteXml output in a root element named after the class; FromXml
        /// reverses this through ReadXml.
        /// </summary>
        public static string ToXml(ETLExceptionOptions options)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ETLExceptionOptions));
            System.IO.StringWriter writer = new System.IO.StringWriter();
            serializer.Serialize((System.IO.TextWriter)writer, options);
            return writer.ToString();
        }

        public static ETLExceptionOptions FromXml(string xml)
        {
            System.IO.StringReader reader = new System.IO.StringReader(xml);
            XmlSerializer serializer = new XmlSerializer(typeof(ETLExceptionOptions));
            return (ETLExceptionOptions)serializer.Deserialize(reader);
        }

        /// <summary>
        /// This explicit ICloneable member lets callers that hold only the interface still get the
        /// typed copy.
        /// </summary>
        object ICloneable.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// Copies the properties one by one. Each is a string, a bool or a nullable value, so the
        /// copy shares nothing mutable with the original.
        /// </summary>
        public ETLExceptionOptions Clone()
        {
            ETLExceptionOptions options = new ETLExceptionOptions();
            options.ExportExceptionOutput = this.ExportExceptionOutput;
            options.OutputFolder = this.OutputFolder;
            options.NumberErrorDefault = this.NumberErrorDefault;
            options.DateTimeErrorDefault = this.DateTimeErrorDefault;
            options.TextErrorDefault = this.TextErrorDefault;
            return options;
        }
    }
}
