using System;
using System.Collections.Generic;
using System.Text;
using BrideLor.CoordinateConverter.Graphs;
using System.Collections;

namespace BrideLor.CoordinateConverter
{
    /// <summary>
    /// Convertion de coordonnées utilisant un graphe.
    /// </summary>
    internal class OnGraphConverter
    {
        /// <summary>
        /// Created lazily by the getter below, without locking.
        /// </summary>
        private static ConvertGraph _cg = null;
        public static ConvertGraph ConvertGraph
        {
            get
            {
                if (_cg == null)
                {
                    _cg = InitConvertGraph();
                }
                return _cg;
            }
        }

        private static ConvertGraph InitConvertGraph()
        {
            ConvertNode lLambertNode_I = new ConvertNode(SystemeCoordonnees.LAMBERT_I, "lambert I", 1);
            // The number is the node's classId, not its Id (each node gets its own generated Id, which
            // the path cache keys join): a path from one node skips the other nodes of its class.
            ConvertNode lLambertNode_II = new ConvertNode(SystemeCoordonnees.LAMBERT_II, "lambert II", 12);
            ConvertNode lLambertNode_II_Etendu = new ConvertNode(SystemeCoordonnees.LAMBERT_II_Etendu, "lambert II Etendu", 11);
            ConvertNode lLambertNode_III = new ConvertNode(SystemeCoordonnees.LAMBERT_III, "lambert III", 1);
            ConvertNode lLambertNode_IV = new ConvertNode(SystemeCoordonnees.LAMBERT_IV, "lambert IV", 1);
            ConvertNode lLambertNode_93 = new ConvertNode(SystemeCoordonnees.LAMBERT_93, "lambert 93", 5);

            ConvertNode lWGS84Geo_Greenwich = new ConvertNode(SystemeCoordonnees.WGS84_Greenwich, "WGS84 Greenwich", 6);
            ConvertNode lWGS84Geo_Paris = new ConvertNode(SystemeCoordonnees.WGS84_Paris, "WGS84 Paris", 61);
            ConvertNode lRGF93Geo_Greenwich = new ConvertNode(SystemeCoordonnees.RGF93_Greenwich, "RGF93 Greenwich", 7);
            ConvertNode lRGF93Geo_Paris = new ConvertNode(SystemeCoordonnees.RGF93_Paris, "RGF93 Paris", 71);
            ConvertNode lNTFGeo_Paris = new ConvertNode(SystemeCoordonnees.NTF_Paris, "NTF Paris", 8);
            ConvertNode lNTFGeo_Greenwich = new ConvertNode(SystemeCoordonnees.NTF_Greenwich, "NTF Greenwich", 81);

            ConvertNode lutm = new ConvertNode(SystemeCoordonnees.UTM, "UTM", 182);
            ConvertNode lMercator = new ConvertNode(SystemeCoordonnees.Mercator, "Mercator", 183);
            
            BrideLor.CoordinateConverter.Graphs.ConvertGraph cg = new BrideLor.CoordinateConverter.Graphs.ConvertGraph();
            cg.AddNode(lLambertNode_I);
            cg.AddNode(lLambertNode_II);
            cg.AddNode(lLambertNode_II_Etendu);
            cg.AddNode(lLambertNode_III);
            cg.AddNode(lLambertNode_IV);
            cg.AddNode(lLambertNode_93);

            cg.AddNode(lWGS84Geo_Greenwich);
            cg.AddNode(lRGF93Geo_Greenwich);
            cg.AddNode(lNTFGeo_Paris);
            cg.AddNode(lWGS84Geo_Paris);
            cg.AddNode(lRGF93Geo_Paris);
            cg.AddNode(lNTFGeo_Greenwich);

            cg.AddNode(lutm);
            cg.AddNode(lMercator);

            new ConvertLink(lLambertNode_I, lNTFGeo_Paris);
            new ConvertLink(lLambertNode_II, lNTFGeo_Paris);
            new ConvertLink(lLambertNode_III, lNTFGeo_Paris);
            new ConvertLink(lLambertNode_IV, lNTFGeo_Paris);

            new ConvertLink(lLambertNode_II, lLambertNode_II_Etendu);
            new ConvertLink(lLambertNode_II_Etendu, lLambertNode_II);
            new ConvertLink(lLambertNode_I, lLambertNode_II);
            new ConvertLink(lLambertNode_II, lLambertNode_I);
            new ConvertLink(lLambertNode_I, lLambertNode_III);
            new ConvertLink(lLambertNode_I, lLambertNode_IV);
            new ConvertLink(lLambertNode_II, lLambertNode_III);
            new ConvertLink(lLambertNode_II, lLambertNode_IV);
            new ConvertLink(lLambertNode_III, lLambertNode_IV);

            // NTF and RGF93 are joined only by NTF Greenwich to RGF93 Greenwich. The path search
            // follows links both ways, so RGF93 or WGS84 still reach NTF through it.
            new ConvertLink(lNTFGeo_Greenwich, lRGF93Geo_Greenwich);
            new ConvertLink(lRGF93Geo_Greenwich, lLambertNode_93);

            new ConvertLink(lRGF93Geo_Greenwich, lWGS84Geo_Greenwich);
            new ConvertLink(lNTFGeo_Paris, lNTFGeo_Greenwich);
            new ConvertLink(lRGF93Geo_Greenwich, lRGF93Geo_Paris);
            new ConvertLink(lWGS84Geo_Paris, lWGS84Geo_Greenwich);

            // UTM and Mercator are linked both ways, and only with WGS84 Greenwich.
            new ConvertLink(lutm, lWGS84Geo_Greenwich);
            new ConvertLink(lWGS84Geo_Greenwich, lutm);

            new ConvertLink(lMercator, lWGS84Geo_Greenwich);
            new ConvertLink(lWGS84Geo_Greenwich, lMercator);
            
            return cg;
        }

