/*
 * Converts angles between radians and degrees, grades, or metres, and splits decimal degrees into
 * degrees, minutes and seconds. ToRadian and FromRadian dispatch on EUnites to the pairwise
 * helpers, so radians act as the common unit between any two others. Metres are treated as arc
 * length on a sphere of mean Earth radius, so those conversions are approximate. NA has no case in
 * either switch and throws ArgumentOutOfRangeException.
 */
using System;

namespace BrideLor.CoordinateConverter
{
    public static class UnitConverter
    {
        public enum EUnites
        {
            Radian,
            Degre,
            Grade,
            Metres,
            NA
        }

        /// <summary>
        /// Mean radius used for the metre approximation. 1000 m gives 1000/6371000 ≈ 1.5696e-4 rad.
        /// </summary>
        private static double _rayonMoyenTerre = 6371000.0;

        /// <summary>
        ///     Converti un angle en geodesique Radian
        /// </summary>
        public static double ToRadian(double value, EUnites depart)
        {
            // 100 grades gives π·100/200 = π/2, and 90 degrees gives the same value.
            switch (depart)
            {
                case EUnites.Radian:
                    return value;
                case EUnites.Degre:
                    return Degre2Radian(value);
                case EUnites.Grade:
                    return Grade2Radian(value);
                case EUnites.Metres:
                    return Metre2RadianApprox(value);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        ///     Converti un angle depuis geodesique Radian
        /// </summary>
        public static double FromRadian(double value, EUnites depart)
        {
            switch (depart)
            {
                case EUnites.Radian:
                    return value;
                case EUnites.Degre:
                    return Radian2Degre(value);
                case EUnites.Grade:
                    return Radian2Grade(value);
                case EUnites.Metres:
                    return Radian2MetreApprox(value);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }


        public static double Radian2MetreApprox(double ArgRadian)
        {
            return _rayonMoyenTerre * ArgRadian;
        }

        public static double Metre2RadianApprox(double ArgMetre)
        {
            return ArgMetre / _rayonMoyenTerre;
        }

        public static double Grade2Radian(double ArgGrade)
        {
            return Math.PI * ArgGrade / 200;
        }

        public static double Radian2Grade(double ArgRadian)
        {
            return ArgRadian * 200 / Math.PI;
        }

        public static double Degre2Radian(double ArgDeg)
        {
            return Math.PI * ArgDeg / 180;
        }

        public static double Radian2Degre(double ArgRad)
        {
            return ArgRad * 180 /  Math.PI;
        }

        public static double[] DegreToDegreMinuteSec(double ArgDegre)
        {
            var retour = new double[3];

            // The int casts truncate toward zero. 45.5125 gives 45, then 0.5125·60 = 30.75 gives
            // 30 minutes, then 0.75·60 = 45 seconds, within floating-point rounding. For negative
            // input every part carries the sign: -45.5 gives -45 degrees and -30 minutes.
            retour[0] = (int) ArgDegre;
            double a = 60.0 * (ArgDegre - (int) ArgDegre);
            int b = (int) a;
            retour[1] = b;

            double c = 60.0 * (a - b);
            retour[2] = c;

            return retour;
        }
    }
}
