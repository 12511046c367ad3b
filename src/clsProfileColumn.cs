/*
 * Profiles one column of a database table or text file, mostly by counting. The constructor turns
 * the column's type name into a base category, which sets the starting inferred type, the
 * base-type flags and the name of the distinct-value table. Callers then feed values one at a time
 * into the AddUpdate methods, and each of these increments a tally keyed by the value, a shape
 * pattern, a trimmed length or a date part. The matching MaxCount properties scan a tally for its
 * largest count, and the Percent properties work out ratios from the public counters that callers
 * fill in. clsProfileColumnBin holds one range of a numeric distribution, and
 * clsProfileColumnConfig carries per-column option flags.
 */
using System;
using System.Collections.Generic;

namespace dbProfile
{
    /// <summary>
    /// A bin of a numeric distribution, holding the count of values between Start and End.
    /// </summary>
    public class clsProfileColumnBin
    {
        /// <summary>
        /// The start and end bounds are set once by the constructor and exposed read-only, while
        /// Count is a public field that callers increment.
        /// </summary>
        private double _start;
        private double _end;
        public long Count;

        public clsProfileColumnBin(double start, double end)
        {
            _start = start;
            _end = end;
        }

        public double Start { get => _start; }

        public double End { get => _end; }
    }  // End clsProfileColumnBin

    /// <summary>
    /// Profile statistics for a database or text file column.
    /// </summary>
    public class clsProfileColumn
    {
        private int _index;
        private string _name;
        /// <summary>
        /// This is the only config flag that starts true, so a new column is included until a
        /// caller clears it; the analyze and test flags start false.
        /// </summary>
        public bool isConfigIncludeColumn = true;
        public bool isConfigAnalyzeDistinct;
        public bool isConfigAnalyzeString;
        public bool isConfigTestDateTime;
        public bool isConfigTestNumeric;

        private string _configTestDateTimeFormat = string.Empty;
        /// <summary>
        /// This is kept in step with _configTestDateTimeFormat by the ConfigTestDateTimeFormat
        /// setter and is never assigned anywhere else.
        /// </summary>
        private bool _configIsTestDateTimeFormatDefined;

        private bool _isBaseColumnDataTypeDateTime;
        private bool _isBaseColumnDataTypeNumeric;
        private bool _isBaseColumnDataTypeNumericInteger;
        private bool _isBaseColumnDataTypeNumericReal;
        private bool _isBaseColumnDataTypeString;

        private string _baseColumnType;

        public bool IsFloat;

        /// <summary>
        /// The sentinel double.MinValue is distinct from any mean or deviation a caller could
        /// compute, so it can mark a statistic that has not been set.
        /// </summary>
        public double AverageValue = double.MinValue;
        public double StandardDeviation = double.MinValue;
        public double DistributionLowerBound;
        public double DistributionUpperBound;
        public long DistributionLowerBoundCount;
        public long DistributionUpperBoundCount;
        /// <summary>
        /// Each minimum starts at its type's largest value and each maximum at its smallest, so a
        /// min/max comparison against the first real value replaces them; until a value is
        /// recorded, the minimum is greater than the maximum.
        /// </summary>
        public DateTime MinValueDateTime = DateTime.MaxValue;
        public DateTime MaxValueDateTime = DateTime.MinValue;
        public decimal MinValueNumber = decimal.MaxValue;
        public decimal MaxValueNumber = decimal.MinValue;
        public int RecordsToDistinctMax;
        public bool IsDistinctCountMax;

        /// The number of DBNull records in the column.
        public int CountOfNulls;

        /// The number of zero-length strings in the column.
        /// This is background info and not used in for <see cref="InferredColumnType"/>.
        public int CountOfEmpty;

        /// The number of whitespace strings in the column.
        /// This is background info and not used in for <see cref="InferredColumnType"/>.
        public int CountOfBlank;

        /// <summary>
        /// This is the shared denominator of the three Percent properties below; when it is 0, they
        /// return zero instead of dividing.
        /// </summary>
        public int CountOfPopulated;

