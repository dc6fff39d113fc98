/*
 * Tests for GroupTreeView, which groups a list of objects into levels by property values. Each
 * test builds a shown Form, puts a tree in it through Ouvrir, and acts on it as a user would:
 * expanding nodes, clicking rows, buttons and menus, and using the levels dialog. Child nodes
 * arrive later, so Attendre and Developper pump the message loop until the expected children
 * appear. Clicks are raised by calling protected Control handlers through reflection instead of
 * real mouse input. Each test uses a fresh list from Postes, so a test can change objects without
 * affecting the others.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BrideLor.UI.GroupTrees;
using DevComponents.AdvTree;
using Xunit;

namespace RepriseDonneesQUAVOVIK.Tests
{
    /// <summary>Objet montré par l'arbre groupé des tests (type public : le code généré le nomme).</summary>
    public class PosteArbre
    {
        /// <summary>
        /// The group texts asserted below use these display names, as in "Région : Bretagne", while
        /// Capteurs and Etat have none and show their property names.
        /// </summary>
        [DisplayName("Région")] public string Region { get; set; }
        [DisplayName("Ville")] public string Ville { get; set; }
        [DisplayName("Nom")] public string Nom { get; set; }
        /// <summary>
        /// This is nullable so that objects with no value exercise the "[Non renseigné]" group.
        /// </summary>
        public int? Capteurs { get; set; }
        public Etats? Etat { get; set; }

        /// <summary>
        /// This enum is nested, so its reflection name carries a '+' and the grouping code must
        /// still handle it.
        /// </summary>
        public enum Etats { Ouvert, Ferme }

        public override string ToString()
        {
            // The leaf assertions expect Nom, which is the same text this method returns.
            return Nom;
        }
    }

    /// <summary>Type que le code généré ne peut pas nommer (il n'est pas public).</summary>
    internal class PosteInterne
    {
        /// <summary>
        /// This property has the same name as PosteArbre.Region, so a "Region" level is valid by
        /// name and only the type's visibility makes opening the tree fail.
        /// </summary>
        public string Region { get; set; }
    }

    /// <summary>
    /// Un appelant pose un GroupTreeView dans une fenêtre, lui donne une liste d'objets et les niveaux de
    /// regroupement, puis s'en sert comme un utilisateur.
    /// </summary>
    public class GroupTreeTests
    {
        /// <summary>
        /// There are three Bretagne objects, two in Brest and one in Rennes, and one Alsace object
        /// in Colmar. The counts of 3 and 4 in the tests come from this list. A new list is built
        /// on each call, so tests can change it freely.
        /// </summary>
        private static List<PosteArbre> Postes()
        {
            return new List<PosteArbre>
            {
                new PosteArbre { Region = "Bretagne", Ville = "Brest", Nom = "Port" },
                new PosteArbre { Region = "Bretagne", Ville = "Brest", Nom = "Gare" },
                new PosteArbre { Region = "Bretagne", Ville = "Rennes", Nom = "Vilaine" },
                new PosteArbre { Region = "Alsace", Ville = "Colmar", Nom = "Lauch" },
            };
        }

        /// <summary>
        /// The control is shown and ShowLeaves is set before List and PropertyNames. Callers read
        /// arbre.Nodes as soon as this returns, so the first grouping level is expected to exist
        /// without waiting.
        /// </summary>
        private static GroupTreeView Ouvrir(Form form, IList liste, bool feuilles, params string[] niveaux)
        {
            GroupTreeView arbre = new GroupTreeView();
            arbre.Dock = DockStyle.Fill;
            form.Controls.Add(arbre);
            form.Show();
            arbre.ShowLeaves = feuilles;
            arbre.List = liste;
            arbre.PropertyNames = niveaux;
            return arbre;
        }

        /// <summary>Laisse tourner la fenêtre (les enfants sont construits en tâche de fond) jusqu'à la condition.</summary>
        private static void Attendre(Func<bool> condition)
        {
            // The deadline is 15 seconds of wall-clock time. Each pass runs DoEvents so that work
            // posted back to the UI thread can finish while the test waits.
            DateTime fin = DateTime.Now.AddSeconds(15);
            while (!condition() && DateTime.Now < fin)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // One more pump handles messages that were posted just as the condition became true.
            // If the deadline passed, the assertion fails with the condition still false.
            Application.DoEvents();
            Assert.True(condition());
        }

        /// <summary>
        /// An empty collection gives an empty string. Order is preserved, so assertions check
        /// sorting as well as content.
        /// </summary>
        private static string Textes(NodeCollection noeuds)
        {
            List<string> textes = new List<string>();
            foreach (Node n in noeuds) textes.Add(n.Text);
            return string.Join("|", textes.ToArray());
        }

        /// <summary>
        /// Each child is cast to GroupNode, so the collection must hold only group nodes. The
        /// method returns the first node whose text matches exactly, or null.
        /// </summary>
        private static GroupNode Noeud(NodeCollection noeuds, string texte)
        {
            foreach (GroupNode n in noeuds)
            {
                if (n.Text == texte) return n;
            }
            return null;
        }

        /// <summary>Ouvre le noeud comme un clic sur son signe + et attend ses enfants.</summary>
        private static void Developper(GroupNode noeud, int enfants)
        {
            noeud.Expand();
            // The caller must pass at least 1 for enfants. Nodes[0] is read only after the count
            // matches, so with 0 it would index an empty collection. Checking for FantomNode tells
            // the real children apart from the placeholder that an unopened group shows.
            Attendre(() => noeud.Nodes.Count == enfants && !(noeud.Nodes[0] is FantomNode));
        }

        /// <summary>
        /// The search is depth-first in Controls order and returns the first match, so a test that
        /// matches every control gets the first one found.
        /// </summary>
        private static T Trouver<T>(Control parent, Func<T, bool> test) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                T t = c as T;
                if (t != null && test(t)) return t;
                t = Trouver(c, test);
                if (t != null) return t;
            }
            return null;
        }

        private static void Cliquer(Control c)
        {
            // Calling the protected OnClick raises Click on any control, including those without
            // PerformClick, without any mouse input.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
        }

        /// <summary>Clic de souris sur la ligne du noeud dans la vue de l'arbre.</summary>
        private static void CliquerNoeud(GroupTreeView arbre, GroupNode noeud, MouseButtons bouton)
        {
            // The first TreeView inside the control is used. Its TreeNodes hold the GroupNode in
            // Tag, and that is how the overload below finds the row.
            TreeView vue = Trouver<TreeView>(arbre, t => true);
            TreeNode tn = Trouver(vue.Nodes, noeud);
            // The row must be scrolled into view for Bounds to lie inside the view. The point is 3
            // pixels in from the left and at mid-height: a row at Y=20 with height 16 is hit at
            // Y=28.
            tn.EnsureVisible();
            MouseEventArgs souris = new MouseEventArgs(bouton, 1, tn.Bounds.X + 3, tn.Bounds.Y + tn.Bounds.Height / 2, 0);
            // Down is sent before up, in the same order as a real click, so handlers that act on
            // either event both run.
            foreach (string methode in new[] { "OnMouseDown", "OnMouseUp" })
            {
                typeof(Control).GetMethod(methode, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(vue, new object[] { souris });
            }
            Application.DoEvents();
        }

        /// <summary>
        /// A TreeNode is matched by reference on Tag, searching depth-first, and null comes back
        /// when no row shows the node.
        /// </summary>
        private static TreeNode Trouver(TreeNodeCollection vue, Node noeud)
        {
            foreach (TreeNode tn in vue)
            {
                if (tn.Tag == noeud) return tn;
                TreeNode t = Trouver(tn.Nodes, noeud);
                if (t != null) return t;
            }
            return null;
        }

        [Fact]
        public void Niveaux_puis_enfants_construits_a_l_ouverture_et_feuilles()
        {
            using (Form form = new Form())
            {
                GroupTreeView arbre = Ouvrir(form, Postes(), true, "Region", "Ville");
                GroupNode tous = (GroupNode)arbre.Nodes[0];
                // Alsace comes first even though Bretagne comes first in the list, so groups are
                // sorted by text. Unopened groups hold a FantomNode until they are expanded.
                Assert.Equal("Région : Alsace|Région : Bretagne", Textes(tous.Nodes));
                Assert.IsType<FantomNode>(tous.Nodes[1].Nodes[0]);

                GroupNode bretagne = (GroupNode)tous.Nodes[1];
                Developper(bretagne, 2);
                Assert.Equal("Ville : Brest|Ville : Rennes", Textes(bretagne.Nodes));
                GroupNode brest = (GroupNode)bretagne.Nodes[0];
                Developper(brest, 2);
                Assert.Equal("Gare|Port", Textes(brest.Nodes));
            }
            // Le code généré ne compile pas : l'exception donne les erreurs du compilateur.
            using (Form form = new Form())
            {
                // PosteInterne is not public, so opening must throw, and the message must name the
                // type.
                Exception erreur = Assert.Throws<Exception>(() => Ouvrir(form, new List<PosteInterne> { new PosteInterne { Region = "Alsace" } }, false, "Region"));
                Assert.Contains("PosteInterne", erreur.Message);
            }
        }

        [Fact]
        public void Dialogue_des_niveaux_change_le_regroupement()
        {
            using (Form form = new Form())
            {
                GroupTreeView arbre = Ouvrir(form, Postes(), false, "Region", "Ville");
                int changements = 0;
                arbre.HierarchyChanged += delegate { changements++; };

                List<string> vus = TestsCommuns.AvecDialogues(
                    () => Cliquer(Trouver<Control>(arbre, c => c.Name == "btn_Columns")),
                    dialogue =>
                    {
                        ListView liste = Trouver<ListView>(dialogue, l => true);
                        // Item 1 is Ville, the second level. Moving it up and pressing OK swaps
                        // the order to Ville, Region, which the assertions below check.
                        liste.Items[1].Selected = true;
                        Trouver<Button>(dialogue, b => b.Name == "btn_up").PerformClick();
                        Trouver<Button>(dialogue, b => b.Name == "btn_OK").PerformClick();
                    });

                // The helper returns exactly one entry, and the tree raises HierarchyChanged once
                // for the whole change.
                Assert.Single(vus);
                Assert.Equal(1, changements);
                Assert.Equal(new[] { "Ville", "Region" }, arbre.PropertyNames);
                // With Ville on top, the three towns form the first level and no Région groups
                // remain.
                Assert.Equal("Ville : Brest|Ville : Colmar|Ville : Rennes", Textes(arbre.Nodes[0].Nodes));
                // Un assemblage compilé en mémoire n'a pas de fichier : aucune référence vide au compilateur.
                string[] references = (string[])typeof(GroupTreeView).GetMethod("GetReferencedAssemblies", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(arbre, new object[] { typeof(PosteArbre) });
                Assert.DoesNotContain("", references);
            }
        }

        [Fact]
        public void Clic_droit_sur_un_groupe_sans_enfant_developpe_sur_la_propriete_choisie()
        {
            using (Form form = new Form())
            {
                // With a single Region level and no leaves, a group opens with no children, which
                // is the case the right-click menu handles.
                GroupTreeView arbre = Ouvrir(form, Postes(), false, "Region");
                GroupNode bretagne = (GroupNode)arbre.Nodes[0].Nodes[1];
                bretagne.Expand();
                Attendre(() => bretagne.Nodes.Count == 0);

                // Le menu du clic droit est modal (sa boucle ne sert pas les Timer) : l'utilisateur y choisit
                // « Ville » pendant qu'il est ouvert.
                List<string> choix = new List<string>();
                // The helper thread waits 300 ms so that the menu is open. BeginInvoke then runs
                // the delegate on the UI thread, inside the menu's own modal loop.
                new Thread(delegate()
                {
                    Thread.Sleep(300);
                    form.BeginInvoke(new MethodInvoker(delegate
                    {
                        ContextMenu menu = bretagne.ContextMenu;
                        foreach (MenuItem m in menu.MenuItems) choix.Add(m.Text);
                        // Item 1 is "Ville". The menu is then closed through its private Hide so
                        // that the modal loop returns and CliquerNoeud can finish.
                        menu.MenuItems[1].PerformClick();
                        typeof(ContextMenu).GetMethod("Hide", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, null);
                    }));
                }).Start();
                CliquerNoeud(arbre, bretagne, MouseButtons.Right);
                Attendre(() => bretagne.Nodes.Count == 2);
                // A right click also selects the node. The menu offers only Nom and Ville, leaving
                // out Region, the level already in use.
                Assert.Same(bretagne, arbre.SelectedNode);
                Assert.Equal(new[] { "Nom", "Ville" }, choix);
                Assert.Equal("Ville : Brest|Ville : Rennes", Textes(bretagne.Nodes));
            }
        }

        [Fact]
        public void Selection_evenements_et_clic()
        {
            using (Form form = new Form())
            {
                GroupTreeView arbre = Ouvrir(form, Postes(), false, "Region", "Ville");
                object envoyeur = null;
                IList objets = null;
                int clics = 0;
                arbre.SelectedNodeChanged += (s, l) => { envoyeur = s; objets = l; };
                arbre.NodeClick += delegate { clics++; };
                GroupNode bretagne = (GroupNode)arbre.Nodes[0].Nodes[1];

                // One left click on Bretagne selects it and raises SelectedNodeChanged with the
                // node as sender and its 3 objects. NodeClick fires once.
                CliquerNoeud(arbre, bretagne, MouseButtons.Left);
                Assert.Same(bretagne, arbre.SelectedNode);
                Assert.Equal(new[] { bretagne }, arbre.SelectedNodes);
                Assert.Same(bretagne, envoyeur);
                Assert.Equal(3, objets.Count);
                Assert.Equal(1, clics);
            }
        }

        [Fact]
        public void Copie_de_la_selection_en_texte_indente()
        {
            using (Form form = new Form())
            {
                GroupTreeView arbre = Ouvrir(form, Postes(), true, "Region", "Ville");
                GroupNode bretagne = (GroupNode)arbre.Nodes[0].Nodes[1];
                Developper(bretagne, 2);
                Developper((GroupNode)bretagne.Nodes[0], 2);
                // Bretagne and Brest are open and Rennes is not, so the copy has Brest's leaves
                // but nothing under Rennes.
                arbre.SelectedNode = bretagne;

                string nl = Environment.NewLine;
                // The first line is the root text with no tab. Then each node of the selected
                // subtree gets a line with two spaces per depth level and a trailing tab: Bretagne
                // has 0 spaces, its towns 2 and Brest's leaves 4.
                Assert.Equal("Tous les éléments" + nl + "Région : Bretagne\t" + nl + "  Ville : Brest\t" + nl + "    Gare\t" + nl
                    + "    Port\t" + nl + "  Ville : Rennes\t" + nl, arbre.GetCopyString());
            }
        }

        [Fact]
        public void Ouvrir_et_fermer_le_noeud_courant_ou_tout()
        {
            using (Form form = new Form())
            {
                GroupTreeView arbre = Ouvrir(form, Postes(), false, "Region", "Ville");
                GroupNode tous = (GroupNode)arbre.Nodes[0];
                GroupNode alsace = (GroupNode)tous.Nodes[0];
                GroupNode bretagne = (GroupNode)tous.Nodes[1];

                arbre.SelectedNode = bretagne;
                // With Bretagne selected, this button opens that group. Its children still arrive
                // later, so the test waits for them.
                Cliquer(Trouver<Control>(arbre, c => c.Name == "btn_OpenAllGroups"));
                Attendre(() => bretagne.Nodes.Count == 2);
                Assert.True(bretagne.Expanded);
                Cliquer(Trouver<Control>(arbre, c => c.Name == "btn_CloseAllGroups"));
                // Closing takes effect at once, so no wait is needed.
                Assert.False(bretagne.Expanded);

                arbre.ExpandAll();
                // Alsace has a single town, Colmar, so one child that is not a placeholder means
                // ExpandAll has reached the second level.
                Attendre(() => alsace.Nodes.Count == 1 && !(alsace.Nodes[0] is FantomNode));
                Assert.True(tous.Expanded && alsace.Expanded && bretagne.Expanded);
                arbre.CollapseAll();
                Assert.False(tous.Expanded || alsace.Expanded || bretagne.Expanded);
            }
        }

        [Fact]
        public void Ajout_mise_a_jour_et_retrait_d_objets()
        {
            using (Form form = new Form())
            {
                List<PosteArbre> postes = Postes();
                GroupTreeView arbre = Ouvrir(form, postes, false, "Region", "Ville");
                GroupNode tous = (GroupNode)arbre.Nodes[0];
                GroupNode bretagne = (GroupNode)tous.Nodes[1];
                Developper(bretagne, 2);

                arbre.AddObject(new PosteArbre { Region = "Bretagne", Ville = "Quimper", Nom = "Odet" });
                // A town added under an open group is appended after the existing ones, not sorted
                // among them.
                Assert.Equal("Ville : Brest|Ville : Rennes|Ville : Quimper", Textes(bretagne.Nodes));

                PosteArbre vilaine = postes[2];
                vilaine.Ville = "Brest";
                // The second argument is the object's old path, built from raw values without
                // display names. Rennes loses its only object and disappears, and Brest goes from
                // 2 objects to 3.
                arbre.UpdateObject(vilaine, "/Bretagne/Rennes");
                Assert.Equal("Ville : Brest|Ville : Quimper", Textes(bretagne.Nodes));
                Assert.Equal(3, arbre.GetNodeFromXPath("/Bretagne/Brest").Items.Count);

                arbre.RemoveObject(vilaine);
                Assert.Equal(2, arbre.GetNodeFromXPath("/Bretagne/Brest").Items.Count);
                // The root started with 4 objects, gained Odet and lost Vilaine, so it is back to
                // 4.
                Assert.Equal(4, tous.Items.Count);
            }
        }

        [Fact]
        public void Evaluation_des_noeuds_dans_un_BackgroundWorker()
        {
            using (Form form = new Form())
            {
                GroupTreeView arbre = Ouvrir(form, Postes(), false, "Region", "Ville");
                List<string> vus = new List<string>();
                // The function returns null, and the test only records which nodes it was called
                // for and how many objects each held.
                arbre.EvalNodeFunction = delegate(GroupNode noeud, BackgroundWorker bw, DoWorkEventArgs e)
                {
                    vus.Add(noeud.Text + " = " + noeud.Items.Count);
                    return null;
                };
                arbre.SelectedNode = (GroupNode)arbre.Nodes[0].Nodes[1];

                BackgroundWorker travail = new BackgroundWorker();
                // DoEval runs on the worker thread. Waiting on IsBusy with a message pump lets any
                // work posted back to the UI thread complete.
                travail.DoWork += (s, e) => arbre.DoEval(travail, e);
                travail.RunWorkerAsync();
                Attendre(() => !travail.IsBusy);
                // Only the selected group is evaluated, once, with its 3 objects.
                Assert.Equal(new[] { "Région : Bretagne = 3" }, vus);
            }
        }

        [Fact]
        public void Retrait_sous_un_chemin_qui_contient_celui_d_un_autre_groupe()
        {
            using (Form form = new Form())
            {
                // Both objects have Ville "1", so their town groups share the same final path
                // segment under different regions.
                List<PosteArbre> postes = new List<PosteArbre>
                {
                    new PosteArbre { Region = "1", Ville = "1", Nom = "a" },
                    new PosteArbre { Region = "2", Ville = "1", Nom = "b" },
                };
                GroupTreeView arbre = Ouvrir(form, postes, false, "Region", "Ville");
                GroupNode tous = (GroupNode)arbre.Nodes[0];
                Developper((GroupNode)tous.Nodes[0], 1);
                Developper((GroupNode)tous.Nodes[1], 1);

                // Removing b must drop region 2 as a whole and leave region 1 and its own town
                // group in place.
                arbre.RemoveObject(postes[1]);
                Assert.Equal("Région : 1", Textes(tous.Nodes));
            }
        }

        [Fact]
        public void Ajout_sous_un_groupe_jamais_ouvert()
        {
            using (Form form = new Form())
            {
                GroupTreeView arbre = Ouvrir(form, Postes(), false, "Region", "Ville");
                GroupNode bretagne = (GroupNode)arbre.Nodes[0].Nodes[1];

                // Bretagne was never opened, so the new object goes only into the group's items.
                // The Quimper group must appear, last, when the group is later expanded.
                arbre.AddObject(new PosteArbre { Region = "Bretagne", Ville = "Quimper", Nom = "Odet" });
                bretagne.Expand();
                Attendre(() => bretagne.Nodes.Count == 3);
                Assert.Equal("Ville : Brest|Ville : Rennes|Ville : Quimper", Textes(bretagne.Nodes));
            }
        }

        [Fact]
        public void Retrait_et_mise_a_jour_sous_un_groupe_ferme_puis_retrait_d_une_feuille()
        {
            using (Form form = new Form())
            {
                List<PosteArbre> postes = Postes();
                PosteArbre gare = postes[1], vilaine = postes[2];
                GroupTreeView arbre = Ouvrir(form, postes, true, "Region", "Ville");
                GroupNode tous = (GroupNode)arbre.Nodes[0];
                GroupNode bretagne = (GroupNode)tous.Nodes[1];

                // Port is removed and Vilaine moved while Bretagne is still closed. The root count
                // drops from 4 to 3 because only the removal changes it.
                arbre.RemoveObject(postes[0]);
                vilaine.Ville = "Brest";
                arbre.UpdateObject(vilaine, "/Bretagne/Rennes");
                Assert.Equal(3, tous.Items.Count);
                // After the move, every Bretagne object is in Brest, so the group shows a single
                // town.
                Developper(bretagne, 1);
                GroupNode brest = (GroupNode)bretagne.Nodes[0];
                Developper(brest, 2);
                Assert.Equal("Gare|Vilaine", Textes(brest.Nodes));

                // The path lookup must return the same instance that is displayed, so that
                // removing Gare updates both its leaves and its Items.
                Assert.Same(brest, arbre.GetNodeFromXPath("/Bretagne/Brest"));
                arbre.RemoveObject(gare);
                Assert.Equal("Vilaine", Textes(brest.Nodes));
                Assert.Single(brest.Items);
                Assert.Equal(2, tous.Items.Count);
            }
        }

        /// <summary>
        /// Each object gets a distinct Ville, so only the Region value decides the groups. The
        /// result lists each group's Tag and item count, each followed by a space.
        /// </summary>
        private static string Groupes(params string[] regions)
        {
            using (Form form = new Form())
            {
                List<PosteArbre> postes = new List<PosteArbre>();
                foreach (string region in regions) postes.Add(new PosteArbre { Region = region, Ville = "V" + postes.Count });
                GroupTreeView arbre = Ouvrir(form, postes, false, "Region", "Ville");
                string groupes = "";
                foreach (GroupNode n in arbre.Nodes[0].Nodes) groupes += n.Tag + "[" + n.Items.Count + "] ";
                return groupes;
            }
        }

        [Fact]
        public void Un_groupe_par_valeur_meme_a_la_casse_l_accent_ou_la_ponctuation_pres()
        {
            // Case, accents and punctuation each make a distinct group. "Bre" appears twice in the
            // input and gets [2], while "bre" and "Bré" get [1] each.
            Assert.Equal("bre[1] Bre[2] Bré[1] ", Groupes("Bre", "Bré", "Bre", "bre"));
            Assert.Equal("Bre[2] B-re[1] ", Groupes("Bre", "B-re", "Bre"));
        }

        [Fact]
        public void Niveau_sur_une_propriete_nullable()
        {
            using (Form form = new Form())
            {
                List<PosteArbre> postes = Postes();
                postes[0].Capteurs = 2;
                postes[1].Capteurs = 2;
                postes[3].Capteurs = 5;
                // Port and Gare have 2 sensors, Lauch has 5, and Vilaine has none, which gives
                // three groups with the empty value first.
                GroupTreeView arbre = Ouvrir(form, postes, false, "Capteurs");
                Assert.Equal("Capteurs : [Non renseigné]|Capteurs : 2|Capteurs : 5", Textes(arbre.Nodes[0].Nodes));
                Assert.Equal(2, ((GroupNode)arbre.Nodes[0].Nodes[1]).Items.Count);
                // Type imbriqué : son nom de réflexion (PosteArbre+Etats) n'est pas du C#.
                postes[2].Etat = PosteArbre.Etats.Ferme;
                // Setting PropertyNames again rebuilds the groups at once. Only Vilaine has an
                // Etat, so no Ouvert group appears and the other three go under "[Non renseigné]".
                arbre.PropertyNames = new[] { "Etat" };
                Assert.Equal("Etat : [Non renseigné]|Etat : Ferme", Textes(arbre.Nodes[0].Nodes));
            }
        }

        [Fact]
        public void Dialogue_des_niveaux_garde_le_dernier_niveau_coche()
        {
            using (Form form = new Form())
            {
                GroupTreeView arbre = Ouvrir(form, Postes(), false, "Region", "Ville");
                TestsCommuns.AvecDialogues(
                    () => Cliquer(Trouver<Control>(arbre, c => c.Name == "btn_Columns")),
                    dialogue =>
                    {
                        // Every level is unchecked before OK. The tree then keeps Ville, the last
                        // of the two previous levels, instead of having none.
                        foreach (ListViewItem it in Trouver<ListView>(dialogue, l => true).Items) it.Checked = false;
                        Trouver<Button>(dialogue, b => b.Name == "btn_OK").PerformClick();
                    });

                Assert.Equal(new[] { "Ville" }, arbre.PropertyNames);
                Assert.Equal("Ville : Brest|Ville : Colmar|Ville : Rennes", Textes(arbre.Nodes[0].Nodes));
            }
        }
    }
}
