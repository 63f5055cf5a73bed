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

            Process outil = Process.Start(new ProcessStartInfo("pdftotext", "\"" + fichier + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string texte = outil.StandardOutput.ReadToEnd();
            outil.WaitForExit();
            Assert.StartsWith("%PDF", File.ReadAllText(fichier));
            Assert.Contains("REF-42", texte);
            Assert.Contains("J + NOUE", texte);
            foreach (string zone in new[] { "F", "G", "H", "I", "J" })
                Assert.Contains("\n" + zone + "\n", texte);
        }
    }
}
