// Stand-in for SQL Server: rewrites the T-SQL the project writes by hand into PostgreSQL on its
// way to the server. The project's SQL text itself is never edited.
using System;
using System.Collections.Generic;
using System.Text;

namespace Forks.EnterpriseServices.DomainObjects2
{
    /// <summary>
    /// Turns T-SQL into PostgreSQL with SQL Server's meaning, leaving PostgreSQL text (what the DQuery
    /// renderer emits) as it is. One tokenizer pass respects strings, quoted names and comments; the
    /// rewrites then work on the tokens. What can be a PostgreSQL function or operator (isnull,
    /// getdate, day/month/year, datediff/dateadd/datepart, string +, sysobjects…) is left to the
    /// compat script (SqlCompat); this only changes what PostgreSQL cannot parse or would read
    /// differently:
    /// [names] and dbo. → plain (case-folded) names; N'…' → '…'; CONVERT(type, x[, style]) and
    /// CAST(x AS type) with SQL Server type names and default lengths; date-part words → quoted;
    /// @@DATEFIRST → 7; SELECT TOP n → LIMIT n; SET IDENTITY_INSERT → identity re-sync; a batch of
    /// statements without ';' → separated.
    /// </summary>
    public static class SqlRewriter
    {
        public static string Rewrite(string sql)
        {
            if (string.IsNullOrEmpty(sql)) return sql;
            return new Run(Lex(sql)).All();
        }

        private enum K { Space, Comment, Word, Str, QIdent, Num, Op, LP, RP, Comma, Dot, Semi }

        private struct Tok
        {
            public K Kind; public string Text;
            public Tok(K kind, string text) { Kind = kind; Text = text; }
        }

        // ---------------------------------------------------------------- tokenizer

        private static bool IdStart(char c) { return char.IsLetter(c) || c == '_'; }
        private static bool IdChar(char c) { return char.IsLetterOrDigit(c) || c == '_' || c == '$'; }

