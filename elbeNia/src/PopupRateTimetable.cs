/*
 * Builds a fixed-content popup that shows a weekly table of peak times and closes when its Cancel
 * button is tapped. The constructor lays out a heading, the table from GetRateGrid and the button
 * inside a bordered frame, using proportional positioning throughout. Every row of the table shows
 * the same hard-coded 10:00 start and 15:00 end, and nothing is fetched or changed after
 * construction. The remaining overrides pass straight through to the base page, except that the
 * hardware back button is swallowed, so Cancel is the way out.
 */
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZXing.Net.Mobile.Forms;
using ZXing;

namespace elbeNia
{
	class PopupRateTimetable : PopupPage
	{
		/// <summary>
		/// Nesting is baseLayout (heading, table, button) inside a Frame that draws the border,
		/// inside an outer AbsoluteLayout that becomes the page Content.
		/// </summary>
		public PopupRateTimetable ()
		{
			var baseLayout = new AbsoluteLayout {
				Padding = 2
			};

			var mainLabel = new Label {
				Text = T.translate("Peak Times"),
				FontSize = 21,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center
			};
			// With AbsoluteLayoutFlags.All every value is a fraction of the parent, and x/y place
			// the child within the space left over; x 0.5 centres it, and an 80%-wide, 14%-tall
			// label at y 0.02 sits just below the top edge.
			AbsoluteLayout.SetLayoutBounds (mainLabel, new Rectangle (0.5, 0.02, 0.8, 0.14));
			AbsoluteLayout.SetLayoutFlags (mainLabel, AbsoluteLayoutFlags.All);
			baseLayout.Children.Add (mainLabel);

			var rateGrid = GetRateGrid ();
			// Centred horizontally, 86% wide and 70% tall; y 0.45 puts the table slightly above
			// the vertical middle so it clears the button below.
			AbsoluteLayout.SetLayoutBounds (rateGrid, new Rectangle (0.5, 0.45, 0.86, 0.7));
			AbsoluteLayout.SetLayoutFlags (rateGrid, AbsoluteLayoutFlags.All);
			baseLayout.Children.Add (rateGrid);

			// For the bottom-anchored button, a height of 0.15 and y 0.985 give a top edge at (1 -
			// 0.15) * 0.985 ≈ 0.837 of the layout height, so it hugs the bottom edge.
			var returnButton = new ImageButton ("button_frame.png", T.translate("Cancel"), new Rectangle (0.5, 0.985, 0.48, 0.15), baseLayout);
			returnButton.Clicked += ReturnButton_Clicked;

			AbsoluteLayout absoluteLayout = new AbsoluteLayout {
				Padding = 2
			};
			Frame borderFrame = new Frame {
				Content = baseLayout,
				Padding = 0
			};
			// The bordered frame takes 90% of the width and 84% of the height of the page,
			// centred, leaving a margin around the popup.
			AbsoluteLayout.SetLayoutBounds (borderFrame, new Rectangle (0.5, 0.5, 0.9, 0.84));
			AbsoluteLayout.SetLayoutFlags (borderFrame, AbsoluteLayoutFlags.All);
			absoluteLayout.Children.Add (borderFrame);
			this.Content = absoluteLayout;
			
		}

		/// <summary>
		/// An async void handler, so exceptions from the pop are not observed by the caller.
		/// </summary>
		async void ReturnButton_Clicked (object sender, EventArgs e)
		{
			// PopAllPopupAsync clears the whole popup stack with animation, not only this page, so
			// any popup beneath this one closes too.
			await Navigation.PopAllPopupAsync (true);
		}

