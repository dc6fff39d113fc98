using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// Les tests créent des fenêtres WinForms : un seul fil à la fois.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RepriseDonneesQUAVOVIK.Tests
{
    /// <summary>
    /// Outils communs aux tests : accès aux contrôles privés d'une fenêtre et réponse automatique
    /// aux boîtes de dialogue modales qu'ouvre le code testé.
    /// </summary>
    internal static class TestsCommuns
    {
        public static T Champ<T>(object objet, string nom)
        {
            return (T)objet.GetType().GetField(nom, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(objet);
        }

        /// <summary>
        /// Exécute l'action ; chaque autre fenêtre modale qui s'ouvre pendant ce temps est notée (son titre et
        /// le texte de ses contrôles) puis fermée par <paramref name="repondre"/>.
        /// </summary>
        public static List<string> AvecDialogues(Action action, Action<Form> repondre)
        {
            List<string> vus = new List<string>();
            HashSet<Form> connues = new HashSet<Form>();
            foreach (Form f in Application.OpenForms)
            {
                connues.Add(f);
            }
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    // La fenêtre de progression se ferme d'elle-même.
                    if (!connues.Contains(f) && f.Visible && f.Modal && !(f is BrideLor.UI.BackgroundWorkers.FrmBackgroundWorker))
                    {
                        connues.Add(f);
                        // La boîte de message de Mono dessine son texte : on le lit dans son champ.
                        FieldInfo message = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        vus.Add(f.Text + " | " + (message != null ? message.GetValue(f) + " " : String.Empty) + Textes(f));
                        repondre(f);
                        break;
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return vus;
        }

        private static string Textes(Control parent)
        {
            string texte = String.Empty;
            foreach (Control c in parent.Controls)
            {
                texte += c.Text + " " + Textes(c);
            }
            return texte;
        }
    }
}
