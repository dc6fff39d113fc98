/*
 * Defines the abstract coordinate system type, whose identity is only its ESystemesCoordonnees
 * value: Equals, == and GetHashCode all compare that value, so two instances that carry it are
 * treated as the same system. Static members expose one shared instance per known system. The
 * geographic ones are built here from an ellipsoid and a reference meridian, and the projected
 * ones are read from their projection classes. Items gathers fourteen of these instances on first
 * use, and GetSysteme and GetUnite search that list.
 */
using System;
using System.Collections.Generic;
using BrideLor.CoordinateConverter.Systemes;

namespace BrideLor.CoordinateConverter
{
    #region Classe systeme coordonnee
    /// <summary>
    /// Classe abstraite représentant un système de Coordonnées.
    /// </summary>
    public abstract class SystemeCoordonnees
    {
        private ESystemesCoordonnees _eSystemeCoordonnee;

        public abstract ETypesSystemes TypeSysteme
        {
            get;
        }

        /// <summary>
        /// Each system is one shared static instance, so setting Unite through any reference
        /// changes the unit that every caller sees, including the result of GetUnite.
        /// </summary>
        public UnitConverter.EUnites Unite { get; set; }

        public ESystemesCoordonnees ESystemeCoordonnee { get { return _eSystemeCoordonnee; } }

        public static List<SystemeCoordonnees> Items
        {
            get
            {
                // The list is built on the first read and then reused. INCONNU is not added to it,
                // so GetSysteme cannot reach it through this list.
                if (_items == null)
                {
                    _items = new List<SystemeCoordonnees>();
                    _items.Add(UTM);
                    _items.Add(Mercator);
                    _items.Add(WGS84_Greenwich);
                    _items.Add(WGS84_Paris);
                    _items.Add(NTF_Greenwich);
                    _items.Add(NTF_Paris);
                    _items.Add(RGF93_Greenwich);
                    _items.Add(RGF93_Paris);
                    _items.Add(LAMBERT_I);
                    _items.Add(LAMBERT_II);
                    _items.Add(LAMBERT_II_Etendu);
                    _items.Add(LAMBERT_III);
                    _items.Add(LAMBERT_IV);
                    _items.Add(LAMBERT_93);
                }
                return _items;
            }
        }
        
        static private List<SystemeCoordonnees> _items = null;

        /// <summary>
        /// The value is set only here and has no setter, so an instance's identity, and with it its
        /// equality and hash, never changes. Being internal, new systems can only be defined inside
        /// this assembly, for example by SystemeProjection, which passes its value through.
        /// </summary>
        internal SystemeCoordonnees(ESystemesCoordonnees arg)
        {
            _eSystemeCoordonnee = arg;
        }

        #region Systèmes Géographiques

        /// <summary>
        /// A geographic system pairs an ellipsoid with a prime meridian. For example, NTF_Paris and
        /// NTF_Greenwich share Clarke1880 and differ only in their meridian.
        /// </summary>
        public static SystemeCoordonnees WGS84_Greenwich = new SystemeGeographique(ESystemesCoordonnees.WGS84_Greenwich, Ellipsoide.WGS84,MeridiensDeReference.LAMBDA0_GREENWICH);
        public static SystemeCoordonnees WGS84_Paris = new SystemeGeographique(ESystemesCoordonnees.WGS84_Paris, Ellipsoide.WGS84, MeridiensDeReference.LAMBDA0_PARIS);
        public static SystemeCoordonnees NTF_Paris = new SystemeGeographique(ESystemesCoordonnees.NTF_Paris, Ellipsoide.Clarke1880, MeridiensDeReference.LAMBDA0_PARIS);
        public static SystemeCoordonnees NTF_Greenwich = new SystemeGeographique(ESystemesCoordonnees.NTF_Greenwich, Ellipsoide.Clarke1880, MeridiensDeReference.LAMBDA0_GREENWICH);
        public static SystemeCoordonnees RGF93_Paris = new SystemeGeographique(ESystemesCoordonnees.RGF93_Paris, Ellipsoide.RGF93, MeridiensDeReference.LAMBDA0_PARIS);
        public static SystemeCoordonnees RGF93_Greenwich = new SystemeGeographique(ESystemesCoordonnees.RGF93_Greenwich, Ellipsoide.RGF93, MeridiensDeReference.LAMBDA0_GREENWICH);