        /// <summary>
        /// Retourne le parcours nécessaire à la transformation d'un système à l'autre
        /// </summary>
        /// <param name="sDepart">Système géographique de départ</param>
        /// <param name="sArrivee">Système géographique d'arrivée</param>
        /// <returns></returns>
        public static List<SystemeCoordonnees> GetConvertPath(SystemeCoordonnees sDepart, SystemeCoordonnees sArrivee)
        {
            //recherche du noeud d'appartenance des systèmes
            if (sDepart.ESystemeCoordonnee == sArrivee.ESystemeCoordonnee)
            {
                return new List<SystemeCoordonnees>();
            }

            ConvertNode nDepart = null;
            ConvertNode nArrivee = null;
            foreach (ConvertNode n in ConvertGraph.Nodes)
            {
                // Clears the visit marks left by an earlier search before Walk runs again. The
                // graph is shared, so concurrent searches interfere with one another.
                n.visited = false;
                if (n.SystemeCoordonnee.ESystemeCoordonnee == sDepart.ESystemeCoordonnee)
                {
                    nDepart = n;
                }
                if (n.SystemeCoordonnee.ESystemeCoordonnee == sArrivee.ESystemeCoordonnee)
                {
                    nArrivee = n;
                }
            }
            
            //Recherche du chemin dans l'arbre
            List<SystemeCoordonnees> path = _paths[nDepart.Id + "-" + nArrivee.Id] as List<SystemeCoordonnees>;
            if (path == null)
            {
                path = new List<SystemeCoordonnees>();
                // Walk fills path. If it finds no route, the list holds only the arrival, and that
                // list is cached and reused for that pair.
                ConvertNode.Walk(nDepart, nArrivee, path);
                _paths[nDepart.Id + "-" + nArrivee.Id] = path;
            }
            else
            {
                path = _paths[nDepart.Id + "-" + nArrivee.Id] as List<SystemeCoordonnees>;
            }
            return path;
        }

        /// <summary>
        /// Retourne le parcours nécessaire à la transformation d'un système à l'autre
        /// </summary>
        /// <param name="eDepart">Système géographique de départ</param>
        /// <param name="eArrivee">Système géographique d'arrivée</param>
        /// <returns></returns>
        public static List<SystemeCoordonnees> GetConvertPath(ESystemesCoordonnees eDepart, ESystemesCoordonnees eArrivee)
        {
            //recherche du noeud d'appartenance des systèmes
            if (eDepart == eArrivee)
            {
                return new List<SystemeCoordonnees>();
            }
            ConvertNode nDepart = null;
            ConvertNode nArrivee = null;
            foreach (ConvertNode n in ConvertGraph.Nodes)
            {
                n.visited = false;
                if (n.SystemeCoordonnee.ESystemeCoordonnee == eDepart)
                {
                    nDepart = n;
                }
                if (n.SystemeCoordonnee.ESystemeCoordonnee == eArrivee)
                {
                    nArrivee = n;
                }
            }

            //Recherche du chemin dans l'arbre
            List<SystemeCoordonnees> path = _paths[nDepart.Id + "-" + nArrivee.Id] as List<SystemeCoordonnees>;
            if (path == null)
            {
                path = new List<SystemeCoordonnees>();
                ConvertNode.Walk(nDepart, nArrivee, path);
                _paths[nDepart.Id + "-" + nArrivee.Id] = path;
            }
            else
            {
                path = _paths[nDepart.Id + "-" + nArrivee.Id] as List<SystemeCoordonnees>;
            }
            return path;
        }

        /// <summary>
        /// Convertie un point suivant un chemin
        /// </summary>
        /// <param name="pArg"></param>
        /// <param name="convertPath"></param>
        /// <returns></returns>
        public static Geometry.Point Convert(Geometry.Point pArg, List<SystemeCoordonnees> convertPath)
        {
            // A null or empty path means nothing to convert, so the point is returned as given.
            if (convertPath == null || convertPath.Count == 0)
            {
                return pArg;
            }
            // The first entry is the start system, so the loop skips it and converts each
            // consecutive pair with ConvertHomogene, e.g. [A, B, C] gives A→B and then B→C.
            SystemeCoordonnees lastSysteme = convertPath[0];
            int indexSysteme = 0;
            foreach (SystemeCoordonnees systemeSuivant in convertPath)
            {
                if (indexSysteme != 0)
                {
                    pArg = Converter.ConvertHomogene(pArg, lastSysteme, systemeSuivant);
                    lastSysteme = systemeSuivant;
                }
                indexSysteme++;
            }
            return pArg;
        }

        /// <summary>
        /// Convertie un point de l'un à l'autre des deux systèmes de coordonnées
        /// </summary>
        /// <param name="pArg"></param>
        /// <param name="sDepart"></param>
        /// <param name="sArrivee"></param>
        /// <returns></returns>
        public static Geometry.Point Convert(Geometry.Point pArg, SystemeCoordonnees sDepart, SystemeCoordonnees sArrivee)
        {
            List<SystemeCoordonnees> path = GetConvertPath(sDepart, sArrivee);
            Geometry.Point P2 = BrideLor.CoordinateConverter.OnGraphConverter.Convert(pArg, path);
            return P2;
        }
        
        /// <summary>
        /// Filled on each first lookup of a pair and never cleared. Hashtable is not safe for
        /// concurrent writes.
        /// </summary>
        static Hashtable _paths = new Hashtable();
    }
}
