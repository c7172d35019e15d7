/*
 * Builds a page that shows a charging site's rates and lets the user pick at most one limit
 * (energy in kWh, price or time) before going on to confirm a charge. The constructor decides
 * whether the site is free, lays out every control in one AbsoluteLayout with proportional bounds,
 * and picks which limit rows to offer from the character flags in site.appPayOpts. OnAppearing
 * then checks for a payment method on paid sites and only then enables Continue. Checkbox and
 * picker handlers keep the limits mutually exclusive through the reset methods.
 * ConfirmCharge_Clicked turns the checked limit into an option string and a duration for a new
 * EoSession, which it shows in PopupConfirmChargeNew.
 */
namespace elbeNia {
	using Rg.Plugins.Popup.Extensions;
	using System;
	using Xamarin.Forms;

	class FormChargeOptionsNew : ContentPage {
		/// <summary>
		/// The site's rates, flags and time units drive both the layout and the limit lists, and
		/// both site and charger go into the EoSession built on Continue.
		/// </summary>
		EoSite site;
		EoCharger charger;

		/// <summary>
		/// A picker exists only for a limit the constructor offers; the matching LimitEnabled flag
		/// says whether it was created, so check that flag before touching it.
		/// </summary>
		Picker timeOptions;
		Picker costOptions;
		Picker kwhOptions;

		/// <summary>
		/// One checkbox per offered limit; the handlers below leave at most one of them checked.
		/// </summary>
		CheckBox chbTime;
		CheckBox chbCost;
		CheckBox chbKWH;

		TimePicker tp;

		//layout space for option rates
		double chbOffset = -0.010;
		/// <summary>
		/// Vertical step between price rows, as a fraction of page height; chbOffset lifts each
		/// checkbox slightly above its row's label.
		/// </summary>
		double rateSpacing = 0.075;

		/// <summary>
		/// True when the site has no charges or the user's host lets them charge free. Free sites
		/// skip the payment check, the minimum-time rule and the price limit, and Continue is
		/// enabled at once.
		/// </summary>
		bool freeSite;

		/// <summary>
		/// Set by the constructor for each limit row it builds; the reset methods and
		/// ConfirmCharge_Clicked read them so they never touch a control that was not created.
		/// </summary>
		bool kwhLimitEnabled, costLimitEnabled, timeLimitEnabled;

		/// <summary>
		/// Every child uses AbsoluteLayoutFlags.All, so each Rectangle gives x, y, width and height
		/// as fractions of the page.
		/// </summary>
		AbsoluteLayout formLayout = new AbsoluteLayout () {
			BackgroundColor = Color.White,
			Padding = 0,
			Margin = 0
		};

		/// <summary>
		/// Kept as a field so OnAppearing can enable it once a payment method is found.
		/// </summary>
		ImageButton confirmCharge;

