/*
 * Picks a display unit for a length in metres and scales the value to match, then joins them as
 * value plus unit. getUnitName and getUnitValue use the same thresholds, so the name and the
 * scaled value agree.
 */
using UnityEngine;

namespace SolroRen {
	public static class MetricsUtil {
		
		private const int DECIMALES_DEFECTO = 2;
		public enum METRICS {
			METROS, CENTIMETROS, MILIMETROS
		}
		
		/// <summary>
		/// Indexed by the METRICS enum cast to int, so entries must stay in enum order: metres 1,
		/// centimetres 100, millimetres 1000.
		/// </summary>
		public static float[] METRICS_VALUES = { 
			1, 100, 1000 
		};
		
		private const float TO_CENTIMETER = 1.0f;
		private const float TO_MILIMETER = 1.0f/100.0f;

		public static string getUnitName(float valor) {
			// Tests the magnitude, so negative lengths pick the same unit and keep their sign;
			// exactly 1 counts as metres.
			if(Mathf.Abs(valor) < TO_MILIMETER){
				return "mm";
			} else if(Mathf.Abs(valor) < TO_CENTIMETER) {
				return "cm";
			}
			return "m";
		}
		
		public static float getUnitValue(float valor) {
			// One factor, that of the unit getUnitName names: 0.005 becomes 5 (mm), 0.5 becomes 50 (cm).
			if(Mathf.Abs(valor) < TO_MILIMETER){
				valor *= METRICS_VALUES[(int)METRICS.MILIMETROS];
			} else if(Mathf.Abs(valor) < TO_CENTIMETER) {
				valor *= METRICS_VALUES[(int)METRICS.CENTIMETROS];
			}
			return valor;
		}
		
		public static string getUnit(float valor) {
			return getUnitValue(valor) + " " + getUnitName(valor);
		}

		public static float roundValue(float valor) {
			return roundValue(valor, DECIMALES_DEFECTO);
		}

		/// <summary>
		/// System.Math.Round works on the value widened to double; with the two-decimal default,
		/// 1.23456 becomes 1.23.
		/// </summary>
		public static float roundValue(float valor, int decimales) {
			return (float)System.Math.Round(valor, decimales);
		}
	}
}
