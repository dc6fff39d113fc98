/*
 * Static geodesy routines cover Lambert conic projection both ways, geographic to cartesian
 * conversion and back, a seven-parameter change of system, NTF to RGF93 shifts and a direct
 * Lambert-to-Lambert transfer, each checked by a test method against fixed reference values. The
 * isometric latitude (ALG0001) and its iterative inverse (ALG0002) underlie both projection
 * directions. The normal radius (ALG0021) feeds the projection constants and the cartesian
 * conversion. The datum shifts chain ALG0009, a fixed translation and ALG0012. Angles are in
 * radians throughout, and TestAllAlgo runs the checks in sequence and throws on the first failure.
 */
using System;
using BrideLor.Geometry;

namespace BrideLor.CoordinateConverter
{
    #region IGNAlgo Interface
    internal class IGNAlgo
    {
        #region IGNAlgo membres
        /// <summary>
        /// Static and shared, so changing Epsilon affects every caller that reads it.
        /// </summary>
        private static double _epsilon = Math.Pow( 10, -20 );
        public static double Epsilon
        {
            get { return _epsilon; }
            set { _epsilon = value; }
        }
        #endregion
        #region ALG0001
        /// <summary>
        /// Isometric latitude L = ln(tan(π/4 + φ/2) · ((1 − e·sinφ)/(1 + e·sinφ))^(e/2)). At φ = 0
        /// both factors are 1, so L = 0. L grows without bound as φ approaches π/2, where the
        /// tangent diverges.
        /// </summary>
        public static double ALG0001_CalculLatitudeIsometrique( double phi, double e )
        {
            double tStep0 = Math.Tan( Math.PI / 4 + phi / 2 );
            double tStep1 = ( 1 - e * Math.Sin( phi ) ) / ( 1 + e * Math.Sin( phi ) );
            tStep1 = Math.Pow( tStep1, e / 2 );
            return Math.Log( tStep0 * tStep1 );
        }
        /// <summary>
        /// Reference check to 10^−11 on a sample latitude and eccentricity; testALG0002_1 feeds the
        /// expected value back to the inverse.
        /// </summary>
        public static bool testALG0001()
        {
            double l = ALG0001_CalculLatitudeIsometrique( 0.872664626, 0.08199188998 );
            return Math.Abs( l - 1.00552653649 ) < Math.Pow( 10, -11 );
        }
        #endregion
        #region ALG0021
        /// <summary>
        /// Radius of curvature in the prime vertical, N = a / √(1 − e²·sin²φ). At φ = 0 it equals a
        /// and it grows toward the poles; ALG0019 and ALG0009 both rely on it.
        /// </summary>
        public static double ALG0021_CalculGrandeNormale( double phi, double a, double e )
        {
            return a / Math.Sqrt( 1 - Math.Pow( e * Math.Sin( phi ), 2 ) );
        }
        public static bool testALG0021()
        {
            double n = ALG0021_CalculGrandeNormale( 0.977384381, 6378388.0, 0.08199189 );
            return Math.Abs( n - 6393174.9755 ) < Math.Pow( 10, -4 );
        }
        #endregion
        #region ALG0002

