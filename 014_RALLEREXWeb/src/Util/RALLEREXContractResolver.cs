using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using RALLEREX.Web.Model;

namespace RALLEREX.Web.Util
{
    public class RALLEREXContractResolver : DefaultContractResolver
    {
        private  static  Type[]  TO_BE_FILTER_CLASS_ARRAY = { typeof(HealthCheckResult), typeof(HealthCheckError), typeof(ListArtifactExceptionResult), typeof(ArtifactException) };
        
        /// <summary>
        /// Types in the array keep their normal Json names and ignores. All other types are
        /// serialized by their CLR member names, and [JsonIgnore] is overridden so every member is
        /// written.
        /// </summary>
        protected override JsonProperty CreateProperty(System.Reflection.MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty property = base.CreateProperty(member, memberSerialization);

            if (KeepJsonProperty(member.DeclaringType))
            {
                return property;
            }

            //When enrich json response, we just trim base on @JsonIgnore entry. So we need restore the property name as like entity object,  meanwhile reset Ignored = false.
            property.PropertyName = property.UnderlyingName;
            property.Ignored = false;

            return property;
        }

        private bool KeepJsonProperty(Type declaringType)
        {
            return TO_BE_FILTER_CLASS_ARRAY.Contains(declaringType);
        }
    }
}
