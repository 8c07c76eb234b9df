using UnityEngine;

namespace SolroRen  {
	public static class SolroRenLocation {
		
		private const string ASSET_DIR_NAME = "SolroRen";
		
		/// <summary>
		/// The asset path of the SolroRen folder, found on first use; null while there is none.
		/// </summary>
		private static string _toolsPath = null;
		
		public static string toolsPath {
			get {
				if (_toolsPath == null) {
					string[] dirs = System.IO.Directory.GetDirectories(Application.dataPath, ASSET_DIR_NAME, System.IO.SearchOption.AllDirectories);
					if (dirs.Length > 0) {
						_toolsPath = "Assets" + dirs[0].Substring(Application.dataPath.Length).Replace('\\', '/');
					}
				}
				return _toolsPath;
			}
		}
	}
}
