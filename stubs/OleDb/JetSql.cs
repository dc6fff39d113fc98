// Stand-in for the Jet/ACE OLE DB providers (Access .mdb, Excel; Windows only), over SQLite (Mono.Data.Sqlite):
// rewrites the Jet SQL forms that the project sends into SQLite SQL; everything else goes through unchanged.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    internal static class JetSql
    {
        #region Champs

        // Littéraux '…', chaînes "…" et noms […] : masqués par un jeton \x01n\x02 pendant la réécriture
        private static readonly Regex _litteraux = new Regex(@"'(?:[^']|'')*'|""[^""]*""|\[[^\]]*\]");
        private const string Jeton = @"\x01(\d+)\x02";
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        // Format(date, '…') : Jet range le texte rendu dans une colonne date/heure, d'où la forme stockée, celle
        // qu'écrit Mono.Data.Sqlite pour un DateTime (une heure seule est ce jour-là au 30/12/1899, comme sous Jet)
        private static readonly Dictionary<string, string> _formats = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "'hh:mm:ss'", "1899-12-30 %H:%M:%S" },
            { "'dd/mm/yyyy'", "%Y-%m-%d 00:00:00" }
        };

        #endregion

        /// <summary>
        /// Traduit une instruction Jet ; noms reçoit, dans l'ordre, les paramètres (@nom ou ?) à lier par position.
        /// </summary>
        internal static string Traduire(string sql, OleDbConnection connection, List<string> noms)
        {
            List<string> lits = new List<string>();
            string s = _litteraux.Replace(sql ?? string.Empty, m =>
            {
                lits.Add(m.Value);
                return "\x01" + (lits.Count - 1) + "\x02";
            });
            Func<Group, string> lit = g => lits[int.Parse(g.Value)];

            // [T] IN "fichier" : table d'un autre fichier, attaché sous un alias
            s = Regex.Replace(s, @"(\w+|\x01\d+\x02)\s+IN\s+" + Jeton, m => lit(m.Groups[2])[0] == '"'
                ? connection.Attacher(lit(m.Groups[2]).Trim('"')) + "." + m.Groups[1].Value
                : m.Value, Options);

            // Une table nommée sans IN est une table de la base de la connexion, jamais d'une base attachée
            s = Regex.Replace(s, @"\b(FROM|JOIN|INTO|UPDATE)([\s(]+)(?!SELECT\b)((?>\w+|\x01\d+\x02))(?!\s*\.)", "$1$2main.$3", Options);

            // Excel : [Feuille$] désigne la table [Feuille]
            for (int i = 0; connection.Excel && i < lits.Count; i++)
            {
                lits[i] = lits[i].EndsWith("$]") ? lits[i].Remove(lits[i].Length - 2, 1) : lits[i];
            }

            // #10:00:00# : heure seule, au 30/12/1899 comme sous Jet
            s = Regex.Replace(s, @"#(\d{1,2}:\d\d:\d\d)#", m => "'1899-12-30 " + TimeSpan.Parse(m.Groups[1].Value).ToString(@"hh\:mm\:ss") + "'");

            // Fonctions Jet
            s = Regex.Replace(s, @"\bLen\s*\(", "length(", Options);
            s = Regex.Replace(s, @"\bMid\s*\(", "substr(", Options);
            s = Regex.Replace(s, @"\bLCase\s*\(", "lower(", Options);
            s = Regex.Replace(s, @"\bCStr\s*\(([^()]*)\)", "CAST($1 AS TEXT)", Options);
            s = Regex.Replace(s, @"\bFormat\s*\(([^(),]+),\s*" + Jeton + @"\s*\)", m =>
            {
                string format;
                return _formats.TryGetValue(lit(m.Groups[2]), out format) ? "strftime('" + format + "', " + m.Groups[1].Value + ")" : m.Value;
            }, Options);

            // '0' + Code : concaténation dès qu'un opérande est un littéral chaîne
            s = Regex.Replace(s, @"(" + Jeton + @"\s*)\+|\+(\s*" + Jeton + ")", m =>
                m.Groups[2].Success && lit(m.Groups[2])[0] == '\'' ? m.Groups[1].Value + "||"
                : m.Groups[4].Success && lit(m.Groups[4])[0] == '\'' ? "||" + m.Groups[3].Value
                : m.Value);

            // Paramètres : ? devient @pN ; un même @nom compte une fois
            s = Regex.Replace(s, @"\?|@\w+", m =>
            {
                string nom = m.Value == "?" ? "@p" + noms.Count : m.Value;
                if (!noms.Contains(nom))
                {
                    noms.Add(nom);
                }
                return nom;
            });

            // UPDATE A INNER|LEFT JOIN B ON … SET A.c = B.d [WHERE …]
            Match update = Regex.Match(s, @"^\s*UPDATE\s+(.*?\bJOIN\b.*?)\s+SET\s+(.*)$", Options);
            if (update.Success)
            {
                s = UpdateJointure(update.Groups[1].Value, update.Groups[2].Value);
            }

            return Regex.Replace(s, Jeton, m => lit(m.Groups[1]));
        }

        /// <summary>
        /// La jointure est évaluée une fois dans une sous-requête (avec le rowid de la table mise à jour),
        /// puis UPDATE … FROM : avec LEFT JOIN, une ligne sans correspondance reçoit NULL comme sous Jet ;
        /// avec INNER JOIN, elle n'est pas touchée.
        /// </summary>
        private static string UpdateJointure(string jointure, string suite)
        {
            string table = Regex.Match(jointure, @"^[\s(]*main\.(\w+|\x01\d+\x02)").Groups[1].Value;
            string where = string.Empty;
            List<string> affectations = new List<string>();
            int profondeur = 0, debut = 0;
            foreach (Match m in Regex.Matches(suite, @"[(),]|\bWHERE\b", Options))
            {
                if (m.Value == "(") profondeur++;
                else if (m.Value == ")") profondeur--;
                else if (profondeur == 0)
                {
                    affectations.Add(suite.Substring(debut, m.Index - debut));
                    debut = m.Index + m.Length;
                    if (m.Value != ",")
                    {
                        where = " WHERE " + suite.Substring(debut);
                        debut = -1;
                        break;
                    }
                }
            }
            if (debut >= 0)
            {
                affectations.Add(suite.Substring(debut));
            }

            StringBuilder colonnes = new StringBuilder();
            StringBuilder valeurs = new StringBuilder();
            for (int i = 0; i < affectations.Count; i++)
            {
                int egal = affectations[i].IndexOf('=');
                // SQLite refuse A.c à gauche du SET
                string colonne = Regex.Replace(affectations[i].Substring(0, egal).Trim(), @"^.*\.", string.Empty);
                colonnes.AppendFormat("{0}{1} = jet_q.v{2}", i == 0 ? string.Empty : ", ", colonne, i);
                valeurs.AppendFormat(", {0} AS v{1}", affectations[i].Substring(egal + 1).Trim(), i);
            }
            return string.Format("UPDATE main.{0} SET {1} FROM (SELECT {0}.rowid AS jet_r{2} FROM {3}{4}) AS jet_q WHERE {0}.rowid = jet_q.jet_r",
                table, colonnes, valeurs, jointure, where);
        }
    }
}