        /// Count of not numbers, dates, or other features.
        public int CountOfOther;

        /// Count of failures to convert to <see cref="InferredColumnType"/>.
        public int CountOfErrors;
        /// <summary>
        /// CountOfErrorsDateTime and CountOfErrorsNumber are subtracted from CountOfPopulated to
        /// give the date and number parse-success ratios.
        /// </summary>
        public int CountOfErrorsDateTime;
        public int CountOfErrorsNumber;

        /// Number of values converted to <see cref="InferredColumnType"/>.
        public int CountOfValues;

        public int CountOfZero;
        public int CountOfNegative;
        public int CountOfPositive;
        public int CountOfLeadingWhiteSpace;
        public int CountOfTrailingWhiteSpace;
        public int CountOfLowCharacters;   // ASCII control characters: chars 0 through 31.
        /// <summary>
        /// AddUpdateCharCounts increments this once per call with a character above 127; character
        /// 127 counts toward neither this nor CountOfLowCharacters.
        /// </summary>
        public int CountOfHighCharacters;

        public decimal SumOfValues;
        public decimal SumOfPositiveValues;
        public decimal SumOfNegativeValues;
        public double SumOfSquaredDifferences;
        /// <summary>
        /// Every numeric value read, kept for the second pass that computes the standard deviation
        /// and the distributions.
        /// </summary>
        public List<double> NumericValues = new List<double>();

        public int MaxStringLength;
        public int MaxNumericPrecision;            // e.g., number 123.456 has 6 digits, precision = 6, 
        public int MaxNumericScale;                // e.g., number 123.456 has scale = 3, precision = 6, 123456 has precision = 6, scale = 0.
        /// <summary>
        /// Together with MaxNumericDigitsToRightOfDecimal, this builds the "numeric (p,s)" text in
        /// InferredColumnTypeAsString, where p is left plus right and s is right.
        /// </summary>
        public int MaxNumericDigitsToLeftOfDecimal;
        public int MaxNumericDigitsToRightOfDecimal;

        public bool IsPatternCountMaxA9;
        public bool IsPatternCountMaxAa9;
        public bool IsPatternCountMaxX;
        public bool IsTrimmedLengthCountMax;

        public bool isEmbeddedLowAscii;
        public bool isEmbeddedHighAscii;
        public bool isEmbeddedCR;
        public bool isEmbeddedLF;

        // Type based on database table column or input file, so as it was given, not inferred from the values in the column.
        public ProfileColumnTypeEnum BaseColumnTypeCatagory = ProfileColumnTypeEnum.Other;
        /// <summary>
        /// The constructor seeds this from the base category, and the public InferredColumnType
        /// setter can overwrite it later.
        /// </summary>
        private ProfileColumnTypeEnum _inferredColumnType = ProfileColumnTypeEnum.Other;

        /// <summary>
        /// Both bin lists are created empty and never replaced, so the getters always hand out
        /// these same list instances for callers to fill.
        /// </summary>
        private List<clsProfileColumnBin> _numericDistribution1 = new List<clsProfileColumnBin>();
        private List<clsProfileColumnBin> _numericDistribution2 = new List<clsProfileColumnBin>();

        private string _dbColumnDistinctValueTable = string.Empty;

        /// <summary>
        /// This is keyed by the raw value with the default ordinal, case-sensitive comparer, so
        /// "abc" and "ABC" are counted apart.
        /// </summary>
        private Dictionary<string, int> _distinctValueCounts = new Dictionary<string, int>();
        /// <summary>
        /// Keys are characters after ASCII letter and digit folding, and the sorted dictionary
        /// enumerates them in character-code order.
        /// </summary>
        private SortedDictionary<char, long> _charCounts = new SortedDictionary<char, long>();