        /// <summary>
        /// Inverts ALG0001 by fixed-point iteration. It starts from the spherical value 2·atan(exp
        /// L) − π/2, then reapplies the eccentricity factor ((1 + e·sinφ)/(1 − e·sinφ))^(e/2) until
        /// two successive values differ by at most epsilon.
        /// </summary>
        public static double ALG0002_CalculLatitude( double L, double e, double epsilon )
        {
            double phi = 2 * Math.Atan( Math.Exp( L ) ) - Math.PI / 2;
            double phi0 = 0;
            // Forces at least one pass: with L = 0 the start value is 0, equal to phi0, and the
            // loop condition alone would skip the correction.
            bool first = true;
            while( Math.Abs( phi - phi0 ) > epsilon || first )
            {
                first = false;
                phi0 = phi;
                double d0 = ( 1 + e * Math.Sin( phi0 ) ) / ( 1 - e * Math.Sin( phi0 ) );
                d0 = Math.Pow( d0, e / 2 );
                double d1 = Math.Exp( L );
                phi = 2 * Math.Atan( d0 * d1 ) - Math.PI / 2;
            }
            return phi;
        }
        public static bool testALG0002_1()
        {
            double p = ALG0002_CalculLatitude( 1.00552653648, 0.08199188998, Math.Pow( 10, -20 ) );
            return Math.Abs( p - 0.872664626 ) < Math.Pow( 10, -11 );
        }
        public static bool testALG0002_2()
        {
            // Negative and small isometric latitudes exercise the iteration south of and near the
            // equator.
            double p = ALG0002_CalculLatitude( -0.3026169006, 0.08199188998, Math.Pow( 10, -11 ) );
            return Math.Abs( p - -0.29999999997 ) < Math.Pow( 10, -11 );
        }
        public static bool testALG0002_3()
        {
            double p = ALG0002_CalculLatitude( 0.2, 0.08199188998, Math.Pow( 10, -11 ) );
            return Math.Abs( p - 0.19998903369 ) < Math.Pow( 10, -11 );
        }
        #endregion

        #region ALG0019
        /// <summary>
        /// Returns, in order, lambdaC, e, n, c, Xs, Ys; ALG0003 takes them as e, n, c, lambdaC, Xs,
        /// Ys and ALG0004 as n, c, e, lambdaC, Xs, Ys.
        /// </summary>
        public static double[] ALG0019_ParametresPLCCTangent( double a, double e, double lambdaZero, double phiZero, double kZero, double XZero, double YZero )
        {
            // n equals sin φ0 because the cone is tangent along the origin parallel.
            double LambdaC = lambdaZero ;
            double n = Math.Sin( phiZero );
            double nk = ALG0021_CalculGrandeNormale( phiZero, a, e );
            // c = k0·N(φ0)/tan φ0 · exp(n·L(φ0)), chosen so that c·exp(−n·L(φ0)) gives back the
            // scaled radius k0·N/tan φ0 of the origin parallel.
            double c = kZero * nk / Math.Tan( phiZero ) * Math.Exp( n * ALG0001_CalculLatitudeIsometrique( phiZero, e ) );
            double Xs = XZero ;
            nk = ALG0021_CalculGrandeNormale( phiZero, a, e );
            // The cone's pole sits that same radius above the origin point, so Ys is Y0 plus the
            // radius.
            double Ys = YZero + kZero * nk / Math.Tan( phiZero ) ;
            double[] outDouble = new double[ 6 ];
            outDouble[ 0 ] = LambdaC;
            outDouble[ 1 ] = e;
            outDouble[ 2 ] = n;
            outDouble[ 3 ] = c;
            outDouble[ 4 ] = Xs;
            outDouble[ 5 ] = Ys;
            return outDouble;
        }
        #endregion


        /// <summary>
        /// Projects longitude and latitude onto the cone. The radius R = c·exp(−n·L) is measured
        /// from the pole (Xs, Ys), and the angle n·(λ − λc) from the central meridian. For λ = λc,
        /// X = Xs and Y = Ys − R, straight below the pole.
        /// </summary>
        public static Point ALG0003_GeographiqueToLambert( 
            double e , 
            double n , 
            double c , 
            double lambdaC ,
            double Xs , 
            double Ys , 
            double lambda , 
            double phi )
        {
            double L = ALG0001_CalculLatitudeIsometrique( phi , e );
            double X = Xs + c * Math.Exp( - n * L ) * Math.Sin( n * ( lambda - lambdaC ) );
            double Y = Ys - c * Math.Exp( - n * L ) * Math.Cos( n * ( lambda - lambdaC ) );
            Point p = new Point( X , Y );
            return p;
        }

