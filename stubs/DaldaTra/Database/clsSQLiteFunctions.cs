// Stand-in for the DaldaTra library's SQLite functions, which Program.Main registers so that any
// SQL run on a SQLite connection can call them.
using System;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace DaldaTra.Database
{
    /// <summary>
    /// replicate(s, n): s repeated n times.
    /// </summary>
    [SQLiteFunction(Name = "replicate", Arguments = 2, FuncType = FunctionType.Scalar)]
    public class MySQLiteReplicate : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] is DBNull || args[1] is DBNull) { return null; }
            return string.Concat(Enumerable.Repeat(args[0].ToString(), Math.Max(Convert.ToInt32(args[1]), 0)));
        }
    }

    /// <summary>
    /// regexp_like(s, pattern): 1 when the pattern matches, else 0.
    /// </summary>
    [SQLiteFunction(Name = "regexp_like", Arguments = 2, FuncType = FunctionType.Scalar)]
    public class MySQLiteRegExpLike : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] is DBNull || args[1] is DBNull) { return null; }
            return Regex.IsMatch(args[0].ToString(), args[1].ToString()) ? 1 : 0;
        }
    }

    /// <summary>
    /// regexp_instr(s, pattern): 1-based position of the first match, or 0.
    /// </summary>
    [SQLiteFunction(Name = "regexp_instr", Arguments = 2, FuncType = FunctionType.Scalar)]
    public class MySQLiteRegExpInStr : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] is DBNull || args[1] is DBNull) { return null; }
            Match match = Regex.Match(args[0].ToString(), args[1].ToString());
            return match.Success ? match.Index + 1 : 0;
        }
    }

    /// <summary>
    /// regexp_substr(s, pattern): the first match, or null.
    /// </summary>
    [SQLiteFunction(Name = "regexp_substr", Arguments = 2, FuncType = FunctionType.Scalar)]
    public class MySQLiteRegExpSubStr : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] is DBNull || args[1] is DBNull) { return null; }
            Match match = Regex.Match(args[0].ToString(), args[1].ToString());
            return match.Success ? match.Value : null;
        }
    }

    /// <summary>
    /// rpad(s, length, pad): s cut or padded on the right with pad to length characters.
    /// </summary>
    [SQLiteFunction(Name = "rpad", Arguments = 3, FuncType = FunctionType.Scalar)]
    public class MySQLiteRPad : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            return MySQLiteLPad.Pad(args, false);
        }
    }

    /// <summary>
    /// lpad(s, length, pad): s cut to length characters or padded on the left with pad.
    /// </summary>
    [SQLiteFunction(Name = "lpad", Arguments = 3, FuncType = FunctionType.Scalar)]
    public class MySQLiteLPad : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            return Pad(args, true);
        }

        internal static object Pad(object[] args, bool isLeft)
        {
            if (args.Any(a => a is DBNull)) { return null; }

            string value = args[0].ToString();
            int length = Math.Max(Convert.ToInt32(args[1]), 0);
            string pad = args[2].ToString();

            if (value.Length >= length || pad.Length == 0) { return value.Substring(0, Math.Min(value.Length, length)); }

            StringBuilder padding = new StringBuilder();
            while (padding.Length < length - value.Length) { padding.Append(pad); }
            string fill = padding.ToString(0, length - value.Length);

            return isLeft ? fill + value : value + fill;
        }
    }

    /// <summary>
    /// pattern_a9(s): letters become A, digits 9, space ·, tab » and other whitespace w.
    /// </summary>
    [SQLiteFunction(Name = "pattern_a9", Arguments = 1, FuncType = FunctionType.Scalar)]
    public class MySQLitePatternA9 : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] is DBNull) { return null; }
            return new string(args[0].ToString().Select(c => char.IsLetter(c) ? 'A' : char.IsDigit(c) ? '9' : MySQLitePatternX.Space(c)).ToArray());
        }
    }

    /// <summary>
    /// pattern_x(s): letters and digits become X, space ·, tab » and other whitespace w.
    /// </summary>
    [SQLiteFunction(Name = "pattern_x", Arguments = 1, FuncType = FunctionType.Scalar)]
    public class MySQLitePatternX : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] is DBNull) { return null; }
            return new string(args[0].ToString().Select(c => char.IsLetterOrDigit(c) ? 'X' : Space(c)).ToArray());
        }

        internal static char Space(char c)
        {
            if (c == ' ') { return '·'; }
            if (c == '\t') { return '»'; }
            return char.IsWhiteSpace(c) ? 'w' : c;
        }
    }

    /// <summary>
    /// cdate(s): the date s names as 'yyyy-MM-dd HH:mm:ss', or null.
    /// </summary>
    [SQLiteFunction(Name = "cdate", Arguments = 1, FuncType = FunctionType.Scalar)]
    public class MySQLiteCDate : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            DateTime value;
            if (args[0] is DBNull || !DateTime.TryParse(args[0].ToString(), out value)) { return null; }
            return value.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }

    /// <summary>
    /// cdate_fmt(s, format): s read with the .NET date format as 'yyyy-MM-dd HH:mm:ss', or null.
    /// </summary>
    [SQLiteFunction(Name = "cdate_fmt", Arguments = 2, FuncType = FunctionType.Scalar)]
    public class MySQLiteCDateFmt : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            DateTime value;
            if (args[0] is DBNull || args[1] is DBNull || !DateTime.TryParseExact(args[0].ToString(), args[1].ToString(), new CultureInfo("en-US"), DateTimeStyles.None, out value)) { return null; }
            return value.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }

    /// <summary>
    /// sqrt(x).
    /// </summary>
    [SQLiteFunction(Name = "sqrt", Arguments = 1, FuncType = FunctionType.Scalar)]
    public class MySQLiteSqrt : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] is DBNull) { return null; }
            return Math.Sqrt(Convert.ToDouble(args[0], CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// md5(s): the MD5 hash of s's UTF-8 bytes as lower-case hex.
    /// </summary>
    [SQLiteFunction(Name = "md5", Arguments = 1, FuncType = FunctionType.Scalar)]
    public class MySQLiteMD5 : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] is DBNull) { return null; }
            using (MD5 md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(args[0].ToString())).Select(b => b.ToString("x2")));
            }
        }
    }

    /// <summary>
    /// cobol_snum_to_int(s): a COBOL zoned decimal whose last character carries the sign:
    /// '{' and 'A'-'I' are positive 0-9, '}' and 'J'-'R' negative 0-9; "12C" is 123, "12L" is
    /// -123. Null when s is not such a number.
    /// </summary>
    [SQLiteFunction(Name = "cobol_snum_to_int", Arguments = 1, FuncType = FunctionType.Scalar)]
    public class CobolSNumToInt : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] is DBNull) { return null; }

            string value = args[0].ToString().Trim();
            if (value.Length == 0) { return null; }

            char last = value[value.Length - 1];
            int digit;
            bool isNegative = false;

            if (last >= '0' && last <= '9') { digit = last - '0'; }
            else if (last == '{') { digit = 0; }
            else if (last >= 'A' && last <= 'I') { digit = last - 'A' + 1; }
            else if (last == '}') { digit = 0; isNegative = true; }
            else if (last >= 'J' && last <= 'R') { digit = last - 'J' + 1; isNegative = true; }
            else { return null; }

            string leading = value.Substring(0, value.Length - 1);
            if (!leading.All(char.IsDigit)) { return null; }

            long number = (leading.Length == 0 ? 0 : long.Parse(leading)) * 10 + digit;
            return isNegative ? -number : number;
        }
    }
}
