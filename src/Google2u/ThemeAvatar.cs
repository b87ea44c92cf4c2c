/*
 * Lists the thirty player characters as a lazily built singleton, six per theme, stored in Rows in
 * the same order as the rowIds enum. Each row's theme column holds a Theme rowIds name, so a
 * caller can pass it to Theme.Instance.GetRow(string) to reach the owning theme. Its prefab column
 * holds a prefab name. In every theme the first character costs 0 and starts unlocked, while the
 * other five are locked with rising prices. Lookups work by enum value or parsed name and, like
 * the other tables, log and return null for a name that cannot be resolved.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Google2u;

namespace Google2u
{
	public sealed class ThemeAvatar : IGoogle2uDB
	{
		/// <summary>
		/// Values run theme by theme in blocks of six, so a member's value is theme index times six
		/// plus character index. For example, ID_CHAR_C_B is 2 * 6 + 1 = 13, and its row belongs to
		/// ID_THEME_C.
		/// </summary>
		public enum rowIds : int
		{
			ID_CHAR_A_A = 0,
			ID_CHAR_A_B = 1,
			ID_CHAR_A_C = 2,
			ID_CHAR_A_D = 3,
			ID_CHAR_A_E = 4,
			ID_CHAR_A_F = 5,
			ID_CHAR_B_A = 6,
			ID_CHAR_B_B = 7,
			ID_CHAR_B_C = 8,
			ID_CHAR_B_D = 9,
			ID_CHAR_B_E = 10,
			ID_CHAR_B_F = 11,
			ID_CHAR_C_A = 12,
			ID_CHAR_C_B = 13,
			ID_CHAR_C_C = 14,
			ID_CHAR_C_D = 15,
			ID_CHAR_C_E = 16,
			ID_CHAR_C_F = 17,
			ID_CHAR_D_A = 18,
			ID_CHAR_D_B = 19,
			ID_CHAR_D_C = 20,
			ID_CHAR_D_D = 21,
			ID_CHAR_D_E = 22,
			ID_CHAR_D_F = 23,
			ID_CHAR_E_A = 24,
			ID_CHAR_E_B = 25,
			ID_CHAR_E_C = 26,
			ID_CHAR_E_D = 27,
			ID_CHAR_E_E = 28,
			ID_CHAR_E_F = 29
		}
		
		/// <summary>
		/// Groups must stay contiguous and in enum order because lookups index Rows by position.
		/// Prices rise by 10 within a theme, such as 450 to 490 in the third, except the last
		/// character of the fifth theme, which goes from 580 to 600.
		/// </summary>
		private ThemeAvatar()
		{
			Rows.Add(new ThemeAvatarRow("ID_CHAR_A_A","0","FALSE","ID_THEME_A","PlayerThemeAA"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_A_B","350","TRUE","ID_THEME_A","PlayerThemeAB"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_A_C","360","TRUE","ID_THEME_A","PlayerThemeAC"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_A_D","370","TRUE","ID_THEME_A","PlayerThemeAD"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_A_E","380","TRUE","ID_THEME_A","PlayerThemeAE"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_A_F","390","TRUE","ID_THEME_A","PlayerThemeAF"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_B_A","0","FALSE","ID_THEME_B","PlayerThemeBA"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_B_B","400","TRUE","ID_THEME_B","PlayerThemeBB"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_B_C","410","TRUE","ID_THEME_B","PlayerThemeBC"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_B_D","420","TRUE","ID_THEME_B","PlayerThemeBD"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_B_E","430","TRUE","ID_THEME_B","PlayerThemeBE"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_B_F","440","TRUE","ID_THEME_B","PlayerThemeBF"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_C_A","0","FALSE","ID_THEME_C","PlayerThemeCA"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_C_B","450","TRUE","ID_THEME_C","PlayerThemeCB"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_C_C","460","TRUE","ID_THEME_C","PlayerThemeCC"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_C_D","470","TRUE","ID_THEME_C","PlayerThemeCD"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_C_E","480","TRUE","ID_THEME_C","PlayerThemeCE"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_C_F","490","TRUE","ID_THEME_C","PlayerThemeCF"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_D_A","0","FALSE","ID_THEME_D","PlayerThemeDA"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_D_B","500","TRUE","ID_THEME_D","PlayerThemeDB"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_D_C","510","TRUE","ID_THEME_D","PlayerThemeDC"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_D_D","520","TRUE","ID_THEME_D","PlayerThemeDD"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_D_E","530","TRUE","ID_THEME_D","PlayerThemeDE"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_D_F","540","TRUE","ID_THEME_D","PlayerThemeDF"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_E_A","0","FALSE","ID_THEME_E","PlayerThemeEA"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_E_B","550","TRUE","ID_THEME_E","PlayerThemeEB"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_E_C","560","TRUE","ID_THEME_E","PlayerThemeEC"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_E_D","570","TRUE","ID_THEME_E","PlayerThemeED"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_E_E","580","TRUE","ID_THEME_E","PlayerThemeEE"));
			Rows.Add(new ThemeAvatarRow("ID_CHAR_E_F","600","TRUE","ID_THEME_E","PlayerThemeEF"));
		}
		
		public static ThemeAvatar Instance
		{
			get
			{
				return NestedThemeAvatar.instance;
			}
		}
		
		/// <summary>
		/// Parallel to Rows, one name per row in enum order.
		/// </summary>
		public string[] rowNames = new string[] { "ID_CHAR_A_A" , "ID_CHAR_A_B" , "ID_CHAR_A_C" , "ID_CHAR_A_D" , "ID_CHAR_A_E" , "ID_CHAR_A_F" , "ID_CHAR_B_A" , "ID_CHAR_B_B" , "ID_CHAR_B_C" , "ID_CHAR_B_D" , "ID_CHAR_B_E" , "ID_CHAR_B_F" , "ID_CHAR_C_A" , "ID_CHAR_C_B" , "ID_CHAR_C_C" , "ID_CHAR_C_D" , "ID_CHAR_C_E" , "ID_CHAR_C_F" , "ID_CHAR_D_A" , "ID_CHAR_D_B" , "ID_CHAR_D_C" , "ID_CHAR_D_D" , "ID_CHAR_D_E" , "ID_CHAR_D_F" , "ID_CHAR_E_A" , "ID_CHAR_E_B" , "ID_CHAR_E_C" , "ID_CHAR_E_D" , "ID_CHAR_E_E" , "ID_CHAR_E_F" } ;
		public List<ThemeAvatarRow> Rows = new List<ThemeAvatarRow>();

		class NestedThemeAvatar
		{
			internal static readonly ThemeAvatar instance = new ThemeAvatar();
			
			static NestedThemeAvatar()
			{
			}
		}

		/// <summary>
		/// Numeric text is accepted too, so "13" gives ID_CHAR_C_B's row. "30" or above fails with
		/// an ArgumentException and returns null.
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
		/// Reads the row at the enum's integer position, without any search.
		/// </summary>
		public ThemeAvatarRow GetRow(rowIds in_RowID)
		{
			ThemeAvatarRow RowData=null;
			try {
				RowData = Rows[(int)in_RowID];
			}
			catch(KeyNotFoundException Exception)
			{
				Debug.LogError(in_RowID + " not found: " + Exception.Message);
			}
			return RowData;
		}

		public ThemeAvatarRow GetRow(string in_RowString)
		{
			ThemeAvatarRow RowData=null;
			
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
