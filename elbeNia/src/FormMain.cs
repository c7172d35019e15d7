/*
 * A Xamarin.Forms tabbed page; its empty constructor adds no child pages.
 */
using Xamarin.Forms;

namespace elbeNia
{
    class FormMain : TabbedPage
    {
        public FormMain()
        {
        }
    }
}
