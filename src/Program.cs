using System;
using System.IO;
using System.Windows.Forms;
using EuroCodes.Modele;
using EuroCodes.Services;

namespace EuroCodes
{
    static class Program
    {
        public static cServices serv = new cServices();
        public static cConfig config;
        public static bool demo;
        public static string AppName = typeof(Program).Assembly.GetName().Name;

        /// <summary>
        /// Point d'entrée : configuration, contrôle de la licence, puis la fenêtre principale.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            serv.appFolder = Application.StartupPath;
            serv.userFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AppName) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(serv.userFolder);
            serv.LoadConfig();

            // Sans licence valide, l'enregistrement est demandé ; l'abandon ferme le programme.
            cLicence licence = serv.GetLicence().Result;
            if (licence == null || licence.LicenceValidity < DateTime.Now)
            {
                FormLicence f = new FormLicence();
                if (f.ShowDialog() != DialogResult.OK)
                    return;
                licence = f.Licence;
            }
            else
            {
                // La licence relue (jeton éventuellement renouvelé) est gardée ; le dialogue garde la sienne.
                serv.SetLicence(licence);
                serv.SaveConfig();
            }
            demo = licence.Demo;

            serv.Open();
            Application.Run(new MDIParentMain());
            serv.Close();
        }
    }
}
