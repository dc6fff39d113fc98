/*
 * A TypeConverter that offers the types of one assembly as a drop-down list and converts between a
 * Type and its full name. The assembly is static and so shared by every instance: it starts as
 * this library's own assembly, and setting AssemblyName tries Assembly.Load with the name, then
 * LoadFrom with the name plus ".dll", then plus ".exe". GetStandardValues lists that assembly's
 * types sorted by full name, and ConvertFrom and ConvertTo resolve names against the same
 * assembly.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace BrideLor.UI.TypeConverters
{
    public class TypeToString : TypeConverter
    {
        [Browsable(true)]
        public static string AssemblyName
        {
            get { return _assemblyName; }
            set
            {
                _assemblyName = value;
                try
                {
                    // When all three loads fail, _assemblyName holds the new name while _assembly
                    // keeps the previously loaded assembly.
                    _assembly = Assembly.Load(_assemblyName);
                }
                catch (Exception ex)
                {
                    try
                    {
                        _assembly = Assembly.LoadFrom(_assemblyName + ".dll");
                    }
                    catch
                    {
                        try
                        {
                            _assembly = Assembly.LoadFrom(_assemblyName + ".exe");
                        }
                        catch
                        {
                            // The message carries the error of the first attempt, Assembly.Load,
                            // not of the two file loads.
                            MessageBox.Show("Impossible de charger l'assembly " + _assemblyName + ". S'il s'agit d'un nouveau projet, essayez de redémarrer Visual Studio. " + Environment.NewLine + ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Until the AssemblyName setter runs, the types come from this library's own assembly.
        /// </summary>
        private static string _assemblyName = typeof(TypeToString).Assembly.GetName().Name;
        /// <summary>
        /// Shared by every instance, so the last AssemblyName set applies to all properties using
        /// this converter.
        /// </summary>
        private static Assembly _assembly = typeof(TypeToString).Assembly;
        public Assembly Assembly
        {
            get { return _assembly; }
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // True makes the property grid show a drop-down; the list is not exclusive, so a typed
            // name is still accepted.
            return true;
        }

        private int compare(Type a, Type b)
        {
            // Type.ToString gives the name with its namespace, so the list is ordered by namespace
            // first.
            return string.Compare(a.ToString(), b.ToString());
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            try
            {
                Assembly assembly = this.Assembly;
                if (assembly != null)
                {
                    List<Type> theTypes = new List<Type>();
                    // GetTypes returns every type of the assembly, nested and non-public ones
                    // included; if one cannot be loaded it throws and the catch below returns an
                    // empty list.
                    foreach (Type type in assembly.GetTypes())
                    {
                        theTypes.Add(type);
                    }
                    theTypes.Sort(compare);

                    return new TypeConverter.StandardValuesCollection(theTypes);
                }
                else
                {
                    MessageBox.Show("L'assembly n'a pu être trouvé");
                    return base.GetStandardValues(context);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception dans FormBase : " + ex.Message);
                // Any failure while listing shows a message box and yields an empty list instead
                // of an exception.
                return new StandardValuesCollection(new List<object>());
            }
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Only a Type or a string can be converted from; the property grid relies on this to
            // accept a typed name.
            if (sourceType == typeof(Type) || sourceType == typeof(string))
                return true;
            return false;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context,
            Type destinationType)
        {
            if (destinationType == typeof(Type) || destinationType == typeof(string))
                return true;
            return false;
        }

        public override object ConvertFrom(ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, object value)
        {
            Assembly assembly = this.Assembly;
            if ((value != null) && (value is string))
            {
                // Returns null when no type of that name is in the assembly.
                return assembly.GetType((string)value);
            }
            else if ((value != null) && (value is Type))
            {
                // A Type becomes its full name, the same form used to look it up again.
                return value.ToString();
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture,
            object value, Type destinationType)
        {
            if ((value != null) && (value is string) && (destinationType == typeof(Type)))
            {
                // Resolves against the assembly chosen through AssemblyName.
                Assembly assembly = this.Assembly;
                return assembly.GetType(value.ToString());
            }
            else if ((value != null) && (value is Type) && (destinationType == typeof(string)))
            {
                return value.ToString();
            }
            // Any other case is left to the base converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
