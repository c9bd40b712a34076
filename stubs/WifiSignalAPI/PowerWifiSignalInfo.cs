// Stand-in for the power and wifi signal indicator control: an empty control of its size.
using System.Windows.Forms;

namespace WifiSignalAPI
{
    public class PowerWifiSignalInfo : UserControl
    {
    }
}
