using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System.Data;
using System.Drawing;
using System.ComponentModel;

namespace BrideLor.UI.GroupGridOld
{
    /// <summary>
    /// Une ligne dans la grille Pridevel.
    /// Elle représente un objet de forage ou une classification.
    /// </summary>
    internal class DataSourceRow : CollectionBase
    {
        private object _tag = null; //l'objet pridevel représenté
        private PropertyInfo[] _properties; //les propriétés de l'objet (pour réutilisation)
        private Hashtable _toolTips = new Hashtable();

        /// <summary>
        /// The property list must be stored before Tag is assigned, because the Tag setter reads it
        /// to fill the row.
        /// </summary>
        public DataSourceRow(object tag, PropertyInfo[] properties)
        {
            _properties = properties;
            this.Tag = tag;
        }

        /// <summary>
        /// accès aux valeurs des propriétés de l'objet par index (selon l'ordre des propriétés décrite par le XmlMapper de
        /// la grille) 
        /// </summary>
        public object this[int index]
        {   // accès au dictionnaire
            get { return List[index]; }
            internal set { List[index] = value; }
        }

        /// <summary>
        /// accès aux valeurs des propriétés de l'objet par nom. Attention aux majuscules !
        /// </summary>
        public object this[string PropertyName]
        {   // accès au dictionnaire
            get
            {
                // This looks up the property on the runtime type of the Tag, and throws when Tag
                // is null. It returns null both for an unknown name and for a null value.
                PropertyInfo p = _tag.GetType().GetProperty(PropertyName);
                if (p == null) return null;
                return p.GetValue(_tag, null);
            }
        }


        /// <summary>
        /// Détermine si la propriété doit être montrée dans la grille
        /// </summary>
        private bool getBrowsableAttribute(PropertyInfo propertyInfo)
        {
            // Only a BrowsableAttribute declared on the property itself counts (inherit is false).
            // A property without one is shown.
            object[] attributes = propertyInfo.GetCustomAttributes(typeof(BrowsableAttribute), false);
            if (attributes == null || attributes.Length == 0)
                return true;

            return ((BrowsableAttribute)attributes.GetValue(0)).Browsable;
        }

        /// <summary>
        /// valeur du infotip
        /// </summary>
        public string GetToolTipText(int index)
        {
            // Keys are positions in the row, and only image cells have one. A missing key gives
            // null, which Convert.ToString turns into an empty string.
            return Convert.ToString(_toolTips[index]);
        }

        /// <summary>
        /// Lorsqu'on assigne un objet comme propriété du DataSourceRow, celui-ci se
        /// remplit automatiquement des valeurs des propriétés listées dans XMLMapper.
        /// </summary>
        public object Tag
        {
            get { return this._tag; }
            private set
            {
                this._tag = value;

                // Both collections are cleared together so no tooltip key is left pointing at a
                // position from the previous object.
                this.List.Clear();
                this._toolTips.Clear();

                if (this._tag == null)
                    return;


                // Skipped non-browsable properties shift positions, so an index into this row
                // matches an index into the property list only when nothing was skipped.
                foreach (PropertyInfo pInfo in this._properties)
                {
                    PropertyInfo sourceInfo = pInfo;

                    //si la propriété possède l'attribut Browsable(false) elle ne sera pas montrée
                    if (getBrowsableAttribute(pInfo) == false)
                        continue;

                    //si la propriété n'appartient pas à cet object (ex propriété d'une classe de base)
                    //il faut la chercher à nouveau pour la valeur
                    if (pInfo.DeclaringType != this._tag.GetType())
                    {
                        sourceInfo = this._tag.GetType().GetProperty(pInfo.Name);
                    }

                    // An empty string holds the place of a property the object doesn't have, so
                    // the remaining columns keep their positions.
                    if (sourceInfo == null)
                    {
                        this.List.Add(string.Empty);
                        continue;
                    }

                    object propValue = sourceInfo.GetValue(this._tag, null);

                    //enlever les valeurs numeriques "absurdes"
                    bool isValid = false;
                    // Null, int.MinValue, a NaN float or double and DateTime.MinValue all count as
                    // "no value".
                    if (propValue != null)
                        if (!(propValue is int && (int)propValue == int.MinValue)) //for ints
                            if (!(propValue is float && float.IsNaN((float)propValue))) //for floats
                                if (!(propValue is double && double.IsNaN((double)propValue))) //for doubles
                                    isValid = !(propValue is DateTime && (DateTime)propValue == DateTime.MinValue);

                    //rejetter les valeurs nulles ou absurdes pour la grille
                    if (!isValid)
                    {
                        // Image columns get DBNull instead of an empty string, so they never hold
                        // a string.
                        if (sourceInfo.PropertyType == typeof(Image))
                            propValue = Convert.DBNull;
                        else
                            propValue = "";
                    }

                    // The description property has the image property's name minus its last five
                    // characters, e.g. "EtatImage" gives "Etat". Image property names therefore
                    // need at least five characters.
                    if (propValue is Image)
                    {
                        //cherche une description de l'image dans la propriété de même nom sans son suffixe
                        PropertyInfo pi = this._tag.GetType().GetProperty(pInfo.Name.Substring(0, pInfo.Name.Length - 5));
                        if (pi != null)
                        {
                            // List.Count before the Add below is the index this value is about to
                            // get.
                            this._toolTips[this.List.Count] = Convert.ToString(pi.GetValue(this._tag, null));
                        }
                    }

                    this.List.Add(propValue);
                }
            }
        }
    }
}