		public FormChargeOptionsNew (EoSite siteIn, EoCharger chargerIn) {

			site = siteIn;
			charger = chargerIn;

			// Starts false; the host check below can still set it to true.
			freeSite = false;
			// Free when there is no hourly rate, no energy rate (with either payR3 or payR4 zero)
			// and no minimum payment.
			if (site.payR1 == 0 && ((site.payR3 == 0 || site.payR4 == 0) && site.payKWH == 0) && siteIn.minPay == 0) {
				freeSite = true;
			}

			// The heading takes the top 40 percent of the page; everything else is placed below
			// it.
			StackLayout titleLayout = Utility.getSiteHeading(site, charger);
			titleLayout.WidthRequest = App.screenWidth;

			AbsoluteLayout.SetLayoutBounds(titleLayout, new Rectangle(0.50, 0.00, 1.00, 0.40));
			AbsoluteLayout.SetLayoutFlags(titleLayout, AbsoluteLayoutFlags.All);
			formLayout.Children.Add(titleLayout);

			bool hostFree = false;

			//check if free on this host
			if (App.userInfo != null) {
				// Host-free charging applies when the user's host matches this site's hid as text
				// and ufoc is "1"; the price list is then replaced by a message.
				if (App.userInfo.host == site.hid.ToString() && App.userInfo.ufoc == "1") {

					freeSite = true;
					hostFree = true;
					// The zeroed hourly rate stays on site, which is later passed into the
					// EoSession on Continue.
					site.payR1 = 0;

					Label freeMessage = new Label() {
						Text = T.translate("Your host has allowed you to charge on this site free of charge."),
						FontSize = 16,
						FontFamily = App.ralewayLight,
						HorizontalTextAlignment = TextAlignment.Center,
						VerticalTextAlignment = TextAlignment.Center
					};

					AbsoluteLayout.SetLayoutBounds(freeMessage, new Rectangle(0.50, 0.375, 0.90, 0.12));
					AbsoluteLayout.SetLayoutFlags(freeMessage, AbsoluteLayoutFlags.All);
					formLayout.Children.Add(freeMessage);
				}
			}

			if (!hostFree) {
				//pricing labels
				double layoutLocO = 0.00;
				// Where the price list starts depends on the platform; on any other platform it
				// starts at 0.00.
				switch (Device.RuntimePlatform) {
					case Device.iOS:
						layoutLocO = 0.22;
						break;
					case Device.Android:
						layoutLocO = 0.20;
						break;
				}
				Label whileCharging = new Label() {
					Text = T.translate("While connected, you will be charged"),
					TextColor = Color.Gray,
					FontSize = 17,
					FontFamily = App.ralewayLight,
					HorizontalTextAlignment = TextAlignment.Start,
					VerticalTextAlignment = TextAlignment.Center,
					Margin = 12
				};
				AbsoluteLayout.SetLayoutBounds(whileCharging, new Rectangle(0.00, layoutLocO, 1.00, 0.12));
				AbsoluteLayout.SetLayoutFlags(whileCharging, AbsoluteLayoutFlags.All);
				formLayout.Children.Add(whileCharging);
				// Each row moves down by rateSpacing; on Android the first price row sits at 0.20
				// + 0.075 = 0.275.
				layoutLocO += rateSpacing;

				// The energy price row appears only when payKWH is above zero.
				if (site.payKWH > 0) {
					Label kwhPrice = new Label() {
						Text = Utility.getCurrencySymbol(site.curID) + Utility.formatCurrency(site.payKWH),
						TextColor = Color.Gray,
						FontSize = 17,
						FontFamily = App.ralewayLight,
						HorizontalTextAlignment = TextAlignment.Start,
						VerticalTextAlignment = TextAlignment.Center
					};
					AbsoluteLayout.SetLayoutBounds(kwhPrice, new Rectangle(0.10, layoutLocO, 0.30, 0.12));
					AbsoluteLayout.SetLayoutFlags(kwhPrice, AbsoluteLayoutFlags.All);
					formLayout.Children.Add(kwhPrice);

					Label kwhPriceDesc = new Label() {
						Text = T.translate("Per kWh"),
						TextColor = Color.Gray,
						FontSize = 17,
						FontFamily = App.ralewayLight,
						HorizontalTextAlignment = TextAlignment.Start,
						VerticalTextAlignment = TextAlignment.Center
					};
					AbsoluteLayout.SetLayoutBounds(kwhPriceDesc, new Rectangle(1.00, layoutLocO, .75, 0.12));
					AbsoluteLayout.SetLayoutFlags(kwhPriceDesc, AbsoluteLayoutFlags.All);
					formLayout.Children.Add(kwhPriceDesc);

					// When a time-based rate follows, a parking heading goes between the energy
					// price and the time prices, 0.1 lower.
					if (site.payR1 > 0 || site.payR4 > 0) {
						layoutLocO += 0.1;
						Label parkingHeading = new Label() {
							Text = T.translate("For parking, you will be charged"),
							TextColor = Color.Gray,
							FontSize = 17,
							FontFamily = App.ralewayLight,
							HorizontalTextAlignment = TextAlignment.Start,
							VerticalTextAlignment = TextAlignment.Center,
							Margin = 10
						};
						AbsoluteLayout.SetLayoutBounds(parkingHeading, new Rectangle(0.00, layoutLocO, 1.00, 0.12));
						AbsoluteLayout.SetLayoutFlags(parkingHeading, AbsoluteLayoutFlags.All);
						formLayout.Children.Add(parkingHeading);
					}
					layoutLocO += rateSpacing;
				}

				// payR4 divided by 60 gives the hour count used in the time labels; for example
				// 120 gives 2.
				var firstHours = (site.payR4 / 60);

				if (site.payR1 > 0 || site.payR4  > 0 ) {
					String payRatePer1 = "";
					// With appPayOpts[4] at '1' the label shows the interval length tUnit / 60 in
					// minutes, unless tUnit is exactly 3600 seconds, which still reads per hour;
					// tUnit 900 gives "Per 15 minute interval".
					if (site.appPayOpts[4] == '1' && site.tUnit != 60 * 60) {
						payRatePer1 = String.Format(T.translate("Per {0} minute interval"), (site.tUnit / 60));
					} else {
						payRatePer1 = T.translate("Per hour");
						if (firstHours > 0) {
							payRatePer1 = String.Format(T.translate("Per hour for the first {0} hours"), firstHours);
						}
					}

					// The first time rate shown is payR1.
					Label payRate = new Label() {
						Text = Utility.getCurrencySymbol(site.curID) + Utility.formatCurrency(site.payR1),
						TextColor = Color.Gray,
						FontSize = 17,
						FontFamily = App.ralewayLight,
						HorizontalTextAlignment = TextAlignment.Start,
						VerticalTextAlignment = TextAlignment.Center
					};
					AbsoluteLayout.SetLayoutBounds(payRate, new Rectangle(0.10, layoutLocO, 0.30, 0.12));
					AbsoluteLayout.SetLayoutFlags(payRate, AbsoluteLayoutFlags.All);
					formLayout.Children.Add(payRate);

					Label payRatePerTime = new Label() {
						Text = payRatePer1,
						TextColor = Color.Gray,
						FontSize = 17,
						FontFamily = App.ralewayLight,
						HorizontalTextAlignment = TextAlignment.Start,
						VerticalTextAlignment = TextAlignment.Center
					};
					AbsoluteLayout.SetLayoutBounds(payRatePerTime, new Rectangle(1.00, layoutLocO, .75, 0.12));
					AbsoluteLayout.SetLayoutFlags(payRatePerTime, AbsoluteLayoutFlags.All);
					formLayout.Children.Add(payRatePerTime);

					layoutLocO += rateSpacing;
				}

				// The second time rate, payR3, is labelled as applying after firstHours hours,
				// with interval wording when appPayOpts[4] is '1' and firstHours is above zero.
				if (site.payR4 > 0) {
					string payRatePer2 = "";
					if (site.appPayOpts[4] == '1') {
						payRatePer2 = String.Format(T.translate("Per hour after {0} hours"), firstHours);
						if (firstHours > 0) {
							payRatePer2 = String.Format(T.translate("Per {0} minute interval after {1} hours"), site.tUnit / 60, firstHours);
						}
					} else {
						payRatePer2 = String.Format(T.translate("Per hour after {0} hours"), firstHours);
					}

					Label payRateR2 = new Label() {
						Text = Utility.getCurrencySymbol(site.curID) + Utility.formatCurrency(site.payR3),
						TextColor = Color.Gray,
						FontSize = 17,
						FontFamily = App.ralewayLight,
						HorizontalTextAlignment = TextAlignment.Start,
						VerticalTextAlignment = TextAlignment.Center
					};
					AbsoluteLayout.SetLayoutBounds(payRateR2, new Rectangle(0.10, layoutLocO, 0.30, 0.12));
					AbsoluteLayout.SetLayoutFlags(payRateR2, AbsoluteLayoutFlags.All);
					formLayout.Children.Add(payRateR2);

					Label payRateR2Per = new Label() {
						Text = payRatePer2,
						TextColor = Color.Gray,
						FontSize = 17,
						FontFamily = App.ralewayLight,
						HorizontalTextAlignment = TextAlignment.Start,
						VerticalTextAlignment = TextAlignment.Center
					};
					AbsoluteLayout.SetLayoutBounds(payRateR2Per, new Rectangle(1.00, layoutLocO, .75, 0.12));
					AbsoluteLayout.SetLayoutFlags(payRateR2Per, AbsoluteLayoutFlags.All);
					formLayout.Children.Add(payRateR2Per);
				}
			}

			//payment method options
			double currentLocOP = 0.73;
			// The divider and heading appear when any of the time, energy or interval flags is
			// set.
			if (site.appPayOpts[1] == '1' || site.appPayOpts [2] == '1' || site.appPayOpts [4] == '1') {

				BoxView limitDivider = new BoxView ();
				limitDivider.Color = Color.Gray;
				AbsoluteLayout.SetLayoutBounds(limitDivider, new Rectangle (0.50, 0.60, 0.95, 0.001));
				AbsoluteLayout.SetLayoutFlags(limitDivider, AbsoluteLayoutFlags.All);
				formLayout.Children.Add (limitDivider);

				Label limitHeading = new Label () {
					Text = T.translate("Limit charging by"),
					TextColor = Color.Gray,
					FontSize = 17,
					FontFamily = App.ralewayLight,
					HorizontalTextAlignment = TextAlignment.Start,
					VerticalTextAlignment = TextAlignment.Center
				};
				AbsoluteLayout.SetLayoutBounds(limitHeading, new Rectangle(0.10, 0.66, 0.80, 0.12));
				AbsoluteLayout.SetLayoutFlags(limitHeading, AbsoluteLayoutFlags.All);
				formLayout.Children.Add(limitHeading);
			}

			// Energy and time limits come from one if/else-if chain, so a site with the energy
			// flag never gets a time row; the price row can only appear alongside energy.
			if (site.appPayOpts[2] == '1') {
				kwhLimitEnabled = true;

				//kwh checkbox
				chbKWH = new CheckBox(false, new Rectangle(0.05, currentLocOP + chbOffset, 0.1, 0.1), formLayout);
				chbKWH.Clicked += chbKWH_Clicked;
				//kwh heading
				Label meterHeading = new Label () {
					Text = T.translate("Energy"),
					TextColor = Color.Gray,
					FontSize = 17,
					FontFamily = App.ralewayLight,
					HorizontalTextAlignment = TextAlignment.Start,
					VerticalTextAlignment = TextAlignment.Center
				};
				AbsoluteLayout.SetLayoutBounds(meterHeading, new Rectangle (0.22, currentLocOP, 0.4, 0.12));
				AbsoluteLayout.SetLayoutFlags(meterHeading, AbsoluteLayoutFlags.All);
				formLayout.Children.Add(meterHeading);

				//kwh unit
				Label meterUnit = new Label () {
					Text = T.translate("kWh"),
					TextColor = Color.Gray,
					FontSize = 17,
					FontFamily = App.ralewayLight,
					HorizontalTextAlignment = TextAlignment.End,
					VerticalTextAlignment = TextAlignment.Center
				};
				AbsoluteLayout.SetLayoutBounds(meterUnit, new Rectangle (0.95, currentLocOP, 0.4, 0.12));
				AbsoluteLayout.SetLayoutFlags(meterUnit, AbsoluteLayoutFlags.All);
				formLayout.Children.Add(meterUnit);

				//kwh picker
				kwhOptions = new Picker ();
				kwhOptions.SelectedIndexChanged += kwhOptions_SelectedIndexChanged;
				kwhOptions.VerticalOptions = LayoutOptions.CenterAndExpand;

				// Items are "1" to "63", so the selected index plus one is the kWh count;
				// ConfirmCharge_Clicked relies on this.
				for (int iKwh = 1; iKwh < 64; iKwh++) {
					kwhOptions.Items.Add(iKwh.ToString());
				}

				AbsoluteLayout.SetLayoutBounds(kwhOptions, new Rectangle(0.74, currentLocOP, 0.20, 0.12));
				AbsoluteLayout.SetLayoutFlags(kwhOptions, AbsoluteLayoutFlags.All);
				formLayout.Children.Add(kwhOptions);

				currentLocOP += 0.11;

				// A price limit is offered only on paid sites with no time flag and no payR4 rate,
				// so the price depends on energy alone.
				if (site.appPayOpts[2] == '1' && site.appPayOpts[1] == '0' && site.payR4 == 0 && freeSite != true) {
					costLimitEnabled = true;
					//cost checkbox
					chbCost = new CheckBox(false, new Rectangle(0.05, currentLocOP + chbOffset, 0.1, 0.1), formLayout);
					chbCost.Clicked += chbCost_Clicked;
					//cost heading
					Label costHeading = new Label () {
						Text = T.translate("Price"),
						TextColor = Color.Gray,
						FontSize = 17,
						FontFamily = App.ralewayLight,
						HorizontalTextAlignment = TextAlignment.Start,
						VerticalTextAlignment = TextAlignment.Center
					};
					AbsoluteLayout.SetLayoutBounds(costHeading, new Rectangle (0.22, currentLocOP, 0.4, 0.12));
					AbsoluteLayout.SetLayoutFlags(costHeading, AbsoluteLayoutFlags.All);
					formLayout.Children.Add(costHeading);

					//currency symbol
					Label currencySymbol = new Label () {
						Text = Utility.getCurrencySymbol(site.curID),
						TextColor = Color.Gray,
						FontSize = 17,
						FontFamily = App.ralewayLight,
						HorizontalTextAlignment = TextAlignment.End,
						VerticalTextAlignment = TextAlignment.Center
					};
					AbsoluteLayout.SetLayoutBounds(currencySymbol, new Rectangle (0.42, currentLocOP, 0.3, 0.12));
					AbsoluteLayout.SetLayoutFlags(currencySymbol, AbsoluteLayoutFlags.All);
					formLayout.Children.Add(currencySymbol);

					//cost picker
					costOptions = new Picker ();
					costOptions.SelectedIndexChanged += costOptions_SelectedIndexChanged;
					costOptions.VerticalOptions = LayoutOptions.CenterAndExpand;

					//cost of 1 to 63 kWh
					for (int iKwh = 1; iKwh < 64; iKwh++) {
						costOptions.Items.Add (Utility.formatCurrency(iKwh * site.payKWH));
					}

					AbsoluteLayout.SetLayoutBounds(costOptions, new Rectangle(0.74, currentLocOP, 0.20, 0.12));
					AbsoluteLayout.SetLayoutFlags(costOptions, AbsoluteLayoutFlags.All);
					formLayout.Children.Add(costOptions);

					currentLocOP += 0.11;
				}

			} else if (site.appPayOpts [1] == '1' && site.appPayOpts[4] == '0') {
				timeLimitEnabled = true;
				//time checkbox
				chbTime = new CheckBox (false, new Rectangle (0.05, currentLocOP + chbOffset, 0.1, 0.1), formLayout);
				chbTime.Clicked += chbTime_Clicked;
				//time plan heading
				Label timeHeading = new Label () {
					Text = T.translate("Time"),
					TextColor = Color.Gray,
					FontSize = 17,
					FontFamily = App.ralewayLight,
					HorizontalTextAlignment = TextAlignment.Start,
					VerticalTextAlignment = TextAlignment.Center
				};
				AbsoluteLayout.SetLayoutBounds(timeHeading, new Rectangle (0.22, currentLocOP, 0.4, 0.12));
				AbsoluteLayout.SetLayoutFlags(timeHeading, AbsoluteLayoutFlags.All);
				formLayout.Children.Add(timeHeading);

				//time plan time
				Label timeDuration = new Label () {
					Text = T.translate("Hours"),
					TextColor = Color.Gray,
					FontSize = 17,
					FontFamily = App.ralewayLight,
					HorizontalTextAlignment = TextAlignment.End,
					VerticalTextAlignment = TextAlignment.Center
				};
				AbsoluteLayout.SetLayoutBounds(timeDuration, new Rectangle (0.95, currentLocOP, 0.4, 0.12));
				AbsoluteLayout.SetLayoutFlags(timeDuration, AbsoluteLayoutFlags.All);
				formLayout.Children.Add(timeDuration);

				//time plan picker
				timeOptions = new Picker ();
				timeOptions.SelectedIndexChanged += timeOptions_SelectedIndexChanged;
				timeOptions.VerticalOptions = LayoutOptions.CenterAndExpand;

				int iT = 10;
				int iCurr = iT;
				int iFVal = 600;
				decimal dTimeMin = 1;

				if (freeSite != true && site.payR1 > 0) {
					// Minimum minutes needed to reach minPay at payR1 per hour, rounded up.
					// Example: minPay 200 with payR1 600 gives 200/10 = 20 minutes, so 00:10 is
					// skipped. A zero payR1 sets no minimum.
					dTimeMin = Math.Ceiling((decimal)site.minPay/((decimal)site.payR1/60));
				}
				decimal iMinimumTime = dTimeMin;

				// Only steps at or above the minimum are added, each written as hours:minutes; 90
				// minutes becomes "01:30" and 600 becomes "10:00", the form ConfirmCharge_Clicked
				// parses back.
				while (iCurr <= iFVal) {
					if (iCurr >= iMinimumTime) {
						TimeSpan elapsedTime_iCurr = TimeSpan.FromMinutes(iCurr);
						string elapsedTimeStr_iCurr = Math.Floor(elapsedTime_iCurr.TotalHours).ToString("00") + ":" + elapsedTime_iCurr.Minutes.ToString("00");

						timeOptions.Items.Add(elapsedTimeStr_iCurr);
					}
					iCurr = iCurr + iT;
				}

				AbsoluteLayout.SetLayoutBounds(timeOptions, new Rectangle(0.74, currentLocOP, 0.20, 0.12));
				AbsoluteLayout.SetLayoutFlags(timeOptions, AbsoluteLayoutFlags.All);
				formLayout.Children.Add(timeOptions);

				currentLocOP += 0.11;
			} else if (site.appPayOpts[4] == '1') {
				timeLimitEnabled = true;
				//time checkbox
				chbTime = new CheckBox (false, new Rectangle (0.05, currentLocOP + chbOffset, 0.1, 0.1), formLayout);
				chbTime.Clicked += chbTime_Clicked;
				//time plan heading
				Label timeHeading = new Label () {
					Text = T.translate("Time"),
					TextColor = Color.Gray,
					FontSize = 17,
					FontFamily = App.ralewayLight,
					HorizontalTextAlignment = TextAlignment.Start,
					VerticalTextAlignment = TextAlignment.Center
				};
				AbsoluteLayout.SetLayoutBounds(timeHeading, new Rectangle (0.22, currentLocOP, 0.4, 0.12));
				AbsoluteLayout.SetLayoutFlags(timeHeading, AbsoluteLayoutFlags.All);
				formLayout.Children.Add(timeHeading);

				//time plan time
				Label timeDuration = new Label () {
					Text = T.translate("Hours"),
					TextColor = Color.Gray,
					FontSize = 17,
					FontFamily = App.ralewayLight,
					HorizontalTextAlignment = TextAlignment.End,
					VerticalTextAlignment = TextAlignment.Center
				};
				AbsoluteLayout.SetLayoutBounds(timeDuration, new Rectangle (0.95, currentLocOP, 0.4, 0.12));
				AbsoluteLayout.SetLayoutFlags(timeDuration, AbsoluteLayoutFlags.All);
				formLayout.Children.Add(timeDuration);

				//time plan picker
				timeOptions = new Picker ();
				timeOptions.SelectedIndexChanged += timeOptions_SelectedIndexChanged;
				timeOptions.VerticalOptions = LayoutOptions.CenterAndExpand;

				//options in steps of the site's time unit, up to its maximum
				int iT = ((site.tUnit) / 60);
				int iCurr = iT;

				decimal dTimeMin = 1;
				if (freeSite != true && site.payR1 > 0) {
					// Number of whole units needed to cover minPay at payR1 per unit, then
					// converted to minutes. Example: minPay 250, payR1 100 gives 3 units; with
					// tUnit 900 that is 45 minutes. A zero payR1 sets no minimum.
					dTimeMin = Math.Ceiling((decimal)site.minPay/((decimal)site.payR1));
				}
				// Whole units times minutes per unit; in the example above, 3 units of 15 minutes
				// give a minimum of 45, so "00:15" and "00:30" are left out.
				decimal iMinimumTime = dTimeMin * ((site.tUnit) / 60);

				// The upper bound is tUnitMax seconds in minutes; tUnitMax 7200 with 15 minute
				// steps ends the list at "02:00".
				int iFVal = (site.tUnitMax) / 60;
				while (iCurr <= iFVal) {
					if (iCurr >= iMinimumTime) {
						TimeSpan elapsedTime_iCurr = TimeSpan.FromMinutes(iCurr);
						string elapsedTimeStr_iCurr = Math.Floor(elapsedTime_iCurr.TotalHours).ToString("00") + ":" + elapsedTime_iCurr.Minutes.ToString("00");

						timeOptions.Items.Add(elapsedTimeStr_iCurr);
					}
					iCurr = iCurr + iT;
				}

				AbsoluteLayout.SetLayoutBounds(timeOptions, new Rectangle(0.74, currentLocOP, 0.20, 0.12));
				AbsoluteLayout.SetLayoutFlags(timeOptions, AbsoluteLayoutFlags.All);
				formLayout.Children.Add(timeOptions);

				currentLocOP += 0.11;

			}

			//cancel button
			ImageButton cancelButton = new ImageButton("button_frame.png", T.translate("Cancel"), new Rectangle(0.06, 0.985, 0.48, 0.13), formLayout);
			cancelButton.Clicked += GoBack_Clicked;

			//confirm button
			confirmCharge = new ImageButton("button_frame.png", T.translate("Continue"), new Rectangle(0.94, 0.985, 0.48, 0.13), formLayout);
			confirmCharge.Clicked += ConfirmCharge_Clicked;
			// Paid sites start with Continue disabled; OnAppearing enables it after the payment
			// method check passes.
			if (!freeSite) {
				confirmCharge.disable ();
			}

			Utility.AddGradientBar (ref formLayout);

			Content = Utility.fitStatus(formLayout);
		}

