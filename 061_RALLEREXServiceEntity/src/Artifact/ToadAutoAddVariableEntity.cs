/*
 * One parameter as public string fields with an owner and object name, each starting as null.
 */
namespace RALLEREXService.Entity.Artifact
{
    public class ToadAutoAddVariableEntity
    {
        public string Owner = null;
        public string ObjectName = null;
        public string ParamName = null;
        public string ParamDesc = null;
        public string ParamType = null;
        public string ParamValue = null;
    }
}
