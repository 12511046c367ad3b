/*
 * Profiles a tabular data source into a SQLite file that holds one profile_tb settings row, one
 * profile_columns_tb row per source column and one profile_column_NNNN_tb detail table per column.
 * The constructor creates or upgrades the two fixed tables, and the properties read and update the
 * settings row. Execute streams rows from DataReader into the clsProfileColumn objects in
 * ProfileColumns, derives inferred types and distributions, then writes every result in one queued
 * batch. The display methods read these tables back into DataTables and return null until
 * execution_dt is set. All database work shares one connection and one command, opened and closed
 * per call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

using DaldaTra.Common;
using DaldaTra.DataReader;

namespace dbProfile
{
	public class clsProfile
	{
		#region declare variables, delegates, etc...

        /// <summary>
        /// Update statements built by the two Initialize methods and run by Clear. They null the
        /// result columns of profile_tb and profile_columns_tb and leave the configuration columns
        /// (type, connection, SQL, file text, cfg_* flags, names and base types) in place, so a
        /// profile can be rerun with the same settings.
        /// </summary>
        private string _sqlClearProfileTbResultCols = String.Empty;
		private string _sqlClearProfileColumnsTbResultCols = String.Empty;

		/// <summary>
		/// type_cd values that tag rows in each profile_column_NNNN_tb table.
		/// ColumnDetailValueCounts selects a single code with an equality test, while the numeric
		/// and datetime readers select whole ranges with between, so a new numeric or datetime code
		/// has to stay inside its START and END bounds to be shown.
		/// </summary>
		private const int KEY_DISTINCT_VALUE = 0;

		private const int KEY_PATTERN_A9 = 100;
		private const int KEY_PATTERN_Aa9 = 111;
		private const int KEY_PATTERN_X = 200;

		private const int KEY_LENGTH_TRIMMED = 260;
		private const int KEY_CHAR_COUNT = 270;

		/// <summary>
		/// Longest bar BuildBarGraph draws. A count set whose maximum is 40 or less gets one star
		/// per count; a larger maximum is scaled so that it gets exactly 40 stars.
		/// </summary>
		private const int GRAPH_SCALE_MAX = 40;

		/// <summary>
		/// The detail readers order by type_cd, so the numeric sections come out in code order:
		/// metrics (310), negative/zero/positive (320), standard deviation bins (321), then the
		/// equal-width bins (322).
		/// </summary>
		private const int KEY_NUMERIC_KEY_START_VALUE = 300;
		private const int KEY_NUMERIC_METRICS = 310;
		private const int KEY_NUMERIC_DISTRIBUTION_NEG_ZERO_POS = 320;
		private const int KEY_NUMERIC_DISTRIBUTION_STDEV_1 = 321;
		private const int KEY_NUMERIC_DISTRIBUTION_STDEV_2 = 322;
		private const int KEY_NUMERIC_KEY_END_VALUE = 399;

		/// <summary>
		/// KEY_DATETIME_MIN_MAX_VALUE and KEY_DATETIME_KEY_START_VALUE are both 400. Execute writes
		/// the minimum and maximum rows under the first, and the readers recognise those rows by
		/// comparing with the second, so the two must keep the same value.
		/// </summary>
		private const int KEY_DATETIME_KEY_START_VALUE = 400;
		private const int KEY_DATETIME_MIN_MAX_VALUE = 400;
		private const int KEY_DATETIME_CENTURY = 410;
		private const int KEY_DATETIME_DECADE = 415;
		private const int KEY_DATETIME_YEAR = 420;
		private const int KEY_DATETIME_YEAR_MONTH = 425;
		private const int KEY_DATETIME_MONTH = 430;
		private const int KEY_DATETIME_DAYOFMONTH = 435;
		private const int KEY_DATETIME_WEEKDAY = 440;
		private const int KEY_DATETIME_HOUR = 445;
		private const int KEY_DATETIME_KEY_END_VALUE = 499;

		/// <summary>
		/// Grid headers with embedded line breaks. BuildInputColumnsDataTable, ValidationDataTable
		/// and ValidationDataTable2 all build their columns from these names, so the three tables
		/// have matching headers and a caller can move between them by column name.
		/// </summary>
		public const string COLUMN_TBL_COL_ID = "column\nid";
        public const string COLUMN_TBL_COL_NAME = "column\nname";
        public const string COLUMN_TBL_COL_BASE_TYPE = "base\ntype";
        public const string COLUMN_TBL_CFG_INCLUDE = "include";
        public const string COLUMN_TBL_CFG_ANALYZE_DISTINCT = "analyze\ndistinct\nvalues";
        public const string COLUMN_TBL_CFG_ANALYZE_STRING = "analyze\nstring\nvalues";
        public const string COLUMN_TBL_CFG_TEST_DATETIME = "analyze\ndatetime\nvalues";
        public const string COLUMN_TBL_CFG_TEST_DATETIME_FORMAT = "datetime\nformat\nstring";
        public const string COLUMN_TBL_CFG_TEST_NUMERIC = "analyze\nnumeric\nvalues";

        /// <summary>
        /// Output limits applied while saving. At most 50 distinct values and 50 of each pattern
        /// kind are written per column, highest counts first. Year and year-month counts are
        /// written only when a column has fewer than 25 distinct keys. The equal-width distribution
        /// uses 20 bins.
        /// </summary>
        public const int MAX_CAPTURE_DISTINCT_VALUE_COUNT = 50;
		public const int MAX_CAPTURE_A9_X_PATTERN_COUNT = 50;
		public const int MAX_CAPTURE_Aa9_X_PATTERN_COUNT = 50;
		public const int MAX_CAPTURE_DATE_VALUE_COUNT = 25;
		public const int DISTRIBUTION_BIN_COUNT = 20;

		/// <summary>
		/// Shared by every helper. Each helper opens the connection, runs its work and closes it
		/// again, so no connection stays open between calls. GetDataTableSchemaOnly swaps in a new
		/// command object, which later helpers reuse.
		/// </summary>
		private SQLiteConnection _con;
		private SQLiteCommand _cmd;

		/// <summary>
		/// Source of the SQLite connection string; exposed read-only through FileName.
		/// </summary>
		private string _fileName = string.Empty;
		/// <summary>
		/// Collects the run log during Execute; the finished text is stored in profile_tb.log_tx.
		/// </summary>
		private StringBuilder _log = new StringBuilder();
		/// <summary>
		/// Write queue: StatementsAdd appends to it, StatementsExecute runs it and then replaces it
		/// with an empty list.
		/// </summary>
		private List<string> _statements = new List<string>();

		/// <summary>
		/// Must be filled by the caller before SaveProfileColumnsTable, UpdateProfileColumnsTable
		/// or Execute. Each value's Index is both the field ordinal read from DataReader and the
		/// column_id stored in profile_columns_tb and used in the detail table name.
		/// </summary>
		public Dictionary<string, clsProfileColumn> ProfileColumns = new Dictionary<string, clsProfileColumn>();

		/// <summary>
		/// Both events are invoked directly from Execute, so a handler has to be attached to each
		/// before Execute is called.
		/// </summary>
		public event UpdateUIStatisticsDelegate UpdateUIStatistics;
		public event UpdateUIStatusDelegate UpdateUIStatus;

		/// <summary>
		/// Statistics of the current run. Execute sets them and the *Fmt1 properties format them
		/// for display; the elapsed ticks are refreshed on every 10,000th row.
		/// </summary>
		private Int32 _rowCount1 = 0;
		private Int32 _fieldCount1 = 0;
		private long _elapsedTimeComparingInTicks1 = 0;
		private string _timeToFirstRow1 = string.Empty;

		/// <summary>
		/// Must be assigned before Execute, which runs its reader, reads every row and disposes it.
		/// </summary>
		public clsDataReader DataReader;
		#endregion

		#region constructor...

		/// <summary>
		/// Construction leaves the file with current tables and at least one profile_tb row, so the
		/// properties can be read straight away. The file name is wrapped in double quotes inside
		/// the connection string, which keeps names with spaces or semicolons in one value.
		/// </summary>
		public clsProfile(string filename)
		{
			_fileName = filename;

			_con = new SQLiteConnection(string.Format("Data Source=\"{0}\"", _fileName));
			_cmd = _con.CreateCommand();

            InitializeProfileTable();
			InitializeProfileColumnsTable();
		}

		/// <summary>
		/// Creates profile_tb when absent, adds the type_tx and file_tx columns when an existing
		/// table lacks them, inserts an all-null row into an empty table and builds the statement
		/// Clear uses. Every property reads with limit 1 and every setter updates without a where
		/// clause, so the code works with this single row.
		/// </summary>
		private void InitializeProfileTable()
		{
			var sql = new StringBuilder();

			sql.Append("create table if not exists profile_tb (\n");
			sql.Append("  type_tx                        text\n");
			sql.Append(" ,connection_tx                  text\n");
			sql.Append(" ,sql_tx                         text\n");
            sql.Append(" ,file_tx                        text\n");
			sql.Append(" ,execution_dt                   text\n");
			sql.Append(" ,row_count                      integer\n");
			sql.Append(" ,log_tx                         text\n");
			sql.Append(" ,error_flg                      text\n");
			sql.Append(")");

			// A queue of one statement runs without a transaction; create table if not exists does
			// nothing when the table is already present.
			StatementsClear();
			StatementsAdd(sql.ToString());
			StatementsExecute();

			// alter table to add type_tx column...
			var isMissing = true;
			// isMissing stays true when the column is absent. That state triggers the alter, which
			// brings profile files created with an older schema up to date. The same test repeats
			// for each added column below.
			foreach (DataRow row in GetDataTableSchemaOnly("select * from profile_tb").Rows)
				if (row["ColumnName"].ToString() == "type_tx")
				{
					isMissing = false;
					break;
				}
			// The column check reads the schema of a select over the table, whose ColumnName rows
			// list the current columns; alter table add column appends the column with nulls in
			// existing rows.
			if (isMissing)
			{
				StatementsClear();
				StatementsAdd("alter table profile_tb add column type_tx text");
				StatementsExecute();
			}

            // alter table to add file_tx column...
            isMissing = true;
            foreach (DataRow row in GetDataTableSchemaOnly("select * from profile_tb").Rows)
                if (row["ColumnName"].ToString() == "file_tx")
                {
                    isMissing = false;
                    break;
                }
            if (isMissing)
            {
                StatementsClear();
                StatementsAdd("alter table profile_tb add column file_tx text");
                StatementsExecute();
            }

            // insert a default (empty) record in profile_tb if it doesn't exist
            if (ExecuteScalar("select count(*) from profile_tb").ToString().Equals("0"))
            {
                // count(*) comes back as a number whose text is "0" only for an empty table. The
                // inserted row has every column null, giving the setters and Execute a row to
                // update.
                sql = new StringBuilder();
                sql.AppendLine("insert into profile_tb (");
                sql.AppendLine("    type_tx");
                sql.AppendLine("   ,connection_tx");
                sql.AppendLine("   ,sql_tx");
                sql.AppendLine("   ,file_tx");
                sql.AppendLine("   ,execution_dt");
                sql.AppendLine("   ,row_count");
                sql.AppendLine("   ,log_tx");
                sql.AppendLine("   ,error_flg)");
                sql.AppendLine("   values(null,null,null,null,null,null,null,null)");
                StatementsClear();
                StatementsAdd(sql.ToString());
                StatementsExecute();
            }

            // create sql to clear result columns for a new profile run
            _sqlClearProfileTbResultCols = "update profile_tb set execution_dt = null, row_count = null, log_tx = null, error_flg = null";
        }

		/// <summary>
		/// Creates profile_columns_tb when absent, adds four columns that tables built by older
		/// schemas lack, and builds the statement Clear uses. column_id is the integer primary key,
		/// so each source column has at most one row, matched by ordinal.
		/// </summary>
		private void InitializeProfileColumnsTable()
		{
			var sql = new StringBuilder();

            sql.AppendLine("create table if not exists profile_columns_tb (");
            sql.AppendLine(" column_id                   integer primary key");
            sql.AppendLine(",column_name                 text");
            sql.AppendLine(",base_type                   text");
            sql.AppendLine(",cfg_is_include_flg                 text");
            sql.AppendLine(",cfg_is_analyze_distinct_flg        text");
            sql.AppendLine(",cfg_is_analyze_string_flg          text");
            sql.AppendLine(",cfg_is_test_datetime_flg           text");
            sql.AppendLine(",cfg_test_datetime_format           text");
            sql.AppendLine(",cfg_is_test_numeric_flg            text");
            sql.AppendLine(",inferred_type               text");
            sql.AppendLine(",row_count                   integer");
            sql.AppendLine(",null_count                  integer");
            sql.AppendLine(",empty_count                 integer");
            sql.AppendLine(",blank_count                 integer");
            sql.AppendLine(",populated_count             integer");
            sql.AppendLine(",populated_percent           real");
            sql.AppendLine(",datetime_error_count        integer");
            sql.AppendLine(",datetime_percent            real");
            sql.AppendLine(",datetime_min_value          text");
            sql.AppendLine(",datetime_max_value          text");
            sql.AppendLine(",numeric_error_count         integer");
            sql.AppendLine(",numeric_percent             real");
            sql.AppendLine(",distinct_count              integer");
            sql.AppendLine(",distinct_percent            real");
            sql.AppendLine(",is_distinct_max_flg         text");
            sql.AppendLine(",rows_to_distinct_max        integer");
            sql.AppendLine(",pattern_A9_count            integer");
            sql.AppendLine(",is_pattern_A9_count_max_flg text");
            sql.AppendLine(",pattern_Aa9_count            integer");
            sql.AppendLine(",is_pattern_Aa9_count_max_flg text");
            sql.AppendLine(",pattern_X_count             integer");
            sql.AppendLine(",is_pattern_X_count_max_flg  text");
            sql.AppendLine(",length_trimmed_count            integer");
            sql.AppendLine(",is_length_trimmed_count_max_flg text");
            sql.AppendLine(",leading_whitespace_count    integer");
            sql.AppendLine(",trailing_whitespace_count   integer");
            sql.AppendLine(",low_character_count         integer");
            sql.AppendLine(",high_character_count        integer");
            sql.AppendLine(",string_max_len              integer");
            sql.AppendLine(",numeric_min_value            integer");
            sql.AppendLine(",numeric_max_value            integer");
            sql.AppendLine(",numeric_negative_value_count integer");
            sql.AppendLine(",numeric_zero_value_count     integer");
            sql.AppendLine(",numeric_positive_value_count integer");
            sql.AppendLine(")");

			// The created table already includes the four columns tested below; the checks only
			// change tables created before those columns existed.
			StatementsClear();
			StatementsAdd(sql.ToString());
			StatementsExecute();

			// alter table to add pattern_Aa9_count column...
			var isMissing = true;
			foreach (DataRow row in GetDataTableSchemaOnly("select * from profile_columns_tb").Rows)
				if (row["ColumnName"].ToString() == "pattern_Aa9_count")
				{
					isMissing = false;
					break;
				}
			if (isMissing)
			{
				StatementsClear();
				StatementsAdd("alter table profile_columns_tb add column pattern_Aa9_count integer");
				StatementsExecute();
			}

			// alter table to add is_pattern_Aa9_count_max_flg column...
			isMissing = true;
			foreach (DataRow row in GetDataTableSchemaOnly("select * from profile_columns_tb").Rows)
				if (row["ColumnName"].ToString() == "is_pattern_Aa9_count_max_flg")
				{
					isMissing = false;
					break;
				}
			if (isMissing)
			{
				StatementsClear();
				StatementsAdd("alter table profile_columns_tb add column is_pattern_Aa9_count_max_flg text");
				StatementsExecute();
			}

				// alter table to add datetime_min_value column...
			isMissing = true;
			foreach (DataRow row in GetDataTableSchemaOnly("select * from profile_columns_tb").Rows)
				if (row["ColumnName"].ToString() == "datetime_min_value")
				{
					isMissing = false;
					break;
				}
			if (isMissing)
			{
				StatementsClear();
				StatementsAdd("alter table profile_columns_tb add column datetime_min_value text");
				StatementsExecute();
			}

			// alter table to add datetime_max_value column...
			isMissing = true;
			foreach (DataRow row in GetDataTableSchemaOnly("select * from profile_columns_tb").Rows)
				if (row["ColumnName"].ToString() == "datetime_max_value")
				{
					isMissing = false;
					break;
				}
			if (isMissing)
			{
				StatementsClear();
				StatementsAdd("alter table profile_columns_tb add column datetime_max_value text");
				StatementsExecute();
			}

            // Lists every result column but no cfg_* column, column_id, column_name or base_type.
            // It has no where clause, so Clear resets the results of every row and keeps their
            // configuration.
            sql = new StringBuilder();
            sql.AppendLine("update profile_columns_tb set");
            sql.AppendLine("   inferred_type = null");
            sql.AppendLine("  ,row_count = null");
            sql.AppendLine("  ,null_count = null");
            sql.AppendLine("  ,empty_count = null");
            sql.AppendLine("  ,blank_count = null");
            sql.AppendLine("  ,populated_count = null");
            sql.AppendLine("  ,populated_percent = null");
            sql.AppendLine("  ,datetime_error_count = null");
            sql.AppendLine("  ,datetime_percent = null");
			sql.AppendLine("  ,datetime_min_value = null");
			sql.AppendLine("  ,datetime_max_value = null");
			sql.AppendLine("  ,numeric_error_count = null");
            sql.AppendLine("  ,numeric_percent = null");
            sql.AppendLine("  ,distinct_count = null");
            sql.AppendLine("  ,distinct_percent = null");
            sql.AppendLine("  ,is_distinct_max_flg = null");
            sql.AppendLine("  ,rows_to_distinct_max = null");
            sql.AppendLine("  ,pattern_A9_count = null");
            sql.AppendLine("  ,is_pattern_A9_count_max_flg = null");
			sql.AppendLine("  ,pattern_Aa9_count = null");
			sql.AppendLine("  ,is_pattern_Aa9_count_max_flg = null");
			sql.AppendLine("  ,pattern_X_count = null");
            sql.AppendLine("  ,is_pattern_X_count_max_flg = null");
            sql.AppendLine("  ,length_trimmed_count = null");
			sql.AppendLine("  ,is_length_trimmed_count_max_flg = null");
			sql.AppendLine("  ,leading_whitespace_count = null");
            sql.AppendLine("  ,trailing_whitespace_count = null");
            sql.AppendLine("  ,low_character_count = null");
            sql.AppendLine("  ,high_character_count = null");
            sql.AppendLine("  ,string_max_len = null");
			sql.AppendLine("  ,numeric_min_value            = null");
			sql.AppendLine("  ,numeric_max_value            = null");
			sql.AppendLine("  ,numeric_negative_value_count = null");
			sql.AppendLine("  ,numeric_zero_value_count     = null");
			sql.AppendLine("  ,numeric_positive_value_count = null");

			_sqlClearProfileColumnsTbResultCols = sql.ToString();
        }

		#endregion

		#region instance methods...

		public string FileName
        {
            get { return _fileName; }
		}

		public ProfileTypeEnum Type
		{
			get
			{
				var result = ExecuteScalar("select type_tx from profile_tb limit 1");

				// A null type_tx comes back as DBNull rather than null, and its empty text falls
				// to Database. Only the exact text "File" yields File; null arrives only when the
				// table has no row.
				if (result != null)
				{
					if (result.ToString() == "File")
						return ProfileTypeEnum.File;
					else
						return ProfileTypeEnum.Database;
				}
				else
					return ProfileTypeEnum.Database;
			}
			set
			{
				StatementsClear();
				// Stores the enum member name, so ProfileTypeEnum.File is saved as "File", the
				// only text the getter compares against.
				StatementsAdd("update profile_tb set type_tx = " + clsAppUtility.DelimitString(value.ToString()));
				StatementsExecute();
			}
		}

		/// <summary>
		/// A null connection_tx comes back as DBNull, whose text is empty, so a fresh profile
		/// returns an empty string; the null branch covers a table with no row. SQL and FileText
		/// follow the same pattern for sql_tx and file_tx.
		/// </summary>
		public string ConnectionString
		{
			get
			{
				var result = ExecuteScalar("select connection_tx from profile_tb limit 1");

				if (result != null)
					return result.ToString();
				else
					return string.Empty;
			}
		    set
		    {
		        StatementsClear();
		        StatementsAdd("update profile_tb set connection_tx = " + clsAppUtility.DelimitString(value));
		        StatementsExecute();
		    } 
		}

		public string SQL
		{
			get
			{
				var result = ExecuteScalar("select sql_tx from profile_tb limit 1");

				if (result != null)
					return result.ToString();
				else
					return string.Empty;
			}
			set
			{
				StatementsClear();
				StatementsAdd("update profile_tb set sql_tx = " + clsAppUtility.DelimitString(value));
				StatementsExecute();
			}
		}

        public string FileText
        {
            get
            {
                var result = ExecuteScalar("select file_tx from profile_tb limit 1");

                if (result != null)
                    return result.ToString();
                else
                    return string.Empty;
            }
            set
            {
                StatementsClear();
                StatementsAdd("update profile_tb set file_tx = " + clsAppUtility.DelimitString(value));
                StatementsExecute();
            }
        }

		/// <summary>
		/// Execute writes "Y" or "N"; a flag cleared to null by Clear reads as not "Y", so IsError
		/// is false before a first run.
		/// </summary>
		public bool IsError
		{
			get
			{
				var result = ExecuteScalar("select error_flg from profile_tb limit 1");

				return (result.ToString().Equals("Y"));
			}
		}

		/// <summary>
		/// execution_dt is written only by Execute and nulled by Clear. A null value returns as
		/// DBNull with empty text, so a new or cleared profile reads as not completed, and each
		/// display method below returns null in that state.
		/// </summary>
		public bool IsCompleted
		{
			get
			{
				var result = ExecuteScalar("select execution_dt from profile_tb limit 1");

				return (result.ToString() != string.Empty);
			}
		}

		public string Log
		{
			get
			{
				var result = ExecuteScalar("select log_tx from profile_tb limit 1");

				if (result != null)
					return result.ToString();
				else
					return string.Empty;
			}
		}

		/// <summary>
		/// columnIndex is matched against column_id directly, which starts at zero, while the grids
		/// from ColumnsDataTable display column_id + 1.
		/// </summary>
		public string GetColumnNameByIndex(int columnIndex)
		{
			if (!IsCompleted)
				return null;

			// get name of column that was clicked.

			var columnName = ExecuteScalar("select column_name from profile_columns_tb where column_id = " + columnIndex.ToString() + " limit 1").ToString();

			return columnName;
		}

		/// <summary>
		/// count(*) comes back boxed as a 64-bit integer, hence the cast to long. ColumnsDataTable
		/// and ColumnsDataTable2 use these four properties to decide which optional result columns
		/// to select.
		/// </summary>
		public bool IsAnyColumnInclude
		{
			get
			{
				var count = ExecuteScalar("select count(*) as row_count from profile_columns_tb where cfg_is_include_flg = 'Y'");

				return ((long)count > 0);
			}
		}

		public bool IsAnyColumnConfigAnalyzeDistinct
		{
			get
			{
				var count = ExecuteScalar("select count(*) as row_count from profile_columns_tb where cfg_is_analyze_distinct_flg = 'Y'");

				return ((long)count > 0);
			}
		}

		public bool IsAnyColumnConfigAnalyzeString
		{
			get
			{
				var result = ExecuteScalar("select count(*) as row_count from profile_columns_tb where cfg_is_analyze_string_flg = 'Y'");

				return ((long)result > 0);
			}
		}

		public bool IsAnyColumnConfigTestDateTime
		{
			get
			{
				var result = ExecuteScalar("select count(*) as row_count from profile_columns_tb where cfg_is_test_datetime_flg = 'Y'");

				return ((long)result > 0);
			}
		}

		public bool IsAnyColumnConfigTestNumeric
		{
			get
			{
				var result = ExecuteScalar("select count(*) as row_count from profile_columns_tb where cfg_is_test_numeric_flg = 'Y'");

				return ((long)result > 0);
			}
		}

		/// <summary>
		/// Summary grid with one row per included column. Each "~" in a header alias marks where
		/// the header text breaks. An optional group of columns is selected when any column has
		/// that option set, so columns without it show null there.
		/// </summary>
		public DataTable ColumnsDataTable()
		{
			if (!IsCompleted)
				return null;

			var sql = new StringBuilder();

			sql.AppendLine("select");
			// Shows column_id + 1, so the first source column is numbered 1 in the grid.
			sql.AppendLine("  cast(column_id as int) + 1 as [ ]");
			sql.AppendLine(" ,column_name as [column]");
			sql.AppendLine(" ,base_type as [base~type]");
			sql.AppendLine(" ,inferred_type as [inferred~type]");
			sql.AppendLine(" ,null_count        as [#db null~count]");
			sql.AppendLine(" ,empty_count       as [#empty~string~count]");
			sql.AppendLine(" ,blank_count       as [#blank~string~count]");
			sql.AppendLine(" ,populated_count   as [#populated~count]");
			sql.AppendLine(" ,populated_percent as [%populated~percent]");
			// Text bar of up to 20 stars. A populated_percent of 0.5 gives round(10) = 10 stars;
			// 0.02 gives round(0.4) = 0 and shows "-" so a small non-zero value stays visible;
			// exactly 0 gives an empty string.
			sql.AppendLine(" ,case when populated_percent                        = 0 then ''");
			sql.AppendLine("  when cast(round(populated_percent * 20, 0) as int) = 0 then '-'");
			sql.AppendLine("  else replicate('*', cast(round(populated_percent * 20, 0) as int))");
			sql.AppendLine("  end as populated");

			// The same flag also gates the min/max date columns further down, so the datetime
			// columns are added in two separate places.
			if (IsAnyColumnConfigTestDateTime)
				sql.AppendLine(" ,datetime_percent as [%percent~datetime]");

			if (IsAnyColumnConfigTestNumeric)
				sql.AppendLine(" ,numeric_percent as [%percent~numeric]");

			if (IsAnyColumnConfigAnalyzeDistinct)
			{
				sql.AppendLine(" ,distinct_count       as [#distinct~value~count]");
				// When the distinct limit was not reached, the row count at which it was reached
				// means nothing, so it is shown as null.
				sql.AppendLine(" ,case when is_distinct_max_flg = 'no' then null else rows_to_distinct_max end as [#rows to~max~distinct]");
			}

			if (IsAnyColumnConfigAnalyzeString)
			{
				sql.AppendLine(" ,leading_whitespace_count  as [#lead~ws~count]");
				sql.AppendLine(" ,trailing_whitespace_count as [#trail~ws~count]");
				sql.AppendLine(" ,low_character_count  as [#low~char~count]");
				sql.AppendLine(" ,high_character_count as [#high~char~count]");
			}

			if (IsAnyColumnConfigTestDateTime)
			{
				sql.AppendLine(" ,datetime_min_value            as [date~min~value]");
				sql.AppendLine(" ,datetime_max_value            as [date~max~value]");
			}

			if (IsAnyColumnConfigTestNumeric)
			{
				sql.AppendLine(" ,numeric_min_value            as [#numeric~min~value]");
				sql.AppendLine(" ,numeric_max_value            as [#numeric~max~value]");
			}

			sql.AppendLine("from profile_columns_tb");
			sql.AppendLine("where cfg_is_include_flg = 'Y'");
			sql.AppendLine("order by column_id");

			return GetDataTable(sql.ToString());
		}

        /// <summary>
        /// Same query as ColumnsDataTable with "\n" line breaks in the header aliases instead of
        /// "~", after which result columns that hold no value in any row are removed.
        /// </summary>
        public DataTable ColumnsDataTable2()
        {
            if (!IsCompleted)
                return null;

            var sql = new StringBuilder();

            sql.AppendLine("select");
            sql.AppendLine("  cast(column_id as int) + 1 as [ ]");
            sql.AppendLine(" ,column_name as [column]");
            sql.AppendLine(" ,base_type as [base\ntype]");
            sql.AppendLine(" ,inferred_type as [inferred\ntype]");
            sql.AppendLine(" ,null_count        as [#db null\ncount]");
            sql.AppendLine(" ,empty_count       as [#empty\nstring\ncount]");
            sql.AppendLine(" ,blank_count       as [#blank\nstring\ncount]");
            sql.AppendLine(" ,populated_count   as [#populated\ncount]");
            sql.AppendLine(" ,populated_percent as [%populated\npercent]");
            sql.AppendLine(" ,case when populated_percent                        = 0 then ''");
            sql.AppendLine("  when cast(round(populated_percent * 20, 0) as int) = 0 then '-'");
            sql.AppendLine("  else replicate('*', cast(round(populated_percent * 20, 0) as int))");
            sql.AppendLine("  end as populated");

            if (IsAnyColumnConfigTestDateTime)
                sql.AppendLine(" ,datetime_percent as [%percent\ndatetime]");

            if (IsAnyColumnConfigTestNumeric)
                sql.AppendLine(" ,numeric_percent as [%percent\nnumeric]");

            if (IsAnyColumnConfigAnalyzeDistinct)
            {
                sql.AppendLine(" ,distinct_count       as [#distinct\nvalue\ncount]");
                sql.AppendLine(" ,case when is_distinct_max_flg = 'no' then null else rows_to_distinct_max end as [#rows to\nmax\ndistinct]");
            }

            if (IsAnyColumnConfigAnalyzeString)
            {
                sql.AppendLine(" ,leading_whitespace_count  as [#lead\nws\ncount]");
                sql.AppendLine(" ,trailing_whitespace_count as [#trail\nws\ncount]");
                sql.AppendLine(" ,low_character_count  as [#low\nchar\ncount]");
                sql.AppendLine(" ,high_character_count as [#high\nchar\ncount]");
            }

            if (IsAnyColumnConfigTestDateTime)
            {
                sql.AppendLine(" ,datetime_min_value            as [date\nmin\nvalue]");
                sql.AppendLine(" ,datetime_max_value            as [date\nmax\nvalue]");
            }

            if (IsAnyColumnConfigTestNumeric)
            {
                sql.AppendLine(" ,numeric_min_value            as [#numeric\nmin\nvalue]");
                sql.AppendLine(" ,numeric_max_value            as [#numeric\nmax\nvalue]");
            }

            sql.AppendLine("from profile_columns_tb");
            sql.AppendLine("where cfg_is_include_flg = 'Y'");
            sql.AppendLine("order by column_id");

            // The fill opens and closes the connection itself, so no explicit open is needed here.
            var dt = GetDataTable(sql.ToString());

            // remove columns without any values...
			for (var i = dt.Columns.Count - 1; i >= 0; i--)
			{
				// Columns are walked from last to first so RemoveAt does not shift the indexes
				// still to be visited. A column stays if any row has a non-DBNull value; with no
				// rows at all every column, headers included, is removed.
				var remove = true;
				for (var j = 0; j < dt.Rows.Count; j++)
				{
					if (dt.Rows[j][i] != DBNull.Value)
					{
						remove = false;
						break;
					}
				}

				if (remove)
					dt.Columns.RemoveAt(i);
			}

			return dt;
		}

        #region column detail

		/// <summary>
		/// Returns the summary results of one column as a two-column name/result table. A first
		/// query reads the column's option flags, which decide which result groups the second query
		/// selects.
		/// </summary>
		public DataTable ColumnDetail(int columnIndex)
		{
			if (!IsCompleted)
				return null;

			var sql = new StringBuilder();
			DataTable dt;

			// get column configuration info to facilitate how output is laid out...

			sql.AppendLine("select");
			sql.AppendLine("   column_name");
			sql.AppendLine("  ,cfg_is_include_flg");
			sql.AppendLine("  ,cfg_is_analyze_distinct_flg");
			sql.AppendLine("  ,cfg_is_analyze_string_flg");
			sql.AppendLine("  ,cfg_is_test_datetime_flg");
			sql.AppendLine("  ,cfg_is_test_numeric_flg");
			sql.AppendLine("from profile_columns_tb");
			sql.AppendLine("where column_id = " + columnIndex.ToString());
			dt = GetDataTable(sql.ToString());

			// Reads row 0 directly, so columnIndex has to match an existing column_id.
			var columnName = dt.Rows[0]["column_name"].ToString();
		    var isDistinct = dt.Rows[0]["cfg_is_analyze_distinct_flg"].ToString().Equals("Y");
		    var isString = dt.Rows[0]["cfg_is_analyze_string_flg"].ToString().Equals("Y");
		    var isDateTime = dt.Rows[0]["cfg_is_test_datetime_flg"].ToString().Equals("Y");
		    var isNumeric = dt.Rows[0]["cfg_is_test_numeric_flg"].ToString().Equals("Y");

			// analysis results...

			sql = new StringBuilder();
			// Each selected column becomes one row of the returned table after the pivot below.
			// The "null as dummyN" columns become spacer rows with an empty result, separating the
			// groups on screen.
			sql.AppendLine("select");
			sql.AppendLine("   base_type as [base data type]");
			sql.AppendLine("  ,inferred_type as [inferred data type]");
			sql.AppendLine("  ,null as dummy1");
			sql.AppendLine("  ,null_count as [#database null count]");
			sql.AppendLine("  ,empty_count as [#empty string count]");
			sql.AppendLine("  ,blank_count as [#blank string count]");
			sql.AppendLine("  ,populated_count as [#populated count]");
			sql.AppendLine("  ,populated_percent as [%populated percent]");
			sql.AppendLine("  ,null as dummy2");

			if (isDateTime)
			{
				sql.AppendLine("  ,datetime_error_count as [#datetime error count]");
				sql.AppendLine("  ,datetime_percent as [%percent datetime]");
				sql.AppendLine("  ,null as dummy7");
			}

			if (isNumeric)
			{
				sql.AppendLine("  ,numeric_error_count as [#numeric error count]");
				sql.AppendLine("  ,numeric_percent as [%percent numeric]");
				sql.AppendLine("  ,null as dummy8");
			}

			if (isDistinct)
			{
				sql.AppendLine("  ,distinct_count as [#distinct value count]");
				sql.AppendLine("  ,is_distinct_max_flg as [reached max distinct]");
				sql.AppendLine("  ,rows_to_distinct_max as [#rows to max distinct]");
				sql.AppendLine("  ,distinct_percent as [%percent distinct]");
				sql.AppendLine("  ,null as dummy6");
			}

			if (isString)
			{
				sql.AppendLine("  ,pattern_X_count as [#pattern X count]");
				sql.AppendLine("  ,is_pattern_X_count_max_flg as [reached max pattern X count]");
				sql.AppendLine("  ,null as dummy4");
				sql.AppendLine("  ,pattern_A9_count as [#pattern A9 count]");
				sql.AppendLine("  ,is_pattern_A9_count_max_flg as [reached max pattern A9 count]");
				sql.AppendLine("  ,null as dummy4");
				sql.AppendLine("  ,string_max_len as [#max length]");
				sql.AppendLine("  ,length_trimmed_count as [#length distinct count]");
				sql.AppendLine("  ,is_length_trimmed_count_max_flg as [reached max distinct length count]");
				sql.AppendLine("  ,null as dummy4");
				sql.AppendLine("  ,leading_whitespace_count as [#leading whitespace count]");
				sql.AppendLine("  ,trailing_whitespace_count as [#trailing whitespace count]");
				sql.AppendLine("  ,null as dummy3");
				sql.AppendLine("  ,low_character_count as [#low character count]");
				sql.AppendLine("  ,high_character_count as [#high character count]");
				sql.AppendLine("  ,null as dummy4");
			}

			sql.AppendLine("from profile_columns_tb");
			sql.AppendLine("where column_id = " + columnIndex.ToString());

			dt = GetDataTable(sql.ToString());

            // The first column's header is the profiled column's name, so the grid caption
            // identifies the column.
            var dt2 = new DataTable();
			dt2.Columns.Add(columnName);
			dt2.Columns.Add("result");

			dt2.BeginLoadData();

			// Pivots the single result row: each result column adds one row holding its alias and
			// its value as text, and a DBNull value shows as an empty string.
			foreach (DataColumn column in dt.Columns)
				dt2.Rows.Add(new object[] { column.ColumnName, dt.Rows[0][column.ColumnName].ToString() });

			dt2.EndLoadData();

			return dt2;
		}

		/// <summary>
		/// Builds one three-column table (label, result, graph) holding the numeric section and
		/// then the datetime section from the column's detail table. Every section header,
		/// including the first, is preceded by an empty row. Each section appears when the base
		/// type matches or when the matching test was configured.
		/// </summary>
		public DataTable XColumnDetailAnalysis(int columnIndex)
		{
			if (!IsCompleted)
				return null;

			var sql = new StringBuilder();

			// get additional column configuration info to facilitate how output is laid out...

			sql.Append("\nselect column_name, base_type, cfg_is_test_datetime_flg, cfg_is_test_numeric_flg");
			sql.Append("\nfrom profile_columns_tb");
			sql.Append("\nwhere column_id = " + columnIndex.ToString());

			var dt = GetDataTable(sql.ToString());
            var columnName = dt.Rows[0]["column_name"].ToString();

			var columnType = clsProfileColumn.BaseColumnCatagoryFromString(dt.Rows[0]["base_type"].ToString());
			var isDateTime = dt.Rows[0]["cfg_is_test_datetime_flg"].ToString() == "Y";
			var isNumeric = dt.Rows[0]["cfg_is_test_numeric_flg"].ToString() == "Y";

			// numeric results - if numberic type column or numeric test configured for non-numeric column...

			var dt2 = new DataTable();
			dt2.Columns.Add(columnName);
			dt2.Columns.Add("result");
			dt2.Columns.Add("graph");

			// The non-short-circuit | still gives a plain logical or. A numeric base type shows
			// the section even without the numeric test flag.
			if (((columnType == ProfileColumnTypeEnum.NumericInteger || columnType == ProfileColumnTypeEnum.NumericReal) | isNumeric))
			{
				sql = new StringBuilder();
				sql.Append("\nselect type_cd, desc_tx, value_tx, count_qy, graph_tx");
				// Detail table names pad the index to four digits, so column 7 reads from
				// profile_column_0007_tb.
				sql.Append("\nfrom profile_column_" + (columnIndex).ToString("0000") + "_tb");
				sql.Append("\nwhere type_cd between " + KEY_NUMERIC_KEY_START_VALUE + " and " + KEY_NUMERIC_KEY_END_VALUE);
				// Ordering by type_cd, desc_tx and value_tx groups the rows into sections in code
				// order. Metric descriptions start with "01:" to "04:" and bin labels with "bin
				// 01" and so on, so they come out in that order too.
				sql.Append("\norder by 1,2,3");

				var dt3 = GetDataTable(sql.ToString());

				// No numeric code is 0, so the first row always opens a section.
				var lastTypeCode = 0;

				dt2.BeginLoadData();
				foreach (DataRow dr in dt3.Rows)
				{
					var typeCode = int.Parse(dr["type_cd"].ToString());

					// A header row begins with "<h>", the only mark setting it apart from the data
					// rows; an unexpected code in the range still gets a header.
					if (typeCode != lastTypeCode)
					{
						dt2.Rows.Add(new object[] { DBNull.Value, DBNull.Value, DBNull.Value });

						switch (typeCode)
						{
							case KEY_NUMERIC_METRICS:
								dt2.Rows.Add(new object[] { "<h>numeric metrics"
									, DBNull.Value
									, DBNull.Value });
								break;
							case KEY_NUMERIC_DISTRIBUTION_NEG_ZERO_POS:
								dt2.Rows.Add(new object[] { "<h>negative/zero/positive distribution"
									, DBNull.Value
									, DBNull.Value });
								break;
							case KEY_NUMERIC_DISTRIBUTION_STDEV_1:
								dt2.Rows.Add(new object[] { "<h>standard deviation distribution"
									, DBNull.Value
									, DBNull.Value });
								break;
							case KEY_NUMERIC_DISTRIBUTION_STDEV_2:
								dt2.Rows.Add(new object[] { "<h>expanded distribution"
										, DBNull.Value
										, DBNull.Value });
								break;
							default:
								dt2.Rows.Add(new object[] { "<h><unanticipated catagory>"
									, DBNull.Value
									, DBNull.Value });
								break;
						}
					}

					lastTypeCode = typeCode;

					// Metric rows show the description and value with no graph; the bin rows show
					// "#" plus the bin label, the count and its star bar.
					if (typeCode == KEY_NUMERIC_METRICS)
                        dt2.Rows.Add(new object[] {
                            dr["desc_tx"].ToString()
                                , dr["value_tx"].ToString()
                                , DBNull.Value});
					else
                        dt2.Rows.Add(new object[] {
                            "#" + dr["value_tx"].ToString()
                                , dr["count_qy"].ToString()
                                , dr["graph_tx"].ToString()});
                }
				dt2.EndLoadData();
			}

			// datetime results - if datetime type column or datetime test configured for non-numeric column...

			if ((columnType == ProfileColumnTypeEnum.DateTime | isDateTime))
			{
				// Same layout as the numeric section, reading codes 400 to 499.
				sql = new StringBuilder();
				sql.Append("\nselect type_cd, desc_tx, value_tx, count_qy, graph_tx");
				sql.Append("\nfrom profile_column_" + (columnIndex).ToString("0000") + "_tb");
				sql.Append("\nwhere type_cd between " + KEY_DATETIME_KEY_START_VALUE + " and " + KEY_DATETIME_KEY_END_VALUE);
				sql.Append("\norder by 1,2,3");

				var dt3 = GetDataTable(sql.ToString());

				var lastTypeCode = 0;

				dt2.BeginLoadData();
				foreach (DataRow dr in dt3.Rows)
				{
					var typeCode = int.Parse(dr["type_cd"].ToString());

					if (typeCode != lastTypeCode)
					{
						dt2.Rows.Add(new object[] { DBNull.Value, DBNull.Value, DBNull.Value });

						switch (typeCode)
						{
							case KEY_DATETIME_KEY_START_VALUE:
								dt2.Rows.Add(new object[] { "<h>minimum/maximum values"
									, DBNull.Value
									, DBNull.Value });
								break;
							case KEY_DATETIME_CENTURY:
								dt2.Rows.Add(new object[] { "<h>century counts"
									, DBNull.Value
									, DBNull.Value });
								break;
							case KEY_DATETIME_DECADE:
								dt2.Rows.Add(new object[] { "<h>decade counts"
									, DBNull.Value
									, DBNull.Value });
								break;
							case KEY_DATETIME_YEAR:
								dt2.Rows.Add(new object[] { "<h>year counts"
									, DBNull.Value
									, DBNull.Value });
								break;
							case KEY_DATETIME_YEAR_MONTH:
								dt2.Rows.Add(new object[] { "<h>year and month counts"
									, DBNull.Value
									, DBNull.Value });
								break;
							case KEY_DATETIME_MONTH:
								dt2.Rows.Add(new object[] { "<h>month counts"
									, DBNull.Value
									, DBNull.Value });
								break;
							case KEY_DATETIME_DAYOFMONTH:
								dt2.Rows.Add(new object[] { "<h>day of month counts"
									, DBNull.Value
									, DBNull.Value });
								break;
							case KEY_DATETIME_WEEKDAY:
								dt2.Rows.Add(new object[] { "<h>weekday counts"
									, DBNull.Value
									, DBNull.Value });
								break;
							case KEY_DATETIME_HOUR:
								dt2.Rows.Add(new object[] { "<h>hour counts"
									, DBNull.Value
									, DBNull.Value });
								break;
							default:
								dt2.Rows.Add(new object[] { "<h><unanticipated catagory>"
									, DBNull.Value
									, DBNull.Value });
								break;
						}
					}

					lastTypeCode = typeCode;

					// The minimum and maximum rows show the description and formatted date; their
					// graph_tx is null, so the graph cell is empty.
					if (typeCode == KEY_DATETIME_KEY_START_VALUE)
                        dt2.Rows.Add(new object[] {
                            dr["desc_tx"].ToString()
                                , dr["value_tx"].ToString()
                                , dr["graph_tx"].ToString()});
					else
                        dt2.Rows.Add(new object[] {
                            "#" + dr["value_tx"].ToString()
                            , dr["count_qy"].ToString()
                            , dr["graph_tx"].ToString()});
                }
                dt2.EndLoadData();
			}

            return dt2;
        }

		/// <summary>
		/// Numeric section of XColumnDetailAnalysis on its own. The isFirstPass flag skips the
		/// empty row before the first header, so the table starts with a header.
		/// </summary>
		public DataTable ColumnDetailNumeric(int columnIndex)
		{
			if (!IsCompleted)
				return null;

			var sql = new StringBuilder();

			// get additional column configuration info to facilitate how output is laid out...

			sql.Append("\nselect column_name, base_type, cfg_is_test_numeric_flg");
			sql.Append("\nfrom profile_columns_tb");
			sql.Append("\nwhere column_id = " + columnIndex.ToString());

			var dt = GetDataTable(sql.ToString());
			var columnName = dt.Rows[0]["column_name"].ToString();

			var columnType = clsProfileColumn.BaseColumnCatagoryFromString(dt.Rows[0]["base_type"].ToString());
			var isNumeric = dt.Rows[0]["cfg_is_test_numeric_flg"].ToString() == "Y";

			// numeric results - if numberic type column or numeric test configured for non-numeric column...

			var dt2 = new DataTable();
			dt2.Columns.Add(columnName);
			dt2.Columns.Add("result");
			dt2.Columns.Add("graph");

			if ((columnType == ProfileColumnTypeEnum.NumericInteger || columnType == ProfileColumnTypeEnum.NumericReal) | isNumeric)
			{
				sql = new StringBuilder();
				sql.Append("\nselect type_cd, desc_tx, value_tx, count_qy, graph_tx");
				sql.Append("\nfrom profile_column_" + (columnIndex).ToString("0000") + "_tb");
				sql.Append("\nwhere type_cd between " + KEY_NUMERIC_KEY_START_VALUE + " and " + KEY_NUMERIC_KEY_END_VALUE);
				sql.Append("\norder by 1,2,3");

				var dt3 = GetDataTable(sql.ToString());

				var lastTypeCode = 0;
				var isFirstPass = true;

				dt2.BeginLoadData();
				foreach (DataRow dr in dt3.Rows)
				{
					var typeCode = int.Parse(dr["type_cd"].ToString());

					if (typeCode != lastTypeCode)
					{
						if (isFirstPass)
							isFirstPass = false;
						else
                            dt2.Rows.Add(new object[] { DBNull.Value, DBNull.Value, DBNull.Value });

						switch (typeCode)
						{
							case KEY_NUMERIC_METRICS:
								dt2.Rows.Add(new object[] { "<h>numeric metrics"
									, DBNull.Value
									, DBNull.Value });
								break;
							case KEY_NUMERIC_DISTRIBUTION_NEG_ZERO_POS:
								dt2.Rows.Add(new object[] { "<h>negative/zero/positive distribution"
									, DBNull.Value
									, DBNull.Value });
								break;
							case KEY_NUMERIC_DISTRIBUTION_STDEV_1:
								dt2.Rows.Add(new object[] { "<h>standard deviation distribution"
									, DBNull.Value
									, DBNull.Value });
								break;
							case KEY_NUMERIC_DISTRIBUTION_STDEV_2:
								dt2.Rows.Add(new object[] { "<h>expanded distribution"
									, DBNull.Value
									, DBNull.Value });
								break;
							default:
								dt2.Rows.Add(new object[] { "<h><unanticipated catagory>"
									, DBNull.Value
									, DBNull.Value });
								break;
						}
					}

					lastTypeCode = typeCode;

					if (typeCode == KEY_NUMERIC_METRICS)
                        dt2.Rows.Add(new object[] {
                            dr["desc_tx"].ToString()
                            , dr["value_tx"].ToString()
                                , DBNull.Value});
					else
                        dt2.Rows.Add(new object[] {
                            "#" + dr["value_tx"].ToString()
                            , dr["count_qy"].ToString()
                            , dr["graph_tx"].ToString()});
                }
				dt2.EndLoadData();
			}

			return dt2;
		}

		/// <summary>
		/// Datetime section of XColumnDetailAnalysis on its own, also without an empty row before
		/// the first header.
		/// </summary>
		public DataTable ColumnDetailDatetime(int columnIndex)
		{
			if (!IsCompleted)
				return null;

			var sql = new StringBuilder();

			// get additional column configuration info to facilitate how output is laid out...

			sql.Append("\nselect column_name, base_type, cfg_is_test_datetime_flg");
			sql.Append("\nfrom profile_columns_tb");
			sql.Append("\nwhere column_id = " + columnIndex.ToString());

			var dt = GetDataTable(sql.ToString());
			var columnName = dt.Rows[0]["column_name"].ToString();

			var columnType = clsProfileColumn.BaseColumnCatagoryFromString(dt.Rows[0]["base_type"].ToString());
			var isDateTime = dt.Rows[0]["cfg_is_test_datetime_flg"].ToString() == "Y";

			// datetime results - if datetime type column or datetime test configured for non-numeric column...

			var dt2 = new DataTable();
			dt2.Columns.Add(columnName);
			dt2.Columns.Add("result");
			dt2.Columns.Add("graph");

			if (columnType == ProfileColumnTypeEnum.DateTime | isDateTime)
			{
				sql = new StringBuilder();
				sql.Append("\nselect type_cd, desc_tx, value_tx, count_qy, graph_tx");
				sql.Append("\nfrom profile_column_" + (columnIndex).ToString("0000") + "_tb");
				sql.Append("\nwhere type_cd between " + KEY_DATETIME_KEY_START_VALUE + " and " + KEY_DATETIME_KEY_END_VALUE);
				sql.Append("\norder by 1,2,3");

				var dt3 = GetDataTable(sql.ToString());

				var lastTypeCode = 0;
				var isFirstPass = true;

				dt2.BeginLoadData();
				foreach (DataRow dr in dt3.Rows)
				{
					var typeCode = int.Parse(dr["type_cd"].ToString());

					if (typeCode != lastTypeCode)
					{
						if (isFirstPass)
							isFirstPass = false;
						else
							dt2.Rows.Add(new object[] { DBNull.Value, DBNull.Value, DBNull.Value });

						switch (typeCode)
						{
							case KEY_DATETIME_KEY_START_VALUE:
								dt2.Rows.Add(new object[] { "<h>datetime minimum/maximum values"
									, DBNull.Value
									, DBNull.Value });
								break;
							case KEY_DATETIME_CENTURY:
								dt2.Rows.Add(new object[] { "<h>century counts"
									, DBNull.Value
									, DBNull.Value });
								break;
							case KEY_DATETIME_DECADE:
								dt2.Rows.Add(new object[] { "<h>decade counts"
									, DBNull.Value
									, DBNull.Value });
								break;
							case KEY_DATETIME_YEAR:
								dt2.Rows.Add(new object[] { "<h>year counts"
									, DBNull.Value
									, DBNull.Value });
								break;
							case KEY_DATETIME_YEAR_MONTH:
								dt2.Rows.Add(new object[] { "<h>year and month counts"
									, DBNull.Value
									, DBNull.Value });
								break;
							case KEY_DATETIME_MONTH:
								dt2.Rows.Add(new object[] { "<h>month counts"
									, DBNull.Value
									, DBNull.Value });
								break;
							case KEY_DATETIME_DAYOFMONTH:
								dt2.Rows.Add(new object[] { "<h>day of month counts"
									, DBNull.Value
									, DBNull.Value });
								break;
							case KEY_DATETIME_WEEKDAY:
								dt2.Rows.Add(new object[] { "<h>weekday counts"
									, DBNull.Value
									, DBNull.Value });
								break;
							case KEY_DATETIME_HOUR:
								dt2.Rows.Add(new object[] { "<h>hour counts"
									, DBNull.Value
									, DBNull.Value });
								break;
							default:
								dt2.Rows.Add(new object[] { "<h><unanticipated catagory>"
									, DBNull.Value
									, DBNull.Value });
								break;
						}
					}

					lastTypeCode = typeCode;

					// Minimum and maximum rows are recognised by the shared code 400 and keep
					// their description text instead of a "#" label.
					if (typeCode == KEY_DATETIME_KEY_START_VALUE)
                        dt2.Rows.Add(new object[] {
                            dr["desc_tx"].ToString()
                            , dr["value_tx"].ToString()
                            , dr["graph_tx"].ToString()});
					else
                        dt2.Rows.Add(new object[] {
                            "#" + dr["value_tx"].ToString()
                            , dr["count_qy"].ToString()
                            , dr["graph_tx"].ToString()});
                }
                dt2.EndLoadData();
			}

            return dt2;
        }

        /// <summary>
        /// These six wrappers differ only in the type_cd they pass to ColumnDetailValueCounts.
        /// </summary>
        public DataTable ColumnDetailDistinct(int columnIndex)
        {
	        return ColumnDetailValueCounts(columnIndex, KEY_DISTINCT_VALUE);
        }

		public DataTable ColumnDetailPatternX(int columnIndex)
		{
	        return ColumnDetailValueCounts(columnIndex, KEY_PATTERN_X);
        }

		public DataTable ColumnDetailPatternA9(int columnIndex)
		{
	        return ColumnDetailValueCounts(columnIndex, KEY_PATTERN_A9);
        }

		public DataTable ColumnDetailPatternAa9(int columnIndex)
		{
	        return ColumnDetailValueCounts(columnIndex, KEY_PATTERN_Aa9);
        }

        public DataTable ColumnDetailLengthTrimmed(int columnIndex)
        {
	        return ColumnDetailValueCounts(columnIndex, KEY_LENGTH_TRIMMED);
        }

        public DataTable ColumnDetailCharacterCounts(int columnIndex)
        {
	        return ColumnDetailValueCounts(columnIndex, KEY_CHAR_COUNT);
        }

        /// <summary>
        /// Returns the rows of one type_cd from a column's detail table as value, count and bar,
        /// headed by the column's name. It returns null until the profile has completed.
        /// </summary>
        private DataTable ColumnDetailValueCounts(int columnIndex, int type)
        {
	        if (!IsCompleted)
		        return null;

	        // get name of the selected column...

	        var sql = new StringBuilder();

	        sql.Append("\nselect column_name");
	        sql.Append("\nfrom profile_columns_tb");
	        sql.Append("\nwhere column_id = " + columnIndex.ToString());

	        // Reads row 0 directly, so columnIndex must match an existing column_id.
	        var columnName = GetDataTable(sql.ToString()).Rows[0]["column_name"].ToString();

	        // query config table name for the selected column...

	        sql = new StringBuilder();
	        sql.Append("\nselect value_tx, count_qy, graph_tx"); 

	        sql.Append("\nfrom profile_column_" + (columnIndex).ToString("0000") + "_tb");
	        sql.Append("\nwhere type_cd = " + type.ToString());

	        // Character counts are read without an order by. Lengths are stored as text, so the
	        // cast orders them numerically, putting "10" after "9" rather than after "1". Every
	        // other type is ordered by count, highest first.
	        if (type == KEY_CHAR_COUNT)
	        {
                // do nothing...
                sql.Append(String.Empty);
	        }
	        else if (type == KEY_LENGTH_TRIMMED)
	        {
		        sql.Append("\norder by cast(value_tx as int)");
		
	        }
	        else
	        {
		        sql.Append("\norder by count_qy desc");
	        }

	        DataTable dt = this.GetDataTable(sql.ToString());

        // fill retData

	        var retData = new DataTable();
	        retData.Columns.Add(columnName);
	        // Typed as Int64 so the count column sorts numerically in a grid.
	        retData.Columns.Add("count", System.Type.GetType("System.Int64"));
	        retData.Columns.Add("graph");

	        retData.BeginLoadData();

	        foreach (DataRow dr in dt.Rows)
		        retData.Rows.Add(new object[] {dr["value_tx"], dr["count_qy"], dr["graph_tx"]});

	        retData.EndLoadData();

	        return retData;
        }

		#endregion

		/// <summary>
		/// Returns the stored column configuration in the layout of BuildInputColumnsDataTable. A
		/// flag becomes true only for the text "Y", so "N" and null both give false, and a null
		/// format becomes an empty string.
		/// </summary>
		public DataTable ValidationDataTable()
		{
			var sql = new StringBuilder();

			sql.AppendLine("select");
			sql.AppendLine("  column_id");
			sql.AppendLine(" ,column_name");
			sql.AppendLine(" ,base_type");
			sql.AppendLine(" ,cfg_is_include_flg");
			sql.AppendLine(" ,cfg_is_analyze_distinct_flg");
			sql.AppendLine(" ,cfg_is_analyze_string_flg");
			sql.AppendLine(" ,cfg_is_test_numeric_flg");
			sql.AppendLine(" ,cfg_is_test_datetime_flg");
			sql.AppendLine(" ,cfg_test_datetime_format");
			sql.AppendLine("from profile_columns_tb");
			sql.AppendLine("order by column_id");

			var dtInput = GetDataTable(sql.ToString());

            var retData = new DataTable();
			retData.Columns.Add(COLUMN_TBL_COL_ID, System.Type.GetType("System.Int32"));
			retData.Columns.Add(COLUMN_TBL_COL_NAME);
			retData.Columns.Add(COLUMN_TBL_COL_BASE_TYPE, System.Type.GetType("System.String"));
			retData.Columns.Add(COLUMN_TBL_CFG_INCLUDE, System.Type.GetType("System.Boolean"));
			retData.Columns.Add(COLUMN_TBL_CFG_ANALYZE_DISTINCT, System.Type.GetType("System.Boolean"));
			retData.Columns.Add(COLUMN_TBL_CFG_ANALYZE_STRING, System.Type.GetType("System.Boolean"));
			retData.Columns.Add(COLUMN_TBL_CFG_TEST_NUMERIC, System.Type.GetType("System.Boolean"));
			retData.Columns.Add(COLUMN_TBL_CFG_TEST_DATETIME, System.Type.GetType("System.Boolean"));
			retData.Columns.Add(COLUMN_TBL_CFG_TEST_DATETIME_FORMAT, System.Type.GetType("System.String"));

			// column_id is passed through unconverted into the Int32 column, so it stays
			// zero-based.
			foreach (DataRow dr in dtInput.Rows)
				retData.Rows.Add(new object[]{
					dr["column_id"],
					dr["column_name"],
					dr["base_type"],
                    (dr["cfg_is_include_flg"].ToString() == "Y"),
					(dr["cfg_is_analyze_distinct_flg"].ToString() == "Y"),
					(dr["cfg_is_analyze_string_flg"].ToString() == "Y"),
					(dr["cfg_is_test_numeric_flg"].ToString() == "Y"),
					(dr["cfg_is_test_datetime_flg"].ToString() == "Y"),
					dr["cfg_test_datetime_format"].ToString()});

			return retData;
		}

	    /// <summary>
	    /// Display version of the configuration: ids are shown 1-based and each flag is either the
	    /// text "Y" or null, so unset options show as empty cells.
	    /// </summary>
	    public DataTable ValidationDataTable2()
	    {
            var sql = new StringBuilder();

            sql.AppendLine("select");
            // column_id + 1 is computed in SQL, so the first source column shows as 1.
            sql.AppendLine("  column_id + 1 as column_id");
            sql.AppendLine(" ,column_name");
            sql.AppendLine(" ,base_type");
			sql.AppendLine(" ,case when cfg_is_include_flg          = 'Y' then cfg_is_include_flg          else null end as cfg_is_include_flg");
			sql.AppendLine(" ,case when cfg_is_analyze_distinct_flg = 'Y' then cfg_is_analyze_distinct_flg else null end as cfg_is_analyze_distinct_flg");
			sql.AppendLine(" ,case when cfg_is_analyze_string_flg   = 'Y' then cfg_is_analyze_string_flg   else null end as cfg_is_analyze_string_flg");
			sql.AppendLine(" ,case when cfg_is_test_numeric_flg     = 'Y' then cfg_is_test_numeric_flg     else null end as cfg_is_test_numeric_flg");
			sql.AppendLine(" ,case when cfg_is_test_datetime_flg    = 'Y' then cfg_is_test_datetime_flg    else null end as cfg_is_test_datetime_flg");
			// A datetime format is kept when one was set; an empty one becomes null here.
			sql.AppendLine(" ,case when cfg_test_datetime_format   <> '' then cfg_test_datetime_format    else null end as cfg_test_datetime_format");
            sql.AppendLine("from profile_columns_tb");
            sql.AppendLine("order by column_id");

            var dtInput = GetDataTable(sql.ToString());

            var retData = new DataTable();
            retData.Columns.Add(COLUMN_TBL_COL_ID, System.Type.GetType("System.Int32"));
            retData.Columns.Add(COLUMN_TBL_COL_NAME);
            retData.Columns.Add(COLUMN_TBL_COL_BASE_TYPE, System.Type.GetType("System.String"));
            retData.Columns.Add(COLUMN_TBL_CFG_INCLUDE, System.Type.GetType("System.String"));
            retData.Columns.Add(COLUMN_TBL_CFG_ANALYZE_DISTINCT, System.Type.GetType("System.String"));
            retData.Columns.Add(COLUMN_TBL_CFG_ANALYZE_STRING, System.Type.GetType("System.String"));
            retData.Columns.Add(COLUMN_TBL_CFG_TEST_NUMERIC, System.Type.GetType("System.String"));
            retData.Columns.Add(COLUMN_TBL_CFG_TEST_DATETIME, System.Type.GetType("System.String"));
            retData.Columns.Add(COLUMN_TBL_CFG_TEST_DATETIME_FORMAT, System.Type.GetType("System.String"));

            foreach (DataRow dr in dtInput.Rows)
                retData.Rows.Add(new object[]{
                    dr["column_id"],
                    dr["column_name"],
                    dr["base_type"],
                    dr["cfg_is_include_flg"],
                    dr["cfg_is_analyze_distinct_flg"],
                    dr["cfg_is_analyze_string_flg"],
                    dr["cfg_is_test_numeric_flg"],
                    dr["cfg_is_test_datetime_flg"],
                    dr["cfg_test_datetime_format"]});

            return retData;
        }

		/// <summary>
		/// Resets a profile for a new run while keeping its configuration. The first batch nulls
		/// the result columns and drops every per-column detail table in one transaction; vacuum
		/// then runs alone, outside a transaction, which SQLite requires.
		/// </summary>
		public void Clear()
		{
			// clear result columns and drop profile_column_nnnn_tb tables...
			StatementsClear();
			StatementsAdd(_sqlClearProfileTbResultCols);
			StatementsAdd(_sqlClearProfileColumnsTbResultCols);
			// The LIKE pattern also matches profile_columns_tb itself, so that table is excluded
			// by name.
			foreach (DataRow row in GetDataTable("select name from sqlite_master where name like 'profile_column%' and name != 'profile_columns_tb'").Rows)
				StatementsAdd("drop table " + row["name"].ToString());
			StatementsExecute();

			// vacuum the profile database file to reduce its size...
			StatementsClear();
			StatementsAdd("vacuum");
			StatementsExecute();
		}

		private void LogClear()
		{
			_log.Clear();
		}

		private void LogAppend()
		{
			_log.Append(Environment.NewLine);
		}

		private void LogAppend(string s)
		{
			LogAppend(s, true);
		}

		/// <summary>
		/// With the timestamp each line starts with the local time as "yyyy-MM-dd HH:mm:ss "
		/// followed by the text; the parameterless overload adds only a line break.
		/// </summary>
		private void LogAppend(string s, bool isTimestamped)
		{
			if (isTimestamped)
				_log.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss "));
			_log.Append(s);
			_log.Append(Environment.NewLine);
		}

		#endregion

		#region read only properties...

		/// <summary>
		/// Formats with thousands separators, so 1234567 shows as "1,234,567".
		/// </summary>
		public string RowCountFmt1
		{
			get { return _rowCount1.ToString("#,##0"); }
		}

		/// <summary>
		/// Rows times ProfileColumns.Count, which includes excluded columns. The long cast keeps
		/// the product exact: 3,000,000 rows by 1,000 fields gives 3,000,000,000, which exceeds
		/// Int32.
		/// </summary>
		public string FieldCountFmt1
		{
			get { return ((long)_rowCount1 * _fieldCount1).ToString("#,##0"); }
		}

		/// <summary>
		/// Set by Execute once ExecuteReader returns, measured from the start of Execute.
		/// </summary>
		public string TimeToFirstRow1
		{
			get { return _timeToFirstRow1; }
		}

		public string ElapsedTimeComparingFmt1
		{
			// Hours keep counting past 24; for example, 25 hours shows as 25:00:00.
			get { return FormatElapsedTime(new DateTime(0), new DateTime(_elapsedTimeComparingInTicks1)); }
		}

		/// <summary>
		/// Returns the absolute difference whichever argument is later, shown as HH:mm:ss, with the
		/// hours counting past 24.
		/// </summary>
		private string FormatElapsedTime(DateTime datStart, DateTime datEnd)
		{
			// Equal times return at once as "00:00:00".
			if (datEnd.Equals(datStart))
				return "00:00:00";

			var elapsed = (datEnd - datStart).Duration();

			// TotalHours supplies the hour part so it can exceed 23, and the span format adds the
			// minutes and seconds. For 90,061 seconds TotalHours is about 25.02, giving "25" plus
			// ":01:01".
			return ((long)elapsed.TotalHours).ToString("00") + elapsed.ToString(@"\:mm\:ss");
		}

		/// <summary>
		/// The tick count is refreshed only on every 10,000th row, so the rate divides the current
		/// row count by the time recorded at the latest refresh; before the first refresh it is 0
		/// and "0" is returned. 50,000 rows over 20 seconds gives "2,500".
		/// </summary>
		public string AverageRowsPerSecondFmt1
		{
			get
			{
				if (_elapsedTimeComparingInTicks1 == 0) return "0";

				return (_rowCount1 / new TimeSpan(_elapsedTimeComparingInTicks1).TotalSeconds).ToString("#,##0");
			}
		}

		public string AverageFieldsPerSecondFmt1
		{
			get
			{
				// Same guard as AverageRowsPerSecondFmt1: no recorded time yet returns "0".
				if (_elapsedTimeComparingInTicks1 == 0) return "0";

				// Rows times fields is multiplied as long, so it cannot overflow before the division.
				return ((((long)_rowCount1 * _fieldCount1) / new TimeSpan(_elapsedTimeComparingInTicks1).TotalSeconds)).ToString("#,##0");
			}
		}

		#endregion

		#region instance methods...

		/// <summary>
		/// Turns a reader schema table into the editable column-configuration grid. Each source
		/// column starts included with every test off and no datetime format.
		/// </summary>
		public DataTable BuildInputColumnsDataTable(DataTable dtSchema)
		{
			var retData = new DataTable();
			retData.Columns.Add(COLUMN_TBL_COL_ID, System.Type.GetType("System.Int32"));
			retData.Columns.Add(COLUMN_TBL_COL_NAME, System.Type.GetType("System.String"));
            retData.Columns.Add(COLUMN_TBL_COL_BASE_TYPE, System.Type.GetType("System.String"));
			retData.Columns.Add(COLUMN_TBL_CFG_INCLUDE, System.Type.GetType("System.Boolean"));
			retData.Columns.Add(COLUMN_TBL_CFG_ANALYZE_DISTINCT, System.Type.GetType("System.Boolean"));
			retData.Columns.Add(COLUMN_TBL_CFG_ANALYZE_STRING, System.Type.GetType("System.Boolean"));
			retData.Columns.Add(COLUMN_TBL_CFG_TEST_NUMERIC, System.Type.GetType("System.Boolean"));
			retData.Columns.Add(COLUMN_TBL_CFG_TEST_DATETIME, System.Type.GetType("System.Boolean"));
			retData.Columns.Add(COLUMN_TBL_CFG_TEST_DATETIME_FORMAT, System.Type.GetType("System.String"));

			// ColumnOrdinal is unboxed straight to int, so the schema must supply it as Int32;
			// DataType is stored by its type name text.
			foreach (DataRow dr in dtSchema.Rows)
				retData.Rows.Add(new object[]{
					(int)dr["ColumnOrdinal"],
					dr["ColumnName"].ToString(),
					dr["DataType"].ToString(),
					true,
					false,
		            false,
		            false,
		            false,
		            System.DBNull.Value});

			return retData;
		}

		/// <summary>
		/// Replaces every profile_columns_tb row from ProfileColumns, which also discards earlier
		/// results. The delete and inserts form one queue, so with one or more columns they run in
		/// one transaction and either all apply or none do.
		/// </summary>
		public void SaveProfileColumnsTable()
		{
			StatementsClear();
			// Emptying the table first lets each insert reuse its primary-key column_id without a
			// conflict.
			StatementsAdd("delete from profile_columns_tb");

			foreach (var column in ProfileColumns.Values)
			{
				var sql = new StringBuilder();

				sql.AppendLine("insert into profile_columns_tb (");
				sql.AppendLine("   column_id");
				sql.AppendLine("  ,column_name");
				sql.AppendLine("  ,base_type");
				sql.AppendLine("  ,cfg_is_include_flg");
				sql.AppendLine("  ,cfg_is_analyze_distinct_flg");
				sql.AppendLine("  ,cfg_is_analyze_string_flg");
                sql.AppendLine("  ,cfg_is_test_datetime_flg");
                sql.AppendLine("  ,cfg_test_datetime_format");
                sql.AppendLine("  ,cfg_is_test_numeric_flg");
				sql.AppendLine(") values (");
				sql.AppendLine("   " + column.Index.ToString());
				sql.AppendLine("  ," + clsAppUtility.DelimitString(column.Name));
				sql.AppendLine("  ," + clsAppUtility.DelimitString(column.BaseColumnType));
				sql.AppendLine("  ," + ((column.isConfigIncludeColumn) ? "'Y'" : "'N'"));
				sql.AppendLine("  ," + ((column.isConfigAnalyzeDistinct) ? "'Y'" : "'N'"));
				sql.AppendLine("  ," + ((column.isConfigAnalyzeString) ? "'Y'" : "'N'"));
		        sql.AppendLine("  ," + ((column.isConfigTestDateTime) ? "'Y'" : "'N'"));
		        sql.AppendLine("  ," + clsAppUtility.DelimitString(column.ConfigTestDateTimeFormat));
		        sql.AppendLine("  ," + ((column.isConfigTestNumeric) ? "'Y'" : "'N'"));
				sql.AppendLine(")");

				StatementsAdd(sql.ToString());
			}

			StatementsExecute();
		}

		/// <summary>
		/// Rewrites only the option flags and datetime format of rows whose column_id matches a
		/// ProfileColumns entry; result columns and rows with no matching entry are left as they
		/// are.
		/// </summary>
		public void UpdateProfileColumnsTable()
		{
			StatementsClear();

			foreach (var column in ProfileColumns.Values)
			{
				var sql = new StringBuilder();

				sql.AppendLine("update profile_columns_tb set");
				sql.AppendLine("   cfg_is_include_flg = " + ((column.isConfigIncludeColumn) ? "'Y'" : "'N'"));
				sql.AppendLine("  ,cfg_is_analyze_distinct_flg = " + ((column.isConfigAnalyzeDistinct) ? "'Y'" : "'N'"));
				sql.AppendLine("  ,cfg_is_analyze_string_flg = " + ((column.isConfigAnalyzeString) ? "'Y'" : "'N'"));
                sql.AppendLine("  ,cfg_is_test_datetime_flg = " + ((column.isConfigTestDateTime) ? "'Y'" : "'N'"));
                sql.AppendLine("  ,cfg_test_datetime_format = " + clsAppUtility.DelimitString(column.ConfigTestDateTimeFormat));
                sql.AppendLine("  ,cfg_is_test_numeric_flg = " + ((column.isConfigTestNumeric) ? "'Y'" : "'N'"));
				sql.AppendLine("where column_id = " + column.Index.ToString());

				StatementsAdd(sql.ToString());
			}

			StatementsExecute();
		}

		/// <summary>
		/// Runs a full profile. Before calling, DataReader and ProfileColumns must be set, both
		/// events must have handlers and Clear must have dropped old detail tables. It reads every
		/// row once, analyses the collected values, queues all result writes and runs them as one
		/// batch, then in finally stores the log and error flag and records the run through
		/// clsAppLog.
		/// </summary>
		public void Execute()
		{
            // setup...

			var isError = false;
            // Resets cancellation so a cancel from an earlier run does not stop this one; the UI
            // sets it again while DoEvents runs.
            IsCanceled = false;

			var timeBegin = DateTime.Now;
			LogClear();
			LogAppend("*** LOG ***", false);
			LogAppend();

			// Used only for TryParseExact when a column has a datetime format set; the plain
			// TryParse path uses the current culture.
			var englishCulture = new System.Globalization.CultureInfo("en-US");

			string untrimmedValue;
			string trimmedValue;

            decimal tempN;
	        DateTime tempD;

			bool isNumeric;
			bool isDateTime;

			Int32 MAX_DISTINCT_COUNT;
			Int32 MAX_PATTERN_COUNT;
			Int32 MAX_TRIMMED_LEN_COUNT;
			Int32 MAX_LOG_FIELD_LEN;

			StringBuilder sql = new StringBuilder();

			try
            {
                // execute the reader proper...

				UpdateUIStatus("initializing data reader");
				LogAppend("initalizing data reader");

				// Time to first row covers everything from the start of Execute until
				// ExecuteReader returns.
				DataReader.ExecuteReader();
				_timeToFirstRow1 = FormatElapsedTime(timeBegin, DateTime.Now);
				// Counts every entry, included or not, which FieldCountFmt1 and
				// AverageFieldsPerSecondFmt1 multiply by the row count.
				_fieldCount1 = ProfileColumns.Count;

				// Once a column collects 10,000 distinct values, patterns of one kind or trimmed
				// lengths, that collection stops growing and its max flag is set. Fields longer
				// than 1,000 trimmed characters skip analysis.
				MAX_DISTINCT_COUNT = 10000;
	            MAX_PATTERN_COUNT = 10000;
				MAX_TRIMMED_LEN_COUNT = 10000;
				MAX_LOG_FIELD_LEN = 1000;

                // read rows...

				UpdateUIStatus("reading data");
				LogAppend("reading data");

				_rowCount1 = 0;
				while (DataReader.Read())
				{
					// Lets the UI handle pending messages each row, which is how a cancel click
					// can set IsCanceled during this loop.
					Application.DoEvents();
					_rowCount1++;

					// Every 10,000th row refreshes the elapsed ticks and raises
					// UpdateUIStatistics; the rates shown rely on this refresh.
					if (_rowCount1 % 10000 == 0)
					{
						_elapsedTimeComparingInTicks1 = (DateTime.Now.Ticks - timeBegin.Ticks);
						UpdateUIStatistics();
					}

                    // Checked after the row is counted and before its fields are profiled, so a
                    // cancelled run counts one row it did not analyse. Leaving the loop still runs
                    // the analysis and save steps on the rows read so far.
                    if (IsCanceled)
                    {
                        DataReader.CancelReader();
                        LogAppend("*** PROFILE CANCELLED BY USER ***");
                        break;
                    }

					// Each included column is profiled on its own from the same row; excluded
					// columns are skipped before any read.
					foreach(var profileColumn in ProfileColumns.Values)
					{
						if (!profileColumn.isConfigIncludeColumn) continue;

                        // Fields are read by the column's Index. A database null only raises the
                        // null count and gets no further analysis.
                        if (DataReader[profileColumn.Index] == DBNull.Value)
                            profileColumn.CountOfNulls++;
                        else
                        {
                            untrimmedValue = DataReader[profileColumn.Index].ToString();
                            trimmedValue = untrimmedValue.Trim();

                            if (profileColumn.IsBaseColumnDataTypeNumeric)
                            {
                                // double is supplied by MSSQL when data type is decimal
                                // sqlite also attempts to convert to an exponential form anything with greater than 10 significant digits, ...
                                if (trimmedValue.Contains("E"))
                                {
                                    // Parsing with NumberStyles.Float turns "1.5E+05" into 150000,
                                    // and both values are replaced so the blank test, length and
                                    // digit counts see the plain form.
                                    trimmedValue = decimal.Parse(trimmedValue, System.Globalization.NumberStyles.Float).ToString();
                                    untrimmedValue = trimmedValue;
                                }
                            }

                            //// empty...

				            if (trimmedValue.Length == 0)
					        {
						            // After trimming, a field of spaces such as "   " is blank
						            // because its raw text is non-empty, while "" is empty;
						            // neither counts as populated.
						            if (untrimmedValue.Length > 0)
							            profileColumn.CountOfBlank += 1;
						            else
							            profileColumn.CountOfEmpty += 1;
					        }

					        //// populated...

					        else
					        {
						        // Every step below works only on populated values.
						        profileColumn.CountOfPopulated += 1;

						        //// super long value, no large enough for data type...

						        if (trimmedValue.Length > MAX_LOG_FIELD_LEN)
						        {
							        // An over-long value counts as other and as both a datetime
							        // and a numeric error, whatever the column's options, and then
							        // skips all further analysis.
							        profileColumn.CountOfOther += 1;
							        profileColumn.CountOfErrorsDateTime += 1;
							        profileColumn.CountOfErrorsNumber += 1;
						        }
						        else
						        {
							        ////	distinct values count...

							        if (profileColumn.isConfigAnalyzeDistinct)
								        if (!profileColumn.IsDistinctCountMax)
                                        {
    										// Distinct counting stops once the limit is reached.
    										// RecordsToDistinctMax keeps the row number at which
    										// the 10,000th distinct value appeared, say row
    										// 42,317, which the grids show as rows to max
    										// distinct.
    										profileColumn.AddUpdateDistinctValueCounts(trimmedValue);

	                                        if (profileColumn.DistinctValueCounts.Count == MAX_DISTINCT_COUNT)
	                                        {
		                                        profileColumn.IsDistinctCountMax = true;
		                                        profileColumn.RecordsToDistinctMax = _rowCount1;
	                                        }
                                        }

						            ////	max string length...

						            if (profileColumn.isConfigAnalyzeString)
							            if (trimmedValue.Length > profileColumn.MaxStringLength)
								            profileColumn.MaxStringLength = trimmedValue.Length;

						            ////	update pattern counts...

						            if (profileColumn.isConfigAnalyzeString | profileColumn.isConfigTestNumeric | profileColumn.isConfigTestDateTime)
						            {
							            // Patterns are gathered when any of the string, numeric or
							            // datetime options is on. Each of the three pattern maps
							            // stops on its own when it reaches 10,000 keys.
							            if (!profileColumn.IsPatternCountMaxX)
							            {
								            profileColumn.AddUpdatePatternCountsX(trimmedValue);
								            if (profileColumn.PatternCountsX.Count == MAX_PATTERN_COUNT)
									            profileColumn.IsPatternCountMaxX = true;
							            }

							            if (!profileColumn.IsPatternCountMaxA9)
							            {
								            profileColumn.AddUpdatePatternCountsA9(trimmedValue);
								            if (profileColumn.PatternCountsA9.Count == MAX_PATTERN_COUNT)
									            profileColumn.IsPatternCountMaxA9 = true;
							            }

							            if (!profileColumn.IsPatternCountMaxAa9)
							            {
								            profileColumn.AddUpdatePatternCountsAa9(trimmedValue);
								            if (profileColumn.PatternCountsAa9.Count == MAX_PATTERN_COUNT)
									            profileColumn.IsPatternCountMaxAa9 = true;
							            }
						            }

						            ////	update same length counts...

						            if (profileColumn.isConfigAnalyzeString)
							            if (!profileColumn.IsTrimmedLengthCountMax)
							            {
								            // Counts values per trimmed length, capped at 10,000
								            // distinct lengths.
								            profileColumn.AddUpdateTrimmedLengthCounts(trimmedValue);

								            if (profileColumn.TrimmedLengthCounts.Count == MAX_TRIMMED_LEN_COUNT)
									            profileColumn.IsTrimmedLengthCountMax = true;
							            }

                                    ////	update char counts...

						            if (profileColumn.isConfigAnalyzeString)
						            {
							            for (var j = 0; j < trimmedValue.Length; j++)
							            {
								            // Every character of the trimmed value is passed on,
								            // so surrounding whitespace is not counted here.
								            profileColumn.AddUpdateCharCounts(trimmedValue[j]);
							            }
						            }

							        //// white space leading/training...

                                    if (profileColumn.isConfigAnalyzeString)
    						        {	
                                        // Tests untrimmedValue. Trimming removed the whitespace
                                        // from trimmedValue, and untrimmedValue is non-empty here
                                        // because trimmedValue is non-empty.
                                        if (char.IsWhiteSpace(untrimmedValue[0]))
									        profileColumn.CountOfLeadingWhiteSpace += 1;

								        if (char.IsWhiteSpace(untrimmedValue[untrimmedValue.Length - 1]))
									        profileColumn.CountOfTrailingWhiteSpace += 1;
							        }

							        //// int and decimal type numbers, numeric or other...

                                    isNumeric = profileColumn.IsBaseColumnDataTypeNumeric;

                                    // decimal.MinValue is a placeholder until a parse succeeds. A
                                    // numeric base type is parsed with decimal.Parse, so text it
                                    // rejects throws and ends the run in the catch block; other
                                    // columns are tried only under the numeric test, and each
                                    // failure raises the numeric error count.
                                    tempN = decimal.MinValue;
                                    if (isNumeric)
                                    {
                                        tempN = decimal.Parse(trimmedValue);
                                    }
                                    else
                                    {
                                        if (profileColumn.isConfigTestNumeric)
                                        {
                                            isNumeric = decimal.TryParse(trimmedValue, out tempN);
                                            if (!isNumeric) { profileColumn.CountOfErrorsNumber++; }
                                        }
                                    }

                                    // Reached for a numeric base type and for other columns whose
                                    // text parsed under the numeric test.
                                    if (isNumeric)
                                    {
	                                    // Re-renders the number as text so the digit counts use
	                                    // the decimal's own invariant form, "-12.340" for a
	                                    // decimal with scale 3. The minus sign counts toward the
	                                    // left-of-decimal digits and the precision.
	                                    trimmedValue = tempN.ToString(CultureInfo.InvariantCulture);

    									// profile decimal numbers - precision, scale, min, max, avg, etc...
		
	    								var indexOfDecimalPoint = trimmedValue.IndexOf('.');

		    							// One value with a decimal point marks the column as float
		    							// for type inference; a decimal keeps its scale when
		    							// written out, so 5.00 marks it too.
		    							if (!profileColumn.IsFloat && indexOfDecimalPoint >= 0)
			    							profileColumn.IsFloat = true;

				    					var leftOfDecimal = 0;
					    				var rightOfDecimal = 0;

						    			// For "-12.340" the point sits at index 3, giving 3
						    			// characters on the left, sign included, and (7 - 1) - 3 =
						    			// 3 on the right. An integer such as "42" gives 2 on the
						    			// left and 0 on the right.
						    			if (indexOfDecimalPoint == -1)
							    		{
								    		leftOfDecimal = trimmedValue.Length;
									    	rightOfDecimal = 0;
		    							}
			    						else
				    					{
					    					leftOfDecimal = indexOfDecimalPoint;
						    				rightOfDecimal = (trimmedValue.Length - 1) - indexOfDecimalPoint;
							    		}

							        	if (leftOfDecimal > profileColumn.MaxNumericDigitsToLeftOfDecimal)
								        	profileColumn.MaxNumericDigitsToLeftOfDecimal = leftOfDecimal;

        								if (rightOfDecimal > profileColumn.MaxNumericDigitsToRightOfDecimal)
	        								profileColumn.MaxNumericDigitsToRightOfDecimal = rightOfDecimal;

					        			// Precision is the length without the point and scale is
					        			// the count after it: "-12.340" gives precision 7 - 1 = 6
					        			// and scale 6 - 3 = 3, while "1234" gives precision 4 and
					        			// scale 0.
					        			var numericPrecision = trimmedValue.Length;
						        		var numericScale = 0;

							        	if (indexOfDecimalPoint >= 0)
								        {
    									    numericPrecision -= 1;
	    									numericScale = numericPrecision - indexOfDecimalPoint;
		    							}
			
			        					if (numericPrecision > profileColumn.MaxNumericPrecision)
				        					profileColumn.MaxNumericPrecision = numericPrecision;

    									if (numericScale > profileColumn.MaxNumericScale)
	    									profileColumn.MaxNumericScale = numericScale;
		
			        					// The sum feeds the average, and each value is also kept
			        					// as a double in NumericValues for the standard-deviation
			        					// and bin pass after reading.
			        					profileColumn.CountOfValues += 1;
				        				profileColumn.SumOfValues += tempN;
				        				profileColumn.NumericValues.Add((double)tempN);
					        			if (tempN < profileColumn.MinValueNumber) { profileColumn.MinValueNumber = tempN; }
						        		if (tempN > profileColumn.MaxValueNumber) { profileColumn.MaxValueNumber = tempN; }

							        	// Each parsed value adds to exactly one of the zero,
							        	// negative and positive counts, and the signed sums are
							        	// kept separately.
							        	if (tempN == 0) profileColumn.CountOfZero += 1;
								        else if (tempN < 0) {
    									    profileColumn.CountOfNegative += 1;
	    									profileColumn.SumOfNegativeValues += tempN;
		    							}
			    						else {
				    					    profileColumn.CountOfPositive += 1;
					    				    profileColumn.SumOfPositiveValues += tempN;
    									}
                                    }

							        //// dates or datetimes...

                                    isDateTime = profileColumn.IsBaseColumnDataTypeDateTime;

                                    // DateTime.MinValue is a placeholder. A datetime base type is
                                    // read with GetDateTime; other columns are tried only under
                                    // the datetime test, and each failed parse raises the datetime
                                    // error count.
                                    tempD = DateTime.MinValue;
                                    if (isDateTime)
                                    {
                                        tempD = DataReader.GetDateTime(profileColumn.Index);
                                    }
                                    else
                                    {
                                        if (profileColumn.isConfigTestDateTime)
                                        {
                                            if (profileColumn.ConfigIsTestDateTimeFormatDefined)
                                            {
                                                // A configured format must match exactly under
                                                // en-US; without one TryParse accepts any form the
                                                // current culture recognises.
                                                isDateTime = DateTime.TryParseExact(trimmedValue, profileColumn.ConfigTestDateTimeFormat, englishCulture, System.Globalization.DateTimeStyles.None, out tempD);
                                            }
                                            else
                                            {
                                                isDateTime = DateTime.TryParse(trimmedValue, out tempD);
                                            }

                                            if (!isDateTime) { profileColumn.CountOfErrorsDateTime++; }
                                        }
                                    }

                                    if (isDateTime)
							        {

								        // Placeholder minimum and maximum values are replaced by
								        // the first date seen, and the save code treats an
								        // unreplaced placeholder as no value.
								        if (tempD < profileColumn.MinValueDateTime) { profileColumn.MinValueDateTime = tempD; }
    								    if (tempD > profileColumn.MaxValueDateTime) { profileColumn.MaxValueDateTime = tempD; }

	    							    // For 1987-03-31 14:05 the keys are century "1900", decade
	    							    // "1980", year "1987", year-month "1987-03", month
	    							    // "03-March" under an English culture, day "31", weekday
	    							    // "Tuesday" and hour "14". The month number prefix keeps
	    							    // month keys in calendar order.
	    							    profileColumn.AddUpdateDateTimeCenturyCounts(tempD.ToString("yyyy").Substring(0, 2) + "00");
		    						    profileColumn.AddUpdateDateTimeDecadeCounts(tempD.ToString("yyyy").Substring(0, 3) + "0");	
									    profileColumn.AddUpdateDateTimeYearCounts(tempD.ToString("yyyy"));
									    profileColumn.AddUpdateDateTimeYearMonthCounts(tempD.ToString("yyyy-MM"));
									    profileColumn.AddUpdateDateTimeMonthCounts(tempD.ToString("MM-MMMM"));
									    profileColumn.AddUpdateDateTimeDayOfMonthCounts(tempD.ToString("dd"));
									    // A date is the last of its month when the next day is the
									    // 1st; 1987-03-31 qualifies and is counted under both "31"
									    // and "last day of month". The MaxValue test comes first
									    // because adding a day to DateTime.MaxValue would be out
									    // of range.
									    if (tempD.Date.Equals(DateTime.MaxValue.Date) || tempD.AddDays(1).Day.Equals(1))
										    profileColumn.AddUpdateDateTimeDayOfMonthCounts("last day of month");
								        profileColumn.AddUpdateDateTimeDayOfWeekCounts(tempD.ToString("dddd"));
								        profileColumn.AddUpdateDateTimeHourCounts(tempD.ToString("HH"));	
							        }
						        }
					        }
                        }
                    }
                }

				LogAppend("end reading data");
				DataReader.Dispose();

				UpdateUIStatus("analyzing results");
				LogAppend("analyzing results");

				// Second stage, after reading: infer a type, then compute the average, standard
				// deviation and bins for each included column.
				foreach(var profileColumn in ProfileColumns.Values)
                {
					if (!profileColumn.isConfigIncludeColumn)
						continue;

                    //// preliminary type detection...

                    if (profileColumn.InferredColumnType == ProfileColumnTypeEnum.Unknown)
					{
						// Inference runs only while the type is still Unknown and the first match
						// wins. Base types decide first; a column with no populated value stays
						// Unknown. A configured test decides only when every populated value
						// parsed, with IsFloat choosing real over integer. Otherwise a string base
						// type gives String and anything else gives Other.
						if (profileColumn.IsBaseColumnDataTypeDateTime)
							profileColumn.InferredColumnType = ProfileColumnTypeEnum.DateTime;

						else if (profileColumn.IsBaseColumnDataTypeNumericInteger)
							profileColumn.InferredColumnType = ProfileColumnTypeEnum.NumericInteger;

						else if (profileColumn.IsBaseColumnDataTypeNumericReal)
							profileColumn.InferredColumnType = ProfileColumnTypeEnum.NumericReal;

						else if (profileColumn.CountOfPopulated == 0)
							profileColumn.InferredColumnType = ProfileColumnTypeEnum.Unknown;

						else if (profileColumn.isConfigTestDateTime && profileColumn.PercentDateTimeParseSuccess == 1)
							profileColumn.InferredColumnType = ProfileColumnTypeEnum.DateTime;

						else if (profileColumn.isConfigTestNumeric && profileColumn.IsFloat && profileColumn.PercentNumberParseSuccess == 1)
							profileColumn.InferredColumnType = ProfileColumnTypeEnum.NumericReal;

						else if (profileColumn.isConfigTestNumeric && profileColumn.IsFloat == false && profileColumn.PercentNumberParseSuccess == 1)
							profileColumn.InferredColumnType = ProfileColumnTypeEnum.NumericInteger;

						else if (profileColumn.IsBaseColumnDataTypeString)
							profileColumn.InferredColumnType = ProfileColumnTypeEnum.String;

						else
							profileColumn.InferredColumnType = ProfileColumnTypeEnum.Other;
					}

                    //// average value of all populated numeric values...

                    if (profileColumn.IsNumeric && profileColumn.CountOfPopulated > 0)
					{
						// The division is done in decimal before converting: values 2, 4 and 9
						// give 15 / 3 = 5.0.
						if (profileColumn.CountOfValues == 0)
							profileColumn.AverageValue = 0.0;
						else
							profileColumn.AverageValue = decimal.ToDouble(profileColumn.SumOfValues / (decimal)profileColumn.CountOfValues);
					}

                    //// sample standard deviation and distributions, a second pass over the values kept during the read...

                    if (profileColumn.IsNumeric && profileColumn.CountOfValues > 0)
					{
						// For 2, 4 and 9 with mean 5 the squared differences are 9, 1 and 16,
						// summing to 26.
						foreach (var value in profileColumn.NumericValues)
							profileColumn.SumOfSquaredDifferences += Math.Pow(value - profileColumn.AverageValue, 2);

						// Sample deviation with n - 1: 26 / 2 = 13, whose square root is about
						// 3.606. A single value gives 0, which leaves the bins below empty.
						profileColumn.StandardDeviation = (profileColumn.CountOfValues == 1) ? 0.0 : Math.Sqrt(profileColumn.SumOfSquaredDifferences / (profileColumn.CountOfValues - 1));

						// Six bins of one standard deviation each from mean - 3 sd to mean + 3 sd, and
						// DISTRIBUTION_BIN_COUNT equal bins from the column's minimum to its maximum
						// whose first and last bins are open-ended. With a standard deviation of 0
						// (the minimum equals the maximum) the bins stay empty.
						if (profileColumn.StandardDeviation > 0)
						{
							// For 2, 4 and 9 with sd 3.606 the bounds are 5 - 10.817 = -5.817 and
							// 15.817, and the equal-width bins are (9 - 2) / 20 = 0.35 wide.
							var sd = profileColumn.StandardDeviation;
							var min = decimal.ToDouble(profileColumn.MinValueNumber);
							var binWidth = (decimal.ToDouble(profileColumn.MaxValueNumber) - min) / DISTRIBUTION_BIN_COUNT;
							profileColumn.DistributionLowerBound = profileColumn.AverageValue - 3 * sd;
							profileColumn.DistributionUpperBound = profileColumn.AverageValue + 3 * sd;

							// Six bins from lower bound to upper bound, each one sd wide, starting
							// at mean - 3 sd.
							for (var j = 0; j < 6; j++)
								profileColumn.NumericDistribution1.Add(new clsProfileColumnBin(profileColumn.DistributionLowerBound + j * sd, profileColumn.DistributionLowerBound + (j + 1) * sd));

							// Inner edges are min + j * binWidth; the first bin starts at
							// double.MinValue and the last ends at double.MaxValue so no value
							// falls outside.
							for (var j = 0; j < DISTRIBUTION_BIN_COUNT; j++)
								profileColumn.NumericDistribution2.Add(new clsProfileColumnBin(
									(j == 0) ? double.MinValue : min + j * binWidth,
									(j == DISTRIBUTION_BIN_COUNT - 1) ? double.MaxValue : min + (j + 1) * binWidth));

							foreach (var value in profileColumn.NumericValues)
							{
								// Values below mean - 3 sd or at or above mean + 3 sd go to the
								// two outlier counts. The Math.Min clamp keeps a value that
								// rounding places just at the upper edge in bin 5. With lower
								// bound -5.817 and sd 3.606, the value 4 gives 9.817 / 3.606 =
								// 2.72 and lands in bin 2.
								if (value < profileColumn.DistributionLowerBound)
									profileColumn.DistributionLowerBoundCount++;
								else if (value >= profileColumn.DistributionUpperBound)
									profileColumn.DistributionUpperBoundCount++;
								else
									profileColumn.NumericDistribution1[Math.Min((int)((value - profileColumn.DistributionLowerBound) / sd), 5)].Count++;

								// Every value also goes to one equal-width bin: for min 2 and
								// width 0.35, the value 4 gives floor(5.71) = 5, and the maximum 9
								// gives 20, clamped to the last bin, 19.
								profileColumn.NumericDistribution2[Math.Min((int)Math.Floor((value - min) / binWidth), DISTRIBUTION_BIN_COUNT - 1)].Count++;
							}
						}
					}
				}

			    UpdateUIStatus("saving results");
				LogAppend("saving results");

				// Everything queued from here runs as one transaction in StatementsExecute, so a
				// failing statement rolls back all results of this save.
				StatementsClear();

				// save profile_tb values...

				StatementsAdd(string.Format("update profile_tb set execution_dt = '{0}', row_count = {1}, log_tx = {2}, error_flg = {3}"
            		, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
					, _rowCount1
					, clsAppUtility.DelimitString(_log.ToString())
					, clsAppUtility.DelimitString(((isError) ? "Y" : "N"))));

				// save profile columns info from clsProfileColumn objects...

				foreach (var column in ProfileColumns.Values)
				{
					// One update per column, excluded ones too, matched by column_id. Zero counts
					// are written as null so they show as empty cells. Option-gated groups below
					// are written only when their option is set, leaving the nulls Clear wrote.
					sql = new StringBuilder();

					sql.AppendLine("update profile_columns_tb set");
					sql.AppendLine("   inferred_type = " + clsAppUtility.DelimitString(column.InferredColumnTypeAsString));
					sql.AppendLine("  ,row_count = " + _rowCount1.ToString());
					sql.AppendLine("  ,null_count = " + ((column.CountOfNulls == 0) ? "null" : column.CountOfNulls.ToString()));
					sql.AppendLine("  ,empty_count = " + ((column.CountOfEmpty == 0) ? "null" : column.CountOfEmpty.ToString()));
					sql.AppendLine("  ,blank_count = " + ((column.CountOfBlank == 0) ? "null" : column.CountOfBlank.ToString()));
					sql.AppendLine("  ,populated_count = " + ((column.CountOfPopulated == 0) ? "null" : column.CountOfPopulated.ToString()));
					// Written with the invariant culture so the decimal point is always ".": 750
					// populated of 1,000 rows gives 0.75. With no rows it is 0.
					sql.AppendLine("  ,populated_percent = " + (((_rowCount1 > 0) ? (decimal)column.CountOfPopulated / _rowCount1 : 0)).ToString(CultureInfo.InvariantCulture));
					sql.AppendLine("  ,pattern_A9_count = " + ((column.PatternCountsA9.Count == 0) ? "null" : column.PatternCountsA9.Count.ToString()));
					sql.AppendLine("  ,pattern_Aa9_count = " + ((column.PatternCountsAa9.Count == 0) ? "null" : column.PatternCountsAa9.Count.ToString()));
					sql.AppendLine("  ,pattern_X_count = " + ((column.PatternCountsX.Count == 0) ? "null" : column.PatternCountsX.Count.ToString()));
					// Flags are written as "YES" or "no"; ColumnsDataTable tests for "no" when
					// deciding whether to show rows to max distinct.
					sql.AppendLine("  ,is_pattern_A9_count_max_flg = " + ((column.IsPatternCountMaxA9) ? "'YES'" : "'no'"));
					sql.AppendLine("  ,is_pattern_Aa9_count_max_flg = " + ((column.IsPatternCountMaxAa9) ? "'YES'" : "'no'"));
					sql.AppendLine("  ,is_pattern_X_count_max_flg = " + ((column.IsPatternCountMaxX) ? "'YES'" : "'no'"));

					if (column.isConfigAnalyzeString)
                    {
						// String results are written only when string analysis was configured.
						sql.AppendLine("  ,string_max_len = " + column.MaxStringLength);
						sql.AppendLine("  ,length_trimmed_count = " + ((column.TrimmedLengthCounts.Count == 0) ? "null" : column.TrimmedLengthCounts.Count.ToString()));
						sql.AppendLine("  ,is_length_trimmed_count_max_flg = " + ((column.IsTrimmedLengthCountMax) ? "'YES'" : "'no'"));
						sql.AppendLine("  ,leading_whitespace_count = " + ((column.CountOfLeadingWhiteSpace == 0) ? "null" : column.CountOfLeadingWhiteSpace.ToString()));
						sql.AppendLine("  ,trailing_whitespace_count = " + ((column.CountOfTrailingWhiteSpace == 0) ? "null" : column.CountOfTrailingWhiteSpace.ToString()));
						sql.AppendLine("  ,low_character_count = " + ((column.CountOfLowCharacters == 0) ? "null" : column.CountOfLowCharacters.ToString()));
						sql.AppendLine("  ,high_character_count = " + ((column.CountOfHighCharacters == 0) ? "null" : column.CountOfHighCharacters.ToString()));
					}

					if (column.isConfigAnalyzeDistinct)
                    {
						sql.AppendLine("  ,distinct_count = " + ((column.DistinctValueCounts.Count == 0) ? "null" : column.DistinctValueCounts.Count.ToString()));
						// 250 distinct of 1,000 populated gives 0.25. Once the distinct limit was
						// reached the count is truncated, so the percent is written as null.
						sql.AppendLine("  ,distinct_percent = " + ((column.CountOfPopulated > 0 && !column.IsDistinctCountMax) ? ((decimal)column.DistinctValueCounts.Count / column.CountOfPopulated).ToString(CultureInfo.InvariantCulture) : "null"));
						sql.AppendLine("  ,is_distinct_max_flg = " + ((column.IsDistinctCountMax) ? "'YES'" : "'no'"));
						sql.AppendLine("  ,rows_to_distinct_max = " + ((column.RecordsToDistinctMax == 0) ? "null" : column.RecordsToDistinctMax.ToString()));
                    }

					if (column.isConfigTestDateTime)
					{
						sql.AppendLine("  ,datetime_error_count = " + ((column.CountOfErrorsDateTime == 0) ? "null" : column.CountOfErrorsDateTime.ToString()));
						// Share of populated values that parsed: 200 populated with 50 errors
						// gives (200 - 50) / 200 = 0.75; no populated values gives 0. The numeric
						// percent below follows the same formula.
						sql.AppendLine("  ,datetime_percent = " + (column.CountOfPopulated > 0 ? ((decimal)column.CountOfPopulated - (decimal)column.CountOfErrorsDateTime) / (decimal)column.CountOfPopulated : decimal.Zero).ToString(CultureInfo.InvariantCulture));
						// The minimum and maximum are written as yyyy-MM-dd only when a date
						// replaced the placeholder; otherwise the columns keep their null.
						if (column.MinValueDateTime != DateTime.MaxValue) sql.AppendLine("  ,datetime_min_value = " + "'" + column.MinValueDateTime.ToString("yyyy-MM-dd") + "'");
						if (column.MaxValueDateTime != DateTime.MinValue) sql.AppendLine("  ,datetime_max_value = " + "'" + column.MaxValueDateTime.ToString("yyyy-MM-dd") + "'");
					}

					if (column.isConfigTestNumeric)
					{
						sql.AppendLine("  ,numeric_error_count = " + ((column.CountOfErrorsNumber == 0) ? "null" : column.CountOfErrorsNumber.ToString()));
						sql.AppendLine("  ,numeric_percent = " + (column.CountOfPopulated > 0 ? ((decimal)column.CountOfPopulated - (decimal)column.CountOfErrorsNumber) / (decimal)column.CountOfPopulated : decimal.Zero).ToString(CultureInfo.InvariantCulture));
						// decimal.MaxValue as minimum and decimal.MinValue as maximum mean no
						// value was parsed, and are written as null.
						sql.AppendLine("  ,numeric_min_value = " + ((column.MinValueNumber == decimal.MaxValue) ? "null" : column.MinValueNumber.ToString(CultureInfo.InvariantCulture)));
						sql.AppendLine("  ,numeric_max_value = " + ((column.MaxValueNumber == decimal.MinValue) ? "null" : column.MaxValueNumber.ToString(CultureInfo.InvariantCulture)));
						sql.AppendLine("  ,numeric_negative_value_count = " + ((column.CountOfNegative == 0) ? "null" : column.CountOfNegative.ToString()));
						sql.AppendLine("  ,numeric_zero_value_count = " + ((column.CountOfZero == 0) ? "null" : column.CountOfZero.ToString()));
						sql.AppendLine("  ,numeric_positive_value_count = " + ((column.CountOfPositive == 0) ? "null" : column.CountOfPositive.ToString()));
					}

					sql.AppendLine("where column_id = " + column.Index.ToString());

					StatementsAdd(sql.ToString());
				}

				// save profile detail for each column - one per *_tb table...

				foreach (var column in ProfileColumns.Values)
				{
					// Every column in ProfileColumns, included or not, gets a detail table. The
					// table is created without "if not exists", so Clear has to drop tables from
					// an earlier run first, or the create fails and rolls back the whole batch.
					var tableName = "profile_column_" + column.Index.ToString("0000") + "_tb";

					// create profile detail table for this column...

					sql = new StringBuilder();
					sql.Append("create table " + tableName + " (");
					sql.Append("\n  type_cd  integer not null");
					sql.Append("\n ,desc_tx  text");
					sql.Append("\n ,value_tx text");
					sql.Append("\n ,count_qy integer");
					sql.Append("\n ,graph_tx text");
					sql.Append("\n)");

					StatementsAdd(sql.ToString());

					// Placeholders follow the table's column order: type_cd, desc_tx, value_tx,
					// count_qy, graph_tx. Each argument is passed already quoted or as the text
					// null.
					var prefix = "insert into " + tableName + " values ({0},{1},{2},{3},{4})";

					// save distinct value results...

					var ary = new string[column.DistinctValueCounts.Count];
					// Each key puts the count first, right-aligned in 12 characters, then the
					// value: count 7 for "ABC" gives eleven spaces, "7", then "ABC". NUL
					// characters are replaced with readable text before the value goes into SQL.
					var sortKey = new StringBuilder();
					var sortKeyOrdinal = 0;
					foreach (var val in column.DistinctValueCounts.Keys)
					{
						sortKey.Clear();
						sortKey.Append(column.DistinctValueCounts[val].ToString().PadLeft(12));
						sortKey.Append(val.Replace("\0", "{0x0 (NUL CHAR)}"));
						ary[sortKeyOrdinal++] = sortKey.ToString();
					}

					// After sorting, the loop walks the array from its end so the entries with the
					// highest counts are taken first.
					Array.Sort(ary);
					var graphScaleFactor = GraphScaleFactor(column.DistinctValuesMaxCount);

					sortKeyOrdinal = 0;
					for (var j = ary.Length - 1; j >= 0; j--)
					{
						// Only the first 50 of these highest entries are written.
						if (++sortKeyOrdinal > MAX_CAPTURE_DISTINCT_VALUE_COUNT)
							break;

						// The first 12 characters hold the padded count and the rest is the value;
						// no value is lost because the count is at most 12 characters wide.
						var count = int.Parse(ary[j].Substring(0, 12).TrimStart());

						StatementsAdd(string.Format(
							prefix,
							KEY_DISTINCT_VALUE,
							"'distinct value count'",
							clsAppUtility.DelimitString(ary[j].Substring(12)),
							count,
							BuildBarGraph(count, graphScaleFactor)));
					}

					// save a9 pattern results...

					ary = new string[column.PatternCountsA9.Count];
					// A9, Aa9 and X patterns use the same sort-and-take-top scheme as the distinct
					// values, each scaled by its own maximum count.
					sortKey = new StringBuilder();
					sortKeyOrdinal = 0;
					foreach (var val in column.PatternCountsA9.Keys)
					{
						sortKey.Clear();
						sortKey.Append(column.PatternCountsA9[val].ToString().PadLeft(12));
						sortKey.Append(val.Replace("\0", "{0x0 (NUL CHAR)}"));
						ary[sortKeyOrdinal++] = sortKey.ToString();
					}

					Array.Sort(ary);
					graphScaleFactor = GraphScaleFactor(column.PatternCountsA9MaxCount);

					sortKeyOrdinal = 0;
					for (var j = ary.Length - 1; j >= 0; j--)
					{
						if (++sortKeyOrdinal > MAX_CAPTURE_A9_X_PATTERN_COUNT)
							break;

						var count = int.Parse(ary[j].Substring(0, 12).TrimStart());

						StatementsAdd(string.Format(
							prefix,
							KEY_PATTERN_A9,
							"'pattern A9 count'",
							clsAppUtility.DelimitString(ary[j].Substring(12)),
							count,
							BuildBarGraph(count, graphScaleFactor)));
					}

					// save Aa9 pattern results...

					ary = new string[column.PatternCountsAa9.Count];
					sortKey = new StringBuilder();
					sortKeyOrdinal = 0;
					foreach (var val in column.PatternCountsAa9.Keys)
					{
						sortKey.Clear();
						sortKey.Append(column.PatternCountsAa9[val].ToString().PadLeft(12));
						sortKey.Append(val.Replace("\0", "{0x0 (NUL CHAR)}"));
						ary[sortKeyOrdinal++] = sortKey.ToString();
					}

					Array.Sort(ary);
					graphScaleFactor = GraphScaleFactor(column.PatternCountsAa9MaxCount);

					sortKeyOrdinal = 0;
					for (var j = ary.Length - 1; j >= 0; j--)
					{
						if (++sortKeyOrdinal > MAX_CAPTURE_Aa9_X_PATTERN_COUNT)
							break;

						var count = int.Parse(ary[j].Substring(0, 12).TrimStart());

						StatementsAdd(string.Format(
							prefix,
							KEY_PATTERN_Aa9,
							"'pattern Aa9 count'",
							clsAppUtility.DelimitString(ary[j].Substring(12)),
							count,
							BuildBarGraph(count, graphScaleFactor)));
					}

					// save x pattern results...

					ary = new string[column.PatternCountsX.Count];
					sortKey = new StringBuilder();
					sortKeyOrdinal = 0;
					foreach (var val in column.PatternCountsX.Keys)
					{
						sortKey.Clear();
						sortKey.Append(column.PatternCountsX[val].ToString().PadLeft(12));
						sortKey.Append(val.Replace("\0", "{0x0 (NUL CHAR)}"));
						ary[sortKeyOrdinal++] = sortKey.ToString();
					}

					Array.Sort(ary);
					graphScaleFactor = GraphScaleFactor(column.PatternCountsXMaxCount);

					sortKeyOrdinal = 0;
					for (var j = ary.Length - 1; j >= 0; j--)
					{
						if (++sortKeyOrdinal > MAX_CAPTURE_A9_X_PATTERN_COUNT)
							break;

						var count = int.Parse(ary[j].Substring(0, 12).TrimStart());

						StatementsAdd(string.Format(
							prefix,
							KEY_PATTERN_X,
							"'pattern X count'",
							clsAppUtility.DelimitString(ary[j].Substring(12)),
							count,
							BuildBarGraph(count, graphScaleFactor)));
					}

					// save trimmed length results...

					graphScaleFactor = GraphScaleFactor(column.TrimmedLengthCountsMaxCount);

					// Every trimmed length is written, quoted as text; ColumnDetailValueCounts
					// casts it back to an integer to order it.
					foreach (var val in column.TrimmedLengthCounts.Keys)
					{
						StatementsAdd(string.Format(
							prefix,
							KEY_LENGTH_TRIMMED,
							"'trimmed length count'",
							string.Format("'{0}'", val),
							column.TrimmedLengthCounts[val],
							BuildBarGraph(column.TrimmedLengthCounts[val], graphScaleFactor)));
					}

					// save character count results...

					graphScaleFactor = GraphScaleFactor(column.CharCountsMax);

					// The '0', 'A' and 'a' keys are labelled with the code ranges 48-57, 65-90 and
					// 97-122; any other character gets its own code. A tab becomes "low char 9 TAB
					// (horizontal tab)" and "é" becomes "high char 233 é".
					foreach (var val in column.CharCounts.Keys)
					{
						var desc = val.ToString();

						if (val == '0')
							desc = "48-57";
						else if (val == 'A')
							desc = "65-90";
						else if (val == 'a')
							desc = "97-122";
						else
							desc = ((int)val).ToString();

                        string lowHighPrefix = string.Empty;
                        // Codes below 32 are marked low and codes above 127 high; 127 itself gets
                        // no prefix.
                        if (val < 32) lowHighPrefix = "low ";
                        else if (val > 127) lowHighPrefix = "high ";

						StatementsAdd(string.Format(
							prefix,
							KEY_CHAR_COUNT,
							"'char count'",
							string.Format("'{0}char {1} {2}'", lowHighPrefix, desc, CharToString(val).Replace("'", "''")),
							column.CharCounts[val],
							BuildBarGraph(column.CharCounts[val], graphScaleFactor)));
					}

					// save numeric metrics...

					var scaleFormat = "#,##0";
					// With MaxNumericScale 2, values use "#,##0.00" and the average and deviation
					// use "#,##0.000"; with scale 0 they use "#,##0" and "#,##0.0".
					var averageFormat = "#,##0";
					if (column.MaxNumericScale > 0)
						scaleFormat += "." + (new string('0', column.MaxNumericScale));
					averageFormat += "." + (new string('0', column.MaxNumericScale + 1));

					// The four metric rows are written for every column; a field still holding its
					// placeholder is stored as null, which the readers show as empty.
					StatementsAdd(string.Format(
						prefix,
						KEY_NUMERIC_METRICS,
						"'01: numeric minimum value'",
						(column.MinValueNumber.Equals(decimal.MaxValue)) ? "null" : clsAppUtility.DelimitString(column.MinValueNumber.ToString(scaleFormat)),
						"null",
						"null"));

					StatementsAdd(string.Format(
						prefix,
						KEY_NUMERIC_METRICS,
						"'02: numeric maximum value'",
						(column.MaxValueNumber.Equals(decimal.MinValue)) ? "null" : clsAppUtility.DelimitString(column.MaxValueNumber.ToString(scaleFormat)),
						"null",
						"null"));

					// double.MinValue in the average or deviation is treated as no value and
					// written as null.
					StatementsAdd(string.Format(
						prefix,
						KEY_NUMERIC_METRICS,
						"'03: numeric average'",
						(column.AverageValue.Equals(double.MinValue)) ? "null" : clsAppUtility.DelimitString(column.AverageValue.ToString(averageFormat)),
						"null",
						"null"));

					StatementsAdd(string.Format(
						prefix,
						KEY_NUMERIC_METRICS,
						"'04: numeric standard deviation'",
						(column.StandardDeviation.Equals(double.MinValue)) ? "null" : clsAppUtility.DelimitString(column.StandardDeviation.ToString(averageFormat)),
						"null",
						"null"));

					// save negative/zero/positive counts...

					graphScaleFactor = GraphScaleFactor(Math.Max(Math.Max(column.CountOfNegative, column.CountOfZero), column.CountOfPositive));

					// The three sign rows are written for every column and share one scale, so
					// their bars compare directly; a zero count gets a null graph.
					StatementsAdd(string.Format(
						prefix,
						KEY_NUMERIC_DISTRIBUTION_NEG_ZERO_POS,
						"'neg/zero/pos distribution'",
						"'bin 01: negative value count'",
						column.CountOfNegative,
						BuildBarGraph(column.CountOfNegative, graphScaleFactor)));

					StatementsAdd(string.Format(
						prefix,
						KEY_NUMERIC_DISTRIBUTION_NEG_ZERO_POS,
						"'neg/zero/pos distribution'",
						"'bin 02: zero value count'",
						column.CountOfZero,
						BuildBarGraph(column.CountOfZero, graphScaleFactor)));

					StatementsAdd(string.Format(
						prefix,
						KEY_NUMERIC_DISTRIBUTION_NEG_ZERO_POS,
						"'neg/zero/pos distribution'",
						"'bin 03: positive value count'",
						column.CountOfPositive,
						BuildBarGraph(column.CountOfPositive, graphScaleFactor)));

					// save standard deviation distribution...

					if (column.NumericDistribution1.Count > 0)
					{
						// The scale includes the two outlier counts so all eight bars of this
						// section share one scale.
						long maxCount = Math.Max(column.DistributionLowerBoundCount, column.DistributionUpperBoundCount);

						for (var j = 0; j < column.NumericDistribution1.Count; j++)
						{
							maxCount = Math.Max(maxCount, column.NumericDistribution1[j].Count);
						}

						graphScaleFactor = GraphScaleFactor(maxCount);

						// Outliers below mean - 3 sd are labelled "bin 00" and those at or above
						// mean + 3 sd "bin 99", so they sort before and after the six numbered
						// bins.
						StatementsAdd(string.Format(
							prefix,
							KEY_NUMERIC_DISTRIBUTION_STDEV_1,
							"'std deviation distribution'",
							"'bin 00'",
							column.DistributionLowerBoundCount,
							BuildBarGraph(column.DistributionLowerBoundCount, graphScaleFactor)));

						for (var j = 0; j < column.NumericDistribution1.Count; j++)
						{
							var binLabel = String.Empty;

							switch (j)
							{
								case 0:
									binLabel = "'bin 01: -3 stdev: ";
									break;
								case 1:
									binLabel = "'bin 02: -2 stdev: ";
									break;
								case 2:
									binLabel = "'bin 03: -1 stdev: ";
									break;
								case 3:
									binLabel = "'bin 04: +1 stdev: ";
									break;
								case 4:
									binLabel = "'bin 05: +2 stdev: ";
									break;
								case 5:
									binLabel = "'bin 06: +3 stdev: ";
									break;
							}

							// Bin edges are rounded to one digit more than the column's scale. For
							// mean 5, sd 3.606 and scale 0 the first label is "bin 01: -3 stdev:
							// [-5.8 to -2.2)".
							StatementsAdd(string.Format(
								prefix,
								KEY_NUMERIC_DISTRIBUTION_STDEV_1,
								"'std deviation distribution'",
								binLabel + "[" + Math.Round(column.NumericDistribution1[j].Start, column.MaxNumericScale + 1).ToString(averageFormat) + " to " + Math.Round(column.NumericDistribution1[j].End, column.MaxNumericScale + 1).ToString(averageFormat) + ")'",
								column.NumericDistribution1[j].Count,
								BuildBarGraph(column.NumericDistribution1[j].Count, graphScaleFactor)));
						}

						// Upper outliers close the section.
						StatementsAdd(string.Format(
							prefix,
							KEY_NUMERIC_DISTRIBUTION_STDEV_1,
							"'std deviation distribution'",
							"'bin 99'",
							column.DistributionUpperBoundCount,
							BuildBarGraph(column.DistributionUpperBoundCount, graphScaleFactor)));
					}

					// save expanded distribution...

					if (column.NumericDistribution2.Count > 0)
					{
						// Starts at 0 because these bins have no outlier counts.
						long maxCount = 0;

						for (var j = 0; j < column.NumericDistribution2.Count; j++)
						{
							maxCount = Math.Max(maxCount, column.NumericDistribution2[j].Count);
						}

						graphScaleFactor = GraphScaleFactor(maxCount);

						for (var j = 0; j < column.NumericDistribution2.Count; j++)
						{
							var start = column.NumericDistribution2[j].Start;
							var end = column.NumericDistribution2[j].End;

							// The open-ended first and last bins display the column's actual
							// minimum and maximum instead of the double limits.
							var startDisplay = start == Double.MinValue ? Math.Round(column.MinValueNumber, column.MaxNumericScale + 1).ToString(scaleFormat) : Math.Round(start, column.MaxNumericScale + 1).ToString(scaleFormat);
							var endDisplay = end == Double.MaxValue ? Math.Round(column.MaxValueNumber, column.MaxNumericScale + 1).ToString(scaleFormat) : Math.Round(end, column.MaxNumericScale + 1).ToString(scaleFormat);

							StatementsAdd(string.Format(
								prefix,
								KEY_NUMERIC_DISTRIBUTION_STDEV_2,
								"'numeric distribution'",
								"'bin " + (j + 1).ToString().PadLeft(2, '0') + ": [" + startDisplay + " to " + endDisplay + ")'",
							    column.NumericDistribution2[j].Count,
								BuildBarGraph(column.NumericDistribution2[j].Count, graphScaleFactor)));
						}
					}

					// save datetime metrics...
						
					StatementsAdd(string.Format(
						prefix,
						KEY_DATETIME_MIN_MAX_VALUE,
						"'01: datetime minimum value'",
						(column.MinValueDateTime.Equals(DateTime.MaxValue)) ? "null" : clsAppUtility.DelimitString(column.MinValueDateTime.ToString("yyyy-MM-dd HH:mm:ss")),
						"null",
						"null"));

					StatementsAdd(string.Format(
						prefix,
						KEY_DATETIME_MIN_MAX_VALUE,
						"'02: datetime maximum value'",
						(column.MaxValueDateTime.Equals(DateTime.MinValue)) ? "null" : clsAppUtility.DelimitString(column.MaxValueDateTime.ToString("yyyy-MM-dd HH:mm:ss")),
						"null",
						"null"));

					// The minimum and maximum rows above are written for every column; century and
					// decade counts are written in full.
					graphScaleFactor = GraphScaleFactor(column.DateTimeCenturyMaxCount);

					foreach (var val in column.DateTimeCenturyCounts.Keys)
					{
						StatementsAdd(string.Format(
							prefix,
							KEY_DATETIME_CENTURY,
							"'datetime century counts'",
							clsAppUtility.DelimitString(val),
							column.DateTimeCenturyCounts[val],
							BuildBarGraph(column.DateTimeCenturyCounts[val], graphScaleFactor)));
					}

					graphScaleFactor = GraphScaleFactor(column.DateTimeDecadeMaxCount);

					foreach (var val in column.DateTimeDecadeCounts.Keys)
					{
						StatementsAdd(string.Format(
							prefix,
							KEY_DATETIME_DECADE,
							"'datetime decade counts'",
							clsAppUtility.DelimitString(val),
							column.DateTimeDecadeCounts[val],
							BuildBarGraph(column.DateTimeDecadeCounts[val], graphScaleFactor)));
					}

					// Year counts are written only when there are fewer than 25 distinct years;
					// year-month counts follow the same rule below.
					if (column.DateTimeYearCounts.Count < MAX_CAPTURE_DATE_VALUE_COUNT)
					{
						graphScaleFactor = GraphScaleFactor(column.DateTimeYearMaxCount);

						foreach (var val in column.DateTimeYearCounts.Keys)
						{
							StatementsAdd(string.Format(
								prefix,
								KEY_DATETIME_YEAR,
								"'datetime year counts'",
								clsAppUtility.DelimitString(val),
								column.DateTimeYearCounts[val],
								BuildBarGraph(column.DateTimeYearCounts[val], graphScaleFactor)));
						}
					}

					if (column.DateTimeYearMonthCounts.Count < MAX_CAPTURE_DATE_VALUE_COUNT)
					{
						graphScaleFactor = GraphScaleFactor(column.DateTimeYearMonthMaxCount);

						foreach (var val in column.DateTimeYearMonthCounts.Keys)
						{
							StatementsAdd(string.Format(
								prefix,
								KEY_DATETIME_YEAR_MONTH,
								"'datetime year/month counts'",
								clsAppUtility.DelimitString(val),
								column.DateTimeYearMonthCounts[val],
								BuildBarGraph(column.DateTimeYearMonthCounts[val], graphScaleFactor)));
						}
					}

					graphScaleFactor = GraphScaleFactor(column.DateTimeMonthMaxCount);

					foreach (var val in column.DateTimeMonthCounts.Keys)
					{
						StatementsAdd(string.Format(
							prefix,
							KEY_DATETIME_MONTH,
							"'datetime month counts'",
							clsAppUtility.DelimitString(val),
							column.DateTimeMonthCounts[val],
							BuildBarGraph(column.DateTimeMonthCounts[val], graphScaleFactor)));
					}

					graphScaleFactor = GraphScaleFactor(column.DateTimeDayOfMonthMaxCount);

					foreach (var val in column.DateTimeDayOfMonthCounts.Keys)
					{
						StatementsAdd(string.Format(
							prefix,
							KEY_DATETIME_DAYOFMONTH,
							"'datetime day of month counts'",
							clsAppUtility.DelimitString(val),
							column.DateTimeDayOfMonthCounts[val],
							BuildBarGraph(column.DateTimeDayOfMonthCounts[val], graphScaleFactor)));
					}

					graphScaleFactor = GraphScaleFactor(column.DateTimeDayOfWeekMaxCount);

					foreach (var val in column.DateTimeDayOfWeekCounts.Keys)
					{
						var key = String.Empty;

						// English day names get a 1-7 prefix, Monday first, so the readers' order
						// by value_tx lists the week in order.
						switch (val)
						{
							case "Monday":
								key = "1-" + val;
								break;
							case "Tuesday":
								key = "2-" + val;
								break;
							case "Wednesday":
								key = "3-" + val;
								break;
							case "Thursday":
								key = "4-" + val;
								break;
							case "Friday":
								key = "5-" + val;
								break;
							case "Saturday":
								key = "6-" + val;
								break;
							case "Sunday":
								key = "7-" + val;
								break;
						}

						// The prefixed key, not the raw day name, is stored as value_tx.
						StatementsAdd(string.Format(
							prefix,
							KEY_DATETIME_WEEKDAY,
							"'datetime day of week counts'",
							clsAppUtility.DelimitString(key),
							column.DateTimeDayOfWeekCounts[val],
							BuildBarGraph(column.DateTimeDayOfWeekCounts[val], graphScaleFactor)));
					}

					graphScaleFactor = GraphScaleFactor(column.DateTimeHourMaxCount);

					foreach (var val in column.DateTimeHourCounts.Keys)
					{
						StatementsAdd(string.Format(
							prefix,
							KEY_DATETIME_HOUR,
							"'datetime hour counts'",
							clsAppUtility.DelimitString(val),
							column.DateTimeHourCounts[val],
							BuildBarGraph(column.DateTimeHourCounts[val], graphScaleFactor)));
					}
				}

					// execute the "proper" set of sql statements lined up for this data...

				StatementsExecute();
				// This line is not in the log_tx written by the batch above; it is saved by the
				// second profile_tb update in finally.
				LogAppend("profile complete");
            }
			catch (Exception e)
			{
				// Any exception while reading, parsing or saving ends up here. A failed save has
				// already rolled back, so no partial results remain, and the log records the rows
				// read and the error message.
				isError = true;

				LogAppend();
				LogAppend(string.Format("{0} rows read", _rowCount1.ToString("#,##0")));
				LogAppend();
				LogAppend("*** ERROR ***", false);
				LogAppend();
				LogAppend(e.Message, false);
				LogAppend();
			}
			finally
			{
				// Releases the reader and its connection when reading failed; after a good read
				// this repeats the Dispose above, which does nothing more.
				DataReader.Dispose();
				// Runs after success, failure or cancellation, rewriting the profile_tb row with
				// the finished log, the time and the error flag, so a failed run is still marked
				// completed.
				StatementsClear();
				StatementsAdd(string.Format("update profile_tb set execution_dt = '{0}', row_count = {1}, log_tx = {2}, error_flg = {3}"
					, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
					, _rowCount1
					, clsAppUtility.DelimitString(_log.ToString())
					, clsAppUtility.DelimitString(((isError) ? "Y" : "N"))));
				StatementsExecute();
				UpdateUIStatus("profile complete");

				// log profile information

				if (Type == ProfileTypeEnum.Database)
				{
					// Type is read back from profile_tb, so the recorded source follows the saved
					// setting: connection and SQL for a database, source file name and file text
					// for a file.
					clsAppLog.LogProfile(
						ConnectionString,
						SQL,
						_rowCount1);
				}
				else if (Type == ProfileTypeEnum.File)
				{
					clsAppLog.LogProfile(
						DataReader.SQLObject.SourceFileName,
						FileText,
						_rowCount1);
				}
			}
		}

        #region private methods...

        /// <summary>
        /// Set from the UI while Execute runs; the read loop checks it once per row.
        /// </summary>
        public bool IsCanceled { get; set; }

	    /// <summary>
	    /// Counts up to 40 keep one star per count. A maximum of 100 gives 100 / 40 = 2.5, so the
	    /// top count gets exactly 40 stars.
	    /// </summary>
	    private double GraphScaleFactor(long maxCount)
        {
            if (maxCount <= GRAPH_SCALE_MAX)
                return 1.0;
	        return maxCount / (double)GRAPH_SCALE_MAX;
        }

        /// <summary>
        /// Returns a ready SQL literal. With scale 2.5, a count of 50 gives 20 stars, a count of 1
        /// rounds to 0 and gives "-", and a count of 0 gives null.
        /// </summary>
        private string BuildBarGraph(long value, double graphScaleFactor)
        {
            if ((int) Math.Round(value / graphScaleFactor, 0) == 0)
            {
                if (value == 0)
                    return "null";
                return "'-'";
            }

            return "'" + new string('*', (int) Math.Round(value / graphScaleFactor, 0)) + "'";
        }

		/// <summary>
		/// Opens, runs and closes in one call. A null column value comes back as DBNull and only an
		/// empty result as null, which is why the property getters call ToString on the result.
		/// </summary>
		private object ExecuteScalar(string sql)
		{
			var isConnectionOpen = false;
			try
			{
				_con.Open();
				isConnectionOpen = true;
				_cmd.CommandText = sql;
				return _cmd.ExecuteScalar();
			}
			finally
			{
				if (isConnectionOpen) { _con.Close(); }
				isConnectionOpen = false;
			}
		}

		/// <summary>
		/// The adapter opens and closes the closed connection itself.
		/// </summary>
		private DataTable GetDataTable(string sql)
		{
			using (var da = new SQLiteDataAdapter(sql, _con))
			{
				var dt = new DataTable();

				da.Fill(dt);

				return dt;
			}
		}

		/// <summary>
		/// Runs the query with SchemaOnly, so no rows are read, and returns the reader's schema
		/// table, whose ColumnName rows list the result columns.
		/// </summary>
		private DataTable GetDataTableSchemaOnly(string sql)
		{
			var isConnectionOpen = false;
			try
			{
				_con.Open();
				isConnectionOpen = true;
				// Replaces the shared command; later ExecuteScalar and StatementsExecute calls
				// reuse this object with new command text on the same connection.
				_cmd = new SQLiteCommand(sql, _con);
				_cmd.CommandTimeout = 0;
				DataTable dt = null;
				using (var dr = _cmd.ExecuteReader(CommandBehavior.SchemaOnly))
					dt = dr.GetSchemaTable();
				return dt;
			}
			finally
			{
				if (isConnectionOpen) { _con.Close(); }
				isConnectionOpen = false;
			}
		}

		/// <summary>
		/// A new list rather than a cleared one, so the list just replaced is left untouched.
		/// </summary>
		private void StatementsClear()
		{
			_statements = new List<string>();
		}

		private void StatementsAdd(string statement)
		{
			_statements.Add(statement);
		}

		/// <summary>
		/// Runs the queued statements in order on the shared connection. More than one statement
		/// runs in a transaction that commits when all succeed; a single statement runs on its own.
		/// </summary>
		private void StatementsExecute()
		{
			SQLiteTransaction myTrans = null;
			var isConnectionOpen = false;
			var isTransactionOpen = false;

			try
			{
				_con.Open();
				isConnectionOpen = true;

				// A queue of one statement gets no transaction, which lets vacuum run.
				if (_statements.Count > 1)
				{
					myTrans = _con.BeginTransaction();
					isTransactionOpen = true;
				}

				foreach (var s in _statements)
				{
					_cmd.CommandText = s;
					_cmd.ExecuteNonQuery();
				}
			}
			catch
			{
				// On failure the transaction is rolled back and the flag cleared, so finally does
				// not commit, and the exception is rethrown to the caller.
				if (isConnectionOpen && isTransactionOpen)
					myTrans.Rollback();
				isTransactionOpen = false;
				throw;
			}
			finally
			{
				if (isConnectionOpen && isTransactionOpen)
					myTrans.Commit();

				if (isConnectionOpen) { _con.Close(); }

				isConnectionOpen = false;
				// The queue is emptied on success and failure alike, so no statement carries into
				// the next batch.
				StatementsClear();
			}
		}

		/// <summary>
		/// Readable label for a character in the char count rows: codes 0-31 get their ASCII
		/// control names, space and the first codes of the digit and letter ranges get a
		/// description, and any other character is returned as itself.
		/// </summary>
		private string CharToString(char ch)
		{
			switch ((int) ch)
			{
				case 0:
					return "NUL (null)";
				case 1:
					return "SOH (start of heading)";
				case 2:
					return "STX (start of text)";
				case 3:
					return "ETX (end of text)";
				case 4:
					return "EOT (end of transmission)";
				case 5:
					return "ENQ (enquiry)";
				case 6:
					return "ACK (acknowledge)";
				case 7:
					return "BEL (bell)";
				case 8:
					return "BS (backspace)";
				case 9:
					return "TAB (horizontal tab)";
				case 10:
					return "LF (new line)";
				case 11:
					return "VT (vertical tab)";
				case 12:
					return "FF (form feed)";
				case 13:
					return "CR (carriage return)";
				case 14:
					return "SO (shift out)";
				case 15:
					return "SI (shift in)";
				case 16:
					return "DLE (data link escape)";
				case 17:
					return "DC1 (device control 1)";
				case 18:
					return "DC2 (device control 2)";
				case 19:
					return "DC3 (device control 3)";
				case 20:
					return "DC4 (device control 4)";
				case 21:
					return "NAK (negative acknowledge)";
				case 22:
					return "SYN (synchronous idle)";
				case 23:
					return "ETB (end of trans. block)";
				case 24:
					return "CAN (cancel)";
				case 25:
					return "EM (end of medium)";
				case 26:
					return "SUB (subsitute)";
				case 27:
					return "ESC (escape)";
				case 28:
					return "FS (file separator)";
				case 29:
					return "GS (group separator)";
				case 30:
					return "RS (record separator)";
				case 31:
					return "US (unit separator)";
				case 32:
					return "(space)";
				case 48:
					return "(0 to 9)";
				case 65:
					return "(A to Z)";
				case 97:
					return "(a to z)";
				default:
					return ch.ToString();
			}
		}

		#endregion

		#endregion
	}
}