        // Key is a string that represents the non-letters, non-digits pattern, such as (555)123-4567xyz would be "(999)999-9999AAA"
        private Dictionary<string, int> _patternCountsA9 = new Dictionary<string, int>();
        // Key is a string that represents the non-letters, non-digits pattern, such as (555)123-4567xyz would be "(999)999-9999aaa"
        private Dictionary<string, int> _patternCountsAa9 = new Dictionary<string, int>();
        // Key is a string that represents the non-letters, non-digits pattern, such as (555)123-4567xyz would be "(XXX)XXX-XXXXXXX"
        private Dictionary<string, int> _patternCountsX = new Dictionary<string, int>();

        /// <summary>
        /// Keyed by the length of the value after Trim, so values that differ only by surrounding
        /// whitespace share a key.
        /// </summary>
        private Dictionary<int, int> _trimmedLengthCounts = new Dictionary<int, int>();

        /// <summary>
        /// These nine date tallies are keyed by whatever strings callers pass to the
        /// AddUpdateDateTime methods; this class does no formatting of dates itself.
        /// </summary>
        private Dictionary<string, int> _dateTimeCenturyCounts = new Dictionary<string, int>();
        private Dictionary<string, int> _dateTimeDecadeCounts = new Dictionary<string, int>();
        private Dictionary<string, int> _dateTimeYearCounts = new Dictionary<string, int>();
        private Dictionary<string, int> _dateTimeYearMonthCounts = new Dictionary<string, int>();
        private Dictionary<string, int> _dateTimeMonthCounts = new Dictionary<string, int>();
        private Dictionary<string, int> _dateTimeDayOfMonthCounts = new Dictionary<string, int>();
        private Dictionary<string, int> _dateTimeDayOfWeekCounts = new Dictionary<string, int>();
        private Dictionary<string, int> _dateTimeHourCounts = new Dictionary<string, int>();
        private Dictionary<string, int> _dateTimeUnusualDateCounts = new Dictionary<string, int>();

        /// <summary>
        /// A null baseColumnType throws from the ToLower call in BaseColumnCatagoryFromString
        /// before any field but the first three is set.
        /// </summary>
        public clsProfileColumn(int index, string name, string baseColumnType)
        {
            _index = index;
            _name = name;
            _baseColumnType = baseColumnType;

            // We know the underlying data type of the value.  Set the type accordingly so we can test for other types.
            // Although this base class knows the underlying types, we are storing and inferring all values as strings.

            BaseColumnTypeCatagory = BaseColumnCatagoryFromString(baseColumnType);

            // Only the numeric and DateTime categories fix the inferred type up front. String and
            // Other both start as Unknown, because their values still have to be tested for
            // numbers or dates.
            switch (BaseColumnTypeCatagory) {
                case ProfileColumnTypeEnum.NumericInteger:
                    _inferredColumnType = ProfileColumnTypeEnum.NumericInteger;
                    // An integer or real column sets the general numeric flag as well as its
                    // specific one, so IsBaseColumnDataTypeNumeric is true for either.
                    _isBaseColumnDataTypeNumeric = true;
                    _isBaseColumnDataTypeNumericInteger = true;
                    break;

                case ProfileColumnTypeEnum.NumericReal:
                    _inferredColumnType = ProfileColumnTypeEnum.NumericReal;
                    _isBaseColumnDataTypeNumeric = true;
                    _isBaseColumnDataTypeNumericReal = true;
                    break;

                case ProfileColumnTypeEnum.DateTime:
                    _inferredColumnType = ProfileColumnTypeEnum.DateTime;
                    _isBaseColumnDataTypeDateTime = true;
                    break;

                case ProfileColumnTypeEnum.String:
                    _inferredColumnType = ProfileColumnTypeEnum.Unknown;    // Don't know yet if string encodes a number or date
                    _isBaseColumnDataTypeString = true;
                    break;

                default:
                    _inferredColumnType = ProfileColumnTypeEnum.Unknown;    // Don't know yet
                    break;
            }

            // The index is zero-padded to three digits: index 7 gives "column_007_distinct_tb" and
            // index 1234 gives "column_1234_distinct_tb".
            _dbColumnDistinctValueTable = "column_" + index.ToString("000") + "_distinct_tb";
        }
        //  End clsProfileColumn  constructor