		/// <summary>
		/// Runs each time the page appears. For paid sites it asks Utility.checkPayMethod about the
		/// site's cpid and stid; without a method the user is alerted and the main page becomes a
		/// new FormSiteSelect, otherwise Continue is enabled. Free sites skip the check.
		/// </summary>
		protected override async void OnAppearing() {
			if (freeSite == false) {
				//need an active pay method, else return to site select
				bool isSetup = await Utility.checkPayMethod(site.cpid,site.stid);
				if (!isSetup) {
					Device.BeginInvokeOnMainThread (async () => {
						await Utility.PopupAlert("No Payment Method","Returning to site select","OK", true);
						Application.Current.MainPage = new FormSiteSelect ();
					});
				} else {
					confirmCharge.enable ();
				}
			}
		}

		#region events

		/// <summary>
		/// Ticking one limit clears the other two; the reset methods skip limits that were not
		/// built.
		/// </summary>
		void chbCost_Clicked (object sender, EventArgs e)
		{
			resetKWH();
			resetTime();
		}

		void chbTime_Clicked (object sender, EventArgs e)
		{
			resetKWH();
			resetCost();
		}

		void chbKWH_Clicked (object sender, EventArgs e)
		{
			resetCost();
			resetTime();		
		}

		// Mutually exclusive chbs

