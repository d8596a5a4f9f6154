// Stand-in for torneTec's service registry (torneTec.Common.ServiceProvider): one registry shared by every instance.
using System;
using System.Collections.Generic;

namespace torneTec.Common.ServiceProvider
{
    public class ServiceProvider
    {
        private static readonly Dictionary<Guid, object> services = new Dictionary<Guid, object>();

        public void RegisterService(object service, Guid serviceId)
        {
            services[serviceId] = service;
        }

        public object GetService(Guid serviceId)
        {
            object service;
            services.TryGetValue(serviceId, out service);
            return service;
        }
    }
}
