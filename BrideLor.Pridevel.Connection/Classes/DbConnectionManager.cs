/*
 * Common contract for database managers: build a connection string, test, open and close a
 * connection, back up and restore, results as bool.
 */
using System.Data.OleDb;

namespace BrideLor.Pridevel.Connection.Classes
{
    public abstract class DbConnectionManager
    {
        public abstract bool TestConnection();

        public abstract bool Open();

        public abstract bool Close();

        public abstract string ConnectionString {get;}

        public abstract bool BackUp();

        public abstract bool Restore();
    }
}
