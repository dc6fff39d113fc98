// Stand-in for the Jet/ACE OLE DB providers (Access .mdb, Excel; Windows only), over SQLite (Mono.Data.Sqlite):
// the file named by "Data Source" is an SQLite database file, whatever its extension (.mdb, .xls, .xlsx).
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : DbConnection
    {
        #region Champs

        private string _connectionString = string.Empty;
        internal SqliteConnection Inner;
        internal bool Excel;
        // Bases d'autres fichiers (clause IN "fichier") déjà attachées : fichier -> alias
        private readonly Dictionary<string, string> _attachees = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        #endregion

        #region Constructeurs

        public OleDbConnection()
        {
        }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        #endregion

        #region Propriétés

        /// <summary>
        /// The real OleDbConnection refuses a new connection string while open. This setter accepts
        /// one at any time, and it only takes effect at the next Open.
        /// </summary>
        public override string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value ?? string.Empty; }
        }

        public override string DataSource
        {
            get { return Lire("Data Source"); }
        }

        public override string Database
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// This reports the SQLite version, not a Jet or ACE version.
        /// </summary>
        public override string ServerVersion
        {
            get { return Inner == null ? string.Empty : Inner.ServerVersion; }
        }

        public override ConnectionState State
        {
            get { return Inner == null ? ConnectionState.Closed : Inner.State; }
        }

        #endregion

        #region Méthodes

        private string Lire(string cle)
        {
            // Provider, User Id, Password... sont ignorés
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = _connectionString;
            object valeur;
            return builder.TryGetValue(cle, out valeur) ? Convert.ToString(valeur) : string.Empty;
        }

        public override void Open()
        {
            if (Inner != null)
            {
                throw new InvalidOperationException("La connexion est déjà ouverte.");
            }
            // Only Data Source and Extended Properties are read. A missing Provider key is
            // accepted here, while the real OleDbConnection throws an ArgumentException for it.
            string fichier = DataSource;
            // Jet refuse un fichier absent ; le pilote Excel crée le classeur
            Excel = Lire("Extended Properties").TrimStart().StartsWith("Excel", StringComparison.OrdinalIgnoreCase);
            if (!Excel && !File.Exists(fichier))
            {
                throw new FileNotFoundException(string.Format("Could not find file '{0}'.", fichier), fichier);
            }
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.DataSource = fichier;
            SqliteConnection connection = new SqliteConnection(builder.ConnectionString);
            connection.Open();
            Inner = connection;
        }

        public override void Close()
        {
            if (Inner != null)
            {
                Inner.Close();
                Inner = null;
            }
            _attachees.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
            base.Dispose(disposing);
        }

        public new OleDbTransaction BeginTransaction()
        {
            return (OleDbTransaction)BeginDbTransaction(IsolationLevel.Unspecified);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new OleDbTransaction(this, Ouverte().BeginTransaction());
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        protected override DbCommand CreateDbCommand()
        {
            return new OleDbCommand(null, this);
        }

        internal SqliteConnection Ouverte()
        {
            if (Inner == null)
            {
                throw new InvalidOperationException("La connexion n'est pas ouverte.");
            }
            return Inner;
        }

        /// <summary>
        /// Attache (une fois par connexion) la base d'un autre fichier et rend son alias.
        /// </summary>
        internal string Attacher(string fichier)
        {
            string alias;
            if (!_attachees.TryGetValue(fichier, out alias))
            {
                // ATTACH créerait une base vide : Jet échoue sur un fichier absent
                if (!File.Exists(fichier))
                {
                    throw new FileNotFoundException(string.Format("Could not find file '{0}'.", fichier), fichier);
                }
                alias = "jet_in" + _attachees.Count;
                using (SqliteCommand command = new SqliteCommand("ATTACH DATABASE @fichier AS " + alias, Ouverte()))
                {
                    // En lecture seule : Jet ne fait que lire un fichier nommé par IN
                    command.Parameters.Add(new SqliteParameter("@fichier", new Uri(Path.GetFullPath(fichier)).AbsoluteUri + "?mode=ro"));
                    command.ExecuteNonQuery();
                }
                _attachees.Add(fichier, alias);
            }
            return alias;
        }

        #endregion
    }

    public sealed class OleDbTransaction : DbTransaction
    {
        private readonly OleDbConnection _connection;
        internal readonly SqliteTransaction Inner;

        internal OleDbTransaction(OleDbConnection connection, SqliteTransaction inner)
        {
            _connection = connection;
            Inner = inner;
        }

        protected override DbConnection DbConnection
        {
            get { return _connection; }
        }

        public override IsolationLevel IsolationLevel
        {
            get { return Inner.IsolationLevel; }
        }

        public override void Commit()
        {
            Inner.Commit();
        }

        public override void Rollback()
        {
            Inner.Rollback();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public sealed class OleDbConnectionStringBuilder : DbConnectionStringBuilder
    {
        public string Provider
        {
            get { return Lire("Provider"); }
            set { this["Provider"] = value; }
        }

        public string DataSource
        {
            get { return Lire("Data Source"); }
            set { this["Data Source"] = value; }
        }

        private string Lire(string cle)
        {
            object valeur;
            return TryGetValue(cle, out valeur) ? Convert.ToString(valeur) : string.Empty;
        }
    }

    /// <summary>
    /// Fabrique du fournisseur "System.Data.OleDb" (DbProviderFactories garde celle du framework : on prend Instance).
    /// </summary>
    public sealed class OleDbFactory : DbProviderFactory
    {
        public static readonly OleDbFactory Instance = new OleDbFactory();

        public override DbConnection CreateConnection()
        {
            return new OleDbConnection();
        }

        public override DbParameter CreateParameter()
        {
            return new OleDbParameter();
        }
    }
}
