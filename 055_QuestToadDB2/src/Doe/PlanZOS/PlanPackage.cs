/*
 * Holds one PKLIST entry, set once by the constructor, and prints it in dotted form, leaving out
 * the location when it is null or empty.
 */
namespace Quest.Toad.DB2.Doe.PlanZOS
{
    /// <summary>An entry of a plan's PKLIST: location.collection.package.</summary>
    public sealed class PlanPackage
    {
        public PlanPackage(string location, string collection, string name)
        {
            Location = location;
            Collection = collection;
            Name = name;
        }

        public string Location { get; private set; }
        public string Collection { get; private set; }
        public string Name { get; private set; }

        public override string ToString()
        {
            string result = Collection + "." + Name;
            // Example: an empty location with collection C and name P gives "C.P", and location L
            // gives "L.C.P".
            return string.IsNullOrEmpty(Location) ? result : Location + "." + result;
        }
    }
}
