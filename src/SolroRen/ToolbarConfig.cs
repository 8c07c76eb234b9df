/*
 * Static drawing toggles, all false at start, plus fixed offset and size constants, shared without
 * creating instances.
 */
using UnityEngine;

namespace SolroRen {
	public class ToolbarConfig {
		public static bool drawMeter = false;
		public static bool drawAltura = false;
		public static bool drawDimensiones = false;
		
		public const float DESPL_X = 0.1f;
		public const float DESPL_Y_ALTURA = 1.25f;
		public const float COTA_SIZE = 0.5f;
		public const float METER_SIZE = 2f;
	}
}
