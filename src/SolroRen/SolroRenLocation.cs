using UnityEngine;

namespace SolroRen  {
	public static class SolroRenLocation {
		
		private const string ASSET_DIR_NAME = "SolroRen";
		
		/// <summary>
		/// Never assigned here, so toolsPath stays null.
		/// </summary>
		private static string _toolsPath = null;
		
		public static string toolsPath {
			get {
				return _toolsPath;
			}
		}
	}
}
