using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BrideLor.UI;
using BrideLor.UI.BackgroundWorkers;
using BrideLor.UI.Charts;
using BrideLor.UI.ComponentModel;
using BrideLor.UI.Controls;
using BrideLor.UI.Deployment;
using BrideLor.UI.Forms;
using BrideLor.UI.SplitterGh;
using BrideLor.UI.TypeConverters;
using DevComponents.DotNetBar;
using Xunit;

namespace RepriseDonneesQUAVOVIK.Tests
{
    // Tests de la bibliothèque d'interface (005) : saisies liées, formulaires d'objet, dialogues,
    // séparateur, graphique, convertisseur de types. Les fenêtres demandent un DISPLAY (Xvfb).
    public class UiControlsTests
    {
        /// <summary>
        /// The Description texts are what the enum combo lists.
        /// </summary>
        public enum Genre { [Description("Féminin")] F, [Description("Masculin")] M }

        public class Fiche
        {
            [DisplayName("Nom"), Description("Nom de famille"), DataControl(true), StringControl(2, 20, "x")]
            public string Nom { get; set; }
            [IntegerControl(0, 150, 30)]
            public int Age { get; set; }
            [DoubleControl(0, 10, 1)]
            public double Taille { get; set; }
            [DateTimeControl(DateTimeControlAttribute.DateTimeStyles.DateTime)]
            public DateTime Naissance { get; set; }
            [ReadOnly(true)]
            public bool Actif { get; set; }
            public Genre Sexe { get; set; }
            public int? Nombre { get; set; }
            public DateTime? Date { get; set; }
        }

        public class Mesure
        {
            public double X { get; set; }
            public int Y { get; set; }
        }

        // Formulaire d'édition tel qu'un appelant le dérive de FormBase.
        private class FicheForm : FormBase
        {
            /// <summary>
            /// BoundProperty must match a property name of Fiche. BoundObjectType is set in the
            /// constructor.
            /// </summary>
            public readonly TextBoxGh Nom = new TextBoxGh { BoundProperty = "Nom", Location = new Point(100, 10) };
            public readonly IntegerInputGh Age = new IntegerInputGh { BoundProperty = "Age", Location = new Point(100, 40), Width = 80 };
            public readonly IntegerInputGh Nombre = new IntegerInputGh { BoundProperty = "Nombre", Location = new Point(100, 70), Width = 80 };
            public readonly DateTimeInputGh Date = new DateTimeInputGh { BoundProperty = "Date", Location = new Point(100, 100) };

            public FicheForm() : base(DialogModes.Update)
            {
                BoundObjectType = typeof(Fiche);
                Controls.AddRange(new Control[] { Nom, Age, Nombre, Date });
            }
        }

        private class Viewer : ObjectViewerBase
        {
            public readonly TextBoxGh Nom = new TextBoxGh { BoundProperty = "Nom" };
            public readonly IntegerInputGh Nombre = new IntegerInputGh { BoundProperty = "Nombre", Top = 30 };
            public readonly DateTimeInputGh Date = new DateTimeInputGh { BoundProperty = "Date", Top = 60 };

            public Viewer()
            {
                BoundObjectType = typeof(Fiche);
                ButtonOk = new ButtonX { Top = 90 };
                Controls.AddRange(new Control[] { Nom, Nombre, Date, ButtonOk });
            }
        }

        private class SaisieEntier : IntegerInputGh
        {
            /// <summary>
            /// OnKeyPress and OnKeyDown are protected. These subclasses expose them so a test can
            /// type one character at a time.
            /// </summary>
            public void Taper(string s) { foreach (char c in s) OnKeyPress(new KeyPressEventArgs(c)); }
            public void Appuyer(Keys k) { OnKeyDown(new KeyEventArgs(k)); }
        }

        private class SaisieDouble : DoubleInputGh
        {
            public void Taper(string s) { foreach (char c in s) OnKeyPress(new KeyPressEventArgs(c)); }
            public void Appuyer(Keys k) { OnKeyDown(new KeyEventArgs(k)); }
        }

        private static Form Montrer(params Control[] controles)
        {
            Form f = new Form();
            f.Controls.AddRange(controles);
            f.Show();
            // Lets the form create its handles and run its layout before the test reads or changes
            // any control.
            Application.DoEvents();
            return f;
        }

