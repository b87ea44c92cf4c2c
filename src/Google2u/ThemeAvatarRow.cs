/*
 * Holds one player character entry: its coin cost, whether it starts locked, the key of the theme
 * it belongs to and the name of its prefab. The constructor parses the text columns into typed
 * fields, and the accessors turn them back into strings by column index or name.
 */
using System;
using UnityEngine;
using Google2u;

namespace Google2u
{
	[System.Serializable]
	public class ThemeAvatarRow : IGoogle2uRow
	{
		public int _Cost;
		public bool _Locked;
		public string _Theme;
		public string _Prefab;

		/// <summary>
		/// Cost and Locked parse as in ThemeRow, with failures logged and the field left at 0 or
		/// false. The Theme and Prefab text is trimmed of surrounding whitespace.
		/// </summary>
		public ThemeAvatarRow(string __ID, string __Cost, string __Locked, string __Theme, string __Prefab){
			int __IntCost;
			if(Int32.TryParse( __Cost, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out __IntCost ))
			{
				_Cost = __IntCost;
			}
			else
			{
				Debug.LogError("Failed To Convert _Cost string: " + __Cost + " to int");
			}

			bool __BoolLocked;
			if(Boolean.TryParse( __Locked, out __BoolLocked ))
			{
				_Locked = __BoolLocked;
			}
			else
			{
				Debug.LogError("Failed To Convert _Locked string: " + __Locked + " to bool");
			}

			_Theme = __Theme.Trim();
			_Prefab = __Prefab.Trim();

		}

		public int Length { get { return 4; } }

		public string this[int i] {
			get {
				 return( GetStringDataByIndex(i) );
			}
		}

		/// <summary>
		/// Column order here is Cost, Locked, Theme, Prefab; indexes outside 0 to 3 give an empty
		/// string.
		/// </summary>
		public string GetStringDataByIndex(int index)
		{
			string ReturnData = string.Empty;
			switch(index)
			{
				case 0:
					ReturnData = _Cost.ToString();
					break;
				case 1:
					ReturnData = _Locked.ToString();
					break;
				case 2:
					ReturnData = _Theme.ToString();
					break;
				case 3:
					ReturnData = _Prefab.ToString();
					break;
			}
			return ReturnData;
		}

		public string GetStringData(string colID)
		{
			string ReturnData = string.Empty;
			switch(colID)
			{
				case "Cost":
					ReturnData = _Cost.ToString();
					break;
				case "Locked":
					ReturnData = _Locked.ToString();
					break;
				case "Theme":
					ReturnData = _Theme.ToString();
					break;
				case "Prefab":
					ReturnData = _Prefab.ToString();
					break;
			}
			return ReturnData;
		}

		public override string ToString ()
		{
			string __ThemeAvatarRow = string.Empty;
			__ThemeAvatarRow += "{Cost : " + _Cost.ToString() + "} ";
			__ThemeAvatarRow += "{Locked : " + _Locked.ToString() + "} ";
			__ThemeAvatarRow += "{Theme : " + _Theme.ToString() + "} ";
			__ThemeAvatarRow += "{Prefab : " + _Prefab.ToString() + "} ";
			return __ThemeAvatarRow;
		}


	}


}
