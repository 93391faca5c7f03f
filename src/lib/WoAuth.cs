using System;

namespace TelvaTo.lib {
	internal class WoAuth {
		public string data_ver = ""
			, api_ver = ""
			, data_status = ""
			, memberkind = ""
			, authKind = ""
			, token = ""
			, emailConfirm = ""
			, phoneConfirm = "";

		public void reset() {
			data_ver = String.Empty;
			api_ver = String.Empty;
			data_status = String.Empty;
			memberkind = String.Empty;
			authKind = String.Empty;
			token = String.Empty;
			emailConfirm = String.Empty;
			phoneConfirm = String.Empty;
		}

		/// <summary>
		/// Teacher only when status is exactly "succeed", a token is present and either confirm
		/// flag starts with "true"; the match is case-sensitive.
		/// </summary>
		public bool isTeacherAuth() {
			return (data_status == "succeed") &&
				(emailConfirm.StartsWith("true") ||
				phoneConfirm.StartsWith("true")) &&
				(token != String.Empty);
		}

		public WoAuth() {
			reset();
		}
	}
}