        public int Index { get { return _index; } }

        public string Name { get { return _name; } }

        /// <summary>
        /// Format for DateTime, such as "yyyyMMdd"
        /// </summary>
        public string ConfigTestDateTimeFormat
        {
            get { return _configTestDateTimeFormat; }
            set
            {
                // The value is trimmed before it is stored, so a whitespace-only format becomes
                // empty and marks the format as not defined; a null value throws on Trim.
                _configTestDateTimeFormat = value.Trim();
                _configIsTestDateTimeFormatDefined = _configTestDateTimeFormat.Length > 0;
            }
        }

        public bool ConfigIsTestDateTimeFormatDefined { get { return _configIsTestDateTimeFormatDefined; } }

        public bool IsBaseColumnDataTypeDateTime { get => _isBaseColumnDataTypeDateTime; }
        public bool IsBaseColumnDataTypeNumeric { get => _isBaseColumnDataTypeNumeric; }
        public bool IsBaseColumnDataTypeNumericInteger { get => _isBaseColumnDataTypeNumericInteger; }
        public bool IsBaseColumnDataTypeNumericReal { get => _isBaseColumnDataTypeNumericReal; }
        public bool IsBaseColumnDataTypeString { get => _isBaseColumnDataTypeString; }

        /// <summary>
        /// The value of dbEntry.GetFieldType().FullName, or "string" for text files.
        /// </summary>
        /// <returns>String with full type name of .Net column type.</returns>
        public string BaseColumnType { get => _baseColumnType; }

        /// <summary>
        /// The name is lowercased, a leading "system." is stripped and anything from the first "("
        /// on is dropped. For example, "System.Int32" becomes "int32" and maps to NumericInteger,
        /// and "numeric(10,2)" becomes "numeric" and maps to NumericReal.
        /// </summary>
        public static ProfileColumnTypeEnum BaseColumnCatagoryFromString(string baseColumnType)
        {
            string typeName = baseColumnType.ToLower();

            if (typeName.StartsWith("system.")) {
                typeName = typeName.Substring(7);
            }
            int leftParen = typeName.IndexOf("(");
            // The test is > 0 rather than >= 0, so a name that begins with "(" is left whole and
            // falls through to Other.
            if (leftParen > 0) {
                typeName = typeName.Substring(0, leftParen).TrimEnd();
            }

            // Both "numeric" and the decimal, double and single names map to NumericReal; any name
            // not listed, including "boolean" or "guid", returns Other.
            switch (typeName) {

                // Some databases return "numeric" instead of ("decimal", "double", "single", "real", or "float")
                case "numeric":
                    return ProfileColumnTypeEnum.NumericReal;

                case "byte":
                case "int16":
                case "int32":
                case "int64":
                case "sbyte":
                case "uint16":
                case "uint32":
                case "uint64":
                    return ProfileColumnTypeEnum.NumericInteger;

                case "decimal":
                case "double":
                case "single":
                    return ProfileColumnTypeEnum.NumericReal;

                case "datetime":
                    return ProfileColumnTypeEnum.DateTime;

                case "string":
                    return ProfileColumnTypeEnum.String;

                default:
                    return ProfileColumnTypeEnum.Other;
            }
        }

        /// <summary>
        /// The column type (Unknown, String, DateTime, NumericInteger, or NumericReal) inferred from the column data,
        /// or the base column type if not found in database table.
        /// Only valid after calliing AnalyzeRow.
        /// </summary>
        public ProfileColumnTypeEnum InferredColumnType { get => _inferredColumnType; set => _inferredColumnType = value; }

