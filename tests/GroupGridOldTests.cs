using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrideLor.UI.GroupGridOld;
using BrideLor.UI.GroupGridOld.Sorting;
using DevComponents.DotNetBar;
using Xunit;
using Ancien = BrideLor.UI.GroupGridOld.ComponentModel.DataGridViewColumnAttribute;
using Nouveau = BrideLor.UI.GroupGrid.ComponentModel.DataGridViewColumnAttribute;

namespace RepriseDonneesQUAVOVIK.Tests
{
    // Ancienne grille (GroupGridOld) : son contrôle, créé comme son code le crée, sur la grille
    // GroupGrid.GroupGridView ; DataSourceManager, ses groupes et ObjectComparer. Demande un DISPLAY.
    public class GroupGridOldTests
    {
        public class Ouvrage
        {
            [DisplayName("Nom de l'ouvrage")]
            public string Nom { get; set; }
            public string Commune { get; set; }
            public int Rang { get; set; }
            [Ancien(Ancien.ColumnTypes.Normal, 80, false, Ancien.GroupStyles.OutlookDateTime, true, 0)]
            public DateTime Visite { get; set; }
            [DisplayName("État")]
            public string Etat { get; set; }
            [DisplayName("Pictogramme"), Nouveau(Nouveau.ColumnTypes.Image), Ancien(Ancien.ColumnTypes.Image)]
            public Image EtatImage { get; set; }
        }

        #region Outils

        private static List<Ouvrage> Liste()
        {
            return new List<Ouvrage>
            {
                new Ouvrage { Nom = "Alpha", Commune = "Lyon", Rang = 2, Visite = DateTime.Now, Etat = "bon", EtatImage = new Bitmap(8, 8) },
                new Ouvrage { Nom = "Bravo", Commune = "Paris", Rang = 3, Visite = DateTime.Now.AddYears(-2), Etat = "usé", EtatImage = new Bitmap(8, 8) },
                new Ouvrage { Nom = "Charlie", Commune = "Lyon", Rang = 1, Visite = DateTime.Now, Etat = "bon", EtatImage = new Bitmap(8, 8) },
            };
        }

        // Une fenêtre avec l'ancien contrôle, monté comme son propre code le monte.
        private static Form Fenetre(List<Ouvrage> liste, out GroupGridViewControl grille)
        {
            Form f = new Form { Width = 800, Height = 400 };
            grille = new GroupGridViewControl { Dock = DockStyle.Fill, AllowFilter = true, ElementNamePluriel = "ouvrages" };
            f.Controls.Add(grille);
            grille.BindData(liste);
            f.Show();
            Application.DoEvents();
            return f;
        }

        private static void Appel(object cible, Type type, string methode, params object[] args)
        {
            type.GetMethod(methode, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cible, args);
            Application.DoEvents();
        }

        // Clic sur un bouton de la barre d'outils (le contrôle qui montre l'élément).
        private static void Clic(GroupGridViewControl grille, string bouton)
        {
            Appel(grille.bar1.Controls[bouton], typeof(Control), "OnClick", EventArgs.Empty);
        }

        // Objet de chaque ligne, lu dans son Tag ("[groupe]" pour un en-tête).
        private static string[] Noms(GroupGridViewControl grille)
        {
            return grille.GroupGridView.Rows.Cast<DataGridViewRow>().Select(r => r.Tag is Ouvrage o ? o.Nom : "[groupe]").ToArray();
        }

        private static DataSourceManager Gestionnaire()
        {
            return new DataSourceManager(typeof(Ouvrage), Liste(), new BrideLor.UI.GroupGridOld.ColumnTypeOverride());
        }

        #endregion

        [Fact]
        public void Le_controle_montre_les_objets_en_groupes()
        {
            List<Ouvrage> liste = Liste();
            using (Fenetre(liste, out GroupGridViewControl grille))
            {
                Assert.Equal(new[] { "Alpha", "Bravo", "Charlie" }, Noms(grille));
                Assert.Equal("3 ouvrages", TestsCommuns.Champ<LabelItem>(grille, "lbl_Count").Text);
                grille.GroupGridView.Sort(grille.Columns["Commune"], ListSortDirection.Ascending);
                Clic(grille, "btn_Groups");
                Assert.True(grille.ShowGroups);
                Assert.Equal(new[] { "[groupe]", "[groupe]" }, Noms(grille));
                Assert.Equal(28, grille.GroupGridView.Rows[0].Height);
                Clic(grille, "btn_OpenAllGroups");
                Assert.Equal(new[] { "[groupe]", "Alpha", "Charlie", "[groupe]", "Bravo" }, Noms(grille));
                grille.SetSelectedObject(liste[1], Comparer<object>.Create((a, b) => a == b ? 0 : 1));
                Assert.Equal(new object[] { liste[1] }, grille.GetSelectedObjects());
            }
        }

