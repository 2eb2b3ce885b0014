/*
 * Describes regex-based value domains used in profiling, turns them into Regex objects, and
 * converts DatatypeTypes to and from display names. A ProfilingDomain either names a built-in
 * domain, for which a ready-made regex class is used, or carries its own pattern and options.
 * GetRegex builds the regex lazily and caches it until the pattern or options change.
 * CreateCombinedRegex merges several domains into one alternation, and binary serialization stores
 * the four settings by name but never the cached regex.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Text.RegularExpressions;
using Quest.Toad.Profiling.Domains.PreCompiledRegex;

namespace Quest.FastETL.Profiling {
	/// <summary>
	/// Methods for working with <c>DatatypeTypes</c>
	/// </summary>
	public static class DatatypeTypesExtension {
		/// <summary>
		/// Returns a human-readable name for the data type. The names are not localized.
		/// </summary>
		/// <param name="datatype">data type code</param>
		/// <returns>A human-readable name.</returns>
		public static string ToReadableString(DatatypeTypes datatype) {
			// Each Trim variant is labelled with a "Padded " prefix; any value not listed,
			// including the plain string type, falls back to "String".
			switch (datatype) {
				case DatatypeTypes.Date: return "Date Time";
				case DatatypeTypes.DateTrim: return "Padded Date Time";
				case DatatypeTypes.Integer: return "Integer";
				case DatatypeTypes.IntegerTrim: return "Padded Integer";
				case DatatypeTypes.UnsignedInteger: return "Unsigned Integer";
				case DatatypeTypes.UnsignedIntegerTrim: return "Padded Unsigned Integer";
				case DatatypeTypes.Double: return "Number";
				case DatatypeTypes.DoubleTrim: return "Padded Number";
				case DatatypeTypes.StringTrim: return "Padded String";
			}
			return "String";
		}

		/// <summary>
		/// Converts from a human-readable name to <c>DatatypeTypes</c>
		/// </summary>
		/// <param name="readableString">A name returned by ToReadableString</param>
		/// <returns>Matching <c>DatatypeTypes</c></returns>
		public static DatatypeTypes FromReadableString(string readableString) {
			// The trim value starts as Integer and becomes IntegerTrim after a "Padded " prefix;
			// it is then OR-ed onto whichever base type the remaining name selects.
			DatatypeTypes trim = DatatypeTypes.Integer;
			if (readableString.StartsWith("Padded ")) {
				// Seven characters is the length of "Padded ", so "Padded Number" leaves "Number".
				readableString = readableString.Substring(7);
				trim = DatatypeTypes.IntegerTrim;
			}
			switch (readableString) {
				case "Date Time": return DatatypeTypes.Date | trim;
				case "Number": return DatatypeTypes.Double | trim;
				case "Integer": return DatatypeTypes.Integer | trim;
				case "Unsigned Integer": return DatatypeTypes.UnsignedInteger | trim;
			}
			return DatatypeTypes.String | trim;
		}
	}

	/// <summary>
	/// Identifies a single regex domain validator.
	/// </summary>
	[Serializable]
	public class ProfilingDomain : ICloneable, ISerializable {
		#region Public Members
		/// <summary>
		/// Creates a new instance of this class.
		/// </summary>
		public ProfilingDomain() {
			// New instances default to capture group -1. The serialization constructor does not
			// chain to this one, so a stream lacking this entry leaves the group at 0.
			GroupByMatchGroup = -1;
		}

		/// <summary>Serialization constructor</summary>
		public ProfilingDomain(SerializationInfo info, StreamingContext context) {
			// Entries are matched by name, so their order does not matter and unknown names are
			// ignored; fields are set directly, which leaves the regex cache empty.
			foreach (SerializationEntry entry in info) {
				switch (entry.Name) {
					case "options": options = (RegexOptions)entry.Value; break;
					case "regExpPattern": regExpPattern = (string)entry.Value; break;
					case "groupByMatchGroup": GroupByMatchGroup = (int)entry.Value; break;
					case "domain": Domain = (string)entry.Value; break;
				}
			}
		}

		/// <summary>Serialization support</summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			info.AddValue("groupByMatchGroup", GroupByMatchGroup);
			info.AddValue("domain", Domain);
			info.AddValue("options", options);
			info.AddValue("regExpPattern", regExpPattern);
		}

		/// <summary>
		/// The human-readable domain name, if any
		/// </summary>
		public string Domain { get; set; }

		private RegexOptions options;
		/// <summary>
		/// The regex options to control how the regex is interpretted
		/// </summary>
		public RegexOptions Options {
			get {
				return options;
			}
			set {
				if (options != value) {
					options = value;
					regex = null; // clear cache
				}
			}
		}

		private string regExpPattern;
		/// <summary>
		/// The regular expression pattern to match
		/// </summary>
		public string RegExpPattern {
			get {
				return regExpPattern;
			}
			set {
				if (regExpPattern != value) {
					regExpPattern = value;
					regex = null; // clear cache
				}
			}
		}

		/// <summary>
		/// Which regex capture group to use to classify the input
		/// </summary>
		public int GroupByMatchGroup { get; set; }

		[NonSerialized]
		private Regex regex;
		
		/// <summary>
		/// Builds the regex
		/// </summary>
		/// <returns>A regex object defined by the filter</returns>
		public Regex GetRegex() {
			// The regex is built once and reused; setting Options or RegExpPattern to a different
			// value clears the cache, so the next call rebuilds it.
			if (regex == null) {
				regex = GetPrecompiledRegex(this);
			}
			return regex;
		}

		/// <summary>
		/// Make a copy of this filter.
		/// </summary>
		public ProfilingDomain Clone() {
			return new ProfilingDomain() {
				Domain = Domain,
				Options = Options,
				RegExpPattern = RegExpPattern,
				GroupByMatchGroup = GroupByMatchGroup,
			};
		}

		#endregion Public members

		private static Regex GetPrecompiledRegex(ProfilingDomain domain) {
            // A recognised Domain name returns the matching ready-made regex class and ignores
            // RegExpPattern and Options. Any other name, including null, compiles RegExpPattern
            // with the domain's options plus Compiled.
            switch (domain.Domain) {
				case "Email": return new Email();
				case "URL": return new URL();
				case "IP Address": return new IPAddress();
				case "US Phone Number": return new USPhoneNumber();
				case "US Zipcode": return new USZipcode();
				case "US Address": return new USAddress();
				case "US Company Name": return new USCompanyName();
				case "US States": return new USStates();
			}
			return new Regex(domain.RegExpPattern, domain.Options | RegexOptions.Compiled);
		}

		/// <summary>
		/// Creates a Regex from an array of profiling domains.
		/// </summary>
		/// <param name="domains">Domains to create regex from</param>
		/// <returns>A compiled regular expression</returns>
		public static Regex CreateCombinedRegex(ProfilingDomain[] domains) {
			// A single domain goes through the same ready-made-class lookup as GetRegex.
			if (domains.Length == 1) return GetPrecompiledRegex(domains[0]);

			StringBuilder pat = new StringBuilder();

			bool first = true;

			foreach (var domain in domains) {
				if (first) {
					first = false;
				} else {
					pat.Append("|");
				}
				string subp = domain.RegExpPattern;
				StringBuilder opt = new StringBuilder();
				// Only IgnoreCase, Singleline, Multiline and IgnorePatternWhitespace are carried
				// over as inline option letters; any other option set on a domain is dropped from
				// the combined regex.
				if ((domain.Options & RegexOptions.IgnoreCase) == RegexOptions.IgnoreCase)
					opt.Append("i");
				if ((domain.Options & RegexOptions.Singleline) == RegexOptions.Singleline)
					opt.Append("s");
				if ((domain.Options & RegexOptions.Multiline) == RegexOptions.Multiline)
					opt.Append("m");
				if ((domain.Options & RegexOptions.IgnorePatternWhitespace) == RegexOptions.IgnorePatternWhitespace)
					opt.Append("x");
				// Each pattern becomes a non-capturing group with its own inline options. For
				// example, "a+" with IgnoreCase and "\d+" with no options give "(?i:a+)|(?:\d+)".
				// Domain names are not consulted here.
				pat.AppendFormat("(?{0}:{1})", opt, subp);


			}

			// An empty array produces an empty pattern, which matches any input.
			return new Regex(pat.ToString(), RegexOptions.Compiled);
		}

		object ICloneable.Clone() {
			return Clone();
		}

		/// <summary>
		/// Comparison operator.
		/// </summary>
		public override bool Equals(object obj) {
			ProfilingDomain other = (ProfilingDomain)obj;
			// Equality covers the same four settings that are serialized; the cached regex is not
			// compared.
			return other.Domain == Domain && other.GroupByMatchGroup == GroupByMatchGroup && other.RegExpPattern == RegExpPattern && other.Options == Options;
		}

		/// <summary>
		/// Create a hash code for this filter
		/// </summary>
		public override int GetHashCode() {
			// Summing the hashes of the same four fields keeps equal instances on equal hash
			// codes.
			return (Domain == null ? 0 : Domain.GetHashCode()) + GroupByMatchGroup.GetHashCode() + (RegExpPattern == null ? 0 : RegExpPattern.GetHashCode()) + Options.GetHashCode();
		}
	}
}
