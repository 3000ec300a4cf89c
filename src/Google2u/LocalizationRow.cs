using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Google2u
{
    /// <summary>
    /// One row of the string table: a cell per language column, found by the column's language code.
    /// </summary>
    public class LocalizationRow : IGoogle2uRow
    {
        private readonly string[] cells;
        private readonly string[] codes;

        public LocalizationRow(string[] cells, string[] codes)
        {
            this.cells = cells;
            this.codes = codes;
        }

        public int Length
        {
            get { return cells.Length; }
        }

        public string this[int index]
        {
            get { return cells[index]; }
        }

        public string GetStringDataByIndex(int index)
        {
            return cells[index];
        }

        /// <summary>
        /// The cell of the column whose HEADER_CODE is langCode; empty for a code the table doesn't have.
        /// </summary>
        public string GetStringData(string langCode)
        {
            int index = Array.IndexOf(codes, langCode);
            return index < 0 ? string.Empty : cells[index];
        }
    }

    sealed public partial class Localization
    {
        private const string RESOURCE_PATH = "Localization";

        /// <summary>
        /// The row names in rowIds order.
        /// </summary>
        public readonly string[] rowNames = Enum.GetNames(typeof(rowIds));

        /// <summary>
        /// Reads the table shipped in Resources (first column the row name, then one column per language)
        /// and fills Rows in rowIds order; a row the table lacks is left empty.
        /// </summary>
        private Localization()
        {
            var table = new Dictionary<string, string[]>();
            TextAsset asset = Resources.Load<TextAsset>(RESOURCE_PATH);
            string[] lines = asset == null ? new string[0] : asset.text.Split('\n');
            for (int i = 1; i < lines.Length; i++)
            {
                List<string> fields = SplitCsvLine(lines[i].TrimEnd('\r'));
                if (fields.Count > 1)
                {
                    table[fields[0]] = fields.GetRange(1, fields.Count - 1).ToArray();
                }
            }
            string[] codes = table.ContainsKey(rowIds.HEADER_CODE.ToString()) ? table[rowIds.HEADER_CODE.ToString()] : new string[0];
            Rows = new List<LocalizationRow>();
            foreach (string rowName in rowNames)
            {
                string[] cells;
                if (!table.TryGetValue(rowName, out cells))
                {
                    Debug.LogError(rowName + " is missing from the string table");
                    cells = new string[codes.Length];
                }
                Rows.Add(new LocalizationRow(cells, codes));
            }
        }

        /// <summary>
        /// Splits one line of comma separated fields; a quoted field may hold commas and doubled quotes.
        /// </summary>
        private static List<string> SplitCsvLine(string line)
        {
            var fields = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted && c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                {
                    field.Append('"');
                    i++;
                }
                else if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (c == ',' && !quoted)
                {
                    fields.Add(field.ToString());
                    field.Clear();
                }
                else
                {
                    field.Append(c);
                }
            }
            fields.Add(field.ToString());
            return fields;
        }
    }
}