		void costOptions_SelectedIndexChanged (object sender, EventArgs e)
		{
			if (chbCost.Checked () == false) {
				chbCost.SetChecked (true);

				resetKWH();
				resetTime();
			}
		}

		void timeOptions_SelectedIndexChanged (object sender, EventArgs e)
		{
			if (chbTime.Checked () == false) {
				chbTime.SetChecked (true);

				resetKWH();
				resetCost();
			}				 
		}

		void kwhOptions_SelectedIndexChanged (object sender, EventArgs e)
		{
			if (chbKWH.Checked () == false) {
				chbKWH.SetChecked (true);

				resetCost();
				resetTime();
			}				 
		}

		/// <summary>
		/// Handlers are detached while clearing, so that setting SelectedIndex to -1, which raises
		/// SelectedIndexChanged on a Picker, or SetChecked cannot run them and tick the checkbox
		/// again; they are attached again afterwards.
		/// </summary>
		void resetKWH() {
			if (kwhLimitEnabled) {
				chbKWH.Clicked -= chbKWH_Clicked;
				kwhOptions.SelectedIndexChanged -= kwhOptions_SelectedIndexChanged;

				chbKWH.SetChecked (false);
				kwhOptions.SelectedIndex = -1;

				chbKWH.Clicked += chbKWH_Clicked;
				kwhOptions.SelectedIndexChanged += kwhOptions_SelectedIndexChanged;
			}
		}