        // Montre le formulaire en modal, comme un appelant, et joue l'action une fois affiché.
        private static void Modal(Form f, Action action)
        {
            Exception erreur = null;
            f.Shown += delegate
            {
                try { action(); }
                catch (Exception e) { erreur = e; }
                finally { if (f.DialogResult == DialogResult.None) f.Close(); }
            };
            // The action runs inside the Shown handler, that is inside the modal loop. A failed
            // assertion there is caught and thrown again here, with the original as the inner
            // exception, so the test still fails after ShowDialog returns.
            f.ShowDialog();
            if (erreur != null) throw new Exception(erreur.Message, erreur);
        }

        private static T Lier<T>(T ctrl, string propriete) where T : IDataBindingControl
        {
            ctrl.BoundType = typeof(Fiche);
            ctrl.BoundProperty = propriete;
            return ctrl;
        }

        private static Fiche NouvelleFiche()
        {
            // Nombre and Date are filled here, unlike the record built in
            // IntEtDateNullables_NonModifiesRestentNull.
            return new Fiche { Nom = "Dupont", Age = 40, Nombre = 3, Date = new DateTime(2020, 1, 1) };
        }

        #region Saisies liées

        [Fact]
        public void SaisiesLiees_PrennentLibelleBornesEtDefautsDesAttributs()
        {
            TextBoxGh nom = new TextBoxGh();
            // The label is attached before the control gets its binding, so it must take its text
            // and tooltip from the binding given afterwards.
            PropertyLabel libelle = new PropertyLabel { PridevelControl = nom };
            Lier(nom, "Nom");
            IntegerInputGh age = Lier(new IntegerInputGh(), "Age");
            DoubleInputGh taille = Lier(new DoubleInputGh(), "Taille");
            DateTimeInputGh naissance = Lier(new DateTimeInputGh(), "Naissance");
            CheckBoxGh actif = Lier(new CheckBoxGh(), "Actif");

            Assert.Equal("Nom", libelle.Text);
            Assert.Equal("Nom de famille", libelle.ToolTipText);
            Assert.True(nom.Mandatory);
            // These come from StringControl(2, 20, "x") on Fiche.Nom.
            Assert.Equal(new object[] { 2, 20, "x" }, new object[] { nom.MinLength, nom.MaxLength, nom.DefaultValue });
            Assert.Equal(new int?[] { 0, 150 }, new[] { age.MinValue, age.MaxValue });
            Assert.Equal(30, age.DefaultValue);
            Assert.Equal(new[] { 0.0, 10.0, 1.0 }, new[] { taille.MinValue, taille.MaxValue, taille.DefaultValue });
            // DateTimeStyles.DateTime on Naissance gives the date and hour format.
            Assert.Equal("dd/MM/yyyy HH:mm", naissance.CustomFormat);
            Assert.True(actif.ReadOnly);
        }

        [Fact]
        public void SaisiesLiees_ValiditeErreurEtValueChanged()
        {
            TextBoxGh nom = Lier(new TextBoxGh(), "Nom");
            IntegerInputGh nombre = new IntegerInputGh { Mandatory = true };
            DoubleInputGh taille = new DoubleInputGh();
            CheckBoxGh coche = new CheckBoxGh();
            ColorPickerGh couleur = new ColorPickerGh();
            int changements = 0;
            foreach (IDataBindingControl c in new IDataBindingControl[] { nom, nombre, taille, coche, couleur })
                c.ValueChanged += delegate { changements++; };

            Assert.False(nom.IsValid);
            Assert.StartsWith("Champ obligatoire non renseigné.", nom.ErrorProvider.GetError(nom));
            nom.Value = "a";
            Assert.False(nom.IsValid);
            Assert.Contains("Longueur minimale du champ : 2.", nom.ErrorProvider.GetError(nom));
            nom.Value = "ab";
            Assert.True(nom.IsValid);
            Assert.Equal("", nom.ErrorProvider.GetError(nom));

            Assert.False(nombre.IsValid);
            nombre.Value = 12;
            Assert.True(nombre.IsValid);
            Assert.Equal(12, nombre.Value);

            taille.Value = 2;
            Assert.Equal(2.0, taille.Value);
            taille.Value = null;
            // Clearing a double input gives NaN, not null.
            Assert.True(double.IsNaN((double)taille.Value));

            coche.Value = true;
            couleur.Value = Color.Red;
            Assert.True(coche.Checked);
            Assert.Equal(Color.Red, couleur.SelectedColor);
            // Seven changes: "a" and "ab" on the name, 12 on the integer, 2 and then null on the
            // double, the checkbox and the colour. Setting a value must raise ValueChanged exactly
            // once.
            Assert.Equal(7, changements);

            // Entrée : les abonnés de KeyDown des saisies numériques sont prévenus.
            SaisieEntier entier = new SaisieEntier();
            SaisieDouble reel = new SaisieDouble();
            List<Keys> touches = new List<Keys>();
            entier.KeyDown += (s, e) => touches.Add(e.KeyCode);
            reel.KeyDown += (s, e) => touches.Add(e.KeyCode);
            entier.Appuyer(Keys.Enter);
            reel.Appuyer(Keys.Enter);
            Assert.Equal(new[] { Keys.Enter, Keys.Enter }, touches.ToArray());
        }

