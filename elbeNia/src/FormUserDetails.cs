/*
 * Builds the account page from App.userInfo at construction and fills the card area from
 * getPayMethods each time the page appears. Cards are listed in a Picker whose items follow the
 * order of the cards list, so SelectedIndex indexes straight into cards when Update reads the
 * chosen card's stid. Add and Update both go through Utility.openPaymentInput. Return goes back to
 * FormScanQR or FormSiteSelect depending on App.scanLast.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace elbeNia
{
    /// <summary>
    /// Account settings: the user's details and payment cards, adding or updating a card, and
    /// signing out.
    /// </summary>
    class FormUserDetails : ContentPage
    {
        AbsoluteLayout formLayout;
        StackLayout cardsLayout;
        Picker cardPicker;
        List<PayMethodShort> cards;
        ImageButton updateButton;

        public FormUserDetails()
        {
            formLayout = new AbsoluteLayout
            {
                BackgroundColor = Color.White,
                Padding = 2
            };

            StackLayout stack = new StackLayout
            {
                Padding = new Thickness(20, 10),
                Spacing = 10
            };
            stack.Children.Add(headingLabel("Account Details"));
            // App.userInfo must be set before this page is built; a null userInfo throws here.
            stack.Children.Add(detailLabel("First name", App.userInfo.firstName));
            stack.Children.Add(detailLabel("Last name", App.userInfo.lastName));
            stack.Children.Add(detailLabel("Email", App.userInfo.Email));
            stack.Children.Add(headingLabel("Payment Details"));
            cardsLayout = new StackLayout();
            stack.Children.Add(cardsLayout);
            AbsoluteLayout.SetLayoutBounds(stack, new Rectangle(0.5, 0.05, 1, 0.7));
            AbsoluteLayout.SetLayoutFlags(stack, AbsoluteLayoutFlags.All);
            formLayout.Children.Add(stack);

            ImageButton addButton = new ImageButton("button_frame.png", T.translate("Add New"), new Rectangle(0.06, 0.83, 0.48, 0.11), formLayout);
            addButton.Clicked += Add_Clicked;
            updateButton = new ImageButton("button_frame.png", T.translate("Update"), new Rectangle(0.94, 0.83, 0.48, 0.11), formLayout);
            updateButton.Clicked += Update_Clicked;
            // Enabled once there is a card to update.
            updateButton.disable();

            ImageButton returnButton = new ImageButton("button_frame.png", T.translate("Return"), new Rectangle(0.06, 0.985, 0.48, 0.11), formLayout);
            returnButton.Clicked += Return_Clicked;
            ImageButton signOutButton = new ImageButton("button_frame.png", T.translate("Sign Out"), new Rectangle(0.94, 0.985, 0.48, 0.11), formLayout);
            signOutButton.Clicked += SignOut_Clicked;

            Utility.AddGradientBar(ref formLayout);
            Content = Utility.fitStatus(formLayout);
        }

        static Label headingLabel(string text)
        {
            return new Label { Text = T.translate(text), TextColor = Color.Black, FontSize = 18, FontFamily = App.ralewayMedium };
        }

        static Label detailLabel(string title, string value)
        {
            // Only the title is translated; the value is appended after ": " exactly as given.
            return new Label { Text = T.translate(title) + ": " + value, TextColor = Color.Gray, FontSize = 16, FontFamily = App.ralewayLight };
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            cards = await EoRestController.getPayMethods();
            // A failed request and an empty list look the same to the user, and Update stays
            // disabled in both cases.
            if (cards == null || cards.Count == 0)
            {
                cardsLayout.Children.Add(new Label { Text = T.translate("No Registered Payment Method"), TextColor = Color.Gray, FontSize = 16, FontFamily = App.ralewayLight });
                return;
            }

            cardPicker = new Picker { Title = T.translate("Select Card: ") };
            foreach (PayMethodShort card in cards)
            {
                DateTime expire;
                // A parseable expiry is shortened with "MM/yy" to a two-digit month and year;
                // anything else is shown as the server sent it.
                string expiry = DateTime.TryParse(card.expire, out expire) ? expire.ToString("MM/yy") : card.expire;
                cardPicker.Items.Add(card.description + " - " + T.translate("Expiry") + " " + expiry);
            }
            // Preselecting the first card keeps SelectedIndex valid for Update, and getPayMethods
            // lists the primary card first.
            cardPicker.SelectedIndex = 0;
            cardsLayout.Children.Add(cardPicker);
            updateButton.enable();
        }

        async void Add_Clicked(object sender, EventArgs e)
        {
            await Utility.openPaymentInput(Navigation, 0, false, true);
        }

        async void Update_Clicked(object sender, EventArgs e)
        {
            // stid arrives as text and is parsed with int.Parse, which throws if it is not a whole
            // number.
            await Utility.openPaymentInput(Navigation, int.Parse(cards[cardPicker.SelectedIndex].stid), true, true);
        }

        void Return_Clicked(object sender, EventArgs e)
        {
            // FormSiteSelect clears scanLast when it is built, so after a visit there Return goes
            // back to it.
            if (App.scanLast)
                Application.Current.MainPage = new FormScanQR();
            else
                Application.Current.MainPage = new FormSiteSelect();
        }

        async void SignOut_Clicked(object sender, EventArgs e)
        {
            // Utility.logout runs only when the prompt returns true.
            if (await Utility.PopupYesNo("Sign Out", "Would you like to sign out?", "Yes", "No", true))
            {
                Utility.logout();
            }
        }
    }
}
