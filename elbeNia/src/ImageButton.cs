using Xamarin.Forms;

namespace elbeNia
{
    /// <summary>
    /// Button drawn with an image and a text, placed by its constructor into the given layout at
    /// proportional bounds, like CheckBox. Taps are ignored while it is disabled.
    /// </summary>
    class ImageButton : Button
    {
        public ImageButton(string image, string text, Rectangle bounds, AbsoluteLayout layout)
        {
            ImageSource = image;
            Text = text;
            AbsoluteLayout.SetLayoutBounds(this, bounds);
            AbsoluteLayout.SetLayoutFlags(this, AbsoluteLayoutFlags.All);
            layout.Children.Add(this);
        }

        public void enable()
        {
            IsEnabled = true;
        }

        public void disable()
        {
            IsEnabled = false;
        }

        public void hide()
        {
            IsVisible = false;
        }

        public void show()
        {
            IsVisible = true;
        }

        public void updateText(string text)
        {
            Text = text;
        }
    }
}
