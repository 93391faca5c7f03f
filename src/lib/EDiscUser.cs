using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TelvaTo.lib {
	internal class EDiscUser {
		public string AccountID, LastName, FirstName, AccessToken;
		public string ID, TeachLicenseNo, AccountType;
		public List<String> Subjects;
		public string Phone, PhoneExt, EMail, Sex, Birthday;
		public string UnitName;
		public ulong UserRights;
		public string SalesArea, SalesName, SalesPhone;
		public string System, City, Area, Address;
		public string Grade, Zip, UpdateDate;
		public bool IsEmailVerified;
		public bool IsMobilePhoneVerified;
		public string PublicIP;

		public string LogoutRedirectUrl {
			get { return "https://id.publisher.example/Account/Logout"; }
		}

		public string IDLogoutUrl {
			get { return "https://id.publisher.example/connect/endsession"; }
		}

		/// <summary>
		/// Needs a teacher-type account plus at least one verified contact; the empty AccountType
		/// left by reset never matches.
		/// </summary>
		public bool IsVerfiedUser {
			get {
				return AccountType.IndexOf("老師") >= 0
					&& (IsEmailVerified || IsMobilePhoneVerified);
			}
		}

		/// <summary>
		/// Sets a fixed ID, teacher type and both verification flags, so IsVerfiedUser is always
		/// true afterwards.
		/// </summary>
		public void trikUser(string name) {
			ID = "000000";
			AccountID = name;
			UpdateDate = DateTime.Now.ToString("yyyyMMddHHmmss");
			AccountType = "老師";
			IsEmailVerified = true;
			IsMobilePhoneVerified = true;
			System = "特殊";
			UnitName = "出版社隱藏者";
		}

		/// <summary>
		/// Builds a new anonymous object per call; null fields, such as Subjects after reset, are
		/// written as JSON nulls.
		/// </summary>
		public string toFireBaseJson(string actionValue, string downloadFilename) {
			var userData = new {
				AccountID = AccountID,
				FirstName = FirstName,
				LastName = LastName,
				TeachLicenseNo = TeachLicenseNo,
				action = actionValue,
				ID = ID,
				AccountType = AccountType,
				Subjects = Subjects,
				Sex = Sex,
				Phone = Phone,
				PhoneExt = PhoneExt,
				Birthday = Birthday,
				System = System,
				City = City,
				Area = Area,
				UnitName = UnitName,
				Grade = Grade,
				resource_1 = downloadFilename,
				Action_IP = PublicIP,
				fast_time = DateTime.Now.ToString("yyyyMMdd HH:mm:ss")
			};

			return JsonConvert.SerializeObject(userData);
		}

		public void reset() {
			AccountID = String.Empty;
			FirstName = String.Empty;
			LastName = String.Empty;
			TeachLicenseNo = String.Empty;
			ID = String.Empty;
			AccountType = String.Empty;
			// Left null rather than an empty list, so callers must check before iterating.
			Subjects = null;
			System = String.Empty;
			Grade = String.Empty;
			Phone = String.Empty;
			PhoneExt = String.Empty;
			EMail = String.Empty;
			Sex = String.Empty;
			Birthday = String.Empty;
			UnitName = String.Empty;
			UserRights = 0;
			SalesArea = String.Empty;
			SalesName = String.Empty;
			SalesPhone = String.Empty;
			City = String.Empty;
			Area = String.Empty;
			Address = String.Empty;
			Zip = String.Empty;
			UpdateDate = String.Empty;
			PublicIP = String.Empty;
			IsEmailVerified = false;
			IsMobilePhoneVerified = false;
		}

		public EDiscUser() {
			reset();
		}
	}
}