        #endregion Systèmes Géographiques

        #region Systèmes de Projection

        /// <summary>
        /// Read from SystemeProjectionConiqueConformeLambert on each access, so the order in which
        /// the two classes are first touched does not matter.
        /// </summary>
        public static SystemeCoordonnees LAMBERT_I { get { return SystemeProjectionConiqueConformeLambert.SysProj_LAMBERT_I; } }
        public static SystemeCoordonnees LAMBERT_II { get { return SystemeProjectionConiqueConformeLambert.SysProj_LAMBERT_II; } }
        public static SystemeCoordonnees LAMBERT_II_Etendu { get { return SystemeProjectionConiqueConformeLambert.SysProj_LAMBERT_II_Etendu; } }
        public static SystemeCoordonnees LAMBERT_III { get { return SystemeProjectionConiqueConformeLambert.SysProj_LAMBERT_III; } }
        public static SystemeCoordonnees LAMBERT_IV { get { return SystemeProjectionConiqueConformeLambert.SysProj_LAMBERT_IV; } }
        /// <summary>
        /// LAMBERT_93, UTM and Mercator are fields, so each is copied once when this class is
        /// initialized. The getters above instead read the projection class again on every access.
        /// </summary>
        public static SystemeCoordonnees LAMBERT_93 = SystemeProjectionConiqueConformeLambert.SysProj_LAMBERT_93;
        public static SystemeCoordonnees INCONNU { get { return SystemeProjectionConiqueConformeLambert.SysProj_INCONNU; } }

        public static SystemeCoordonnees UTM = ProjectionUTM.SysProj_UTM;
        public static SystemeCoordonnees Mercator = ProjectionMercator.SysProj_Mercator;

        #endregion Systèmes de Projection


        #region methodes d'aide

        /// <summary>
        /// obj is cast without a type check, so passing a non-null object of another type throws
        /// InvalidCastException instead of returning false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            return ((SystemeCoordonnees)obj).ESystemeCoordonnee == this.ESystemeCoordonnee;
        }

        public static bool operator ==(SystemeCoordonnees s1, SystemeCoordonnees s2)
        {
            // Casting to Object makes the null checks compare references instead of calling this
            // operator again. Two nulls are equal, one null is unequal, and otherwise Equals
            // compares the enum values.
            return ((Object)s1 == null && (Object)s2 == null) || ((Object)s1 != null && (Object)s2 != null && s1.Equals(s2));
        }

        public static bool operator !=(SystemeCoordonnees s1, SystemeCoordonnees s2)
        {
            return (s1 == s2) == false;
        }

        /// <summary>
        /// Implement methode GetHashCode.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Hashes the enum value that Equals compares, so equal instances hash alike.
            return _eSystemeCoordonnee.GetHashCode();
        }

        /// <summary>
        /// A linear search that returns the first item in Items with the given value, or null when
        /// none matches.
        /// </summary>
        internal static SystemeCoordonnees GetSysteme(ESystemesCoordonnees SystemeCoordonnees)
        {
            foreach (SystemeCoordonnees s in Items)
            {
                if (s.ESystemeCoordonnee == SystemeCoordonnees)
                {
                    return s;
                }
            }
            return null;
        }
        
        public static UnitConverter.EUnites GetUnite(ESystemesCoordonnees systeme)
        {
            // GetSysteme's result is used directly, so a value absent from Items, such as
            // INCONNU's, makes this throw NullReferenceException.
            return GetSysteme(systeme).Unite;
        }

        #endregion methodes d'aide
    }
    #endregion
}
