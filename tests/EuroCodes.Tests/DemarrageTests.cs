/*
 * Covers two start-up paths: reading back a licence whose token has expired, and creating a
 * project from the main window's first menu.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using EuroCodes.Modele;
using Xunit;

namespace EuroCodes.Tests
{
    public class DemarrageTests
    {
        [Fact]
        public async System.Threading.Tasks.Task LicenceDontLeJetonEstEchuEstVerifieeEtRefusee()
        {
            Program.config = new cConfig();
            // The licence runs a year ahead, but its token has expired. GetLicence must then
            // return a licence whose validity is in the past and whose Demo flag is false, so the
            // refusal does not fall back to demo mode.
            Program.serv.SetLicence(new cLicence { LicenceCode = "ABC", Societe = "Test", LicenceValidity = DateTime.Now.AddYears(1), TokenValidity = DateTime.Now.AddDays(-1), CurrentVersion = Application.ProductVersion });

            cLicence l = await Program.serv.GetLicence();

            Assert.True(l.LicenceValidity < DateTime.Now);
            Assert.False(l.Demo);
        }

        [Fact]
        public void NouveauAjouteUnProjet()
        {
            using (MDIParentMain main = new MDIParentMain())
            {
                // Clicks the first entry of the first top-level menu as a user would. This must
                // leave exactly one MDI child, a FormProjet with six tabs.
                main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First().DropDownItems[0].PerformClick();

                FormProjet f = Assert.IsType<FormProjet>(Assert.Single(main.MdiChildren));
                Assert.Equal(6, f.tabControl1.TabCount);
            }
        }
    }
}
