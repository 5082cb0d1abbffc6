// Stand-in for the platform back end: accessor of its text resources (Platform_Domain.resx).
using System.Resources;

namespace Brimerel.MIP.Platform.Domain.Resources
{
    public class Platform_Domain
    {
        private static ResourceManager _resourceManager;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                {
                    _resourceManager = new ResourceManager(typeof(Platform_Domain).FullName, typeof(Platform_Domain).Assembly);
                }
                return _resourceManager;
            }
        }

        /// <summary>
        /// Format string: {0} serial number, {1} current firmware, {2} minimum required firmware.
        /// </summary>
        public static string FirmwareUpdateRequested
        {
            get { return ResourceManager.GetString("FirmwareUpdateRequested"); }
        }
    }
}
