// Stand-in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0, Extended Properties Excel 8.0) behind the
// System.Data.OleDb types the library uses for its Excel export and import. Jet is a Windows component; these
// types, declared in the library's own namespace, take the place of System.Data.OleDb's in its files and do the
// same work on a real .xls workbook through NPOI (HSSF). They understand only the statements the library sends:
// CREATE TABLE [Sheet] (column type, ...), INSERT INTO [Sheet] (columns) VALUES (?, ...) and select * from [Sheet$].
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace TordaVik
{
    public class OleDbConnection
    {
        private string dataSource;
        private HSSFWorkbook workbook;
        private ICellStyle dateStyle;
        private bool changed;

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            // Only Data Source is read from the connection string in this stub. Provider and
            // Extended Properties, HDR included, are ignored, so the first row is always taken as
            // the header. The real Jet provider honours HDR=No and reads the first row as data.
            dataSource = Convert.ToString(builder["Data Source"]);
        }

        // Like Jet, a missing file is a new empty workbook; it is written when a statement has changed it.
        public void Open()
        {
            // Calling Open on a connection that is already open just reloads the file here, and
            // any unsaved changes are lost. The real OleDbConnection throws
            // InvalidOperationException when Open is called on an open connection.
            if (File.Exists(dataSource))
                using (FileStream stream = new FileStream(dataSource, FileMode.Open, FileAccess.Read))
                    workbook = new HSSFWorkbook(stream);
            else
                workbook = new HSSFWorkbook();
            dateStyle = null;
            changed = false;
        }

        public void Close()
        {
            if (workbook != null && changed)
                using (FileStream stream = new FileStream(dataSource, FileMode.Create, FileAccess.Write))
                    workbook.Write(stream);
            workbook = null;
        }

        internal bool IsOpen { get { return workbook != null; } }

        // Jet lists each worksheet as a table named after it with a trailing $, in name order.
        public DataTable GetSchema(string collectionName)
        {
            if (collectionName != "Tables")
                throw new ArgumentException("The requested collection (" + collectionName + ") is not defined.");
            // The real "Tables" schema also carries TABLE_CATALOG, TABLE_SCHEMA, TABLE_TYPE and
            // further columns. This stub gives only TABLE_NAME.
            DataTable tables = new DataTable("Tables");
            tables.Columns.Add("TABLE_NAME", typeof(string));
            foreach (string name in Enumerable.Range(0, OpenWorkbook().NumberOfSheets).Select(i => workbook.GetSheetName(i)).OrderBy(n => n, StringComparer.OrdinalIgnoreCase))
                tables.Rows.Add(name + "$");
            return tables;
        }

        private HSSFWorkbook OpenWorkbook()
        {
            if (workbook == null)
                throw new InvalidOperationException("The connection is not open.");
            return workbook;
        }

        private ISheet Sheet(string table)
        {
            ISheet sheet = OpenWorkbook().GetSheet(table.TrimEnd('$'));
            if (sheet == null)
                throw new InvalidOperationException("The Microsoft Jet database engine could not find the object '" + table + "'.");
            return sheet;
        }

        internal void CreateTable(string table, string[] columns)
        {
            if (OpenWorkbook().GetSheet(table) != null)
                throw new InvalidOperationException("Table '" + table + "' already exists.");
            IRow header = workbook.CreateSheet(table).CreateRow(0);
            for (int i = 0; i < columns.Length; i++)
                header.CreateCell(i).SetCellValue(columns[i]);
            changed = true;
        }

        internal void Insert(string table, string[] columns, List<OleDbParameter> parameters)
        {
            ISheet sheet = Sheet(table);
            IRow headerRow = sheet.GetRow(sheet.FirstRowNum);
            List<string> header = Enumerable.Range(0, headerRow.LastCellNum).Select(c => Convert.ToString(headerRow.GetCell(c))).ToList();
            IRow row = sheet.CreateRow(sheet.LastRowNum + 1);
            for (int i = 0; i < columns.Length; i++)
            {
                int index = header.IndexOf(columns[i]);
                if (index < 0)
                    throw new InvalidOperationException("The INSERT INTO statement contains the unknown field name '" + columns[i] + "'.");
                object value = parameters[i].BoundValue();
                if (value == null)
                    continue;
                ICell cell = row.CreateCell(index);
                if (value is string)
                    cell.SetCellValue((string)value);
                else if (value is DateTime)
                {
                    if (dateStyle == null)
                    {
                        dateStyle = workbook.CreateCellStyle();
                        dateStyle.DataFormat = HSSFDataFormat.GetBuiltinFormat("m/d/yy");
                    }
                    cell.SetCellValue((DateTime)value);
                    cell.CellStyle = dateStyle;
                }
                else if (value is bool)
                    cell.SetCellValue((bool)value);
                else
                    cell.SetCellValue(Convert.ToDouble(value));
            }
            changed = true;
        }

        // The first row names the columns; each column takes the type of its first filled cell, and a cell of
        // another type reads as DBNull, as Jet does.
        internal int Select(string table, DataTable result)
        {
            ISheet sheet = Sheet(table);
            IRow header = sheet.GetRow(sheet.FirstRowNum);
            int first = header.FirstCellNum, last = header.LastCellNum;
            for (int c = first; c < last; c++)
            {
                string name = Convert.ToString(CellValue(header.GetCell(c)));
                Type type = typeof(string);
                for (int r = sheet.FirstRowNum + 1; r <= sheet.LastRowNum; r++)
                {
                    object value = sheet.GetRow(r) == null ? DBNull.Value : CellValue(sheet.GetRow(r).GetCell(c));
                    if (value != DBNull.Value)
                    {
                        type = value.GetType();
                        break;
                    }
                }
                result.Columns.Add(name.Length == 0 ? "F" + (c - first + 1) : name, type);
            }
            int count = 0;
            for (int r = sheet.FirstRowNum + 1; r <= sheet.LastRowNum; r++, count++)
            {
                DataRow dataRow = result.NewRow();
                for (int c = first; c < last; c++)
                {
                    object value = sheet.GetRow(r) == null ? DBNull.Value : CellValue(sheet.GetRow(r).GetCell(c));
                    dataRow[c - first] = value.GetType() == result.Columns[c - first].DataType ? value : DBNull.Value;
                }
                result.Rows.Add(dataRow);
            }
            return count;
        }

        private static object CellValue(ICell cell)
        {
            if (cell == null)
                return DBNull.Value;
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            if (type == CellType.Numeric)
                return DateUtil.IsCellDateFormatted(cell) ? (object)cell.DateCellValue : cell.NumericCellValue;
            if (type == CellType.Boolean)
                return cell.BooleanCellValue;
            if (type == CellType.String && cell.StringCellValue.Length > 0)
                return cell.StringCellValue;
            return DBNull.Value;
        }
    }

    public class OleDbParameter
    {
        private OleDbType? oleDbType;

        /// <summary>
        /// The parameter name is dropped in both constructors of this stub, while the real
        /// OleDbParameter keeps it as ParameterName.
        /// </summary>
        public OleDbParameter(string name, OleDbType dataType)
        {
            oleDbType = dataType;
        }

        public OleDbParameter(string name, object value)
        {
            Value = value;
        }

        public object Value { get; set; }

        // The value as the provider stores it: converted to the parameter's type, or as it is when no type
        // was given; null for DBNull.
        internal object BoundValue()
        {
            if (Value == null || Value == DBNull.Value)
                return null;
            switch (oleDbType)
            {
                case OleDbType.VarChar: return Convert.ToString(Value);
                case OleDbType.Integer: return Convert.ToInt32(Value);
                case OleDbType.Double: return Convert.ToDouble(Value);
                case OleDbType.Date: return Convert.ToDateTime(Value);
                default: return Value;
            }
        }
    }

    public class OleDbCommand
    {
        private static readonly Regex createTable = new Regex(@"^\s*CREATE\s+TABLE\s+\[([^\]]+)\]\s*\((.*)\)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex insertInto = new Regex(@"^\s*INSERT\s+INTO\s+\[([^\]]+)\]\s*\(([^)]*)\)\s*VALUES\s*\(([\s?,]*)\)\s*$", RegexOptions.IgnoreCase);

        public OleDbCommand()
        {
            Parameters = new List<OleDbParameter>();
        }

        public OleDbConnection Connection { get; set; }

        public string CommandText { get; set; }

        public List<OleDbParameter> Parameters { get; private set; }

        public int ExecuteNonQuery()
        {
            Match match = createTable.Match(CommandText);
            if (match.Success)
            {
                // Each column is "name type"; only the names go to the sheet, as its header row.
                Connection.CreateTable(match.Groups[1].Value, match.Groups[2].Value.Split(',').Select(c => c.Trim().Split(' ')[0]).ToArray());
                return 0;
            }
            match = insertInto.Match(CommandText);
            if (match.Success)
            {
                Connection.Insert(match.Groups[1].Value, match.Groups[2].Value.Split(',').Select(c => c.Trim()).ToArray(), Parameters);
                return 1;
            }
            throw new InvalidOperationException("Syntax error in the statement: " + CommandText);
        }
    }

    public class OleDbDataAdapter
    {
        private static readonly Regex selectAll = new Regex(@"^\s*select\s+\*\s+from\s+\[([^\]]+)\]\s*$", RegexOptions.IgnoreCase);
        private string selectCommandText;
        private OleDbConnection selectConnection;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            this.selectCommandText = selectCommandText;
            this.selectConnection = selectConnection;
        }

        // Like a data adapter, Fill opens a closed connection itself and closes it again afterwards.
        public int Fill(DataTable dataTable)
        {
            Match match = selectAll.Match(selectCommandText);
            if (!match.Success)
                throw new InvalidOperationException("Syntax error in the statement: " + selectCommandText);
            bool opened = !selectConnection.IsOpen;
            if (opened)
                selectConnection.Open();
            try
            {
                return selectConnection.Select(match.Groups[1].Value, dataTable);
            }
            finally
            {
                if (opened)
                    selectConnection.Close();
            }
        }
    }
}
