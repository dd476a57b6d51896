/*
 * Works out the licence state by reading a hardware dongle. When the dongle gives no licence and a
 * full check is asked for, it falls back to a record kept in a local CouchDB document. GetStatus
 * builds a five-entry list (dongle number, version, date or message, expired flag, installation
 * type) on every path. It copies the result into the shared static toSend and into ConfigBase
 * fields, and WriteLicDB stores toSend back through CreateCouch. ReadCouch accepts a stored record
 * only if its check date is at most one day old and not older than the last accepted one, which
 * lastDT tracks.
 */
using DraviTix.Classes;
using DraviTix.Classes.Config;
using MyDataBase;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Management;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Dynamic;

namespace License
{
	class LicSnd
	{
		public int valid { get; set; }     // ( > 0 - Valid)
		public int dngNr { get; set; }       // ( 0 - No Data)
		public DateTime until { get; set; } = DateTime.MinValue;
		public DateTime creation { get; set; } = DateTime.MinValue;
		public string message { get; set; } = "";
		public int installation_type { get; set; }
	}

	class License
	{
		/// <summary>
		/// ReadCouch uses this to reject any record whose check date is older than the newest one
		/// it has already accepted.
		/// </summary>
		static DateTime lastDT = DateTime.MinValue;
		/// <summary>
		/// These two hold the last logged dongle message and the last logged database message, so a
		/// log entry is written only when the text changes.
		/// </summary>
		private static string lastDongleMessage = "";
		private static string lastDongleCouch = "";

		/// <summary>
		/// Every call to GetStatus overwrites this, and WriteLicDB stores whatever it holds at that
		/// moment.
		/// </summary>
		static LicSnd toSend = new LicSnd();


