/*
 * Manages a SQL Server connection authenticated either by SQL login or by Windows integrated
 * security, and adds interactive backup and restore. Both take a .bak path from a file dialog,
 * build a parameterised command with no timeout and hand it, with a BackgroundWorker, to a modal
 * FrmBackgroundWorker whose Error is checked afterwards. The DoWork handlers read the command back
 * from the event argument and post progress messages around its execution. Backup runs on this
 * manager's open connection. Restore runs on a separate master connection while this manager's
 * connection is closed, then reopens it.
 */
using System.Data.SqlClient;
using BrideLor.UI;
using System.ComponentModel;
using System.Threading;
using BrideLor.UI.BackgroundWorkers;
using System.Windows.Forms;

namespace BrideLor.Pridevel.Connection.Classes
{
    public class SqlConnectionManager : DbConnectionManager
    {
        /// <summary>
        /// Chooses between the two connection string forms built below.
        /// </summary>
        public enum TypesAuthentification { SQLServer, Windows }

        private SqlConnection _connection = null;
        private string _serverName;
        private string _dataBaseName;
        private string _userID;
        private string _password;
        private TypesAuthentification _typeAuthentification = TypesAuthentification.SQLServer;

        public SqlConnectionManager(string serverName, string dataBaseName, string userId, string password, TypesAuthentification typeAuthentification)
        {
            _serverName = serverName;
            _dataBaseName = dataBaseName;
            _userID = userId;
            _password = password;
            _typeAuthentification = typeAuthentification;
        }

