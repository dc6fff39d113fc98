using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrideLor.Pridevel.Connection.Classes;
using BrideLor.Pridevel.Connection.UI;
using DevComponents.DotNetBar;
using Xunit;

namespace RepriseDonneesQUAVOVIK.Tests
{
    public class ConnectionTests
    {
        #region Outils

        /// <summary>
        /// Base « Access » vide (le stand-in OleDb lit un fichier SQLite ; un fichier vide en est un)
        /// avec une table T(Id clé, Nom).
        /// </summary>
        private static string Base()
        {
            string chemin = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".mdb");
            File.WriteAllBytes(chemin, new byte[0]);
            OleDbConnectionManager manager = new OleDbConnectionManager(chemin, "", "");
            Assert.True(manager.Open());
            Executer(manager.Connection, "CREATE TABLE T (Id INTEGER PRIMARY KEY, Nom TEXT)");
            manager.Close();
            return chemin;
        }

        private static DbCommand Commande(DbConnection connexion, string sql, params object[] valeurs)
        {
            DbCommand commande = connexion.CreateCommand();
            commande.CommandText = sql;
            // The values alternate between name and value, so ("@id", 1, "@nom", "Martin") gives
            // two parameters. An odd count fails on valeurs[i + 1].
            for (int i = 0; i < valeurs.Length; i += 2)
            {
                DbParameter parametre = commande.CreateParameter();
                parametre.ParameterName = (string)valeurs[i];
                parametre.Value = valeurs[i + 1];
                commande.Parameters.Add(parametre);
            }
            return commande;
        }

        /// <summary>
        /// This returns the first column of the first row. For CREATE TABLE that is no row at all,
        /// and for COUNT(*) SQLite returns a long, hence the 2L checks below.
        /// </summary>
        private static object Executer(DbConnection connexion, string sql)
        {
            return Commande(connexion, sql).ExecuteScalar();
        }

        /// <summary>Clique « Tester la connexion » du dialogue ouvert sur la base et répond aux fenêtres qui suivent.</summary>
        private static List<string> Tester(string chemin, Action<Form> repondre)
        {
            using (AccessConnectionDialog dialogue = new AccessConnectionDialog())
            {
                dialogue.AccessConnectionManager = new OleDbConnectionManager(chemin, "admin", "");
                dialogue.Show();
                return TestsCommuns.AvecDialogues(() => TestsCommuns.Champ<ButtonX>(dialogue, "btn_Test").PerformClick(), repondre);
            }
        }

        #endregion

        [Fact]
        public void Dialogue_test_sur_une_bonne_base_annonce_la_reussite()
        {
            string chemin = Base();
            // Every window that appears is closed with OK, so only the single success message is
            // expected.
            List<string> vus = Tester(chemin, f => f.DialogResult = DialogResult.OK);
            File.Delete(chemin);

            Assert.Single(vus);
            Assert.Contains("La connexion a réussi !", vus[0]);
        }

        [Fact]
        public void Dialogue_test_sur_un_mauvais_chemin_ajoute_l_erreur_au_fichier_choisi()
        {
            // This path is never created, so opening it fails with FileNotFoundException, whose
            // name and path must end up in the report.
            string absente = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".mdb");
            string rapport = Path.GetTempFileName();
            // The "avant" prefix lets the test prove the error was appended to the chosen file
            // rather than written over it.
            File.WriteAllText(rapport, "avant");

            List<string> vus = Tester(absente, f =>
            {
                // A window whose title ends in Question is answered Yes. Any other window is
                // treated as the file dialog and is given the report path.
                if (f.Text.EndsWith("Question"))
                {
                    f.DialogResult = DialogResult.Yes;
                    return;
                }
                // OpenFileDialog de Mono : fenêtre gérée, nom du fichier puis bouton Open
                f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = rapport;
                f.Controls.OfType<Button>().First(b => b.Text.Contains("Open")).PerformClick();
            });
            string texte = File.ReadAllText(rapport);
            File.Delete(rapport);

