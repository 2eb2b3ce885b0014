// Stand-in for WMI's System.Management.ManagementObject: one row of a query, properties looked up without regard to case.
using System;
using System.Collections.Generic;

namespace System.Management
{
    public class ManagementObject : IDisposable
    {
        private readonly Dictionary<string, object> properties;

        /// <summary>
        /// WMI's class has no such constructor; here the values are fixed rows, not live WMI data.
        /// </summary>
        public ManagementObject(IDictionary<string, object> properties)
        {
            this.properties = new Dictionary<string, object>(properties, StringComparer.OrdinalIgnoreCase);
        }

        public object this[string propertyName]
        {
            get
            {
                object value;
                if (!properties.TryGetValue(propertyName, out value))
                {
                    throw new ManagementException("Not found");
                }
                return value;
            }
        }

        public void Dispose()
        {
        }
    }
}