        [Fact]
        public void Le_controle_trie_au_clic_sur_un_en_tete()
        {
            using (Fenetre(Liste(), out GroupGridViewControl grille))
            {
                DataGridViewCellMouseEventArgs clic = new DataGridViewCellMouseEventArgs(grille.Columns["Rang"].Index, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Appel(grille.GroupGridView, typeof(BrideLor.UI.GroupGrid.GroupGridView), "OnColumnHeaderMouseClick", clic);
                Assert.Equal(new[] { "Charlie", "Alpha", "Bravo" }, Noms(grille));
                Appel(grille.GroupGridView, typeof(BrideLor.UI.GroupGrid.GroupGridView), "OnColumnHeaderMouseClick", clic);
                Assert.Equal(new[] { "Bravo", "Alpha", "Charlie" }, Noms(grille));
            }
        }

        [Fact]
        public void Le_controle_filtre_et_compte()
        {
            using (Fenetre(Liste(), out GroupGridViewControl grille))
            {
                TestsCommuns.Champ<TextBoxItem>(grille, "txt_Filter").TextBox.Text = "Ly";
                Assert.Equal(new[] { "Alpha", "Charlie" }, Noms(grille));
                Assert.Equal("Recherche : 2 trouvés", TestsCommuns.Champ<LabelItem>(grille, "lbl_Filter").Text);
            }
        }

        [Fact]
        public void Le_controle_ouvre_son_dialogue_des_colonnes()
        {
            List<string> colonnes = null;
            using (Fenetre(Liste(), out GroupGridViewControl grille))
            {
                TestsCommuns.AvecDialogues(() => Clic(grille, "btn_Columns"), f =>
                {
                    ListView vue = TestsCommuns.Champ<ListView>(TestsCommuns.Champ<Control>(f, "columnsSelector1"), "listViewEx");
                    colonnes = vue.Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
                    vue.Items[1].Checked = false;
                    f.DialogResult = DialogResult.OK;
                });
                Assert.Equal(new[] { "Nom de l'ouvrage", "Commune", "Rang", "Visite", "État", "Pictogramme" }, colonnes);
                Assert.False(grille.Columns["Commune"].Visible);
            }
        }

        [Fact]
        public void ObjectComparer_trie_sur_une_propriete_dans_le_sens_demande()
        {
            List<Ouvrage> liste = Liste();
            liste.Sort(new ObjectComparer("Nom", ListSortDirection.Descending).Compare);
            Assert.Equal(new[] { "Charlie", "Bravo", "Alpha" }, liste.Select(o => o.Nom));
            // Une colonne image trie sur la propriété qu'elle illustre.
            liste.Sort(new ObjectComparer("EtatImage", ListSortDirection.Ascending).Compare);
            Assert.Equal(new[] { "bon", "bon", "usé" }, liste.Select(o => o.Etat));
        }

        [Fact]
        public void Fait1_le_tri_croissant_de_DataSourceManager_range_en_croissant()
        {
            DataSourceManager gestionnaire = Gestionnaire();
            gestionnaire.Sort(gestionnaire.DataGridViewColumns.Find(c => c.Name == "Rang"), SortOrder.Ascending);
            Assert.Equal(SortOrder.Ascending, gestionnaire.SortOrder);
            Assert.Equal(new[] { 1, 2, 3 }, gestionnaire.DataSourceRows.Select(r => ((Ouvrage)r.Tag).Rang));
        }

        [Fact]
        public void Fait2_une_colonne_image_se_groupe_sur_sa_propriete()
        {
            DataSourceManager gestionnaire = Gestionnaire();
            int image = gestionnaire.DataGridViewColumns.FindIndex(c => c.Name == "EtatImage");
            List<IGroupGridViewRowGroup> groupes = gestionnaire.DataSourceRows.Select(r => gestionnaire.CreateGridViewGroup(image, r)).ToList();
            Assert.Equal(new object[] { "bon", "usé", "bon" }, groupes.Select(g => g.Value));
            Assert.Equal("État : bon (0 éléments)", groupes[0].GetText(-1));
        }

        [Fact]
        public void Fait3_un_groupe_de_dates_reconnait_ses_dates()
        {
            DataSourceManager gestionnaire = Gestionnaire();
            int visite = gestionnaire.DataGridViewColumns.FindIndex(c => c.Name == "Visite");
            List<DataSourceRow> lignes = gestionnaire.DataSourceRows;
            IGroupGridViewRowGroup groupe = gestionnaire.CreateGridViewGroup(visite, lignes[0]);
            groupe.Value = lignes[0]["Visite"];
            Assert.True(groupe.MatchesValue(lignes[2]["Visite"]));
            Assert.False(groupe.MatchesValue(lignes[1]["Visite"]));
        }
    }
}
