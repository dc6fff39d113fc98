/*
 * Migrates QUAVOVIK Access (.mdb) bases into copies of a blank template base, either one base at a
 * time or every base found under a folder, and reports what was transferred. Each run handler
 * copies the template to a target path, stores the mode and both paths in fields, then calls
 * doConversion, which runs bwRepriseDonnees_DoWork on a BackgroundWorker behind a modal progress
 * dialog. DoWork opens both bases and runs ordered SQL batches through executeCommands: copy
 * reference tables, remap manager codes, convert station coordinates and codes, build
 * localisations, stage measures, build samplings and measures, adjust units, then drop the staging
 * tables. Each batch relies on tables filled by earlier ones, so the order must be kept. A failure
 * travels as an Exception in e.Result to RunWorkerCompleted, which shows either the error or the
 * counts plus the warnings gathered in _rapport, on screen in single mode or appended to
 * rapport.txt in multi mode, and then closes both connections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Data.OleDb;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using BrideLor.Pridevel.Connection.Classes;
using BrideLor.CoordinateConverter;
using BrideLor.Geometry;
using BrideLor.UI;
using BrideLor.UI.BackgroundWorkers;
using Exception = System.Exception;

namespace RepriseDonneesQUAVOVIK
{
    /// <summary>
    /// Main window. Only one conversion is in flight at a time, and its mode, paths, connections
    /// and warning text sit in fields shared by the UI handlers, the worker thread and the
    /// completion handler.
    /// </summary>
    public class FrmMain : Office2007Form
    {
        #region Constructeur

        /// <summary>
        /// Copies the paths saved by earlier sessions into the labels. The labels are display only:
        /// both run handlers read Properties.Settings, not the label text.
        /// </summary>
        public FrmMain()
        {
            InitializeComponent();

            _rapport = String.Empty;
            txtRapport.Text = String.Empty;
            // An empty setting simply shows an empty label; nothing checks that the saved files or
            // folders still exist until a run starts.
            lblOne_SelectInputBase.Text = Properties.Settings.Default.One_OldDatabase;
            lblOne_SelectOutputBase.Text = Properties.Settings.Default.One_NewDatabase;
            lblMulti_SelectInputDirectory.Text = Properties.Settings.Default.Multi_InputDirectory;
            lblMulti_SelectWorkDatabase.Text = Properties.Settings.Default.Multi_Database;
            lblMulti_SelectOutputDirectory.Text = Properties.Settings.Default.Multi_OutputDirectory;
        }

        #endregion

        #region Méthodes privées

        /// <summary>
        /// Opens the source base with an empty user and password. The field is assigned only after
        /// Open succeeds, so if Open throws, the field still holds the previous manager, which
        /// cleanConnections has already closed.
        /// </summary>
        private void connectOldDataBase(string databaseName)
        {
            OleDbConnectionManager quavovikConnectionManager = new OleDbConnectionManager(databaseName, String.Empty, String.Empty);
            quavovikConnectionManager.Open();
            _oldQuavovikConnectionManager = quavovikConnectionManager;
        }

        /// <summary>
        /// Same as connectOldDataBase, for the target copy. This manager is also used directly by
        /// the unit checks in DoWork and by the counts in RunWorkerCompleted.
        /// </summary>
        private void connectNewDataBase(string databaseName)
        {
            OleDbConnectionManager quavovikConnectionManager = new OleDbConnectionManager(databaseName, String.Empty, String.Empty);
            quavovikConnectionManager.Open();
            _newQuavovikConnectionManager = quavovikConnectionManager;
        }

        /// <summary>
        /// Picks the old base for single mode. The choice is written to settings and saved at once,
        /// because btnOne_DoConversion_Click reads the setting rather than the label.
        /// </summary>
        private void btnOne_SelectInputBase_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            // Only .mdb files are offered, which matches the ".mdb" replacement used to build the
            // output name.
            ofd.Filter = "Fichiers Microsoft Access|*.mdb";
            try
            {
                // Setting FileName from a stale setting may throw; the dialog then opens without a
                // preset.
                ofd.FileName = Properties.Settings.Default.One_OldDatabase;
            }
            catch { }
            // Cancelling the dialog leaves both the label and the saved setting unchanged.
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                lblOne_SelectInputBase.Text = ofd.FileName;
                Properties.Settings.Default.One_OldDatabase = ofd.FileName;
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Picks the blank template for single mode. The template itself is never opened; it is
        /// only copied, so it stays blank across runs.
        /// </summary>
        private void btnOne_SelectOutputBase_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Fichiers Microsoft Access|*.mdb";
            try
            {
                // Same stale-path guard as for the old base.
                ofd.FileName = Properties.Settings.Default.One_NewDatabase;
            }
            catch { }
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                lblOne_SelectOutputBase.Text = ofd.FileName;
                Properties.Settings.Default.One_NewDatabase = ofd.FileName;
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Single-base run: copies the template beside the old base under a timestamped name, then
        /// converts into that copy.
        /// </summary>
        private void btnOne_DoConversion_Click(object sender, EventArgs e)
        {
            // RunWorkerCompleted reads _mode to decide between showing the report on screen and
            // appending it to rapport.txt.
            _mode = Modes.One;

            // The output name is derived from the old base's path, so the copy lands in the old
            // base's folder, not in the template's.
            string newQuavovikFile = Properties.Settings.Default.One_OldDatabase;
            // Builds the output path from the old base's path with a timestamp suffix
            // (yyyyMMdd_HHmmss) before ".mdb", so "D:\quavovik.mdb" becomes "D:\quavovik_<timestamp>.mdb".
            // Replace acts on every ".mdb" in the path, including one inside a folder name.
            newQuavovikFile = newQuavovikFile.Replace(".mdb", "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".mdb");
            // The blank database is copied next to the old one, and that copy becomes the target.
            // The old base is only ever read through IN clauses, and File.Copy throws if the
            // timestamped name already exists.
            File.Copy(Properties.Settings.Default.One_NewDatabase, newQuavovikFile);

            // The paths go into fields because DoWork runs on another thread and takes no
            // arguments here; it and the report both read these fields.
            _oldQuavovikFile = Properties.Settings.Default.One_OldDatabase;
            _newQuavovikFile = newQuavovikFile;

            // Runs synchronously from the caller's point of view, since doConversion waits on a
            // modal dialog.
            doConversion();
        }

        /// <summary>
        /// Picks the folder scanned recursively for bases in multi mode; saved to settings for the
        /// run handler.
        /// </summary>
        private void btnMulti_SelectInputDirectory_Click(object sender, EventArgs e)
        {
            // As with the file dialogs, a stale preset path is ignored by the empty catch.
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            try
            {
                fbd.SelectedPath = Properties.Settings.Default.Multi_InputDirectory;
            }
            catch { }
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                lblMulti_SelectInputDirectory.Text = fbd.SelectedPath;
                Properties.Settings.Default.Multi_InputDirectory = fbd.SelectedPath;
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Picks the blank template copied once per input base in multi mode.
        /// </summary>
        private void btnMulti_SelectWorkDatabase_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Fichiers Microsoft Access|*.mdb";
            try
            {
                ofd.FileName = Properties.Settings.Default.Multi_Database;
            }
            catch { }
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                lblMulti_SelectWorkDatabase.Text = ofd.FileName;
                Properties.Settings.Default.Multi_Database = ofd.FileName;
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Picks the multi-mode output folder, which will receive one copy per base plus
        /// rapport.txt.
        /// </summary>
        private void btnMulti_SelectOutputDirectory_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            try
            {
                fbd.SelectedPath = Properties.Settings.Default.Multi_OutputDirectory;
            }
            catch { }
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                // DirectoryInfo.GetFiles lists only the folder's own files, so an output folder
                // holding only subfolders is accepted.
                DirectoryInfo di = new DirectoryInfo(fbd.SelectedPath);
                // The output folder must hold no files; the same check is repeated before a run.
                if (di.GetFiles().Length > 0)
                {
                    // A non-empty folder is rejected and the previously saved output folder stays
                    // in effect.
                    MessageBox.Show("Ce répertoire n'est pas vide !");
                    return;
                }

                lblMulti_SelectOutputDirectory.Text = fbd.SelectedPath;
                Properties.Settings.Default.Multi_OutputDirectory = fbd.SelectedPath;
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Multi-base run: finds every .mdb under the input folder and converts each into its own
        /// template copy in the output folder, one after another.
        /// </summary>
        private void btnMulti_DoConversion_Click(object sender, EventArgs e)
        {
            // Set before the loop; every base in this batch reports to rapport.txt.
            _mode = Modes.Multi;

            // On vérifie que le dossier de sortie est vide
            DirectoryInfo diOutputDirectory = new DirectoryInfo(Properties.Settings.Default.Multi_OutputDirectory);
            // Only files at the top level count. Subfolders do not block the run, but a
            // rapport.txt left by an earlier run does.
            if (diOutputDirectory.GetFiles().Length > 0)
            {
                MessageBox.Show("Ce répertoire n'est pas vide !");
                return;
            }

            // A missing input folder yields an empty list, so the loop does nothing and no
            // rapport.txt is written.
            DirectoryInfo diInputDirectory = new DirectoryInfo(Properties.Settings.Default.Multi_InputDirectory);
            List<FileInfo> availableFiles = new List<FileInfo>();

            // Fills availableFiles in place; the list is complete before any copy is made, so
            // copies written into the output folder are never picked up, unless that folder lies
            // inside the input folder.
            searchForQuavovikFiles(diInputDirectory, availableFiles);

            foreach (FileInfo fileInfo in availableFiles)
            {
                // Output files keep the input file name. An input whose name was already taken by
                // a base of another subfolder keeps its path relative to the input folder instead.
                string outputFile = Path.Combine(Properties.Settings.Default.Multi_OutputDirectory, fileInfo.Name);
                // Example: input\a\base.mdb and input\b\base.mdb. The first becomes out\base.mdb;
                // the second finds that name taken and becomes out\b\base.mdb, with out\b created
                // first.
                if (File.Exists(outputFile))
                {
                    // Substring strips the input folder's full path, and TrimStart removes the
                    // separator left in front, giving a path relative to the input folder.
                    outputFile = Path.Combine(Properties.Settings.Default.Multi_OutputDirectory, fileInfo.FullName.Substring(diInputDirectory.FullName.Length).TrimStart(Path.DirectorySeparatorChar));
                    Directory.CreateDirectory(Path.GetDirectoryName(outputFile));
                }
                // File.Copy throws if the chosen output path already exists; the exception leaves
                // this handler and the remaining bases are not converted.
                File.Copy(Properties.Settings.Default.Multi_Database, outputFile);

                // These fields are overwritten on every pass; that is only sound because the
                // previous conversion has fully completed before doConversion returns.
                _oldQuavovikFile = fileInfo.FullName;
                _newQuavovikFile = outputFile;

                // doConversion blocks on a modal dialog until the worker finishes, so each base is
                // fully converted before the next loop pass overwrites _oldQuavovikFile and
                // _newQuavovikFile.
                doConversion();
            }
        }

        /// <summary>
        /// Recursively gathers every .mdb under the folder. A missing folder adds nothing.
        /// </summary>
        private static void searchForQuavovikFiles(DirectoryInfo directory, List<FileInfo> files)
        {
            // Also ends the recursion for a folder removed between listing and visiting.
            if (!directory.Exists)
            {
                return;
            }

            // The pattern is matched in the folder itself only; subfolders are covered by the
            // recursive calls below.
            FileInfo[] filesFound = directory.GetFiles("*.mdb");
            foreach (FileInfo fileInfo in filesFound)
            {
                files.Add(fileInfo);
            }

            // A folder's files are added before its subfolders' files, so bases higher in the tree
            // are converted first and take the plain output names.
            DirectoryInfo[] subDirectoriesFound = directory.GetDirectories();
            foreach (DirectoryInfo directoryInfo in subDirectoriesFound)
            {
                searchForQuavovikFiles(directoryInfo, files);
            }
        }

        /// <summary>
        /// Starts one conversion for the paths in _oldQuavovikFile and _newQuavovikFile and waits
        /// for it through the modal progress dialog.
        /// </summary>
        private void doConversion()
        {
            // Clears the single-mode report box so a previous base's results are not shown while
            // this one runs.
            txtRapport.Text = String.Empty;
            // Warnings are reset per base, so in multi mode each report holds only its own base's
            // alerts.
            _rapport = String.Empty;

            // A new worker is built per call, so handlers never stack up across runs.
            BackgroundWorker bwRepriseDonnees = new BackgroundWorker();
            bwRepriseDonnees.DoWork += new DoWorkEventHandler(bwRepriseDonnees_DoWork);
            bwRepriseDonnees.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwRepriseDonnees_RunWorkerCompleted);
            // Required because executeCommands calls ReportProgress; a BackgroundWorker without
            // this flag throws InvalidOperationException on that call.
            bwRepriseDonnees.WorkerReportsProgress = true;
            bwRepriseDonnees.WorkerSupportsCancellation = true;

            // The worker is handed to the progress dialog, and the modal ShowDialog call keeps the
            // UI thread here until the dialog closes.
            FrmBackgroundWorker frmBackgroundWorker = new FrmBackgroundWorker(bwRepriseDonnees, null);
            frmBackgroundWorker.ComputeShowRemainingTime = true;
            frmBackgroundWorker.ShowDialog();
        }

        /// <summary>
        /// Runs the whole migration on the worker thread as batches of SQL. Each batch relies on
        /// the tables filled by the previous ones.
        /// </summary>
        private void bwRepriseDonnees_DoWork(object sender, DoWorkEventArgs e)
        {
            // Closes connections left open by a previous base in the same session before the
            // fields are replaced.
            try
            {
                // On ferme d'abord les connexions existantes
                cleanConnections();

                // On ouvre les bases
                connectOldDataBase(_oldQuavovikFile);
                // If the target fails to open, the source is already open; the error path of
                // RunWorkerCompleted closes it through cleanConnections.
                connectNewDataBase(_newQuavovikFile);

                // The batches and the coordinate and report queries go through
                // PridevelConnection.Connection, so the target's manager is registered there
                // before any SQL runs.
                PridevelConnection.ConnectionManager = _newQuavovikConnectionManager;
            }
            catch (Exception ex)
            {
                // A non-null e.Result holding an Exception is how DoWork signals failure to
                // RunWorkerCompleted. Each step below resets it to null on success and returns
                // after setting it.
                e.Result = ex;
                // Nothing else runs when the bases cannot be opened.
                return;
            }

            // The sender is the worker created in doConversion; it is passed to executeCommands
            // for progress reports.
            BackgroundWorker bw = (BackgroundWorker)sender;
            // Percentage 0 with a status text; executeCommands later passes each statement's text
            // as the user state.
            bw.ReportProgress(0, "Reprise des données en cours");

            // sql accumulates one batch of ';'-separated statements and is reset before each new
            // batch.
            string sql = String.Empty;


            //----------------------------------------------------------------
            // 1.
            // On copie les anciennes stations dans la nouvelle base
            //----------------------------------------------------------------
            List<String> tables1 = new List<String>
                {
                    "FRACTION",
                    "METHODE",
                    "BASSIN_VERSANT",
                    "BVXCommune",
                    "OBJECTIF",

                    "STATION_HYDRO",
                    "StationHydroXCommune",
                    "STATION_PLUVIO",
                    "StationPluvioXCommune",
                    "STATION_QUALITE",
                    "StationMesureXCommune",

                    "CLASSES_QUALITE",
                    "COULEURS_GRAPH",
                    "GRILLE_SEQ",
                    "Indic_non_agricXInstall",
                    "Indic_non_agricXMatiere_active",
                    "Indic_non_agricXReunion",
                    "LIEU_BASSIN_VERSANT",
                    "MAPINFO_MAPCATALOG",
                    "NORME_AEP",
                    "Rattachement_hydro_ mesure",
                    "INDICATEUR_AGRICOLE",
                    "INDICATEUR_NON_AGRICOLE",
                    "Représente",
                    "SOUS_BASSIN_VERSANT",
                    "TECHNIQUE",
                    "MESURE_HYDRO",
                    "MESURE_PLUVIO"
                };

            // Example for "FRACTION": INSERT INTO [FRACTION] SELECT * FROM [FRACTION] IN "<old
            // path>";. The brackets are needed for names holding a space or an accent, such as
            // "Rattachement_hydro_ mesure" and "Représente".
            foreach (String table in tables1)
            {
                // SELECT * requires each table to have the same columns in the same order in the
                // old base and the blank base. Tables are filled in list order.
                sql += "INSERT INTO [" + table + "] SELECT * FROM [" + table + "] IN \"" + _oldQuavovikFile + "\";";
            }

            // All of step 1 runs as one executeCommands call; the first failing statement aborts
            // the conversion and the tables inserted before it keep their rows.
            try
            {
                // Throws an Exception whose message is the failing statement.
                executeCommands(sql, bw, e);
                e.Result = null;
            }
            catch (Exception ex)
            {
                e.Result = ex;
                return;
            }



            //----------------------------------------------------------------
            // 2.
            // On va faire une table de mapping des codes SANDRE des intervenants
            //----------------------------------------------------------------
            sql = String.Empty;

            // These tmp tables are not created here, so they must already exist in the blank base.
            // The final step drops them.
            sql += "INSERT INTO [tmpIntervenantOld]  SELECT * FROM [Intervenant]  IN \"" + _oldQuavovikFile + "\";";

            // Station-to-manager links are staged rather than copied directly, because their
            // manager codes must be rewritten in step 3.
            sql += "INSERT INTO [tmpStationHydroXGest]   SELECT * FROM [StationHydroXGest]   IN \"" + _oldQuavovikFile + "\";";
            // Same staging for quality stations.
            sql += "INSERT INTO [tmpStationMesureXGest]  SELECT * FROM [StationMesureXGest]  IN \"" + _oldQuavovikFile + "\";";
            // Same staging for rainfall stations.
            sql += "INSERT INTO [tmpStationPluvioXGest]  SELECT * FROM [StationPluvioXGest]  IN \"" + _oldQuavovikFile + "\";";


            // Step 2 runs as its own batch, so step 3 sees the staging tables filled.
            try
            {
                executeCommands(sql, bw, e);
                e.Result = null;
            }
            catch (Exception ex)
            {
                e.Result = ex;
                return;
            }


            //----------------------------------------------------------------
            // 3.
            // Analyse de tous les codes des intervenants
            //----------------------------------------------------------------
            sql = String.Empty;

            // Inner joins on both code and name mean a station whose manager has no matching
            // mapping row gets no StationHydroXGest link at all.
            sql += @"INSERT INTO [StationHydroXGest] (CodeStationHM, CodeSandreGest)
                  SELECT tmpStationHydroXGest.CodeStationHM, tmpIntervenantMapping.NouveauCode
                  FROM (tmpStationHydroXGest
                  INNER JOIN tmpIntervenantOld 
	                 ON tmpStationHydroXGest.CodeSandreGest = tmpIntervenantOld.CodeSandreInterv)
                  INNER JOIN tmpIntervenantMapping 
	                 ON tmpIntervenantOld.CodeSandreInterv = tmpIntervenantMapping.AncienCode
                    AND tmpIntervenantOld.NomInterv = tmpIntervenantMapping.AncienLibelle ;";

            // Example: an old link (station S, manager code C) whose manager row has code C and
            // name N, and a mapping row with AncienCode C, AncienLibelle N and NouveauCode D, is
            // written as (S, D).
            sql += @"INSERT INTO [StationMesureXGest] (CodeSandreStationM, CodeSandreGest)
                  SELECT tmpStationMesureXGest.CodeSandreStationM, tmpIntervenantMapping.NouveauCode
                  FROM (tmpStationMesureXGest
                  INNER JOIN tmpIntervenantOld 
	                 ON tmpStationMesureXGest.CodeSandreGest = tmpIntervenantOld.CodeSandreInterv)
                  INNER JOIN tmpIntervenantMapping 
	                 ON tmpIntervenantOld.CodeSandreInterv = tmpIntervenantMapping.AncienCode
                    AND tmpIntervenantOld.NomInterv = tmpIntervenantMapping.AncienLibelle ;";

            // The column list is in a different order here, and the SELECT follows that order: new
            // manager code first, then the station.
            sql += @"INSERT INTO [StationPluvioXGest] (CodeSandreGest, CodeStationPM)
                  SELECT tmpIntervenantMapping.NouveauCode, tmpStationPluvioXGest.CodeStationPM
                  FROM (tmpStationPluvioXGest
                  INNER JOIN tmpIntervenantOld 
	                 ON tmpStationPluvioXGest.CodeSandreGest = tmpIntervenantOld.CodeSandreInterv)
                  INNER JOIN tmpIntervenantMapping 
	                 ON tmpIntervenantOld.CodeSandreInterv = tmpIntervenantMapping.AncienCode
                    AND tmpIntervenantOld.NomInterv = tmpIntervenantMapping.AncienLibelle ;";
            // Step 3 adds links only; the staging tables stay for the measure remapping further
            // on.
            try
            {
                executeCommands(sql, bw, e);
                e.Result = null;
            }
            catch (Exception ex)
            {
                e.Result = ex;
                return;
            }

            //----------------------------------------------------------------
            // 4.
            // On peuple la table de correspondance des intervenants
            //----------------------------------------------------------------
            sql = String.Empty;

            #region Tables de correspondance et des mesures physico-chimiques


            // Tables copied one at a time with their failures ignored; currently one entry.
            List<String> tables2 = new List<String>
                {
                    "CORRESP_INTERVENANT"
                };
            foreach (String table in tables2)
            {
                // Failures on this table are ignored, so a base without it still converts.
                try
                {
                    // sql is replaced, not appended, so each table runs alone and a failure
                    // touches only that table.
                    sql = "INSERT INTO [" + table + "] SELECT * FROM [" + table + "] IN \"" + _oldQuavovikFile + "\";";
                    // Any exception, including a missing table in the old base, is caught by the
                    // empty catch below.
                    executeCommands(sql, bw, e);
                }
                catch (Exception) { }
            }


            // Conversion des coordonnées des stations en Lambert 93
            {
                // Coordinates are converted before the station codes are rewritten below. The
                // UPDATE's WHERE therefore still matches the codes read here.
                string sql1 = "SELECT CodeSandreStationM, CoorXStationM, CoorYStationM FROM STATION_QUALITE";
                // Parameterised UPDATEs built while reading, one per station with usable
                // coordinates.
                List<OleDbCommand> listCmds = new List<OleDbCommand>();
                // Declared outside the try so the finally block can close it whatever happens.
                DbDataReader reader = null;
                try
                {
                    // Reads stations from the target, which were copied from the old base in step
                    // 1.
                    OleDbCommand cmd = new OleDbCommand(sql1, PridevelConnection.Connection);
                    reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        string codeSandreStationM = Convert.ToString(reader["CodeSandreStationM"]);
                        // DBNull is turned into NaN so the single check below can reject missing
                        // coordinates.
                        double coorXStationM = reader["CoorXStationM"] == DBNull.Value ? Double.NaN : Convert.ToDouble(reader["CoorXStationM"]);
                        double coorYStationM = reader["CoorYStationM"] == DBNull.Value ? Double.NaN : Convert.ToDouble(reader["CoorYStationM"]);
                        // Rows with an empty code or either coordinate missing are skipped and
                        // keep null L93 coordinates.
                        if (!String.IsNullOrEmpty(codeSandreStationM) && !Double.IsNaN(coorXStationM) && !Double.IsNaN(coorYStationM))
                        {
                            // Converts the pair from the extended Lambert II system to Lambert 93
                            // through the converter library.
                            Point point = Converter.Convert(coorXStationM, coorYStationM, ESystemesCoordonnees.LAMBERT_II_Etendu, ESystemesCoordonnees.LAMBERT_93);
                            OleDbCommand cmd1 = new OleDbCommand(@"UPDATE STATION_QUALITE
                                SET CoorXStationM_L93 = @CoorXStationM_L93,
                                    CoorYStationM_L93 = @CoorYStationM_L93
                                WHERE CodeSandreStationM = @CodeSandreStationM", PridevelConnection.Connection);
                            // Rounded to whole units, e.g. 651234.6 becomes 651235.
                            cmd1.Parameters.Add(new OleDbParameter("@CoorXStationM_L93", Math.Round(point.X, 0)));
                            // Each coordinate is rounded separately; X and Y are never mixed.
                            cmd1.Parameters.Add(new OleDbParameter("@CoorYStationM_L93", Math.Round(point.Y, 0)));
                            // OleDb binds parameters by position, not by name, so they must be
                            // added in the order the placeholders appear in the UPDATE text.
                            cmd1.Parameters.Add(new OleDbParameter("@CodeSandreStationM", codeSandreStationM));
                            // Updates are queued and run after the read loop rather than being
                            // issued while rows are being read.
                            listCmds.Add(cmd1);
                        }
                    }

                    // Any failure here ends DoWork with the error, after some stations may already
                    // have been updated.
                    foreach (OleDbCommand cmd1 in listCmds)
                    {
                        cmd1.ExecuteNonQuery();
                    }

                    // Success clears any result left by the optional table copy above.
                    e.Result = null;
                }
                catch (Exception ex)
                {
                    e.Result = ex;
                    return;
                }
                finally
                {
                    if (reader != null)
                    {
                        // Closed on success and on failure, so later commands do not meet an open
                        // reader.
                        reader.Close();
                    }
                }
            }

            // On passe les zéros devant le code sandre station
            sql = String.Empty;
            // Only 7-character codes starting with '4' get a leading zero, e.g. '4123456' becomes
            // '04123456'. This runs before the mapping, so tmpStationMapping.AncienCode must hold
            // the padded form.
            sql += @"UPDATE STATION_QUALITE
                 SET CodeSandreStationM = '0' + CodeSandreStationM
                 WHERE len(CodeSandreStationM) = 7 AND mid(CodeSandreStationM, 1, 1) = '4';";

            // Stations with no row in tmpStationMapping keep their code. This runs before
            // LOCALISATION is filled, so localisations use the mapped codes.
            sql += @"UPDATE STATION_QUALITE
                 INNER JOIN tmpStationMapping ON STATION_QUALITE.CodeSandreStationM = tmpStationMapping.AncienCode
                 SET STATION_QUALITE.CodeSandreStationM = tmpStationMapping.NouveauCode;";


            // The usual code falls back to the SANDRE code, and a missing basin number defaults to
            // 1.
            sql += @"UPDATE STATION_QUALITE SET CodeUsuelStationM = CodeSandreStationM WHERE CodeUsuelStationM IS NULL OR CodeUsuelStationM = '';
                UPDATE STATION_QUALITE SET NumBV = 1 WHERE NumBV IS NULL;";

            #region MAJ colonne NatureStation

            // Only the exact values 'Automatique' and 'Manuelle' are recoded; any other non-empty
            // value is kept as it stands. The empty-value default runs last.
            sql += @"UPDATE STATION_QUALITE SET NatureStationM = 'A' WHERE NatureStationM = 'Automatique';
                UPDATE STATION_QUALITE SET NatureStationM = 'M' WHERE NatureStationM = 'Manuelle';
                UPDATE STATION_QUALITE SET NatureStationM = '0' WHERE NatureStationM IS NULL OR NatureStationM = '';";

            #endregion

            // Stations found in OSUR_STATIONS get their OSUR point. The block below gives all
            // others the default point '031', so each station ends up with a LOCALISATION row.
            sql += @"INSERT INTO LOCALISATION 
                (CodeSandreStationM, CdPoint, CoorXPoint_L2E, CoorYPoint_L2E, 
                 CoorXPoint_L93, CoorYPoint_L93, CdSupport)
                SELECT CodeSandreStationM, OSUR_STATIONS.CdLocalisation, CoorXStationM, CoorYStationM, 
                 CoorXStationM_L93, CoorYStationM_L93, '3'
                FROM STATION_QUALITE
                INNER JOIN OSUR_STATIONS 
                 ON STATION_QUALITE.CodeSandreStationM = OSUR_STATIONS.CdStation;";

            // This batch holds the station code, usual code, basin, nature and OSUR-based
            // localisation statements, and runs them in that order.
            try
            {
                executeCommands(sql, bw, e);
                e.Result = null;
            }
            catch (Exception ex)
            {
                e.Result = ex;
                return;
            }


            {
                // Finds the stations that the insert just run could not localise from
                // OSUR_STATIONS.
                string sql1 = @"SELECT CodeSandreStationM FROM STATION_QUALITE
                WHERE CodeSandreStationM NOT IN (SELECT CdStation FROM OSUR_STATIONS);";

                // Lists the stations that will get the default point. Read errors are swallowed,
                // so the warning may be missing but the conversion goes on.
                string rapport1 = @"Attention, les stations suivantes sont actuellement absentes du référentiel OSUR et se verront provisoirement attribuer la localisation par défaut '031' : ";
                // Set only when at least one non-empty code is found, so an empty list adds no
                // warning line.
                bool hasStationAlertes = false;
                DbDataReader reader = null;
                DbCommand cmd = new OleDbCommand(sql1, PridevelConnection.Connection);
                try
                {
                    reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // Null and empty codes are skipped in the message but still receive the
                        // default point through the insert below.
                        string cdStation = reader["CodeSandreStationM"] == DBNull.Value ? null : Convert.ToString(reader["CodeSandreStationM"]);
                        if (!String.IsNullOrEmpty(cdStation))
                        {
                            // Example: stations A and B give "... par défaut '031' : A; B; ".
                            rapport1 += cdStation + "; ";
                            hasStationAlertes = true;
                        }
                    }
                }
                catch { }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }

                // Each warning starts on a new line of _rapport, which the final report places
                // after the counts.
                if (hasStationAlertes)
                {
                    _rapport += Environment.NewLine + rapport1;
                }


                // The default localisation is built in its own batch after the warning has been
                // read.
                sql = String.Empty;
                // Same filter as the warning query, so the stations reported are the ones that get
                // '031'.
                sql += @"INSERT INTO LOCALISATION 
                      (CodeSandreStationM, CdPoint, CoorXPoint_L2E, CoorYPoint_L2E, CoorXPoint_L93,    CoorYPoint_L93,    CdSupport)
                SELECT CodeSandreStationM, '031',   CoorXStationM,  CoorYStationM,  CoorXStationM_L93, CoorYStationM_L93, '3'
                FROM STATION_QUALITE
                 WHERE CodeSandreStationM NOT IN (SELECT CdStation FROM OSUR_STATIONS);";
                // A failure here stops the conversion before any measure is migrated.
                try
                {
                    executeCommands(sql, bw, e);
                    e.Result = null;
                }
                catch (Exception ex)
                {
                    e.Result = ex;
                    return;
                }
            }
            #endregion

            #region Mesures physico-chimiques

            // One batch from here to the next executeCommands: old physico-chemical and
            // phytosanitary measures are staged in tmpMesures, their manager, sampler, lab and
            // station codes remapped, missing or midnight times set to 10:00:00, then samplings
            // and measures built from it. SELECT * needs tmpMesures to match the old
            // MESURE_PHYSICO column for column.
            sql = String.Empty;

            // Anciennes mesures -> tmpMesures
            sql += "INSERT INTO tmpMesures  SELECT * FROM MESURE_PHYSICO IN \"" + _oldQuavovikFile + "\";";
            // Phytosanitary measures are merged into the same staging table by mapping their
            // columns onto the physico-chemical ones.
            sql += @"INSERT INTO tmpMesures 
                (DateAnaPC, HeureAnaPC, ResultatAnaPC, CodeRemarqueAnaPC, SeuilAnaPC, CodeSandrePrelev, CodeSandreLabo,
                 CodeMethode, CodeSandreStationM, CodeParam, Protocole, CodeSandreGest, CodeReseau, Cd_Fraction, CommAnaPC)
                SELECT DateMesurePS, HeureMesurePS, MesurePS, CodeRemarqueMesurePS, SeuilMesurePS, CodeSandrePrelev, CodeSandreLabo, 
                 CodeMethode, CodeSandreStationM, CodeParam, Protocole, CodeSandreGest, CodeReseau, Cd_Fraction, CommMesurePS 
                FROM MESURE_PHYTO IN """ + _oldQuavovikFile + "\";";

            // LEFT JOIN sets the code to null when there is no mapping. The '0' fallback below
            // then replaces it, so these updates must come first.
            sql += @"UPDATE (tmpMesures
                  LEFT JOIN tmpIntervenantOld 
                     ON tmpMesures.CodeSandrePrelev = tmpIntervenantOld.CodeSandreInterv)
                  LEFT JOIN tmpIntervenantMapping  
                     ON tmpIntervenantOld.CodeSandreInterv = tmpIntervenantMapping.AncienCode
                    AND tmpIntervenantOld.NomInterv = tmpIntervenantMapping.AncienLibelle
                SET tmpMesures.CodeSandrePrelev = tmpIntervenantMapping.NouveauCode; ";
            // Same lookup for the manager code; each code column needs its own UPDATE because the
            // join names that column.
            sql += @"UPDATE (tmpMesures
                  LEFT JOIN tmpIntervenantOld 
                     ON tmpMesures.CodeSandreGest = tmpIntervenantOld.CodeSandreInterv)
                  LEFT JOIN tmpIntervenantMapping  
                     ON tmpIntervenantOld.CodeSandreInterv = tmpIntervenantMapping.AncienCode
                    AND tmpIntervenantOld.NomInterv = tmpIntervenantMapping.AncienLibelle
                SET tmpMesures.CodeSandreGest = tmpIntervenantMapping.NouveauCode; ";
            // Same lookup for the laboratory code.
            sql += @"UPDATE (tmpMesures
                  LEFT JOIN tmpIntervenantOld 
                     ON tmpMesures.CodeSandreLabo = tmpIntervenantOld.CodeSandreInterv)
                  LEFT JOIN tmpIntervenantMapping  
                     ON tmpIntervenantOld.CodeSandreInterv = tmpIntervenantMapping.AncienCode
                    AND tmpIntervenantOld.NomInterv = tmpIntervenantMapping.AncienLibelle
                SET tmpMesures.CodeSandreLabo = tmpIntervenantMapping.NouveauCode; ";

            // Si le code sandre n'a pas été trouvé, on le met à '0'
            sql += @"UPDATE tmpMesures  SET CodeSandrePrelev = '0'  WHERE CodeSandrePrelev IS NULL OR CodeSandrePrelev = '';
                UPDATE tmpMesures  SET CodeSandreLabo   = '0'  WHERE CodeSandreLabo   IS NULL OR CodeSandreLabo   = '';
                UPDATE tmpMesures  SET CodeSandreGest   = '0'  WHERE CodeSandreGest   IS NULL OR CodeSandreGest   = '';";

            // On remplace les anciens codes des stations par les nouveaux
            sql += @"UPDATE tmpMesures
                 INNER JOIN tmpStationMapping ON tmpMesures.CodeSandreStationM = tmpStationMapping.AncienCode
                 SET tmpMesures.CodeSandreStationM = tmpStationMapping.NouveauCode;";

            // On génère les heures quand elles n'existent pas
            sql += @"UPDATE tmpMesures
                 SET HeureAnaPC = Format(DateAnaPC,'hh:mm:ss') 
                 WHERE HeureAnaPC IS NULL;
                UPDATE tmpMesures
                 SET DateAnaPC = Format(DateAnaPC, 'dd/mm/yyyy');
                UPDATE tmpMesures
                 SET HeureAnaPC=#10:00:00# WHERE HeureAnaPC IS NULL;
                UPDATE tmpMesures
                 SET HeureAnaPC=#10:00:00# WHERE HeureAnaPC=#00:00:00#;";

            // Temporary column that carries the network code into MESURE_PHYSICO for
            // PRELEVEMENTRSX. It is dropped in the final step.
            sql += @"ALTER TABLE MESURE_PHYSICO
                ADD CodeReseau VARCHAR(10) NULL;";

            // DISTINCT gives one sampling per station, point, date, time and sampler. A station
            // with several LOCALISATION rows gets one sampling per point.
            sql += @"INSERT INTO PRELEVEMENT   (CodeSandreStationM, CdPoint, DatePrel, HeurePrel, CdSupport, CodeSandrePrelev, CodeSandreProd, Protocole)
                SELECT DISTINCT tmpMesures.CodeSandreStationM, LOCALISATION.CdPoint, DateAnaPC, HeureAnaPC, '3', CodeSandrePrelev, '0', 0
                FROM tmpMesures
                 INNER JOIN LOCALISATION 
                 ON tmpMesures.CodeSandreStationM = LOCALISATION.CodeSandreStationM;";

            // NumPrel comes from joining back on the same four keys used to build PRELEVEMENT.
            // Measures whose parameter is not in Parametre are not copied; they are reported after
            // this batch.
            sql += @"INSERT INTO MESURE_PHYSICO
                 (NumPrel, ResultatAnaPC, CodeRemarqueAnaPC, LieuAnaPC,
                  SeuilAnaPC, CodeSandreLabo, CodeMethode, CodeParam, ProtocoleAna, 
                  CodeSandreGest, Cd_Fraction, CommAnaPC, CommResAnaPC, CodeReseau)
                 SELECT NumPrel, ResultatAnaPC, CodeRemarqueAnaPC, LieuAnaPC,
                  SeuilAnaPC, CodeSandreLabo, CodeMethode, CStr(CodeParam), tmpMesures.Protocole, 
                  CodeSandreGest, Cd_Fraction, CommAnaPC, CommResAnaPC, CodeReseau
                 FROM tmpMesures
                  INNER JOIN PRELEVEMENT
                     ON PRELEVEMENT.CodeSandreStationM = tmpMesures.CodeSandreStationM
                    AND PRELEVEMENT.DatePrel = tmpMesures.DateAnaPC
                    AND PRELEVEMENT.HeurePrel = tmpMesures.HeureAnaPC
                    AND PRELEVEMENT.CodeSandrePrelev = tmpMesures.CodeSandrePrelev
                  WHERE CStr(CodeParam) IN (SELECT CodeParam FROM Parametre);";

            // Runs before PRELEVEMENTRSX is filled, so samplings land on the replacement network.
            // The replaced network row is deleted in the final step.
            sql += @"UPDATE MESURE_PHYSICO SET CodeReseau='0400000122' WHERE CodeReseau='0400000943';";


            // Reads the temporary CodeReseau column filled by the measure insert; networks absent
            // from RESEAU_MESURE are not linked, and DISTINCT gives one row per sampling and
            // network.
            sql += @"INSERT INTO PRELEVEMENTRSX (NumPrel, CodeReseau)
                    SELECT DISTINCT NumPrel, CodeReseau FROM MESURE_PHYSICO
                    WHERE CodeReseau IN (SELECT CodeReseau FROM RESEAU_MESURE);";

            // Created here, unlike the other tmp tables, and dropped at the end, so a leftover
            // tmpPrelGest from a failed run makes this CREATE fail.
            sql += @"CREATE TABLE tmpPrelGest
                (NumPrel INT NOT NULL,
                 CodeSandreGest VARCHAR(50) NOT NULL);";

            // Example: sampling 5 whose measures have managers A, A and B gives rows (5, A) and
            // (5, B); the DELETE that follows removes both, so sampling 5 keeps CodeSandreProd
            // '0'.
            sql += @"INSERT INTO tmpPrelGest (NumPrel, CodeSandreGest)
                 SELECT DISTINCT NumPrel, CodeSandreGest FROM MESURE_PHYSICO;";

            // Keeps only samplings with exactly one manager. A sampling with two managers keeps
            // CodeSandreProd '0'.
            sql += @"DELETE FROM tmpPrelGest WHERE NumPrel IN
                (SELECT NumPrel FROM 
                (SELECT NumPrel, COUNT(*) FROM tmpPrelGest GROUP BY NumPrel HAVING COUNT(*)>1 ));";

            // Only samplings left in tmpPrelGest, those with a single manager, receive a producer.
            sql += @"UPDATE PRELEVEMENT 
                 INNER JOIN tmpPrelGest ON PRELEVEMENT.NumPrel = tmpPrelGest.NumPrel
                 SET PRELEVEMENT.CodeSandreProd = tmpPrelGest.CodeSandreGest;";

            // Only the exact labels 'In situ' and 'Laboratoire' are recoded; other values are
            // kept. The empty default runs last.
            sql += @"UPDATE MESURE_PHYSICO SET LieuAnaPC = '1' WHERE LieuAnaPC = 'In situ';
                UPDATE MESURE_PHYSICO SET LieuAnaPC = '2' WHERE LieuAnaPC = 'Laboratoire';
                UPDATE MESURE_PHYSICO SET LieuAnaPC = '0' WHERE LieuAnaPC IS NULL OR LieuAnaPC = '';";

            // The catch-all default '23' must stay last, or it would fill the rows before the
            // parameter-specific values are applied.
            sql += @"UPDATE MESURE_PHYSICO SET CD_FRACTION = '3' WHERE CODEPARAM = '1335' AND (CD_FRACTION IS NULL OR CD_FRACTION = '');
                UPDATE MESURE_PHYSICO SET CD_FRACTION = '3' WHERE CODEPARAM = '1337' AND (CD_FRACTION IS NULL OR CD_FRACTION = '');
                UPDATE MESURE_PHYSICO SET CD_FRACTION = '3' WHERE CODEPARAM = '1338' AND (CD_FRACTION IS NULL OR CD_FRACTION = '');
                UPDATE MESURE_PHYSICO SET CD_FRACTION = '3' WHERE CODEPARAM = '1339' AND (CD_FRACTION IS NULL OR CD_FRACTION = '');
                UPDATE MESURE_PHYSICO SET CD_FRACTION = '3' WHERE CODEPARAM = '1340' AND (CD_FRACTION IS NULL OR CD_FRACTION = '');
                UPDATE MESURE_PHYSICO SET CD_FRACTION = '3' WHERE CODEPARAM = '1367' AND (CD_FRACTION IS NULL OR CD_FRACTION = '');
                UPDATE MESURE_PHYSICO SET CD_FRACTION = '3' WHERE CODEPARAM = '1372' AND (CD_FRACTION IS NULL OR CD_FRACTION = '');
                UPDATE MESURE_PHYSICO SET CD_FRACTION = '3' WHERE CODEPARAM = '1374' AND (CD_FRACTION IS NULL OR CD_FRACTION = '');
                UPDATE MESURE_PHYSICO SET CD_FRACTION = '3' WHERE CODEPARAM = '1375' AND (CD_FRACTION IS NULL OR CD_FRACTION = '');
                UPDATE MESURE_PHYSICO SET CD_FRACTION = '3' WHERE CODEPARAM = '1433' AND (CD_FRACTION IS NULL OR CD_FRACTION = '');
                UPDATE MESURE_PHYSICO SET CD_FRACTION = '0' WHERE CODEPARAM = '1841' AND (CD_FRACTION IS NULL OR CD_FRACTION = '');
                UPDATE MESURE_PHYSICO SET CD_FRACTION = '23' WHERE (CD_FRACTION IS NULL OR CD_FRACTION = '');";

            // Type d'évènement
            sql += @"UPDATE PRELEVEMENT SET Protocole = 2 
                WHERE NumPrel IN 
                (SELECT DISTINCT NumPrel FROM MESURE_PHYSICO
                 WHERE LCase(ProtocoleAna) LIKE '%pluie%'
                    OR LCase(ProtocoleAna) LIKE '%pluvieux%'
                    OR LCase(ProtocoleAna) LIKE '%crue%');";

            // A failure anywhere in this batch ends the conversion; the earlier statements in it
            // are not undone.
            try
            {
                executeCommands(sql, bw, e);
                e.Result = null;
            }
            catch (Exception ex)
            {
                e.Result = ex;
                return;
            }

            {
                // Parameters dropped by the WHERE on Parametre above; they are reported to the
                // user as not migrated.
                string sql1 = @"SELECT DISTINCT CodeParam
                  FROM tmpMesures
                  WHERE CodeParam NOT IN (SELECT CodeParam FROM Parametre);";

                // Same reading and reporting pattern as the OSUR station warning, applied to
                // parameter codes.
                string rapport1 = @"Attention, les paramètres suivants sont actuellement absents du référentiel (mesures non reprises) : ";
                bool hasParamAlertes = false;
                DbDataReader reader = null;
                DbCommand cmd = new OleDbCommand(sql1, PridevelConnection.Connection);
                try
                {
                    reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        string codeParam = reader["CodeParam"] == DBNull.Value ? null : Convert.ToString(reader["CodeParam"]);
                        if (!String.IsNullOrEmpty(codeParam))
                        {
                            rapport1 += codeParam + "; ";
                            hasParamAlertes = true;
                        }
                    }
                }
                catch { }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }

                // Nothing is added when every staged parameter exists in Parametre.
                if (hasParamAlertes)
                {
                    _rapport += Environment.NewLine + rapport1;
                }
            }

            {
                // Each unit block below checks for rows first, so its report line appears only
                // when data was actually converted. Errors in the count are swallowed and skip the
                // block.
                string sql1 = @"SELECT COUNT(*) FROM MESURE_PHYSICO WHERE CodeParam LIKE 1037";

                // Appended before the values change; on a count of zero neither the warning nor
                // the UPDATE happens.
                string rapport1 = @"Attention, les données relatives au paramètre 1037 (METOX) ont été converties pour être exprimées dans l’unité 133 (microgramme par litre) au lieu de 46 (gramme par litre)";

                // Stays 0 when the count fails, which skips both the warning and the conversion.
                int count = 0;

                try
                {
                    // The unit checks query through the target's own manager connection rather
                    // than PridevelConnection.
                    OleDbCommand cmd = new OleDbCommand(sql1, _newQuavovikConnectionManager.Connection);
                    // COUNT(*) always returns one row; the null test is a guard only.
                    object countParam = cmd.ExecuteScalar();
                    if (countParam != null)
                    {
                        count = Convert.ToInt32(countParam);
                    }
                    // The UPDATE runs only when rows exist, so an empty count never touches the
                    // data.
                    if (count > 0)
                    {
                        _rapport += Environment.NewLine + rapport1;

                        // Factor 1,000,000, e.g. 0.002 becomes 2000. The multiply is not
                        // idempotent, so it must run only once per base.
                        string sql2 = @"UPDATE MESURE_PHYSICO
                            SET ResultatAnaPC = 1000000 * ResultatAnaPC
                             WHERE CodeParam LIKE 1037";
                        try
                        {
                            executeCommands(sql2, bw, e);
                            e.Result = null;
                        }
                        catch (Exception ex)
                        {
                            e.Result = ex;
                            // This return sits inside the outer try, so it ends DoWork with the
                            // failure recorded, not just this block.
                            return;
                        }
                    }
                }
                catch { }
            }

            {
                // Same check, warn and convert pattern as the block above, with its own factor.
                string sql1 = @"SELECT COUNT(*) FROM MESURE_PHYSICO WHERE CodeParam LIKE 1361";

                // Appended only when uranium rows exist, just before their values are multiplied.
                string rapport1 = @"Attention, les données relatives au paramètre 1361 (Uranium) ont été converties pour être exprimées dans l’unité 421 (microgramme d'uranium par litre) au lieu de 162 (milligramme par litre)";

                int count = 0;

                try
                {
                    OleDbCommand cmd = new OleDbCommand(sql1, _newQuavovikConnectionManager.Connection);
                    object countParam = cmd.ExecuteScalar();
                    if (countParam != null)
                    {
                        count = Convert.ToInt32(countParam);
                    }
                    if (count > 0)
                    {
                        _rapport += Environment.NewLine + rapport1;

                        // Factor 1000, e.g. 0.05 becomes 50.
                        string sql2 = @"UPDATE MESURE_PHYSICO
                            SET ResultatAnaPC = 1000 * ResultatAnaPC
                             WHERE CodeParam LIKE 1361";
                        try
                        {
                            executeCommands(sql2, bw, e);
                            e.Result = null;
                        }
                        catch (Exception ex)
                        {
                            e.Result = ex;
                            return;
                        }
                    }
                }
                catch { }
            }


            {
                // Same pattern, here dividing by 1000.
                string sql1 = @"SELECT COUNT(*) FROM MESURE_PHYSICO WHERE CodeParam LIKE 1551";

                string rapport1 = @"Attention, les données relatives au paramètre 1551 (Azote global) ont été converties pour être exprimées dans l’unité 168 (milligramme d'azote par litre) au lieu de 133 (microgramme par litre)";

                int count = 0;

                try
                {
                    OleDbCommand cmd = new OleDbCommand(sql1, _newQuavovikConnectionManager.Connection);
                    object countParam = cmd.ExecuteScalar();
                    if (countParam != null)
                    {
                        count = Convert.ToInt32(countParam);
                    }
                    if (count > 0)
                    {
                        _rapport += Environment.NewLine + rapport1;

                        // Factor 0.001, e.g. 2500 becomes 2.5.
                        string sql2 = @"UPDATE MESURE_PHYSICO
                            SET ResultatAnaPC = 0.001 * ResultatAnaPC
                             WHERE CodeParam LIKE 1551";
                        try
                        {
                            executeCommands(sql2, bw, e);
                            e.Result = null;
                        }

                        catch (Exception ex)
                        {
                            e.Result = ex;
                            return;
                        }
                    }
                }
                catch { }
            }

            {
                // Same pattern, here dividing by 1000 for a different parameter.
                string sql1 = @"SELECT COUNT(*) FROM MESURE_PHYSICO WHERE CodeParam LIKE 1933";

                string rapport1 = @"Attention, les données relatives au paramètre 1933 (Agents surf. cationiques) ont été converties pour être exprimées dans l’unité 162 (milligramme par litre) au lieu de 133 (microgramme par litre)";

                int count = 0;

                try
                {
                    OleDbCommand cmd = new OleDbCommand(sql1, _newQuavovikConnectionManager.Connection);
                    object countParam = cmd.ExecuteScalar();
                    if (countParam != null)
                    {
                        count = Convert.ToInt32(countParam);
                    }
                    if (count > 0)
                    {
                        _rapport += Environment.NewLine + rapport1;

                        // Factor 0.001, e.g. 350 becomes 0.35.
                        string sql2 = @"UPDATE MESURE_PHYSICO
                            SET ResultatAnaPC = 0.001 * ResultatAnaPC
                             WHERE CodeParam LIKE 1933";
                        try
                        {
                            executeCommands(sql2, bw, e);
                            e.Result = null;
                        }
                        catch (Exception ex)
                        {
                            e.Result = ex;
                            return;
                        }
                    }
                }
                catch { }
            }

            {
                // Same count check, with no UPDATE following it.
                string sql1 = @"SELECT COUNT(*) FROM MESURE_PHYSICO WHERE CodeParam LIKE 1434";

                // Warning only; the values are left unchanged.
                string rapport1 = @"Attention, la base QUAVOVIK contient des résultats pour le paramètre 1434 (Matières Org. Volatiles) qui sont exprimés dans l'unité 243 (pourcentage) alors que l’unité utilisée dans OSUR est 162 (milligramme par litre). Vous ne pourrez pas échanger de données avec OSUR pour ce paramètre";

                int count = 0;

                try
                {
                    OleDbCommand cmd = new OleDbCommand(sql1, _newQuavovikConnectionManager.Connection);
                    object countParam = cmd.ExecuteScalar();
                    if (countParam != null)
                    {
                        count = Convert.ToInt32(countParam);
                    }
                    if (count > 0)
                    {
                        _rapport += Environment.NewLine + rapport1;
                    }
                }
                catch { }
            }

            {
                // Same count check, followed by deletion rather than a unit change.
                string sql1 = @"SELECT COUNT(*) FROM MESURE_PHYSICO WHERE CodeParam LIKE 1307";

                string rapport1 = @"Attention, les données relatives au paramètre 1307 (Résidu sec à 105°C) sont supprimées";

                int count = 0;

                try
                {
                    OleDbCommand cmd = new OleDbCommand(sql1, _newQuavovikConnectionManager.Connection);
                    object countParam = cmd.ExecuteScalar();
                    if (countParam != null)
                    {
                        count = Convert.ToInt32(countParam);
                    }
                    if (count > 0)
                    {
                        // The warning is recorded before the deletions run.
                        _rapport += Environment.NewLine + rapport1;

                        // Removes the measures and the parameter itself, so the parameter will not
                        // be offered in the new base.
                        string sql2 = @"DELETE FROM MESURE_PHYSICO WHERE CodeParam LIKE 1307;
                          DELETE FROM PARAMETRE      WHERE CodeParam LIKE 1307;";
                        try
                        {
                            executeCommands(sql2, bw, e);
                            e.Result = null;
                        }
                        catch (Exception ex)
                        {
                            e.Result = ex;
                            return;
                        }
                    }
                }
                catch { }
            }

            {
                // Same deletion pattern as the block above, for another parameter.
                string sql1 = @"SELECT COUNT(*) FROM MESURE_PHYSICO WHERE CodeParam LIKE 1759";

                string rapport1 = @"Attention, les données relatives au paramètre 1759 (Amiante) sont supprimées";

                int count = 0;

                try
                {
                    OleDbCommand cmd = new OleDbCommand(sql1, _newQuavovikConnectionManager.Connection);
                    object countParam = cmd.ExecuteScalar();
                    if (countParam != null)
                    {
                        count = Convert.ToInt32(countParam);
                    }
                    if (count > 0)
                    {
                        _rapport += Environment.NewLine + rapport1;

                        // Deletes the measures first, then the parameter row.
                        string sql2 = @"DELETE FROM MESURE_PHYSICO WHERE CodeParam LIKE 1759;
                          DELETE FROM PARAMETRE      WHERE CodeParam LIKE 1759;";
                        try
                        {
                            executeCommands(sql2, bw, e);
                            e.Result = null;
                        }
                        catch (Exception ex)
                        {
                            e.Result = ex;
                            return;
                        }
                    }
                }
                catch { }
            }



            // Final batch: drops the temporary column, the replaced network and every staging
            // table.
            sql = String.Empty;
            // The temporary column is removed once PRELEVEMENTRSX has been filled.
            sql += @"ALTER TABLE MESURE_PHYSICO
                 DROP COLUMN CodeReseau;";
            // Runs after the MESURE_PHYSICO update that moved rows to the replacement network, so
            // no migrated measure still carries this code.
            sql += @"DELETE FROM RESEAU_MESURE WHERE CodeReseau='0400000943';";

            // tmpMesures is dropped only after the unit conversions and report queries, which
            // still read it.
            sql += @"DROP TABLE tmpMesures;
                DROP TABLE tmpPrelGest;
                DROP TABLE tmpIntervenantOld;
                DROP TABLE tmpIntervenantMapping;
                DROP TABLE tmpStationHydroXGest;
                DROP TABLE tmpStationMesureXGest;
                DROP TABLE tmpStationPluvioXGest;
                DROP TABLE tmpStationMapping;";

            // If any drop fails, the whole run is reported as failed even though all data batches
            // before it have been written.
            try
            {
                executeCommands(sql, bw, e);
                e.Result = null;
            }
            catch (Exception ex)
            {
                e.Result = ex;
            }

            #endregion
        }

        /// <summary>
        /// BackgroundWorker raises this on the UI thread, so the report box can be written directly
        /// here.
        /// </summary>
        private void bwRepriseDonnees_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On gère d'abord les erreurs:
            if (e.Result != null)
            {
                // e.Result holds the Exception set by DoWork. Null means success.
                Exception ex = e.Result as Exception;
                // ex.Message is the failing SQL text when the error came from executeCommands, or
                // the driver's message when opening the bases failed.
                if (_mode == Modes.One)
                {
                    MessageBoxGh.Show(ex.Message, ex);
                }
                else if (_mode == Modes.Multi)
                {
                    // In multi mode, errors are appended to one shared rapport.txt so the batch
                    // carries on to the next base.
                    string filePath = Path.Combine(Properties.Settings.Default.Multi_OutputDirectory, "rapport.txt");
                    // Opens in append mode and creates the file when it is missing;
                    // Encoding.Default writes in the system's ANSI code page.
                    StreamWriter writer = new StreamWriter(filePath, true, Encoding.Default);
                    writer.WriteLine("****************************************************************************************************");
                    writer.WriteLine(String.Empty);
                    writer.WriteLine("Ancienne base : " + _oldQuavovikFile);
                    writer.WriteLine("Nouvelle base : " + _newQuavovikFile);
                    writer.WriteLine(String.Empty);
                    writer.WriteLine("La conversion a échoué !");
                    writer.WriteLine(String.Empty);
                    writer.WriteLine(ex.Message);
                    writer.WriteLine(ex.ToString());
                    writer.WriteLine(String.Empty);
                    writer.WriteLine(String.Empty);
                    // Close flushes the entry to disk before the next base starts.
                    writer.Close();
                }
                // Connections are closed on failure too, so the failed output file is not kept
                // locked.
                cleanConnections();
                return;
            }


            // On calcule ensuite le nombre de stations & mesures:
            int countStations = 0;
            // Counts stay 0 when a query fails, so the report can show 0 even after a successful
            // run.
            int countPrelevements = 0;
            int countMesures = 0;
            string sqlCountStations = "SELECT COUNT(*) FROM STATION_QUALITE";
            string sqlCountPrelevements = "SELECT COUNT(*) FROM PRELEVEMENT";
            // Counts are read after all deletions, so measures dropped for unknown or removed
            // parameters are not included.
            string sqlCountMesures = "SELECT COUNT(*) FROM MESURE_PHYSICO";

            try
            {
                OleDbCommand cmd = null;
                object result = null;

                // Uses the target connection, which is still open here; cleanConnections runs only
                // after the counts.
                cmd = new OleDbCommand(sqlCountStations, _newQuavovikConnectionManager.Connection);
                result = cmd.ExecuteScalar();
                if (result != null)
                {
                    countStations = Convert.ToInt32(result);
                }

                cmd = new OleDbCommand(sqlCountPrelevements, _newQuavovikConnectionManager.Connection);
                result = cmd.ExecuteScalar();
                if (result != null)
                {
                    countPrelevements = Convert.ToInt32(result);
                }

                cmd = new OleDbCommand(sqlCountMesures, _newQuavovikConnectionManager.Connection);
                result = cmd.ExecuteScalar();
                if (result != null)
                {
                    countMesures = Convert.ToInt32(result);
                }
            }
            catch { }


            // Enfin on affiche le rapport:
            string rapport = @"Ancienne base : {5}{0}Nouvelle base : {6}{0}{0}{1} stations ont été transférées{0}{2} prélèvements ont été créés{0}{3} mesures ont été transférées{0}{4}";

            // Placeholders: {0} newline, {1}-{3} counts, {4} accumulated warnings, {5}/{6} file
            // paths.
            string rapportFinal = String.Format(rapport, Environment.NewLine, countStations, countPrelevements, countMesures, _rapport, _oldQuavovikFile, _newQuavovikFile);
            // Example: 12 stations, 40 samplings, 300 measures and no warnings give the two path
            // lines, a blank line, then "12 stations ont été transférées", "40 prélèvements ont
            // été créés" and "300 mesures ont été transférées".
            if (_mode == Modes.One)
            {
                // On affiche le rapport
                txtRapport.Text = rapportFinal;
            }
            else if (_mode == Modes.Multi)
            {
                // The same file as the failure entries; each base adds one block separated by a
                // line of asterisks, in conversion order.
                string filePath = Path.Combine(Properties.Settings.Default.Multi_OutputDirectory, "rapport.txt");
                StreamWriter writer = new StreamWriter(filePath, true, Encoding.Default);
                writer.WriteLine("****************************************************************************************************");
                writer.WriteLine(String.Empty);
                writer.WriteLine("Ancienne base : " + _oldQuavovikFile);
                writer.WriteLine("Nouvelle base : " + _newQuavovikFile);
                writer.WriteLine(String.Empty);
                writer.WriteLine("La conversion a réussi !");
                writer.WriteLine(String.Empty);
                writer.WriteLine(rapportFinal);
                writer.WriteLine(String.Empty);
                writer.WriteLine(String.Empty);
                writer.Close();
            }

            // Closing here releases both files before the next base in a multi run is copied and
            // opened.
            cleanConnections();
        }


        /// <summary>
        /// Errors are swallowed, including on the first run when no manager has been assigned yet.
        /// </summary>
        private void cleanConnections()
        {
            // Closes the source first; each close has its own try, so a failure on one does not
            // skip the other.
            try
            {
                _oldQuavovikConnectionManager.Close();
            }
            catch { }
            try
            {
                _newQuavovikConnectionManager.Close();
            }
            catch { }
        }

        /// <summary>
        /// Runs each ';'-separated statement against the target database in order, stopping at the
        /// first failure.
        /// </summary>
        private static void executeCommands(string sql, BackgroundWorker bw, EventArgs e)
        {
            // Statements are split on every ';'. Any statement passed here, including the embedded
            // old database path, must therefore contain no ';' except as a separator. Empty pieces
            // such as a trailing ';' are dropped.
            string[] arSql = sql.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // An empty or ';'-only sql gives zero statements, so the loop and its division by
            // nbCommands never run.
            int nbCommands = arSql.Length;

            // Counts statements that completed; it drives the progress percentage.
            int i = 0;
            foreach (string sqlCmd in arSql)
            {
                try
                {
                    // Progress is the share of statements started, e.g. statement index 3 of 12
                    // reports (100*3)/12 = 25; it never reaches 100 here.
                    bw.ReportProgress((100 * i) / nbCommands, sqlCmd);

                    // Each statement is a separate command with no transaction around the batch.
                    OleDbCommand cmd = new OleDbCommand(sqlCmd, PridevelConnection.Connection);
                    cmd.ExecuteNonQuery();

                    i++;
                }
                catch (Exception ex)
                {
                    // The failing statement text becomes the exception message, so the error
                    // dialog or rapport.txt shows exactly which SQL failed. Statements already
                    // executed are not undone.
                    throw new Exception(sqlCmd, ex);
                }
            }
        }

        #endregion

        /// <summary>
        /// Releases the designer components, including the tab items registered in the container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer

        /// <summary>
        /// Container handed to the TabItem constructors, so disposing the form disposes the tab
        /// items.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.ButtonX btnOne_SelectInputBase;
        private DevComponents.DotNetBar.ButtonX btnOne_SelectOutputBase;
        private DevComponents.DotNetBar.LabelX lblOne_SelectInputBase;
        private DevComponents.DotNetBar.LabelX lblOne_SelectOutputBase;
        private DevComponents.DotNetBar.ButtonX btnOne_DoConversion;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel1;
        private DevComponents.DotNetBar.Controls.TextBoxX txtRapport;
        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.TabItem tabItem1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.TabItem tabItem2;
        private DevComponents.DotNetBar.PanelEx panelEx2;
        private DevComponents.DotNetBar.LabelX lblMulti_SelectOutputDirectory;
        private DevComponents.DotNetBar.LabelX lblMulti_SelectWorkDatabase;
        private DevComponents.DotNetBar.ButtonX btnMulti_DoConversion;
        private DevComponents.DotNetBar.ButtonX btnMulti_SelectOutputDirectory;
        private DevComponents.DotNetBar.ButtonX btnMulti_SelectWorkDatabase;
        private DevComponents.DotNetBar.LabelX lblMulti_SelectInputDirectory;
        private DevComponents.DotNetBar.ButtonX btnMulti_SelectInputDirectory;

        /// <summary>
        /// Builds two tabs: the single-base tab with its pickers, run button and report box, and
        /// the multi-base tab with three pickers and a run button. Only the first tab has
        /// txtRapport, which is why multi mode writes its report to a file.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnOne_SelectInputBase = new DevComponents.DotNetBar.ButtonX();
            this.btnOne_SelectOutputBase = new DevComponents.DotNetBar.ButtonX();
            this.lblOne_SelectInputBase = new DevComponents.DotNetBar.LabelX();
            this.lblOne_SelectOutputBase = new DevComponents.DotNetBar.LabelX();
            this.btnOne_DoConversion = new DevComponents.DotNetBar.ButtonX();
            this.groupPanel1 = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.txtRapport = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.tabControl1 = new DevComponents.DotNetBar.TabControl();
            this.tabControlPanel1 = new DevComponents.DotNetBar.TabControlPanel();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.tabItem1 = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel2 = new DevComponents.DotNetBar.TabControlPanel();
            this.panelEx2 = new DevComponents.DotNetBar.PanelEx();
            this.lblMulti_SelectOutputDirectory = new DevComponents.DotNetBar.LabelX();
            this.lblMulti_SelectWorkDatabase = new DevComponents.DotNetBar.LabelX();
            this.btnMulti_DoConversion = new DevComponents.DotNetBar.ButtonX();
            this.btnMulti_SelectOutputDirectory = new DevComponents.DotNetBar.ButtonX();
            this.btnMulti_SelectWorkDatabase = new DevComponents.DotNetBar.ButtonX();
            this.lblMulti_SelectInputDirectory = new DevComponents.DotNetBar.LabelX();
            this.btnMulti_SelectInputDirectory = new DevComponents.DotNetBar.ButtonX();
            this.tabItem2 = new DevComponents.DotNetBar.TabItem(this.components);
            this.groupPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabControlPanel1.SuspendLayout();
            this.panelEx1.SuspendLayout();
            this.tabControlPanel2.SuspendLayout();
            this.panelEx2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOne_SelectInputBase
            // 
            this.btnOne_SelectInputBase.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOne_SelectInputBase.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnOne_SelectInputBase.Location = new System.Drawing.Point(3, 3);
            this.btnOne_SelectInputBase.Name = "btnOne_SelectInputBase";
            this.btnOne_SelectInputBase.Size = new System.Drawing.Size(128, 23);
            this.btnOne_SelectInputBase.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnOne_SelectInputBase.TabIndex = 0;
            this.btnOne_SelectInputBase.Text = "Ancienne base";
            this.btnOne_SelectInputBase.Click += new System.EventHandler(this.btnOne_SelectInputBase_Click);
            // 
            // btnOne_SelectOutputBase
            // 
            this.btnOne_SelectOutputBase.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOne_SelectOutputBase.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnOne_SelectOutputBase.Location = new System.Drawing.Point(3, 63);
            this.btnOne_SelectOutputBase.Name = "btnOne_SelectOutputBase";
            this.btnOne_SelectOutputBase.Size = new System.Drawing.Size(128, 23);
            this.btnOne_SelectOutputBase.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnOne_SelectOutputBase.TabIndex = 1;
            this.btnOne_SelectOutputBase.Text = "Base vierge";
            this.btnOne_SelectOutputBase.Click += new System.EventHandler(this.btnOne_SelectOutputBase_Click);
            // 
            // lblOne_SelectInputBase
            // 
            this.lblOne_SelectInputBase.BackgroundStyle.Class = "";
            this.lblOne_SelectInputBase.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblOne_SelectInputBase.Location = new System.Drawing.Point(3, 32);
            this.lblOne_SelectInputBase.Name = "lblOne_SelectInputBase";
            this.lblOne_SelectInputBase.Size = new System.Drawing.Size(480, 23);
            this.lblOne_SelectInputBase.TabIndex = 2;
            this.lblOne_SelectInputBase.Text = "<>";
            // 
            // lblOne_SelectOutputBase
            // 
            this.lblOne_SelectOutputBase.BackgroundStyle.Class = "";
            this.lblOne_SelectOutputBase.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblOne_SelectOutputBase.Location = new System.Drawing.Point(3, 92);
            this.lblOne_SelectOutputBase.Name = "lblOne_SelectOutputBase";
            this.lblOne_SelectOutputBase.Size = new System.Drawing.Size(480, 23);
            this.lblOne_SelectOutputBase.TabIndex = 3;
            this.lblOne_SelectOutputBase.Text = "<>";
            // 
            // btnOne_DoConversion
            // 
            this.btnOne_DoConversion.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOne_DoConversion.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnOne_DoConversion.Location = new System.Drawing.Point(3, 121);
            this.btnOne_DoConversion.Name = "btnOne_DoConversion";
            this.btnOne_DoConversion.Size = new System.Drawing.Size(128, 23);
            this.btnOne_DoConversion.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnOne_DoConversion.TabIndex = 4;
            this.btnOne_DoConversion.Text = "Lancer la conversion";
            this.btnOne_DoConversion.Click += new System.EventHandler(this.btnOne_DoConversion_Click);
            // 
            // groupPanel1
            // 
            this.groupPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(217)))), ((int)(((byte)(247)))));
            this.groupPanel1.CanvasColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(217)))), ((int)(((byte)(247)))));
            this.groupPanel1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanel1.Controls.Add(this.txtRapport);
            this.groupPanel1.Location = new System.Drawing.Point(3, 170);
            this.groupPanel1.Name = "groupPanel1";
            this.groupPanel1.Size = new System.Drawing.Size(494, 199);
            this.groupPanel1.Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(217)))), ((int)(((byte)(247)))));
            this.groupPanel1.Style.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(217)))), ((int)(((byte)(247)))));
            this.groupPanel1.Style.BackColorGradientAngle = 90;
            this.groupPanel1.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderBottomWidth = 1;
            this.groupPanel1.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanel1.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderLeftWidth = 1;
            this.groupPanel1.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderRightWidth = 1;
            this.groupPanel1.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderTopWidth = 1;
            this.groupPanel1.Style.Class = "";
            this.groupPanel1.Style.CornerDiameter = 4;
            this.groupPanel1.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanel1.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanel1.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanel1.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.groupPanel1.StyleMouseDown.Class = "";
            this.groupPanel1.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanel1.StyleMouseOver.Class = "";
            this.groupPanel1.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanel1.TabIndex = 6;
            this.groupPanel1.Text = "Rapport";
            // 
            // txtRapport
            // 
            this.txtRapport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRapport.Border.Class = "TextBoxBorder";
            this.txtRapport.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtRapport.Location = new System.Drawing.Point(8, 3);
            this.txtRapport.Multiline = true;
            this.txtRapport.Name = "txtRapport";
            this.txtRapport.Size = new System.Drawing.Size(475, 170);
            this.txtRapport.TabIndex = 6;
            // 
            // tabControl1
            // 
            this.tabControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(217)))), ((int)(((byte)(247)))));
            this.tabControl1.CanReorderTabs = true;
            this.tabControl1.Controls.Add(this.tabControlPanel1);
            this.tabControl1.Controls.Add(this.tabControlPanel2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.tabControl1.SelectedTabIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(502, 400);
            this.tabControl1.TabIndex = 7;
            this.tabControl1.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.SingleLineFixed;
            this.tabControl1.Tabs.Add(this.tabItem1);
            this.tabControl1.Tabs.Add(this.tabItem2);
            this.tabControl1.Text = "Convertir une base";
            // 
            // tabControlPanel1
            // 
            this.tabControlPanel1.Controls.Add(this.panelEx1);
            this.tabControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel1.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel1.Name = "tabControlPanel1";
            this.tabControlPanel1.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel1.Size = new System.Drawing.Size(502, 374);
            this.tabControlPanel1.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(179)))), ((int)(((byte)(231)))));
            this.tabControlPanel1.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.tabControlPanel1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel1.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(97)))), ((int)(((byte)(156)))));
            this.tabControlPanel1.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel1.Style.GradientAngle = 90;
            this.tabControlPanel1.TabIndex = 1;
            this.tabControlPanel1.TabItem = this.tabItem1;
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx1.Controls.Add(this.btnOne_SelectInputBase);
            this.panelEx1.Controls.Add(this.groupPanel1);
            this.panelEx1.Controls.Add(this.btnOne_SelectOutputBase);
            this.panelEx1.Controls.Add(this.btnOne_DoConversion);
            this.panelEx1.Controls.Add(this.lblOne_SelectInputBase);
            this.panelEx1.Controls.Add(this.lblOne_SelectOutputBase);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx1.Location = new System.Drawing.Point(1, 1);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(500, 372);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 0;
            // 
            // tabItem1
            // 
            this.tabItem1.AttachedControl = this.tabControlPanel1;
            this.tabItem1.Name = "tabItem1";
            this.tabItem1.Text = "Convertir une base";
            // 
            // tabControlPanel2
            // 
            this.tabControlPanel2.Controls.Add(this.panelEx2);
            this.tabControlPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel2.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel2.Name = "tabControlPanel2";
            this.tabControlPanel2.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel2.Size = new System.Drawing.Size(502, 374);
            this.tabControlPanel2.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(179)))), ((int)(((byte)(231)))));
            this.tabControlPanel2.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.tabControlPanel2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel2.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(97)))), ((int)(((byte)(156)))));
            this.tabControlPanel2.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel2.Style.GradientAngle = 90;
            this.tabControlPanel2.TabIndex = 2;
            this.tabControlPanel2.TabItem = this.tabItem2;
            // 
            // panelEx2
            // 
            this.panelEx2.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx2.Controls.Add(this.lblMulti_SelectOutputDirectory);
            this.panelEx2.Controls.Add(this.lblMulti_SelectWorkDatabase);
            this.panelEx2.Controls.Add(this.btnMulti_DoConversion);
            this.panelEx2.Controls.Add(this.btnMulti_SelectOutputDirectory);
            this.panelEx2.Controls.Add(this.btnMulti_SelectWorkDatabase);
            this.panelEx2.Controls.Add(this.lblMulti_SelectInputDirectory);
            this.panelEx2.Controls.Add(this.btnMulti_SelectInputDirectory);
            this.panelEx2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx2.Location = new System.Drawing.Point(1, 1);
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.Size = new System.Drawing.Size(500, 372);
            this.panelEx2.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx2.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx2.Style.GradientAngle = 90;
            this.panelEx2.TabIndex = 0;
            // 
            // lblMulti_SelectOutputDirectory
            // 
            this.lblMulti_SelectOutputDirectory.BackgroundStyle.Class = "";
            this.lblMulti_SelectOutputDirectory.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblMulti_SelectOutputDirectory.Location = new System.Drawing.Point(3, 160);
            this.lblMulti_SelectOutputDirectory.Name = "lblMulti_SelectOutputDirectory";
            this.lblMulti_SelectOutputDirectory.Size = new System.Drawing.Size(480, 23);
            this.lblMulti_SelectOutputDirectory.TabIndex = 11;
            this.lblMulti_SelectOutputDirectory.Text = "<>";
            // 
            // lblMulti_SelectWorkDatabase
            // 
            this.lblMulti_SelectWorkDatabase.BackgroundStyle.Class = "";
            this.lblMulti_SelectWorkDatabase.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblMulti_SelectWorkDatabase.Location = new System.Drawing.Point(2, 90);
            this.lblMulti_SelectWorkDatabase.Name = "lblMulti_SelectWorkDatabase";
            this.lblMulti_SelectWorkDatabase.Size = new System.Drawing.Size(480, 23);
            this.lblMulti_SelectWorkDatabase.TabIndex = 8;
            this.lblMulti_SelectWorkDatabase.Text = "<>";
            // 
            // btnMulti_DoConversion
            // 
            this.btnMulti_DoConversion.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnMulti_DoConversion.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnMulti_DoConversion.Location = new System.Drawing.Point(3, 198);
            this.btnMulti_DoConversion.Name = "btnMulti_DoConversion";
            this.btnMulti_DoConversion.Size = new System.Drawing.Size(164, 23);
            this.btnMulti_DoConversion.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnMulti_DoConversion.TabIndex = 10;
            this.btnMulti_DoConversion.Text = "Lancer la conversion";
            this.btnMulti_DoConversion.Click += new System.EventHandler(this.btnMulti_DoConversion_Click);
            // 
            // btnMulti_SelectOutputDirectory
            // 
            this.btnMulti_SelectOutputDirectory.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnMulti_SelectOutputDirectory.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnMulti_SelectOutputDirectory.Location = new System.Drawing.Point(3, 131);
            this.btnMulti_SelectOutputDirectory.Name = "btnMulti_SelectOutputDirectory";
            this.btnMulti_SelectOutputDirectory.Size = new System.Drawing.Size(164, 23);
            this.btnMulti_SelectOutputDirectory.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnMulti_SelectOutputDirectory.TabIndex = 9;
            this.btnMulti_SelectOutputDirectory.Text = "Répertoire de travail (vide)";
            this.btnMulti_SelectOutputDirectory.Click += new System.EventHandler(this.btnMulti_SelectOutputDirectory_Click);
            // 
            // btnMulti_SelectWorkDatabase
            // 
            this.btnMulti_SelectWorkDatabase.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnMulti_SelectWorkDatabase.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnMulti_SelectWorkDatabase.Location = new System.Drawing.Point(3, 61);
            this.btnMulti_SelectWorkDatabase.Name = "btnMulti_SelectWorkDatabase";
            this.btnMulti_SelectWorkDatabase.Size = new System.Drawing.Size(164, 23);
            this.btnMulti_SelectWorkDatabase.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnMulti_SelectWorkDatabase.TabIndex = 8;
            this.btnMulti_SelectWorkDatabase.Text = "Base vierge";
            this.btnMulti_SelectWorkDatabase.Click += new System.EventHandler(this.btnMulti_SelectWorkDatabase_Click);
            // 
            // lblMulti_SelectInputDirectory
            // 
            this.lblMulti_SelectInputDirectory.BackgroundStyle.Class = "";
            this.lblMulti_SelectInputDirectory.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblMulti_SelectInputDirectory.Location = new System.Drawing.Point(3, 32);
            this.lblMulti_SelectInputDirectory.Name = "lblMulti_SelectInputDirectory";
            this.lblMulti_SelectInputDirectory.Size = new System.Drawing.Size(480, 23);
            this.lblMulti_SelectInputDirectory.TabIndex = 8;
            this.lblMulti_SelectInputDirectory.Text = "<>";
            // 
            // btnMulti_SelectInputDirectory
            // 
            this.btnMulti_SelectInputDirectory.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnMulti_SelectInputDirectory.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnMulti_SelectInputDirectory.Location = new System.Drawing.Point(3, 3);
            this.btnMulti_SelectInputDirectory.Name = "btnMulti_SelectInputDirectory";
            this.btnMulti_SelectInputDirectory.Size = new System.Drawing.Size(164, 23);
            this.btnMulti_SelectInputDirectory.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnMulti_SelectInputDirectory.TabIndex = 1;
            this.btnMulti_SelectInputDirectory.Text = "Répertoire contenant les bases";
            this.btnMulti_SelectInputDirectory.Click += new System.EventHandler(this.btnMulti_SelectInputDirectory_Click);
            // 
            // tabItem2
            // 
            this.tabItem2.AttachedControl = this.tabControlPanel2;
            this.tabItem2.Name = "tabItem2";
            this.tabItem2.Text = "Convertir un ensemble de bases";
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(502, 400);
            this.Controls.Add(this.tabControl1);
            this.DoubleBuffered = true;
            this.Name = "FrmMain";
            this.Text = "Reprise des données QUAVOVIK";
            this.groupPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabControlPanel1.ResumeLayout(false);
            this.panelEx1.ResumeLayout(false);
            this.tabControlPanel2.ResumeLayout(false);
            this.panelEx2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Champs

        /// <summary>
        /// Set by each run button before doConversion and read by RunWorkerCompleted to choose
        /// where the result goes.
        /// </summary>
        private Modes _mode = Modes.One;

        /// <summary>
        /// Warning lines appended by DoWork on the worker thread and read by RunWorkerCompleted
        /// after it ends; cleared by doConversion for each base.
        /// </summary>
        private string _rapport = String.Empty;

        /// <summary>
        /// Replaced at each DoWork start and closed by cleanConnections, both before opening new
        /// bases and after each run.
        /// </summary>
        private OleDbConnectionManager _oldQuavovikConnectionManager;
        private OleDbConnectionManager _newQuavovikConnectionManager;

        /// <summary>
        /// Source and target paths of the base being converted; set by the run handlers and read by
        /// DoWork and by both report paths.
        /// </summary>
        private string _oldQuavovikFile;
        private string _newQuavovikFile;

        #endregion

        #region Enumeration

        /// <summary>
        /// Chooses the reporting target: the on-screen report box or rapport.txt in the output
        /// folder.
        /// </summary>
        public enum Modes
        {
            /// <summary>
            /// Single base: results and errors are shown to the user.
            /// </summary>
            One = 0,
            /// <summary>
            /// Folder of bases: results and errors are appended to rapport.txt so the batch
            /// continues.
            /// </summary>
            Multi = 1
        }

        #endregion
    }
}
