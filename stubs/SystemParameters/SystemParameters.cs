// Stand-in for WPF's System.Windows.SystemParameters, which Mono does not have.
namespace System.Windows
{
    public static class SystemParameters
    {
        /// <summary>
        /// False: Linux has no Tablet PC mode.
        /// </summary>
        public static bool IsTabletPC
        {
            get { return false; }
        }
    }
}
