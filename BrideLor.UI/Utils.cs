/*
 * Holds process-wide static settings for the UI library: an application title, a configuration
 * directory that falls back to the user's application data path, and a design-mode check that can
 * be forced off.
 */
using System.Diagnostics;
using System.Windows.Forms;

namespace BrideLor.UI
{
    public static class Utils
    {
        #region "variables"
        /// <summary>
        /// This is the default title until ApplicationName is assigned.
        /// </summary>
        private static string _applicationName = "Application";
        private static string _applicationConfigDirectory;
        /// <summary>
        /// False by default, so DesignMode relies on the process name unless this is set.
        /// </summary>
        private static bool _forceExecMode;
        #endregion
        
        #region "Propriétés"
        ///<summary>
        /// GetApplicationConfigDirectory
        /// </summary>
        public static string ApplicationConfigDirectory
        {
            get
            {
                //Return directory config
                if (string.IsNullOrEmpty(_applicationConfigDirectory))
                {
                    // Null and empty both fall back here, so assigning an empty string restores
                    // the default path.
                    return Application.UserAppDataPath;
                }
                else
                return _applicationConfigDirectory;
            }
            set
            {
                _applicationConfigDirectory = value;
            }
        }

        /// <summary>
        /// Permet de forcer le mode exécution (utile pour para-mètrer svc
        /// </summary>
        public static bool ForceExecMode
        {
            get { return _forceExecMode; }
            set { _forceExecMode = value; }
        }

        /// <summary>
        /// On peut passer à true/false manuellement
        /// </summary>
        public static bool DesignMode
        {
            get
            {
                // ForceExecMode is checked first, so it wins even inside the designer process.
                if (ForceExecMode)
                {
                    return false;
                }
                else if ((Process.GetCurrentProcess().ProcessName == "devenv"))
                {
                    // Design mode is reported only when running inside the Visual Studio process,
                    // devenv.
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Permet de spécifier le titre de l'application
        /// </summary>
        public static string ApplicationName
        {
            get { return _applicationName; }
            set{_applicationName = value;}
        }
        #endregion
    }

}
