using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace Quest.FastETL.Profiling {
	/// <summary>
	/// Describes the complete set of options for a profiling operation.
	/// </summary>
	[Serializable]
	public sealed class ProfilingOptions : ICloneable, ISerializable, IXmlSerializable {
		#region private members
		private int sampleSize;
		private ProfilingSampleType sampleType;
		private ProfilingOptionFlags profilingOption;
		private ProfilingDomain[] profilingDomains;
		private ProfilingColumnExclusions[] columnExclusions;
		private object sourceInformation;
		[NonSerialized]
		private Dictionary<string, ProfilingOptionFlags> columnCache;
		#endregion

		#region Object model
		/// <summary>
		/// Constructs profiling options
		/// </summary>
		public ProfilingOptions() {
			sampleSize = 1000;
			sampleType = ProfilingSampleType.TopRows;
		}


		/// <summary>Deserialization constructor</summary>
		public ProfilingOptions(SerializationInfo info, StreamingContext context) {
			foreach (SerializationEntry entry in info) {
				switch (entry.Name) {
					case "sampleSize": sampleSize = (int)entry.Value; break;
					case "sampleType": sampleType = (ProfilingSampleType)entry.Value; break;
					case "profilingOption": profilingOption = (ProfilingOptionFlags)entry.Value; break;
					case "profilingDomains": profilingDomains = (ProfilingDomain[])entry.Value; break;
					case "columnExclusions": columnExclusions = (ProfilingColumnExclusions[])entry.Value; break;
					case "sourceInformation": sourceInformation = entry.Value; break;
				}
			}
			UpdateColumnCache();
		}

		/// <summary>Serialization support</summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			info.AddValue("sampleSize", sampleSize);
			info.AddValue("sampleType", sampleType);
			info.AddValue("profilingOption", profilingOption);
			info.AddValue("profilingDomains", ProfilingDomains);
			info.AddValue("columnExclusions", columnExclusions);
			info.AddValue("sourceInformation", sourceInformation);
		}

		System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema() {
			return null;
		}

		void IXmlSerializable.ReadXml(XmlReader reader) {
			reader.MoveToContent();
			List<ProfilingDomain> domainList = new List<ProfilingDomain>();
			List<ProfilingColumnExclusions> excludeList = new List<ProfilingColumnExclusions>();
			while (!reader.EOF) {
				if (!reader.IsStartElement()) {
					reader.Read();
					continue;
				}
				switch (reader.Name) {
					case "SampleSize":
						sampleSize = int.Parse(reader.ReadElementString(), CultureInfo.InvariantCulture);
						break;
					case "SampleType":
						sampleType = (ProfilingSampleType)Enum.Parse(typeof(ProfilingSampleType), reader.ReadElementString());
						break;
					case "ProfilingDomain": {
						XmlSerializer ser = new XmlSerializer(typeof(ProfilingDomain));
						domainList.Add((ProfilingDomain)ser.Deserialize(reader));
					}
						break;
					case "ProfilingColumnExclusions": {
						XmlSerializer ser = new XmlSerializer(typeof(ProfilingColumnExclusions));
						excludeList.Add((ProfilingColumnExclusions)ser.Deserialize(reader));
						break;
					}
					case "ProfilingOption":
						profilingOption = (ProfilingOptionFlags)Enum.Parse(typeof(ProfilingOptionFlags), reader.ReadElementString());
						break;
					case "SourceInformation": {
						reader.MoveToContent();
						string assem = reader.GetAttribute("Type");
						Type type;
						try {
							type = Type.GetType(assem);
						} catch (Exception) {
							int ixv = assem.IndexOf(", Version=");
							if (ixv < 0) throw;
							type = Type.GetType(assem.Substring(0, ixv));
						}
						// Only the program's own source types are read back.
						if (type == null || type.Namespace == null || !type.Namespace.StartsWith("Quest.", StringComparison.Ordinal))
							throw new XmlException("Unexpected source information type: " + assem);
						var ser = new XmlSerializer(type);
						reader.Read();
						sourceInformation = ser.Deserialize(reader);
					}
						break;
					default:
						reader.Read();
						break;
				}
			}
			if (domainList.Count > 0) {
				profilingDomains = domainList.ToArray();
			}
			if (excludeList.Count > 0) {
				columnExclusions = excludeList.ToArray();
				UpdateColumnCache();
			}
		}

		void IXmlSerializable.WriteXml(XmlWriter writer) {
			writer.WriteElementString("SampleSize", sampleSize.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("SampleType", sampleType.ToString());
			writer.WriteElementString("ProfilingOption", profilingOption.ToString());
			if (columnExclusions != null) {
				XmlSerializer ser = new XmlSerializer(typeof(ProfilingColumnExclusions));
				foreach (var col in columnExclusions) {
					ser.Serialize(writer, col);
				}
			}
			if (profilingDomains != null) {
				XmlSerializer ser = new XmlSerializer(typeof(ProfilingDomain));
				foreach (var col in profilingDomains) {
					ser.Serialize(writer, col);
				}
			}
			if (sourceInformation != null) {
				writer.WriteStartElement("SourceInformation");
				writer.WriteAttributeString("Type", sourceInformation.GetType().AssemblyQualifiedName);
				XmlSerializer ser = new XmlSerializer(sourceInformation.GetType());
				ser.Serialize(writer, sourceInformation);
				writer.WriteEndElement();
			}
		}

		private void UpdateColumnCache() {
			if (columnExclusions == null || columnExclusions.Length == 0) {
				columnCache = null;
				return;
			}
			columnCache = new Dictionary<string, ProfilingOptionFlags>();
			foreach (var col in columnExclusions) {
				columnCache[col.ColumnName] = col.ExcludedFlags;
			}
		}

		/// <summary>
		/// Compute options flags assigned to a given column
		/// </summary>
		public ProfilingOptionFlags ColumnOptions(string columnName) {
			ProfilingOptionFlags flags = profilingOption | ProfilingOptionFlags.Basic;
			ProfilingOptionFlags specificFlags;
			if (columnCache != null && columnCache.TryGetValue(columnName, out specificFlags)) {
				flags &= ~specificFlags;
			}
			return flags;
		}

		/// <summary>
		/// Compute options flags assigned to a given column
		/// </summary>
		public ProfilingOptionFlags ColumnOptions(IColumnProfilerResult result) {
			return ColumnOptions(result.ColumnName);
		}

		/// <summary>
		/// Determines whether a column must be calculated to satisfy flags.
		/// </summary>
		public bool ColumnHasFlag(string columnName, ProfilingOptionFlags flags) {
			return (ColumnOptions(columnName) & flags) == flags;
		}

		/// <summary>
		/// Determines whether a column must be calculated to satisfy flags.
		/// </summary>
		public bool ColumnHasFlag(IColumnProfilerResult result, ProfilingOptionFlags flags) {
			return ColumnHasFlag(result.ColumnName, flags);
		}

		/// <summary>
		/// Sample size
		/// </summary>
		public int SampleSize {
			get { return sampleSize; }
			set { sampleSize = value; }
		}
		/// <summary>
		/// Method of sampling data on input
		/// </summary>
		public ProfilingSampleType SampleType {
			get { return sampleType; }
			set { sampleType = value; }
		}
		/// <summary>
		/// Features to apply for each column profiled.
		/// </summary>
		public ProfilingOptionFlags ProfilingOption {
			get {
				return profilingOption;
			}
			set {
				profilingOption = value;
			}
		}
		/// <summary>
		/// A data object describing the source information only accessible to producer/consumer.
		/// </summary>
		public object SourceInformation {
			get {
				return sourceInformation;
			}
			set {
				sourceInformation = value;
			}
		}
		/// <summary>
		/// Flags features to exclude when profiling a specific column
		/// </summary>
		public ProfilingColumnExclusions[] ColumnExclusions {
			get {
				return columnExclusions;
			}
			set {
				columnExclusions = value;
				UpdateColumnCache();
			}
		}
		/// <summary>
		/// Flags domain regexes to apply when profiling a specific column
		/// </summary>
		public ProfilingDomain[] ProfilingDomains {
			get {
				return profilingDomains;
			}
			set {
				profilingDomains = value;
			}
		}

		/// <summary>
		/// Creates a copy of these options.
		/// </summary>
		public ProfilingOptions Clone() {
			ProfilingOptions cp = new ProfilingOptions() {
				SampleType = SampleType,
				SampleSize = SampleSize,
				ProfilingOption = ProfilingOption,
			};

			if (columnExclusions != null) {
				var excl = new ProfilingColumnExclusions[columnExclusions.Length];
				for (int i = 0; i < columnExclusions.Length; i++) {
					excl[i] = new ProfilingColumnExclusions(columnExclusions[i].ColumnName, columnExclusions[i].ExcludedFlags);
				}
				cp.ColumnExclusions = excl;
			}
			if (ProfilingDomains != null) {
				cp.ProfilingDomains = new ProfilingDomain[ProfilingDomains.Length];
				for (int i = 0; i < profilingDomains.Length; i++) {
					cp.ProfilingDomains[i] = ProfilingDomains[i].Clone();
				}
			}
			ICloneable si = sourceInformation as ICloneable;
			if (si != null) {
				cp.sourceInformation = si.Clone();
			} else {
				cp.sourceInformation = sourceInformation;
			}
			return cp;
		}

		object ICloneable.Clone() {
			return Clone();
		}
		#endregion

		/// <summary>
		/// Adds a column exclusion to the options
		/// </summary>
		/// <param name="columnName">Name of the column</param>
		/// <param name="distinctOptions">Features to exclude</param>
		public void AddColumnExclusion(string columnName, ProfilingOptionFlags distinctOptions) {
			ProfilingOptionFlags flags;
			if (columnCache != null && columnCache.TryGetValue(columnName, out flags)) {
				foreach (var column in columnExclusions) {
					if (column.ColumnName == columnName) {
						column.ExcludedFlags |= distinctOptions;
						UpdateColumnCache();
						return;
					}
				}
				throw new Exception("Internal Error");
			}
			if (columnExclusions != null) {
				Array.Resize(ref columnExclusions, columnExclusions.Length + 1);
			} else {
				columnExclusions = new ProfilingColumnExclusions[1];
			}
			columnExclusions[columnExclusions.Length - 1] = new ProfilingColumnExclusions(columnName, distinctOptions);
			UpdateColumnCache();
		}

		/// <summary>Convert profiling options to XML string form</summary>
		/// <param name="options">Profiling options</param>
		/// <returns>XML string form of options</returns>
		public static string ToXml(ProfilingOptions options) {
			XmlSerializer ser = new XmlSerializer(typeof(ProfilingOptions));
			StringWriter writer = new StringWriter();
			ser.Serialize(writer, options);
			return writer.ToString();
		}

		/// <summary>
		/// Regenerate profiling options object from XML string form
		/// </summary>
		/// <param name="xml">An XML string in the format created by ToXml</param>
		/// <returns>A Profiling  options object</returns>
		public static ProfilingOptions FromXml(string xml) {
			var reader = new StringReader(xml);
			var ser = new XmlSerializer(typeof(ProfilingOptions));
			return (ProfilingOptions)ser.Deserialize(reader);
		}

		/// <summary>
		/// Provides a user-readable summary of what the profiler does.
		/// </summary>
		/// <returns></returns>
		public string GetSummary() {
			switch (SampleType) {
				case ProfilingSampleType.TopRows:
					return string.Format("Sample first {0} rows.", SampleSize);
				case ProfilingSampleType.RandomSample:
					return string.Format("Random sample {0}% rows.", SampleSize);
			}
			return "Profile all rows.";
		}
	}
}