        private static List<Tok> Lex(string s)
        {
            var list = new List<Tok>();
            int i = 0, n = s.Length;
            Func<int, char> at = p => p < n ? s[p] : '\0';
            while (i < n)
            {
                char c = s[i]; int st = i;
                bool wordBefore = i > 0 && (IdChar(s[i - 1]) || s[i - 1] == ')' || s[i - 1] == ']' || s[i - 1] == '"');
                if (char.IsWhiteSpace(c))
                {
                    while (i < n && char.IsWhiteSpace(s[i])) i++;
                    list.Add(new Tok(K.Space, s.Substring(st, i - st)));
                }
                else if (c == '-' && at(i + 1) == '-')
                {
                    while (i < n && s[i] != '\n' && s[i] != '\r') i++;
                    list.Add(new Tok(K.Comment, s.Substring(st, i - st)));
                }
                else if (c == '/' && at(i + 1) == '*')
                {
                    int depth = 0;
                    while (i < n)
                    {
                        if (s[i] == '/' && at(i + 1) == '*') { depth++; i += 2; }
                        else if (s[i] == '*' && at(i + 1) == '/') { i += 2; if (--depth == 0) break; }
                        else i++;
                    }
                    list.Add(new Tok(K.Comment, s.Substring(st, i - st)));
                }
                else if (c == '\'')
                {
                    i = Quoted(s, i, '\'', false);
                    list.Add(new Tok(K.Str, s.Substring(st, i - st)));
                }
                else if ((c == 'N' || c == 'n') && at(i + 1) == '\'' && !wordBefore)
                {
                    // N'…': PostgreSQL strings are Unicode already (and N'…' would be char(n) there).
                    i = Quoted(s, i + 1, '\'', false);
                    list.Add(new Tok(K.Str, s.Substring(st + 1, i - st - 1)));
                }
                else if ((c == 'E' || c == 'e') && at(i + 1) == '\'' && !wordBefore)
                {
                    i = Quoted(s, i + 1, '\'', true);
                    list.Add(new Tok(K.Str, s.Substring(st, i - st)));
                }
                else if (c == '"')
                {
                    i = Quoted(s, i, '"', false);
                    list.Add(new Tok(K.QIdent, s.Substring(st, i - st)));
                }
                else if (c == '$' && char.IsDigit(at(i + 1)))
                {
                    i++;
                    while (i < n && char.IsDigit(s[i])) i++;
                    list.Add(new Tok(K.Word, s.Substring(st, i - st)));
                }
                else if (c == '$' && DollarTag(s, i) != null)
                {
                    var tag = DollarTag(s, i);
                    int end = s.IndexOf(tag, i + tag.Length, StringComparison.Ordinal);
                    i = end < 0 ? n : end + tag.Length;
                    list.Add(new Tok(K.Str, s.Substring(st, i - st)));
                }
                else if (c == '[' && !wordBefore && BracketName(s, i) != null)
                {
                    // [name] → name unquoted, so it folds like every other name; other contents are quoted.
                    var inner = BracketName(s, i);
                    i = i + inner.Length + 2;
                    inner = inner.Replace("]]", "]");
                    bool plain = IdStart(inner[0]);
                    foreach (var ch in inner) plain &= IdChar(ch);
                    list.Add(plain ? new Tok(K.Word, inner) : new Tok(K.QIdent, "\"" + inner.Replace("\"", "\"\"") + "\""));
                }
                else if (IdStart(c) || (c == '@' && (IdStart(at(i + 1)) || at(i + 1) == '@')))
                {
                    i++;
                    while (i < n && (IdChar(s[i]) || (s[i] == '@' && i == st + 1))) i++;
                    list.Add(new Tok(K.Word, s.Substring(st, i - st)));
                }
                else if (char.IsDigit(c))
                {
                    while (i < n && char.IsDigit(s[i])) i++;
                    if (at(i) == '.' && char.IsDigit(at(i + 1))) { i++; while (i < n && char.IsDigit(s[i])) i++; }
                    if ((at(i) == 'e' || at(i) == 'E') && (char.IsDigit(at(i + 1)) || ((at(i + 1) == '+' || at(i + 1) == '-') && char.IsDigit(at(i + 2)))))
                    { i += 2; while (i < n && char.IsDigit(s[i])) i++; }
                    list.Add(new Tok(K.Num, s.Substring(st, i - st)));
                }
                else
                {
                    i++;
                    K k = c == '(' ? K.LP : c == ')' ? K.RP : c == ',' ? K.Comma : c == '.' ? K.Dot : c == ';' ? K.Semi : K.Op;
                    if (c == ':' && at(i) == ':') i++;
                    list.Add(new Tok(k, s.Substring(st, i - st)));
                }
            }
            return list;
        }

        /// <summary>Index after a quoted run starting at i ('' or "" doubles the quote; E'' also knows \).</summary>
        private static int Quoted(string s, int i, char q, bool backslash)
        {
            i++;
            while (i < s.Length)
            {
                if (backslash && s[i] == '\\') { i += 2; continue; }
                if (s[i] == q)
                {
                    if (i + 1 < s.Length && s[i + 1] == q) { i += 2; continue; }
                    return i + 1;
                }
                i++;
            }
            return s.Length;
        }

        /// <summary>The $tag$ that opens a dollar-quoted string at i, or null.</summary>
        private static string DollarTag(string s, int i)
        {
            if (i > 0 && IdChar(s[i - 1])) return null;
            int j = i + 1;
            if (j < s.Length && IdStart(s[j])) { j++; while (j < s.Length && IdChar(s[j]) && s[j] != '$') j++; }
            return j < s.Length && s[j] == '$' ? s.Substring(i, j - i + 1) : null;
        }

