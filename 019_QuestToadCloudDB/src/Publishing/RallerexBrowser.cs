/*
 * An object palette that keeps its own connection instead of following the global current one. It
 * filters the trls it shows by parser type. Only the first trl of each type is examined, and the
 * decision is cached in a dictionary, so later trls of that type reuse it. A separate filter
 * removes the OBJECTLIST entry from the type list.
 */
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using System.Collections.Generic;

namespace Quest.Toad.CloudDB.Publishing
{
    public class RallerexBrowser : ObjectPaletteControl
    {
        private IConnection connection;

        public RallerexBrowser()
        {
        }

        /// <summary>
        /// The setter raises ConnectionChanged only when the reference changes. Assigning the same
        /// connection again triggers no refresh.
        /// </summary>
        public override IConnection Connection
        {
            get => connection;
            set
            {
                if (this.connection != value)
                {
                    this.connection = value;
                    RaiseConnectionChanged();
                }
            }
        }

        /// <summary>
        /// Returning false keeps this palette on the connection set through the property rather
        /// than the application's current connection.
        /// </summary>
        protected override bool FollowCurrentConnection => false;

        /// <summary>
        /// Suppose the first trl of type T has a connection, T differs from its schema type, and
        /// one DataTabShowTrl child has a location ending in "/DATA". That trl is added, T is
        /// cached as false, and every later T trl is dropped. Without such a child, T is cached as
        /// true and all later T trls are kept.
        /// </summary>
        protected override TrlCollection FilterTrls(TrlCollection trls)
        {
            TrlCollection result = new TrlCollection();
            // true if trl should be added

            Dictionary<string, bool> trlTypes = new Dictionary<string, bool>();
            foreach (Quest.Toad.Trl.ITrl trl in trls)
            {
                if (trlTypes.TryGetValue(trl.Parser.Type, out bool found))
                {
                    if (found)
                    {
                        result.Add(trl);
                    }
                }
                else
                {
                    // Here found is false, because the failed TryGetValue set it to false. A trl
                    // with a null connection is therefore not added, and its type is cached as
                    // excluded.
                    if (trl.Connection != null)
                    {
                        found = trl.Parser.Type == trl.Connection.SchemaTrl.Parser.Type;
                        if (!found)
                        {
                            found = true;

                            foreach (Quest.Toad.Trl.ITrl child in trl.GetTrls())
                            {
                                if (child is DataTabShowTrl)
                                {
                                    if (child.Location.EndsWith("/DATA") ||
                                        (child.Parser.Type.Equals("CUBEQUERY") && child.Parser.Extra != null && child.Parser.Extra.Length > 0 && child.Parser.Extra[0].Equals("DATA")))
                                    {
                                        // This first trl is still added. Setting found to false
                                        // only excludes the later trls of the same type and avoids
                                        // adding this one twice below.
                                        found = false;
                                        result.Add(trl);
                                        break; ;
                                    }
                                }
                            }

                            if (found)
                            {
                                result.Add(trl);
                            }
                        }
                        else
                        {
                            result.Add(trl);
                        }
                    }
                    trlTypes[trl.Parser.Type] = found;
                }
            }
            return result;
        }

        /// <summary>
        /// The comparison with "OBJECTLIST" is an ordinal, case-sensitive string comparison, and
        /// every other type is kept in its original order.
        /// </summary>
        protected override TrlCollection FilterTypes(TrlCollection readTypes)        
        {
            TrlCollection result = new TrlCollection();
            foreach (Quest.Toad.Trl.ITrl trl in readTypes)
            {
                if (trl.Parser.Type != "OBJECTLIST")
                {
                    result.Add(trl);
                }
            }
            return result;
        }
    }
}