        /// <summary>
        /// Inverse of ALG0003: the distance r and angle gamma of the point about the pole give the
        /// longitude and the isometric latitude, then ALG0002 recovers phi. The returned Point
        /// carries longitude in X and latitude in Y.
        /// </summary>
        public static Point ALG0004_LambertToGeographique(
            double X ,
            double Y ,
            double n ,
            double c ,
            double e ,
            double lambdaC ,
            double Xs ,
            double Ys ,
            double epsilon )
        {
            double r = Math.Sqrt( Math.Pow( X - Xs , 2 ) + Math.Pow( Y - Ys , 2 ) );
            // Atan only returns values in (−π/2, π/2), so the sign checks below move lambda by π/n
            // when its sign disagrees with the side of the pole the point lies on.
            double gamma = Math.Atan( ( X - Xs ) / ( Ys - Y ) );
            double lambda = gamma / n;
            if( X - Xs < 0 && lambda > 0 )
            {
                lambda = lambda - ( Math.PI / n );
            }
            else if( X - Xs > 0 && lambda < 0 )
            {
                lambda = lambda + ( Math.PI / n );
            }
            lambda = lambdaC + lambda;
            // Solves r = c·exp(−n·L) for L, so r = c gives L = 0 and thus phi = 0. A point exactly
            // on the pole gives Log(0), making L infinite.
            double L = -( 1 / n ) * Math.Log( r / c );
            double phi = ALG0002_CalculLatitude( L , e , epsilon );
            Point P = new Point( lambda , phi );
            return P;
        }

        public static bool testALG0003()
        {
            double lambda = 0.145512099;
            double phi = 0.872664626;

            //zone 2
            double e = 8.24832568000000E-02;
            double n = 7.60405966000000E-01;
            double c = 1.16037969767000E+07;
            double lambdaC = 4.079234433E-02;
            double Xs = 6.00000000000000E+05;
            double Ys = 5.65761667400000E+06;
            Point P = ALG0003_GeographiqueToLambert( e , n , c , lambdaC , Xs , Ys , lambda , phi );

            return Math.Abs( P.X - 1.0297050818E+06 ) < Math.Pow( 10 , -4 ) && Math.Abs( P.Y - 0.272723851E+06 ) < Math.Pow( 10 , -4 );
        }
        /// <summary>
        /// Feeds in coordinates close to testALG0003's expected output and expects its input angles
        /// back within 10^−11 rad.
        /// </summary>
        public static bool testALG0004()
        {
            double X = 1029705.083;
            double Y = 0.272723849E+06;
            double n = 0.760405966;
            double c = 1.16037969767E+07;
            double e = 8.24832568000000E-02;
            double lambdaC = 4.079234433E-02;
            double Xs = 600000.0;
            double Ys = 5.65761667400000E+06;

            Point P = ALG0004_LambertToGeographique( X , Y , n , c , e , lambdaC , Xs , Ys , Math.Pow( 10 , -11 ) );

            return Math.Abs( P.X - 0.145512099250E+00 ) < Math.Pow( 10 , -11 ) && Math.Abs( P.Y - 0.872664625670E+00 ) < Math.Pow( 10 , -11 );
        }

        #region ALG0009

        /// <summary>
        /// Geographic to geocentric cartesian: x and y scale with (N + he)·cosφ, while z uses N·(1
        /// − e²) + he. With φ = λ = he = 0 the result is (a, 0, 0).
        /// </summary>
        internal static Point3D ALG0009_GeographiqueToXYZ( double lambda , double phi , double he , double a , double e )
        {
            double n = ALG0021_CalculGrandeNormale( phi , a , e );
            double x = ( n + he ) * Math.Cos( phi ) * Math.Cos( lambda );
            double y = ( n + he ) * Math.Cos( phi ) * Math.Sin( lambda );
            double z = ( n * ( 1 - e * e ) + he ) * Math.Sin( phi );
            Point3D p = new Point3D( x , y , z );
            return p;
        }

