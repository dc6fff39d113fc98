/*
 * Holds the path, user and password of an Access .mdb file and turns them into a Jet 4.0 OLE DB
 * connection string on each read, so property changes take effect on the next TestConnection or
 * Open. TestConnection uses a throwaway connection, while Open stores the connection that the
 * Connection property exposes until Close.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;

namespace BrideLor.Pridevel.Connection.Classes
{
    /// <summary>
    /// Access manager for an .mdb file through the Jet 4.0 OLE DB provider; this is the manager
    /// PridevelConnection uses.
    /// </summary>
    public class OleDbConnectionManager : DbConnectionManager
    {
        private OleDbConnection _connection = null;
        private string _mdbFilePath;
        private string _userID;
        private string _password;

        public OleDbConnectionManager(string mdbFilePath, string userId, string password)
        {
            _mdbFilePath = mdbFilePath;
            _userID = userId;
            _password = password;
        }

        public override bool TestConnection()
        {
            try
            {
                OleDbConnection c = new OleDbConnection(ConnectionString);
                c.Open();
                c.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override bool Open()
        {
            try
            {
                // Replaces any earlier stored connection; on failure the field is reset to null,
                // so Connection returns null afterwards.
                this._connection = new OleDbConnection(ConnectionString);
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
                // Closing when Open never succeeded does nothing and still reports true; the
                // closed object stays in the field.
                if (this._connection != null)
                    this._connection.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public override string ConnectionString
        {
            // Example: path C:\db\a.mdb, user Admin and an empty password give
            // Provider=microsoft.jet.oledb.4.0;Data Source=C:\db\a.mdb;User Id=Admin;Password=;
            get { return string.Format("Provider=microsoft.jet.oledb.4.0;Data Source={0};User Id={1};Password={2};", MdbFilePath, UserID, Password); }
        }

        public OleDbConnection Connection
        {
            get { return _connection; }
            // Also copies the connection's DataSource into the file path, so ConnectionString then
            // names the file the assigned connection points to; the value must not be null.
            set { _connection = value; _mdbFilePath = _connection.DataSource; }
        }

        public string MdbFilePath
        {
            get { return _mdbFilePath; }
            set { _mdbFilePath = value; }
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

        /// <summary>
        /// Throws instead of returning false, so callers must catch NotSupportedException, here and
        /// in Restore.
        /// </summary>
        public override bool BackUp()
        {
            throw new NotSupportedException();

        }

        public override bool Restore()
        {
            throw new NotSupportedException();
        }
    }
}
