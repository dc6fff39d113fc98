/*
 * Tests the graph library by building small directed graphs in code or loading them from a CSV or
 * SQLite file through a GraphFactory subclass. They check the node and link collections, path
 * search between two nodes, and splitting a graph into connected parts, either ignoring or
 * following link direction. Build creates nodes whose ids equal their array index and links from
 * id pairs. Parts and Ids turn results into short strings for the asserts. Parts sorts ids and
 * parts, so the collection's enumeration order never matters; Ids keeps path order, because that
 * order is what a path test checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BrideLor.Graphs;
using Mono.Data.Sqlite;
using Xunit;

namespace RepriseDonneesQUAVOVIK.Tests
{
    public class GraphsTests
    {
        // The caller's part: nodes are identified by the value of the "nod" column, as a long.
        class Factory : GraphFactory<GenericGraph, GenericNode, GenericLink>
        {
            /// <summary>
            /// "de" and "vers" are the column names that give a link's source and target node; they
            /// match the CSV header and the SQLite table columns used below.
            /// </summary>
            public override string FromNodeLabel { get { return "de"; } }
            public override string ToNodeLabel { get { return "vers"; } }
            public override GenericNode MakeNodeInstance() { return new GenericNode(); }
            public override GenericGraph MakeGraphInstance() { return new GenericGraph(); }
            public override GenericLink MakeLinkInstance() { return new GenericLink(); }
            protected override void SetNodeFromHashtable(GenericNode node, Hashtable ht) { node.Id = Convert.ToInt64(ht["nod"]); }
            /// <summary>
            /// Nothing is copied here, yet the CSV test still finds the "poids" column in the
            /// link's HashTable, so the row reaches the link some other way.
            /// </summary>
            protected override void SetLinkFromHashtable(GenericLink link, Hashtable ht) { }
            /// <summary>
            /// The long Id is the node's key, which is why the loaded-graph tests look nodes up
            /// with 1L and 3L.
            /// </summary>
            protected override object GetNodeIdentifier(GenericNode n) { return n.Id; }
            /// <summary>
            /// Both ends are looked up by converting the row's "de" or "vers" value to long, so the
            /// node collection must already hold a node under that long key.
            /// </summary>
            protected override GenericNode GetFromNode(Hashtable ht, NodeCollection nc) { return nc[Convert.ToInt64(ht[FromNodeLabel])]; }
            protected override GenericNode GetToNode(Hashtable ht, NodeCollection nc) { return nc[Convert.ToInt64(ht[ToNodeLabel])]; }
        }

        // Nodes 1..n (index = id) and the links given as pairs of ids.
        static GenericNode[] Build(GenericGraph g, int n, params int[] links)
        {
            // One extra slot makes each node's index equal its id; slot 0 stays null.
            GenericNode[] nodes = new GenericNode[n + 1];
            // The assignment inside Add keeps the same instance in the array and in the graph,
            // which the Assert.Same checks rely on.
            for (int i = 1; i <= n; i++) g.Nodes.Add(nodes[i] = new GenericNode(i));
            // The ids are read in pairs as from, to: Build(g, 3, 1, 2, 1, 3) gives links 1→2 and
            // 1→3. An odd count would read past the end of the array.
            for (int i = 0; i < links.Length; i += 2) g.Links.Add(new GenericLink(nodes[links[i]], nodes[links[i + 1]]));
            return nodes;
        }

        // "1,2|3": the node ids of each part, sorted.
        static string Parts(ArrayList parts)
        {
            // Each part becomes its sorted ids joined by commas, and the parts are sorted as
            // strings and joined by "|". Nodes 1, 2, 3 and 4, 5 and 6 give "1,2,3|4,5|6" whatever
            // order the parts come back in. With single-digit ids the string sort matches numeric
            // order.
            return string.Join("|", parts.Cast<GenericGraph>()
                .Select(p => string.Join(",", p.Nodes.Select(n => n.Id).OrderBy(i => i)))
                .OrderBy(s => s));
        }

        static string Ids(ArrayList path)
        {
            // Path order is kept, so "1,2,4" means 1 then 2 then 4.
            return string.Join(",", path.Cast<GenericNode>().Select(n => n.Id));
        }

        [Fact]
        public void DirectedGraphIsBuiltFromNodesAndLinks()
        {
            // CapsuleGraph is passed to Build, so it can be used wherever a GenericGraph is
            // expected.
            CapsuleGraph<string, string> g = new CapsuleGraph<string, string>();
            GenericNode[] n = Build(g, 3, 1, 2, 1, 3);
            Assert.Equal(3, g.Nodes.Count);
            Assert.Equal(2, g.Links.Count);
            // The int indexer returns the very node built with id 2.
            Assert.Same(n[2], g.Nodes[2]);
            // ToLinks[0] is the link 1→2, the first link added from node 1.
            Assert.True(g.Nodes.Contains(n[1]) && g.Links.Contains(n[1].ToLinks[0]));
            // ToNodes lists targets in the order their links were added.
            Assert.Equal(new[] { n[2], n[3] }, n[1].ToNodes.Cast<GenericNode>());
            Assert.Equal(new[] { n[1] }, n[2].FromNodes.Cast<GenericNode>());
            // Node 1 has no incoming link and node 2 no outgoing link, which is what IsRoot and
            // IsLeaf report here.
            Assert.True(n[1].IsRoot && !n[1].IsLeaf && n[2].IsLeaf && n[1].HasInToNodes(n[2]) && n[2].HasInFromNodes(n[1]));
            GenericNode[] copie = new GenericNode[4];
            // Copying from offset 1 leaves copie[0] null. Nodes come out in an unasserted order,
            // hence the OrderBy.
            g.Nodes.CopyTo(copie, 1);
            Assert.Equal(new[] { 1L, 2, 3 }, copie.Skip(1).Select(x => x.Id).OrderBy(i => i));
            GenericLink[] liens = new GenericLink[3];
            g.Links.CopyTo(liens, 1);
            Assert.Null(liens[0]);
            // Both sides hold the two links of node 1 and are compared after sorting by LinkId,
            // since the collection's order is not asserted.
            Assert.Equal(n[1].ToLinks.OrderBy(l => l.LinkId), liens.Skip(1).OrderBy(l => l.LinkId));
            Assert.True(g.Nodes.Remove(n[3]));
            // Removing the node also drops its key 3, its Id.
            Assert.False(g.Nodes.ContainsKey(3));
            Assert.Equal(2, g.Nodes.Count);
            // A second Remove of the same node returns false rather than throwing.
            Assert.False(g.Nodes.Contains(n[3]) || g.Nodes.Remove(n[3]));
            // Removed under the key it was added with.
            g.Nodes.Add("trois", n[3]);
            Assert.True(g.Nodes.Remove(n[3]) && !g.Nodes.ContainsKey("trois"));
            // ToLinks[1] is 1→3, the second link added from node 1.
            GenericLink l13 = n[1].ToLinks[1];
            Assert.True(g.Links.Remove(l13));
            Assert.False(g.Links.Contains(l13) || g.Links.Remove(l13));
            g.Links.Add("1-3", l13);
            // Remove finds the link under the "1-3" key too; only 1→2 is left.
            Assert.True(g.Links.Remove(l13) && g.Links.Count == 1);
            g.Links.Clear();
            Assert.False(g.Links.Count > 0 || g.Links.Contains(n[1].ToLinks[0]));
        }

        [Fact]
        public void OnePathOrAllPathsBetweenTwoNodes()
        {
            GenericGraph g = new GenericGraph();
            // Two routes lead from 1 to 4: 1→2→4 and 1→3→4. Node 5 has no link.
            GenericNode[] n = Build(g, 5, 1, 2, 2, 4, 1, 3, 3, 4);
            // The route through 2 is expected; its links were added before those through 3.
            Assert.Equal("1,2,4", Ids(g.WalkAPath(n[1], n[4])));
            // Links are one-way, so nothing leads from 4 back to 1 and the result is empty.
            Assert.Empty(g.WalkAPath(n[4], n[1]));
            ArrayList links = g.WalkSubgraph(n[1], n[4]);
            // WalkSubgraph gathers the links of every route, so both routes' four links appear,
            // and the Distinct count shows none twice.
            Assert.Equal(4, links.Count);
            Assert.Equal(4, links.Cast<GenericLink>().Distinct().Count());
            Assert.Empty(g.WalkSubgraph(n[5], n[4]));
        }

        [Fact]
        public void GraphSplitsIntoConnectedParts()
        {
            GenericGraph g = new GenericGraph();
            // The links are 1→2, 3→2 and 4→5, and node 6 is isolated.
            Build(g, 6, 1, 2, 3, 2, 4, 5);
            ArrayList parts = g.GetConnexParts(false, g.Links);
            // With direction ignored, 3→2 still joins 3 to the first part, and isolated 6 forms a
            // part alone.
            Assert.Equal("1,2,3|4,5|6", Parts(parts));
            // All three links reach some part.
            Assert.Equal(3, parts.Cast<GenericGraph>().Sum(p => p.Links.Count));
        }

        // Only the links handed in are followed, and every node of a part is keyed by its Id.
        [Fact]
        public void PartsFollowTheSubGraphLinksAndKeyNodesById()
        {
            GenericGraph g = new GenericGraph();
            // Triangle 1→2→3→1, then 3→4, 4→5 and 1→5 tie 4 and 5 to it, and 6⇄7 is a separate
            // pair.
            GenericNode[] n = Build(g, 7, 1, 2, 2, 3, 3, 1, 3, 4, 4, 5, 1, 5, 6, 7, 7, 6);
            LinkCollection sousGraphe = new LinkCollection();
            foreach (GenericLink l in g.Links)
                if (l != n[3].ToLinks[1] && l != n[1].ToLinks[1]) sousGraphe.Add(l);
            ArrayList parts = g.GetConnexParts(false, sousGraphe);
            // Without those two links, 4, 5 splits off from 1, 2, 3.
            Assert.Equal("1,2,3|4,5|6,7", Parts(parts));
            // Looking each node up by its long Id in its part returns that same node.
            Assert.All(parts.Cast<GenericGraph>(), p => Assert.All(p.Nodes, x => Assert.Same(x, p.Nodes[x.Id])));
            Assert.All(parts.Cast<GenericGraph>(), p => Assert.All(p.Links, l => Assert.True(sousGraphe.Contains(l))));
            // With every link, 3→4 and 1→5 merge 4 and 5 into the triangle's part.
            Assert.Equal("1,2,3,4,5|6,7", Parts(g.GetConnexParts(false, g.Links)));
        }

        [Fact]
        public void OrientedPartsSplitDeadEndsFromCycles()
        {
            GenericGraph g = new GenericGraph();
            // Links 1⇄2, 2→3 and 3⇄4.
            Build(g, 4, 1, 2, 2, 1, 2, 3, 3, 4, 4, 3);
            // With direction followed, 2→3 has no return link, so it does not merge the two mutual
            // pairs.
            Assert.Equal("1,2|3,4", Parts(g.GetConnexParts(true, g.Links)));
        }

        [Fact]
        public void GraphIsLoadedFromCsvThroughAFactory()
        {
            string csv = Path.GetTempFileName();
            // Semicolon-separated, with a header row naming the two endpoint columns and an extra
            // "poids" column.
            File.WriteAllText(csv, "de;vers;poids\n1;2;5\n2;3;7\n1;3;9\n");
            GenericGraph g = new Factory().MakeGraphFromCSV(csv);
            // The write succeeds only if the file can still be opened for writing after the
            // import.
            File.WriteAllText(csv, "");   // the import has closed the file
            File.Delete(csv);
            Assert.Equal(3, g.Nodes.Count);
            Assert.Equal(3, g.Links.Count);
            GenericNode n1 = g.Nodes[1L], n3 = g.Nodes[3L];
            // Node 1's targets follow row order: 2 from the first row, 3 from the third.
            Assert.Equal(new long[] { 2, 3 }, n1.ToNodes.Cast<GenericNode>().Select(x => x.Id));
            // Values stay the strings read from the file, so the weight is "5", not 5.
            Assert.Equal("5", n1.ToLinks[0].HashTable["poids"]);
            // Both 1→3 and 1→2→3 lead from 1 to 3, giving all three links.
            Assert.Equal(3, g.WalkSubgraph(n1, n3).Count);
        }

        [Fact]
        public void GraphIsLoadedFromAccessThroughAFactory()
        {
            // The Access stand-in reads an SQLite file.
            string mdb = Path.GetTempFileName();
            // The using block closes the SQLite connection before the factory opens the same file.
            using (SqliteConnection c = new SqliteConnection("Data Source=" + mdb))
            {
                c.Open();
                SqliteCommand cmd = c.CreateCommand();
                // The table has only the two endpoint columns and the same three links as the CSV
                // test.
                cmd.CommandText = "CREATE TABLE troncons (de INTEGER, vers INTEGER); INSERT INTO troncons VALUES (1,2),(2,3),(1,3);";
                cmd.ExecuteNonQuery();
            }
            // FilePath and TableName are set before MakeGraphFromAccess, which reads the table
            // named TableName from the file named FilePath.
            GenericGraph g = new Factory { FilePath = mdb, TableName = "troncons" }.MakeGraphFromAccess();
            File.Delete(mdb);
            Assert.Equal(3, g.Nodes.Count);
            Assert.Equal(3, g.Links.Count);
            GenericNode n1 = g.Nodes[1L], n3 = g.Nodes[3L];
            Assert.Equal(new long[] { 2, 3 }, n1.ToNodes.Cast<GenericNode>().Select(x => x.Id));
            Assert.Equal(3, g.WalkSubgraph(n1, n3).Count);
        }

        // Fault 3: a cycle met during the search must not recurse forever.
        [Fact]
        public void PathSearchesStopOnCycles()
        {
            GenericGraph g = new GenericGraph();
            // Links 2→3, 3→2 (a cycle) and 1→2. Node 4 is isolated.
            GenericNode[] n = Build(g, 4, 2, 3, 3, 2, 1, 2);
            // The search reaches 3 through 2 and ends there.
            Assert.Equal("1,2,3", Ids(g.WalkAPath(n[1], n[3])));
            // Only 1→2 and 2→3 are counted; 3→2 leads back into nodes already on the route.
            Assert.Equal(2, g.WalkSubgraph(n[1], n[3]).Count);
            // From isolated 4 there is no link to follow, so both searches come back empty.
            Assert.Empty(g.WalkAPath(n[4], n[3]));
            Assert.Empty(g.WalkSubgraph(n[4], n[3]));
        }

        // Fault 4: in a chain each node is its own oriented part, whichever end the search meets
        // first (two chains running opposite ways).
        [Fact]
        public void OrientedChainGivesOnePartPerNode()
        {
            GenericGraph g = new GenericGraph();
            // Two chains, 1→2→3 and 6→5→4. The second chain is built in reverse, so a search
            // starting from the low ids meets its far end first.
            Build(g, 6, 1, 2, 2, 3, 6, 5, 5, 4);
            // With no link followed back, no two nodes share an oriented part.
            Assert.Equal("1|2|3|4|5|6", Parts(g.GetConnexParts(true, g.Links)));
        }
    }
}
