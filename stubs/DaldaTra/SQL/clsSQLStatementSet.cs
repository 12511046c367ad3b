// Stand-in for the DaldaTra library's clsSQLStatementSet, clsSQLStatement and
// SqlStatementTypeEnum: editor text split into statements on ';' outside quotes and comments.
using System.Collections.Generic;
using System.Text;

namespace DaldaTra.SQL
{
    public enum SqlStatementTypeEnum
    {
        SqlRecordSetReader,
        SqlReadTextFile,
        SqlNonQuery
    }

    public class clsSQLStatement
    {
        public clsSQLStatement(string text)
        {
            SQL = text;
            SQLObject = new clsSQLObject(text);

            string firstWord = SQLObject.FirstWord;
            if (firstWord == "select" || firstWord == "with")
                Type = SqlStatementTypeEnum.SqlRecordSetReader;
            else if (firstWord == "read")
                Type = SqlStatementTypeEnum.SqlReadTextFile;
            else
                Type = SqlStatementTypeEnum.SqlNonQuery;
        }

        public string SQL { get; private set; }

        public SqlStatementTypeEnum Type { get; private set; }

        public clsSQLObject SQLObject { get; private set; }
    }

    public class clsSQLStatementSet
    {
        private List<clsSQLStatement> _sqlStatements = new List<clsSQLStatement>();

        public clsSQLStatementSet(string text)
        {
            StringBuilder statement = new StringBuilder();
            int i = 0;

            while (i < text.Length)
            {
                char c = text[i];

                if (c == ';')
                {
                    AddStatement(statement.ToString());
                    statement.Clear();
                    i++;
                    continue;
                }

                // Quoted strings, quoted names and comments are copied whole, so a ';' inside
                // them does not end the statement.
                int end = i + 1;
                if (c == '\'' || c == '"')
                {
                    while (end < text.Length && text[end] != c) { end++; }
                    end = System.Math.Min(end + 1, text.Length);
                }
                else if (c == '-' && i + 1 < text.Length && text[i + 1] == '-')
                {
                    while (end < text.Length && text[end] != '\n') { end++; }
                }
                else if (c == '/' && i + 1 < text.Length && text[i + 1] == '*')
                {
                    end = text.IndexOf("*/", i + 2);
                    end = end < 0 ? text.Length : end + 2;
                }

                statement.Append(text, i, end - i);
                i = end;
            }

            AddStatement(statement.ToString());
        }

        private void AddStatement(string text)
        {
            // A statement of only whitespace and comments is dropped.
            clsSQLStatement statement = new clsSQLStatement(text.Trim());
            if (statement.SQLObject.FirstWord.Length > 0)
            {
                _sqlStatements.Add(statement);
            }
        }

        public int SQLStatementCount { get { return _sqlStatements.Count; } }

        public List<clsSQLStatement> SQLStatements { get { return _sqlStatements; } }
    }
}
