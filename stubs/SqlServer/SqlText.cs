// Stand-in for Microsoft SQL Server, used only to run the service on this machine: T-SQL text -> PostgreSQL.
using System.Text;
using System.Text.RegularExpressions;

static class SqlText
{
    /// <summary>
    /// The pattern is anchored at the start of a statement and takes only a bare number, so a TOP
    /// in a subquery, or with PERCENT, WITH TIES or a variable, is left unchanged, where SQL Server
    /// accepts all of these.
    /// </summary>
    static readonly Regex Top = new(@"^(\s*select\s+(?:distinct\s+)?)top\s*(?:\(\s*(\d+)\s*\)|(\d+))\s*",
        RegexOptions.IgnoreCase | RegexOptions.Singleline);

    static bool IsWord(char c) => char.IsLetterOrDigit(c) || c is '_' or '@' or '#' or '$';

    /// <summary>Splits a batch into statements at semicolons outside literals and comments, splits a number
    /// glued to a keyword ("5order by" -> "5 order by"), and turns SELECT TOP n ... into SELECT ... LIMIT n.</summary>
    public static List<string> Statements(string sql)
    {
        var list = new List<string>();
        var cur = new StringBuilder();
        int n = sql.Length, i = 0;
        while (i < n)
        {
            char c = sql[i];
            int j = i + 1;
            if (c is '\'' or '"')
            {
                while (j < n && !(sql[j] == c && (j + 1 >= n || sql[j + 1] != c))) j += sql[j] == c ? 2 : 1;
                j = Math.Min(j + 1, n);
            }
            else if (c == '-' && j < n && sql[j] == '-')
            {
                while (j < n && sql[j] != '\n') j++;
            }
            else if (c == '/' && j < n && sql[j] == '*')
            {
                int e = sql.IndexOf("*/", j + 1, StringComparison.Ordinal);
                j = e < 0 ? n : e + 2;
            }
            else if (c == ';')
            {
                list.Add(cur.ToString()); cur.Clear(); i = j; continue;
            }
            else if (char.IsDigit(c))
            {
                while (j < n && char.IsDigit(sql[j])) j++;
                if (j + 1 < n && sql[j] == '.' && char.IsDigit(sql[j + 1])) { j++; while (j < n && char.IsDigit(sql[j])) j++; }
                bool exponent = j + 1 < n && sql[j] is 'e' or 'E' && (char.IsDigit(sql[j + 1]) || sql[j + 1] is '+' or '-');
                cur.Append(sql, i, j - i);
                if (j < n && char.IsLetter(sql[j]) && !exponent && !(sql[j] is 'x' or 'X' && j - i == 1 && c == '0')) cur.Append(' ');
                i = j; continue;
            }
            else if (IsWord(c))
            {
                while (j < n && IsWord(sql[j])) j++;
            }
            cur.Append(sql, i, j - i);
            i = j;
        }
        list.Add(cur.ToString());
        var result = new List<string>();
        foreach (var s in list)
        {
            if (string.IsNullOrWhiteSpace(s)) continue;
            var m = Top.Match(s);
            result.Add(m.Success ? Top.Replace(s, "$1", 1) + "\nLIMIT " + m.Groups[2].Value + m.Groups[3].Value : s);
        }
        return result;
    }
}
