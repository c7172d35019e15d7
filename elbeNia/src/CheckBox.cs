/*
 * Draws a checkbox as two images stacked at the same bounds in an AbsoluteLayout, this image for
 * unchecked and a second one for checked, with only one visible at a time. A tap on either image
 * flips the state through SetChecked before raising Clicked, so handlers already see the new
 * value.
 */
using System;
using Xamarin.Forms;

namespace elbeNia
{
    class CheckBox : Image
    {
        public EventHandler Clicked;
        string uncheckedImage { get; set; }
        Image checkedImage { get; set; }
        bool isChecked;

        public CheckBox(bool startChecked, Rectangle bounds, AbsoluteLayout formLayout)
        {
            checkedImage = new Image();
            // AbsoluteLayoutFlags.All makes the bounds proportional, so (0.5, 0.5, 0.1, 0.1) is a
            // tenth of the layout's size, centred in it.
            AbsoluteLayout.SetLayoutBounds(this, bounds);
            AbsoluteLayout.SetLayoutFlags(this, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(checkedImage, bounds);
            AbsoluteLayout.SetLayoutFlags(checkedImage, AbsoluteLayoutFlags.All);
            formLayout.Children.Add(this);
            formLayout.Children.Add(checkedImage);
            Source = ImageSource.FromFile("uncheckedCB.png");
            checkedImage.Source = ImageSource.FromFile("checkedCB.png");
            Aspect = Aspect.AspectFit;
            GestureRecognizers.Add(new TapGestureRecognizer(OnTap));
            checkedImage.GestureRecognizers.Add(new TapGestureRecognizer(OnTap));
            // Called last so that exactly one of the two images starts visible, matching
            // startChecked.
            SetChecked(startChecked);
        }

        void OnTap(View v, object obj)
        {
            SetChecked(!isChecked);
            OnClicked(new EventArgs());
        }

        public void Disable()
        {
            // Hides and disables both images but leaves isChecked as it was.
            IsEnabled = false;
            IsVisible = false;
            checkedImage.IsEnabled = false;
            checkedImage.IsVisible = false;
        }

        public bool Checked()
        {
            return isChecked;
        }

        public void SetChecked(bool newStatus)
        {
            isChecked = newStatus;
            if (newStatus)
            {
                IsVisible = false;
                checkedImage.IsVisible = true;
            }
            else
            {
                checkedImage.IsVisible = false;
                IsVisible = true;
            }
        }

        protected virtual void OnClicked(EventArgs e)
        {
            if (Clicked != null)
                Clicked(this, e);
        }

    }
}
