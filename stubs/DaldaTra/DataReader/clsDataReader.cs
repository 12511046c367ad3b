// Stand-in for the DaldaTra library's clsDataReader: reads the rows of a SQL query on a
// database connection, or of a delimited or fixed-width text file described by a clsSQLObject.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

using DaldaTra.Database;
using DaldaTra.SQL;

namespace DaldaTra.DataReader
{
    public class clsDataReader : IDisposable
    {
        #region declare variables

        private string _connectionString;
        private string _sql;

        private DbConnection _con;
        private DbCommand _cmd;
        private DbDataReader _reader;

        private StreamReader _file;
        private string[] _fields = new string[0];

        #endregion

        #region properties

        /// <summary>
        /// A shared, open Snowflake connection; when set it is used instead of opening one, and
        /// Dispose leaves it open.
        /// </summary>
        public OdbcConnection SnowflakeConnection { get; set; }

        public clsSQLObject SQLObject { get; private set; }

        #endregion

        #region initialize

        public void InitializeReader(string connectionString, string sql)
        {
            _connectionString = connectionString;
            _sql = sql;
            SQLObject = null;
        }

        public void InitializeReader(clsSQLObject sqlObject)
        {
            SQLObject = sqlObject;
        }

        /// <summary>
        /// One row per column: ColumnOrdinal (int), ColumnName and DataType (the .NET type's full
        /// name; text file columns are strings).
        /// </summary>
        public DataTable GetDataProfileSchemaTable()
        {
            DataTable schema = new DataTable();
            schema.Columns.Add("ColumnOrdinal", typeof(int));
            schema.Columns.Add("ColumnName", typeof(string));
            schema.Columns.Add("DataType", typeof(string));

            if (SQLObject == null)
            {
                OpenCommand();
                try
                {
                    using (DbDataReader reader = _cmd.ExecuteReader(CommandBehavior.SchemaOnly))
                    {
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            schema.Rows.Add(i, reader.GetName(i), reader.GetFieldType(i).FullName);
                        }
                    }
                }
                finally
                {
                    Dispose();
                }
            }
            else
            {
                foreach (string name in FileColumnNames())
                {
                    schema.Rows.Add(schema.Rows.Count, name, typeof(string).FullName);
                }
            }

            return schema;
        }

        private IEnumerable<string> FileColumnNames()
        {
            if (SQLObject.IsFixedWidth) { return SQLObject.Columns.Select(c => c.Name); }

            string[] firstRow;
            using (StreamReader file = new StreamReader(SQLObject.SourceFileName))
            {
                firstRow = ReadDelimitedFields(file) ?? new string[0];
            }

            if (SQLObject.IsHeader) { return firstRow; }

            return firstRow.Select((f, i) => "column_" + (i + 1).ToString("000"));
        }

        #endregion

        #region read

        private void OpenCommand()
        {
            _con = SnowflakeConnection != null && clsDb.DatabaseType(_connectionString) == DatabaseTypeEnum.Snowflake
                ? SnowflakeConnection
                : clsDb.GetDbConnection(_connectionString);
            _cmd = _con.CreateCommand();
            _cmd.CommandText = _sql;
            _cmd.CommandTimeout = 0;
        }

        public void ExecuteReader()
        {
            if (SQLObject == null)
            {
                OpenCommand();
                _reader = _cmd.ExecuteReader();
            }
            else
            {
                _file = new StreamReader(SQLObject.SourceFileName);
                if (!SQLObject.IsFixedWidth && SQLObject.IsHeader) { ReadDelimitedFields(_file); }
            }
        }

        public bool Read()
        {
            if (SQLObject == null) { return _reader.Read(); }

            if (SQLObject.IsFixedWidth)
            {
                string line = _file.ReadLine();
                if (line == null) { return false; }

                // A field past the end of a short line is missing: a null, not an empty string.
                _fields = SQLObject.Columns.Select(c => c.Position - 1 < line.Length ? line.Substring(c.Position - 1, Math.Min(c.Width, line.Length - c.Position + 1)) : null).ToArray();
                return true;
            }

            _fields = ReadDelimitedFields(_file);
            return _fields != null;
        }

        /// <summary>
        /// The fields of the next record; a field in double quotes may hold the delimiter, line
        /// breaks and "" for one quote. Null at the end of the file.
        /// </summary>
        private string[] ReadDelimitedFields(StreamReader file)
        {
            string line = file.ReadLine();
            if (line == null) { return null; }

            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool isQuoted = false;
            int i = 0;

            while (true)
            {
                if (i >= line.Length)
                {
                    string nextLine = isQuoted ? file.ReadLine() : null;
                    if (nextLine == null) { break; }
                    field.Append('\n');
                    line = nextLine;
                    i = 0;
                    continue;
                }

                char c = line[i++];
                if (isQuoted)
                {
                    if (c != '"') { field.Append(c); }
                    else if (i < line.Length && line[i] == '"') { field.Append('"'); i++; }
                    else { isQuoted = false; }
                }
                else if (c == '"' && field.Length == 0) { isQuoted = true; }
                else if (c == SQLObject.Delimiter) { fields.Add(field.ToString()); field.Clear(); }
                else { field.Append(c); }
            }

            fields.Add(field.ToString());
            return fields.ToArray();
        }

        public object this[int index]
        {
            get
            {
                if (SQLObject == null) { return _reader.IsDBNull(index) ? DBNull.Value : _reader.GetValue(index); }

                return index < _fields.Length && _fields[index] != null ? (object)_fields[index] : DBNull.Value;
            }
        }

        public DateTime GetDateTime(int index)
        {
            if (SQLObject == null) { return _reader.GetDateTime(index); }

            return DateTime.Parse(_fields[index], CultureInfo.CurrentCulture);
        }

        public void CancelReader()
        {
            if (_cmd != null) { _cmd.Cancel(); }
        }

        /// <summary>
        /// Closes the reader, command, file and connection; a shared Snowflake connection stays
        /// open, and SQLObject stays readable.
        /// </summary>
        public void Dispose()
        {
            if (_reader != null) { _reader.Dispose(); _reader = null; }
            if (_cmd != null) { _cmd.Dispose(); _cmd = null; }
            if (_con != null && _con != SnowflakeConnection) { _con.Dispose(); }
            _con = null;
            if (_file != null) { _file.Dispose(); _file = null; }
        }

        #endregion
    }
}
