/*
 * Drives the grouped grid control and the item picker as a form would host them. Each test builds
 * a window through one of the Fenetre overloads, which bind a list of Puits, Releve, Vanne or
 * Ouvrage objects, and then acts on it: public calls, toolbar clicks made by Clic, or protected
 * handlers called through the reflection helper Appel. Results are read back through Noms, which
 * shows group rows as "[groupe]", through cells, the clipboard, the XML layout file, or the
 * exported workbook read by LignesExcel. Dialog tests go through TestsCommuns.AvecDialogues, which
 * runs an action and passes each form it opens to a callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using BrideLor.UI.Controls;
using BrideLor.UI.GroupGrid;
using BrideLor.UI.GroupGrid.Columns;
using BrideLor.UI.GroupGrid.ComponentModel;
using BrideLor.UI.GroupGrid.Export;
using BrideLor.UI.GroupGrid.Serialization;
using BrideLor.UI.GroupGrid.Sorting;
using DevComponents.DotNetBar;
using Xunit;
using Styles = BrideLor.UI.GroupGrid.ComponentModel.DataGridViewColumnAttribute.GroupStyles;
using Types = BrideLor.UI.GroupGrid.ComponentModel.DataGridViewColumnAttribute.ColumnTypes;

namespace RepriseDonneesQUAVOVIK.Tests
{
    // Grille groupée (GroupGridViewControl) et recherche-sélection (BaseItemPicker), utilisées comme
    // un appelant le fait : un contrôle dans une fenêtre, une liste d'objets. Demande un DISPLAY.
    public class GroupGridTests
    {
        /// <summary>
        /// Well record used by most tests. Its attributes set each column's header, width,
        /// visibility and grouping style.
        /// </summary>
        public class Puits
        {
            /// <summary>
            /// The DisplayName becomes the header text, and the 120 becomes the column width.
            /// </summary>
            [DisplayName("Nom du puits"), DataGridViewColumn(Types.Normal, 120, false)]
            public string Nom { get; set; }
            /// <summary>
            /// Alphabetic grouping puts Lyon, Lys and Lille in one group and Paris in another.
            /// </summary>
            [DataGridViewColumn(Types.Normal, 90, false, Styles.Alphabetic, true, 0)]
            public string Commune { get; set; }
            /// <summary>
            /// Without an attribute the property still gets a column, and it shows the raw double.
            /// </summary>
            public double Profondeur { get; set; }
            /// <summary>
            /// The tests assert that this column starts hidden, while Nom and Commune start
            /// visible.
            /// </summary>
            [DataGridViewColumn(Types.Normal, 80, false, Styles.Default, false, 0)]
            public string Remarque { get; set; }
            /// <summary>
            /// Browsable(false) keeps this counter out of the columns; only the four other
            /// properties appear.
            /// </summary>
            [Browsable(false)]
            public int Sauvegardes { get; set; }

            /// <summary>
            /// The inline-edit tests read Sauvegardes after a commit to see that the grid saved the
            /// edited object.
            /// </summary>
            public void Save()
            {
                Sauvegardes++;
            }
        }

        private class PuitsPicker : BaseItemPicker
        {
            public List<Puits> Liste;

            /// <summary>
            /// Only an exact, case-sensitive name match resolves the typed text to a well.
            /// </summary>
            protected override object findExactMatch(string searchString)
            {
                return Liste.Find(p => p.Nom == searchString);
            }

            public override void FillSearchGrid(DataGridView dataGridView, string p)
            {
                // Wells whose name contains the search text become rows of name and commune. Tag
                // keeps the well, which a double-click then sets as the picker's Value.
                foreach (Puits x in Liste.Where(x => x.Nom.Contains(p)))
                {
                    dataGridView.Rows[dataGridView.Rows.Add(x.Nom, x.Commune)].Tag = x;
                }
            }

            public override void resetProperties()
            {
            }
        }

        #region Outils

        private static List<Puits> Liste()
        {
            // Depths rank Charlie 7 < Alpha 12.5 < Delta 25 < Bravo 40. Three communes start with
            // L and one with P, and only Alpha and Charlie have a remark.
            return new List<Puits>
            {
                new Puits { Nom = "Alpha", Commune = "Lyon", Profondeur = 12.5, Remarque = "sec" },
                new Puits { Nom = "Bravo", Commune = "Paris", Profondeur = 40 },
                new Puits { Nom = "Charlie", Commune = "Lille", Profondeur = 7, Remarque = "crue" },
                new Puits { Nom = "Delta", Commune = "Lys", Profondeur = 25 },
            };
        }

        // Une fenêtre avec la grille des puits, comme un appelant la monte.
        private static Form Fenetre(List<Puits> puits, out GroupGridViewControl grille, Action<GroupGridViewControl> avant = null)
        {
            // AllowFilter and AllowEdit are turned on before binding, and ElementNamePluriel is
            // the plural word for the items.
            Form f = new Form { Width = 800, Height = 400 };
            grille = new GroupGridViewControl { Dock = DockStyle.Fill, AllowFilter = true, AllowEdit = true, ElementNamePluriel = "puits" };
            f.Controls.Add(grille);
            // The callback runs before DataType and BindData, so settings such as
            // ColumnTypeOverride, AllowSaisieEnLigne or DefaultConfigurationExec are already there
            // when the columns are built.
            if (avant != null) avant(grille);
            grille.DataType = typeof(Puits);
            grille.BindData(puits);
            // Showing the form and pumping messages creates and lays out the control before any
            // assert.
            f.Show();
            Application.DoEvents();
            return f;
        }

        private static GroupGridView Vue(GroupGridViewControl grille)
        {
            // The inner grid view is needed to call its protected handlers and to read row counts.
            return (GroupGridView)grille.GetDataGridView();
        }

        private static object Appel(object cible, string methode, params object[] args)
        {
            Type t = cible.GetType();
            while (t.GetMethod(methode, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) == null) t = t.BaseType;
            return t.GetMethod(methode, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Invoke(cible, args);
        }

        // Clic sur un bouton de la barre d'outils (l'élément est montré par un contrôle de la Bar).
        private static void Clic(GroupGridViewControl grille, string bouton)
        {
            // OnClick is invoked on the control that displays the toolbar item, and DoEvents lets
            // the work it queues run before the asserts.
            Appel(grille.bar1.Controls[bouton], "OnClick", EventArgs.Empty);
            Application.DoEvents();
        }

        private static List<string> Noms(GroupGridViewControl grille)
        {
            List<string> noms = new List<string>();
            // A row whose item is not a Puits is a group header and shows as "[groupe]".
            for (int i = 0; i < Vue(grille).RowCount; i++) noms.Add(grille.GetItemAt(i) is Puits p ? p.Nom : "[groupe]");
            return noms;
        }

        private static T Trouver<T>(Control parent) where T : Control
        {
            // Depth-first: each child is tested before its own children are searched, and the
            // first match wins.
            foreach (Control c in parent.Controls)
            {
                T t = c as T ?? Trouver<T>(c);
                if (t != null) return t;
            }
            return null;
        }

        private static string Xml(GroupGridViewConfig config)
        {
            StringWriter texte = new StringWriter();
            // This produces the XML string form that DefaultConfigurationExec takes.
            new XmlSerializer(typeof(GroupGridViewConfig)).Serialize(texte, config);
            return texte.ToString();
        }

        // Nom et profondeur des lignes de la feuille exportée, relues par la fabrique du stand-in OleDb du
        // programme (type nommé par son nom : System.Data l'a aussi) ; le fichier est ensuite supprimé.
        private static List<string> LignesExcel(string fichier, string ordre, string colonnes = "[Nom du puits], Profondeur")
        {
            List<string> lignes = new List<string>();
            // The factory is read from the static Instance field of the type of that name in the
            // grid's assembly, not from the System.Data type with the same name.
            DbProviderFactory fabrique = (DbProviderFactory)typeof(GroupGridView).Assembly.GetType("System.Data.OleDb.OleDbFactory").GetField("Instance").GetValue(null);
            using (DbConnection connexion = fabrique.CreateConnection())
            {
                connexion.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + fichier + ";Extended Properties=\"Excel 12.0 Xml;HDR=YES\";";
                connexion.Open();
                DbCommand commande = connexion.CreateCommand();
                // The sheet name comes from sqlite_master, SQLite's catalogue of tables, through
                // the same connection; the first table must be one that the export named
                // "Export_…".
                commande.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table'";
                string feuille = (string)commande.ExecuteScalar();
                Assert.StartsWith("Export_", feuille);
                // The sheet is addressed as [name$], as in an Excel OLE DB query. Each row becomes
                // "first column=second column".
                commande.CommandText = "SELECT " + colonnes + " FROM [" + feuille + "$] " + ordre;
                using (DbDataReader lecteur = commande.ExecuteReader())
                {
                    while (lecteur.Read()) lignes.Add(lecteur.GetValue(0) + "=" + lecteur.GetValue(1));
                }
            }
            // The file is deleted once read, so each exported file can be checked only once.
            File.Delete(fichier);
            return lignes;
        }

        [DllImport("libc")]
        private static extern IntPtr readlink(string chemin, byte[] tampon, IntPtr taille);

        // Descripteurs du processus ouverts sur ce fichier (liens de /proc/self/fd).
        private static int Ouvertures(string fichier)
        {
            byte[] tampon = new byte[4096];
            // Each entry of /proc/self/fd is a link to what the descriptor has open. Entries whose
            // target is the file's full path are counted, and a failed readlink (n ≤ 0) is
            // skipped. This works only on Linux.
            return Directory.GetFiles("/proc/self/fd").Count(fd =>
            {
                int n = (int)readlink(fd, tampon, (IntPtr)tampon.Length);
                return n > 0 && Encoding.UTF8.GetString(tampon, 0, n) == Path.GetFullPath(fichier);
            });
        }

        #endregion

        [Fact]
        public void Les_colonnes_viennent_des_attributs()
        {
            List<Puits> puits = Liste();
            // Disposing the form at the end of the using block also disposes the grid it holds.
            using (Fenetre(puits, out GroupGridViewControl grille))
            {
                // Sauvegardes is absent because of Browsable(false), and the remaining columns
                // keep the order the properties are declared in.
                Assert.Equal(new[] { "Nom", "Commune", "Profondeur", "Remarque" }, grille.Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
                Assert.Equal("Nom du puits", grille.Columns["Nom"].HeaderText);
                Assert.Equal(120, grille.Columns["Nom"].Width);
                Assert.False(grille.Columns["Remarque"].Visible);
                // Each column's Tag is a ColumnInfo tying it to the property it shows.
                Assert.Equal("Commune", ((ColumnInfo)grille.Columns["Commune"].Tag).PropertyInfo.Name);
                // Unsorted rows follow the list, so row 1 is Bravo, and its depth cell holds the
                // double 40.0.
                Assert.Equal("Bravo", Vue(grille).Rows[1].Cells["Nom"].Value);
                Assert.Equal(40.0, Vue(grille).Rows[1].Cells["Profondeur"].Value);
            }
        }

        [Fact]
        public void Groupes_par_colonne_ouverts_et_fermes()
        {
            using (Fenetre(Liste(), out GroupGridViewControl grille))
            {
                grille.Sort("Commune", ListSortDirection.Ascending);
                // Groups follow the sorted column. Commune groups alphabetically, so there are two
                // closed groups: L for Lille, Lyon and Lys, and P for Paris.
                Clic(grille, "btn_Groups");
                Assert.True(grille.ShowGroups);
                Assert.Equal(new[] { "[groupe]", "[groupe]" }, Noms(grille));
                // A click on the second row, the P group header, opens it and shows Bravo under
                // it.
                Appel(Vue(grille), "OnCellClick", new DataGridViewCellEventArgs(0, 1));
                Assert.Equal(new[] { "[groupe]", "[groupe]", "Bravo" }, Noms(grille));
                Clic(grille, "btn_OpenAllGroups");
                // Inside the L group, wells follow commune order: Lille, Lyon, Lys.
                Assert.Equal(new[] { "[groupe]", "Charlie", "Alpha", "Delta", "[groupe]", "Bravo" }, Noms(grille));
                Clic(grille, "btn_CloseAllGroups");
                // Closing every group leaves only the two header rows.
                Assert.Equal(2, Vue(grille).RowCount);
            }
        }

        [Fact]
        public void Tri_sur_une_colonne()
        {
            using (Fenetre(Liste(), out GroupGridViewControl grille))
            {
                grille.Sort("Profondeur", ListSortDirection.Descending);
                // Descending depth: 40, 25, 12.5, 7.
                Assert.Equal(new[] { "Bravo", "Delta", "Alpha", "Charlie" }, Noms(grille));
                // Sortable must be on, or the header click below would not sort.
                grille.Sortable = true;
                // Row index -1 is the header row.
                DataGridViewCellMouseEventArgs clic = new DataGridViewCellMouseEventArgs(grille.Columns["Profondeur"].Index, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                // Clicking the header of the column already sorted descending turns the sort to
                // ascending, and the glyph follows.
                Appel(Vue(grille), "OnColumnHeaderMouseClick", clic);
                Assert.Equal(new[] { "Charlie", "Alpha", "Delta", "Bravo" }, Noms(grille));
                Assert.Equal(SortOrder.Ascending, grille.Columns["Profondeur"].HeaderCell.SortGlyphDirection);
            }
        }

        [Fact]
        public void Filtre_tous_champs_champs_visibles_un_champ()
        {
            using (Fenetre(Liste(), out GroupGridViewControl grille))
            {
                TextBox saisie = TestsCommuns.Champ<TextBoxItem>(grille, "txt_Filter").TextBox;
                LabelItem resultat = TestsCommuns.Champ<LabelItem>(grille, "lbl_Filter");
                // Setting the text filters at once: "Ly" matches the communes Lyon and Lys.
                saisie.Text = "Ly";
                Assert.Equal(new[] { "Alpha", "Delta" }, Noms(grille));
                // The label counts matches and uses the plural form here.
                Assert.Equal("Recherche : 2 trouvés", resultat.Text);
                saisie.Text = "crue";
                // "crue" is only in Remarque, a hidden column, and by default only visible fields
                // are searched.
                Assert.Empty(Noms(grille));
                TestsCommuns.Champ<ToolStripMenuItem>(grille, "cmi_AllFields").PerformClick();
                Assert.Equal(new[] { "Charlie" }, Noms(grille));
                // "ar" matches Bravo through its commune, Paris, and Charlie through its name.
                saisie.Text = "ar";
                TestsCommuns.Champ<ToolStripMenuItem>(grille, "cmi_VisibleFields").PerformClick();
                Assert.Equal(new[] { "Bravo", "Charlie" }, Noms(grille));
                // This fills the context menu with one item per column.
                Appel(grille, "populateFilterSearchColumns");
                ContextMenuStrip menu = TestsCommuns.Champ<ContextMenuStrip>(grille, "contextMenuStrip1");
                // Choosing the "Nom du puits" item limits the search to names, so Paris no longer
                // matches and only Charlie is left.
                menu.Items.Cast<ToolStripItem>().First(i => i.Text == "Nom du puits").PerformClick();
                Assert.Equal(new[] { "Charlie" }, Noms(grille));
                // With one match the label uses the singular.
                Assert.Equal("Recherche : 1 trouvé", resultat.Text);
            }
        }

        [Fact]
        public void Selection_lue_et_posee_avec_ses_evenements()
        {
            List<Puits> puits = Liste();
            using (Fenetre(puits, out GroupGridViewControl grille))
            {
                int changements = 0, doubleClics = 0;
                grille.SelectionChanged += (s, e) => changements++;
                grille.RowDoubleClick += (s, e) => doubleClics++;
                // Setting the selection raises SelectionChanged at least once.
                grille.SetSelectedObject(puits[2], null);
                Assert.Same(puits[2], grille.GetSelectedObject());
                Assert.True(changements > 0);
                // The objects are passed as Delta then Alpha but come back in row order, Alpha
                // then Delta.
                grille.SetSelectedObject(new object[] { puits[3], puits[0] });
                Assert.Equal(new object[] { puits[0], puits[3] }, grille.GetSelectedObjects());
                // A double-click on a cell of row 1 raises RowDoubleClick once.
                Appel(Vue(grille), "OnCellDoubleClick", new DataGridViewCellEventArgs(0, 1));
                Assert.Equal(1, doubleClics);
            }
        }

        [Fact]
        public void Ajout_suppression_et_mise_a_jour_de_lignes()
        {
            List<Puits> puits = Liste();
            using (Fenetre(puits, out GroupGridViewControl grille))
            {
                grille.Sort("Commune", ListSortDirection.Ascending);
                grille.ShowGroups = true;
                Puits echo = new Puits { Nom = "Echo", Commune = "Pau" };
                // Echo's commune, Pau, puts it in the P group. Adding it selects it, which opens
                // that group: L header, P header, Bravo, Echo.
                grille.AddItem(echo);
                Assert.Same(echo, grille.GetSelectedObject());
                Assert.Equal(new[] { "[groupe]", "[groupe]", "Bravo", "Echo" }, Noms(grille));
                grille.RemoveItem(echo);
                grille.AddItems(new List<object> { new Puits { Nom = "Fox", Commune = "Lens" }, echo });
                // Four wells plus Fox and Echo make six items.
                Assert.Equal(6, grille.GetItems().Length);
                grille.RemoveItems(new List<object> { echo });
                Assert.Equal(5, grille.GetItems().Length);
                puits[1].Commune = "Laon";
                // Once Bravo moves to Laon and its row is updated, the P group is empty and
                // disappears, leaving one closed L group.
                grille.UpdateRow(grille.GetObjectIndex(puits[1], null));
                Assert.Equal(new[] { "[groupe]" }, Noms(grille));
                grille.SetSelectedObject(puits[1], null);
                // Selecting Bravo opens the L group: one header and five wells make six rows.
                Assert.Equal(6, Vue(grille).RowCount);
            }
        }

        [Fact]
        public void Boutons_et_touche_Suppr_levent_leurs_evenements()
        {
            List<Puits> puits = Liste();
            using (Fenetre(puits, out GroupGridViewControl grille))
            {
                List<string> vus = new List<string>();
                grille.ButtonAddClicked += (s, e) => vus.Add("ajout");
                grille.ButtonMajClicked += (s, e) => vus.Add("modif");
                grille.ButtonDelClicked += (s, e) => vus.Add("suppr");
                grille.ButtonRefreshClicked += (s, e) => vus.Add("actualiser");
                grille.SetSelectedObject(puits[0], null);
                foreach (string b in new[] { "btn_Add", "btn_Maj", "btn_Del", "btn_Refresh" }) Clic(grille, b);
                // Releasing Delete in the grid view raises ButtonDelClicked, like the delete
                // button.
                Appel(Vue(grille), "OnKeyUp", new KeyEventArgs(Keys.Delete));
                Assert.Equal(new[] { "ajout", "modif", "suppr", "actualiser", "suppr" }, vus);
            }
        }

        [Fact]
        public void Saisie_en_ligne_ecrit_dans_l_objet_et_l_enregistre()
        {
            List<Puits> puits = Liste();
            // Nom gets an editable text column, and inline editing is allowed before binding.
            using (Fenetre(puits, out GroupGridViewControl grille, g => { g.ColumnTypeOverride["Nom"] = typeof(TextBoxColumn); g.AllowSaisieEnLigne = true; }))
            {
                GroupGridView vue = Vue(grille);
                Assert.True(grille.SaisieEnLigne);
                vue.CurrentCell = vue.Rows[1].Cells["Nom"];
                // BeginEdit(true) selects the cell's text; EndEdit commits.
                Assert.True(vue.BeginEdit(true));
                vue.EditingControl.Text = "Bravo 2";
                Assert.True(vue.EndEdit());
                // The commit writes the text into the property, calls Save, and refreshes the
                // cell.
                Assert.Equal("Bravo 2", puits[1].Nom);
                Assert.True(puits[1].Sauvegardes > 0);
                Assert.Equal("Bravo 2", vue.Rows[1].Cells["Nom"].Value);
            }
            // Colonne texte de GroupGridOld : le texte saisi, puis une autre cellule, arrive à l'objet et est enregistré.
            puits = Liste();
            using (Fenetre(puits, out GroupGridViewControl grille, g => { g.ColumnTypeOverride["Nom"] = typeof(BrideLor.UI.GroupGridOld.Columns.TextBoxColumn); g.AllowSaisieEnLigne = true; }))
            {
                GroupGridView vue = Vue(grille);
                vue.CurrentCell = vue.Rows[1].Cells["Nom"];
                Assert.True(vue.BeginEdit(true));
                vue.EditingControl.Text = "Bravo 2";
                // With this column, moving to another cell is enough to commit the edit in
                // progress.
                vue.CurrentCell = vue.Rows[1].Cells["Profondeur"];
                Assert.Equal("Bravo 2", puits[1].Nom);
                Assert.True(puits[1].Sauvegardes > 0);
                // Un filtre retire la ligne de la cellule courante : elle est quittée sans rien écrire dans l'objet.
                vue.CurrentCell = vue.Rows[1].Cells["Nom"];
                // The filter "Alpha" matches only Alpha, so Bravo's row goes.
                grille.SetFilterString("Alpha");
                Assert.Equal(1, vue.RowCount);
                Assert.Equal("Bravo 2", puits[1].Nom);
            }
        }

        [Fact]
        public void Dialogue_des_colonnes_coche_ordonne_et_reinitialise()
        {
            using (Fenetre(Liste(), out GroupGridViewControl grille))
            {
                TestsCommuns.AvecDialogues(() => Clic(grille, "btn_Columns"), f =>
                {
                    ListView liste = Trouver<ListView>(f);
                    // Commune is unchecked to hide it, and Profondeur is selected so the up button
                    // moves it.
                    liste.Items.Cast<ListViewItem>().First(i => i.Text == "Commune").Checked = false;
                    liste.Items.Cast<ListViewItem>().First(i => i.Text == "Profondeur").Selected = true;
                    // Moving Profondeur up one place takes it from display index 2 to 1.
                    TestsCommuns.Champ<ButtonX>(f, "btn_up").PerformClick();
                    f.DialogResult = DialogResult.OK;
                });
                Assert.False(grille.Columns["Commune"].Visible);
                Assert.Equal(1, grille.Columns["Profondeur"].DisplayIndex);
                TestsCommuns.AvecDialogues(() => Clic(grille, "btn_Columns"), f =>
                {
                    // Reset asks for confirmation first, and the nested handler answers Yes.
                    TestsCommuns.AvecDialogues(() => TestsCommuns.Champ<ButtonX>(f, "btnReinit").PerformClick(), m => m.DialogResult = DialogResult.Yes);
                    f.DialogResult = DialogResult.OK;
                });
                // The reset restores the starting layout: Commune visible again and Profondeur
                // back at index 2.
                Assert.True(grille.Columns["Commune"].Visible);
                Assert.Equal(2, grille.Columns["Profondeur"].DisplayIndex);
            }
        }

        [Fact]
        public void Copie_de_la_selection_dans_le_presse_papiers()
        {
            List<Puits> puits = Liste();
            using (Fenetre(puits, out GroupGridViewControl grille))
            {
                grille.SetSelectedObject(new object[] { puits[0], puits[2] });
                Clic(grille, "btn_CopySelection");
                string[] lignes = Clipboard.GetText().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                // The first line holds the headers of the visible columns only, since Remarque is
                // hidden. Then one line per selected object follows in row order. The depth is
                // joined as a string with the current culture, matching the grid's own text.
                Assert.Equal(new[] { "Nom du puits\tCommune\tProfondeur", "Alpha\tLyon\t" + 12.5, "Charlie\tLille\t7" }, lignes);
            }
        }

        [Theory]
        [InlineData(".xls")]
        [InlineData(".xlsx")]
        public void Export_Excel_de_toute_la_liste(string extension)
        {
            // A unique file name for each run and each extension.
            string fichier = Path.Combine(Path.GetTempPath(), "grille_" + Guid.NewGuid().ToString("N") + extension);
            using (Fenetre(Liste(), out GroupGridViewControl grille))
            {
                // An export with no errors returns an empty collection.
                Assert.Empty(Excel.ExportGroupGridViewToExcel(fichier, grille));
                // Une feuille qui existe déjà : l'export échoue sans garder le classeur ouvert.
                Assert.Empty(Excel.ExportGroupGridViewToExcel(fichier, grille, "Export_bis", null));
                // Adding "Export_bis" again throws, and afterwards the process must have no
                // descriptor open on the file.
                Assert.Throws<Exception>(() => Excel.ExportGroupGridViewToExcel(fichier, grille, "Export_bis", null));
                Assert.Equal(0, Ouvertures(fichier));
            }
            // The first sheet holds all four wells, read back by ascending depth.
            Assert.Equal(new[] { "Charlie=7", "Alpha=" + 12.5, "Delta=25", "Bravo=40" }, LignesExcel(fichier, "ORDER BY Profondeur"));
        }

        [Fact]
        public void Disposition_enregistree_puis_appliquee()
        {
            string fichier = Path.Combine(Path.GetTempPath(), "disposition_" + Guid.NewGuid().ToString("N") + ".xml");
            using (Fenetre(Liste(), out GroupGridViewControl grille))
            {
                grille.Columns["Remarque"].Visible = true;
                grille.Columns["Profondeur"].Width = 55;
                // A descending Commune sort with groups shown is part of the layout being saved.
                grille.Sort("Commune", ListSortDirection.Descending);
                grille.ShowGroups = true;
                TestsCommuns.AvecDialogues(grille.SaveAs, f =>
                {
                    // In the save dialog, the editable combo box takes the path and the button
                    // whose text contains "Save" writes it.
                    f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = fichier;
                    f.Controls.OfType<Button>().First(b => b.Text.Contains("Save")).PerformClick();
                });
            }
            GroupGridViewConfig config;
            using (StreamReader lecteur = new StreamReader(fichier))
            {
                // The file holds a GroupGridViewConfig as XML, read after the first window is
                // gone.
                config = (GroupGridViewConfig)new XmlSerializer(typeof(GroupGridViewConfig)).Deserialize(lecteur);
            }
            File.Delete(fichier);
            using (Fenetre(Liste(), out GroupGridViewControl grille))
            {
                // Applied to a fresh grid, the layout restores visibility, width, groups and sort
                // direction.
                grille.ApplyConfig(config);
                Assert.True(grille.Columns["Remarque"].Visible);
                Assert.Equal(55, grille.Columns["Profondeur"].Width);
                Assert.True(grille.ShowGroups);
                // The restored groups are the two closed Commune groups.
                Assert.Equal(new[] { "[groupe]", "[groupe]" }, Noms(grille));
                Assert.Equal(SortOrder.Descending, grille.Columns["Commune"].HeaderCell.SortGlyphDirection);
            }
        }

        [Fact]
        public void Recherche_et_choix_d_un_element()
        {
            List<Puits> puits = Liste();
            using (Form f = new Form())
            using (PuitsPicker picker = new PuitsPicker { Liste = puits })
            {
                f.Controls.Add(picker);
                f.Show();
                picker.Text = "Bravo";
                Message msg = new Message();
                // Return resolves the typed text through findExactMatch and sets Value to Bravo.
                Appel(picker, "ProcessCmdKey", msg, Keys.Return);
                Assert.Same(puits[1], picker.Value);
                // Delete clears Value.
                Appel(picker, "ProcessCmdKey", msg, Keys.Delete);
                Assert.Null(picker.Value);
                BaseItemSearchGrid recherche = TestsCommuns.Champ<BaseItemSearchGrid>(picker, "referentielItemSearchGrid1");
                picker.ShowDropDown();
                // "har" matches only Charlie, so the search grid has one row.
                recherche.SearchString = "har";
                DataGridView resultats = TestsCommuns.Champ<DataGridView>(recherche, "dataGridViewX1");
                Assert.Equal(1, resultats.Rows.Count);
                resultats.Rows[0].Selected = true;
                // Double-clicking the selected row sets Value to the object stored in its Tag.
                Appel(resultats, "OnDoubleClick", EventArgs.Empty);
                Assert.Same(puits[2], picker.Value);
            }
        }

        // Défaut 2 : DefaultConfigurationExec n'arrivait pas à la grille.
        [Fact]
        public void La_configuration_par_defaut_arrive_a_la_grille()
        {
            GroupGridViewConfig config = new GroupGridViewConfig();
            // The config hides Commune and sets its width to 70.
            config.GroupGridColumns.Add(new GroupGridColumnConfig { Name = "Commune", Visible = false, Width = 70, DisplayIndex = 0 });
            // The XML is assigned before binding, and the assert shows the new columns take it.
            using (Fenetre(Liste(), out GroupGridViewControl grille, g => g.DefaultConfigurationExec = Xml(config)))
            {
                Assert.False(grille.Columns["Commune"].Visible);
                Assert.Equal(70, grille.Columns["Commune"].Width);
            }
        }

        // Défaut 3 : le 02/01/2024 face au 10/01/2024 donnait "Mai prochain" (semaines FirstFullWeek).
        [Fact]
        public void Groupe_de_dates_d_une_semaine_a_l_autre_du_meme_mois()
        {
            OutlookDateTimeGroup groupe = new OutlookDateTimeGroup();
            // Two dates eight days apart in the same month give a code, which groupName turns into
            // "last week".
            object code = Appel(groupe, "compare", new DateTime(2024, 1, 2), new DateTime(2024, 1, 10));
            Assert.Equal("La semaine dernière", Appel(groupe, "groupName", code));
            // Une date nulle (cellule vide) faisait échouer Value.
            groupe.Value = null;
            // A null value is accepted and matches null.
            Assert.True(groupe.MatchesValue(null));
            // Même règle dans celui de GroupGridOld.
            BrideLor.UI.GroupGridOld.Sorting.OutlookDateTimeGroup ancien = new BrideLor.UI.GroupGridOld.Sorting.OutlookDateTimeGroup();
            Assert.Equal("La semaine dernière", Appel(ancien, "groupName", Appel(ancien, "compare", new DateTime(2024, 1, 2), new DateTime(2024, 1, 10))));
        }

        // Défaut 4 : un groupe alphabétique de valeurs vides faisait échouer le tri des groupes.
        [Fact]
        public void Groupes_alphabetiques_avec_des_valeurs_vides()
        {
            List<Puits> puits = Liste();
            // Alpha and Delta get an empty commune, which forms its own alphabetic group.
            puits[0].Commune = "";
            puits[3].Commune = "";
            using (Fenetre(puits, out GroupGridViewControl grille))
            {
                grille.Sort("Commune", ListSortDirection.Ascending);
                grille.ShowGroups = true;
                Clic(grille, "btn_OpenAllGroups");
                // The empty group sorts first, then L with Charlie, then P with Bravo. Alpha and
                // Delta share the empty group in an order the test does not fix, so both show as
                // "?".
                Assert.Equal(new[] { "[groupe]", "?", "?", "[groupe]", "Charlie", "[groupe]", "Bravo" }, Noms(grille).Select(n => n == "Alpha" || n == "Delta" ? "?" : n));
            }
            // Un groupe alphabétique face à une date la compare par sa première lettre (il levait une FormatException).
            DateTime date = new DateTime(2024, 3, 5);
            // An alphabetic group holding a date compares equal to that same date.
            Assert.Equal(0, new AlphabeticGroup { Value = date }.CompareTo(date));
            // Une case à cocher vide (null, DBNull, "" que la grille donne pour null) faisait échouer l'en-tête.
            foreach (object vide in new object[] { null, DBNull.Value, "" })
            {
                // For each empty value, the header shows the column name, an empty value (hence
                // the double space) and the item count.
                Assert.Equal("Contrôle :  (1 élément)", new DefaultGroup(new DataGridViewCheckBoxColumn { HeaderText = "Contrôle" }) { Value = vide, ItemCount = 1 }.GetText());
            }
            // Le groupe alphabétique de GroupGridOld sur une date : il ne garde que son premier caractère.
            Assert.Equal(0, new BrideLor.UI.GroupGridOld.Sorting.AlphabeticGroup { Value = date }.CompareTo(date));
        }

        /// <summary>
        /// Record with numeric, date and image columns, used for sort order, drawing, copy and
        /// export.
        /// </summary>
        public class Releve
        {
            public string Nom { get; set; }
            public int Numero { get; set; }
            public double Niveau { get; set; }
            /// <summary>
            /// OutlookDateTime groups dates by how far they are from today.
            /// </summary>
            [DataGridViewColumn(Types.Normal, 90, false, Styles.OutlookDateTime, true, 0)]
            public DateTime Date { get; set; }
            /// <summary>
            /// The Image type shows the bitmap. The tests show that copy, export and sort use Etat
            /// in its place.
            /// </summary>
            [DataGridViewColumn(Types.Image)]
            public Image EtatImage { get; set; }
            public string Etat { get; set; }
        }

        // Une fenêtre avec la grille des relevés (BindData prend le type des objets).
        private static Form Fenetre(List<Releve> releves, out GroupGridViewControl grille)
        {
            // The window is built with Puits columns and rebound to relevés, so the second
            // BindData sets the columns from the new objects.
            Form f = Fenetre(new List<Puits>(), out grille);
            grille.BindData(releves);
            Application.DoEvents();
            return f;
        }

        [Fact]
        public void ObjectComparer_trie_sur_une_propriete_dans_le_sens_demande()
        {
            List<Releve> liste = new List<Releve> { new Releve { Nom = "Alpha", Etat = "bon" }, new Releve { Nom = "Bravo", Etat = "usé" }, new Releve { Nom = "Charlie", Etat = "bon" } };
            // ObjectComparer sorts on the named property in the given direction: Charlie, Bravo,
            // Alpha.
            liste.Sort(new BrideLor.UI.GroupGridOld.ObjectComparer("Nom", ListSortDirection.Descending).Compare);
            Assert.Equal(new[] { "Charlie", "Bravo", "Alpha" }, liste.Select(o => o.Nom));
            // Une colonne image trie sur la propriété qu'elle illustre.
            liste.Sort(new BrideLor.UI.GroupGridOld.ObjectComparer("EtatImage", ListSortDirection.Ascending).Compare);
            // Only Etat is compared, so the two "bon" rows may come in either order.
            Assert.Equal(new[] { "bon", "bon", "usé" }, liste.Select(o => o.Etat));
        }

        // Une image nulle faisait échouer le dessin de la grille.
        [Fact]
        public void Image_nulle_dessinee_en_cellule_vide()
        {
            using (Fenetre(new List<Releve> { new Releve { Nom = "R0" } }, out GroupGridViewControl grille))
            using (Bitmap bmp = new Bitmap(grille.Width, grille.Height))
            {
                GroupGridView vue = Vue(grille);
                // The grid is painted into a bitmap, and the image cell is read back pixel by
                // pixel.
                vue.DrawToBitmap(bmp, new Rectangle(0, 0, vue.Width, vue.Height));
                Rectangle cellule = vue.GetCellDisplayRectangle(grille.Columns["EtatImage"].Index, 0, false);
                // The colour near the cell's corner is the background. Every pixel one step inside
                // the borders must match it, so nothing was drawn.
                Color fond = bmp.GetPixel(cellule.X + 2, cellule.Y + 2);
                for (int x = cellule.Left + 1; x < cellule.Right - 1; x++)
                    for (int y = cellule.Top + 1; y < cellule.Bottom - 1; y++) Assert.Equal(fond, bmp.GetPixel(x, y));
            }
        }

        // Les groupes suivaient l'ordre de leur texte (nombres) ou du code des dates, pas celui du tri.
        [Fact]
        public void Groupes_dans_l_ordre_du_tri_nombres_et_dates()
        {
            DateTime d = DateTime.Now;
            // int.MinValue ranks lowest. Compared as text, "10" and "100" would come before "5"
            // and "9".
            int[] numeros = { int.MinValue, 5, 9, 10, 100 };
            double[] niveaux = { 3.5, 7, 12.5, 25, 40 };
            // Two years ago, one year ago, seven months ago, two months ago and a year ahead, so
            // each date falls in its own group.
            DateTime[] dates = { d.AddYears(-2), d.AddYears(-1), d.AddMonths(-7), d.AddMonths(-2), d.AddYears(1) };
            // R0 à R4 dans l'ordre croissant de chaque colonne, liés dans le désordre.
            List<Releve> releves = new[] { 3, 0, 4, 1, 2 }.Select(i => new Releve { Nom = "R" + i, Numero = numeros[i], Niveau = niveaux[i], Date = dates[i] }).ToList();
            using (Fenetre(releves, out GroupGridViewControl grille))
            {
                grille.Sort("Nom", ListSortDirection.Ascending);
                grille.ShowGroups = true;
                foreach (string colonne in new[] { "Numero", "Niveau", "Date" })
                {
                    string[] attendus = { "R0", "R1", "R2", "R3", "R4" };
                    foreach (ListSortDirection sens in new[] { ListSortDirection.Ascending, ListSortDirection.Descending })
                    {
                        grille.Sort(colonne, sens);
                        Clic(grille, "btn_OpenAllGroups");
                        // Group rows are dropped by OfType, and the remaining items must follow
                        // the sort order in each direction.
                        Assert.Equal(attendus, Enumerable.Range(0, Vue(grille).RowCount).Select(grille.GetItemAt).OfType<Releve>().Select(r => r.Nom));
                        // Reversed after the ascending pass so the descending pass expects R4 to
                        // R0. The array is rebuilt for each column.
                        Array.Reverse(attendus);
                    }
                }
            }
        }

        // Sous Mono, GetFirstColumn rend null : « Groupes » sans tri ne montrait aucun groupe.
        [Fact]
        public void Groupes_sans_tri_sur_la_premiere_colonne_affichee()
        {
            List<Puits> puits = Liste();
            using (Fenetre(puits, out GroupGridViewControl grille))
            {
                Clic(grille, "btn_Groups");
                // Without a sort, groups follow the first displayed column, Nom, and each name
                // starts with its own letter: four groups.
                Assert.Equal(new[] { "[groupe]", "[groupe]", "[groupe]", "[groupe]" }, Noms(grille));
                grille.SetSelectedObject(puits[2], null);
                // Selecting Charlie opens the third group.
                Assert.Equal(new[] { "[groupe]", "[groupe]", "[groupe]", "Charlie", "[groupe]" }, Noms(grille));
                Assert.Same(puits[2], Vue(grille).FirstSelectedObject);
            }
        }

        // La copie écrivait "System.Drawing.Bitmap" ; la règle de l'export Excel : l'infobulle, sinon "X", sinon rien.
        // L'export écrivait "X" pour une image absente et échouait sur une date absente.
        [Fact]
        public void Copie_et_export_d_une_colonne_image_infobulle_sinon_X()
        {
            string fichier = Path.Combine(Path.GetTempPath(), "grille_" + Guid.NewGuid().ToString("N") + ".xlsx");
            List<Releve> releves = new List<Releve>
            {
                new Releve { Nom = "R0", EtatImage = new Bitmap(8, 8), Etat = "sec" },
                new Releve { Nom = "R1", EtatImage = new Bitmap(8, 8) },
                new Releve { Nom = "R2" },
            };
            using (Fenetre(releves, out GroupGridViewControl grille))
            {
                grille.SetSelectedObject(releves.ToArray());
                Clic(grille, "btn_CopySelection");
                // Empty entries are kept so an empty cell still has its place.
                string[] lignes = Clipboard.GetText().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                // Header, then R0, R1 and R2: the header is empty, R0 with an image and Etat gives
                // "sec", R1 with an image only gives "X", and R2 without an image gives nothing.
                Assert.Equal(new[] { "", "sec", "X", "" }, lignes.Take(4).Select(l => l.Split('\t')[grille.Columns["EtatImage"].DisplayIndex]));
                Assert.Empty(Excel.ExportGroupGridViewToExcel(fichier, grille));
            }
            // The sheet rows, in insertion order, follow the same rule.
            Assert.Equal(new[] { "R0=sec", "R1=X", "R2=" }, LignesExcel(fichier, "ORDER BY rowid", "Nom, EtatImage"));
        }

        public enum Etats { Ouvert, Ferme }

        public class Vanne
        {
            public bool Controle { get; set; }
            public Etats Etat { get; set; }
            public double Debit { get; set; }
            [Browsable(false)]
            public int Sauvegardes { get; set; }
            [Browsable(false)]
            public bool Verrouillee { get; set; }

            public void Save()
            {
                // A locked valve's Save throws, which the last inline-edit test uses to see the
                // error shown.
                if (Verrouillee) throw new InvalidOperationException("Vanne verrouillée");
                Sauvegardes++;
            }
        }

        [Fact]
        public void Saisie_en_ligne_case_a_cocher_enumeration_et_double()
        {
            List<Vanne> vannes = new List<Vanne> { new Vanne(), new Vanne { Debit = 2.5 } };
            // The overrides name Vanne's properties, so they take effect on the BindData of the
            // valves below, not on the wells.
            using (Fenetre(Liste(), out GroupGridViewControl grille, g =>
            {
                g.ColumnTypeOverride["Controle"] = typeof(CheckBoxColumn);
                g.ColumnTypeOverride["Etat"] = typeof(EnumColumn);
                g.ColumnTypeOverride["Debit"] = typeof(DoubleInputGhColumn);
                g.AllowSaisieEnLigne = true;
            }))
            {
                grille.BindData(vannes);
                GroupGridView vue = Vue(grille);
                vue.CurrentCell = vue.Rows[1].Cells["Controle"];
                // A click on the checkbox's content toggles it, and EndEdit commits: Controle
                // becomes true and Save runs once.
                Appel(vue, "OnCellContentClick", new DataGridViewCellEventArgs(0, 1));
                Assert.True(vue.EndEdit());
                Assert.True(vannes[1].Controle);
                Assert.Equal(1, vannes[1].Sauvegardes);
                vue.CurrentCell = vue.Rows[1].Cells["Etat"];
                Assert.True(vue.BeginEdit(true));
                // Index 1 in the enum editor is Ferme, the second member.
                Assert.IsType<EnumCellEditingControl>(vue.EditingControl).SelectedIndex = 1;
                Assert.True(vue.EndEdit());
                Assert.Equal(Etats.Ferme, vannes[1].Etat);
                vue.CurrentCell = vue.Rows[1].Cells["Debit"];
                // F2 starts editing, and the editor shows the current value in the current
                // culture.
                Appel(vue, "OnKeyDown", new KeyEventArgs(Keys.F2));
                Assert.Equal(2.5.ToString(), Assert.IsType<DoubleInputGhGridEditingControl>(vue.EditingControl).Text);
                vue.EditingControl.Text = 7.5.ToString();
                Assert.True(vue.EndEdit());
                Assert.Equal(7.5, vannes[1].Debit);
                // Three commits, checkbox, enum and double, each saved the valve.
                Assert.True(vannes[1].Sauvegardes > 2);
                // Un Save refusé est montré à l'utilisateur, pas seulement écrit en trace.
                vannes[0].Verrouillee = true;
                vue.CurrentCell = vue.Rows[0].Cells["Controle"];
                List<Form> dialogues = new List<Form>();
                // The click runs Save on the locked valve. Each dialog is closed by the handler,
                // and one string is returned for the message shown.
                List<string> vus = TestsCommuns.AvecDialogues(() => Appel(vue, "OnCellContentClick", new DataGridViewCellEventArgs(0, 0)), f => { dialogues.Add(f); f.Close(); });
                Assert.Equal("ExceptionViewerDialog", dialogues.Single().GetType().Name);
                Assert.Contains("case à cocher", vus.Single());
            }
        }

        public class Ouvrage
        {
            public string Nom { get; set; }
            public int Tours { get; set; }
            /// <summary>
            /// Nullable, so V2 and V3 have no value in the radio column.
            /// </summary>
            public bool? Principale { get; set; }
            /// <summary>
            /// A reference to another structure, chosen through the picker column.
            /// </summary>
            public Ouvrage Voisin { get; set; }

            public void Save()
            {
            }

            public override string ToString()
            {
                return Nom;
            }
        }

        private class OuvragePicker : BaseItemPicker
        {
            /// <summary>
            /// Static, because the column is given only the picker type; Fenetre sets the list
            /// before binding.
            /// </summary>
            public static List<Ouvrage> Liste;

            protected override object findExactMatch(string searchString)
            {
                return Liste.Find(o => o.Nom == searchString);
            }

            public override void FillSearchGrid(DataGridView dataGridView, string p)
            {
            }

            public override void resetProperties()
            {
            }
        }

        // Les ouvrages dans la fenêtre de Fenetre, avec les colonnes entier, recherche-sélection et radio.
        private static Form Fenetre(List<Ouvrage> ouvrages, out GroupGridViewControl grille)
        {
            // The list must be set before the picker column is used.
            OuvragePicker.Liste = ouvrages;
            Form f = Fenetre(Liste(), out grille, g =>
            {
                g.ColumnTypeOverride["Tours"] = typeof(BrideLor.UI.GroupGridOld.Columns.Int32InputGhColumn);
                g.ColumnTypeOverride["Voisin"] = typeof(BaseItemPickerColumn<OuvragePicker>);
                g.ColumnTypeOverride["Principale"] = typeof(RadioBoxColumn);
                g.AllowSaisieEnLigne = true;
            });
            grille.BindData(ouvrages);
            Application.DoEvents();
            return f;
        }

        private static List<Ouvrage> Ouvrages()
        {
            // Only V1 is principal, and only V2 has a tour count.
            return new List<Ouvrage> { new Ouvrage { Nom = "V1", Principale = true }, new Ouvrage { Nom = "V2", Tours = 7 }, new Ouvrage { Nom = "V3" } };
        }

        [Fact]
        public void Saisie_en_ligne_entier_et_recherche_selection()
        {
            List<Ouvrage> ouvrages = Ouvrages();
            using (Fenetre(ouvrages, out GroupGridViewControl grille))
            {
                GroupGridView vue = Vue(grille);
                vue.CurrentCell = vue.Rows[1].Cells["Tours"];
                Assert.True(vue.BeginEdit(true));
                // The integer editor shows V2's current 7.
                Assert.Equal("7", Assert.IsType<Int32InputGhGridEditingControl>(vue.EditingControl).Text);
                vue.EditingControl.Text = "42";
                Assert.True(vue.EndEdit());
                Assert.Equal(42, ouvrages[1].Tours);
                vue.CurrentCell = vue.Rows[1].Cells["Voisin"];
                Assert.True(vue.BeginEdit(true));
                OuvragePicker picker = Assert.IsType<OuvragePicker>(vue.EditingControl);
                // Saisie dans l'éditeur, puis clic sur une autre cellule : le focus repasse à la grille.
                grille.FindForm().ActiveControl = picker;
                picker.Text = "V3";
                // Focus returns to the grid, and moving to another cell commits the typed V3,
                // which findExactMatch resolves to the third structure.
                grille.FindForm().ActiveControl = vue;
                vue.CurrentCell = vue.Rows[0].Cells["Nom"];
                Assert.Same(ouvrages[2], ouvrages[1].Voisin);
            }
        }

        [Fact]
        public void Filtre_avec_une_colonne_radio()
        {
            using (Fenetre(Ouvrages(), out GroupGridViewControl grille))
            {
                GroupGridView vue = Vue(grille);
                TextBox saisie = TestsCommuns.Champ<TextBoxItem>(grille, "txt_Filter").TextBox;
                // The filter is applied from the text change; DoEvents lets the grid refresh
                // before the count.
                saisie.Text = "V1";
                Application.DoEvents();
                Assert.Equal(1, vue.RowCount);
                saisie.Text = "";
                Application.DoEvents();
                Assert.Equal(3, vue.RowCount);
                // Rows follow the list again once the filter is cleared, so row 0 is V1.
                Assert.Equal(true, vue.Rows[0].Cells["Principale"].Value);
                grille.Sort("Principale", ListSortDirection.Descending);
                grille.ShowGroups = true;
                vue.ExpandAllGroups();
                Application.DoEvents();
                // Turning groups off after opening them must bring back all three plain rows.
                grille.ShowGroups = false;
                Application.DoEvents();
                Assert.Equal(3, vue.RowCount);
                // V2 et V3 sans valeur (bool? nul) : la case radio vide se dessine décochée, sans exception.
                using (Bitmap image = new Bitmap(vue.Width, vue.Height))
                {
                    vue.DrawToBitmap(image, new Rectangle(Point.Empty, image.Size));
                }
            }
        }

        [Fact]
        public void Dialogue_des_colonnes_garde_la_colonne_triee_et_une_colonne_cochee()
        {
            using (Fenetre(Liste(), out GroupGridViewControl grille))
            {
                Func<IEnumerable<string>> visibles = () => grille.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.Name);
                TestsCommuns.AvecDialogues(() => Clic(grille, "btn_Columns"), f =>
                {
                    // Unchecking all still leaves one column, and the assert shows it is
                    // Profondeur.
                    TestsCommuns.Champ<ButtonX>(f, "btn_UnCheckAll").PerformClick();
                    f.DialogResult = DialogResult.OK;
                });
                Assert.Equal(new[] { "Profondeur" }, visibles());
                grille.Sort("Nom", ListSortDirection.Ascending);
                TestsCommuns.AvecDialogues(() => Clic(grille, "btn_Columns"), f =>
                {
                    TestsCommuns.Champ<ButtonX>(f, "btn_CheckAll").PerformClick();
                    // With Nom sorted, unchecking it is not applied, so all four columns stay
                    // visible after Check all.
                    Trouver<ListView>(f).Items.Cast<ListViewItem>().First(i => i.Text == "Nom du puits").Checked = false;
                    f.DialogResult = DialogResult.OK;
                });
                Assert.Equal(new[] { "Nom", "Commune", "Profondeur", "Remarque" }, visibles());
            }
        }

        [Fact]
        public void Export_Excel_avec_groupes_fermes_et_filtre()
        {
            string fichier = Path.Combine(Path.GetTempPath(), "grille_" + Guid.NewGuid().ToString("N") + ".xlsx");
            using (Fenetre(Liste(), out GroupGridViewControl grille))
            {
                grille.Sort("Commune", ListSortDirection.Descending);
                grille.ShowGroups = true;
                // "i" matches Bravo through Paris and Charlie through its name and Lille; Alpha
                // and Delta have no "i".
                grille.SetFilterString("i");
                Assert.Empty(Excel.ExportGroupGridViewToExcel(fichier, grille));
            }
            // Only filtered rows are exported, in the grid's descending commune order, even though
            // the groups are closed.
            Assert.Equal(new[] { "Bravo=40", "Charlie=7" }, LignesExcel(fichier, "ORDER BY rowid"));
        }
    }
}