        public static bool testALG0009()
        {
            double lambda = 0.01745329248;
            double phi = 0.02036217457;
            double he = 100;
            double a = 6378249.200;
            double e = 0.08248325679;
            Point3D p = ALG0009_GeographiqueToXYZ( lambda , phi , he , a , e );
            return Math.Abs( p.X - 6.3760646955E+06 ) < Math.Pow( 10 , -4 ) && Math.Abs( p.Y - ( 111294.623 ) ) < Math.Pow( 10 , -4 ) && Math.Abs( p.Z - ( 128984.725 ) ) < Math.Pow( 10 , -4 );
        }
        #endregion
        #region ALG0012
        /// <summary>
        /// Inverse of ALG0009. Longitude comes from atan(Y/X), and latitude from iterating φ =
        /// atan(p0/an), where p0 = Z/ρ and ρ is the distance from the polar axis. The loop stops
        /// once successive latitudes differ by at most 10^−8, and the height is ρ/cosφ − N(φ).
        /// </summary>
        internal static Point3D ALG0012_XYZToGeographique( double a , double e , double X , double Y , double Z , double epsilon )
        {
            //../geodesie/altitudeEllipsoidaleEtLatitudeGeographique.pdf page 2, ordre 2
            double lambda = Math.Atan( Y / X );
            // ρ = 0, a point on the polar axis, makes p0 infinite, or NaN when Z is also 0.
            double p0 = Z / Math.Sqrt( X * X + Y * Y );
            // The starting estimate uses the full geocentric distance in place of the iterated
            // term.
            double an0 = 1 - a * e * e / Math.Sqrt( X * X + Y * Y + Z * Z );
            double phi = Math.Atan( p0 / an0 );
            double phi0 = 0;
            bool first = true;

            // The time taken by the loop and height step is added to the static LoopingTime, which
            // accumulates over every call.
            DateTime T1 = DateTime.Now;
            while( Math.Abs( phi - phi0 ) > Math.Pow( 10 , -8 ) || first )
            {
                first = false;
                phi0 = phi;
                double an = 1 - a * e * e * Math.Cos( phi0 ) / ( Math.Sqrt( X * X + Y * Y ) * Math.Sqrt( 1 - Math.Pow( e * Math.Sin( phi0 ) , 2 ) ) );
                phi = Math.Atan( p0 / an );
            }
            double he = Math.Sqrt( X * X + Y * Y ) / Math.Cos( phi ) - a / Math.Sqrt( 1 - Math.Pow( e * Math.Sin( phi ) , 2 ) );
            DateTime T2 = DateTime.Now;
            LoopingTime += ( T2 - T1 );
            Point3D p = new Point3D( lambda , phi , he );
            return p;
        }
        public static TimeSpan LoopingTime = new TimeSpan();
        /// <summary>
        /// Round trip of testALG0009's output, expecting its input angles back and a height near
        /// 100 m.
        /// </summary>
        public static bool testALG0012_1()
        {
            Point3D p = ALG0012_XYZToGeographique( 6378249.200 , 0.08248325679 , 6376064.695 , 111294.623 , 128984.725 , Math.Pow( 10 , -20 ) );
            return Math.Abs( p.X - 0.01745329248 ) < Math.Pow( 10 , -11 ) && Math.Abs( p.Y - 0.02036217457 ) < Math.Pow( 10 , -11 ) && Math.Abs( p.Z - 99.9995 ) < Math.Pow( 10 , -4 );
        }
        /// <summary>
        /// A point with Z = 0 must come back with latitude 0.
        /// </summary>
        public static bool testALG0012_2()
        {
            Point3D p = ALG0012_XYZToGeographique( 6378249.200 , 0.08248325679 , 6378232.215 , 18553.578 , 0 , Math.Pow( 10 , -20 ) );
            return Math.Abs( p.X - 0.00290888212 ) < Math.Pow( 10 , -11 ) && Math.Abs( p.Y - 0 ) < Math.Pow( 10 , -11 ) && Math.Abs( p.Z - 10.0001 ) < Math.Pow( 10 , -4 );
        }
        public static bool testALG0012_3()
        {
            Point3D p = ALG0012_XYZToGeographique( 6378249.200 , 0.08248325679 , 6376897.537 , 37099.705 , -202730.907 , Math.Pow( 10 , -20 ) );
            return Math.Abs( p.X - 0.00581776423 ) < Math.Pow( 10 , -11 ) && Math.Abs( p.Y - -0.03199770301 ) < Math.Pow( 10 , -11 ) && Math.Abs( p.Z - 2000.0001 ) < Math.Pow( 10 , -4 );
        }
        #endregion
        #region ALG0013
        /// <summary>
        /// Seven-parameter change of geodetic system applies a translation (tx, ty, tz), a scale 1
        /// + d and small rotations rx, ry, rz. The rotations act as a linearized rotation matrix on
        /// the cartesian point (ux, uy, uz).
        /// </summary>
        internal static Point3D ALG0013_CartesienChangeSystemeGeodesique( double tx , double ty , double tz , double d , double rx , double ry , double rz , double ux , double uy , double uz )
        {
            double x = tx + ux * ( 1 + d ) + uz * ry - uy * rz;
            double y = ty + uy * ( 1 + d ) + ux * rz - uz * rx;
            double z = tz + uz * ( 1 + d ) + uy * rx - ux * ry;
            Point3D p = new Point3D( x , y , z );
            return p;
        }
        public static bool testALG0013()
        {
            // Only rz among the rotations is nonzero here, so x and y mix while z gets just
            // translation and scale.
            Point3D p = ALG0013_CartesienChangeSystemeGeodesique( -69.4 , 18 , 452.2 , -3.21 * Math.Pow( 10 , -6 ) , 0 , 0 , 4.99358E-06 , 4154088.142 , -80626.331 , 4822852.813 );
            double d1 = Math.Abs( p.X - 4154005.8099 );
            double d2 = Math.Abs( p.Y - -80587.3284 );
            double d3 = Math.Abs( p.Z - 4823289.5316 );
            return d1 < Math.Pow( 10 , -4 ) && d2 < Math.Pow( 10 , -4 ) && d3 < Math.Pow( 10 , -4 );
        }
        #endregion

