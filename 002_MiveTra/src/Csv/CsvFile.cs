/*
 * A semicolon-separated text file in the current culture: the first line is the header, every
 * further line a data row whose first cell is a timestamp. The data logger appends rows to it, the
 * log viewer reads and merges such files, and the updater reads its file list from one (rows only,
 * no header).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace MiveTra.Csv
{
    public class CsvRow
    {
        public const char Separator = ';';

        public List<string> Cells { get; } = new List<string>();

        public CsvRow() { }

        public CsvRow(string line)
        {
            Cells.AddRange(line.Split(Separator));
        }

        /// <summary>
        /// A cell past the end of the row is null.
        /// </summary>
        public string this[int i] => i < Cells.Count ? Cells[i] : null;

        public override string ToString() => string.Join(Separator.ToString(), Cells);
    }

    public class CsvFile
    {
        private readonly List<CsvRow> rows = new List<CsvRow>();

        public CsvFile() { }

        public CsvFile(string fileName)
        {
            FileName = fileName;
            string[] lines = File.ReadAllLines(fileName);
            if (lines.Length > 0)
            {
                Header = new CsvRow(lines[0]);
                AppendRows(string.Join("\n", lines.Skip(1)));
            }
        }

        public string FileName { get; set; }
        public CsvRow Header { get; set; } = new CsvRow();
        public int RowCount => rows.Count;
        public int ColCount => Math.Max(Header.Cells.Count, rows.Count > 0 ? rows.Max(r => r.Cells.Count) : 0);
        public CsvRow this[int row] => rows[row];

        public void AppendRows(string csvText)
        {
            foreach (string line in csvText.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                rows.Add(new CsvRow(line));
            }
        }

        public string[] Col(int index) => rows.Select(r => r[index]).ToArray();

        /// <summary>
        /// Cells that do not parse as a timestamp give DateTime.MinValue.
        /// </summary>
        public IEnumerable<DateTime> GetTimestampColumn()
        {
            return Col(0).Select(c => DateTime.TryParse(c, out DateTime t) ? t : DateTime.MinValue);
        }

        /// <summary>
        /// Empty or unparsable cells become NaN.
        /// </summary>
        public double[] GetDataColumn(int col)
        {
            return Col(col).Select(c => double.TryParse(c, NumberStyles.Float, CultureInfo.CurrentCulture, out double v) ? v : double.NaN).ToArray();
        }

        public void Save() => Save(FileName);

        public void Save(string fileName)
        {
            FileName = fileName;
            File.WriteAllLines(fileName, new[] { Header.ToString() }.Concat(rows.Select(r => r.ToString())));
        }

        public void SaveRow(CsvRow row)
        {
            rows.Add(row);
            File.AppendAllText(FileName, row + Environment.NewLine);
        }

        /// <summary>
        /// Joins the files' rows in time order under the union of their headers: a signal keeps
        /// its column across the files, and a file that lacks it leaves the cell empty. The merged
        /// file is named after the first file, with "_merged" before its extension.
        /// </summary>
        public static CsvFile MergeFiles(string[] fileNames)
        {
            var files = fileNames.Select(f => new CsvFile(f)).ToList();
            var merged = new CsvFile();
            foreach (var name in files.SelectMany(f => f.Header.Cells))
            {
                if (!merged.Header.Cells.Contains(name))
                {
                    merged.Header.Cells.Add(name);
                }
            }
            var timed = new List<(DateTime, CsvRow)>();
            foreach (var file in files)
            {
                DateTime[] times = file.GetTimestampColumn().ToArray();
                for (int r = 0; r < file.RowCount; r++)
                {
                    var row = new CsvRow();
                    foreach (var name in merged.Header.Cells)
                    {
                        int c = file.Header.Cells.IndexOf(name);
                        row.Cells.Add(c < 0 ? "" : file[r][c] ?? "");
                    }
                    timed.Add((times[r], row));
                }
            }
            merged.rows.AddRange(timed.OrderBy(t => t.Item1).Select(t => t.Item2));
            string first = fileNames.Length > 0 ? fileNames[0] : "log.txt";
            merged.FileName = fileNames.Length == 1 ? first
                : Path.Combine(Path.GetDirectoryName(first), Path.GetFileNameWithoutExtension(first) + "_merged" + Path.GetExtension(first));
            return merged;
        }
    }
}
