/*
 * Builds a popup that collects a billing address for the CardModel passed in. The constructor lays
 * out headings, three text entries and two image buttons on an AbsoluteLayout, wraps it in scroll
 * views inside a Frame, and centres that frame on a second AbsoluteLayout that becomes the page
 * content. Every element uses proportional bounds, so positions and sizes scale with the popup.
 * The Back button is the only one given a handler; it awaits CardInput.
 */
using System;
using System.Linq;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using System.Threading.Tasks;

namespace elbeNia
{
    class PopupBillingInput : PopupPage
    {
        /// <summary>
        /// The entries are fields, unlike the labels, which are locals, so methods other than the
        /// constructor can reach their Text.
        /// </summary>
        Entry addressLineOne, addressLineTwo, addressTown;

        /// <summary>
        /// Card model handed in by the caller. It is assigned once in the constructor before any
        /// layout is built.
        /// </summary>
        CardModel card;

        public PopupBillingInput(CardModel cardIn)
        {
            card = cardIn;

            AbsoluteLayout layoutAbs = new AbsoluteLayout
            {
                Padding = 2
            };

            Label billingHeading = new Label
            {
                Text = T.translate("Billing Address"),
                FontSize = 16,
                FontFamily = App.ralewayMedium,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            // With AbsoluteLayoutFlags.All every value is a fraction of the parent. For the first
            // address entry (.5, .08, .96, .1), width is 0.96W and height 0.1H. The left edge is
            // 0.5 × (W − 0.96W) = 0.02W, which centres it, and the top is 0.08 × (H − 0.1H) =
            // 0.072H.
            AbsoluteLayout.SetLayoutBounds(billingHeading, new Rectangle(.1, .002, .8, .1));
            AbsoluteLayout.SetLayoutFlags(billingHeading,
                AbsoluteLayoutFlags.All);
            layoutAbs.Children.Add(billingHeading);

            addressLineOne = new Entry
            {
                Placeholder = T.translate("Address line one"),
                FontSize = 16,
                FontFamily = App.ralewayLight,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            AbsoluteLayout.SetLayoutBounds(addressLineOne, new Rectangle(.5, .08, .96, .1));
            AbsoluteLayout.SetLayoutFlags(addressLineOne,
                AbsoluteLayoutFlags.All);
            layoutAbs.Children.Add(addressLineOne);

            addressLineTwo = new Entry
            {
                Placeholder = T.translate("Address line two"),
                FontSize = 16,
                FontFamily = App.ralewayLight,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            AbsoluteLayout.SetLayoutBounds(addressLineTwo, new Rectangle(.5, .16, .96, .1));
            AbsoluteLayout.SetLayoutFlags(addressLineTwo,
                AbsoluteLayoutFlags.All);
            layoutAbs.Children.Add(addressLineTwo);

            Label townHeading = new Label
            {
                Text = T.translate("Town"),
                FontSize = 16,
                FontFamily = App.ralewayMedium,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            AbsoluteLayout.SetLayoutBounds(townHeading, new Rectangle(.1, .24, .8, .1));
            AbsoluteLayout.SetLayoutFlags(townHeading,
                AbsoluteLayoutFlags.All);
            layoutAbs.Children.Add(townHeading);

            addressTown = new Entry
            {
                Placeholder = T.translate("Town"),
                FontSize = 16,
                FontFamily = App.ralewayLight,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            // Shares the y value .24 with the Town heading, so both sit in one row. Its left edge
            // works out to 0.8 × (1 − 0.8)W = 0.16W.
            AbsoluteLayout.SetLayoutBounds(addressTown, new Rectangle(.8, .24, .8, .1));
            AbsoluteLayout.SetLayoutFlags(addressTown,
                AbsoluteLayoutFlags.All);
            layoutAbs.Children.Add(addressTown);

            // Both buttons are 0.48W wide and receive the layout and bounds as constructor
            // arguments, unlike the entries, which are added here. Back's left edge is 0.05 ×
            // 0.52W = 0.026W, and Confirm's is 0.95 × 0.52W = 0.494W.
            ImageButton cancelButton = new ImageButton("button_frame.png", T.translate("Back"), new Rectangle(.05, .61, .48, .12), layoutAbs);
            cancelButton.Clicked += ReturnButton_Clicked;

            ImageButton confirmButton = new ImageButton("button_frame.png", T.translate("Confirm"), new Rectangle(.95, .61, .48, .12), layoutAbs);


            AbsoluteLayout layoutAbs2 = new AbsoluteLayout
            {
                Padding = 2
            };

            ScrollView layoutScroll = new ScrollView
            {
                Content = layoutAbs
            };
            Frame frame = new Frame
            {
                Content = new ScrollView
                {
                    Content = layoutScroll
                },
                Padding = 0
            };

            // The frame is centred and takes 90% of the page width and 56% of its height; the form
            // inside it scrolls within that area.
            AbsoluteLayout.SetLayoutBounds(frame, new Rectangle(.5, .5, .9, .56));
            AbsoluteLayout.SetLayoutFlags(frame,
            AbsoluteLayoutFlags.All);
            layoutAbs2.Children.Add(frame);


            Content = layoutAbs2;
        }

        private async Task CardInput()
        {
        }

        
        /// <summary>
        /// Because this is an async void event handler, an exception thrown by CardInput surfaces
        /// on the caller's synchronization context instead of being returned to the button.
        /// </summary>
        private async void ReturnButton_Clicked(object sender, EventArgs e)
        {
            await CardInput();
        }
        
    }
}