        [Fact]
        public void DateTimeInputGh_DateOuDateHeure_HeureParDefautAuChoixDuCalendrier()
        {
            DateTimeInputGh date = new DateTimeInputGh { DateTimeStyle = DateTimeControlAttribute.DateTimeStyles.Date, DefaultHour = 10 };
            Assert.Equal("dd/MM/yyyy", date.CustomFormat);
            date.Value = new DateTime(2020, 3, 1);

            date.MonthCalendar.Choisir(new DateTime(2020, 3, 5));

            // Picking a day keeps the date only and uses DefaultHour for the time: 5 March at
            // 10:00.
            Assert.Equal(new DateTime(2020, 3, 5, 10, 0, 0), date.Value);
            date.Mandatory = true;
            date.Value = null;
            Assert.False(date.IsValid);
        }

        [Fact]
        public void ComboBoxGh_BoutonEffacer_EtEnumComboBoxGh_Descriptions()
        {
            ComboBoxGh combo = new ComboBoxGh();
            combo.Items.AddRange(new object[] { "a", "b" });
            EnumComboBoxGh sexe = Lier(new EnumComboBoxGh(), "Sexe");
            sexe.Top = 40;
            using (Montrer(combo, sexe))
            {
                combo.Value = "b";
                bool change = false;
                combo.ValueChanged += delegate { change = true; };
                combo.Controls.OfType<ButtonX>().Single().PerformClick();
                Assert.Null(combo.Value);
                Assert.True(change);

                Assert.Equal(new[] { "Féminin", "Masculin" }, sexe.Items.Cast<object>().Select(i => i.ToString()));
                sexe.Value = Genre.M;
                Assert.Equal(Genre.M, sexe.Value);
                // On the enum combo the clear button stays hidden, even once a value is chosen.
                Assert.False(sexe.Controls.OfType<ButtonX>().Single().Visible);

                // Ouvrir la liste quand un élément n'a pas de nom affiché.
                combo.DisplayMember = "Nom";
                // DisplayMember names a property that is null here. Opening and closing the list
                // must not throw.
                combo.Items.Add(new Fiche { Nom = null });
                combo.DroppedDown = true;
                combo.DroppedDown = false;
            }
        }

        #endregion

        #region Edition d'un objet

        [Fact]
        public void FormBase_OkSurChangementValide_JournalPuisEcritureDansObjet()
        {
            Fiche fiche = NouvelleFiche();
            using (FicheForm f = new FicheForm())
            {
                f.BoundObject = fiche;
                Modal(f, () =>
                {
                    Assert.False(f.IsOkEnabled);
                    f.Nom.Value = "";
                    // Nom is mandatory, so an empty name keeps OK disabled even though it is a
                    // change.
                    Assert.False(f.IsOkEnabled);
                    f.Nom.Value = "Durand";
                    f.Age.Value = 41;
                    Assert.True(f.IsOkEnabled);
                    // The log keeps one entry per property, in the order of the first edit. Nom is
                    // logged once although it was set twice, and OldValue keeps the value from
                    // before the first edit.
                    Assert.Equal(new[] { "Nom", "Age" }, f.Log.PropertiesLogs.Select(l => l.PropertyName));
                    Assert.Equal("Dupont", f.Log.PropertiesLogs[0].OldValue);
                    f.AcceptButton.PerformClick();
                });
                Assert.Equal(DialogResult.OK, f.DialogResult);
            }
            // The object is written only once OK has closed the dialog.
            Assert.Equal("Durand", fiche.Nom);
            Assert.Equal(41, fiche.Age);
        }

