using UnityEngine;
using System;

namespace SolroRen {
	public static class EnumUtil {
		/// <summary>
		/// Returns a string value for an enum.
		/// </summary>
		/// <param name="enumType">The enum's type</param>
		/// <param name="enumItem">The enum's item</param>
		/// <returns>string value of the enum.</returns>
		public static string getEnumString(Type enumType, Enum enumItem) {
			return Enum.GetName(enumType, enumItem);
		}
		
		/// <summary>
		/// Returns an object value for an enum.
		/// </summary>
		/// <param name="enumType">The enum's type</param>
		/// <param name="index">The enum's index</param>
		/// <returns>object value of the enum.</returns>
		public static object getElementAtIndex(Type enumType, int index) {
			object objeto = null;
			// GetValues returns values sorted by their underlying number, not in declaration
			// order, so the index follows that order.
			Array valores = Enum.GetValues(enumType);
			// An index past the last value yields null rather than throwing; a negative index
			// still throws from GetValue.
			if (index < valores.Length) {
				objeto = valores.GetValue(index);
			}

			return objeto;
		}
		
		/// <summary>
		/// Gets the list count for an enum.
		/// </summary>
		/// <param name="enumType">The enum's type</param>
		/// <returns>size</returns>
		public static int getLenght(Type enumType) {
			// Counts names, so two members sharing one value are both counted.
			return Enum.GetNames (enumType).Length;
			
		}
	}	
}
