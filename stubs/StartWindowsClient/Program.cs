// Stand-in for StartWindowsClient.exe, the program (not in this project) that reverts the PC to
// normal use when the home screen is terminated: it removes the home screen as the Windows shell.
using Microsoft.Win32;

namespace StartWindowsClient
{
    static class Program
    {
        static void Main()
        {
            using (RegistryKey policies = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Policies\System", true))
            {
                if (policies != null)
                    policies.DeleteValue("Shell", false);
            }
        }
    }
}