        /// <summary>The contents of a T-SQL [name] at i (raw, ]] still doubled), or null when it isn't one.</summary>
        private static string BracketName(string s, int i)
        {
            int j = i + 1;
            while (j < s.Length)
            {
                if (s[j] == ']') { if (j + 1 < s.Length && s[j + 1] == ']') { j += 2; continue; } break; }
                if (s[j] == '[' || s[j] == '\'' || s[j] == '\n') return null;
                j++;
            }
            if (j >= s.Length || j == i + 1 || char.IsDigit(s[i + 1])) return null;
            return s.Substring(i + 1, j - i - 1);
        }

        // ---------------------------------------------------------------- tables

        /// <summary>CONVERT styles for dates → to_char formats.</summary>
        private static readonly Dictionary<string, string> Styles = new Dictionary<string, string>
        {
            { "1", "MM/DD/YY" }, { "101", "MM/DD/YYYY" }, { "2", "YY.MM.DD" }, { "102", "YYYY.MM.DD" },
            { "3", "DD/MM/YY" }, { "103", "DD/MM/YYYY" }, { "4", "DD.MM.YY" }, { "104", "DD.MM.YYYY" },
            { "5", "DD-MM-YY" }, { "105", "DD-MM-YYYY" }, { "10", "MM-DD-YY" }, { "110", "MM-DD-YYYY" },
            { "11", "YY/MM/DD" }, { "111", "YYYY/MM/DD" }, { "12", "YYMMDD" }, { "112", "YYYYMMDD" },
            { "8", "HH24:MI:SS" }, { "108", "HH24:MI:SS" }, { "24", "HH24:MI:SS" }, { "114", "HH24:MI:SS:MS" },
            { "20", "YYYY-MM-DD HH24:MI:SS" }, { "120", "YYYY-MM-DD HH24:MI:SS" },
            { "21", "YYYY-MM-DD HH24:MI:SS.MS" }, { "121", "YYYY-MM-DD HH24:MI:SS.MS" }, { "25", "YYYY-MM-DD HH24:MI:SS.MS" },
            { "23", "YYYY-MM-DD" }, { "126", "YYYY-MM-DD\"T\"HH24:MI:SS.MS" },
        };

