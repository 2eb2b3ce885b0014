/*
 * Pairs a schema state string with an arbitrary view object; both are given at construction and
 * can be replaced through their properties.
 */
namespace Quest.Analytics.Model
{
     public class ViewHistory
    {
        private string _schemaState;
        private object _viewObject;

        public string SchemaState { get { return _schemaState; } set { _schemaState = value; } }
        public object ViewObject { get { return _viewObject; } set { _viewObject = value; } }

        public ViewHistory(string schema, object history)
        {
            this.SchemaState = schema;
            this.ViewObject = history;
        }
    }
}
