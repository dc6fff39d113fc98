using System;

namespace BrideLor.UI.ComponentModel
{
    /// <summary>
    /// Describes the allowed range, default and display format of a double property. Defaults are
    /// the full double range, 0 and an empty format.
    /// </summary>
    public class DoubleControlAttribute : Attribute
    {
        /// <summary>
        /// Valeur minimale acceptable pour la propriété
        /// </summary>
        private double _minValue = double.MinValue;

        public double MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }

        /// <summary>
        /// Valeur maximale acceptable pour la propriété
        /// </summary>
        private double _maxValue = double.MaxValue;
        public double MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }

        /// <summary>
        /// Valeur par défaut de la propriété
        /// </summary>
        private double _defaultValue = 0;
        public double DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        /// <summary>
        /// Format d'affichage de la valeur de la propriété
        /// </summary>
        private string _displayFormat = "";
        public string DisplayFormat
        {
            get { return _displayFormat; }
            set { _displayFormat = value; }
        }

        /// <summary>
        /// Sets the range and default; DisplayFormat keeps its empty default unless set afterwards.
        /// </summary>
        public DoubleControlAttribute(double minValue, double maxValue, double defaultValue)
        {
            _minValue = minValue;
            _maxValue = maxValue;
            _defaultValue = defaultValue;
        }
    }
}