        /// <summary>
        /// Reads a grid file by relative path from the working directory and skips its first five
        /// lines. Each later line is split on spaces; after the first field come lambda, phi, X, Y,
        /// Z and an integer, and a Conversion2D3DNode is created from them without being kept here.
        /// </summary>
        static void GridReader()
        {
            System.IO.FileStream fs = new System.IO.FileStream( "gr3df97a.txt" , System.IO.FileMode.Open , System.IO.FileAccess.Read );
            System.IO.StreamReader sr = new System.IO.StreamReader( fs );
            // Any non-null start value lets the loop enter; ReadLine returning null at end of file
            // ends it.
            string line = "jvj";
            int count = 0;
            while( line != null )
            {
                line = sr.ReadLine();
                count++;
                if( count > 5 && line != null )
                {
                    line = line.Replace( "." , System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator ); // séparateur décimal de la culture courante
                    string[] str = line.Split( new char[] { ' ' } , StringSplitOptions.RemoveEmptyEntries );
                    // Offset that skips the first field of each line.
                    int ind = 1;
                    double lambda = System.Convert.ToDouble( str[ 0 + ind ] );
                    double phi = System.Convert.ToDouble( str[ 1 + ind ] );
                    double X = System.Convert.ToDouble( str[ 2 + ind ] );
                    double Y = System.Convert.ToDouble( str[ 3 + ind ] );
                    double Z = System.Convert.ToDouble( str[ 4 + ind ] );
                    int i = System.Convert.ToInt32( str[ 5 + ind ] );
                    new Conversion2D3DNode( new Point( lambda , phi ) , new Point3D( X , Y , Z ) , i );
                }
            }
        }
        public static bool testALGO_NTG_88()
        {
            // The sample is given in degrees and compared back in degrees with a loose 10^−3
            // degree tolerance.
            Point pArg = new Point( UnitConverter.Degre2Radian( 2.42567186 ) , UnitConverter.Degre2Radian( 48.84451225 ) );
            Point pres = ALG_NTG88_1_GeographiqueNTFToGeographiqueRGF93( pArg );
            double lambda = UnitConverter.Radian2Degre( pres.X );
            double phi = UnitConverter.Radian2Degre( pres.Y );
            double lambda_vrai = 2.42495203;
            double phi_vrai = 48.84444352;

            return Math.Abs( lambda - lambda_vrai ) < Math.Pow( 10, -3 ) && Math.Abs( phi - phi_vrai ) < Math.Pow( 10, -3 );
        }
        /// <summary>
        /// ALG_NTG_88.1
        /// </summary>
        /// <param name="pArg">Point en degre radian en geographique NTF</param>
        /// <returns>Le point en geograghique RGF en degre radian </returns>
        public static Point ALG_NTG88_1_GeographiqueNTFToGeographiqueRGF93( Point pArg )
        {//1 on passe en cartesien en utilisant ALG0009 avec l'ellipsoide de Clarke
            // X is read as longitude and Y as latitude, and the height is taken as 0 on the NTF
            // ellipsoid. The cartesian point is then shifted by (−168, −60, +320) before the
            // return to geographic on RGF93.
            double lambda = pArg.X;
            double phi = pArg.Y;
            //Clarke.  (méridien de Greenwich)
            // valeurs pour l'ellipsoïde du système NTF (clarke Ign) : a2 =6378249.2 e2 = 0,0824832568 
            Point3D coordHc1 = ALG0009_GeographiqueToXYZ( lambda , phi , 0 , Ellipsoide.NTF_a , Ellipsoide.NTF_e );
            //2 on applique les parametres de tranformation a ce point
            Point3D coordHc2 = new Point3D( -168 + coordHc1.X , -60 + coordHc1.Y , 320 + coordHc1.Z );
            //3 on repasse en sphérique grace a ALG0012 avec les paramètres de l'ellipsoide RGF93.
            Point3D coordHg = ALG0012_XYZToGeographique( Ellipsoide.RGF93_a , Ellipsoide.RGF93_e , coordHc2.X , coordHc2.Y , coordHc2.Z , Math.Pow( 10 , -100 ) );
            // Only longitude and latitude are returned; the height ALG0012 computes is dropped.
            return new Point( coordHg.X , coordHg.Y );
        }
        /// <summary>
        /// Reverse of ALG_NTG88_1. It goes from the RGF93 ellipsoid to cartesian at height 0,
        /// applies the opposite translation (+168, +60, −320), then returns to geographic on NTF,
        /// with radians in the result and longitude in X.
        /// </summary>
        public static Point ALG_NTG88_2_GeographiqueRGF93ToGeographiqueNTF( Point Point )
        {//1 on passe en cartesien en utilisant ALG0009 avec l'ellipsoide de RGF93
            double lambda = Point.X;
            double phi = Point.Y;
            Point3D coordHc1 = ALG0009_GeographiqueToXYZ( lambda , phi , 0 , Ellipsoide.RGF93_a , Ellipsoide.RGF93_e );
            //2 on applique les parametres de tranformation a ce point
            Point3D coordHc2 = new Point3D( 168 + coordHc1.X , 60 + coordHc1.Y , -320 + coordHc1.Z );
            // on extrait les coordonnées spatiales du point destination par application des paramètres inverses NTF2RGF.

            //3 on repasse en sphérique grace a ALG0012 avec les paramètres de l'ellipsoide NTF (clarke Ign) : a2 =6378249.2 e2 = 0,0824832568
            Point3D coordHg = ALG0012_XYZToGeographique( Ellipsoide.NTF_a , Ellipsoide.NTF_e , coordHc2.X , coordHc2.Y , coordHc2.Z , Math.Pow( 10 , -100 ) );
            double lam = UnitConverter.Radian2Degre( coordHg.X );
            double phi2 = UnitConverter.Radian2Degre( coordHg.Y );
            UnitConverter.DegreToDegreMinuteSec( lam );
            UnitConverter.DegreToDegreMinuteSec( phi2 );
            return new Point( coordHg.X , coordHg.Y );
        }

