using System.Windows.Forms;
using DevComponents.DotNetBar;
using RepriseDonneesQUAVOVIK.Properties;
using Xunit;
using static RepriseDonneesQUAVOVIK.Tests.TestsCommuns;

namespace RepriseDonneesQUAVOVIK.Tests
{
    public class FrmMainTests
    {
        [Fact]
        public void FenetrePrincipale_MontreSesDeuxOngletsEtLesCheminsDesReglages()
        {
            Settings.Default.One_OldDatabase = "/donnees/ancienne.mdb";
            Settings.Default.Multi_OutputDirectory = "/donnees/sortie";
            using (FrmMain frm = new FrmMain())
            {
                frm.Show();
                Application.DoEvents();
                Assert.Equal("Convertir une base", Champ<TabItem>(frm, "tabItem1").Text);
                Assert.Equal("Convertir un ensemble de bases", Champ<TabItem>(frm, "tabItem2").Text);
                Assert.True(Champ<TabControlPanel>(frm, "tabControlPanel1").Visible);
                Champ<DevComponents.DotNetBar.TabControl>(frm, "tabControl1").SelectedTabIndex = 1;
                Assert.True(Champ<TabControlPanel>(frm, "tabControlPanel2").Visible);
                Assert.False(Champ<TabControlPanel>(frm, "tabControlPanel1").Visible);
                Assert.Equal("/donnees/ancienne.mdb", Champ<LabelX>(frm, "lblOne_SelectInputBase").Text);
                Assert.Equal("/donnees/sortie", Champ<LabelX>(frm, "lblMulti_SelectOutputDirectory").Text);
            }
        }
    }
}