        [Fact]
        public void ObjectViewerBase_OkSurChangement_EcritDansObjet()
        {
            Fiche fiche = NouvelleFiche();
            Viewer v = new Viewer();
            object modifie = null;
            v.BoundObjectModified += o => modifie = o;
            List<string> journalSurOk = null;
            // The log is read inside the handler, while it still holds the edits of this round.
            v.BtnOkClicked += delegate { journalSurOk = v.Log.PropertiesLogs.Select(l => l.PropertyName).ToList(); };
            using (Montrer(v))
            {
                v.BoundObject = fiche;
                Assert.Equal("Dupont", v.Nom.Text);
                Assert.False(v.IsOkEnabled);
                v.Nom.Value = "Durand";
                Assert.True(v.IsOkEnabled);
                Assert.Single(v.Log.PropertiesLogs);
                v.ButtonOk.PerformClick();
                // After OK the viewer counts the written values as unchanged again.
                Assert.False(v.IsOkEnabled);
            }
            Assert.Equal("Durand", fiche.Nom);
            Assert.Same(fiche, modifie);
            Assert.Equal(new[] { "Nom" }, journalSurOk);
        }

        [Fact]
        public void ObjectPropertyDialog_MontreEtModifieLesProprietes()
        {
            Fiche fiche = NouvelleFiche();
            using (ObjectPropertyDialog d = new ObjectPropertyDialog())
            {
                d.PropertyGrid.SelectedObject = fiche;
                d.Show();
                Application.DoEvents();
                GridItem racine = d.PropertyGrid.SelectedGridItem;
                while (racine.Parent != null) racine = racine.Parent;
                List<GridItem> items = new List<GridItem>();
                Action<GridItem> parcourir = null;
                parcourir = g => { items.Add(g); foreach (GridItem e in g.GridItems) parcourir(e); };
                parcourir(racine);
                GridItem nom = items.Single(i => i.Label == "Nom");
                Assert.Equal("Dupont", nom.Value);

                // Chemin d'édition de la grille (GridEntry.SetValue de Mono), comme une saisie.
                object[] args = { "Durand", null };
                nom.GetType().GetMethod("SetValue").Invoke(nom, args);
            }
            Assert.Equal("Durand", fiche.Nom);
        }

        #endregion

        [Fact]
        public void SplitterGh_ReplieDeplie_EtRetrouveSonEtatDansUneNouvelleInstance()
        {
            // A fresh folder per run, so a state file left by an earlier run cannot change the
            // expected state.
            string dossier = Path.Combine(Path.GetTempPath(), "ui_splitter_" + Guid.NewGuid().ToString("N"));
            // The splitter state file is placed under this folder. It is reset at the end so that
            // later tests do not write into the deleted folder.
            Utils.ApplicationConfigDirectory = dossier;
            Func<Form> fenetre = () =>
            {
                Form f = new Form { Name = "FrmSplit" };
                f.Controls.Add(new Panel { Dock = DockStyle.Fill });
                f.Controls.Add(new SplitterGh { Name = "split", Dock = DockStyle.Left });
                // Added last, this panel is docked first and takes the left edge. The splitter
                // comes just to its right, so it is the control the splitter collapses.
                f.Controls.Add(new Panel { Name = "gauche", Dock = DockStyle.Left });
                f.Show();
                Application.DoEvents();
                return f;
            };
            using (Form f = fenetre())
            {
                SplitterGh s = (SplitterGh)f.Controls["split"];
                Assert.True(s.Expanded);
                s.Expanded = false;
                Assert.False(f.Controls["gauche"].Visible);
                Assert.True(File.Exists(s.FileName));
            }
            using (Form f = fenetre())
            {
                SplitterGh s = (SplitterGh)f.Controls["split"];
                // A new form with the same names reads back the collapsed state saved by the first
                // one.
                Assert.False(s.Expanded);
                Assert.False(f.Controls["gauche"].Visible);
                s.Expanded = true;
                Assert.True(f.Controls["gauche"].Visible);
            }
            using (Form f = fenetre())
                Assert.True(((SplitterGh)f.Controls["split"]).Expanded);
            Utils.ApplicationConfigDirectory = null;
            Directory.Delete(dossier, true);
        }

