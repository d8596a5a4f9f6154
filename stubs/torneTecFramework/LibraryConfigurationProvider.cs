// Stand-in for torneTec's library configuration: the two library locations come from the settings
// TORNETEC_OBJECTS_LOCATION and CUSTOMER_OBJECTS_LOCATION in the environment.
using System;

namespace torneTec.LibraryConfigurationProvider
{
    public class LibraryConfigurationProvider
    {
        public string torneTecObjectsLocation
        {
            get { return Environment.GetEnvironmentVariable("TORNETEC_OBJECTS_LOCATION"); }
        }

        public string CustomerObjectsLocation
        {
            get { return Environment.GetEnvironmentVariable("CUSTOMER_OBJECTS_LOCATION"); }
        }
    }
}
