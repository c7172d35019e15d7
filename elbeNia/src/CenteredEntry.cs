/*
 * An Entry subclass that adds no members or behaviour.
 */
using Xamarin.Forms;

namespace elbeNia
{
	class CenteredEntry : Entry
	{
		public CenteredEntry()
		{
		}
	}
}
