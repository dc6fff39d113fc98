/*
 * Node of a conversion graph between coordinate systems, with a static search that builds the
 * chain of systems from one node to another. Walk first looks up a shared cache and otherwise runs
 * walkRec, a depth-first search that starts at the arrival node and moves toward the departure. It
 * follows incoming links first, then outgoing ones, and marks nodes through the public visited
 * field. Results are cached per node pair in a static table shared by every node.
 */
using System.Collections.Generic;
using BrideLor.Graphs;

namespace BrideLor.CoordinateConverter.Graphs
{
    internal class ConvertNode : CapsuleNode<ConvertLink>
    {
        private static System.Collections.Hashtable _pathCache = new System.Collections.Hashtable();
        public bool visited;
        public SystemeCoordonnees SystemeCoordonnee;
        private readonly string name;
        public int classId;

        public ConvertNode(SystemeCoordonnees s, string name, int classId)
        {
            SystemeCoordonnee = s;
            this.name = name;
            this.classId = classId;
        }

        public override string ToString()
        {
            return SystemeCoordonnee.ESystemeCoordonnee + " " + Id + " " + classId;
        }

        /// <summary>
        /// Fills path from n1 to n2, departure first, and always returns true. If no path exists, the
        /// only entry added is n2.
        /// </summary>
        public static bool Walk(ConvertNode n1, ConvertNode n2, List<SystemeCoordonnees> path)
        {
            // The cache key combines both ids: from id 3 to id 7 gives 3 + 1000·7 = 7003. A hit
            // appends the cached systems to path.
            if (_pathCache[n1.Id + 1000L * n2.Id] != null)
            {
                path.AddRange(_pathCache[n1.Id + 1000L * n2.Id] as List<SystemeCoordonnees>);
                return true;
            }
            // walkRec adds n1 first, then each intermediate node as the recursion unwinds toward
            // n2. Adding n2 afterwards completes the chain in departure-to-arrival order.
            walkRec(n1, n2, path);
            path.Add(n2.SystemeCoordonnee);
            _pathCache[n1.Id + 1000L * n2.Id] = path;
            return true;
        }

        private static bool walkRec(ConvertNode n1, ConvertNode n2, List<SystemeCoordonnees> path)
        {
            ConvertLink convertLink;
            // The search only ever sets visited to true, so a node reached here stays marked after
            // the call.
            n2.visited = true;


            foreach (var link in n2.FromLinks) //sens arrivee--depart
            {
                convertLink = link as ConvertLink;

                var nn = (ConvertNode) convertLink.FromNode;
                if (!nn.visited)
                {
                    // A node sharing the departure's classId is marked and never expanded. The
                    // chain therefore reaches no other node of that class before arriving at n1
                    // itself.
                    if (nn.classId == n1.classId && nn != n1)
                    {
                        nn.visited = true;
                    }
                    else
                    {
                        if (nn == n1)
                        {
                            path.Add(nn.SystemeCoordonnee);
                            return true;
                        }
                        nn.visited = true;
                        if (walkRec(n1, nn, path))
                        {
                            path.Add(nn.SystemeCoordonnee);
                            return true;
                        }
                    }
                }
            }

            // Outgoing links are also followed, so the graph is searched in both directions. Here
            // the class check runs before the visited test, with the same effect as in the loop
            // above.
            foreach (var link in n2.ToLinks) //sens arrivee--depart
            {
                convertLink = link as ConvertLink;

                var nn = (ConvertNode) convertLink.ToNode;
                if (nn.classId == n1.classId && nn != n1)
                {
                    nn.visited = true;
                }
                else if (!nn.visited)
                {
                    if (nn == n1)
                    {
                        path.Add(nn.SystemeCoordonnee);
                        return true;
                    }
                    nn.visited = true;
                    if (walkRec(n1, nn, path))
                    {
                        path.Add(nn.SystemeCoordonnee);
                        return true;
                    }
                }
            }


            // Reached when neither link list leads to n1, so the caller adds nothing for this
            // branch.
            return false;
        }
    }
}
