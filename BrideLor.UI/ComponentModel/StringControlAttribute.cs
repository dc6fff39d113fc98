/*
 * Attribute that stores a minimum length, a maximum length and a default string for a string
 * value; it only holds these values and applies none of them itself.
 */
using System;

namespace BrideLor.UI.ComponentModel
{
    public class StringControlAttribute : Attribute
    {
        /// <summary>
        /// The single constructor overwrites all three initializers, so these starting values never
        /// reach an instance.
        /// </summary>
        private int _maxLength = Int32.MaxValue;
        private int _minLength = 0;
        private string _defaultValue = string.Empty;

        public StringControlAttribute(int minLength, int maxLength, string defaultValue)
        {
            _maxLength = maxLength;
            _minLength = minLength;
            _defaultValue = defaultValue;
        }

        public int MaxLength
        {
            get { return _maxLength; }
            set { _maxLength = value; }
        }

        public int MinLength
        {
            get { return _minLength; }
            set { _minLength = value; }
        }

        public string DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }
    }
}
