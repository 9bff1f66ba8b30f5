/*
 * Loads per-level character data from the semicolon-separated Character_Level_Data_1.csv into a
 * list the first time the lazily created singleton is read, then serves lookups by level number.
 * Each row holds a level, an experience value and two pipe-separated lists, cost types and cost
 * counts, whose lengths must match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace WelroTro.Data.CharacterData
{
	public class CharacterLevelList1
	{
		private static CharacterLevelList1 _instance;
		private IList<CharacterLevelData> list = new List<CharacterLevelData>();

		public static CharacterLevelList1 instance { 
			get {
				if (_instance == null) {
					_instance = new CharacterLevelList1();
				}
				return _instance;
			}
		}

		private CharacterLevelList1()
		{
			init ();
		}

		private void init ()
		{
			string s = TextFileReader.ReadFile ("Character_Level_Data_1.csv", "common/");
			if (s == null || s.Equals (string.Empty))
			{
				WelrotroLog.warn ("Character Level Data1 File Has Not Found!");
				return;
			}
			// Line endings are reduced to a single \r before splitting; replacing \r\n first keeps
			// Windows endings from becoming two separators with an empty line between them.
			s = s.Replace ("\r\n", "\r");
			s = s.Replace ("\n", "\r");
			string[] lines = s.Split ('\r');
			
			// Index 0 is the header row and is skipped. A blank line, including one left by a
			// trailing newline, fails the four-field check and is logged and skipped.
			for (int i = 1; i < lines.Length; i++) {
				string line = lines [i];
				string[] elements = line.Split (';');
				if (line.Equals (string.Empty) || elements.Length != 4) {
					WelrotroLog.error ("Character Level Data One Line Has Error! The Line Is \"" + line + "\"");
					continue;
				}
				int level = int.Parse (elements [0]);
				int exp = int.Parse (elements [1]);
				string[] costType = elements[2].Split('|');
				string[] costCount = elements[3].Split('|');
				if(costType.Length != costCount.Length)
				{
					WelrotroLog.error ("Character Level Data One Line Has Error! The Line Is \"" + line + "\"");
					return;
				}
				CharacterLevelData data = new CharacterLevelData (level, exp, costType, costCount, 2);
				list.Add (data);
			}
		}

		/// <summary>
		/// Scans the list in order and returns the first row whose level matches. Returns null when
		/// none does, and logs that unless isPrintNotFound is false.
		/// </summary>
		public CharacterLevelData getOneByLevel (int level, bool isPrintNotFound = true)
		{
			for (int i = 0; i < list.Count; i++) {
				CharacterLevelData item = list [i];
				if (item.level == level) {
					return item;
				}
			}
			if (isPrintNotFound) {
				WelrotroLog.error ("Charater Level Data Has Not Found! Level Is " + level);
			}
			return null;
		}

	}
}
