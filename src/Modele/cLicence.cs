/*
 * Licence state kept as JSON inside the config token. SetLicence stores it, and GetLicence reads
 * it and refreshes it from the licensing service when needed.
 */
using System;

namespace EuroCodes.Modele
{
    public class cLicence
    {
        public string LicenceCode { get; set; }
        public string Societe { get; set; }
        public string Email { get; set; }
        public DateTime LicenceValidity { get; set; }
        public DateTime TokenValidity { get; set; }
        public string CurrentVersion { get; set; }
        public string URLUpdate { get; set; }
        public bool Demo { get; set; }
    }
}