        /// <summary>
        /// Projection lambert (angle) vers projection lambert (angle)
        /// </summary>
        public static Point ALG_TSG_1_LambertToLambert( double Xi , double Yi , double ni , double Ci , double Xsi , double Ysi , double nf , double Cf , double Xsf , double Ysf )
        {
            // ri is the distance from the source pole; ri = 0 maps straight onto the target pole,
            // which also keeps Log(0) out of the next step.
            double ri = Math.Sqrt( Math.Pow( Xi - Xsi , 2 ) + Math.Pow( Yi - Ysi , 2 ) );
            if( ri == 0D )
                return new Point( Xsf , Ysf );
            // The source radius gives an isometric latitude shared by both cones, so the target
            // radius rf = Cf·exp(−nf·Li) follows without any geographic step.
            double Li = ( -1 / ni ) * Math.Log( ri / Ci );
            double rf = Cf * Math.Exp( -nf * Li );
            // Scaling the source angle by nf/ni keeps the longitude offset, angle divided by n,
            // the same on both cones.
            double yf = nf / ni * Math.Atan( ( Xsi - Xi ) / ( Yi - Ysi ) );
            double Xf = Xsf + rf * Math.Sin( yf );
            double Yf = Ysf - rf * Math.Cos( yf );
            Point P2 = new Point( Xf , Yf );
            // Atan loses the half-plane, so when Xf − Xsf has the opposite sign to Xi − Xsi the
            // offset is removed. The angle is then shifted by (nf/ni)·π toward the input's side
            // and the offset is reapplied.
            if( ( Xi - Xsi ) * ( Xf - Xsf ) < 0 && Xi - Xsi < 0 )
            {
                P2.X -= rf * Math.Sin( yf );
                P2.Y += rf * Math.Cos( yf );
                yf = yf - ( nf / ni ) * ( Math.PI );
                P2.X += rf * Math.Sin( yf );
                P2.Y -= rf * Math.Cos( yf );
            }
            else if( ( Xi - Xsi ) * ( Xf - Xsf ) < 0 && Xi - Xsi > 0 )
            {
                // Same correction for a point east of the source pole, shifting the angle the
                // other way.
                P2.X -= rf * Math.Sin( yf );
                P2.Y += rf * Math.Cos( yf );
                yf = yf + ( nf / ni ) * ( Math.PI );
                P2.X += rf * Math.Sin( yf );
                P2.Y -= rf * Math.Cos( yf );
            }

            return P2;
        }

