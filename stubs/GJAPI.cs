// Stand-in for the Game Jolt score API for Unity: keeps each score in memory where the real API sends it to the Game Jolt site.
using System;
using System.Collections.Generic;

public static class GJAPI {
	public static class Scores {
		public static Dictionary<int, List<KeyValuePair<string, uint>>> tables = new Dictionary<int, List<KeyValuePair<string, uint>>>();

		public static void Add(string score, uint sort, int table, string extra)
		{
			if (!tables.ContainsKey(table))
				tables[table] = new List<KeyValuePair<string, uint>>();
			tables[table].Add(new KeyValuePair<string, uint>(score, sort));
			Console.WriteLine("Game Jolt table " + table + ": score \"" + score + "\", sort " + sort);
		}
	}
}
