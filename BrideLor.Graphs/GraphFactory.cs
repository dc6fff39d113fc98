/*
 * Loads a GenericGraph from a semicolon-separated file, from an Access table through Jet OLE DB,
 * or from a SQL Server table. Subclasses create the objects, name the two endpoint columns and map
 * column-to-value Hashtables onto nodes and links. GetFromNode and GetToNode must find each
 * endpoint among the nodes already loaded, so every loader runs two passes. The first pass creates
 * one node per endpoint value. The second creates one link per row and wires it into from.ToLinks,
 * to.FromLinks and the graph's Links.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data;
using System.IO;


namespace BrideLor.Graphs
{
	public abstract class GraphFactory<GraphType,NodeType,LinkType>
	{

		/// <summary>
		/// Default Access file used by OleConnectionString until FilePath is set.
		/// </summary>
		private string _filePath =	
			@"C:\Documents and Settings\user1.SERVER01\Mes documents\importDBF.mdb";
		private string _tableName;
		private string _sqlCatalog;
		/// <summary>
		/// Extra column names read only by MakeGraphFromSQLDB, whose link rows then reach
		/// SetLinkFromHashtable.
		/// </summary>
		private ArrayList _linkFields = new ArrayList();


		protected GraphFactory()
		{
		}


		/// <summary>
		/// These names are placed into the SQL text as they are written; the node queries alias
		/// each one as nod.
		/// </summary>
		public abstract string FromNodeLabel {get;}
		public abstract string ToNodeLabel { get;}

		public abstract GenericNode MakeNodeInstance();
		public abstract GenericGraph MakeGraphInstance();
		public abstract GenericLink MakeLinkInstance() ;

		/// <summary>
		/// For nodes, every loader passes a Hashtable with the single key nod.
		/// </summary>
		protected abstract void SetNodeFromHashtable(GenericNode node,Hashtable  ht);
		protected abstract void SetLinkFromHashtable(GenericLink link, Hashtable ht);
		protected abstract object GetNodeIdentifier(GenericNode n);

		/// <summary>
		/// Must return a node held in nc, because the loaders add the new link to its lists at
		/// once.
		/// </summary>
		protected abstract GenericNode GetFromNode (Hashtable ht, NodeCollection nc);
		protected abstract GenericNode GetToNode(Hashtable ht, NodeCollection nc);

		public string  FilePath
		{
			get {return _filePath;}
			set {_filePath = value;}
		}

		public ArrayList LinkFields { get {return _linkFields;}}



		public string SqlCatalog  
		{
			get {return _sqlCatalog;}
			set {_sqlCatalog = value;}
		}

		public string TableName 
		{
			get {return _tableName;}
			set {_tableName = value;}
		}

		public string OleConnectionString
		{
			get 
			{
				OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder();
				builder.Provider = @"Microsoft.Jet.OLEDB.4.0";
				// A null FilePath gives an empty data source; user and password are left empty.
				builder.DataSource = _filePath ?? "";
				builder["Persist Security Info"] = false;
				builder["User ID"] = "";
				builder["Password"] = "";
				return builder.ConnectionString;
			}
		}

		public string SqlConnectionString 
		{
			get  
			{
				SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(
					@"Data Source=dbserver.example;Asynchronous Processing=true" +
					"; Persist Security Info=True" +
					";User ID=graphuser" +
					";pwd=<password>");
				// Only the catalog varies, and a null SqlCatalog leaves it empty.
				builder.InitialCatalog = SqlCatalog ?? "";
				return builder.ConnectionString;
			}
		}

		/// <summary>
		/// The file is read twice. Its first line holds column labels, and each later line
		/// describes one link, with its start value in field 0 and its end value in field 1. An
		/// empty file makes the first Split throw, because line is then null.
		/// </summary>
		public GenericGraph MakeGraphFromCSV (string csvFilePath)
		{
			GenericGraph graph = MakeGraphInstance();


			// lecture pour les noeuds
			StreamReader sr = new StreamReader(csvFilePath);
			string line = null;
			line = sr.ReadLine () ;
			string[] labels = line.Split(';');
			line = sr.ReadLine();
			object val1,val2;
			GenericNode node1,node2;
			Hashtable ht,ht2;

			while (line!=null)
			{
				string[] vals = line.Split (';');
				val1 = vals[0];
				val2 = vals[1];

				// Each endpoint value is wrapped as nod = value, the same shape the database
				// loaders use; values stay as raw strings.
				node1 = MakeNodeInstance();
				node2 = MakeNodeInstance();
				ht = new Hashtable();
				ht.Add	("nod",val1);
				ht2 = new Hashtable();
				ht2.Add ("nod" ,val2);
				SetNodeFromHashtable (node1,ht);
				SetNodeFromHashtable (node2,ht2);
				// Nodes are keyed by GetNodeIdentifier, as in the other loaders. A repeated value
				// keeps the node created first.
				graph.Nodes.Add(GetNodeIdentifier(node1),node1);
				graph.Nodes .Add(GetNodeIdentifier(node2),node2);
				line = sr.ReadLine();
			}
			sr.Close();


			sr = new StreamReader(csvFilePath);
			line = null;
			line = sr.ReadLine () ;
			labels = line.Split(';');
			line = sr.ReadLine();
			while (line!=null)
			{
				string[] vals = line.Split (';');

				ht = HashtableFromCSVLine(labels,vals);
				GenericLink link = MakeLinkInstance();
				GenericNode from = GetFromNode ( ht, graph.Nodes);
				GenericNode to = GetToNode(ht,graph.Nodes );
				link.FromNode =from;
				link.ToNode = to ;
				// All columns, the endpoint values included, are copied into the link before the
				// subclass maps them.
				foreach ( object k in ht.Keys)
				{
					link.HashTable.Add(k,ht[k]);
				}
				to.FromLinks .Add( link);
				from.ToLinks.Add(link );
				SetLinkFromHashtable(link,ht);
				graph.Links .Add(link);
				line = sr.ReadLine();
			}
			sr.Close();
			return graph;
		}


		/// <summary>
		/// Brackets each dot-separated part, first stripping brackets already there and undoing
		/// their ]] escapes. So dbo.My]Tab and [dbo].[My]]Tab] both become [dbo].[My]]Tab].
		/// </summary>
		private static string QuoteName(string name)
		{
			string[] parts = name.Split('.');
			for (int i = 0; i < parts.Length; i++)
			{
				string p = parts[i];
				if (p.Length > 1 && p.StartsWith("[") && p.EndsWith("]"))
				{
					p = p.Substring(1, p.Length - 2).Replace("]]", "]");
				}
				parts[i] = "[" + p.Replace("]", "]]") + "]";
			}
			return string.Join(".", parts);
		}

		/// <summary>
		/// The i-th value is paired with the i-th label. A repeated label keeps the last value, and
		/// a row with more values than labels throws.
		/// </summary>
		private static Hashtable HashtableFromCSVLine ( string[] labels, string[] vals)
		{
			Hashtable ht = new Hashtable();
			int i=0;
			foreach (object val in vals)
			{	
				ht[labels[i]] = val;
				i++;
			}
			return ht;
		}



		/// <summary>
		/// Database nulls stay as DBNull.Value.
		/// </summary>
		private static Hashtable HashtableFromRow (DataRow dr)
		{
			Hashtable ht = new Hashtable();
			int i=0;
			foreach (object val in dr.ItemArray)
			{	
				ht[dr.Table.Columns[i].ColumnName] = val;
				i++;
			}
			return ht;
		}

		private static Hashtable HashtableFromSqlDataReader(SqlDataReader dr)
		{
			Hashtable ht = new Hashtable();
			for (int i=0;i<dr.FieldCount;i++)
			{
				ht[dr.GetName(i)] = dr[i];
			}

			return ht;
		}







		/// <summary>
		/// Needs FilePath, TableName and both labels. The first query lists each distinct endpoint
		/// value once, sorted, as nod. The second reads every from/to pair. The links built here
		/// carry only their endpoints, because SetLinkFromHashtable is never called.
		/// </summary>
		public GenericGraph MakeGraphFromAccess() 
		{
			GenericGraph graph = MakeGraphInstance();
			OleDbConnection oleDbConn = new OleDbConnection ();
			oleDbConn.ConnectionString = OleConnectionString;
			oleDbConn.Open ();
			string _sql;
			OleDbCommand _dbCommand;
			OleDbDataAdapter _dbDataAdapter;
			DataTable _dataTable;

			_sql = 
				"SELECT distinct nod FROM ( SELECT distinct " + FromNodeLabel +
				" as nod FROM " + QuoteName(TableName) + 
				" UNION SELECT DISTINCT " + ToNodeLabel + 
				" as nod from " + QuoteName(TableName) 
				+ ") ORDER BY nod ";

			_dbCommand = new OleDbCommand(_sql,oleDbConn);
			_dbDataAdapter = new OleDbDataAdapter(_dbCommand);
			_dataTable = new DataTable();
			_dbDataAdapter.Fill(_dataTable);

			foreach (DataRow dr in _dataTable.Rows)
			{
				GenericNode node = MakeNodeInstance();
				Hashtable ht = HashtableFromRow(dr);
				SetNodeFromHashtable(node,ht);
				graph.Nodes.Add(GetNodeIdentifier(node),node);	
			}

			
			_sql =
				"SELECT " + FromNodeLabel + ", " + ToNodeLabel  +
				" FROM " + QuoteName(TableName) + 
				"    ORDER BY "+ FromNodeLabel+ ", " + ToNodeLabel + " ";
			_dbCommand = new OleDbCommand (_sql,oleDbConn);
			_dbDataAdapter = new OleDbDataAdapter(_dbCommand);
			_dataTable = new DataTable();
			_dbDataAdapter.Fill(_dataTable);

			int j = 0;

			foreach (DataRow dr in _dataTable.Rows)
			{
				Hashtable ht = HashtableFromRow(dr);
				j++;
				// Prints progress every 2000 rows against the row count already filled.
				if (j%2000==0) 
				{Console.WriteLine (j + " / " + _dataTable.Rows.Count);}
				GenericNode from = GetFromNode (ht, graph.Nodes);
				GenericNode to = GetToNode(ht,graph.Nodes );
				GenericLink link = MakeLinkInstance();
				link.FromNode = from;
				link.ToNode = to;
				from.ToLinks.Add(link );
				to.FromLinks.Add(link);
				graph.Links .Add(link);
			}
			
			oleDbConn.Close();
			return graph;



		}

		/// <summary>
		/// Stores catalog and tableName on the factory, where they remain for later calls. The
		/// UNION drops repeated node values but does not order them. Links are streamed through a
		/// data reader and also carry the LinkFields columns.
		/// </summary>
		public 	GenericGraph MakeGraphFromSQLDB(string catalog, string tableName) 
		{
			SqlCatalog  = catalog;
			TableName = tableName;

			GenericGraph graph = MakeGraphInstance();
			SqlConnection sqlConn = new SqlConnection ();
			sqlConn.ConnectionString = SqlConnectionString;
			sqlConn.Open ();
			string _sql;
			SqlCommand _dbCommand;
			SqlDataAdapter _dbDataAdapter;
			DataTable  _dataTable;

			_sql = 
				"SELECT " + FromNodeLabel +
				" as nod FROM " + QuoteName(TableName) + 
				" UNION SELECT " + ToNodeLabel + 
				" as nod from " + QuoteName(TableName) +" ";

			_dbCommand = new SqlCommand(_sql,sqlConn);
			_dbDataAdapter = new SqlDataAdapter(_dbCommand);
			_dataTable = new DataTable();
			_dbDataAdapter.Fill(_dataTable);

			foreach (DataRow row in _dataTable.Rows)
			{
				GenericNode node = MakeNodeInstance();
				Hashtable ht = HashtableFromRow(row);
				SetNodeFromHashtable(node,ht);
				graph.Nodes.Add(GetNodeIdentifier (node),node);	
			}



			string _linkLabels =
				" " + FromNodeLabel + ", " + ToNodeLabel + ""; 

			foreach (string label in LinkFields)
			{
				_linkLabels +="," + label ;
			}

			_linkLabels  += " ";
			
			_sql =
				"SELECT " + _linkLabels +
				"  FROM " + QuoteName(TableName) +
				"    ORDER BY "+ FromNodeLabel+ ", " + ToNodeLabel + " ";
			SqlCommand comm = new SqlCommand (_sql,sqlConn);
			SqlDataReader dr = comm.ExecuteReader();
			int j = 0;
			while (dr.Read()) 
			{
				Hashtable ht = HashtableFromSqlDataReader(dr);
				// j counts the links already added, so progress prints before rows 0, 2000, 4000
				// and so on.
				if (j%2000==0) {Console.WriteLine (j );}
				GenericNode from = GetFromNode (ht, graph.Nodes);
				if (from.Id == 116023) 
				{
					from.Hashtable["TEST"] = "OK"; 
				}
				GenericNode to = GetToNode(ht,graph.Nodes );
				if (to.Id == 116023) 
				{
					to.Hashtable["TEST"] = "OK2"; 
				}
				GenericLink link = MakeLinkInstance();
				// Runs before FromNode and ToNode are assigned below.
				SetLinkFromHashtable(link,ht);
				link.FromNode = from;
				link.ToNode = to;
				from.ToLinks.Add(link );
				to.FromLinks.Add(link);
				graph.Links .Add(link);
				j++;
			}
		
			Console.WriteLine (j +"");

			sqlConn.Close();
			return graph;
			
		}
	}

}
