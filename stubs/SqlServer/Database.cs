// Stand-in for SQL Server, which can't run here: the tables in memory and the SQL this project sends
// (CREATE TABLE, INSERT, SELECT, UPDATE, DELETE with = and LIKE conditions joined by AND).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServer
{
    public class Column
    {
        public string Name, Type;
        public int Length = -1; // characters; -1 is max
        public bool Nullable = true, Key;
    }

    public class Table
    {
        public string Name;
        public List<Column> Columns = new List<Column>();
        public List<object[]> Rows = new List<object[]>();
    }

    /// <summary>
    /// One statement's outcome: the columns and rows of a SELECT (Columns null otherwise) and the row count.
    /// </summary>
    public class Result
    {
        public List<Column> Columns;
        public List<object[]> Rows;
        public int Count;
    }

    /// <summary>
    /// An error as SQL Server reports it: its number, class and message.
    /// </summary>
    public class SqlError : Exception
    {
        public int Number;
        public byte Class;
        public SqlError(int number, byte cls, string message) : base(message) { Number = number; Class = cls; }
    }

    public class Database
    {
        private readonly Dictionary<string, Table> tables = new Dictionary<string, Table>(StringComparer.OrdinalIgnoreCase);
        private List<string> tokens;
        private int pos;
        private Dictionary<string, object> parameters;

        /// <summary>
        /// Runs a batch, statement after statement. The results of the statements run so far go into done;
        /// the first failure throws SqlError.
        /// </summary>
        public List<Result> Execute(string sql, Dictionary<string, object> parameters, List<Result> done = null)
        {
            done = done ?? new List<Result>();
            lock (tables)
            {
                tokens = Tokenize(sql);
                pos = 0;
                this.parameters = parameters ?? new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                while (pos < tokens.Count)
                {
                    if (Accept(";")) continue;
                    string verb = Next().ToUpperInvariant();
                    switch (verb)
                    {
                        case "CREATE": done.Add(Create()); break;
                        case "INSERT": done.Add(Insert()); break;
                        case "SELECT": done.Add(Select()); break;
                        case "UPDATE": done.Add(Update()); break;
                        case "DELETE": done.Add(Delete()); break;
                        default: throw new SqlError(102, 15, "Incorrect syntax near '" + verb + "': this SQL Server stand-in runs CREATE TABLE, INSERT, SELECT, UPDATE and DELETE only.");
                    }
                }
            }
            return done;
        }

        private static List<string> Tokenize(string sql)
        {
            List<string> list = new List<string>();
            foreach (Match m in Regex.Matches(sql, @"--[^\n]*|\s+|N?'(?:[^']|'')*'|\[[^\]]*\]|@?\w+|<>|\S"))
            {
                string t = m.Value;
                if (t.StartsWith("--") || string.IsNullOrWhiteSpace(t)) continue;
                if (t.StartsWith("[")) t = t.Substring(1, t.Length - 2);
                list.Add(t);
            }
            return list;
        }

        private string Peek() { return pos < tokens.Count ? tokens[pos] : ""; }

        private string Next()
        {
            if (pos >= tokens.Count) throw new SqlError(102, 15, "Incorrect syntax near the end of the statement.");
            return tokens[pos++];
        }

        private bool Accept(string word)
        {
            if (!string.Equals(Peek(), word, StringComparison.OrdinalIgnoreCase)) return false;
            pos++;
            return true;
        }

        private void Expect(string word)
        {
            if (!Accept(word)) throw new SqlError(102, 15, "Incorrect syntax near '" + Peek() + "'.");
        }

        /// <summary>
        /// A table name, with or without its schema (dbo.), or a column, with or without its table's alias.
        /// </summary>
        private string Name()
        {
            string name = Next();
            while (Accept(".")) name = Next();
            return name;
        }

        private Table TableNamed(string name)
        {
            Table t;
            if (!tables.TryGetValue(name, out t)) throw new SqlError(208, 16, "Invalid object name '" + name + "'.");
            return t;
        }

        private static int ColumnIndex(Table t, string name)
        {
            int i = t.Columns.FindIndex(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
            if (i < 0) throw new SqlError(207, 16, "Invalid column name '" + name + "'.");
            return i;
        }

        private Result Create()
        {
            Expect("TABLE");
            Table t = new Table { Name = Name() };
            Expect("(");
            do
            {
                if (Accept("PRIMARY"))
                {
                    Expect("KEY"); Expect("(");
                    t.Columns[ColumnIndex(t, Next())].Key = true;
                    Expect(")");
                    continue;
                }
                Column c = new Column { Name = Next(), Type = Next().ToLowerInvariant() };
                if (Accept("("))
                {
                    string len = Next();
                    c.Length = len.Equals("MAX", StringComparison.OrdinalIgnoreCase) ? -1 : int.Parse(len);
                    Expect(")");
                }
                // Only int, datetime, nvarchar and varchar are accepted here, with no IDENTITY or
                // DEFAULT, while SQL Server knows many more types and column options.
                if (c.Type != "int" && c.Type != "datetime" && c.Type != "nvarchar" && c.Type != "varchar")
                    throw new SqlError(2715, 16, "Column, parameter, or variable: cannot find data type " + c.Type + ".");
                while (Peek() != "," && Peek() != ")")
                {
                    if (Accept("NOT")) { Expect("NULL"); c.Nullable = false; }
                    else if (Accept("NULL")) c.Nullable = true;
                    else { Expect("PRIMARY"); Expect("KEY"); c.Key = true; c.Nullable = false; }
                }
                t.Columns.Add(c);
            } while (Accept(","));
            Expect(")");
            if (tables.ContainsKey(t.Name)) throw new SqlError(2714, 16, "There is already an object named '" + t.Name + "' in the database.");
            tables[t.Name] = t;
            return new Result();
        }

        private Result Insert()
        {
            Expect("INTO");
            Table t = TableNamed(Name());
            List<int> cols = new List<int>();
            // The column list is required here, while SQL Server also takes INSERT INTO t VALUES
            // (...) without one and fills the columns in table order.
            Expect("(");
            do cols.Add(ColumnIndex(t, Next())); while (Accept(","));
            Expect(")"); Expect("VALUES"); Expect("(");
            object[] row = new object[t.Columns.Count];
            int n = 0;
            do
            {
                if (n >= cols.Count) throw new SqlError(110, 15, "There are fewer columns in the INSERT statement than values specified in the VALUES clause.");
                row[cols[n]] = Store(t.Columns[cols[n]], Operand(null)(null));
                n++;
            } while (Accept(","));
            Expect(")");
            if (n < cols.Count) throw new SqlError(109, 15, "There are more columns in the INSERT statement than values specified in the VALUES clause.");
            Check(t, row, null);
            t.Rows.Add(row);
            return new Result { Count = 1 };
        }

        /// <summary>
        /// Refuses a NULL in a NOT NULL column (515) and a second row with the same primary key (2627).
        /// </summary>
        private static void Check(Table t, object[] row, object[] replaced)
        {
            for (int i = 0; i < t.Columns.Count; i++)
            {
                if (row[i] == null && !t.Columns[i].Nullable)
                    throw new SqlError(515, 16, "Cannot insert the value NULL into column '" + t.Columns[i].Name + "', table '" + t.Name + "'; column does not allow nulls. INSERT fails.");
            }
            int key = t.Columns.FindIndex(c => c.Key);
            if (key >= 0 && t.Rows.Any(r => r != replaced && Equal(r[key], row[key])))
                throw new SqlError(2627, 14, "Violation of PRIMARY KEY constraint 'PK_" + t.Name + "'. Cannot insert duplicate key in object 'dbo." + t.Name + "'. The duplicate key value is (" + Text(row[key]) + ").");
        }

        /// <summary>
        /// Reads one table only, with a column list or *, an optional alias, WITH (NOLOCK), WHERE
        /// and one ORDER BY column, while SQL Server also takes joins, TOP, expressions and several
        /// sort columns.
        /// </summary>
        private Result Select()
        {
            List<string> names = new List<string>();
            if (!Accept("*"))
            {
                do names.Add(Name()); while (Accept(","));
            }
            Expect("FROM");
            Table t = TableNamed(Name());
            string upper = Peek().ToUpperInvariant();
            if (upper != "" && upper != "WITH" && upper != "WHERE" && upper != "ORDER" && upper != ";") Next(); // alias
            if (Accept("WITH")) { Expect("("); Expect("NOLOCK"); Expect(")"); }
            Func<object[], bool> where = Where(t);
            List<int> cols = names.Count == 0 ? Enumerable.Range(0, t.Columns.Count).ToList() : names.Select(n => ColumnIndex(t, n)).ToList();
            List<object[]> rows = t.Rows.Where(where).ToList();
            if (Accept("ORDER"))
            {
                Expect("BY");
                int by = ColumnIndex(t, Name());
                bool desc = Accept("DESC");
                if (!desc) Accept("ASC");
                rows.Sort((a, b) => (desc ? -1 : 1) * Compare(a[by], b[by]));
            }
            return new Result
            {
                Columns = cols.Select(i => t.Columns[i]).ToList(),
                Rows = rows.Select(r => cols.Select(i => r[i]).ToArray()).ToList(),
                Count = rows.Count
            };
        }

        private Result Update()
        {
            Table t = TableNamed(Name());
            Expect("SET");
            List<KeyValuePair<int, Func<object[], object>>> sets = new List<KeyValuePair<int, Func<object[], object>>>();
            do
            {
                int col = ColumnIndex(t, Name());
                Expect("=");
                sets.Add(new KeyValuePair<int, Func<object[], object>>(col, Operand(t)));
            } while (Accept(","));
            Func<object[], bool> where = Where(t);
            List<object[]> rows = t.Rows.Where(where).ToList();
            foreach (object[] row in rows)
            {
                object[] changed = (object[])row.Clone();
                foreach (var set in sets) changed[set.Key] = Store(t.Columns[set.Key], set.Value(row));
                Check(t, changed, row);
                Array.Copy(changed, row, row.Length);
            }
            return new Result { Count = rows.Count };
        }

        private Result Delete()
        {
            // FROM is required here, while SQL Server also accepts DELETE followed directly by the
            // table name.
            Expect("FROM");
            Table t = TableNamed(Name());
            Func<object[], bool> where = Where(t);
            return new Result { Count = t.Rows.RemoveAll(r => where(r)) };
        }

        private Func<object[], bool> Where(Table t)
        {
            Func<object[], bool> all = r => true;
            if (!Accept("WHERE")) return all;
            // Conditions can only be joined by AND, with no OR, parentheses or IS NULL, all of
            // which SQL Server accepts.
            do
            {
                Func<object[], object> left = Operand(t);
                Func<object[], bool> test;
                if (Accept("LIKE"))
                {
                    Func<object[], object> right = Operand(t);
                    test = r => Like(left(r), right(r));
                }
                else
                {
                    bool not = Accept("<>");
                    if (!not) Expect("=");
                    Func<object[], object> right = Operand(t);
                    test = r => { object a = left(r), b = right(r); return a != null && b != null && (Compare(a, b) == 0) != not; };
                }
                Func<object[], bool> before = all;
                all = r => before(r) && test(r);
            } while (Accept("AND"));
            return all;
        }

        /// <summary>
        /// A string or number literal, an @parameter, or a column of the row.
        /// </summary>
        private Func<object[], object> Operand(Table t)
        {
            string tok = Next();
            if (tok.StartsWith("'") || tok.StartsWith("N'"))
            {
                string s = tok.Substring(tok.IndexOf('\'') + 1);
                s = s.Substring(0, s.Length - 1).Replace("''", "'");
                return r => s;
            }
            if (tok.StartsWith("@"))
            {
                object v;
                if (!parameters.TryGetValue(tok, out v)) throw new SqlError(137, 15, "Must declare the scalar variable \"" + tok + "\".");
                return r => v;
            }
            int number;
            if (int.TryParse(tok, NumberStyles.Integer, CultureInfo.InvariantCulture, out number)) return r => number;
            if (tok.Equals("NULL", StringComparison.OrdinalIgnoreCase)) return r => null;
            if (t == null) throw new SqlError(128, 15, "The name \"" + tok + "\" is not permitted in this context.");
            pos--;
            int col = ColumnIndex(t, Name());
            return r => r[col];
        }

        /// <summary>
        /// Converts a value to its column's type, as SQL Server does on INSERT and UPDATE.
        /// </summary>
        private static object Store(Column c, object v)
        {
            if (v == null) return null;
            if (c.Type == "int") return ToInt(v);
            // A datetime keeps the full precision of DateTime here, while SQL Server rounds
            // datetime to steps of .000, .003 or .007 seconds, so equality tests on stored times
            // can come out differently.
            if (c.Type == "datetime") return ToDate(v);
            // Text is stored whatever the column's Length, while SQL Server refuses a value longer
            // than an nvarchar(n) or varchar(n) column with a truncation error.
            return Text(v);
        }

        private static DateTime ToDate(object v)
        {
            return v is DateTime ? (DateTime)v : DateTime.Parse(Text(v), CultureInfo.InvariantCulture);
        }

        private static int ToInt(object v)
        {
            if (v is int) return (int)v;
            int n;
            if (int.TryParse(Text(v).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out n)) return n;
            throw new SqlError(245, 16, "Conversion failed when converting the nvarchar value '" + Text(v) + "' to data type int.");
        }

        private static string Text(object v)
        {
            if (v is DateTime) return ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Equality as the default collation and conversions have it: text case-insensitive with trailing
        /// blanks ignored, and text against an int converted to int.
        /// </summary>
        private static bool Equal(object a, object b)
        {
            return a != null && b != null && Compare(a, b) == 0;
        }

        private static int Compare(object a, object b)
        {
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            if (a is int || b is int) return ToInt(a).CompareTo(ToInt(b));
            if (a is DateTime || b is DateTime) return ToDate(a).CompareTo(ToDate(b));
            // Ordering compares ordinal code points ignoring case, which can sort punctuation and
            // accented letters differently from SQL Server's collations.
            return string.Compare(Text(a).TrimEnd(' '), Text(b).TrimEnd(' '), StringComparison.OrdinalIgnoreCase);
        }

        private static bool Like(object value, object pattern)
        {
            if (value == null || pattern == null) return false;
            StringBuilder re = new StringBuilder("^");
            foreach (char ch in Text(pattern))
                re.Append(ch == '%' ? ".*" : ch == '_' ? "." : Regex.Escape(ch.ToString()));
            return Regex.IsMatch(Text(value), re.Append("$").ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
    }
}
