/*
 * Keeps one OleDbConnectionManager for the whole process and gives static access to its open
 * connection. ExecuteTransaction runs a batch of commands on that connection inside one
 * transaction and commits once every command has run. If any command fails, it rolls back and
 * rethrows; once a command had been reached, the exception is wrapped with a copy of the batch
 * that has its values filled in. ConnectionManager must be assigned and opened before any call,
 * since Connection returns the manager's live connection.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.OleDb;
using System.Diagnostics;
using BrideLor.Pridevel.Connection.Classes;

namespace BrideLor.Pridevel.Connection.Classes
{
    public static class PridevelConnection
    {
        private static OleDbConnectionManager connectionManager;

        public static OleDbConnection Connection
        {
            get
            {
                // Only a missing manager is checked; a manager whose Open failed or was never
                // called yields null here.
                if (ConnectionManager == null)
                {
                    throw new Exception("La propriété ConnectionManager n'a pas été initialisée");
                }

                return ConnectionManager.Connection;
            }
        }

        public static OleDbTransaction GetNewTransaction()
        {
            return Connection.BeginTransaction();
        }

        public static OleDbConnectionManager ConnectionManager
        {
            get { return connectionManager; }
            set { connectionManager = value; }
        }

        public static void ExecuteTransaction(ICollection<DbCommand> commands)
        {
            Debug.Print("ExecuteTransaction - Start");

            // A null or empty collection opens no transaction and does nothing beyond the two
            // debug lines.
            if (commands != null && commands.Count>0)
            {
                foreach (DbCommand item in commands)
                {
                    Debug.Print(item.CommandText);
                }

                DbTransaction trans;
                try
                {
                    trans = GetNewTransaction();
                }
                catch (Exception exp)
                {
                    throw exp;
                }
                DbCommand currentCmd = null;
                try
                {
                    foreach (DbCommand item in commands)
                    {
                        currentCmd = item;
                        // Each command is bound to the transaction before running, in collection
                        // order; the first failure skips the rest and the commit.
                        item.Transaction = trans;
                        item.ExecuteNonQuery();
                    }
                    trans.Commit();
                }
                catch (Exception exp)
                {
                    string val = "";
                    foreach (DbCommand item in commands)
                    {
                        string query = item.CommandText;
                        foreach (DbParameter item2 in item.Parameters)
                        {
                            // Rebuilds each statement with its values inlined for the error
                            // message: strings and dates quoted, DBNull as NULL, other values
                            // converted with commas turned to dots, so a decimal shown as 3,5
                            // becomes 3.5.
                            if (item2.Value is string || item2.Value is DateTime)
                            {
                                query = query.Replace(item2.ParameterName, string.Format("'{0}'", item2.Value));
                            }
                            else
                            {
                                query = query.Replace(item2.ParameterName, item2.Value is DBNull ? "NULL" : Convert.ToString(item2.Value).Replace(',','.'));
                            }
                        }
                        val += string.Format("{0};{1}", query, Environment.NewLine);
                    }
                    Exception e = exp;
                    if (currentCmd != null)
                    {
                        e = new Exception(exp.Message + Environment.NewLine + Environment.NewLine + "requête valuée : " + val, exp);
                    }
                    // Rollback happens before the throw; the finally block then disposes the
                    // transaction on both paths.
                    trans.Rollback();
                    throw e;
                }
                finally
                {
                    trans.Dispose();
                }

            }

            Debug.Print("ExecuteTransaction - End");
        }
    }
}
