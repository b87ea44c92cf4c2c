/*
 * Holds one theme entry, turning the name, cost and locked text passed by a table constructor into
 * typed fields and exposing them again as strings by column index or column name.
 */
using System;
using UnityEngine;
using Google2u;

namespace Google2u
{
	[System.Serializable]
	public class ThemeRow : IGoogle2uRow
	{
		public string _Name;
		public int _Cost;
		public bool _Locked;

		/// <summary>
		/// Cost is parsed as an invariant-culture integer. Locked uses Boolean.TryParse, which
		/// ignores case, so "TRUE" becomes true. Text that fails to parse is logged and leaves the
		/// field at 0 or false.
		/// </summary>
		public ThemeRow(string __ID, string __Name, string __Cost, string __Locked){
			_Name = __Name.Trim();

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

		}

		/// <summary>
		/// Number of columns the indexer serves: 0 Name, 1 Cost, 2 Locked.
		/// </summary>
		public int Length { get { return 3; } }

		public string this[int i] {
			get {
				 return( GetStringDataByIndex(i) );
			}
		}

		/// <summary>
		/// Any index outside 0 to 2 returns an empty string rather than throwing.
		/// </summary>
		public string GetStringDataByIndex(int index)
		{
			string ReturnData = string.Empty;
			switch(index)
			{
				case 0:
					ReturnData = _Name.ToString();
					break;
				case 1:
					ReturnData = _Cost.ToString();
					break;
				case 2:
					ReturnData = _Locked.ToString();
					break;
			}
			return ReturnData;
		}

		public string GetStringData(string colID)
		{
			string ReturnData = string.Empty;
			switch(colID)
			{
				case "Name":
					ReturnData = _Name.ToString();
					break;
				case "Cost":
					ReturnData = _Cost.ToString();
					break;
				case "Locked":
					ReturnData = _Locked.ToString();
					break;
			}
			return ReturnData;
		}

		public override string ToString ()
		{
			string __ThemeRow = string.Empty;
			__ThemeRow += "{Name : " + _Name.ToString() + "} ";
			__ThemeRow += "{Cost : " + _Cost.ToString() + "} ";
			__ThemeRow += "{Locked : " + _Locked.ToString() + "} ";
			return __ThemeRow;
		}


	}


}
