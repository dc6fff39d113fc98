/*
 * Dialog that edits the file path, user and password of an Access connection and lets the user
 * test it. The form's text boxes hold the live copy of the settings: reading
 * AccessConnectionManager copies them into the held manager, and assigning one copies its values
 * into the boxes. A failed test can save the full exception chain to a text file the user picks.
 */
using System;
using System.Text;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.Data.OleDb;
using System.IO;
using BrideLor.UI;
using BrideLor.Pridevel.Connection.Classes;

namespace BrideLor.Pridevel.Connection.UI
{
    public partial class AccessConnectionDialog : Office2007Form
    {
        /// <summary>
        /// Starts with empty settings, so the form works even when no manager is assigned before it
        /// is shown.
        /// </summary>
        private OleDbConnectionManager _accessConnectionManager = new OleDbConnectionManager("", "", "");

        public AccessConnectionDialog()
        {
            InitializeComponent();
        }

        public OleDbConnectionManager AccessConnectionManager
        {
            get
            {
                // Copies the boxes in on every read, so a caller after OK gets what the user
                // typed, in the same manager instance.
                _accessConnectionManager.MdbFilePath = txt_FilePath.Text;
                _accessConnectionManager.Password = txt_PassWd.Text;
                _accessConnectionManager.UserID = txt_User.Text;
                return _accessConnectionManager;
            }
            set
            {
                _accessConnectionManager = value;
                // The new manager's values overwrite whatever the boxes held.
                txt_FilePath.Text = _accessConnectionManager.MdbFilePath;
                txt_PassWd.Text = _accessConnectionManager.Password;
                txt_User.Text = _accessConnectionManager.UserID;
            }
        }

        private void txt_FilePath_ButtonCustomClick(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Fichier MDB (*.mdb)|*.mdb";
            openFileDialog.Title = "Base de données Access";

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                txt_FilePath.Text = openFileDialog.FileName;
            }
        }

        private void btn_Test_Click(object sender, EventArgs e)
        {
            _accessConnectionManager.MdbFilePath = txt_FilePath.Text;
            _accessConnectionManager.Password = txt_PassWd.Text;
            _accessConnectionManager.UserID = txt_User.Text;
            // TestConnection returns only a bool, so on failure the open is tried again here just
            // to catch the exception; if this second attempt succeeds, nothing is shown.
            if (_accessConnectionManager.TestConnection())
            {
                MessageBoxGh.Show("La connexion a réussi !", MessageBoxGh.DialogTypes.Information, MessageBoxButtons.OK);
                return;
            }
            else
            {
                try
                {
                    string connectionString = _accessConnectionManager.ConnectionString;
                    OleDbConnection connection = new OleDbConnection(connectionString);
                    connection.Open();
                    connection.Close();
                }
                catch (Exception exp)
                {
                    if (MessageBoxGh.Show("La connexion a échoué.\nVoulez-vous récupérer le message d'erreur dans un fichier texte ?", MessageBoxGh.DialogTypes.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        saveConnectionError(exp);
                    }
                }
            }

            
        }

        private void saveConnectionError(Exception ex)
        {
            OpenFileDialog saveFileDialog = new OpenFileDialog();
            saveFileDialog.Filter = "Fichiers texte (*.txt)|*.txt";

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Opens the file in append mode with the system default encoding, so repeated
                // saves add to the same file.
                StreamWriter writer = new StreamWriter(saveFileDialog.FileName, true, Encoding.Default);
                Exception exp = ex;
                writer.WriteLine();
                writer.Write(exp.ToString());
                int nTry = 0;
                // Walks the InnerException chain, writing each exception after a line break and
                // stopping after 1000 levels as a bound on the loop.
                while (exp.InnerException != null && nTry < 1000)
                {
                    exp = exp.InnerException;
                    writer.WriteLine();
                    writer.Write(exp.ToString());

                    nTry += 1;
                }
                writer.WriteLine();
                writer.Close();
            }
        }


    }
}