        /// <summary>Date-part words and abbreviations → the names the compat functions take.</summary>
        private static readonly Dictionary<string, string> Units = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "year", "year" }, { "yy", "year" }, { "yyyy", "year" },
            { "quarter", "quarter" }, { "qq", "quarter" }, { "q", "quarter" },
            { "month", "month" }, { "mm", "month" }, { "m", "month" },
            { "dayofyear", "dayofyear" }, { "dy", "dayofyear" }, { "y", "dayofyear" },
            { "day", "day" }, { "dd", "day" }, { "d", "day" },
            { "week", "week" }, { "wk", "week" }, { "ww", "week" },
            { "weekday", "weekday" }, { "dw", "weekday" }, { "w", "weekday" },
            { "hour", "hour" }, { "hh", "hour" }, { "minute", "minute" }, { "mi", "minute" }, { "n", "minute" },
            { "second", "second" }, { "ss", "second" }, { "s", "second" }, { "millisecond", "millisecond" }, { "ms", "millisecond" },
            { "iso_week", "iso_week" }, { "isowk", "iso_week" }, { "isoww", "iso_week" },
        };

        /// <summary>A target type of CAST/CONVERT in PostgreSQL terms.</summary>
        private class TypeSpec
        {
            public string Pg;      // PostgreSQL type
            public string IntFn;   // compat function for integer targets ('' → 0, decimals truncated)
            public bool IsChar;    // character type (CONVERT styles apply)
        }

        /// <summary>SQL Server type name (+ text inside its parentheses) → PostgreSQL; null when not one to map.</summary>
        private static TypeSpec MapType(string name, string args)
        {
            switch (name.ToUpperInvariant())
            {
                case "NVARCHAR": case "VARCHAR":   // no length means 30 in CAST/CONVERT
                    return new TypeSpec { IsChar = true, Pg = args == null ? "varchar(30)" : args.Trim().Equals("max", StringComparison.OrdinalIgnoreCase) ? "text" : "varchar(" + args + ")" };
                case "NCHAR": case "CHAR": return new TypeSpec { IsChar = true, Pg = "char(" + (args ?? "30") + ")" };
                case "NTEXT": case "TEXT": return new TypeSpec { IsChar = true, Pg = "text" };
                // Plain timestamp keeps the seconds, unlike SQL Server's smalldatetime, which
                // rounds to the nearest minute.
                case "DATETIME": case "DATETIME2": case "SMALLDATETIME": return new TypeSpec { Pg = "timestamp" };
                // timestamptz does not keep the offset written in the value: it stores an absolute
                // instant and shows it in the session's time zone. SQL Server's datetimeoffset
                // keeps the offset as given.
                case "DATETIMEOFFSET": return new TypeSpec { Pg = "timestamptz" };
                case "MONEY": return new TypeSpec { Pg = "numeric(19,4)" };
                case "SMALLMONEY": return new TypeSpec { Pg = "numeric(10,4)" };
                case "DECIMAL": case "NUMERIC": return new TypeSpec { Pg = "numeric(" + (args ?? "18,0") + ")" };
                case "FLOAT": return new TypeSpec { Pg = args == null ? "double precision" : "float(" + args + ")" };
                // Casting to integer keeps the number as it is, unlike SQL Server's bit, which
                // turns any non-zero value into 1 and also accepts the strings 'TRUE' and 'FALSE'.
                case "BIT": return new TypeSpec { Pg = "integer" };   // bool columns are integer 0/1 here
                // tinyint becomes smallint here, so negatives and values above 255 go through,
                // unlike SQL Server, where tinyint only holds 0 to 255 and anything outside gives
                // an overflow error.
                case "TINYINT": case "SMALLINT": return new TypeSpec { Pg = "smallint", IntFn = "tsql_to_smallint" };
                case "INT": case "INTEGER": return new TypeSpec { Pg = "integer", IntFn = "tsql_to_int" };
                case "BIGINT": return new TypeSpec { Pg = "bigint", IntFn = "tsql_to_bigint" };
                case "UNIQUEIDENTIFIER": return new TypeSpec { Pg = "uuid" };
                case "VARBINARY": case "BINARY": case "IMAGE": return new TypeSpec { Pg = "bytea" };
                case "SYSNAME": return new TypeSpec { Pg = "varchar(128)" };
                default: return null;
            }
        }

        // ---------------------------------------------------------------- rewriting

        private sealed class Run
        {
            private readonly List<Tok> t;
            private readonly int[] match;   // index of the matching parenthesis, -1 when unmatched

            public Run(List<Tok> toks)
            {
                t = toks;
                match = new int[t.Count];
                var open = new Stack<int>();
                for (int i = 0; i < t.Count; i++)
                {
                    match[i] = -1;
                    if (t[i].Kind == K.LP) open.Push(i);
                    else if (t[i].Kind == K.RP && open.Count > 0) { int o = open.Pop(); match[o] = i; match[i] = o; }
                }
            }

            private bool Sig(int i) { return t[i].Kind != K.Space && t[i].Kind != K.Comment; }
            private int Next(int i, int b) { i++; while (i < b && !Sig(i)) i++; return i; }
            private int Prev(int i, int a) { i--; while (i >= a && !Sig(i)) i--; return i; }
            private string Up(int i) { return i >= 0 && i < t.Count && t[i].Kind == K.Word ? t[i].Text.ToUpperInvariant() : null; }
            private bool Group(int i, int b) { return i < b && t[i].Kind == K.LP && match[i] > i && match[i] < b; }

            /// <summary>Splits the text into statements (a T-SQL batch may lack ';') and rewrites each.</summary>
            public string All()
            {
                var sb = new StringBuilder();
                int start = 0; string lead = null; bool mainSeen = false;
                for (int i = 0; i < t.Count; i++)
                {
                    if (!Sig(i)) continue;
                    if (t[i].Kind == K.Semi)
                    {
                        sb.Append(Statement(start, i)).Append(';');
                        start = i + 1; lead = null; mainSeen = false;
                        continue;
                    }
                    string u = Up(i);
                    if (lead == null) { lead = u ?? ""; if (Group(i, t.Count)) i = match[i]; continue; }
                    if (Group(i, t.Count)) { i = match[i]; continue; }
                    bool setIdentity = u == "SET" && Up(Next(i, t.Count)) == "IDENTITY_INSERT";
                    if (!setIdentity && u != "INSERT" && u != "UPDATE" && u != "DELETE" && u != "TRUNCATE") continue;
                    bool split;
                    var prev = t[Prev(i, 0)];
                    if (setIdentity || lead == "TRUNCATE" || lead == "SET") split = true;
                    else if (prev.Kind == K.Comma || Array.IndexOf(new[] { "DO", "FOR", "KEY", "ON", "OR", "OF", "INSTEAD", "BEFORE", "AFTER", "THEN", "ELSE" }, Up(Prev(i, 0))) >= 0) split = false;
                    else if (lead == "WITH") { split = mainSeen; mainSeen = true; }
                    else split = lead == "INSERT" || lead == "UPDATE" || lead == "DELETE" || lead == "SELECT";
                    if (!split) continue;
                    sb.Append(Statement(start, i)).Append(';');
                    start = i; lead = u; mainSeen = false;
                }
                sb.Append(Statement(start, t.Count));
                return sb.ToString();
            }

            private string Statement(int a, int b)
            {
                int f = Next(a - 1, b);
                if (Up(f) == "SET" && Up(Next(f, b)) == "IDENTITY_INSERT")
                {
                    // Explicit IDs go into identity columns as they are (GENERATED BY DEFAULT); SQL Server then
                    // moves the identity past them, which the compat function does.
                    string table = null;
                    for (int i = Next(Next(f, b), b); i < b; i = Next(i, b))
                    {
                        var u = Up(i);
                        if (u == "ON" || u == "OFF") break;
                        if (u != null && u != "DBO") table = t[i].Text;
                    }
                    // ON and OFF are not told apart here: both produce this same call. SQL Server
                    // takes explicit identity values only while the setting is ON, and for just
                    // one table per session at a time.
                    return "SELECT tsql_identity_sync('" + (table ?? "").Replace("'", "''") + "')";
                }
                return Emit(a, b);
            }

            /// <summary>Rewrites the tokens a..b-1 (balanced) into text.</summary>
            private string Emit(int a, int b)
            {
                var sb = new StringBuilder();
                string limit = null;
                int endOfSig = 0;
                for (int i = a; i < b; i++)
                {
                    var tok = t[i];
                    if (tok.Kind == K.LP && Group(i, b))
                    {
                        sb.Append('(').Append(Emit(i + 1, match[i])).Append(')');
                        i = match[i];
                    }
                    else if (tok.Kind == K.Word) i = Word(i, a, b, sb, ref limit);
                    else sb.Append(tok.Text);
                    if (Sig(i)) endOfSig = sb.Length;
                }
                if (limit != null) sb.Insert(endOfSig, " LIMIT " + limit);
                return sb.ToString();
            }

            /// <summary>Like Emit, without the white space at both ends.</summary>
            private string Trimmed(int a, int b)
            {
                while (a < b && t[a].Kind == K.Space) a++;
                while (b > a && t[b - 1].Kind == K.Space) b--;
                var s = Emit(a, b);
                return b > a && t[b - 1].Kind == K.Comment && t[b - 1].Text.StartsWith("--") ? s + "\n" : s;
            }

            /// <summary>Writes the word at i (and what it governs); returns the last index consumed.</summary>
            private int Word(int i, int a, int b, StringBuilder sb, ref string limit)
            {
                string u = Up(i);
                int nx = Next(i, b);
                if (u == "DBO" && nx < b && t[nx].Kind == K.Dot) return nx;        // dbo.X → X
                // The value is fixed here, unlike SQL Server, where @@DATEFIRST follows SET
                // DATEFIRST and the session language (1 for languages such as British or German).
                // Weekday logic built on it therefore reads as on a server left at 7.
                if (u == "@@DATEFIRST") { sb.Append('7'); return i; }             // SQL Server's default (Sunday first)
                // TOP is only turned into LIMIT after SELECT, DISTINCT or ALL. UPDATE TOP (n),
                // DELETE TOP (n) and INSERT TOP (n) pass through unchanged, though SQL Server
                // accepts them.
                if (u == "TOP" && limit == null && Array.IndexOf(new[] { "SELECT", "DISTINCT", "ALL" }, Up(Prev(i, a))) >= 0)
                {
                    int after = Group(nx, b) ? Next(match[nx], b) : nx < b && t[nx].Kind == K.Num ? Next(nx, b) : -1;
                    var w = after < 0 ? null : Up(after);
                    // TOP n PERCENT and TOP n WITH TIES are left as they are, unlike SQL Server,
                    // which accepts both. The TOP clause then stays in the text sent to
                    // PostgreSQL.
                    if (after >= 0 && w != "PERCENT" && w != "WITH")
                    {
                        limit = t[nx].Kind == K.Num ? t[nx].Text : "(" + Emit(nx + 1, match[nx]) + ")";
                        return after - 1;
                    }
                }
                int before = Prev(i, a);
                if (Group(nx, b) && (before < a || t[before].Kind != K.Dot))
                {
                    string s = null;
                    switch (u)
                    {
                        case "CONVERT": s = Convert(nx); break;
                        case "CAST": s = Cast(nx); break;
                        case "DATEDIFF": s = DateFunction(t[i].Text, nx, 1, 2); break;
                        case "DATEADD": s = DateFunction(t[i].Text, nx, 2, 2); break;
                        case "DATEPART": s = DateFunction(t[i].Text, nx, 1, 1); break;
                    }
                    if (s != null) { sb.Append(s); return match[nx]; }
                }
                sb.Append(t[i].Text);
                return i;
            }

            /// <summary>The comma-separated argument ranges inside the parenthesis at lp.</summary>
            private List<int[]> Args(int lp)
            {
                var list = new List<int[]>();
                int start = lp + 1, rp = match[lp];
                for (int i = start; i < rp; i++)
                {
                    if (Group(i, rp)) { i = match[i]; continue; }
                    if (t[i].Kind == K.Comma) { list.Add(new[] { start, i }); start = i + 1; }
                }
                list.Add(new[] { start, rp });
                return list;
            }

            private string Raw(int a, int b)
            {
                var sb = new StringBuilder();
                for (int i = a; i < b; i++) sb.Append(t[i].Text);
                return sb.ToString().Trim();
            }

            /// <summary>The type written in a..b-1 (name and optional "(…)"), mapped; null when not a known one.</summary>
            private TypeSpec Type(int a, int b)
            {
                int f = Next(a - 1, b);
                if (Up(f) == null) return null;
                int g = Next(f, b);
                if (g >= b) return MapType(t[f].Text, null);
                if (Group(g, b) && Next(match[g], b) >= b) return MapType(t[f].Text, Raw(g + 1, match[g]));
                return null;
            }

            /// <summary>CONVERT(type, x[, style]).</summary>
            private string Convert(int lp)
            {
                var args = Args(lp);
                if (args.Count < 2) return null;
                var type = Type(args[0][0], args[0][1]);
                string style = args.Count > 2 ? Raw(args[2][0], args[2][1]) : null, fmt;
                // A style is only honoured for a character target whose style is listed in Styles.
                // Any other style is dropped, unlike SQL Server: there CONVERT(datetime,
                // '31/12/2020', 103) reads the text as day/month/year, and styles such as 0 or 100
                // format a date as 'mon dd yyyy hh:miAM'.
                if (type != null && type.IsChar && style != null && Styles.TryGetValue(style, out fmt))
                    return "CAST(to_char((" + Trimmed(args[1][0], args[1][1]) + ")::timestamp, '" + fmt + "') AS " + type.Pg + ")";
                return CastTo(args[1][0], args[1][1], type, Trimmed(args[0][0], args[0][1]));
            }

            /// <summary>CAST(x AS type).</summary>
            private string Cast(int lp)
            {
                int rp = match[lp], asAt = -1;
                for (int i = lp + 1; i < rp; i++)
                {
                    if (Group(i, rp)) { i = match[i]; continue; }
                    if (Up(i) == "AS") asAt = i;
                }
                if (asAt < 0) return null;
                return CastTo(lp + 1, asAt, Type(asAt + 1, rp), Trimmed(asAt + 1, rp));
            }

            private string CastTo(int a, int b, TypeSpec type, string rawType)
            {
                string x = Trimmed(a, b);
                if (type == null) return "CAST(" + x + " AS " + rawType + ")";
                if (type.IntFn != null)
                {
                    int f = Next(a - 1, b);
                    bool single = Next(f, b) >= b;
                    if (single && t[f].Kind == K.Str && t[f].Text.Trim('\'', ' ').Length == 0) x = "0";   // '' → 0
                    else if (!(single && (t[f].Kind == K.Str || Up(f) == "NULL" || (t[f].Kind == K.Num && t[f].Text.IndexOfAny(new[] { '.', 'e', 'E' }) < 0))))
                        return type.IntFn + "(" + x + ")";
                }
                return "CAST(" + x + " AS " + type.Pg + ")";
            }

            /// <summary>DATEDIFF/DATEADD/DATEPART: the part word becomes a string; integer dates are days from 1900-01-01.</summary>
            private string DateFunction(string name, int lp, int firstDate, int lastDate)
            {
                var args = Args(lp);
                var parts = new List<string>();
                for (int k = 0; k < args.Count; k++)
                {
                    int a = args[k][0], b = args[k][1], f = Next(a - 1, b);
                    string unit;
                    if (k == 0 && Up(f) != null && Next(f, b) >= b && Units.TryGetValue(t[f].Text, out unit)) parts.Add("'" + unit + "'");
                    else if (k >= firstDate && k <= lastDate) parts.Add(DateArg(a, b));
                    else parts.Add(Trimmed(a, b));
                }
                return name + "(" + string.Join(", ", parts) + ")";
            }

            /// <summary>A date argument: SQL Server reads an integer there as days after 1900-01-01, also as the
            /// second argument of ISNULL (isnull(EntryTime, 0)).</summary>
            private string DateArg(int a, int b)
            {
                int f = Next(a - 1, b), g = Next(f, b);
                if (f < b && g >= b && t[f].Kind == K.Num && t[f].Text.IndexOfAny(new[] { '.', 'e', 'E' }) < 0)
                    return t[f].Text.TrimStart('0') == "" ? "TIMESTAMP '1900-01-01'" : "(TIMESTAMP '1900-01-01' + " + t[f].Text + " * INTERVAL '1 day')";
                if (Up(f) == "ISNULL" && Group(g, b) && Next(match[g], b) >= b)
                {
                    var args = Args(g);
                    if (args.Count == 2)
                        return t[f].Text + "(" + Trimmed(args[0][0], args[0][1]) + ", " + DateArg(args[1][0], args[1][1]) + ")";
                }
                return Trimmed(a, b);
            }
        }
    }
}
