/*
 * Parameter types for setting an object's parameters. ObjectParams wraps a Parameter list under
 * "params". The two Hub entity classes flatten one parameter into public string fields next to its
 * database and object name, and the dropdown link variant adds DropdownListId. Every field starts
 * explicitly as null, which is also the default for strings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class ObjectParams
    {
        [DataMember(Name = "params")]
        public List<Parameter> Params { get; set; }
    }

    public class HubViewSetParameterEntity
    {
        public string DatabaseName = null;
        public string ObjectName = null;
        public string ParamName = null;
        public string ParamDesc = null;
        public string ParamType = null;
        public string ParamValue = null;
    }

    public class HubDropdownListLinkEntity
    {
        public string DatabaseName = null;
        public string ObjectName = null;
        public string ParamName = null;
        public string ParamDesc = null;
        public string ParamType = null;
        public string ParamValue = null;
        public string DropdownListId = null;
    }
}
