/*
 * Image-based radio button that adds itself (showing the unchecked image) and a second checked
 * image at the same bounds to the given AbsoluteLayout, and keeps exactly one of the two visible.
 * A tap only raises Clicked while enabled. The checked state changes only when the caller calls
 * SetChecked.
 */
using System;
using Xamarin.Forms;

namespace elbeNia
{
	class RadioButton : Image
	{
		private string uncheckedImage { get; set; }
		private Image checkedImage { get; set; }
		private bool isChecked;
		private bool enabled;

		public RadioButton (bool startChecked, Rectangle bounds, AbsoluteLayout formLayout)
		{
			enabled = true;
			checkedImage = new Image();
			// AbsoluteLayoutFlags.All makes the bounds proportional to the layout.
			AbsoluteLayout.SetLayoutBounds (this, bounds);
			AbsoluteLayout.SetLayoutFlags (this, AbsoluteLayoutFlags.All);
		
			AbsoluteLayout.SetLayoutBounds (checkedImage, bounds);
			AbsoluteLayout.SetLayoutFlags (checkedImage, AbsoluteLayoutFlags.All);

			//Add to the layout
			formLayout.Children.Add(this);
			formLayout.Children.Add (checkedImage);


			this.Source = ImageSource.FromFile("uncheckedRB.png");
			checkedImage.Source = ImageSource.FromFile ("checkedRB.png");
			this.Aspect = Aspect.AspectFit;
			this.GestureRecognizers.Add (new TapGestureRecognizer (OnTap));

			SetChecked (startChecked);
		}

		public void Disable(){
			enabled = false;
			this.IsEnabled = false;
			this.IsVisible = false;
		}

		public void Enable(){
			enabled = true;
			this.IsEnabled = true;
			this.IsVisible = true;
		}

		void OnTap(View v, object obj){
			if (enabled) {
				OnClicked (new EventArgs ());
			}
		}

		public bool Checked(){
			return isChecked;
		}

		/// <summary>
		/// Ignored while disabled, so the checked state cannot change after Disable.
		/// </summary>
		public void SetChecked(bool newStatus){
			if (enabled) {
				isChecked = newStatus;

				if (newStatus) { //is on status
					this.IsVisible = false;
					this.checkedImage.IsVisible = true;
				} else {
					this.checkedImage.IsVisible = false;
					this.IsVisible = true;
				}
			}
		}

		public EventHandler Clicked;
		protected virtual void OnClicked(EventArgs e){
			if (Clicked != null) {
				Clicked (this, e);
			}
		}
	}
}