        private static Bitmap Dessiner(Series s, ChartParameters p)
        {
            Bitmap bmp = new Bitmap(200, 100);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                g.SetClip(new Rectangle(0, 0, 200, 100)); // comme dans un Paint : la zone du graphique
                s.DrawSeries(g, p, 0, s.XMinValue, s.XMaxValue);
            }
            return bmp;
        }

        [Fact]
        public void Series_DessineLesPointsLusDansUneListe()
        {
            List<Mesure> mesures = new List<Mesure> { new Mesure { X = 3, Y = 5 }, new Mesure { X = 1, Y = 10 }, new Mesure { X = 2, Y = 20 } };
            Series s = new Series("S", typeof(Mesure), mesures, "X", "Y", Color.Red);
            ChartParameters p = new ChartParameters();
            // Points are sorted by X, whatever the order of the list.
            Assert.Equal(new object[] { 1.0, 2.0, 3.0 }, s.Points.Select(pt => pt.XValue));
            Assert.Equal(20, s.YMaxValue);
            using (Bitmap bmp = Dessiner(s, p))
            {
                foreach (SeriesPoint pt in s.Points)
                {
                    // 1 and 3 are the X bounds of the series, as passed to DrawSeries in Dessiner.
                    Point ecran = pt.RealToLogic(new RectangleF(0, 0, 200, 100), p, 1, 3);
                    Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(ecran.X, ecran.Y).ToArgb());
                }
            }