        /// <summary>
        /// InferredColumnType converted to a string type (e.g. string, datetime, numeric(10,2), etc) or "unknown" before evaluysting rows.
        /// Only valid after calliing AnalyzeRow.
        /// </summary>
        public string InferredColumnTypeAsString
        {
            get
            {
                // For example, a String column with MaxStringLength 40 gives "string (40)". A
                // numeric column with 3 digits left and 2 right of the decimal gives "numeric
                // (5,2)", and any other type gives its lowercased enum name, such as "datetime".
                switch (_inferredColumnType)
                {
                    case ProfileColumnTypeEnum.String:
                        return "string (" + MaxStringLength.ToString() + ")";

                    case ProfileColumnTypeEnum.NumericInteger:
                    case ProfileColumnTypeEnum.NumericReal:
                        return "numeric (" + (MaxNumericDigitsToLeftOfDecimal + MaxNumericDigitsToRightOfDecimal).ToString() + "," + MaxNumericDigitsToRightOfDecimal.ToString() + ")";

                    default:
                        return _inferredColumnType.ToString().ToLower();
                }
            }
        }

        public bool IsNumeric { get { return _inferredColumnType == ProfileColumnTypeEnum.NumericInteger || _inferredColumnType == ProfileColumnTypeEnum.NumericReal; } }

        public List<clsProfileColumnBin> NumericDistribution1 { get { return _numericDistribution1; } }

        public List<clsProfileColumnBin> NumericDistribution2 { get { return _numericDistribution2; } }

        /// <summary>
        /// Table name for distinct values in column.
        /// </summary>
        public string DbColumnDistinctValueTable { get { return _dbColumnDistinctValueTable; } }

        /// <summary>
        /// Percent of DateTime parse success based on strings where IsPopulated is true
        /// </summary>
        /// <returns>Percent as decimal[0...1].</returns>
        public decimal PercentDateTimeParseSuccess
        {
            get
            {
                if (CountOfPopulated == 0) return decimal.Zero;
                // The cast to decimal comes before the division so it is not integer division; for
                // example, 200 populated values with 50 date errors give 150 / 200 = 0.75.
                return (decimal)(CountOfPopulated - CountOfErrorsDateTime) / CountOfPopulated;
            }
        }

        /// <summary>
        /// Percent of number parse success based on strings where IsPopulated is true
        /// </summary>
        /// <returns>Percent as decimal[0...1].</returns>
        public decimal PercentNumberParseSuccess
        {
            get
            {
                if (CountOfPopulated == 0) return decimal.Zero;
                // With 200 populated values and 10 number errors, this gives 190 / 200 = 0.95.
                return (decimal)(CountOfPopulated - CountOfErrorsNumber) / CountOfPopulated;
            }
        }

        /// <summary>
        /// Percent of string parse success based on strings where IsPopulated is true
        /// </summary>
        /// <returns>Percent as decimal[0...1].</returns>
        public decimal PercentStringParseSuccess
        {
            get
            {
                if (CountOfPopulated == 0) return decimal.Zero;
                // Here CountOfOther plays the role of the failure count, so with 200 populated
                // values and 20 others the result is 0.9.
                return (decimal)(CountOfPopulated - CountOfOther) / CountOfPopulated;
            }
        }

        public Dictionary<string, int> DistinctValueCounts { get { return _distinctValueCounts; } }

        public void AddUpdateDistinctValueCounts(string value)
        {
            // A null value throws from ContainsKey, because Dictionary does not accept null keys.
            if (DistinctValueCounts.ContainsKey(value)) DistinctValueCounts[value]++;
            else DistinctValueCounts.Add(value, 1);
        }

        /// <summary>
        /// This is the largest count of any single distinct value, and it is 0 when no values have
        /// been added.
        /// </summary>
        public int DistinctValuesMaxCount { get { return DictionaryMaxCount(_distinctValueCounts); } }

        public SortedDictionary<char, long> CharCounts { get { return _charCounts; } }

        public void AddUpdateCharCounts(char value)
        {
            // Only ASCII letters and digits are folded, so "Q" is counted as 'A', "q" as 'a' and
            // "7" as '0'; accented or other non-ASCII letters keep their own key.
            if (value >= 'A' && value <= 'Z') value = 'A';
            else if (value >= 'a' && value <= 'z') value = 'a';
            else if (value >= '0' && value <= '9') value = '0';

            if (CharCounts.ContainsKey(value)) CharCounts[value]++;
            else CharCounts.Add(value, 1);

            // Chars 0 through 31.
            if (value < 32) {
                CountOfLowCharacters++;
            }
            else if (value > 127) {
                CountOfHighCharacters++;
            }
        }

