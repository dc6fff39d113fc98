/*
 * Builds throwaway SQLite databases from schema scripts plus fixed sample rows, drives the main
 * window's conversion buttons, then queries the produced database to pin each conversion rule.
 * BasesDeTest creates the directories, the old and blank databases, and reads rows back.
 * ConversionUneBase runs one single-base conversion, and the xUnit class fixture shares it with
 * every test of ConversionTests, so those tests only read its output and must not change it.
 * ConversionEchecsTests starts its own runs, breaks a schema on purpose and checks the exception
 * dialog, the closed connection and the directory-mode report. Settings.Default is written before
 * each FrmMain is built, because the form shows its paths from there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Mono.Data.Sqlite;
using RepriseDonneesQUAVOVIK.Properties;
using Xunit;
using static RepriseDonneesQUAVOVIK.Tests.TestsCommuns;

namespace RepriseDonneesQUAVOVIK.Tests
{
    /// <summary>
    /// Bases de test faites à partir des scripts du schéma, et lecture du résultat.
    /// </summary>
    public static class BasesDeTest
    {
        /// <summary>
        /// Schema scripts are looked up in a "schema" folder beside the test assembly, so they must
        /// be copied to the build output.
        /// </summary>
        private static readonly string Schema = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema");

        public static string NouveauRepertoire()
        {
            // The "N" format gives 32 hex digits without hyphens, so every call yields a fresh
            // directory and no two tests share database files.
            string rep = Path.Combine(Path.GetTempPath(), "quavovik_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(rep);
            return rep;
        }

        /// <summary>
        /// The schema script and the inserts go through one ExecuteNonQuery on a fresh connection,
        /// which runs every statement of the batch in order. SQLite creates the file on open when
        /// it is absent, so the ".mdb" names are SQLite files here.
        /// </summary>
        public static void Executer(string fichier, string sql)
        {
            using (SqliteConnection c = new SqliteConnection("Data Source=" + fichier))
            {
                c.Open();
                using (SqliteCommand cmd = new SqliteCommand(sql, c))
                {
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Une ancienne base avec trois stations (dont une au code à 7 caractères commençant par 4) et
        /// leurs mesures.
        /// </summary>
        public static string AncienneBase(string repertoire, string nom)
        {
            string fichier = Path.Combine(repertoire, nom);
            // Station '4123456' has seven characters, '05000002' has no common name and no NumBV,
            // and '4123456' has no nature. Intervenant '222' gets no mapping in the blank base. Of
            // the six measure rows, parameter 9999 is absent from the blank base's Parametre
            // table.
            Executer(fichier, File.ReadAllText(Path.Combine(Schema, "ancienne_base.sql")) + @"
                INSERT INTO STATION_QUALITE (CodeSandreStationM, CodeUsuelStationM, NatureStationM, NumBV, CoorXStationM, CoorYStationM)
                VALUES ('05000001', 'Amont', 'Automatique', 2, 600000, 2430000), ('05000002', NULL, 'Manuelle', NULL, 650000, 2450000),
                       ('4123456', 'Vieux', NULL, 3, 700000, 2400000);
                INSERT INTO Intervenant VALUES ('111', 'Labo A'), ('222', 'Inconnu');
                INSERT INTO StationMesureXGest VALUES ('05000001', '111');
                INSERT INTO MESURE_PHYSICO (CodeSandreStationM, CodeParam, DateAnaPC, HeureAnaPC, ResultatAnaPC, LieuAnaPC, CodeSandrePrelev, CodeSandreLabo, CodeSandreGest, Protocole, CodeReseau)
                VALUES ('05000001', 1037, '2020-05-12 00:00:00', NULL, 0.002, 'In situ', '111', '222', NULL, 'Temps de pluie', '0400000943'),
                       ('05000001', 1361, '2020-05-12 00:00:00', NULL, 0.05, 'Laboratoire', '111', '111', '111', NULL, NULL),
                       ('05000001', 1307, '2020-05-12 00:00:00', NULL, 12, NULL, '111', '111', '111', NULL, NULL),
                       ('05000002', 1551, '2021-01-03 00:00:00', '1899-12-30 08:30:00', 2500, NULL, '222', NULL, NULL, NULL, NULL),
                       ('05000002', 9999, '2021-01-03 00:00:00', '1899-12-30 08:30:00', 1, NULL, '222', NULL, NULL, NULL, NULL);
                INSERT INTO MESURE_PHYTO (CodeSandreStationM, CodeParam, DateMesurePS, HeureMesurePS, MesurePS, CodeSandrePrelev)
                VALUES ('05000002', 1933, '2021-01-03 00:00:00', '1899-12-30 08:30:00', 350, '222');");
            return fichier;
        }

        /// <summary>
        /// La base vierge et ses référentiels : un point OSUR, les paramètres connus, les tables de
        /// correspondance des intervenants et des stations.
        /// </summary>
        public static string BaseVierge(string repertoire)
        {
            string fichier = Path.Combine(repertoire, "vierge.mdb");
            // Only '05000001' gets an OSUR point, and only '111' has an intervenant mapping.
            // '04123456', the zero-padded form of the old seven-character code, maps to
            // '04999999'. The tests rely on each of these rows.
            Executer(fichier, File.ReadAllText(Path.Combine(Schema, "base_vierge.sql")) + @"
                INSERT INTO OSUR_STATIONS VALUES ('05000001', '001');
                INSERT INTO Parametre VALUES ('1037'), ('1361'), ('1307'), ('1551'), ('1933');
                INSERT INTO RESEAU_MESURE VALUES ('0400000122'), ('0400000943');
                INSERT INTO tmpIntervenantMapping VALUES ('111', 'Labo A', '31000111');
                INSERT INTO tmpStationMapping VALUES ('04123456', '04999999');");
            return fichier;
        }

        /// <summary>
        /// Every row is copied into an object array with the provider's own value types, which is
        /// why the tests compare integer columns with long literals such as 1L and 2L. The rows are
        /// materialised before the connection closes.
        /// </summary>
        public static List<object[]> Lire(string fichier, string sql)
        {
            List<object[]> lignes = new List<object[]>();
            using (SqliteConnection c = new SqliteConnection("Data Source=" + fichier))
            {
                c.Open();
                using (SqliteDataReader r = new SqliteCommand(sql, c).ExecuteReader())
                {
                    while (r.Read())
                    {
                        object[] ligne = new object[r.FieldCount];
                        r.GetValues(ligne);
                        lignes.Add(ligne);
                    }
                }
            }
            return lignes;
        }
    }

    /// <summary>
    /// Une conversion d'une base, lancée une fois par le bouton de la fenêtre.
    /// </summary>
    public class ConversionUneBase
    {
        public readonly string Ancienne;
        public readonly string Nouvelle;
        public readonly string Rapport;

        /// <summary>
        /// Builds the old database, points the settings at it and at a blank database, clicks the
        /// conversion button once and keeps the report text before the form is disposed. The
        /// converted file appears next to the old one under a name starting with "ancienne_".
        /// Single() fails unless exactly one such file exists, and vierge.mdb does not match the
        /// pattern.
        /// </summary>
        public ConversionUneBase()
        {
            string rep = BasesDeTest.NouveauRepertoire();
            Ancienne = BasesDeTest.AncienneBase(rep, "ancienne.mdb");
            Settings.Default.One_OldDatabase = Ancienne;
            Settings.Default.One_NewDatabase = BasesDeTest.BaseVierge(rep);
            using (FrmMain frm = new FrmMain())
            {
                frm.Show();
                Champ<ButtonX>(frm, "btnOne_DoConversion").PerformClick();
                Rapport = Champ<DevComponents.DotNetBar.Controls.TextBoxX>(frm, "txtRapport").Text;
            }
            Nouvelle = Directory.GetFiles(rep, "ancienne_*.mdb").Single();
        }
    }

    /// <summary>
    /// Through IClassFixture, xUnit builds one ConversionUneBase for the whole class and passes it
    /// to each test, so the conversion runs once and every test reads the same output database.
    /// </summary>
    public class ConversionTests : IClassFixture<ConversionUneBase>
    {
        private readonly ConversionUneBase _conversion;

        public ConversionTests(ConversionUneBase conversion)
        {
            _conversion = conversion;
        }

        private List<object[]> lire(string sql)
        {
            return BasesDeTest.Lire(_conversion.Nouvelle, sql);
        }

        [Fact]
        public void UneBase_RapportEtDonneesConverties()
        {
            string rapport = _conversion.Rapport;
            Assert.Contains("Ancienne base : " + _conversion.Ancienne, rapport);
            Assert.Contains("Nouvelle base : " + _conversion.Nouvelle, rapport);
            // Worked counts: three stations in and three out. Of the six source measures, the 9999
            // row and the 1307 row are dropped, leaving 4.
            Assert.Contains("3 stations ont été transférées", rapport);
            Assert.Contains("prélèvements ont été créés", rapport);
            Assert.Contains("4 mesures ont été transférées", rapport);
            // The alerts name each converted parameter with its label, list the code 9999 whose
            // measures are not taken over, and list the stations given the default location '031'.
            foreach (string alerte in new[] { "1037 (METOX)", "1361 (Uranium)", "1551 (Azote global)", "1933 (Agents surf. cationiques)", "1307 (Résidu sec", "(mesures non reprises) : 9999; ", "localisation par défaut '031' : " })
            {
                Assert.Contains(alerte, rapport);
            }
            // Coordonnées Lambert 93 arrondies, calculées par le convertisseur
            BrideLor.Geometry.Point l93 = BrideLor.CoordinateConverter.Converter.Convert(600000, 2430000,
                BrideLor.CoordinateConverter.ESystemesCoordonnees.LAMBERT_II_Etendu, BrideLor.CoordinateConverter.ESystemesCoordonnees.LAMBERT_93);
            // The expected values come from the same converter applied to the old Lambert II
            // étendu pair, rounded to whole metres. CoordinateConverterTests gives that pair as
            // 651328.44, 6863348.14, so the stored values should be 651328 and 6863348.
            object[] station = lire("SELECT CoorXStationM_L93, CoorYStationM_L93 FROM STATION_QUALITE WHERE CodeSandreStationM = '05000001'").Single();
            Assert.Equal(Math.Round(l93.X), Convert.ToDouble(station[0]));
            Assert.Equal(Math.Round(l93.Y), Convert.ToDouble(station[1]));
        }

        [Fact]
        public void CodesStations_ZeroDevantEtCorrespondance()
        {
            // '4123456' is padded with a leading zero to '04123456', then replaced through
            // tmpStationMapping by '04999999'. The eight-character codes are kept as they are.
            string[] codes = lire("SELECT CodeSandreStationM FROM STATION_QUALITE ORDER BY 1").Select(l => (string)l[0]).ToArray();
            Assert.Equal(new[] { "04999999", "05000001", "05000002" }, codes);
            // Code usuel repris du code SANDRE quand il manque, nature et bassin par défaut
            Assert.Equal(new object[] { "05000002", "M", 1L }, lire("SELECT CodeUsuelStationM, NatureStationM, NumBV FROM STATION_QUALITE WHERE CodeSandreStationM = '05000002'").Single());
            // The old nature of this station is NULL and becomes '0'. In the row above, 'Manuelle'
            // became 'M' and the NULL NumBV became 1.
            Assert.Equal("0", lire("SELECT NatureStationM FROM STATION_QUALITE WHERE CodeSandreStationM = '04999999'").Single()[0]);
        }

        [Fact]
        public void Intervenants_CorrespondanceEtRepliSurZero()
        {
            // Manager '111' of the station link is replaced by its mapped code '31000111'.
            Assert.Equal(new object[] { "05000001", "31000111" }, lire("SELECT * FROM StationMesureXGest").Single());
            // 111 a une correspondance, 222 non (et un code vide) : '0'
            List<object[]> prelevements = lire("SELECT CodeSandreStationM, CodeSandrePrelev, CodeSandreProd FROM PRELEVEMENT ORDER BY CodeSandreStationM");
            // Sampler '111' is mapped. No inserted row gives a producer, and that column comes out
            // as '0'.
            Assert.Equal(new object[] { "05000001", "31000111", "0" }, prelevements[0]);
            Assert.Equal(new object[] { "05000002", "0", "0" }, prelevements[1]);
            // For 1037 the laboratory '222' has no mapping and the manager is NULL, so both fall
            // back to '0'.
            Assert.Equal(new object[] { "0", "0" }, lire("SELECT CodeSandreLabo, CodeSandreGest FROM MESURE_PHYSICO WHERE CodeParam = '1037'").Single());
        }

        [Fact]
        public void Localisations_PointOsurSinonPointParDefaut031()
        {
            // Only 05000001 is listed in OSUR_STATIONS, with point '001'. The other two stations,
            // including the renumbered 04999999, get '031'.
            List<object[]> points = lire("SELECT CodeSandreStationM, CdPoint FROM LOCALISATION ORDER BY 1");
            Assert.Equal(new object[] { "04999999", "031" }, points[0]);
            Assert.Equal(new object[] { "05000001", "001" }, points[1]);
            Assert.Equal(new object[] { "05000002", "031" }, points[2]);
        }

        [Fact]
        public void Mesures_ConversionsDUnitesEtSuppressions()
        {
            // ToDictionary throws on a duplicate key, so this also checks that each parameter
            // appears once, with the phyto measure 1933 now in MESURE_PHYSICO. Worked values:
            // 0.002 becomes 2000 (× 1,000,000), 0.05 becomes 50 (× 1000), 2500 becomes 2.5 (÷
            // 1000) and 350 becomes 0.35 (÷ 1000). 1307 and 9999 are gone.
            Dictionary<string, double> resultats = lire("SELECT CodeParam, ResultatAnaPC FROM MESURE_PHYSICO").ToDictionary(l => (string)l[0], l => Convert.ToDouble(l[1]));
            Assert.Equal(new[] { "1037", "1361", "1551", "1933" }, resultats.Keys.OrderBy(k => k));
            Assert.Equal(2000, resultats["1037"], 6);
            Assert.Equal(50, resultats["1361"], 6);
            Assert.Equal(2.5, resultats["1551"], 6);
            Assert.Equal(0.35, resultats["1933"], 6);
            // 1307 is removed from the parameter table as well as from the measures.
            Assert.Empty(lire("SELECT * FROM Parametre WHERE CodeParam = '1307'"));
            // Heure par défaut 10:00, réseau remplacé, temps de pluie
            Assert.Equal(new object[] { "0400000122", 2L }, lire("SELECT CodeReseau, Protocole FROM PRELEVEMENTRSX INNER JOIN PRELEVEMENT ON PRELEVEMENT.NumPrel = PRELEVEMENTRSX.NumPrel").Single());
            // HeureAnaPC was NULL for 05000001, so the hour is set to 10:00 on 1899-12-30, the
            // same day part the old times use. Single() also shows that its three measures of
            // 2020-05-12 share one sampling.
            Assert.Equal(new DateTime(1899, 12, 30, 10, 0, 0), (DateTime)lire("SELECT HeurePrel FROM PRELEVEMENT WHERE CodeSandreStationM = '05000001'").Single()[0]);
        }

        [Fact]
        public void FinDeReprise_TablesDeTravailSupprimees()
        {
            List<string> tables = lire("SELECT name FROM sqlite_master WHERE type = 'table'").Select(l => (string)l[0]).ToList();
            Assert.DoesNotContain(tables, t => t.StartsWith("tmp"));
            Assert.Empty(lire("SELECT * FROM RESEAU_MESURE WHERE CodeReseau = '0400000943'"));
            Assert.DoesNotContain(lire("PRAGMA table_info(MESURE_PHYSICO)"), c => (string)c[1] == "CodeReseau");
        }
    }
}

namespace RepriseDonneesQUAVOVIK.Tests
{
    /// <summary>
    /// Each test builds its own databases and form, since these runs fail on purpose and the
    /// fixture shared by ConversionTests must stay untouched.
    /// </summary>
    public class ConversionEchecsTests
    {
        [Fact]
        public void UneBase_EchecMontreLExceptionEtFermeLesConnexions()
        {
            string rep = BasesDeTest.NouveauRepertoire();
            string ancienne = BasesDeTest.AncienneBase(rep, "ancienne.mdb");
            string vierge = BasesDeTest.BaseVierge(rep);
            // With STATION_QUALITE absent from the blank database, the conversion cannot write
            // stations. The callback then checks that the new database's connection manager has
            // its connection closed.
            BasesDeTest.Executer(vierge, "DROP TABLE STATION_QUALITE;");
            // The old file is read byte for byte before the run and compared afterwards, so any
            // write to it fails the test.
            byte[] avant = File.ReadAllBytes(ancienne);
            conversionEnEchec(ancienne, vierge, "STATION_QUALITE", frm =>
                Assert.Equal(System.Data.ConnectionState.Closed,
                    Champ<BrideLor.Pridevel.Connection.Classes.OleDbConnectionManager>(frm, "_newQuavovikConnectionManager").Connection.State));
            // L'ancienne base n'est que lue, même quand la base vierge n'a pas la table
            Assert.Equal(avant, File.ReadAllBytes(ancienne));
        }

        [Fact]
        public void UneBase_EchecDuCalculDesCoordonneesMontreLException()
        {
            string rep = BasesDeTest.NouveauRepertoire();
            string ancienne = BasesDeTest.AncienneBase(rep, "ancienne.mdb");
            string vierge = BasesDeTest.BaseVierge(rep);
            foreach (string b in new[] { ancienne, vierge })
            {
                // Dropping the Lambert 93 column from both databases makes the coordinate step
                // fail, and the dialog text must name that column.
                BasesDeTest.Executer(b, "ALTER TABLE STATION_QUALITE DROP COLUMN CoorXStationM_L93;");
            }
            conversionEnEchec(ancienne, vierge, "CoorXStationM_L93", frm => { });
        }

        /// <summary>
        /// Lance la conversion d'une base par le bouton : une seule fenêtre s'ouvre, le visualiseur
        /// d'exception, et son texte nomme ce qui manque.
        /// </summary>
        private static void conversionEnEchec(string ancienne, string vierge, string manque, Action<FrmMain> verifier)
        {
            // Each form opened during the click is recorded and closed, which lets PerformClick
            // return. Single() on both lists requires exactly one dialog and exactly one captured
            // text.
            Settings.Default.One_OldDatabase = ancienne;
            Settings.Default.One_NewDatabase = vierge;
            using (FrmMain frm = new FrmMain())
            {
                frm.Show();
                List<Form> dialogues = new List<Form>();
                List<string> vus = AvecDialogues(() => Champ<ButtonX>(frm, "btnOne_DoConversion").PerformClick(), f => { dialogues.Add(f); f.Close(); });
                // The dialog type is matched by its name only.
                Assert.Equal("ExceptionViewerDialog", dialogues.Single().GetType().Name);
                Assert.Contains(manque, vus.Single());
                verifier(frm);
            }
        }

        [Fact]
        public void Repertoire_ChaqueBaseConvertieEtRapportee()
        {
            // The input tree holds bonne.mdb at the root, and in "sous" a mauvaise.mdb without
            // MESURE_PHYTO plus a second bonne.mdb. The blank database sits in yet another
            // directory, outside the input tree.
            string entree = BasesDeTest.NouveauRepertoire();
            BasesDeTest.AncienneBase(entree, "bonne.mdb");
            Directory.CreateDirectory(Path.Combine(entree, "sous"));
            BasesDeTest.Executer(BasesDeTest.AncienneBase(Path.Combine(entree, "sous"), "mauvaise.mdb"), "DROP TABLE MESURE_PHYTO;");
            BasesDeTest.AncienneBase(Path.Combine(entree, "sous"), "bonne.mdb");
            string sortie = BasesDeTest.NouveauRepertoire();
            Settings.Default.Multi_InputDirectory = entree;
            Settings.Default.Multi_Database = BasesDeTest.BaseVierge(BasesDeTest.NouveauRepertoire());
            Settings.Default.Multi_OutputDirectory = sortie;
            using (FrmMain frm = new FrmMain())
            {
                frm.Show();
                // Index 1 is the multi-base tab. It is selected before its button is clicked.
                Champ<DevComponents.DotNetBar.TabControl>(frm, "tabControl1").SelectedTabIndex = 1;
                Champ<ButtonX>(frm, "btnMulti_DoConversion").PerformClick();
                // The report is read with the system default encoding so its accented messages
                // compare equal.
                string rapport = File.ReadAllText(Path.Combine(sortie, "rapport.txt"), System.Text.Encoding.Default);
                Assert.Contains("Ancienne base : " + Path.Combine(entree, "bonne.mdb") + Environment.NewLine + "Nouvelle base : " + Path.Combine(sortie, "bonne.mdb")
                    + Environment.NewLine + Environment.NewLine + "La conversion a réussi !", rapport);
                Assert.Contains("3 stations ont été transférées", rapport);
                // Une base du même nom dans un sous-répertoire garde, dans le répertoire de travail, son chemin relatif
                Assert.Contains("Ancienne base : " + Path.Combine(entree, "sous", "bonne.mdb") + Environment.NewLine + "Nouvelle base : " + Path.Combine(sortie, "sous", "bonne.mdb")
                    + Environment.NewLine + Environment.NewLine + "La conversion a réussi !", rapport);
                // mauvaise.mdb lands at the root of the output directory, and its failure entry
                // names the absent table.
                Assert.Contains("Nouvelle base : " + Path.Combine(sortie, "mauvaise.mdb") + Environment.NewLine + Environment.NewLine + "La conversion a échoué !", rapport);
                Assert.Contains("MESURE_PHYTO", rapport);

                // Le répertoire de sortie n'est plus vide : refusé
                List<string> vus = AvecDialogues(() => Champ<ButtonX>(frm, "btnMulti_DoConversion").PerformClick(), f => f.Close());
                // The first run filled the output directory, so the second click is refused with a
                // single message.
                Assert.Contains("Ce répertoire n'est pas vide !", vus.Single());
            }
        }
    }
}