            // Un objet dont la valeur Y est vide (null) se dessine aussi.
            List<Fiche> fiches = new List<Fiche> { new Fiche { Age = 1, Nombre = null }, new Fiche { Age = 2, Nombre = 4 } };
            Series vide = new Series("N", typeof(Fiche), fiches, "Age", "Nombre", Color.Blue);
            // This passes as long as drawing does not throw.
            Dessiner(vide, p).Dispose();
        }

        [Fact]
        public void FrmBackgroundWorker_AnnulerDemandeLArretEtAttendLaFinDuTravail()
        {
            BackgroundWorker bw = new BackgroundWorker { WorkerSupportsCancellation = true };
            bool travailFini = false;
            bw.DoWork += (s, e) =>
            {
                while (!bw.CancellationPending) Thread.Sleep(10);
                Thread.Sleep(300); // le travail s'arrête proprement, ce qui prend un moment
                travailFini = true;
                e.Cancel = true;
            };
            using (FrmBackgroundWorker f = new FrmBackgroundWorker(bw, null))
            {
                f.Shown += delegate { TestsCommuns.Champ<ButtonX>(f, "btnCancel").PerformClick(); };
                f.ShowDialog();
                Assert.True(travailFini);
                Assert.Equal(DialogResult.Cancel, f.DialogResult);
            }
        }

        [Fact]
        public void ClickOnceCheckerDialog_HorsClickOnce_SeFermeSurOk()
        {
            using (ClickOnceCheckerDialog d = new ClickOnceCheckerDialog { AppName = "Outil" })
            {
                // Garde-fou du test : un dialogue resté ouvert est fermé (Cancel) au bout de 3 s.
                using (System.Windows.Forms.Timer garde = new System.Windows.Forms.Timer { Interval = 3000 })
                {
                    garde.Tick += delegate { garde.Stop(); d.Close(); };
                    garde.Start();
                    // OK means the dialog closed by itself. If the guard timer has to close it,
                    // the result is Cancel and the test fails.
                    Assert.Equal(DialogResult.OK, d.ShowDialog());
                }
                Assert.Equal("Outil - Recherche de mise à jour", d.Text);
            }
        }

        [Fact]
        public void TypeToString_ListeLesTypesDeLAssemblyChoisie()
        {
            TypeToString.AssemblyName = typeof(FormBase).Assembly.GetName().Name;
            List<Type> types = new TypeToString().GetStandardValues(null).Cast<Type>().ToList();
            Assert.Contains(typeof(FormBase), types);
            // The list must be sorted by type name under the current culture.
            Assert.Equal(types.OrderBy(t => t.ToString(), StringComparer.CurrentCulture).ToList(), types);

            // Sans AssemblyName donné (cas du concepteur) : un domaine neuf, où le nom n'a jamais été posé.
            AppDomain domaine = AppDomain.CreateDomain("TypeToString", null, AppDomain.CurrentDomain.SetupInformation);
            try { domaine.DoCallBack(ConvertirSansAssemblyName); }
            finally { AppDomain.Unload(domaine); }
        }

        /// <summary>
        /// This runs in the other domain. It is static so that the delegate needs no instance
        /// there.
        /// </summary>
        private static void ConvertirSansAssemblyName()
        {
            TypeToString convertisseur = new TypeToString();
            Assert.Equal(typeof(FormBase), convertisseur.ConvertFrom(null, null, typeof(FormBase).FullName));
            Assert.Equal(typeof(FormBase), convertisseur.ConvertTo(null, null, typeof(FormBase).FullName, typeof(Type)));
        }

        #region Défauts

        [Fact]
        public void NombresNegatifs_SaisieSansEspaceApresLeSigne()
        {
            CultureInfo avant = Thread.CurrentThread.CurrentCulture;
            // fr-FR is set so that the text is grouped by thousands with that culture's separator
            // and the comma is the decimal separator. The culture belongs to the thread, so it is
            // restored in the finally block.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
            try
            {
                SaisieEntier entier = new SaisieEntier();
                entier.Taper("-1234");
                Assert.Equal("-1 234", entier.Text);
                Assert.Equal(-1234, entier.Value);
                // Jusqu'au plus grand entier, chiffre après chiffre.
                entier = new SaisieEntier();
                // Each prefix of this number stays within the int range, up to int.MaxValue
                // itself.
                entier.Taper("2147483647");
                Assert.Equal(int.MaxValue, entier.Value);

                SaisieDouble reel = new SaisieDouble();
                reel.Taper("-1234,5");
                Assert.Equal(-1234.5, reel.Value);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = avant;
            }
        }

        [Fact]
        public void IntEtDateNullables_NonModifiesRestentNull()
        {
            // Nombre and Date stay null: nothing is set for them.
            Fiche fiche = new Fiche { Nom = "Dupont" };
            using (FicheForm f = new FicheForm())
            {
                f.BoundObject = fiche;
                Modal(f, () =>
                {
                    Assert.False(f.IsOkEnabled);
                    Assert.Empty(f.Log.PropertiesLogs);
                    f.Nom.Value = "Durand";
                    f.AcceptButton.PerformClick();
                });
            }
            // An integer input left untouched must not write 0 into a nullable property.
            Assert.Null(fiche.Nombre);
            Viewer v = new Viewer();
            using (Montrer(v))
            {
                v.BoundObject = fiche;
                Assert.False(v.IsOkEnabled);
                v.Nom.Value = "Martin";
                v.ButtonOk.PerformClick();
            }
            Assert.Equal("Martin", fiche.Nom);
            Assert.Null(fiche.Nombre);
            // Likewise, an untouched date input must not write a date into the nullable property.
            Assert.Null(fiche.Date);
        }

        [Fact]
        public void GraduationsAuBasDuTrace()
        {
            List<Mesure> mesures = new List<Mesure> { new Mesure { X = 1, Y = 20 }, new Mesure { X = 3, Y = 18 } };
            Series s = new Series("S", typeof(Mesure), mesures, "X", "Y", Color.Red);
            ChartParameters p = new ChartParameters { MarginTopPct = 20, MarginBottomPct = 5 };
            using (Bitmap bmp = Dessiner(s, p))
            {
                // Bas du tracé : 20 % + 75 % de 100 px = 95 ; la graduation va de 93 à 97.
                int x = s.Points[0].RealToLogic(new RectangleF(0, 0, 200, 100), p, 1, 3).X;
                Assert.True(bmp.GetPixel(x, 93).R < 128);
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(x, 79).ToArgb());
            }
        }

        [Fact]
        public void TypeToString_ConvertToCherche_DansLAssemblyChoisie()
        {
            // AssemblyName is static, so it is set again here rather than relying on the value
            // from another test.
            TypeToString.AssemblyName = typeof(UiControlsTests).Assembly.GetName().Name;
            object t = new TypeToString().ConvertTo(null, null, typeof(Mesure).FullName, typeof(Type));
            Assert.Equal(typeof(Mesure), t);
        }

        #endregion
    }
}
