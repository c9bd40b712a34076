// Stand-in for the licensing COM library and its licence server, which cannot be had here. The
// server always refuses: no key is ever registered and no licence information is given.
using System.Linq;

namespace INTERSIGNLib
{
    public interface Application
    {
        string InstallDate { get; }

        int TrialPeriod { get; }
    }

    public interface KSMain
    {
        int ProductID { get; set; }

        int CheckProduct(string cdKey);

        bool IsRegistered(string cdKey);

        void SetCustDetails(string name, string company, string address1, string address2, string city, string state, string zip, string country, string phone, string email, string fax);

        int InstallAndRegister(string cdKey, string registrationUrl);

        void GetApplication(string cdKey, out Application application);
    }

    public class KSMainClass : KSMain
    {
        /// <summary>The key holds a character that keys never use.</summary>
        private const int ContainsInvalidCharacter = 45;
        /// <summary>The licence server cannot be reached.</summary>
        private const int NoInternetConnection = 23;

        public int ProductID { get; set; }

        public int CheckProduct(string cdKey)
        {
            return cdKey.Any(c => "LIO10".IndexOf(c) >= 0) ? ContainsInvalidCharacter : 0;
        }

        public bool IsRegistered(string cdKey)
        {
            return false;
        }

        public void SetCustDetails(string name, string company, string address1, string address2, string city, string state, string zip, string country, string phone, string email, string fax)
        {
        }

        public int InstallAndRegister(string cdKey, string registrationUrl)
        {
            return NoInternetConnection;
        }

        public void GetApplication(string cdKey, out Application application)
        {
            application = null;
        }
    }
}
