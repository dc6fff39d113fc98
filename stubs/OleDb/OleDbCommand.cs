// Stand-in for the Jet/ACE OLE DB providers (Access .mdb, Excel; Windows only), over SQLite (Mono.Data.Sqlite):
// commands run for real on SQLite after JetSql has translated the Jet forms the project sends.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand : DbCommand
    {
        #region Champs

        private OleDbConnection _connection;
        private OleDbTransaction _transaction;
        private readonly OleDbParameterCollection _parameters = new OleDbParameterCollection();
        private int _commandTimeout = 30;
        private CommandType _commandType = CommandType.Text;

        #endregion

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            _connection = connection;
        }

        #region Propriétés

        public override string CommandText { get; set; }

        public override int CommandTimeout
        {
            get { return _commandTimeout; }
            set { _commandTimeout = value; }
        }

        /// <summary>
        /// The type is stored but never read. The text always runs as translated SQL, so
        /// StoredProcedure or TableDirect do not call a procedure or open a table as the real
        /// OleDbCommand does.
        /// </summary>
        public override CommandType CommandType
        {
            get { return _commandType; }
            set { _commandType = value; }
        }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        protected override DbConnection DbConnection
        {
            get { return _connection; }
            set { _connection = (OleDbConnection)value; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return _parameters; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return _transaction; }
            set { _transaction = (OleDbTransaction)value; }
        }

        #endregion

        #region Exécution

        public override int ExecuteNonQuery()
        {
            using (SqliteCommand command = Traduire())
            {
                return command.ExecuteNonQuery();
            }
        }

        public override object ExecuteScalar()
        {
            using (SqliteCommand command = Traduire())
            {
                return command.ExecuteScalar();
            }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return Traduire().ExecuteReader(behavior);
        }

        private SqliteCommand Traduire()
        {
            if (_connection == null)
            {
                throw new InvalidOperationException("La propriété Connection n'a pas été initialisée.");
            }
            SqliteConnection connection = _connection.Ouverte();
            List<string> noms = new List<string>();
            SqliteCommand command = new SqliteCommand(JetSql.Traduire(CommandText, _connection, noms), connection);
            command.CommandTimeout = _commandTimeout;
            if (_transaction != null)
            {
                command.Transaction = _transaction.Inner;
            }
            // Comme OLE DB, les paramètres sont liés par position, quels que soient leurs noms
            for (int i = 0; i < noms.Count && i < _parameters.Count; i++)
            {
                command.Parameters.Add(new SqliteParameter(noms[i], _parameters[i].Value ?? DBNull.Value));
            }
            return command;
        }

        /// <summary>
        /// This does nothing, whereas the real OleDbCommand asks the provider to cancel a running
        /// command.
        /// </summary>
        public override void Cancel()
        {
        }

        /// <summary>
        /// This does nothing, whereas the real Prepare has the provider prepare the command before
        /// execution.
        /// </summary>
        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new OleDbParameter();
        }

        #endregion
    }

    public sealed class OleDbParameter : DbParameter
    {
        private ParameterDirection _direction = ParameterDirection.Input;

        public OleDbParameter()
        {
        }

        public OleDbParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public override DbType DbType { get; set; }

        public override ParameterDirection Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        public override bool IsNullable { get; set; }

        public override string ParameterName { get; set; }

        public override int Size { get; set; }

        public override string SourceColumn { get; set; }

        public override bool SourceColumnNullMapping { get; set; }

        public override DataRowVersion SourceVersion { get; set; }

        public override object Value { get; set; }

        public override void ResetDbType()
        {
            DbType = DbType.String;
        }
    }

    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        private readonly List<DbParameter> _items = new List<DbParameter>();

        public override int Count
        {
            get { return _items.Count; }
        }

        public override object SyncRoot
        {
            get { return _items; }
        }

        public override int Add(object value)
        {
            _items.Add((DbParameter)value);
            return _items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object value in values)
            {
                Add(value);
            }
        }

        public override void Clear()
        {
            _items.Clear();
        }

        public override bool Contains(object value)
        {
            return _items.Contains(value as DbParameter);
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)_items).CopyTo(array, index);
        }

        public override IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        public override int IndexOf(object value)
        {
            return _items.IndexOf(value as DbParameter);
        }

        public override int IndexOf(string parameterName)
        {
            return _items.FindIndex(p => p.ParameterName == parameterName);
        }

        public override void Insert(int index, object value)
        {
            _items.Insert(index, (DbParameter)value);
        }

        public override void Remove(object value)
        {
            _items.Remove(value as DbParameter);
        }

        public override void RemoveAt(int index)
        {
            _items.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            RemoveAt(IndexOf(parameterName));
        }

        protected override DbParameter GetParameter(int index)
        {
            return _items[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            return _items[IndexOf(parameterName)];
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            _items[index] = value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            _items[IndexOf(parameterName)] = value;
        }
    }

    public sealed class OleDbDataAdapter : DbDataAdapter
    {
        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }
    }
}