		/// <summary>
		/// Same detach, clear and reattach pattern for the time limit.
		/// </summary>
		void resetTime() {
			if (timeLimitEnabled) {
				chbTime.Clicked -= chbTime_Clicked;
				timeOptions.SelectedIndexChanged -= timeOptions_SelectedIndexChanged;

				chbTime.SetChecked (false);
				timeOptions.SelectedIndex = -1;

				chbTime.Clicked += chbTime_Clicked;
				timeOptions.SelectedIndexChanged += timeOptions_SelectedIndexChanged;
			}
		}

		/// <summary>
		/// Same detach, clear and reattach pattern for the price limit.
		/// </summary>
		void resetCost() {
			if (costLimitEnabled) {
				chbCost.Clicked -= chbCost_Clicked;
				costOptions.SelectedIndexChanged -= costOptions_SelectedIndexChanged;	

				chbCost.SetChecked (false);
				costOptions.SelectedIndex = -1;

				chbCost.Clicked += chbCost_Clicked;
				costOptions.SelectedIndexChanged += costOptions_SelectedIndexChanged;
			}
		}

		//confirm charge
		async void ConfirmCharge_Clicked(object sender, EventArgs e)
		{
			// Limits are checked in the order energy, time, price, and the handlers leave at most
			// one ticked. An invalid choice shows an alert and returns without opening the confirm
			// popup.
			String chgOption = "";
			int duration = 0;

			if (kwhLimitEnabled && chbKWH.Checked() == true) {
				if (kwhOptions.SelectedIndex != -1) {

					chgOption = "Limit Power";
					// Index plus one is the kWh count; for example index 9 is 10 kWh.
					duration = kwhOptions.SelectedIndex + 1;

				} else {
					Device.BeginInvokeOnMainThread (async () => {
						await Utility.PopupAlert ("Invalid Time", "Please select a valid power limit.", "OK", true).ContinueWith((t) => {
							kwhOptions.SelectedIndex = -1; 
						});
					});

					return;
				}
			} else if (timeLimitEnabled && chbTime.Checked() == true) {
				if (timeOptions.SelectedIndex != -1) {

					chgOption = "Limit Time";

					// The "hh:mm" item is split back into hours and minutes; "01:30" gives 1 hour
					// 30 minutes, so duration is 5400 seconds.
					TimeSpan ts = new TimeSpan (int.Parse(timeOptions.Items[timeOptions.SelectedIndex].Split(':')[0]),int.Parse(timeOptions.Items[timeOptions.SelectedIndex].Split(':')[1]),0);

					duration = (int)ts.TotalSeconds;
				} else {
					Device.BeginInvokeOnMainThread (async () => {
						await Utility.PopupAlert ("Invalid Time", "Please select a valid charge duration.", "OK", true).ContinueWith((t) => {
							timeOptions.SelectedIndex = -1; 
						});
					});

					return;
				}
			} else if (costLimitEnabled && chbCost.Checked () == true) {
				if (costOptions.SelectedIndex != -1) {

					// costLimitEnabled is only set inside the energy branch, so kwhLimitEnabled is
					// also set here, and the price choice becomes an energy limit of index plus
					// one kWh, the amount whose price was listed.
					if (kwhLimitEnabled) {
						chgOption = "Limit Power";

						duration = costOptions.SelectedIndex + 1;
					} else {
						chgOption = "Limit Time";
						TimeSpan ts = new TimeSpan (int.Parse(timeOptions.Items[costOptions.SelectedIndex].Split(':')[0]),int.Parse(timeOptions.Items[costOptions.SelectedIndex].Split(':')[1]),0);

						duration = (int)ts.TotalSeconds;


					} 
				} else {
					Device.BeginInvokeOnMainThread (async () => {
						await Utility.PopupAlert ("Invalid Cost", "Please select a valid charge cost.", "OK", true).ContinueWith((t) => {
							costOptions.SelectedIndex = -1; 
						});
					});

					return;
				}
			} else {
				// With no limit ticked the charge has no limit and duration stays 0, unless
				// appPayOpts[0] is '0', in which case the user must choose a limit first.
				chgOption = "Just Charge";

				if (site.appPayOpts[0] == '0') {
					Device.BeginInvokeOnMainThread(async () => {
						await Utility.PopupAlert("No Option Selected", "Please select your charging options", "OK", true);
					});

					return;
				}
			}
			// duration holds kWh for "Limit Power", seconds for "Limit Time" and 0 for "Just
			// Charge".
			var popupConfirm = new PopupConfirmChargeNew(new EoSession(site, charger, chgOption, false, duration));
			await Navigation.PushPopupAsync(popupConfirm);
		}

		void GoBack_Clicked (object sender, EventArgs e)
		{
			// Cancel leaves this page by making a new site selection page the main page.
			Application.Current.MainPage = new FormSiteSelect();
		}
		#endregion

	}
}
