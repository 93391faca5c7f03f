using System;
using System.Collections.Generic;

namespace TelvaTo.lib {
	internal class ediscInfo {
		public List<S3Files> files;
		public ediscInfo() {
			reset();
		}

		protected void reset() {
			files = null;
		}

		//將不屬自身系統的 檔案隱藏
		public void removeOtherSystem(string systemName) {
			if (files == null)
				return;
            foreach (var f in files) {
				// This only hides files, never shows them: files with no system in the path, or
				// whose path lacks systemName, are hidden.
				if (!f.isPathWithSystem) {
                    f.Visible = false;
				}
				else if(f.Path.IndexOf(systemName) < 0) {
                    f.Visible = false;
				}
			}
		}
	}
}