        /// <summary>
        /// With onlyCheckDongle true, only the dongle is read. Indexes 0 to 4 of the result are
        /// always filled before they are read or overwritten.
        /// </summary>
        public static List<String> GetStatus(bool onlyCheckDongle)
        {
            int valid = 0; // 0 - invalid, 1 - expired, 8 - till date, 9 - permanent license
			int dongleNumberBak = 0;
			List<String> retAnswer = new List<string>(); // 0- dongle number, 1 - version no, 2- date, 3 - is expired, 4 - installation type


			using (Dongle_V8 dng = new Dongle_V8())        // connect to the dongle if exist
			{
				if (dng != null && dng.error == "")
				{
					// read dongle 
					dng.CheckValidLicense();
					if (dng.error == "")
					{

						if (dng.IsIZPlot())
						{
							// A negative remaining-day count gives code 1 and leaves the version
							// slot empty.
							if (dng.DaysRemaining() < 0)
							{
								valid = 1;
								retAnswer.Add(dng.DongleId().ToString());
								retAnswer.Add("");
								retAnswer.Add("License expired");
								retAnswer.Add("true");
							}
							else
							{
								valid = 8;
								retAnswer.Add(dng.DongleId().ToString());
								retAnswer.Add(dng.MaxVersion().ToString());
								// A DaysLimit of zero is treated as having no end date, which
								// gives code 9.
								if (dng.DaysLimit == 0) 
								{
									valid = 9;
									retAnswer.Add("Permanent license");
								}
								else
								{
									retAnswer.Add(dng.DateFinal().ToShortDateString());
								}

								retAnswer.Add("false");
							}
							retAnswer.Add(GetInstallationType(dng.Mode()));
						}
						else
						{
							retAnswer.Add(dng.DongleId().ToString());
							retAnswer.Add("");
							retAnswer.Add("Not licensed");
							retAnswer.Add("false");
							// GetInstallationType(1) returns "2" if pro_version is set and "1"
							// otherwise, because bit 2 of 1 is clear. The call also clears
							// light_version.
							retAnswer.Add(GetInstallationType(1));
						}
					}
					else
					{
						retAnswer.Add(dng.DongleId().ToString());
						retAnswer.Add("");
						retAnswer.Add("License fail: " + dng.error);
						retAnswer.Add("false");
						retAnswer.Add(GetInstallationType(1));
					}
				}
				else
				{
					// dongle error access
					retAnswer.Add(dng.DongleId().ToString());
					retAnswer.Add("");
					// A dongle id of zero or less is reported as missing; otherwise the dongle's
					// own error text is shown.
					if(dng.DongleId() <= 0)
					{
						retAnswer.Add("Dongle missing");
                        
					}
					else
					{
						retAnswer.Add(dng.error);
						
					}
					retAnswer.Add("false");
					retAnswer.Add(GetInstallationType(1));
				}

				if (lastDongleMessage != retAnswer[2])
				{
					LogFiles.SaveLogFile("Dongle check: " + retAnswer[2], 3);
					lastDongleMessage = retAnswer[2];
				}

				toSend.valid = valid;
				toSend.dngNr = (retAnswer[0].ToInt());
				toSend.until = dng.DateFinal();
				toSend.creation = dng.DateCreation();
				toSend.message = retAnswer[2];
				toSend.installation_type = (retAnswer[4].ToInt());
				ConfigBase.DongleCreation = toSend.creation;
				ConfigBase.DongleNumber = toSend.dngNr;

				dongleNumberBak = toSend.dngNr;

				// This stores the dongle result even when it later returns early, but only if a
				// dongle number above zero was read.
				WriteLicDB();
				ConfigBase.ValidDongle = toSend.valid;
				// Any dongle code above zero returns here, including expired (1), so the database
				// is not consulted in that case.
				if (onlyCheckDongle || valid > 0)
				{
					return retAnswer;  
				}

                //check at couch

                bool Server = false;
				// This default is used if ReadCouch does not overwrite it, and it is 1 or 2
				// depending on pro_version.
				int InstallationType = Convert.ToInt32(GetInstallationType(1));
				int l_valid = 0;
				int l_dongle = 0;
				DateTime l_until = DateTime.MinValue;
				DateTime l_creationDng = DateTime.MinValue;
				string l_message = "";

				// Every path that leaves valid at 0 also leaves the version slot empty, so the
				// fallback is taken.
				if (dng.DongleId() <= 0 || retAnswer[1] == "") //failed to read dongle
				{
					// The record is read from "plotdngc", while WriteLicDB writes to "plotdngs".
					ReadCouch("plotdngc", ref Server, ref l_valid, ref l_dongle, ref l_until, ref l_creationDng, ref l_message, ref InstallationType);
					// _server is true when the stored flag is even, so only a record with an odd
					// flag, a code above zero and a dongle number can supply a licence.
					if (!Server && l_valid > 0 && l_dongle > 0)
					{
						retAnswer[0] = l_dongle.ToString();
						retAnswer[1] = "8";
						if(l_valid == 1)
						{
							retAnswer[2] = "License expired";
							retAnswer[3] = "true";
						}						
						else if(l_valid == 9)
						{
							retAnswer[2] = "Permanent license";
							retAnswer[3] = "false";
						}
						else
						{
							retAnswer[2] = l_until.ToShortDateString();
							retAnswer[3] = "false";
						}						
						retAnswer[4] = InstallationType.ToString();
					}
					else
					{
						// A record that is not taken gives no licence and no dongle.
						l_valid = 0; l_dongle = 0; l_until = DateTime.MinValue; l_creationDng = DateTime.MinValue;
						retAnswer[0] = l_dongle.ToString();
						retAnswer[1] = "";
						retAnswer[2] = "Dongle missing or license error";
						retAnswer[3] = "false";
						retAnswer[4] = InstallationType.ToString();
					}
					// The message slot always ends up holding the stored message, whichever branch
					// ran above.
					retAnswer[2] = l_message;
					toSend.valid = l_valid;
					toSend.dngNr = (l_dongle);
					toSend.until = l_until;
					toSend.creation = l_creationDng;
					toSend.message = (l_message);
					toSend.installation_type = (InstallationType);
					ConfigBase.DongleCreation = toSend.creation;
					ConfigBase.DongleNumber = toSend.dngNr;
					SetInstallationType(InstallationType);
					WriteLicDB();
				}

				if (lastDongleCouch != retAnswer[2])
				{
					LogFiles.SaveLogFile("License couch check: " + retAnswer[2], 3);
					lastDongleCouch = retAnswer[2];
				}
				toSend.valid = l_valid;
				toSend.dngNr = l_dongle;
				toSend.until = l_until;
				toSend.creation = l_creationDng;
				toSend.message = l_message;
				toSend.installation_type = (InstallationType);
				ConfigBase.DongleCreation = toSend.creation;
				ConfigBase.DongleNumber = toSend.dngNr;
			}

			ConfigBase.ValidDongle = toSend.valid;
			//see if dongle answer

			if (toSend.valid <= 0 && dongleNumberBak > 0)
			{
				toSend.dngNr = dongleNumberBak;
				retAnswer[0] = dongleNumberBak.ToString();
			}

			return retAnswer;
        }