        /// <summary>
        /// This calls the SortedDictionary&lt;char, long&gt; overload of DictionaryMaxCount, so the
        /// result is a long.
        /// </summary>
        public long CharCountsMax { get { return DictionaryMaxCount(_charCounts); } }

        public Dictionary<string, int> PatternCountsA9 { get { return _patternCountsA9; } }

        public void AddUpdatePatternCountsA9(string value)
        {
            value = StringToPatternA9(value);
            if (PatternCountsA9.ContainsKey(value)) PatternCountsA9[value]++;
            else PatternCountsA9.Add(value, 1);
        }

        public int PatternCountsA9MaxCount { get { return DictionaryMaxCount(_patternCountsA9); } }

        /// <summary>
        /// The pattern has one character per input character, so its length matches the value. Any
        /// letter, including non-ASCII, becomes 'A', digits become '9', a space becomes '·', a tab
        /// becomes '»' and other whitespace becomes 'w', while punctuation is kept; for example,
        /// "Ab 1-2" gives "AA·9-9".
        /// </summary>
        private string StringToPatternA9(string str)
        {
            char[] charArr = str.ToCharArray();
            for (int i = 0; i < charArr.Length; i++)
            {
                if (char.IsLetter(str[i])) charArr[i] = 'A';
                else if (char.IsDigit(str[i])) charArr[i] = '9';
                else if (str[i] == ' ') charArr[i] = '·';
                else if (str[i] == '\t') charArr[i] = '»';
                else if (char.IsWhiteSpace(str[i])) charArr[i] = 'w';
            }
            return new string(charArr);
        }

        public Dictionary<string, int> PatternCountsAa9 { get { return _patternCountsAa9; } }

        public void AddUpdatePatternCountsAa9(string value)
        {
            value = StringToPatternAa9(value);
            if (PatternCountsAa9.ContainsKey(value)) PatternCountsAa9[value]++;
            else PatternCountsAa9.Add(value, 1);
        }

        public int PatternCountsAa9MaxCount { get { return DictionaryMaxCount(_patternCountsAa9); } }

        private string StringToPatternAa9(string str)
        {
            char[] charArr = str.ToCharArray();
            for (int i = 0; i < charArr.Length; i++)
            {
                // The second test is a plain if rather than else-if, so an uppercase letter first
                // gets 'A' and then falls through the remaining tests unchanged. A letter that is
                // neither upper nor lower case matches none of the tests and is kept as it is; for
                // example, "Ab 1" gives "Aa·9".
                if (char.IsUpper(str[i])) charArr[i] = 'A';
                if (char.IsLower(str[i])) charArr[i] = 'a';
                else if (char.IsDigit(str[i])) charArr[i] = '9';
                else if (str[i] == ' ') charArr[i] = '·';
                else if (str[i] == '\t') charArr[i] = '»';
                else if (char.IsWhiteSpace(str[i])) charArr[i] = 'w';
            }
            return new string(charArr);
        }

        public Dictionary<string, int> PatternCountsX { get { return _patternCountsX; } }

        public void AddUpdatePatternCountsX(string value)
        {
            value = StringToPatternX(value);
            if (PatternCountsX.ContainsKey(value)) PatternCountsX[value]++;
            else PatternCountsX.Add(value, 1);
        }

        public int PatternCountsXMaxCount { get { return DictionaryMaxCount(_patternCountsX); } }

        private string StringToPatternX(string str)
        {
            char[] charArr = str.ToCharArray();
            for (int i = 0; i < charArr.Length; i++)
            {
                // Letters and digits both become 'X', so "(555)12a" gives "(XXX)XXX"; spaces, tabs
                // and other whitespace are mapped the same way as in the other two pattern
                // methods.
                if (char.IsLetterOrDigit(str[i])) charArr[i] = 'X';
                else if (str[i] == ' ') charArr[i] = '·';
                else if (str[i] == '\t') charArr[i] = '»';
                else if (char.IsWhiteSpace(str[i])) charArr[i] = 'w';
            }
            return new string(charArr);
        }

