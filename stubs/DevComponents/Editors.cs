// Stand-in for the DevComponents toolkit (commercial, not served by any registry): DevComponents.Editors
// (InputButtonSettings, eDateTimePickerFormat), plain data holders written from the callers in this repository.
using System;
using System.Drawing;
using DevComponents.DotNetBar;

namespace DevComponents.Editors
{
    public enum eDateTimePickerFormat { Short }

    /// <summary>Réglages d'un bouton d'une zone de saisie ; le contrôle hôte lit Visible.</summary>
    public class InputButtonSettings
    {
        private bool _visible;

        public int DisplayPosition { get; set; }
        public Image Image { get; set; }
        public eShortcut Shortcut { get; set; }
        public string Text { get; set; }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                if (VisibleChanged != null) VisibleChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>Levé quand Visible est affecté, pour que le contrôle hôte montre ou cache son bouton.</summary>
        internal event EventHandler VisibleChanged;
    }
}
