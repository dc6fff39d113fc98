using System;
using System.Windows.Forms;

namespace BrideLor.UI.SplitterGh
{
    /// <summary>
    /// Classe de sérialisation du paramètres du SplitterGh
    /// </summary>
    public class SplitterGhConfig
    {
        #region "Attributs"
        /// <summary>
        /// Defaults give a collapsed splitter at position 0 when no saved settings exist.
        /// </summary>
        private bool _expanded = false;
        private Int32 _position = 0;
        #endregion

        #region "Propriétés"
        /// <summary>
        /// Get/Set the status of the splitter (expanded or not)
        /// </summary>
        public bool Expanded
        {
            // Public read/write properties so a serializer can save and reload them.
            get { return _expanded; }
            set { _expanded = value; }
        }

        /// <summary>
        /// Get/Set the position of the splitter
        /// </summary>
        public int Position
        {
            get { return _position; }
            set { _position = value; }
        }
        #endregion
    }
}
