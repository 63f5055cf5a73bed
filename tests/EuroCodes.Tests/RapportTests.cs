/*
 * Checks the two PDF outputs. The report that cPDFCreator builds for a type 2 project is read back
 * as text with pdftotext. The glossary goes to the desktop viewer, which the test replaces with a
 * script placed first on PATH that records the file it receives.
 */
using System.Diagnostics;
using System.IO;
using EuroCodes.Modele;
using EuroCodes.Services;
using Xunit;

namespace EuroCodes.Tests
{
    public class RapportTests
    {
        [Fact]
        public void LeRapportDUnProjetEnNoueContientSesDonneesSesZonesEtLaNoue()
        {
            cProjet p = Projets.Nouveau(2, -15);
            cCalculEuroCode calcul = Projets.Calcule(p);
            string fichier = Path.Combine(Path.GetTempPath(), "rapport-test.pdf");

            new cPDFCreator().CreateProject(p, calcul, fichier);

            // With - as its output, pdftotext writes the text to standard output. That output is
            // read to the end before WaitForExit, so a full pipe cannot stall the tool.
            Process outil = Process.Start(new ProcessStartInfo("pdftotext", "\"" + fichier + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string texte = outil.StandardOutput.ReadToEnd();
            outil.WaitForExit();
            Assert.StartsWith("%PDF", File.ReadAllText(fichier));
            Assert.Contains("REF-42", texte);
            Assert.Contains("J + NOUE", texte);
            // Each zone letter must stand on a line of its own, not merely inside other words.
            foreach (string zone in new[] { "F", "G", "H", "I", "J" })
                Assert.Contains("\n" + zone + "\n", texte);
        }

        [Fact]
        public void LeGlossaireLivreEstConfieALaVisionneuse()
        {
            // xdg-open est la visionneuse du bureau : ici un script qui note ce qu'on lui confie.
            string dossier = Path.Combine(Path.GetTempPath(), "visionneuse-test");
            Directory.CreateDirectory(dossier);
            File.Delete(Path.Combine(dossier, "ouvert.txt"));
            // The script writes its first argument into ouvert.txt next to itself.
            File.WriteAllText(Path.Combine(dossier, "xdg-open"), "#!/bin/sh\necho \"$1\" > \"$(dirname \"$0\")/ouvert.txt\"\n");
            Process.Start("chmod", "+x \"" + Path.Combine(dossier, "xdg-open") + "\"").WaitForExit();
            string path = System.Environment.GetEnvironmentVariable("PATH");
            // Putting the folder first makes this xdg-open be found before any other. PATH is
            // restored in the finally block.
            System.Environment.SetEnvironmentVariable("PATH", dossier + ":" + path);
            try
            {
                Program.serv.appFolder = System.AppDomain.CurrentDomain.BaseDirectory;
                Program.serv.Glossaire();
                // Polls at most 50 times, 100 ms apart, which is about five seconds, for the
                // script's output.
                for (int i = 0; i < 50 && !File.Exists(Path.Combine(dossier, "ouvert.txt")); i++)
                    System.Threading.Thread.Sleep(100);
            }
            finally
            {
                System.Environment.SetEnvironmentVariable("PATH", path);
            }
            string ouvert = File.ReadAllText(Path.Combine(dossier, "ouvert.txt")).Trim();
            Assert.EndsWith("/GlossaireROOFCODES.pdf", ouvert);
            // The recorded path must lead to an existing file that starts with the PDF header.
            Assert.StartsWith("%PDF", File.ReadAllText(ouvert));
        }
    }
}
