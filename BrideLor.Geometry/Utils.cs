namespace BrideLor.Geometry
{
    /// <summary>
    /// Classe fournissant un ensemble d'outils fournit + utilisé dans l'objet BrideLor
    /// </summary>
    public static class Utils 
    {
        /// <summary>
        /// Convertir des coordonnées r_ en coordonées d'affichage l_
        /// </summary>
        public static Point RealToLogic(Point r_point, double r_xMin, double r_yMin, double r_xMax, double r_yMax, double l_xMin, double l_yMin, double l_xMax, double l_yMax)
        {
            double h_real = (r_xMax - r_xMin);
            double xPourcentage = (r_point.X - r_xMin) / h_real;
            double h_logique = l_xMax - l_xMin;
            // Mapping real x 0..100 onto 0..500, X = 20 gives 100.
            double xLogic = l_xMin + xPourcentage * h_logique;
            double yPourcentage = (r_point.Y - r_yMin) / (r_yMax - r_yMin);
            // Y is measured down from l_yMax because screen y grows downward.
            double yLogic = l_yMax - yPourcentage * (l_yMax - l_yMin);
            return new Point(xLogic,  yLogic);
        }
    }
}