		/// <summary>
		/// (_mode &gt;&gt; 2) % 2 tests bit 2. For mode 5 (binary 101), 5 &gt;&gt; 2 = 1, which is
		/// odd, so "3" is returned. For mode 3, 3 &gt;&gt; 2 = 0, so the pro_version check decides.
		/// The method also updates the ConfigBase version flags.
		/// </summary>
		private static string GetInstallationType(int _mode)
		{

			if (((_mode >> 2) % 2) != 0) // bit 2 set => light version
			{
				ConfigBase.light_version = true;
				ConfigBase.pro_version = false;
				return "3";
			}
			ConfigBase.light_version = false;

			if (ConfigBase.pro_version)
			{
				return "2";
			}
			return "1";
		}

		/// <summary>
		/// Only 3 sets light_version. Any other value clears it and leaves pro_version unchanged.
		/// </summary>
		private static void SetInstallationType(int _mode)
		{
			if (_mode == 3)		// only 3 - light version
			{
				ConfigBase.light_version = true;
				ConfigBase.pro_version = false;
				return;
			}
			ConfigBase.light_version = false;
		}

		public static void WriteLicDB()
		{
			if (toSend.dngNr > 0)
			{
				CreateCouch("plotdngs", toSend.valid, toSend.dngNr, toSend.until, toSend.creation, toSend.message, toSend.installation_type );
			}			
		}

		internal static void CreateCouch(string _name, int _valid, int _dongle, DateTime _until, DateTime _creation, string _message, int _installationType)
		{
			try
			{
				// The document id is the record name, the date uses the sortable "s" format, and
				// the value is the encoding from Tools.dngL.
				dynamic obj = new ExpandoObject();
				obj._id = _name;
				obj.date = DateTime.Now.ToString("s");
				obj.value = Tools.dngL(_valid, _dongle, _until, _creation, _message, _installationType);
				using (CouchDB CouchDBClient = new CouchDB("127.0.0.1", "5984", "inkzone_sliced_jobs"))
				{
					// A "_local/" id makes this a CouchDB local document, which is not replicated.
					CouchDBClient.PUT_Couch(Newtonsoft.Json.JsonConvert.SerializeObject(obj), "_local/" + _name);
				}
			}
			catch (Exception es)
			{
				// Failures are logged and swallowed, so the caller carries on without a stored
				// record.
				LogFiles.SaveLogFile(string.Format("{0} - {1}", "create licence db", es.Message), 1);
			}

		}


		internal static void ReadCouch(string _name, 
			                           ref bool _server, 
			                           ref int _valid, 
			                           ref int _dongle, 
		                               ref DateTime _until,
		                               ref DateTime _creationDng,
		                               ref string _message,
									   ref int _installationType
			                           )
		{
			try
			{

				using (CouchDB CouchDBClient = new CouchDB("127.0.0.1", "5984", "inkzone_sliced_jobs"))
				{
					dynamic jsonObj = JsonConvert.DeserializeObject(CouchDBClient.Get_Couch_content("_local/" + _name));
					// If there is no value, every ref argument keeps the value the caller passed
					// in.
					if (jsonObj != null && jsonObj.value != null)
					{
						string dat = jsonObj.value;
						int serverFlag = 0;
						int valid = 0;
						int installationType = 0;
						DateTime checkDate = DateTime.MinValue;

                        Tools.dngL(dat, ref serverFlag, ref valid, ref _dongle, ref _until, ref _creationDng, ref checkDate, ref _message, ref installationType);
						_server = serverFlag % 2 == 0;
						_valid = valid;
						_installationType = installationType;

						// Example: a check date 25 hours old gives 90000 seconds, which is more
						// than 86400, so _valid becomes 0. _dongle, _until and _message still keep
						// the values read from the record.
						if ((lastDT > checkDate) || (DateTime.Now - checkDate).TotalSeconds > 24 * 60 * 60) // record older than last check or older than one day
						{
							_valid = 0;
						}
						else
						{
							// Advancing lastDT here means an accepted record blocks any older
							// record on later reads.
							lastDT = checkDate;
						}
					}
					jsonObj = null;
				}
			}
			catch (Exception es)
			{
				LogFiles.SaveLogFile(string.Format("{0} - {1}", "create licence db", es.Message), 1);
			}

		}
	}
}
