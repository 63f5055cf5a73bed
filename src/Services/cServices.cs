/*
 * Front end the application goes through for the commune database, project files, configuration,
 * PDF output, document viewing and licensing. The database at appFolder/eurocodes.db is opened
 * either by Open, which keeps it open for the lookups until Close, or by InitBase, which rebuilds
 * it from a commune file and closes it again. Projects are XML files, and errors are shown in a
 * message box rather than thrown. The licence lives base64-encoded in the shared Program.config,
 * so GetLicence and SetLicence work together with LoadConfig and SaveConfig to persist it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using OneIDTools.Folders;
using EuroCodes.Base;
using EuroCodes.Modele;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using OneIDTools.Licences;
using System.Net.Http;
using System.IO;
using System.Drawing;

namespace EuroCodes.Services
{
    public class cServices
    {
        /// <summary>
        /// Base folder for eurocodes.db, the glossary and the visuels images.
        /// </summary>
        public string appFolder;
        /// <summary>
        /// Used as a prefix for config.dat with nothing inserted between, so it must end with a
        /// path separator.
        /// </summary>
        public string userFolder;

        cBase _db;
        string ServiceKey = "YOUR_SERVICE_KEY";

        [DllImport("shell32.dll", SetLastError = true)]
        private static extern int ShellExecute(int hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);

        // --------------------------------------------------
        public void InitBase(string filename)
        {
            // Builds and opens a new connection, runs setup and then the import; the finally block
            // closes it even if the import throws, so Open is still needed before any lookup.
            _db = new cBaseBuilder(appFolder + "/eurocodes.db");
            _db.Open();
            try
            {
                _db.InitializeDatabase();
                _db.ImportCommuneFile(filename);
            }
            finally
            {
                _db.Close();
            }
        }

        // --------------------------------------------------
        public void Open()
        {
            // The lookups below use this open connection, so this must be called before them;
            // otherwise _db is null and they throw.
            _db = new cBaseBuilder(appFolder + "/eurocodes.db");
            _db.Open();
            _db.InitializeDatabase();
        }

        // --------------------------------------------------
        public void Close()
        {
            _db.Close();
        }

        // --------------------------------------------------
        public List<cCommune> GetCommunesFromCP(string CP)
        {
            return _db.GetCommunesFromCP(CP);
        }

        // --------------------------------------------------
        public List<cCommune> GetCommunesFromName(string name)
        {
            return _db.GetCommunesFromName(name);
        }

        // --------------------------------------------------
        public cCommune GetCommunesFromCode(string code)
        {
            return _db.GetCommunesFromCode(code);
        }

        // --------------------------------------------------
        public bool SaveProject(cProjet proj, string file)
        {
            // Returns false after showing the error if the file cannot be created or the project
            // cannot be serialised; true means the file was written.
            try
            {
                // Create an XmlSerializer for type cProjet:
                XmlSerializer ser = new XmlSerializer(typeof(cProjet));

                // Serialize the Projet and write it to a file:
                StreamWriter writer = new StreamWriter(file);
                try
                {
                    ser.Serialize(writer, proj);
                }
                catch (Exception ex)
                {
                    writer.Close();
                    MessageBox.Show("Erreur : " + ex.Message);
                    return false;
                }
                writer.Close();
                writer.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erreur : " + ex.Message);
                return false;
            }
            return true;
        }

        // --------------------------------------------------
        public cProjet LoadProject(string file)
        {
            // Returns null on any failure, after showing the message; a file that opens but does
            // not deserialise also yields null.
            try
            {
                // Create an XmlSerializer for type cProjet:
                cProjet proj = null;
                XmlSerializer ser = new XmlSerializer(typeof(cProjet));

                // Read the Projet from the file and deserialize it:
                StreamReader reader = new StreamReader(file);
                try
                {
                    proj = (cProjet)ser.Deserialize(reader);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Erreur : " + ex.Message);
                }
                reader.Close();
                reader.Dispose();
                return proj;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erreur : " + ex.Message);
                return null;
            }
        }

        public void LoadConfig()
        {
            // Replaces the shared Program.config with the stored one, read from config.dat
            // directly inside userFolder.
            Program.config = OneIDTools.ServiceConfig.ServiceConfig.LoadConfig<cConfig>(userFolder + "config.dat");
        }

        public void SaveConfig()
        {
            OneIDTools.ServiceConfig.ServiceConfig.SaveConfig<cConfig>(Program.config, userFolder + "config.dat");
        }

        /// <summary>
        /// Writes the PDF, then opens it in the desktop viewer.
        /// </summary>
        public void CreatePDF(cProjet proj, cCalculEuroCode euro, string file)
        {
            cPDFCreator creator = new cPDFCreator();
            creator.CreateProject(proj, euro, file);

            OuvreDocument(file);
        }

        public void Glossaire()
        {
            OuvreDocument(appFolder + "/GlossaireROOFCODES.pdf");
        }

        /// <summary>
        /// Opens a document in the desktop's viewer: the shell on Windows, xdg-open elsewhere
        /// (Process.Start on a document fails under Mono).
        /// </summary>
        public void OuvreDocument(string file)
        {
            // On Windows the file is started through the shell; elsewhere the path is quoted so
            // that a path with spaces reaches xdg-open as one argument.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                System.Diagnostics.Process.Start(file);
            else
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xdg-open", "\"" + file + "\"") { UseShellExecute = false });
        }

        public void PrintProject(cProjet proj, cCalculEuroCode euro)
        {
            // Nom du fichier PDF : <Documents>/<AppName>_yyyy-MM-dd HH-mm-ss.pdf
            string file = WinFolders.GetPath(KnownFolder.Documents);
            if (!file.EndsWith("/"))
            {
                file = file + "/";
            }
            // The name depends only on the creation time, so printing the same project twice
            // writes to the same file. The time format avoids ':', which Windows file names cannot
            // contain.
            file = file + Program.AppName + "_" + proj.DateCreation.ToString("yyyy-MM-dd HH-mm-ss") + ".pdf";
            CreatePDF(proj, euro, file);
        }

        public string GetLogo()
        {
            string file = appFolder;
            if (!file.EndsWith("/"))
            {
                file = file + "/";
            }
            file = file + "visuels/";
            // An empty LogoFilename selects the bundled logo; otherwise the user's path is
            // returned unchanged, without checking that the file exists.
            if (Program.config.LogoFilename == "")
            {
                return file + "logo.png";   // par defaut
            }
            else
            {
                return Program.config.LogoFilename; // image choisie  par l'utilisateur
            }
        }

        public string GetEntete()
        {
            string file = appFolder;
            // Same choice as GetLogo, but the default path is built with backslashes.
            if (!file.EndsWith("\\"))
            {
                file = file + "\\";
            }
            file = file + "visuels\\";
            if (Program.config.LogoFilename == "")
            {
                return file + "logo.png";   // par defaut
            }
            else
            {
                return Program.config.LogoFilename; // image choisie  par l'utilisateur
            }
        }

        /// <summary>
        /// Sizes the image in points from its pixel size and resolution, then shrinks it to fit
        /// width × height while keeping its aspect ratio: a 400 × 200 pt image fitted into 200 ×
        /// 200 becomes 200 × 100. The returned bitmap uses those values as pixel counts and stays
        /// valid after the source image is disposed.
        /// </summary>
        public Image GetImage(string file, double width, double height)
        {
            // Calcul des dimensions de l'image en fonction de la densité de pixels de l'image
            using (Image im = Image.FromFile(file))
            {
                // Pixels to points at 72 per inch: 300 px at 150 dpi gives 144 pt.
                double imw = im.Width * 72 / im.HorizontalResolution;
                double imh = im.Height * 72 / im.VerticalResolution;
                if (imh > height)
                {
                    imw = (imw * height) / imh;
                    imh = height;
                }
                // The width check runs after the height check and only shrinks further, so both
                // limits hold at the end.
                if (imw > width)
                {
                    imh = (imh * width) / imw;
                    imw = width;
                }
                return new Bitmap(im, (int)imw, (int)imh);
            }
        }

        public async Task<cLicence> GetLicence()
        {
            // The token is base64 of UTF-8 JSON, the reverse of SetLicence; a token that is not
            // valid base64 throws here.
            byte[] encodedDataAsBytes = Convert.FromBase64String(Program.config.Token);
            string returnValue =  Encoding.UTF8.GetString(encodedDataAsBytes, 0, encodedDataAsBytes.Length);

            cLicence _l = JsonConvert.DeserializeObject<cLicence>(returnValue);
            if (_l != null)
            {
                // Refreshes from the service only when the cached token has expired or was issued
                // for another application version; otherwise no network call is made.
                if (_l.TokenValidity < DateTime.Now || _l.CurrentVersion != Application.ProductVersion)
                {
                    ONEIDLicResult _r = await CheckLicence(_l.LicenceCode, _l.Societe);
                    // An empty key from the service keeps the current licence code.
                    if (_r.LicenceKey != "")
                    {
                        _l.LicenceCode = _r.LicenceKey;
                    }
                    _l.TokenValidity = _r.TokenValidity;
                    _l.LicenceValidity = _r.LicenceValidity;
                    _l.CurrentVersion = _r.CurrentVersion;
                    _l.URLUpdate = _r.URLUpdate;
                    // The demo flag is set on both the licence and the shared Program.demo,
                    // matching DEMO in any letter case.
                    if (_r.Parameters.ToUpper() == "DEMO")
                    {
                        _l.Demo = true;
                        Program.demo = true;
                    }
                    else
                    {
                        _l.Demo = false;
                        Program.demo = false;
                    }
                }
            }
            // The refreshed values are not written back to the token here; calling SetLicence and
            // then SaveConfig persists them.
            return _l;
        }

        /// <summary>
        /// Only updates Program.config in memory; SaveConfig writes it to disk.
        /// </summary>
        public void SetLicence(cLicence _l)
        {
            string json = JsonConvert.SerializeObject(_l);

            byte[] encodedData = Encoding.UTF8.GetBytes(json);
            Program.config.Token = Convert.ToBase64String(encodedData);
        }

        public async Task<ONEIDLicResult> CheckLicence(string Serial, string Id)
        {
            ONEIDLicServices _lic = new ONEIDLicServices("https://licensing.example/wslicences.php", ServiceKey);
            return await _lic.GetToken(Serial, Id);
        }

        public async Task<ONEIDLicResult> RegisterLicence(ONEIDLicInfo lic, string Id)
        {
            ONEIDLicServices _lic = new ONEIDLicServices("https://licensing.example/wslicences.php", ServiceKey);
            return await _lic.RegisterLicence(lic, Id);
        }

        public void RunUrl(string sUrl, bool bMaximized)
        {
            // Win32 shell call, so this works only on Windows; show command 3 opens the window
            // maximised and 1 opens it normally.
            ShellExecute(0, "open", sUrl, String.Empty, String.Empty, (bMaximized ? 3 : 1));
        }
    }
}
