// Stand-in for the signature SDK's pen display and settings classes. No pen display can be
// queried here: the attached one is named by the environment variable PEN_DISPLAY (for example
// "GemView 10 HD"; unset: none). The SDK's settings file is read as plain "Name=Value" lines; its
// encryption and key are not reproduced.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SigUtil
{
    public class ReadConfig
    {
        /// <summary>
        /// The supported pen displays, from the settings file's TabletDisplays line.
        /// </summary>
        public List<string> TabletDisplays = new List<string>();

        public void ReadConfigInfo(string configFile, string configKey)
        {
            foreach (string line in File.ReadAllLines(configFile))
            {
                if (line.StartsWith("TabletDisplays="))
                    TabletDisplays = line.Substring("TabletDisplays=".Length).Split(',').Select(name => name.Trim()).ToList();
            }
        }
    }

    public class PenDisplay
    {
        /// <summary>
        /// The attached pen display's name, once IsPenDisplayConnected has found it.
        /// </summary>
        public string ManfacturerName = string.Empty;

        public bool IsPenDisplayConnected(List<string> tabletDisplays)
        {
            string attached = Environment.GetEnvironmentVariable("PEN_DISPLAY") ?? string.Empty;
            if (attached.Length == 0 || !tabletDisplays.Any(attached.StartsWith))
                return false;
            ManfacturerName = attached;
            return true;
        }

        /// <summary>
        /// The index in Screen.AllScreens of the pen display's screen: the last one.
        /// </summary>
        public int GetTDMonitorNumber()
        {
            return Screen.AllScreens.Length - 1;
        }
    }
}
