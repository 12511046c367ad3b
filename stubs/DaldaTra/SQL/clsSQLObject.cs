// Stand-in for the DaldaTra library's clsSQLObject: parses one "read text file" statement, the
// layout of a delimited or fixed-width text file to profile.
using System;
using System.Collections.Generic;
using System.Text;

namespace DaldaTra.SQL
{
    public class clsSQLObjectColumn
    {
        public string Name;
        /// <summary>1 is the first character of the line.</summary>
        public int Position;
        public int Width;
    }

    public class clsSQLObject
    {
        #region examples

        public const string ExampleReadTextDelimited =
            "read text file '/path/data.csv'\n" +
            "    format    delimited\n" +
            "    delimiter ','          -- one quoted character, or the word tab\n" +
            "    header    yes          -- no: columns are named column_001, column_002, ...\n";

        public const string ExampleReadTextFixedWidth =
            "read text file '/path/data.txt'\n" +
            "    format fixed width\n" +
            "    column customer_id    1   8     -- name, first position (1 = first character), width\n" +
            "    column customer_name  9  30\n";

        #endregion

        #region declare variables

        private class clsToken
        {
            public string Text;
            public bool IsQuoted;
            public int Line;
        }

        private List<clsToken> _tokens = new List<clsToken>();
        private int _tokenIndex;

        #endregion

        #region constructor and properties

        public clsSQLObject(string text)
        {
            Delimiter = ',';
            IsHeader = true;
            Columns = new List<clsSQLObjectColumn>();

            try
            {
                Tokenize(text);
                Parse();
            }
            catch (FormatException ex)
            {
                IsParsingError = true;
                ParsingErrorMsg = ex.Message;
            }
        }

        public bool IsParsingError { get; private set; }

        public string ParsingErrorMsg { get; private set; }

        public string SourceFileName { get; private set; }

        public bool IsFixedWidth { get; private set; }

        public char Delimiter { get; private set; }

        public bool IsHeader { get; private set; }

        public List<clsSQLObjectColumn> Columns { get; private set; }

        #endregion

        #region tokenizer

        /// <summary>
        /// The first word of the statement, lower case, after whitespace and comments; empty when
        /// there is none.
        /// </summary>
        internal string FirstWord
        {
            get { return _tokens.Count == 0 || _tokens[0].IsQuoted ? string.Empty : _tokens[0].Text.ToLower(); }
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '.' || c == '$' || c == '#';
        }

        private void Tokenize(string text)
        {
            int line = 1;
            int i = 0;

            while (i < text.Length)
            {
                char c = text[i];

                if (c == '\n') { line++; i++; }
                else if (char.IsWhiteSpace(c)) { i++; }
                else if (c == '-' && i + 1 < text.Length && text[i + 1] == '-')
                {
                    while (i < text.Length && text[i] != '\n') { i++; }
                }
                else if (c == '/' && i + 1 < text.Length && text[i + 1] == '*')
                {
                    int end = text.IndexOf("*/", i + 2);
                    end = end < 0 ? text.Length : end + 2;
                    for (; i < end; i++) { if (text[i] == '\n') { line++; } }
                }
                else if (c == '\'')
                {
                    // '' inside a quoted string is one quote.
                    StringBuilder value = new StringBuilder();
                    int startLine = line;
                    i++;
                    while (true)
                    {
                        if (i >= text.Length) { throw new FormatException(string.Format("line {0}: the quoted string is not closed", startLine)); }
                        if (text[i] == '\'')
                        {
                            if (i + 1 < text.Length && text[i + 1] == '\'') { value.Append('\''); i += 2; continue; }
                            i++;
                            break;
                        }
                        if (text[i] == '\n') { line++; }
                        value.Append(text[i++]);
                    }
                    _tokens.Add(new clsToken { Text = value.ToString(), IsQuoted = true, Line = startLine });
                }
                else
                {
                    int start = i;
                    if (IsWordChar(c)) { while (i < text.Length && IsWordChar(text[i])) { i++; } }
                    else { i++; }
                    _tokens.Add(new clsToken { Text = text.Substring(start, i - start), Line = line });
                }
            }
        }

        #endregion

        #region parser

        private void Parse()
        {
            _tokenIndex = 0;

            ExpectWord("read", "'read text file'");
            ExpectWord("text", "'read text file'");
            ExpectWord("file", "'read text file'");

            clsToken fileName = Next();
            if (fileName == null || !fileName.IsQuoted) { throw Expected("the file name in quotes", fileName); }
            SourceFileName = fileName.Text;

            ExpectWord("format", "'format'");
            clsToken format = Next();
            if (IsWord(format, "delimited"))
            {
                ParseDelimited();
            }
            else if (IsWord(format, "fixed"))
            {
                ExpectWord("width", "'width' after 'fixed'");
                IsFixedWidth = true;
                ParseFixedWidth();
            }
            else
            {
                throw Expected("'delimited' or 'fixed width'", format);
            }
        }

        private void ParseDelimited()
        {
            clsToken token;
            while ((token = Next()) != null)
            {
                if (IsWord(token, "delimiter"))
                {
                    clsToken delimiter = Next();
                    if (delimiter != null && delimiter.IsQuoted && delimiter.Text.Length == 1)
                        Delimiter = delimiter.Text[0];
                    else if (IsWord(delimiter, "tab"))
                        Delimiter = '\t';
                    else
                        throw Expected("one quoted character or the word tab after 'delimiter'", delimiter);
                }
                else if (IsWord(token, "header"))
                {
                    clsToken header = Next();
                    if (IsWord(header, "yes"))
                        IsHeader = true;
                    else if (IsWord(header, "no"))
                        IsHeader = false;
                    else
                        throw Expected("yes or no after 'header'", header);
                }
                else
                {
                    throw Expected("'delimiter' or 'header'", token);
                }
            }
        }

        private void ParseFixedWidth()
        {
            do
            {
                ExpectWord("column", "'column'");

                clsToken name = Next();
                if (name == null || (!name.IsQuoted && !char.IsLetter(name.Text[0]) && name.Text[0] != '_')) { throw Expected("a column name", name); }

                clsSQLObjectColumn column = new clsSQLObjectColumn { Name = name.Text };
                column.Position = ExpectNumber("the first position of column " + name.Text + " (1 = first character)");
                column.Width = ExpectNumber("the width of column " + name.Text);
                Columns.Add(column);
            }
            while (_tokenIndex < _tokens.Count);
        }

        private clsToken Next()
        {
            return _tokenIndex < _tokens.Count ? _tokens[_tokenIndex++] : null;
        }

        private static bool IsWord(clsToken token, string word)
        {
            return token != null && !token.IsQuoted && token.Text.Equals(word, StringComparison.OrdinalIgnoreCase);
        }

        private void ExpectWord(string word, string description)
        {
            clsToken token = Next();
            if (!IsWord(token, word)) { throw Expected(description, token); }
        }

        private int ExpectNumber(string description)
        {
            clsToken token = Next();
            int value;
            if (token == null || token.IsQuoted || !int.TryParse(token.Text, out value) || value < 1) { throw Expected(description, token); }
            return value;
        }

        private FormatException Expected(string description, clsToken found)
        {
            int line = found != null ? found.Line : (_tokens.Count > 0 ? _tokens[_tokens.Count - 1].Line : 1);
            string foundText = found == null ? "the end of the statement" : "'" + found.Text + "'";
            return new FormatException(string.Format("line {0}: expected {1}, found {2}", line, description, foundText));
        }

        #endregion
    }
}
