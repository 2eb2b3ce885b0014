using Quest.Toad.Dov;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Dov
{
    /// <summary>A grid of an object-model node's table; a double click opens the row's object.</summary>
    public class BaseDataTableViewControl : BaseGridViewControl
    {
        public BaseDataTableViewControl(ITrl trl, CreateTrlCallback createTrl)
        {
            CreateTrlCallback = createTrl;
            Trl = trl;
        }
    }
}