            Assert.Equal(2, vus.Count);
            Assert.Contains("La connexion a échoué.", vus[0]);
            Assert.StartsWith("avant", texte);
            Assert.Contains("FileNotFoundException", texte);
            Assert.Contains(absente, texte);
        }

        [Fact]
        public void ExecuteTransaction_valide_tout_ou_annule_tout_avec_la_requete_valuee()
        {
            // The manager is cleared first so the missing-manager error is checked whatever
            // earlier tests left behind.
            PridevelConnection.ConnectionManager = null;
            Exception sansGestionnaire = Assert.Throws<Exception>(() => PridevelConnection.Connection);
            Assert.Equal("La propriété ConnectionManager n'a pas été initialisée", sansGestionnaire.Message);

            string chemin = Base();
            PridevelConnection.ConnectionManager = new OleDbConnectionManager(chemin, "", "");
            Assert.True(PridevelConnection.ConnectionManager.Open());
            DbConnection c = PridevelConnection.Connection;
            const string insertion = "INSERT INTO T (Id, Nom) VALUES (@id, @nom)";

            PridevelConnection.ExecuteTransaction(new List<DbCommand>
            {
                Commande(c, insertion, "@id", 1, "@nom", "Martin"),
                Commande(c, insertion, "@id", 2, "@nom", "Durand")
            });
            Assert.Equal(2L, Executer(c, "SELECT COUNT(*) FROM T"));

            // La seconde commande reprend la clé 1 : la première (clé 3) est annulée avec elle.
            Exception erreur = Assert.ThrowsAny<Exception>(() => PridevelConnection.ExecuteTransaction(new List<DbCommand>
            {
                Commande(c, insertion, "@id", 3, "@nom", "Petit"),
                Commande(c, insertion, "@id", 1, "@nom", DBNull.Value)
            }));
            // The message lists every command of the batch with its parameters written in: strings
            // are quoted, DBNull appears as NULL, and the commands are joined by newlines.
            Assert.Contains("requête valuée : INSERT INTO T (Id, Nom) VALUES (3, 'Petit');" + Environment.NewLine
                + "INSERT INTO T (Id, Nom) VALUES (1, NULL);", erreur.Message);
            Assert.NotNull(erreur.InnerException);
            // The count is still 2, so the row with key 3 was rolled back along with the failing
            // insert.
            Assert.Equal(2L, Executer(c, "SELECT COUNT(*) FROM T"));

            PridevelConnection.ConnectionManager.Close();
            // The manager is reset so later tests do not inherit this closed manager.
            PridevelConnection.ConnectionManager = null;
            File.Delete(chemin);
        }

        [Fact]
        public void SqlServer_sans_serveur_base_ou_identifiants_echoue_sans_appel_reseau()
        {
            // Un essai réseau vers ce port fermé dure plusieurs secondes sous Mono.
            const string serveur = "127.0.0.1,1";
            Stopwatch montre = Stopwatch.StartNew();
            // The four cases cover an empty server, an empty database under Windows
            // authentication, an empty password, and an empty user. The one-second bound shows
            // each case is rejected before any connection attempt.
            Assert.False(new SqlConnectionManager("", "Base", "sa", "mdp", SqlConnectionManager.TypesAuthentification.SQLServer).TestConnection());
            Assert.False(new SqlConnectionManager(serveur, "", "sa", "mdp", SqlConnectionManager.TypesAuthentification.Windows).TestConnection());
            Assert.False(new SqlConnectionManager(serveur, "Base", "sa", "", SqlConnectionManager.TypesAuthentification.SQLServer).TestConnection());
            Assert.False(new SqlConnectionManager(serveur, "Base", "", "mdp", SqlConnectionManager.TypesAuthentification.SQLServer).TestConnection());
            Assert.True(montre.ElapsedMilliseconds < 1000);
        }
    }
}
