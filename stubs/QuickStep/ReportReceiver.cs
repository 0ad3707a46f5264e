// Stand-in for QuickStep's report generator: the ten report functions written as plain text,
// tables as rows of cells; SaveReport writes the report so far to its path.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using RohdeSchwarz.QuickStep.Abstraction.Model;

namespace RohdeSchwarz.QuickStep.Common.FileIO
{
    /// <summary>
    /// Receives the report functions of a block's out port
    /// </summary>
    public class ReportReceiver : IPortReceiver
    {
        private readonly TextWriter _output;
        private readonly StringBuilder _report = new StringBuilder();
        private List<List<string>> _table;

        public ReportReceiver(TextWriter output)
        {
            _output = output;
        }

        public object Receive(string functionName, object data)
        {
            lock (_report)
            {
                if (functionName != "AddDataRowToTable")
                {
                    Flush();
                }
                switch (functionName)
                {
                    case "CreateReport":
                        Write("=== " + Field(data, "ReportName") + " (" + Field(data, "Type") + "): " + Field(data, "Title") + " - " + Field(data, "Subtitle") + ", DUT " + Field(data, "DutName") + " ===");
                        break;
                    case "SaveReport":
                        File.WriteAllText(Field(data, "ReportPath"), _report.ToString());
                        _output.WriteLine("Report saved to " + Field(data, "ReportPath"));
                        break;
                    case "CreateTable":
                        _table = new List<List<string>>();
                        for (int row = 0; row < (int)Value(data, "RowCount"); row++)
                        {
                            _table.Add(new List<string>(new string[(int)Value(data, "ColumnCount")]));
                        }
                        break;
                    case "AddDataRowToTable":
                        AddDataRow((int)Value(data, "Column"), (int)Value(data, "Row"), Field(data, "Data"));
                        break;
                    case "AddLine":
                        Write(new string('-', 60));
                        break;
                    case "LineFeed":
                        for (int line = 0; line < (int)Value(data, "Linecount"); line++)
                        {
                            Write("");
                        }
                        break;
                    case "NewPage":
                        Write(new string('=', 60));
                        break;
                    case "AddMessage":
                        Write(Field(data, "Text"));
                        break;
                    case "AddResult":
                        Write(Field(data, "ResultName") + ": " + Field(data, "ResultValue") + " " + Field(data, "Unit"));
                        break;
                    case "AddResultMinMax":
                        double value;
                        string text = Field(data, "Value");
                        if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                        {
                            text = value.ToString("F" + Value(data, "DecimalPlaces"), CultureInfo.InvariantCulture);
                        }
                        Write(Field(data, "Name") + ": " + text + " " + Field(data, "Unit") + " (min " + Field(data, "Min") + ", max " + Field(data, "Max") + ")");
                        break;
                    default:
                        throw new System.ArgumentException("The report has no function " + functionName);
                }
            }
            return null;
        }

        /// <summary>
        /// Writes the table being filled
        /// </summary>
        public void Flush()
        {
            lock (_report)
            {
                if (_table != null)
                {
                    foreach (List<string> row in _table)
                    {
                        Write(string.Join(" | ", row));
                    }
                    _table = null;
                }
            }
        }

        /// <summary>
        /// Fills the cells of a row from its column on with the ';'-separated data
        /// </summary>
        private void AddDataRow(int column, int row, string data)
        {
            while (_table.Count <= row)
            {
                _table.Add(new List<string>());
            }
            string[] cells = data.Split(';');
            for (int i = 0; i < cells.Length; i++)
            {
                while (_table[row].Count <= column + i)
                {
                    _table[row].Add("");
                }
                _table[row][column + i] = cells[i].Trim();
            }
        }

        private void Write(string line)
        {
            _report.AppendLine(line);
            _output.WriteLine(line);
        }

        private static object Value(object data, string name)
        {
            return data.GetType().GetField(name).GetValue(data);
        }

        private static string Field(object data, string name)
        {
            return System.Convert.ToString(Value(data, name), CultureInfo.InvariantCulture);
        }
    }
}
