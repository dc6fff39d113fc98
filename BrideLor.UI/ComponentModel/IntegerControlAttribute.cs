/*
 * Holds the lower bound, upper bound and default value for an integer property as attribute
 * metadata. The three values are plain stored fields with no checks between them.
 */
using System;

namespace BrideLor.UI.ComponentModel
{
    /// <summary>
    /// Bornes et valeur par défaut d'une propriété entière, appliquées à l'IntegerInputGh lié par
    /// l'IntegerPropertyAttributesManager.
    /// </summary>
    public class IntegerControlAttribute : Attribute
    {
        private int _minValue = int.MinValue;
        public int MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }

        private int _maxValue = int.MaxValue;
        public int MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }

        private int _defaultValue = 0;
        public int DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        /// <summary>
        /// The only constructor sets all three values, so the initializers (int.MinValue,
        /// int.MaxValue, 0) are always overwritten. The public setters can still change them
        /// afterwards as named attribute arguments.
        /// </summary>
        public IntegerControlAttribute(int minValue, int maxValue, int defaultValue)
        {
            _minValue = minValue;
            _maxValue = maxValue;
            _defaultValue = defaultValue;
        }
    }
}