		/// <summary>
		/// Builds a 9-row by 4-column grid: row 0 is the Start/End header and rows 1 to 8 hold one
		/// day type each. Each row has a name spanning columns 0 and 1, a start time in column 2
		/// and an end time in column 3.
		/// </summary>
		Grid GetRateGrid ()
		{
			var grid = new Grid ();

			// Nine equal star rows share the grid height evenly, so in the 70%-tall area each row
			// gets about 7.8% of the popup's inner height.
			grid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Star });
			grid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Star });
			grid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Star });
			grid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Star });
			grid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Star });
			grid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Star });
			grid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Star });
			grid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Star });
			grid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Star });

			// Four equal star columns; the day name uses two of them so longer names get half the
			// width.
			grid.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Star });
			grid.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Star });
			grid.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Star });
			grid.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Star });


			// Children.Add(view, left, right, top, bottom) uses exclusive right and bottom edges,
			// so (0, 2, 1, 2) places Monday in row 1 spanning columns 0 and 1.
			grid.Children.Add (new Label {
				Text = T.translate("Monday"),
				FontSize = 16,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center
			}, 0, 2, 1, 2);
			// (2, 3, 1, 2) is column 2 of row 1, under the Start header; the time is a literal,
			// not a computed value.
			grid.Children.Add (new Label {
				Text = "10:00",
				FontSize = 16,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			}, 2, 3, 1, 2);
			// Column 3, under the End header; every day row repeats the same 10:00 to 15:00 pair.
			grid.Children.Add (new Label {
				Text = "15:00",
				FontSize = 16,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			}, 3, 4, 1, 2);

			grid.Children.Add (new Label {
				Text = T.translate("Tuesday"),
				FontSize = 16,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center
			}, 0, 2, 2, 3);
			grid.Children.Add (new Label {
				Text = "10:00",
				FontSize = 16,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			}, 2, 3, 2, 3);
			grid.Children.Add (new Label {
				Text = "15:00",
				FontSize = 16,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			}, 3, 4, 2, 3);

			grid.Children.Add (new Label {
				Text = T.translate("Wednesday"),
				FontSize = 16,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center
			}, 0, 2, 3, 4);
			grid.Children.Add (new Label {
				Text = "10:00",
				FontSize = 16,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			}, 2, 3, 3, 4);
			grid.Children.Add (new Label {
				Text = "15:00",
				FontSize = 16,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			}, 3, 4, 3, 4);

			grid.Children.Add (new Label {
				Text = T.translate("Thursday"),
				FontSize = 16,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center
			}, 0, 2, 4, 5);
			grid.Children.Add (new Label {
				Text = "10:00",
				FontSize = 16,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			}, 2, 3, 4, 5);
			grid.Children.Add (new Label {
				Text = "15:00",
				FontSize = 16,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			}, 3, 4, 4, 5);

			grid.Children.Add (new Label {
				Text = T.translate("Friday"),
				FontSize = 16,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center
			}, 0, 2, 5, 6);
			grid.Children.Add (new Label {
				Text = "10:00",
				FontSize = 16,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			}, 2, 3, 5, 6);
			grid.Children.Add (new Label {
				Text = "15:00",
				FontSize = 16,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			}, 3, 4, 5, 6);

			grid.Children.Add (new Label {
				Text = T.translate("Saturday"),
				FontSize = 16,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center
			}, 0, 2, 6, 7);
			grid.Children.Add (new Label {
				Text = "10:00",
				FontSize = 16,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			}, 2, 3, 6, 7);
			grid.Children.Add (new Label {
				Text = "15:00",
				FontSize = 16,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			}, 3, 4, 6, 7);

			grid.Children.Add (new Label {
				Text = T.translate("Sunday"),
				FontSize = 16,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center
			}, 0, 2, 7, 8);
			grid.Children.Add (new Label {
				Text = "10:00",
				FontSize = 16,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			}, 2, 3, 7, 8);
			grid.Children.Add (new Label {
				Text = "15:00",
				FontSize = 16,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			}, 3, 4, 7, 8);

			// Row 8 is the last of the nine rows; adding another row type means adding a
			// RowDefinition as well, or the grid would create the row implicitly with an auto
			// height.
			grid.Children.Add (new Label {
				Text = T.translate("Bank Holiday"),
				FontSize = 16,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center
			}, 0, 2, 8, 9);
			grid.Children.Add (new Label {
				Text = "10:00",
				FontSize = 16,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			}, 2, 3, 8, 9);
			grid.Children.Add (new Label {
				Text = "15:00",
				FontSize = 16,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			}, 3, 4, 8, 9);

			// Header labels sit in row 0 only over the time columns; columns 0 and 1 of row 0 stay
			// empty above the day names.
			grid.Children.Add (new Label {
				Text = "Start",
				FontSize = 16,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			}, 2, 3, 0, 1);
			grid.Children.Add (new Label {
				Text = "End",
				FontSize = 16,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			}, 3, 4, 0, 1);
			return grid;
		}

		/// <summary>
		/// Both lifecycle overrides only call the base, adding no behaviour of their own.
		/// </summary>
		protected override void OnAppearing ()
		{
			base.OnAppearing ();
		}

		protected override void OnDisappearing ()
		{
			base.OnDisappearing ();
		}

		/// <summary>
		/// Declared virtual rather than override, so this is a new method on this class; it returns
		/// a task that fades the page content to half opacity.
		/// </summary>
		protected virtual Task OnAppearingAnimationEnd ()
		{
			return Content.FadeTo (0.5);
		}

		/// <summary>
		/// Returns a task that fades the content back to full opacity.
		/// </summary>
		protected virtual Task OnDisappearingAnimationBegin ()
		{
			return Content.FadeTo (1);
		}

		/// <summary>
		/// Returning true marks the back press as handled, so the hardware back button does not
		/// close the popup.
		/// </summary>
		protected override bool OnBackButtonPressed ()
		{
			return true;

		}

		/// <summary>
		/// Keeps the plugin's default behaviour for taps outside the frame.
		/// </summary>
		protected override bool OnBackgroundClicked ()
		{
			return base.OnBackgroundClicked ();
		}
	}
}
