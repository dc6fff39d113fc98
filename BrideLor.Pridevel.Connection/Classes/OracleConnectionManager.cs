/*
 * Manages a single Oracle connection through System.Data.OracleClient, identified by a SID with a
 * user ID and password. The connection string is rebuilt from these properties on every read.
 * TestConnection opens and closes a separate connection, while Open keeps its connection for the
 * read-only Connection property until Close.
 */
using System;
using System.Data.OracleClient;

namespace BrideLor.Pridevel.Connection.Classes
{
    public class OracleConnectionManager:DbConnectionManager
    {
        private OracleConnection _connection = null;
        private string _sid;
        private string _userID;
        private string _password;

        public OracleConnectionManager(string sid, string userID, string password)
        {
            _sid = sid;
            _userID = userID;
            _password = password;
        }

        public override bool TestConnection()
        {
            try
            {
                OracleConnection c = new OracleConnection(ConnectionString);
                c.Open();
                c.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public override bool Open()
        {
            try
            {
                // A failed open leaves _connection null, so Connection returns null; a successful
                // one replaces whatever connection was stored before.
                this._connection = new OracleConnection(ConnectionString);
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
                // Returns true even when nothing was ever opened; the field keeps the closed
                // connection rather than being cleared.
                if (this._connection != null)
                    this._connection.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Example: SID XE, user u and password p give Data Source=XE;Persist Security
        /// Info=True;User ID=u;Password=p, followed by ;Pooling=false only when the Mono.Runtime
        /// type can be loaded.
        /// </summary>
        public override string ConnectionString
        {
            // Persist Security Info=True keeps the password readable from the connection's
            // ConnectionString after it opens.
            // Sous Mono, un pool créé par une ouverture ratée fait planter la sortie du programme
            // (finaliseur de son gestionnaire de pools) : pas de pool là.
            get { return string.Format("Data Source={0};Persist Security Info=True;User ID={1};Password={2}", SID, UserID, Password) + (Type.GetType("Mono.Runtime") != null ? ";Pooling=false" : ""); }
        }

        public OracleConnection Connection
        {
            get { return _connection; }
        }

        public string SID
        {
            get { return _sid; }
            set { _sid = value; }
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
        /// Backup and restore are not available for Oracle: both throw NotSupportedException rather
        /// than returning false.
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
