/*
 * Process-wide map from URLs to mapped URLs, held in one static dictionary, with each read or
 * write locked on that dictionary.
 */
using System;

using System.Collections.Generic;

using System.Linq;




namespace Quest.Analytics.Utils

{
    public static class UrlMapping

    {



        private static Dictionary<string, string> _mappedUrl = new Dictionary<string, string>(); // initialize to empty collection upfront so we don't need to add NULL check

        private static Dictionary<String, String> MappedUrl

        {

            get { return _mappedUrl; }

            set { _mappedUrl = value; }

        }



        public static void AddMapping(String Url, String MappingUrl)
        {

            lock (MappedUrl)
            {

                // Indexer assignment overwrites an existing exact-case key instead of throwing on
                // duplicates.
                MappedUrl[Url] = MappingUrl;

            }

        }



        public static bool Contains(String Url)
        {

            lock (MappedUrl)
            {

                // Both sides are lowercased, so lookups ignore case even though stored keys and
                // RemoveMappedUrl are case-sensitive; "A" and "a" can both be stored.
                return MappedUrl.Where(f => f.Key.ToLower() == Url.ToLower()).Count() > 0;

            }

        }



        public static String GetMappedUrl(String Url)
        {

            lock (MappedUrl)
            {

                KeyValuePair<string, string> kvp = MappedUrl.Where(f => f.Key.ToLower() == Url.ToLower()).FirstOrDefault();

                // With no match FirstOrDefault yields a default pair, so the result is null.
                return kvp.Value;

            }

        }



        public static Dictionary<String, String> GetMappedUrl()
        {

            // Returns the live shared dictionary, not a copy, so changes made through it alter the
            // mapping.
            return MappedUrl;

        }



        public static void SetMappedUrl(String url, String value)
        {

            AddMapping(url, value);

        }



        public static void RemoveMappedUrl(String url)
        {

            lock (MappedUrl)
            {

                if (MappedUrl.ContainsKey(url))

                    MappedUrl.Remove(url);

            }

        }

    }

}
