/*
 * Holds the game's interface text as a lazily built singleton table. Each row pairs a row ID
 * string with its display text and an empty third value. The private constructor fills Rows in
 * exactly the order of the rowIds enum and the rowNames array, so an enum value cast to int is
 * also the row's list position. Callers go through Instance and look a row up by enum value or by
 * name; the string lookups parse the name into the enum first. Those string lookups log through
 * Debug.LogError and return null when a name cannot be resolved.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Google2u;

namespace Google2u
{
	public sealed class StringTable : IGoogle2uDB
	{
		/// <summary>
		/// Each value is the zero-based position of its row in Rows. Adding a label means adding an
		/// enum member, a constructor row and a rowNames entry at the same position, or lookups
		/// return the wrong text.
		/// </summary>
		public enum rowIds : int
		{
			ID_VISIT_US = 0,
			ID_RATE_US = 1,
			ID_SIGN_OUT = 2,
			ID_MUSIC = 3,
			ID_SOUND = 4,
			ID_SETTINGS = 5,
			ID_SHOP = 6,
			ID_FRIEND_RANK = 7,
			ID_WORLD_RANK = 8,
			ID_BACK = 9,
			ID_LEADERBOARD = 10,
			ID_PAUSE = 11,
			ID_RESUME = 12,
			ID_QUIT = 13,
			ID_GAME_OVER = 14,
			ID_SCORE = 15,
			ID_HIGHSCORE = 16,
			ID_FREE_BONUS = 17,
			ID_BUY_CHARACTER = 18,
			ID_POWER_UPS = 19,
			ID_START = 20,
			ID_SEA_AQUARIUM = 21,
			ID_GALAXY = 22,
			ID_RAINBOW = 23,
			ID_SUPERHERO = 24,
			ID_PAC_BOT = 25,
			ID_EMPTY = 26,
			ID_MORE_COINS_TITLE = 27,
			ID_MORE_COINS_DESC = 28,
			ID_GET_MORE = 29,
			ID_EXTRA_LIFE = 30,
			ID_BULLET_SPEED = 31,
			ID_EXTRA_COIN = 32,
			ID_MOVE_SPEED = 33,
			ID_NUMBER_BULLET = 34,
			ID_SIGN_IN = 35,
			ID_CLOSE_GAME = 36,
			ID_CLOSE_GAME_DESCRIPTION = 37,
			ID_WATCH_VIDEO = 38,
			ID_YES = 39,
			ID_NO = 40,
			ID_ALERT = 41,
			ID_SHARE = 42,
			ID_MAX_POWER = 43
		}
		
		/// <summary>
		/// Runs once, when the singleton is first created. The order of these Add calls is the
		/// lookup order: ID_SHOP is enum value 6 and is the seventh row added, so Rows[6] holds
		/// "SHOP".
		/// </summary>
		private StringTable()
		{
			Rows.Add(new StringTableRow("ID_VISIT_US","VISIT US",string.Empty));
			Rows.Add(new StringTableRow("ID_RATE_US","RATE US",string.Empty));
			Rows.Add(new StringTableRow("ID_SIGN_OUT","SIGN OUT",string.Empty));
			Rows.Add(new StringTableRow("ID_MUSIC","MUSIC",string.Empty));
			Rows.Add(new StringTableRow("ID_SOUND","SOUND",string.Empty));
			Rows.Add(new StringTableRow("ID_SETTINGS","SETTINGS",string.Empty));
			Rows.Add(new StringTableRow("ID_SHOP","SHOP",string.Empty));
			Rows.Add(new StringTableRow("ID_FRIEND_RANK","FRIEND RANK",string.Empty));
			Rows.Add(new StringTableRow("ID_WORLD_RANK","WORLD RANK",string.Empty));
			Rows.Add(new StringTableRow("ID_BACK","BACK",string.Empty));
			Rows.Add(new StringTableRow("ID_LEADERBOARD","LEADERBOARD",string.Empty));
			Rows.Add(new StringTableRow("ID_PAUSE","PAUSE",string.Empty));
			Rows.Add(new StringTableRow("ID_RESUME","RESUME",string.Empty));
			Rows.Add(new StringTableRow("ID_QUIT","QUIT",string.Empty));
			Rows.Add(new StringTableRow("ID_GAME_OVER","GAME OVER",string.Empty));
			Rows.Add(new StringTableRow("ID_SCORE","SCORE",string.Empty));
			Rows.Add(new StringTableRow("ID_HIGHSCORE","HIGHSCORE",string.Empty));
			Rows.Add(new StringTableRow("ID_FREE_BONUS","FREE BONUS",string.Empty));
			Rows.Add(new StringTableRow("ID_BUY_CHARACTER","BUY CHARACTER",string.Empty));
			Rows.Add(new StringTableRow("ID_POWER_UPS","POWER-UPS",string.Empty));
			Rows.Add(new StringTableRow("ID_START","START",string.Empty));
			Rows.Add(new StringTableRow("ID_SEA_AQUARIUM","Aquarium",string.Empty));
			Rows.Add(new StringTableRow("ID_GALAXY","Galaxy",string.Empty));
			Rows.Add(new StringTableRow("ID_RAINBOW","Rainbow",string.Empty));
			Rows.Add(new StringTableRow("ID_SUPERHERO","Superhero",string.Empty));
			Rows.Add(new StringTableRow("ID_PAC_BOT","Pac-Bot",string.Empty));
			Rows.Add(new StringTableRow("ID_EMPTY","???",string.Empty));
			Rows.Add(new StringTableRow("ID_MORE_COINS_TITLE","NO ENOUGH COINS",string.Empty));
			Rows.Add(new StringTableRow("ID_MORE_COINS_DESC","Would you like to get more coins?",string.Empty));
			Rows.Add(new StringTableRow("ID_GET_MORE","GET MORE",string.Empty));
			Rows.Add(new StringTableRow("ID_EXTRA_LIFE","EXTRA LIFE",string.Empty));
			Rows.Add(new StringTableRow("ID_BULLET_SPEED","BULLET SPEED",string.Empty));
			Rows.Add(new StringTableRow("ID_EXTRA_COIN","EXTRA COIN",string.Empty));
			Rows.Add(new StringTableRow("ID_MOVE_SPEED","MOVE SPEED",string.Empty));
			Rows.Add(new StringTableRow("ID_NUMBER_BULLET","LESS BULLET",string.Empty));
			Rows.Add(new StringTableRow("ID_SIGN_IN","SIGN IN",string.Empty));
			Rows.Add(new StringTableRow("ID_CLOSE_GAME","Close Game",string.Empty));
			Rows.Add(new StringTableRow("ID_CLOSE_GAME_DESCRIPTION","Do you really want to exit?",string.Empty));
			Rows.Add(new StringTableRow("ID_WATCH_VIDEO","Get 1 extra life?",string.Empty));
			Rows.Add(new StringTableRow("ID_YES","Yes",string.Empty));
			Rows.Add(new StringTableRow("ID_NO","No",string.Empty));
			Rows.Add(new StringTableRow("ID_ALERT","ALERT",string.Empty));
			Rows.Add(new StringTableRow("ID_SHARE","SHARE",string.Empty));
			Rows.Add(new StringTableRow("ID_MAX_POWER","Maximum up to 2 power ups",string.Empty));
		}
		
		/// <summary>
		/// The first read builds the table through the nested holder class; later reads return the
		/// same instance.
		/// </summary>
		public static StringTable Instance
		{
			get
			{
				return NestedStringTable.instance;
			}
		}
		
		/// <summary>
		/// Row names in enum order, parallel to Rows; the lookups in this class go through the enum
		/// rather than this array.
		/// </summary>
		public string[] rowNames = new string[] { "ID_VISIT_US" , "ID_RATE_US" , "ID_SIGN_OUT" , "ID_MUSIC" , "ID_SOUND" , "ID_SETTINGS" , "ID_SHOP" , "ID_FRIEND_RANK" , "ID_WORLD_RANK" , "ID_BACK" , "ID_LEADERBOARD" , "ID_PAUSE" , "ID_RESUME" , "ID_QUIT" , "ID_GAME_OVER" , "ID_SCORE" , "ID_HIGHSCORE" , "ID_FREE_BONUS" , "ID_BUY_CHARACTER" , "ID_POWER_UPS" , "ID_START" , "ID_SEA_AQUARIUM" , "ID_GALAXY" , "ID_RAINBOW" , "ID_SUPERHERO" , "ID_PAC_BOT" , "ID_EMPTY" , "ID_MORE_COINS_TITLE" , "ID_MORE_COINS_DESC" , "ID_GET_MORE" , "ID_EXTRA_LIFE" , "ID_BULLET_SPEED" , "ID_EXTRA_COIN" , "ID_MOVE_SPEED" , "ID_NUMBER_BULLET" , "ID_SIGN_IN" , "ID_CLOSE_GAME" , "ID_CLOSE_GAME_DESCRIPTION" , "ID_WATCH_VIDEO" , "ID_YES" , "ID_NO" , "ID_ALERT" , "ID_SHARE" , "ID_MAX_POWER" } ;
		public List<StringTableRow> Rows = new List<StringTableRow>();

		/// <summary>
		/// Its empty static constructor keeps the runtime from running the field initializer early,
		/// so the table is built on the first access to Instance, and the type initializer runs it
		/// only once even across threads.
		/// </summary>
		class NestedStringTable
		{
			internal static readonly StringTable instance = new StringTable();
			
			static NestedStringTable()
			{
			}
		}

		/// <summary>
		/// Enum.Parse is case sensitive and also accepts numeric text, so "ID_SHOP" and "6" both
		/// give the SHOP row. An unknown name, a null argument, or a number past the last row (such
		/// as "44") raises an ArgumentException or a subclass of it, which is logged, and the
		/// method returns null.
		/// </summary>
		public IGoogle2uRow GetGenRow(string in_RowString)
		{
			IGoogle2uRow RowData=null;
			
			try {
				RowData = Rows[(int)System.Enum.Parse(typeof(rowIds),in_RowString)];
			} 
			catch (System.ArgumentException)
			{
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return RowData;
		}

		/// <summary>
		/// Indexes Rows directly with the enum's integer value, relying on the constructor's
		/// ordering.
		/// </summary>
		public IGoogle2uRow GetGenRow(rowIds in_RowID)
		{
			IGoogle2uRow RowData=null;
			try {
				RowData = Rows[(int)in_RowID];
			}
			catch(KeyNotFoundException Exception)
			{
				Debug.LogError(in_RowID + " not found: " + Exception.Message);
			}
			return RowData;
		}

		/// <summary>
		/// Same positional lookup as the enum overload of GetGenRow, typed as StringTableRow so
		/// callers need no cast.
		/// </summary>
		public StringTableRow GetRow(rowIds in_RowID)
		{
			StringTableRow RowData=null;
			try {
				RowData = Rows[(int)in_RowID];
			}
			catch(KeyNotFoundException Exception)
			{
				Debug.LogError(in_RowID + " not found: " + Exception.Message);
			}
			return RowData;
		}

		/// <summary>
		/// Parses, accepts numeric text and returns null just as GetGenRow(string) does, but
		/// returns the concrete row type.
		/// </summary>
		public StringTableRow GetRow(string in_RowString)
		{
			StringTableRow RowData=null;
			
			try {
				RowData = Rows[(int)System.Enum.Parse(typeof(rowIds),in_RowString)];
			} 
			catch (System.ArgumentException)
			{
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return RowData;
		}
	}


}
