/*
 * Extension helpers that read the value strings of nodes picked by an XPath expression, from
 * parse-tree items or from their XML form, optionally passing each through
 * CNSTextHelper.NameToModel; the XML forms read the "value" attribute.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using DorleRia.Schema.Common.Pl;
using Quest.QP5;

namespace DorleRia.Schema.DB2.DBModel
{
	public static class PiItemExt
	{
		public static IEnumerable<string> GetValues(this PiItem piItem, string xPathExpr)
		{
			return GetValues(piItem, xPathExpr, false);
		}

		public static IEnumerable<string> GetValues(this PiItem piItem, string xPathExpr, bool unquote)
		{
			var names = piItem.SelectItems(xPathExpr).OfType<PiItem>().Select(pi => pi.Value);
			if (unquote)
				names = names.Select(name => CNSTextHelper.NameToModel(name, false));
			return names;
		}

		public static IEnumerable<string> GetValues(this XElement piItem, string xPathExpr, bool unquote)
		{
			// Selection runs only when the result is enumerated, and a matched element without a
			// value attribute throws at that point.
			var names = piItem.XPathSelectElements(xPathExpr).Select(pi => GetValue(pi));
			if (unquote)
				names = names.Select(name => CNSTextHelper.NameToModel(name, false));
			return names;
		}

		public static string GetValue(this XElement piItem)
		{
			return piItem.Attribute("value").Value;
		}

	}
}
