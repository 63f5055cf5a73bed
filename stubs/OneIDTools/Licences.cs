// Stand-in for the maker's library OneIDTools: the licence server's client. It sends nothing over the
// network and always refuses: no key, validities in the past, no parameters.
using System;
using System.Threading.Tasks;

namespace OneIDTools.Licences
{
    public class ONEIDLicInfo
    {
        public string LicenceCode { get; set; }
        public string Societe { get; set; }
        public string Email { get; set; }
    }

    public class ONEIDLicResult
    {
        public string LicenceKey { get; set; } = "";
        public DateTime LicenceValidity { get; set; }
        public DateTime TokenValidity { get; set; }
        public string CurrentVersion { get; set; } = "";
        public string URLUpdate { get; set; } = "";
        public string Parameters { get; set; } = "";
    }

    public class ONEIDLicServices
    {
        public ONEIDLicServices(string url, string key)
        {
        }

        public Task<ONEIDLicResult> GetToken(string serial, string id)
        {
            return Task.FromResult(Refus());
        }

        public Task<ONEIDLicResult> RegisterLicence(ONEIDLicInfo info, string id)
        {
            return Task.FromResult(Refus());
        }

        private static ONEIDLicResult Refus()
        {
            return new ONEIDLicResult { LicenceValidity = DateTime.MinValue, TokenValidity = DateTime.MinValue };
        }
    }
}
