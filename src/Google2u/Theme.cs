/*
 * Holds the five purchasable themes as a lazily built singleton. Its Rows list is filled in rowIds
 * order, so an enum value cast to int is the row's position. Each row gives a name, a coin cost
 * and whether it starts locked; Galaxy is the one free, unlocked theme, and the others cost from
 * 4000 to 9000. Lookups by enum value or by name work like the string table's, logging and
 * returning null when a name cannot be resolved.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Google2u;

namespace Google2u
{
	public sealed class Theme : IGoogle2uDB
	{
		/// <summary>
		/// These names match the theme keys stored in the theme column of each ThemeAvatarRow.
		/// </summary>
		public enum rowIds : int
		{
			ID_THEME_A = 0,
			ID_THEME_B = 1,
			ID_THEME_C = 2,
			ID_THEME_D = 3,
			ID_THEME_E = 4
		}
		
		private Theme()
		{
			Rows.Add(new ThemeRow("ID_THEME_A","Aquarium","9000","TRUE"));
			Rows.Add(new ThemeRow("ID_THEME_B","Galaxy","0","FALSE"));
			Rows.Add(new ThemeRow("ID_THEME_C","Rainbow","4000","TRUE"));
			Rows.Add(new ThemeRow("ID_THEME_D","Superhero","6000","TRUE"));
			Rows.Add(new ThemeRow("ID_THEME_E","Pac-Bot","8000","TRUE"));
		}
		
		public static Theme Instance
		{
			get
			{
				return NestedTheme.instance;
			}
		}
		
		public string[] rowNames = new string[] { "ID_THEME_A" , "ID_THEME_B" , "ID_THEME_C" , "ID_THEME_D" , "ID_THEME_E" } ;
		public List<ThemeRow> Rows = new List<ThemeRow>();

		class NestedTheme
		{
			internal static readonly Theme instance = new Theme();
			
			static NestedTheme()
			{
			}
		}

		/// <summary>
		/// Numeric text also resolves, so "1" returns Galaxy. "5" or higher is caught as an
		/// ArgumentException and yields null.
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

		public ThemeRow GetRow(rowIds in_RowID)
		{
			ThemeRow RowData=null;
			try {
				RowData = Rows[(int)in_RowID];
			}
			catch(KeyNotFoundException Exception)
			{
				Debug.LogError(in_RowID + " not found: " + Exception.Message);
			}
			return RowData;
		}

		public ThemeRow GetRow(string in_RowString)
		{
			ThemeRow RowData=null;
			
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
