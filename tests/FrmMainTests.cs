/*
 * Opens the main window with chosen settings and checks its two tabs, the path labels filled from
 * Settings.Default, and the dialogs behind the selection buttons. Dialogs are answered through
 * AvecDialogues callbacks, which receive each opened form. Choices are checked on the labels and,
 * after Reload, in the stored settings.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
                // DoEvents handles pending window messages so the panels' Visible values match the
                // shown form.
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
    
        [Fact]
        public void ChoixDesBases_RetenusDansLesReglages()
        {
            string rep = BasesDeTest.NouveauRepertoire();
            string ancienne = BasesDeTest.AncienneBase(rep, "ancienne.mdb");
            Settings.Default.One_OldDatabase = string.Empty;
            using (FrmMain frm = new FrmMain())
            {
                frm.Show();
                // Boîte d'ouverture de Mono : le nom du fichier puis le bouton Open
                AvecDialogues(() => Champ<ButtonX>(frm, "btnOne_SelectInputBase").PerformClick(), f =>
                {
                    // The editable combo box takes the file path, and the Open button confirms it.
                    f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = ancienne;
                    f.Controls.OfType<Button>().First(b => b.Text.Contains("Open")).PerformClick();
                });
                Assert.Equal(ancienne, Champ<LabelX>(frm, "lblOne_SelectInputBase").Text);
            }
            // Reload re-reads the stored settings and discards in-memory values, so this assertion
            // shows the choice was saved.
            Settings.Default.Reload();
            Assert.Equal(ancienne, Settings.Default.One_OldDatabase);
        }

        [Fact]
        public void ChoixDuRepertoireDeSortie_NonVideRefuse()
        {
            string sortie = BasesDeTest.NouveauRepertoire();
            File.WriteAllText(Path.Combine(sortie, "rapport.txt"), "déjà là");
            Settings.Default.Multi_OutputDirectory = sortie;
            using (FrmMain frm = new FrmMain())
            {
                frm.Show();
                Champ<DevComponents.DotNetBar.TabControl>(frm, "tabControl1").SelectedTabIndex = 1;
                // The label is cleared first, so an accepted directory would show up here. Each
                // dialog that opens is answered with its OK button, and the last captured text
                // must be the refusal.
                Champ<LabelX>(frm, "lblMulti_SelectOutputDirectory").Text = string.Empty;
                List<string> vus = AvecDialogues(() => Champ<ButtonX>(frm, "btnMulti_SelectOutputDirectory").PerformClick(),
                    f => f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick());
                Assert.Contains("Ce répertoire n'est pas vide !", vus.Last());
                Assert.Equal(string.Empty, Champ<LabelX>(frm, "lblMulti_SelectOutputDirectory").Text);
            }
        }
    }
}
