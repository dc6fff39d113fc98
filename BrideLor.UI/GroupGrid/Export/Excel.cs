/*
 * Writes the rows that pass a GroupGridView's filter into a new worksheet through OleDb, using the
 * ACE provider for .xlsx files and Jet for .xls files. The two short overloads forward an empty
 * sheet name, which is replaced by a name built from the current time, with or without a
 * BackgroundWorker for progress. Column definitions come first: visible columns sorted by
 * DisplayIndex become unique bracketed names with an Excel type. These give the CREATE TABLE field
 * list, the INSERT column list and a matching run of positional placeholders. Each grid row is
 * then inserted with one typed parameter per column.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Data.OleDb;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
namespace BrideLor.UI.GroupGrid.Export
{
    /// <summary>
    /// Export du contenu d'une grille vers un fichier Excel.
    /// </summary>
    public class Excel
    {
        public static List<Exception> ExportGroupGridViewToExcel(string excelFilePath, GroupGridViewControl groupGridViewControl)
        {
            return ExportGroupGridViewToExcel(excelFilePath, groupGridViewControl, string.Empty, null);
        }

        public static List<Exception> ExportGroupGridViewToExcel(string excelFilePath, GroupGridViewControl groupGridViewControl, BackgroundWorker bw)
        {
            return ExportGroupGridViewToExcel(excelFilePath, groupGridViewControl, string.Empty, bw);
        }

        /// <summary>
        /// Creates a new sheet in the workbook and inserts one row per object that passes the grid's
        /// filter, in the grid's order (closed groups included), visible columns only, in display
        /// order. Per-row insert failures are collected and returned; a failed CREATE TABLE throws
        /// instead.
        /// </summary>
        public static List<Exception> ExportGroupGridViewToExcel(string excelFilePath, GroupGridViewControl groupGridViewControl, string sheetName, BackgroundWorker bw)
        {
            // Reports -1 before the row count is known; percentages from the insert loop follow.
            if (bw != null)
            {
                bw.ReportProgress(-1, "Export des données vers Excel...");
            }
            List<Exception> exceptions = new List<Exception>();
            string fichierExtension = Path.GetExtension(excelFilePath);
            string connectionString = string.Empty;
            DataGridView grid = groupGridViewControl.GetDataGridView();
            // The check ignores case; a path with no extension gives an empty string and also
            // throws, before any connection is opened.
            if (!fichierExtension.Equals(".xlsx", StringComparison.InvariantCultureIgnoreCase) &&
                !fichierExtension.Equals(".xls", StringComparison.InvariantCultureIgnoreCase))
            {
                throw new Exception("Invalid Excel file extention");
            }
            if (fichierExtension.Equals(".xlsx", StringComparison.InvariantCultureIgnoreCase))
            {
                // HDR=YES makes the first sheet row hold the column names, which lets INSERT
                // address columns by the bracketed names built below.
                connectionString = string.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties=\"Excel 12.0 Xml;HDR=YES\";", excelFilePath);
            }
            else
            {
                connectionString = string.Format("Provider=microsoft.jet.oledb.4.0;Data Source={0};Extended Properties=\"Excel 8.0; HDR=YES\";", excelFilePath);
            }

            string fields = string.Empty;
            string fieldslist = string.Empty;
            string parameters = string.Empty;
            if (string.IsNullOrEmpty(sheetName))
            {
                // Day, month, year, hour, minute and second, each padded to at least two digits,
                // so day 5 becomes "05" and the year keeps its four digits.
                sheetName = string.Format("Export_{0:00}{1:00}{2:00}_{3:00}{4:00}{5:00}", DateTime.Now.Day, DateTime.Now.Month, DateTime.Now.Year, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            }
            // Brackets would end the [ ] quoting used for the sheet name in both SQL statements,
            // so they are turned into spaces.
            sheetName = sheetName.Replace('[', ' ').Replace(']', ' ');

            List<string> columnsName = new List<string>();
            List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
            for (int column = 0; column < grid.Columns.Count; column++)
            {
                if (grid.Columns[column].Visible)
                {
                    columns.Add(grid.Columns[column]);
                }
            }
            columns.Sort(compareColumns);
            for (int column = 0; column < columns.Count; column++)
            {
                // double maps to float, Int32 to integer and DateTime to date; everything else,
                // images and strings included, becomes Memo text.
                string dataType = "Memo";
                if (columns[column].ValueType == typeof(double)) dataType = "float";
                else if (columns[column].ValueType == typeof(Int32)) dataType = "integer";
                else if (columns[column].ValueType == typeof(DateTime)) dataType = "date";

                string columnName = columns[column].HeaderText;
                columnName = string.IsNullOrEmpty(columnName) ? string.Format("{0}", columns[column].Name) : columnName;
                columnName = columnName.Replace('.', ' ').Replace('[', ' ').Replace(']', ' ').Trim();
                
                // A repeated name gets a counter appended to the current name, starting at 2: two
                // "Prix" columns give "Prix" and "Prix (2)"; if "Prix (2)" is also taken, the loop
                // goes on from it and yields "Prix (2) (3)".
                int i = 1;
                while (columnsName.Contains(columnName))
                {
                    i++;
                    columnName = string.Format("{0} ({1})", columnName, i);
                }
                columnsName.Add(columnName);
                                    
                // The three strings grow in the same column order: typed definitions for CREATE
                // TABLE, bare names for INSERT, and one ? per column, because OleDb binds
                // parameters by position and ignores their names.
                fields += string.Format("{0}[{1}] {2}", string.IsNullOrEmpty(fields) ? string.Empty : ", ", columnName, dataType);
                fieldslist += string.Format("{0}[{1}]", string.IsNullOrEmpty(fieldslist) ? string.Empty : ", ", columnName);
                parameters += string.IsNullOrEmpty(parameters) ? string.Format("?") : string.Format(", ?");
            }

            // The OleDb factory itself: DbProviderFactories keeps the framework's own "System.Data.OleDb"
            // entry and drops any app.config entry of the same name.
            System.Data.Common.DbProviderFactory factory = System.Data.OleDb.OleDbFactory.Instance;
            System.Data.Common.DbConnection connection = factory.CreateConnection();
            connection.ConnectionString = connectionString;
            // Open sits outside the try, so a failed Open throws with nothing to close.
            connection.Open();
            try
            {
                System.Data.Common.DbCommand command = connection.CreateCommand();
                // Through the Excel provider, CREATE TABLE adds a worksheet whose header row holds
                // the field names.
                command.CommandText = string.Format("CREATE TABLE [{0}] ({1})", sheetName, fields);
                try
                {
                    command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    // The inner finally disposes the command before the wrapped exception leaves,
                    // and the outer finally then closes the connection; no rows are written.
                    throw new Exception("L'export a échoué pour une raison inconnue. Si le fichier de destination est déjà ouvert, fermez-le et ré-essayez.", ex);
                }
                finally
                {
                    command.Dispose();
                    command = null;
                }
                int rowNumber = 1;
                // Les objets qui passent le filtre, groupes fermés compris, sans les en-têtes de groupe.
                List<BrideLor.UI.GroupGridOld.DataSourceRow> rows = ((GroupGridView)grid).LignesFiltrees();
                foreach (BrideLor.UI.GroupGridOld.DataSourceRow row in rows)
                {
                    System.Data.Common.DbCommand cmd = connection.CreateCommand();
                    for (int column = 0; column < columns.Count; column++)
                    {
                        System.Data.Common.DbParameter parameter = factory.CreateParameter();
                        parameter.ParameterName = string.Format("@{0}", column);
                        if (columns[column].ValueType == typeof(double))
                        {
                            parameter.DbType = DbType.Double;
                            // For numeric and date columns, a value whose string form is empty,
                            // null included, is sent as DBNull so the cell stays blank.
                            parameter.Value = Convert.ToString(row[columns[column].Index]) == string.Empty ? DBNull.Value : row[columns[column].Index];
                        }
                        else if (columns[column].ValueType == typeof(Int32))
                        {
                            parameter.DbType = DbType.Int32;
                            parameter.Value = Convert.ToString(row[columns[column].Index]) == string.Empty ? DBNull.Value : row[columns[column].Index];
                        }
                        else if (columns[column].ValueType == typeof(DateTime))
                        {
                            parameter.DbType = DbType.DateTime;
                            parameter.Value = Convert.ToString(row[columns[column].Index]) == string.Empty ? DBNull.Value : row[columns[column].Index];
                            if (parameter.Value != DBNull.Value)
                            {
                                DateTime d = (DateTime)parameter.Value;
                                // Rebuilding the DateTime drops everything below a second, so
                                // 10:15:30.750 is written as 10:15:30.
                                d = new DateTime(d.Year, d.Month, d.Day, d.Hour, d.Minute, d.Second);
                                parameter.Value = d;
                            }
                        }
                        else if (columns[column].ValueType == typeof(Image))
                        {
                            parameter.DbType = DbType.String;
                            // Image cells are written as the text that GroupGridView.TexteImage
                            // returns for that row and column.
                            parameter.Value = GroupGridView.TexteImage(row, columns[column].Index);
                        }
                        else
                        {
                            parameter.DbType = DbType.String;
                            parameter.Value = row[columns[column].Index] == null ? string.Empty : row[columns[column].Index].ToString();
                        }
                        cmd.Parameters.Add(parameter);
                    }
                    // The table is created as [name], but rows go to [name$], the provider's
                    // notation for a worksheet range.
                    cmd.CommandText = string.Format("INSERT INTO [{2}$] ({0}) values ({1})", fieldslist, parameters, sheetName);
                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // A failed insert is recorded and the loop moves on, so the caller gets
                        // every row error at once and the remaining rows are still written.
                        exceptions.Add(ex);
                    }
                    finally
                    {
                        cmd.Dispose();
                        cmd = null;
                    }
                    if (bw != null)
                    {
                        // Progress uses Math.Round's default rounding to even: row 1 of 8 is 12.5
                        // percent and reports 12, while row 3 of 8 is 37.5 percent and reports 38.
                        double Pct = ((double)rowNumber / (double)rows.Count) * 100.0;
                        bw.ReportProgress((int)Math.Round(Pct), "Export des données vers Excel...");
                        rowNumber++;
                    }
                }
                if (bw != null)
                {
                    bw.ReportProgress(100, "Export terminé.");
                    rowNumber++;
                }
            }
            finally
            {
                // The connection is closed on every path, also when CREATE TABLE fails or an
                // exception escapes the row loop.
                connection.Close();
                connection.Dispose();
                connection = null;
            }

            factory = null;
            return exceptions;
        }

        /// <summary>
        /// Sorts by DisplayIndex so the sheet columns follow the order the user sees rather than
        /// the order of the Columns collection.
        /// </summary>
        private static int compareColumns(DataGridViewColumn a, DataGridViewColumn b)
        {
            return a.DisplayIndex.CompareTo(b.DisplayIndex);
        }
    }
}
