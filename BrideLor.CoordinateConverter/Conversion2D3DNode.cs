namespace BrideLor.CoordinateConverter
{
    // ---------------------------------------------------------------------
    // Maillage : classe qui correspond à un noeud du maillage
    internal class Conversion2D3DNode
    {
        Geometry.Point LongLat;
        Point3D Pos3d;
        /// <summary>
        /// Index of the node in the source file, with rows of nlong points per longitude column.
        /// </summary>
        int prec;	// num de position du point dans le fichier 0 ... n, n+1, n+2, ... n + nlong -1  ; 2*n + 0, ...   

        // ---------------------------------------------------------------------
        // Constructeur
        public Conversion2D3DNode(Geometry.Point Point, Point3D Point3D, int p)
        {
            Pos3d = Point3D;
            LongLat = Point;
            prec = p;
            // Each new node is added to the shared static list. The lookup below relies on
            // insertion order: sorted by longitude, then by latitude inside each column.
            allPoints.Add(this);
        }

        // ---------------------------------------------------------------------
        // determination des coordonnées 3D avec une méthode basée sur une interpolation bilinéaire dans les 4 coins du maillage
        /// <summary>
        /// Détermine les coordonnées 3D d'un point géographique par interpolation dans le maillage.
        /// </summary>
        /// <param name="lambda"></param>
        /// <param name="phi"></param>
        /// <returns></returns>
        public static Point3D GetXYZFromGrid(double lambda, double phi)
        {
            Conversion2D3DNode C00 = null;	    // coins du carreau obtenu grace au maillage 
            Conversion2D3DNode C01 = null;
            Conversion2D3DNode C10 = null;
            Conversion2D3DNode C11 = null;
            bool trouve = false;

            // Algo du plus proche voisin
            for (int i = 0, n = allPoints.Count; i < n; i++)
            {
                Conversion2D3DNode Locus = (Conversion2D3DNode)allPoints[i];	// ici Locus correspond à un point AM
                // The first node at or past lambda marks the right-hand column. If it is the very
                // first node, there is no left-hand column: lambda lies outside the grid.
                if (Locus.LongLat.X >= lambda)
                {
                    if (i == 0) break;
                    int j = i;
                    // exploration cote 00 / 01
                    C01 = (Conversion2D3DNode)allPoints[j - 1];
                    // Walks back to the highest node strictly below phi in the left column. C00 is
                    // then taken just after it (at or above phi, as C10 in the right column).
                    while (C01.LongLat.Y >= phi)
                    {
                        j--;
                        C01 = (Conversion2D3DNode)allPoints[j];  // parcours jusqu'a ce qu'on soit sur la
                    }

                    C00 = (Conversion2D3DNode)allPoints[j + 1]; // 0 0 = point a gauche
                    C10 = (Conversion2D3DNode)allPoints[i];  // point suivant en longitude
                    // Moves forward in the right column until the latitude reaches phi; C11 is the
                    // node before it.
                    while (C10.LongLat.Y < phi)
                    {
                        i++;
                        C10 = (Conversion2D3DNode)allPoints[i];
                    }
                    C11 = (Conversion2D3DNode)allPoints[i - 1];
                    trouve = true;
                    break;
                }
            }

            if (trouve)
            {
                // p and q are the fractions in [0, 1] inside the cell. Example: lambda halfway
                // between the columns gives p = 0.5, and each corner is weighted (1−p)(1−q), and
                // so on.
                double p = (lambda - C00.LongLat.X) / (C10.LongLat.X - C00.LongLat.X);	// T = x' - x  .... p,q selon X
                double q = (phi - C00.LongLat.Y) / (C01.LongLat.Y - C00.LongLat.Y);		// U = y' - y	... pq selon Y
                double Xfin = ((1 - p) * (1 - q) * C00.Pos3d.X) + ((1 - p) * (q) * C01.Pos3d.X) + ((p) * (1 - q) * C10.Pos3d.X) + (p * q * C11.Pos3d.X);	// P X
                double Yfin = ((1 - p) * (1 - q) * C00.Pos3d.Y) + ((1 - p) * (q) * C01.Pos3d.Y) + ((p) * (1 - q) * C10.Pos3d.Y) + (p * q * C11.Pos3d.Y);   // P Y
                double Zfin = ((1 - p) * (1 - q) * C00.Pos3d.Z) + ((1 - p) * (q) * C01.Pos3d.Z) + ((p) * (1 - q) * C10.Pos3d.Z) + (p * q * C11.Pos3d.Z);   // P Z
                return new Point3D(Xfin, Yfin, Zfin);
            }
            else
            {
                // Returns null when lambda lies beyond every node's longitude, or at or before the
                // first one.
                return null;
            }
        }

        // ---------------------------------------------------------------------
        #region Interface Reperes-Experts

        // Copie des donnes en cache :)

        private static System.Collections.ArrayList allPoints = new System.Collections.ArrayList(0);
        #endregion
    }
}
