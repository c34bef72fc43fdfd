/*
 * Turns a comma-separated text resource into rows of cells; each call loads and parses the whole
 * resource again, so GetRowData pays for a full parse.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class CSVReader
{
	/// <summary> Rows of cells of the text resource; empty lines skipped, "quoted" cells allowed </summary>
	public static string[][] SplitCsvGrid(string name)
	{
		List<string[]> rows = new List<string[]>();
		foreach (string line in Resources.Load<TextAsset>(name).text.Split('\n'))
		{
			string l = line.TrimEnd('\r');
			if (l.Length == 0)
				continue;
			List<string> cells = new List<string>();
			StringBuilder s = new StringBuilder();
			// While q is set, commas stay in the cell and a doubled quote adds one quote
			// character; a lone quote ends the quoted run.
			bool q = false;
			for (int i = 0; i < l.Length; i++)
			{
				char c = l[i];
				if (q)
				{
					if (c != '"')
						s.Append(c);
					else if (i + 1 < l.Length && l[i + 1] == '"')
						s.Append(l[++i]);
					else
						q = false;
				}
				else if (c == '"')
					q = true;
				else if (c == ',')
				{
					cells.Add(s.ToString());
					s.Length = 0;
				}
				else
					s.Append(c);
			}
			// The last cell has no comma after it, so it is added here; a line "a," gives "a" and
			// an empty cell.
			cells.Add(s.ToString());
			rows.Add(cells.ToArray());
		}
		return rows.ToArray();
	}

	public static string[] GetRowData(string name, int row) { return SplitCsvGrid(name)[row]; }
}
