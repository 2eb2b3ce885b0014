/*
 * Runs PowerShell commands that wrap a cmdlet's output in ConvertTo-XML and print the XML, then
 * flattens that XML into a list of dictionaries mapping property names to text. Each public method
 * builds a command line, calls SystemUtils.RunExternFile and passes the output to ParseOutput.
 * Each catches every exception and returns whatever it holds at that point, which is usually an
 * empty value, so a failure looks like no data. Values placed inside single-quoted PowerShell
 * strings go through EscapeQuoted first.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Quest.Reactive.Utils
{
    public static class PowerShellHelper
    {
        private static readonly string C_PowerShell = "PowerShell.exe";
        public static List<Dictionary<string, string>> RunGetCimInstance(string className, string selectList)
        {
            // Doubled braces are literal braces for string.Format. className and selectList are
            // inserted as given, for example "Win32_Processor" and "Name, NumberOfCores". The
            // embedded \n separates the two PowerShell statements.
            string args = string.Format("-Command \"& {{$xml = ConvertTo-XML -InputObject(Get-CimInstance -ClassName {0} | Select-Object -Property {1} ) \n $xml.InnerXML }}\"",
                                        className, selectList);
            List<Dictionary<string, string>> results = new List<Dictionary<string, string>>();
            try
            {
                // results is replaced only after parsing succeeds, so any failure leaves the empty
                // list.
                results = ParseOutput(SystemUtils.RunExternFile(C_PowerShell, args));
            }
            catch( Exception)
            {
                
            }
            return results;
        }

        public static List<Dictionary<string, string>> RunGetCimInstance(string className)
        {
            // This overload uses Get-WmiObject without Select-Object, so every property of each
            // instance comes back.
            string args = string.Format("-Command \"& {{$xml = ConvertTo-XML -InputObject(Get-WmiObject -Class {0}) \n $xml.InnerXML }}\"", className);
            List<Dictionary<string, string>> results = new List<Dictionary<string, string>>();

            try
            {
                results = ParseOutput(SystemUtils.RunExternFile(C_PowerShell, args));
            }
            catch (Exception)
            {

            }
            return results;
        }

        public static List<string> GetRegistrySubKeys( string key)
        {
            // Trailing * and \ are removed, and then exactly one \* is appended, so "K", "K\" and
            // "K\*" all list the children of K.
            key = key.TrimEnd('*');
            key = key.TrimEnd('\\');
            string args = string.Format("-Command \"& {{$xml = ConvertTo-XML -InputObject(Get-Item -Path '{0}\\*' | Select-Object -Property Name)\n $xml.InnerXML }}\"", EscapeQuoted(key));
            List<string> subKeys = new List<string>();
            try
            {
                List<Dictionary<string, string>> rtnValues = ParseOutput(SystemUtils.RunExternFile(C_PowerShell, args));
                foreach (Dictionary<string, string> subkeyProperties in rtnValues)
                {
                    // Keeps the last backslash-separated segment of the full key name, so "A\B\v4"
                    // gives "v4". A missing Name property throws, the catch below handles it, and
                    // the sub-keys gathered so far are returned.
                    var points = subkeyProperties["Name"].Split('\\');
                    if (points.Length >= 1)
                    {
                        subKeys.Add(points[points.Length - 1]);
                    }
                }
            }
            catch(Exception )
            {

            }
            return subKeys;
        }

        public static string GetPerformanceCount(string counterName)
        {
            // Backslashes split the path and empty pieces are dropped. "\a\b" gives two parts, and
            // "\\m\a\b" gives three parts that are rebuilt with a single leading backslash as
            // '\m\a\b'.
            string[] counter = counterName.Split("\\".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (counter.Length < 2)
            {
                return string.Empty;
            }
            string args = string.Empty;
            if (counter.Length == 3)
            {
                args = string.Format("-Command \"& {{$xml = ConvertTo-XML -InputObject(Get-Counter -Counter '\\{0}\\{1}\\{2}' )\n $xml.InnerXML }}\"",
                                        EscapeQuoted(counter[0]), EscapeQuoted(counter[1]), EscapeQuoted(counter[2]));
            }
            else if (counter.Length == 2)
            {
                args = string.Format("-Command \"& {{$xml = ConvertTo-XML -InputObject(Get-Counter -Counter '\\{0}\\{1}')\n $xml.InnerXML }}\"",
                                        EscapeQuoted(counter[0]), EscapeQuoted(counter[1]));
            }
            string rtnValue = "";
            try
            {
                List<Dictionary<string, string>> rtnValues = ParseOutput(SystemUtils.RunExternFile(C_PowerShell, args));
                foreach (Dictionary<string, string> counterprops in rtnValues)
                {
                    // Takes the text after the only colon in the Readings value, untrimmed, so "x
                    // :12.5" yields "12.5". Readings with no colon or with several colons are
                    // skipped, and the first usable object wins.
                    string[] splitRtn = counterprops["Readings"].Split(':');
                    if (splitRtn.Length == 2)
                    {
                        rtnValue = splitRtn[1];
                        break;
                    }

                }
            }
            catch (Exception )
            {

            }
            return rtnValue;
        }

        private static string EscapeQuoted(string value)
        {
            // Doubling a single quote escapes it inside a PowerShell single-quoted string, so
            // "a'b" becomes "a''b". Double quotes are removed because the whole -Command argument
            // is wrapped in double quotes.
            return value.Replace("'", "''").Replace("\"", string.Empty);
        }

        private static List<Dictionary<string, string>> ParseOutput(string xml)
        {
            List<Dictionary<string, string>> listDict = new List<Dictionary<string, string>>();
            XmlDocument doc = new XmlDocument();
            // With no resolver, loading the document cannot pull in external entities or DTDs.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            // Reads only those Object elements that carry a Type attribute and sit directly under
            // the Objects root.
            XmlNodeList objects = doc.SelectNodes("/Objects/Object[@Type]");
            foreach (XmlNode obj in objects)
            {
                // A collection result comes back as one System.Object[] object whose Property
                // children are the items, and each item's own children become one dictionary. Any
                // other object type becomes a single dictionary built from its Property children.
                if (obj.Attributes["Type"].InnerText == "System.Object[]")
                {
                    var properties = obj.SelectNodes("./Property");
                    foreach (XmlNode prop in properties)
                    {
                        var itemDict = new Dictionary<string, string>();
                        foreach (XmlNode proper in prop.ChildNodes)
                        {
                            // Add throws on a repeated property name, and a child without a Name
                            // attribute also throws. Either case aborts the whole parse, and the
                            // callers turn that into their empty or partial result.
                            itemDict.Add(proper.Attributes["Name"].InnerText, proper.InnerText);
                        }
                        listDict.Add(itemDict);
                    }
                    continue;
                }
                var props = obj.SelectNodes("./Property");
                var dict = new Dictionary<string, string>();
                foreach (XmlNode prop in props)
                {
                    dict.Add(prop.Attributes["Name"].InnerText, prop.InnerText);
                }
                listDict.Add(dict);
            }
            return listDict;
        }

     
    }
}
