/*
 * Models one charging session, built in one of three ways: from the options a user picks, from a
 * SessionModel whose numeric fields arrive as strings, or from a SearchModel history record. A
 * five-character payment-options code maps to a session type and an off-peak flag in
 * calculateType, and getOptions turns them back into a code. loadSite, loadCharger and
 * startSession call EoRestController asynchronously, and loadSite needs charger to be set first.
 * The cost methods read site rates in minor currency units and divide by 100 to get the final
 * amount.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZXing;
using System.Threading.Tasks;

namespace elbeNia
{
	public class EoSession
	{
		public String siteName;
		public EoSite site;
		public EoCharger charger;
		public int UID;
		/// <summary>
		/// Plug-in time in Unix seconds; getEstCost subtracts it from Utility.GetUnixTime to get
		/// the elapsed time.
		/// </summary>
		public int PiTime;
		public DateTime PiTimeLoc;
		public int PiRate;
		public int UAUID;
		public int UATime;
		public int UARate;
		public int USStat;
		public int UAPayR;
		public int UATP;
		public int UATC;
		public int UAPeak;
		public int ChargingTime;
		public int ESCost;
		/// <summary>
		/// Raw energy reading that getKWH divides by 3,600,000; for example, 7,200,000 gives 2.00
		/// kWh.
		/// </summary>
		public int ESKWH;
		public string PayOpts;
		public int IsPaused;

		public String type;
		public bool cheapRate;
		public int  value;
		private bool active;

		/// <summary>
		/// Session set up in the app before it is confirmed; active stays false until startSession.
		/// A null site leaves siteName empty rather than null.
		/// </summary>
		public EoSession (EoSite siteIn, EoCharger chargerIn, String typeIn, bool cheapRateIn, int valueIn)
		{
			site = siteIn;
			if (site != null) {
				siteName = site.location;
			} else {
				siteName = "";
			}
			charger = chargerIn;
			type = typeIn;
			cheapRate = cheapRateIn;
			value = valueIn;
		}

		public EoSession (SessionModel model)
		{
			// Fields whose text fails to parse keep their default of 0.
			int temp = 0;
			if (model != null) {

				if (int.TryParse (model.UID, out temp)) {
					UID = temp;
				}
				if (int.TryParse (model.PiTime, out temp)) {
					PiTime = temp;
				}
				if (int.TryParse (model.PiRate, out temp)) {
					PiRate = temp;
				}
				if (int.TryParse (model.UAUID, out temp)) {
					UAUID = temp;
				}
				if (int.TryParse (model.UATime, out temp)) {
					UATime = temp;
				}
				if (int.TryParse (model.UARate, out temp)) {
					UARate = temp;
				}
				if (int.TryParse (model.USStat, out temp)) {
					USStat = temp;
				}
				if (int.TryParse (model.UAPayR, out temp)) {
					UAPayR = temp;
				}
				if (int.TryParse (model.UATP, out temp)) {
					UATP = temp;
				}
				if (int.TryParse (model.UATC, out temp)) {
					UATC = temp;
				}
				if (int.TryParse (model.UAPeak, out temp)) {
					UAPeak = temp;
				}
				if (int.TryParse (model.ChargingTime, out temp)) {
					ChargingTime = temp;
				}
				if (int.TryParse (model.ESCost, out temp)) {
					ESCost = temp;
				}
				if (int.TryParse (model.ESKWH, out temp)) {
					ESKWH = temp;
				}
				if (int.TryParse (model.IsPaused, out temp)) {
					IsPaused = temp;
				}
				PayOpts = model.PaymetnOpts;
				// A code shorter than five characters falls back to "10000", which calculateType
				// reads as Just Charge with no off-peak. A null PaymetnOpts would throw here.
				if (PayOpts.Length < 5) {
					PayOpts = "10000";
				}
				calculateType ();
				// Marks the session as already existing on the server, unlike the option-based
				// constructor.
				active = true;
			}
		}

		public EoSession (SearchModel model)
		{
			int temp = 0;
			DateTime tempDate = DateTime.Now;
			if (model != null) {
				if (int.TryParse (model.PiTime, out temp)) {
					PiTime = temp;
				}
				if (int.TryParse (model.ESKWH, out temp)) {
					ESKWH = temp;
				}

				// PiTime is parsed first because the fallback date is built from it.
				if (DateTime.TryParse (model.PiTimeLoc, out tempDate)) {
					PiTimeLoc = tempDate;
				} else {
					PiTimeLoc = Utility.UnixToDate (PiTime);
				}
				siteName = model.Location;
				// A zero-rate site makes getTotalCost return zero and getOptionSummary return
				// empty for history records.
				EoSite defaultSite = new EoSite ();
				defaultSite.payR1 = 0;
				defaultSite.tUnit = 0;
				defaultSite.minPay = 0;
				UATP = 0;
				site = defaultSite;
			}
		}

		public async Task loadSite(){
			// charger must already be set; its serial gives the QR record whose cpid identifies
			// the site.
			QRCode qrCode = await EoRestController.checkQR(charger.SerialNo);
			site = await EoRestController.getSite (qrCode.cpid);
			siteName = site.location;
		}

		public async Task loadCharger(){
			charger = await EoRestController.getCharger (UID);
		}

		public async Task <bool> startSession(){
			// ContinueWith copies the server's answer into active before the method returns it; a
			// faulted call rethrows from t.Result.
			await EoRestController.confirmSession (charger.UID, getOptions (), value).ContinueWith (
				t => {
					active = t.Result;
				});
			return active;
		}

		public string getStatus(){
			if (IsPaused == 1) {
				return "Paused";
			}
			// Codes 0/1, 4/9/10 share labels, and only the charging label is translated.
			switch (this.USStat) {
			case 0:
				return "Idle";
			case 1:
				return "Idle";
			case 2:
				return T.translate ("Charging");
			case 3:
				return T.translate ("Charging");
			case 4:
				return "Unplugged";
			case 5:
				return "Stopping";
			case 6:
				return "Stopped";
			case 9:
				return "Unplugged";
			case 10:
				return "Unplugged";
			case 16:
				return "Ready for Close";
			default:
				return "Unknown";
			}
		}
		/// <summary>
		/// The first set flag among positions 0–3 decides the type, so "01100" gives Limit Time. If
		/// none is set, type and value keep their previous values. Position 4 always sets
		/// cheapRate.
		/// </summary>
		public void calculateType(){
			if (PayOpts [0] == '1') {
				type = "Just Charge";
			}else if (PayOpts [1] == '1') {
				type = "Limit Time";
				value = getChargeLength ();
			}else if (PayOpts [2] == '1') {
				type = "Limit Power";
				value = UATP;
			}else if (PayOpts [3] == '1') {
				type = "Limit Cost";
				value = UATC;
			}
			if (PayOpts [4] == '1') {
				cheapRate = true;
			}else{
				cheapRate = false;
			}
		}
		/// <summary>
		/// Inverse of calculateType; for example, Limit Cost with cheapRate gives "00011". An
		/// unknown type yields only the off-peak digit.
		/// </summary>
		public string getOptions(){
			string options = "";
			switch (type) {
			case "Just Charge":
				options = "1000";
				break;
			case "Limit Time":
				options = "0100";
				break;
			case "Limit Power":
				options = "0010";
				break;
			case "Limit Cost":
				options = "0001";
				break;
			}
			if (cheapRate) {
				options += "1";
			} else {
				options += "0";
			}
			return options;
		}
		public string getOptionSummary(){
			// Only Limit Time produces text, and only when the site charges something.
			if (site != null && charger != null && site.payR1 > 0) {
				switch (type) {
				case "Just Charge":
					return "";
				case "Limit Time":
					TimeSpan ts = new TimeSpan (0, 0, value);
					String maxCost = Utility.getCurrencySymbol (site.curID);
					if (site.appPayOpts [4] == '0') {
						// Per-minute pricing with payR1 per hour; for example, 5400 s = 90 min at
						// payR1 200 gives 90 × 200/60 / 100 = 3.00.
						maxCost += (ts.TotalMinutes * (site.payR1 / 60d) / 100d).ToString ("0.00");
					}else {
						// Block pricing, with partial blocks rounded up; for example, value 5400
						// and tUnit 3600 give 2 blocks × 200 / 100 = 4.00.
						maxCost += ((int)Math.Ceiling ((double)value / site.tUnit) * site.payR1 / 100d).ToString ("0.00");
					}
					// Hours come from TotalHours, so durations past a day show as 25:00 and so on.
					return string.Format (T.translate("This session will last {0} hours and cost up to {1}"), Math.Floor (ts.TotalHours).ToString ("00") + ":" + ts.Minutes.ToString ("00"), maxCost);
				case "Limit Power":
					return "";
				case "Limit Cost":
					return "";
				}
			}
			return "";
		}

		public string getSummary(){
			string summary = "";
			switch (type) {
			case "Just Charge":
				summary = "Just Charge";
				break;
			case "Limit Time":
				summary = "Charge for specified time";
				break;
			case "Limit Power":
				summary = "Charge for " + value + " kWh";
				break;
			case "Limit Cost":
				summary = "Charge for " + Utility.getCurrencySymbol(site.curID) + value;
				break;
			}
			if (cheapRate) {
				summary = summary + " (off-peak)";
			}
			return summary;
		}

		/// <summary>
		/// Returns zero for a free site before dividing by tUnit. Otherwise, value 7200, tUnit 3600
		/// and payR1 150 give 2 × 1.50 = 3.00, raised to minPay/100 if lower.
		/// </summary>
		public decimal getTotalCost(){

			if (site.payR1 == 0) {
				return decimal.Zero;
			}
			decimal cost = (decimal)value / site.tUnit * ((decimal)site.payR1 / 100);
			if (cost < (decimal)(site.minPay) / 100) {
				return ((decimal)site.minPay)/100;
			} else {
				return cost;
			}
		}

		public decimal getEstCost(){
			if (site != null && charger != null) {
				// Whole minutes since plug-in.
				int mins = (Utility.GetUnixTime () - PiTime) / 60;
				decimal cost = 0;
				decimal min = (decimal)site.minPay / 100;
				if (site.appPayOpts [4] == '0') {
					// Caps the elapsed minutes at UATP/60.
					if (UATP > 0) { //Check power limited session
						if(mins > UATP/60){
							mins = UATP/60;
						}
					}

					decimal inTime = 0;
					if (site.payR1 > 0) {
						// payR4 is a minute threshold: the first payR4 minutes bill at payR1 per
						// hour and later ones at payR3. For example, 90 min with payR4 60, payR1
						// 120 and payR3 240 gives 120 + 120, which is 2.40.
						if (mins <= site.payR4) {
							inTime = (mins) * site.payR1 / 60;
						} else if (site.payR4 > 0) {
							inTime = (site.payR4 * site.payR1 / 60);
						} else {
							inTime = (mins) * site.payR1 / 60;
						}

					}
					decimal exTime = 0;

					if (site.payR4 > 0 && mins > site.payR4) {
						exTime = ((mins - site.payR4) * site.payR3/ 60);
					}

					decimal power = 0;
					if (site.payKWH > 0) {
						// The energy charge rounds kWh up to a whole unit.
						power = (site.payKWH * Math.Ceiling(getKWH()));
					}
					cost = (inTime + exTime + power) / 100;
				} else {
					if (UATP > 0) { //Check power limited session
						if(mins > UATP/60){
							mins = UATP/60;
						}
					}
					// tUnit is in seconds, so the minutes are split into tUnit/60-minute blocks;
					// 50 min with tUnit 1800 gives 2 blocks.
					int blocks = (int)Math.Ceiling((double)mins / (site.tUnit / 60));
					cost = blocks * (decimal)site.payR1 / 100;
				}
				// The site minimum charge applies to both pricing modes.
				if (cost < min) {
					return min;
				} else {
					return cost;
				}
			} else {
				return decimal.Zero;
			}
		}

		public DateTime getStartTime(){
			return Utility.UnixToDate (PiTime);
		}

		public decimal getKWH(){
			return Math.Round ((decimal)this.ESKWH / 3600000, 2);
		}
		public int getChargeLength(){
			// Seconds from plug-in to the time limit, the unit value has for Limit Time.
			return this.UATime - this.PiTime;
		}

		public EoCharger getCharger(){
			return charger;
		}

		public void setCharger(EoCharger charger){
			this.charger = charger;
		}
	}



}
