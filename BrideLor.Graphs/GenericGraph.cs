/*
 * Finds routes and connected parts in a graph whose nodes and links sit in two collections.
 * WalkAPath and WalkSubgraph search backward from the target through incoming links and return one
 * node path or every link on a route. GetConnexParts numbers nodes depth-first and keeps, in each
 * node's Hashtable, its visit number (NT) and the lowest number it reaches (NA). Each time the two
 * numbers match, it cuts off a new GenericGraph. These entries and the links' ADT flags are
 * rewritten on every call.
 */
using System;
using System.Collections;

namespace BrideLor.Graphs
{
	public class GenericGraph
	{
		private NodeCollection _nodes;
		private LinkCollection _links;

		public GenericGraph()
		{
			_nodes = new NodeCollection();
			_links = new LinkCollection();
		}

		public LinkCollection Links
		{
			get { return _links; }
		}

		public NodeCollection Nodes
		{
			get { return _nodes; }
		}

		/// <summary>
		/// Returns one route from NodeStart to NodeTo, NodeStart first, or an empty list when none
		/// exists. Nodes are appended as the recursion unwinds, so for A-&gt;B-&gt;C the call (A,
		/// C) yields [A, B, C]. The route is the first one found, not the shortest.
		/// </summary>
		public ArrayList WalkAPath(GenericNode NodeStart, GenericNode NodeTo)
		{
			ArrayList visitedNodes = new ArrayList();
			ArrayList path = new ArrayList();
			WalkAPathRec(NodeStart, NodeTo, visitedNodes, path);
			return path;
		}

