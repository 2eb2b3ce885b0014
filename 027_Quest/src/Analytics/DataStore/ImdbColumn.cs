/*
 * Pairs a column name with its columnType so the two can be passed around as one value.
 */
using Quest.Analytics.Model.Enums;


namespace Quest.Analytics.DataStore
{
    public class ImdbColumn
    {
        public string name;
        public columnType dataType;

        public ImdbColumn(string name, columnType dataType)
        {
            this.name = name;
            this.dataType = dataType;
        }
    }
}
