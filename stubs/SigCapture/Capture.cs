// Stand-in for the signature device SDK's capture class. No device can be queried here, so the
// attached device and the installed SigPlus driver are given by the environment:
//   SIGNATURE_DEVICE  the attached device's maker: GemView, Topaz or ePadLink (unset: none)
//   SIGPLUS_VERSION   the SigPlus driver version, e.g. 4.5.0.0 (unset: no driver)
using System;
using System.Collections.Generic;

namespace pDoc.SigCapture
{
    public class Capture
    {
        private static readonly string[] DeviceFamilies = { "GemViewDisplays", "TopazPads", "ePadLinkPads" };

        /// <summary>
        /// Gives the device families the SDK supports.
        /// </summary>
        public void GetDeviceList(ref List<string> deviceList)
        {
            deviceList.AddRange(DeviceFamilies);
        }

        /// <summary>
        /// Gives the maker of the attached device of one of the listed families, and the SigPlus
        /// driver version; each is empty when there is none.
        /// </summary>
        public void IsDeviceConnected(List<string> deviceList, ref string deviceMaker, ref string driverVersion)
        {
            string maker = Environment.GetEnvironmentVariable("SIGNATURE_DEVICE") ?? string.Empty;
            deviceMaker = maker.Length > 0 && deviceList.Exists(family => family.StartsWith(maker)) ? maker : string.Empty;
            driverVersion = Environment.GetEnvironmentVariable("SIGPLUS_VERSION") ?? string.Empty;
        }
    }
}