        public Dictionary<int, int> TrimmedLengthCounts { get { return _trimmedLengthCounts; } }

        public void AddUpdateTrimmedLengthCounts(string value)
        {
            // For example, "  ab " counts under key 2, and an empty or whitespace-only value
            // counts under key 0.
            int key = value.Trim().Length;
            if (TrimmedLengthCounts.ContainsKey(key)) TrimmedLengthCounts[key]++;
            else TrimmedLengthCounts.Add(key, 1);
        }

        public int TrimmedLengthCountsMaxCount { get { return DictionaryMaxCount(_trimmedLengthCounts); } }
        
        public Dictionary<string, int> DateTimeCenturyCounts { get { return _dateTimeCenturyCounts; } }

        public void AddUpdateDateTimeCenturyCounts(string value)
        {
            // The key is stored as given, so the same century written two ways is tallied under
            // two separate keys.
            if (_dateTimeCenturyCounts.ContainsKey(value)) _dateTimeCenturyCounts[value]++;
            else _dateTimeCenturyCounts.Add(value, 1);
        }

        public int DateTimeCenturyMaxCount { get { return DictionaryMaxCount(_dateTimeCenturyCounts); } }

        public Dictionary<string, int> DateTimeDecadeCounts { get { return _dateTimeDecadeCounts; } }

        public void AddUpdateDateTimeDecadeCounts(string value)
        {
            if (_dateTimeDecadeCounts.ContainsKey(value)) _dateTimeDecadeCounts[value]++;
            else _dateTimeDecadeCounts.Add(value, 1);
        }

        public int DateTimeDecadeMaxCount { get { return DictionaryMaxCount(_dateTimeDecadeCounts); } }

        public Dictionary<string, int> DateTimeYearCounts { get { return _dateTimeYearCounts; } }

        public void AddUpdateDateTimeYearCounts(string value)
        {
            if (DateTimeYearCounts.ContainsKey(value)) DateTimeYearCounts[value]++;
            else DateTimeYearCounts.Add(value, 1);
        }

        public int DateTimeYearMaxCount { get { return DictionaryMaxCount(_dateTimeYearCounts); } }

        public Dictionary<string, int> DateTimeYearMonthCounts { get { return _dateTimeYearMonthCounts; } }

        public void AddUpdateDateTimeYearMonthCounts(string value)
        {
            if (DateTimeYearMonthCounts.ContainsKey(value)) DateTimeYearMonthCounts[value]++;
            else DateTimeYearMonthCounts.Add(value, 1);
        }

        public int DateTimeYearMonthMaxCount { get { return DictionaryMaxCount(_dateTimeYearMonthCounts); } }

        public Dictionary<string, int> DateTimeMonthCounts { get { return _dateTimeMonthCounts; } }

        public void AddUpdateDateTimeMonthCounts(string value)
        {
            if (DateTimeMonthCounts.ContainsKey(value)) DateTimeMonthCounts[value]++;
            else DateTimeMonthCounts.Add(value, 1);
        }

        public int DateTimeMonthMaxCount { get { return DictionaryMaxCount(_dateTimeMonthCounts); } }

        public Dictionary<string, int> DateTimeDayOfMonthCounts
        {
            get { return _dateTimeDayOfMonthCounts; }
            // The public setter swaps in a whole new dictionary, and the AddUpdate method and
            // max-count property read through to whichever dictionary is current; a null value
            // would throw on the next add.
            set { _dateTimeDayOfMonthCounts = value; }
        }

        public void AddUpdateDateTimeDayOfMonthCounts(string value)
        {
            if (DateTimeDayOfMonthCounts.ContainsKey(value)) DateTimeDayOfMonthCounts[value]++;
            else DateTimeDayOfMonthCounts.Add(value, 1);
        }