        public override bool TestConnection()
        {
            // Checks the settings before touching the server: server and database names are always
            // required, and user and password only for SQL Server authentication, so a Windows
            // setup with empty credentials still gets tried.
            if (string.IsNullOrEmpty(_serverName) || string.IsNullOrEmpty(_dataBaseName) ||
                (_typeAuthentification == TypesAuthentification.SQLServer && (string.IsNullOrEmpty(_userID) || string.IsNullOrEmpty(_password))))
            {
                return false;
            }
            else
            {
                try
                {
                    SqlConnection c = new SqlConnection(ConnectionString);
                    c.Open();
                    c.Close();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        public override bool Open()
        {
            try
            {
                // A failed open leaves the field null; success replaces whatever connection was
                // stored before.
                this._connection = new SqlConnection(ConnectionString);
                _connection.Open();
                return true;
            }
            catch
            {
                this._connection = null;
                return false;
            }
        }

        public override bool Close()
        {
            try
            {
                // Reports true when no connection was ever opened.
                if (this._connection != null)
                    this._connection.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public override bool BackUp()
        {
            SaveFileDialog saveDlg = new SaveFileDialog();
            saveDlg.Title = "Fichier de sauvegarde";
            saveDlg.Filter = "Fichier de sauvegarde SQL Server|*.bak";
            // Cancelling the dialog returns false without touching the database.
            if (saveDlg.ShowDialog() == DialogResult.OK)
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler(bw_BackUp_DoWork);
                string query = @"BACKUP DATABASE @dataBaseName 
                    TO DISK = @fileName;";
                // Runs on the open Connection, so Open must have succeeded first.
                SqlCommand cmd = new SqlCommand(query, Connection);
                cmd.Parameters.AddWithValue("@dataBaseName", DataBaseName);
                cmd.Parameters.AddWithValue("@fileName", saveDlg.FileName);
                // A timeout of zero lets the backup run as long as it needs.
                cmd.CommandTimeout = 0;
               FrmBackgroundWorker frmBw = new FrmBackgroundWorker(bw, cmd);
                frmBw.ShowDialog();
                // Error is read after the modal form closes; a non-null value is shown and turned
                // into false.
                if (frmBw.Error != null)
                {
                    MessageBoxGh.Show("Une erreur s'est produite durant la sauvegarde.", frmBw.Error);
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }

        }

        void bw_BackUp_DoWork(object sender, DoWorkEventArgs e)
        {
            // If the argument is not a SqlCommand, the handler does nothing and the worker ends at
            // once.
            SqlCommand cmd = e.Argument as SqlCommand;
            BackgroundWorker bw = sender as BackgroundWorker;
            if (cmd != null)
            {
                // Progress -1 posts the start message before the command blocks; 100 follows only
                // if the command returned without throwing, and then the worker waits three
                // seconds before finishing.
                bw.ReportProgress(-1, "Sauvegarde en cours...\nCette opération peut prendre plusieurs minutes.");
                cmd.ExecuteNonQuery();
                bw.ReportProgress(100, "Sauvegarde terminée avec succès !");
                Thread.Sleep(3000);
            }
        }

        public override bool Restore()
        {

            OpenFileDialog openDlg = new OpenFileDialog();
            openDlg.Title = "Fichier de restaurer";
            openDlg.Filter = "Fichier de sauvegarde SQL Server|*.bak";
            openDlg.Multiselect = false;
            if (openDlg.ShowDialog() == DialogResult.OK)
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler(bw_Restore_DoWork);
                // STATS = 10 asks the server to report progress every ten percent.
                string query = "RESTORE DATABASE @dataBaseName FROM  DISK = @fileName WITH  NOUNLOAD,  STATS = 10;";

                // fermeture des connexion sur le base en cours
                // The master connection takes this manager's own authentication and credentials.
                SqlConnectionStringBuilder masterCsb = new SqlConnectionStringBuilder(ConnectionString);
                // Switches to master because SQL Server cannot restore a database that the
                // restoring session is itself using.
                masterCsb.InitialCatalog = "master";
                SqlConnection nc = new SqlConnection(masterCsb.ConnectionString);
                nc.Open();
                // Closes this manager's own connection to the database being restored before the
                // restore starts, and empties its pool so that no pooled session stays in it.
                this.Connection.Close();
                SqlConnection.ClearPool(this.Connection);
                SqlCommand cmd = new SqlCommand(query, nc);
                cmd.Parameters.AddWithValue("@dataBaseName", DataBaseName);
                cmd.Parameters.AddWithValue("@fileName", openDlg.FileName);
                // No timeout, as for the backup, since a restore can take minutes.
                cmd.CommandTimeout = 0;
                FrmBackgroundWorker frmBw = new FrmBackgroundWorker(bw, cmd);
                frmBw.ShowDialog();
                // The master connection is closed and this manager's connection reopened whether
                // or not the restore failed, before Error is looked at.
                nc.Close(); 
                
                // reouverture de la connexion sur la base
                this.Connection.Open();
                if (frmBw.Error != null)
                {
                    MessageBoxGh.Show("Une erreur s'est produite durant la restauration.", frmBw.Error);
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        void bw_Restore_DoWork(object sender, DoWorkEventArgs e)
        {
            SqlCommand cmd = e.Argument as SqlCommand;
            BackgroundWorker bw = sender as BackgroundWorker;
            if (cmd != null)
            {
                // Same progress pattern as the backup handler, but the command here runs the
                // restore on the master connection.
                bw.ReportProgress(-1, "Restautration en cours...\nCette opération peut prendre plusieurs minutes.");
                cmd.ExecuteNonQuery();
                bw.ReportProgress(100, "Restauration terminée avec succès !");
                Thread.Sleep(3000);
            }
        }

        public override string ConnectionString
        {
            get
            {
                // Example: server srv, database base and Windows authentication give Data
                // Source=srv;Initial Catalog=base;Integrated
                // Security=SSPI;MultipleActiveResultSets=True; with the user and password left
                // out.
                if (_typeAuthentification == TypesAuthentification.SQLServer)
                {
                    // MultipleActiveResultSets lets one connection keep several open readers or
                    // commands at once.
                    return string.Format("Data Source={0};Initial Catalog={1};User Id={2};Password={3};MultipleActiveResultSets=True;", ServerName, DataBaseName, UserID, Password);
                }
                else
                {
                    return string.Format("Data Source={0};Initial Catalog={1};Integrated Security=SSPI;MultipleActiveResultSets=True;", ServerName, DataBaseName);
                }
            }
        }

        public SqlConnection Connection
        {
            get { return _connection; }
        }

        public string DataBaseName
        {
            get { return _dataBaseName; }
            set { _dataBaseName = value; }
        }

        public string ServerName
        {
            get { return _serverName; }
            set { _serverName = value; }
        }

        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public TypesAuthentification TypeAuthentification
        {
            get { return _typeAuthentification; }
            set { _typeAuthentification = value; }
        }
    }
}
