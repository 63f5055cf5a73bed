/*
 * Holds the user's company details, logo choice and licence token, which cServices loads and saves
 * through the config service. Every field starts as an empty string, so checks such as
 * LogoFilename == "" work on a fresh config.
 */
using EuroCodes.Services;

namespace EuroCodes.Modele
{
    public class cConfig
    {
        public string Nom;
        public string Adr1;
        public string Adr2;
        public string CP;
        public string Ville;
        public string Tel;
        public string Email;
        public string Web;
        public string LogoFilename;
        /// <summary>
        /// Base64 of the JSON licence; SetLicence writes it and GetLicence reads it.
        /// </summary>
        public string Token;
        public cConfig()
        {
            Nom = "";
            Adr1 = "";
            Adr2 = "";
            CP = "";
            Ville = "";
            Tel = "";
            Email = "";
            Web = "";
            LogoFilename = "";
            Token = "";
        }

    }
}