        public int DateTimeDayOfMonthMaxCount
        {
            get
            {
                // This does the same scan as the DictionaryMaxCount helper, written out inline,
                // and returns 0 when the dictionary is empty.
                int max = 0;
                foreach (string key in _dateTimeDayOfMonthCounts.Keys)
                    max = Math.Max(max, _dateTimeDayOfMonthCounts[key]);
                return max;
            }
        }

        public Dictionary<string, int> DateTimeDayOfWeekCounts
        {
            get { return _dateTimeDayOfWeekCounts; }
            // Setting this swaps the dictionary that AddUpdateDateTimeDayOfWeekCounts increments
            // and DateTimeDayOfWeekMaxCount scans.
            set { _dateTimeDayOfWeekCounts = value; }
        }

        public void AddUpdateDateTimeDayOfWeekCounts(string value)
        {
            if (DateTimeDayOfWeekCounts.ContainsKey(value)) DateTimeDayOfWeekCounts[value]++;
            else DateTimeDayOfWeekCounts.Add(value, 1);
        }

        public int DateTimeDayOfWeekMaxCount { get { return DictionaryMaxCount(_dateTimeDayOfWeekCounts); } }

        public Dictionary<string, int> DateTimeHourCounts
        {
            get { return _dateTimeHourCounts; }
            set { _dateTimeHourCounts = value; }
        }

        public void AddUpdateDateTimeHourCounts(string value)
        {
            if (_dateTimeHourCounts.ContainsKey(value)) _dateTimeHourCounts[value]++;
            else _dateTimeHourCounts.Add(value, 1);
        }

        public int DateTimeHourMaxCount { get { return DictionaryMaxCount(_dateTimeHourCounts); } }

        public Dictionary<string, int> DateTimeUnusualDateCounts
        {
            get { return _dateTimeUnusualDateCounts; }
            // The setter swaps the tally, just as the day-of-month, day-of-week and hour setters
            // do, so counts already gathered are dropped along with the old dictionary.
            set { _dateTimeUnusualDateCounts = value; }
        }

        public void AddUpdateDateTimeUnusualDateCounts(string value)
        {
            if (DateTimeUnusualDateCounts.ContainsKey(value)) DateTimeUnusualDateCounts[value]++;
            else DateTimeUnusualDateCounts.Add(value, 1);
        }

        public int DateTimeUnusualDateMaxCount { get { return DictionaryMaxCount(_dateTimeUnusualDateCounts); } }

        /// <summary>
        /// Max starts at 0 and counts only ever rise from 1, so an empty dictionary gives 0 and any
        /// non-empty one gives its largest count. The three overloads differ only in key and count
        /// types.
        /// </summary>
        private int DictionaryMaxCount(Dictionary<string, int> dictionary)
        {
            int max = 0;
            foreach (string key in dictionary.Keys) max = Math.Max(max, dictionary[key]);
            return max;
        }

        private long DictionaryMaxCount(SortedDictionary<char, long> dictionary)
        {
            long max = 0;
            foreach (char key in dictionary.Keys) max = Math.Max(max, dictionary[key]);
            return max;
        }

        private int DictionaryMaxCount(Dictionary<int, int> dictionary)
        {
            int max = 0;
            foreach (int key in dictionary.Keys) max = Math.Max(max, dictionary[key]);
            return max;
        }


    }  // End clsProfileColumn

    /// <summary>
    /// This has the same five flags as clsProfileColumn, plus a numeric-advanced flag and a
    /// whitespace-test flag, and a date format that is stored untrimmed. Unlike the column,
    /// isConfigIncludeColumn starts false here.
    /// </summary>
    public class clsProfileColumnConfig
    {
        public bool isConfigIncludeColumn;
        public bool isConfigAnalyzeDistinct;
        public bool isConfigAnalyzeString;
        public bool isConfigTestDateTime;
        public bool isConfigTestNumeric;

        public bool isConfigTestNumericAdvanced;
        public bool isConfigTestWhiteSpace;
        public string ConfigTestDateTimeFormat = string.Empty;
    }
}