        public static bool testALG_TSG_1()
        {
            //zone 1->zone 2 etendue
            //Exemple en projection Lambert Zone 2e='Lambert II étendu'
            double Xi = 750000;
            double Yi = 300000;
            ConeProjection Proj1 = SystemeProjectionConiqueConformeLambert.SysProj_LAMBERT_I.ConeProjection;
            ConeProjection Proj2 = SystemeProjectionConiqueConformeLambert.SysProj_LAMBERT_II_Etendu.ConeProjection;
            Point PY = ( ALG_TSG_1_LambertToLambert( Xi , Yi , Proj1.n , Proj1.c , Proj1.Xs , Proj1.Ys , Proj2.n , Proj2.c , Proj2.Xs , Proj2.Ys ) );

            return ( Math.Abs( PY.X - 0.75028312000E+06 ) < 0.01 && Math.Abs( PY.Y - 2.60036077000E+06 ) < 0.01 );
        }
        /// <summary>
        /// Runs the checks in order; &amp;&amp; skips every later check once one fails. A failure
        /// throws instead of returning false, so any returned value is true.
        /// </summary>
        public static bool TestAllAlgo()
        {
            bool status = true;
            status = status && testALG0001();
            status = status && testALG0002_1();
            status = status && testALG0002_2();
            status = status && testALG0002_3();
            status = status && testALG0003();
            status = status && testALG0004();
            status = status && testALG0009();
            status = status && testALG0012_1();
            status = status && testALG0012_2();
            status = status && testALG0012_3();
            status = status && testALG0013();
            status = status && testALGO_NTG_88();
            status = status && testALG_TSG_1();

            if( !status )
                throw new Exception( Reason.ErreurAlgoIGN );
            else
                return status;
        }




    }

    #endregion
}