		private bool WalkAPathRec(GenericNode NodeStart, GenericNode NodeTo, ArrayList VisitedNodes, ArrayList Path)
		{
			// A node seen before is on a cycle or has already failed.
			if (VisitedNodes.Contains(NodeTo)) return false;
			VisitedNodes.Add(NodeTo);
			if (object.ReferenceEquals(NodeStart, NodeTo))
			{
				Path.Add(NodeStart);
				return true;
			}
			foreach (GenericNode node in NodeTo.FromNodes)
			{
				if (WalkAPathRec(NodeStart, node, VisitedNodes, Path))
				{
					Path.Add(NodeTo);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the links lying on any route from NodeStart to NodeTo, or an empty list. A link
		/// is appended once per route by which its head is reached from NodeTo. With S-&gt;A,
		/// A-&gt;B, A-&gt;C, B-&gt;D and C-&gt;D, the call (S, D) lists S-&gt;A twice.
		/// </summary>
		public ArrayList WalkSubgraph(GenericNode NodeStart, GenericNode NodeTo)
		{
			ArrayList visitedNodes = new ArrayList();
			ArrayList path = new ArrayList();
			WalkSubgraphRec(NodeStart, NodeTo, visitedNodes, path);
			return path;
		}

		private bool WalkSubgraphRec(GenericNode NodeStart, GenericNode NodeTo, ArrayList VisitedNodes, ArrayList Path)
		{
			// VisitedNodes holds the current route only, so a cycle stops while other routes
			// through the same node are still explored.
			if (VisitedNodes.Contains(NodeTo)) return false;
			VisitedNodes.Add(NodeTo);
			bool found = false;
			if (object.ReferenceEquals(NodeStart, NodeTo))
			{
				found = true;
			}
			foreach (GenericLink link in NodeTo.FromLinks)
			{
				if (WalkSubgraphRec(NodeStart, link.FromNode, VisitedNodes, Path))
				{
					Path.Add(link);
					found = true;
				}
			}
			// Because the node is removed on the way out, the work grows with the number of routes
			// rather than the number of nodes.
			VisitedNodes.Remove(NodeTo);
			return found;
		}

		/// <summary>
		/// Only links in SubGraphLinks are followed. With orientedGraph true, a part is a set of
		/// nodes that all reach each other along link direction. With false, links are followed
		/// both ways and parts are connected groups. A node with no usable link forms a part alone.
		/// Parts are listed in the order their heads finish.
		/// </summary>
		public ArrayList GetConnexParts(bool orientedGraph, LinkCollection SubGraphLinks)
		{
			return NumTremeau(orientedGraph, SubGraphLinks);
		}

		private ArrayList NumTremeau(bool orientedGraph, LinkCollection SubGraphLinks)
		{
			int nu = 0;
			int numComp = 0;
			ArrayList composantes = new ArrayList();

			foreach (GenericNode node in Nodes)
			{
				node.Hashtable["NT"] = -1;
				node.Hashtable["NA"] = -1;
				node.Hashtable["SUPPR"] = false;
				node.Hashtable["NCC"] = -1;
				// ADT is reset only on outgoing links that are held in this graph's own Links.
				foreach (GenericLink link in node.ToLinks)
				{
					if (_links.Contains(link))
					{
						link.HashTable["ADT"] = 0;
					}
				}
			}

			foreach (GenericNode node in Nodes)
			{
				if (Convert.ToInt64(node.Hashtable["NT"]) < 0)
				{
					// nu carries over from one walk to the next, so visit numbers stay unique
					// across walks.
					nu = NumTremeauRec(orientedGraph, SubGraphLinks, node, null, nu, ref numComp, composantes);
				}
			}
			return composantes;
		}

		/// <summary>
		/// Returns the last number used, because nu is passed by value. numComp is shared by ref.
		/// pere is the link that led here, or null at a walk's start.
		/// </summary>
		private int NumTremeauRec(bool orientedGraph, LinkCollection SubGraphLinks, GenericNode u, GenericLink pere, int nu, ref int numComp, ArrayList composantesConnexesRes)
		{
			if (Convert.ToInt64(u.Hashtable["NT"]) > -1)
			{
				return nu;
			}
			nu++;
			// The link that first reaches u becomes a tree link. Its ADT is 1 if it was followed
			// along its direction, or -1 if followed backward, which happens only when the graph
			// is not oriented.
			if (pere != null)
			{
				if (object.ReferenceEquals(pere.ToNode, u))
				{
					pere.HashTable["ADT"] = 1;
				}
				else
				{
					pere.HashTable["ADT"] = -1;
				}
			}
			u.Hashtable["NT"] = nu;

			foreach (GenericLink link in u.ToLinks)
			{
				if (SubGraphLinks.Contains(link))
				{
					GenericNode next = link.ToNode;
					if (!(bool)next.Hashtable["SUPPR"])
					{
						nu = NumTremeauRec(orientedGraph, SubGraphLinks, next, link, nu, ref numComp, composantesConnexesRes);
					}
				}
			}

			if (!orientedGraph)
			{
				foreach (GenericLink link in u.FromLinks)
				{
					if (SubGraphLinks.Contains(link))
					{
						GenericNode previous = link.FromNode;
						if (!(bool)previous.Hashtable["SUPPR"])
						{
							nu = NumTremeauRec(orientedGraph, SubGraphLinks, previous, link, nu, ref numComp, composantesConnexesRes);
						}
					}
				}
			}

			// NA is computed after every neighbour has finished, so a tree child's NA is final
			// when read here. Tree links pass on the child's NA; other links pass on the
			// neighbour's NT. Nodes already placed (SUPPR) are skipped so a finished part cannot
			// lower u's NA.
			u.Hashtable["NA"] = u.Hashtable["NT"];

			foreach (GenericLink link in u.ToLinks)
			{
				if (SubGraphLinks.Contains(link))
				{
					GenericNode next = link.ToNode;
					if (!(bool)next.Hashtable["SUPPR"])
					{
						if (Convert.ToInt32(link.HashTable["ADT"]) == 1)
						{
							u.Hashtable["NA"] = Math.Min(Convert.ToInt64(u.Hashtable["NA"]), Convert.ToInt64(next.Hashtable["NA"]));
						}
						else
						{
							u.Hashtable["NA"] = Math.Min(Convert.ToInt64(u.Hashtable["NA"]), Convert.ToInt64(next.Hashtable["NT"]));
						}
					}
				}
			}

			if (!orientedGraph)
			{
				foreach (GenericLink link in u.FromLinks)
				{
					if (SubGraphLinks.Contains(link))
					{
						GenericNode previous = link.FromNode;
						if (!(bool)previous.Hashtable["SUPPR"])
						{
							if (Convert.ToInt32(link.HashTable["ADT"]) == -1)
							{
								u.Hashtable["NA"] = Math.Min(Convert.ToInt64(u.Hashtable["NA"]), Convert.ToInt64(previous.Hashtable["NA"]));
							}
							else
							{
								u.Hashtable["NA"] = Math.Min(Convert.ToInt64(u.Hashtable["NA"]), Convert.ToInt64(previous.Hashtable["NT"]));
							}
						}
					}
				}
			}

			// Example: oriented A->B, B->A, B->C gives NT 1, 2, 3. C ends with NA 3 = NT, so {C}
			// is cut off first. B gets NA min(2, NT of A = 1) = 1. A gets min(1, NA of B) = 1 =
			// NT, so {A, B} follows.
			if (Convert.ToInt64(u.Hashtable["NA"]) == Convert.ToInt64(u.Hashtable["NT"]))
			{
				GenericGraph composante = new GenericGraph();
				numComp = numComp + 1;
				TremeauSupprimer(orientedGraph, SubGraphLinks, u, numComp, composante, composantesConnexesRes);
			}
			return nu;
		}

		/// <summary>
		/// Gathers the head and the nodes reached from it through tree links into Graph, with their
		/// links taken from SubGraphLinks only. The part is added to the result only if every
		/// branch succeeded.
		/// </summary>
		private bool TremeauSupprimer(bool IsOrientedGraph, LinkCollection SubGraphLinks, GenericNode HeadNode, int NumComp, GenericGraph Graph, ArrayList ListeComposantesResult)
		{
			HeadNode.Hashtable["SUPPR"] = true;
			bool ok = true;

			foreach (GenericLink link in HeadNode.ToLinks)
			{
				if (_links.Contains(link))
				{
					GenericNode next = link.ToNode;
					if (!(bool)next.Hashtable["SUPPR"] && Convert.ToInt32(link.HashTable["ADT"]) == 1)
					{
						// With &&, once a branch returns false, the later branches are not
						// entered.
						ok = ok && TremeauSupprimerRec(IsOrientedGraph, SubGraphLinks, next, NumComp, Graph);
					}
				}
			}

			if (!IsOrientedGraph)
			{
				foreach (GenericLink link in HeadNode.FromLinks)
				{
					if (_links.Contains(link))
					{
						GenericNode previous = link.FromNode;
						if (!(bool)previous.Hashtable["SUPPR"] && Convert.ToInt32(link.HashTable["ADT"]) == -1)
						{
							ok = ok && TremeauSupprimerRec(IsOrientedGraph, SubGraphLinks, previous, NumComp, Graph);
						}
					}
				}
			}

			// The head adds links from both directions, while members add only their FromLinks. A
			// link is kept if it is in SubGraphLinks, wherever its other end lies.
			if (ok)
			{
				HeadNode.Hashtable["NCC"] = NumComp;
				Graph.Nodes.Add(HeadNode.Id, HeadNode);
				foreach (GenericLink link in HeadNode.FromLinks)
				{
					try
					{
						if (SubGraphLinks.Contains(link)) Graph.Links.Add(link);
					}
					catch
					{
					}
				}
				foreach (GenericLink link in HeadNode.ToLinks)
				{
					try
					{
						if (SubGraphLinks.Contains(link)) Graph.Links.Add(link);
					}
					catch
					{
					}
				}
				ListeComposantesResult.Add(Graph);
			}
			else
			{
				HeadNode.Hashtable["NCC"] = NumComp;
			}
			return ok;
		}

		/// <summary>
		/// A node whose NT exceeds its NA hangs below the head in the same part. Its tree children
		/// are gathered first, then the node is added with its FromLinks. Any other node is marked
		/// as placed but not added, and false is returned.
		/// </summary>
		private bool TremeauSupprimerRec(bool orientedGraph, LinkCollection SubGraphLinks, GenericNode u, int numComp, GenericGraph graph)
		{
			u.Hashtable["SUPPR"] = true;
			if (Convert.ToInt64(u.Hashtable["NT"]) > Convert.ToInt64(u.Hashtable["NA"]))
			{
				bool ok = true;
				foreach (GenericLink link in u.ToLinks)
				{
					if (_links.Contains(link))
					{
						GenericNode next = link.ToNode;
						if (!(bool)next.Hashtable["SUPPR"] && Convert.ToInt32(link.HashTable["ADT"]) == 1)
						{
							ok = ok && TremeauSupprimerRec(orientedGraph, SubGraphLinks, next, numComp, graph);
						}
					}
				}

				if (!orientedGraph)
				{
					foreach (GenericLink link in u.FromLinks)
					{
						if (_links.Contains(link))
						{
							GenericNode previous = link.FromNode;
							if (!(bool)previous.Hashtable["SUPPR"] && Convert.ToInt32(link.HashTable["ADT"]) == -1)
							{
								ok = ok && TremeauSupprimerRec(orientedGraph, SubGraphLinks, previous, numComp, graph);
							}
						}
					}
				}

				if (ok)
				{
					u.Hashtable["NCC"] = numComp;
					graph.Nodes.Add(u.Id, u);
					foreach (GenericLink link in u.FromLinks)
					{
						if (SubGraphLinks.Contains(link)) graph.Links.Add(link);
					}
				}
				return ok;
			}
			return false;
		}
	}
}
