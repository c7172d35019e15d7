/*
 * Builds and runs a registration page. Entry text handlers copy fields into the static details.
 * The register button is enabled only while email and password are non-empty. Pressing it runs
 * checkInputs, which stops at the first failing rule and writes its message to the bound
 * statusText. It then requires App.acceptedTerms and then App.acceptedPP, pushing a popup that is
 * given this page when either is missing. Once both are set it calls EoRestController.register. On
 * success it stores the email, clears acceptedTerms and returns to a new FormSignIn.
 */
using Rg.Plugins.Popup.Extensions;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace elbeNia
{
    class FormSignUp : ContentPage
    {
        /// <summary>
        /// Static so the static handlers can write to it. Each constructor replaces it with empty
        /// details.
        /// </summary>
        public static UserDetails details;
        /// <summary>
        /// Replaced by each constructor and bound to the status label, like on the sign-in page.
        /// </summary>
        static StringBinder statusText;

        ActivityIndicator loadingIndicator;

        /// <summary>
        /// Static because the static enableButtonsCheck toggles register. Each new page replaces
        /// both buttons.
        /// </summary>
        private static ImageButton register;
        private static ImageButton returnButton;

        /// <summary>
        /// Lays out the controls, prefills the email, attaches handlers and then evaluates the
        /// register button once.
        /// </summary>
        public FormSignUp()
        {
            // Reset so every new registration page asks for the terms again before registering,
            // and starts from empty details, as its entries do.
            App.acceptedTerms = false;
            details = new UserDetails();

            statusText = new StringBinder();

            AbsoluteLayout formLayout = new AbsoluteLayout
            {
                BackgroundColor = Color.White,
                Padding = 2
            };

            // Add status text (if any)
            Label statusTextLabel = new Label
            {
                TextColor = Color.Black,
                FontSize = 16,
                FontFamily = App.ralewayLight,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                BindingContext = statusText
            };
            // With height 0.3 and y 0.81, the status area spans 0.81 × 0.7H ≈ 0.567H to 0.867H.
            // That places it below the loading indicator and just above the buttons.
            statusTextLabel.SetBinding(Label.TextProperty, "BoundString");
            AbsoluteLayout.SetLayoutBounds(statusTextLabel, new Rectangle(0.5, 0.81, 0.8, 0.3));
            AbsoluteLayout.SetLayoutFlags(statusTextLabel, AbsoluteLayoutFlags.All);
            formLayout.Children.Add(statusTextLabel);

            Entry firstNameEntry = new Entry
            {
                Placeholder = T.translate("First Name"),
                FontFamily = App.ralewayLight,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            // First and last name handlers do not re-evaluate the buttons, so only email and
            // password control whether register is enabled.
            firstNameEntry.TextChanged += FirstName_TextChanged;
            AbsoluteLayout.SetLayoutBounds(firstNameEntry, new Rectangle(0.5, 0.10, 0.9, 0.1));
            AbsoluteLayout.SetLayoutFlags(firstNameEntry, AbsoluteLayoutFlags.All);
            formLayout.Children.Add(firstNameEntry);

            Entry lastNameEntry = new Entry
            {
                Placeholder = T.translate("Last Name"),
                FontFamily = App.ralewayLight,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            lastNameEntry.TextChanged += LastName_TextChanged;
            AbsoluteLayout.SetLayoutBounds(lastNameEntry, new Rectangle(0.5, 0.2, 0.9, 0.1));
            AbsoluteLayout.SetLayoutFlags(lastNameEntry, AbsoluteLayoutFlags.All);
            formLayout.Children.Add(lastNameEntry);

            Entry emailEntry = new Entry
            {
                Placeholder = T.translate("Email"),
                FontFamily = App.ralewayLight,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            AbsoluteLayout.SetLayoutBounds(emailEntry, new Rectangle(0.5, 0.3, 0.9, 0.1));
            AbsoluteLayout.SetLayoutFlags(emailEntry, AbsoluteLayoutFlags.All);
            // Setting Text here fires no handler yet, since Username_TextChanged is attached
            // later, so the shown email is copied into details here.
            if (App.savedEmail != "")
            {
                emailEntry.Text = App.savedEmail;
                details.email = App.savedEmail;
            }
            formLayout.Children.Add(emailEntry);

            var passEntry = new Entry
            {
                Placeholder = T.translate("Password"),
                FontFamily = App.ralewayLight,
                IsPassword = true,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            AbsoluteLayout.SetLayoutBounds(passEntry, new Rectangle(0.5, 0.4, 0.9, 0.1));
            AbsoluteLayout.SetLayoutFlags(passEntry, AbsoluteLayoutFlags.All);
            formLayout.Children.Add(passEntry);

            var confirmPassEntry = new Entry
            {
                Placeholder = T.translate("Confirm Password"),
                FontFamily = App.ralewayLight,
                IsPassword = true,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            // The confirmation is only stored here and is compared with the password later, in
            // checkInputs.
            confirmPassEntry.TextChanged += ConfirmPassword_TextChanged;
            AbsoluteLayout.SetLayoutBounds(confirmPassEntry, new Rectangle(0.5, 0.5, 0.9, 0.1));
            AbsoluteLayout.SetLayoutFlags(confirmPassEntry, AbsoluteLayoutFlags.All);
            formLayout.Children.Add(confirmPassEntry);

            loadingIndicator = new ActivityIndicator();
            loadingIndicator.Color = new Color(0.36, 0.437, 0.835, 1);
            AbsoluteLayout.SetLayoutBounds(loadingIndicator, new Rectangle(0.5, 0.66, 0.15, 0.15));
            AbsoluteLayout.SetLayoutFlags(loadingIndicator, AbsoluteLayoutFlags.All);
            formLayout.Children.Add(loadingIndicator);

            // Same button geometry as the sign-in page, with Register on the right and Return on
            // the left.
            register = new ImageButton("button_frame.png", T.translate("Register"), new Rectangle(0.94, 0.9, 0.48, 0.14), formLayout);
            returnButton = new ImageButton("button_frame.png", T.translate("Return"), new Rectangle(0.06, 0.9, 0.48, 0.14), formLayout);

            // Handlers for email and password are attached after the prefill, so
            // enableButtonsCheck reads the prefilled email from the details.
            register.Clicked += Register_Clicked;
            emailEntry.TextChanged += Username_TextChanged;
            passEntry.TextChanged += Password_TextChanged;
            returnButton.Clicked += Return_Clicked;

            // The prefilled email alone still leaves register disabled, because the password is
            // empty at this point.
            enableButtonsCheck();            

            Utility.AddGradientBar(ref formLayout);

            this.Content = formLayout;
        }

        private static void enableButtonsCheck()
        {            
            updateRegister();
        }

        /// <summary>
        /// Enabled only when email and password are both non-null and non-empty. Names and
        /// confirmation are not considered here.
        /// </summary>
        private static void updateRegister()
        {
            if (details.email != null && details.email != "" &&
                details.password != null && details.password != "")
            {
                register.enable();
            }
            else
            {
                register.disable();
            }
        }

        /// <summary>
        /// A mutable struct in a static field, so the handlers update its fields in place.
        /// </summary>
        public struct UserDetails
        {
            public string firstName;
            public string lastName;
            public string email;
            public string password;
            public string confirmPassword;
        }

        static void FirstName_TextChanged(object sender, System.EventArgs e)
        {
            details.firstName = ((Entry)sender).Text;
        }
        static void LastName_TextChanged(object sender, System.EventArgs e)
        {
            details.lastName = ((Entry)sender).Text;
        }
        static void Username_TextChanged(object sender, System.EventArgs e)
        {
            details.email = ((Entry)sender).Text;
            enableButtonsCheck();
        }
        static void Password_TextChanged(object sender, System.EventArgs e)
        {
            details.password = ((Entry)sender).Text;
            enableButtonsCheck();
        }
        static void ConfirmPassword_TextChanged(object sender, System.EventArgs e)
        {
            details.confirmPassword = ((Entry)sender).Text;
        }

        /// <summary>
        /// Gives code holding this page a way to rerun the full register path, including validation
        /// and the terms checks, with throwaway sender and event arguments.
        /// </summary>
        public void CheckTandC()
        {
            Register_Clicked(new object(), new System.EventArgs());
        }

        /// <summary>
        /// Each rule below returns false at the first failure and sets its message. The order is
        /// connectivity, first name, last name, email, password strength, then the confirmation
        /// match.
        /// </summary>
        private bool checkInputs()
        {
            // Check internet connection
            if (!Utility.IsOnline())
            {
                statusText.BoundString = T.translate("No internet connection detected - an internet connection is required to register with this service");
                return false;
            }

            // Check first name 
            if (details.firstName == null || details.firstName == "")
            {
                statusText.BoundString = T.translate("Please enter your first name");
                return false;
            }
            
            // Check last name 
            if (details.lastName == null || details.lastName == "")
            {
                statusText.BoundString = T.translate("Please enter your last name");
                return false;
            }

            // Check email address 
            if (details.email == null || details.email.Length < 4 || !details.email.Contains("@"))
            {
                // Reached when the email is null, shorter than 4 characters or lacks "@". For
                // example, "a@b" fails on length and "a@bc" passes.
                statusText.BoundString = T.translate("Please enter a valid email address");
                return false;
            }
            
            // Check password
            if(details.password == null || details.password.Length < 8)
            {
                statusText.BoundString = T.translate("Password must be at least 8 characters long");
                return false;
            }
            // The length check has passed, so these patterns each need one ASCII character of the
            // class. "abcdefgh" fails the upper-case rule, and "Abcdefg1" passes all three.
            if (!Regex.IsMatch(details.password, "[a-z]"))
            {
                statusText.BoundString = T.translate("Password must contain at least one lower-case character");
                return false;
            }
            if (!Regex.IsMatch(details.password, "[A-Z]"))
            {
                statusText.BoundString = T.translate("Password must contain at least one upper-case character");
                return false;
            }
            if (!Regex.IsMatch(details.password, "[0-9]"))
            {
                statusText.BoundString = T.translate("Password must contain at least one number");
                return false;
            }

            // Check confirm password
            if (details.confirmPassword == null || details.password != details.confirmPassword)
            {
                // A null confirmation fails here even when the password itself is valid.
                statusText.BoundString = T.translate("Password and confirm password do not match");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs checkInputs first, so a popup appears only once every field is valid. Missing terms
        /// acceptance shows PopupTandC before privacy acceptance is checked. Only with both flags
        /// set does the account request go out.
        /// </summary>
        async void Register_Clicked(object sender, System.EventArgs e)
        {           
            if (checkInputs())
            {                               
                if (App.acceptedTerms)
                {
                    if (App.acceptedPP)
                    {            
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            loadingIndicator.IsRunning = true;
                        });

                        statusText.BoundString = T.translate("Creating Account...");

                        // ContinueWith runs off the UI thread, so page and status text changes are
                        // marshalled back with BeginInvokeOnMainThread.
                        await EoRestController.register(details.firstName, details.lastName, details.email, details.password, details.confirmPassword).ContinueWith(t =>
                        {
                            // The continuation runs off the UI thread, so each branch dispatches
                            // its UI change. Any result that is not SUCCESS, ERROR or a FAILED
                            // string leaves the "Creating Account..." text unchanged.
                            if (t.Result == "SUCCESS")
                            {
                                // The page switch waits until the alert's task completes, then
                                // stores the email for the sign-in page's prefill.
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    // Display an alert asking the driver to verify their email address                                            
                                    await Utility.PopupAlert("Registration Complete", "Please verify your email address and sign in.", "OK", true).ContinueWith(subT =>
                                    {
                                        Device.BeginInvokeOnMainThread(() =>
                                        {
                                            App.savedEmail = details.email;
                                            // Cleared so that a later registration asks for the
                                            // terms again, as the constructor does.
                                            App.acceptedTerms = false;
                                            Application.Current.MainPage = new FormSignIn();
                                        });
                                    });                                    
                                });                                                                   
                            }
                            else if (t.Result == "ERROR")
                            {
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    statusText.BoundString = T.translate("An unknown error occurred");
                                });
                            }
                            else if (t.Result.Contains("FAILED"))
                            {
                                // The text after the first '#' is shown. For example, "FAILED#Name
                                // taken" displays "Name taken". The dispatched lambda captures
                                // this local, not the task.
                                string message = t.Result.Split('#')[1];
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    statusText.BoundString = message;
                                });
                            }

                            // Queued for every result, so the indicator stops even while the
                            // success alert is still open.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                loadingIndicator.IsRunning = false;
                            });
                        });
                    }
                    else
                    {
                        // Terms are accepted but the privacy flag is not, so the privacy popup is
                        // pushed and given this page.
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            // Display PopupPP
                            var popupPP = new PopupPP(this);
                            await this.Navigation.PushPopupAsync(popupPP);
                        });
                    }
                }
                else
                {
                    // Display PopupTandC
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // The terms popup is given this page, which exposes CheckTandC for
                        // rerunning registration.
                        var popupTandC = new PopupTandC(this);
                        await this.Navigation.PushPopupAsync(popupTandC);
                    });
                }
            }
            else
            {
                // Validation failed. checkInputs has already written the reason, and only the
                // indicator needs stopping.
                Device.BeginInvokeOnMainThread(() =>
                {
                    loadingIndicator.IsRunning = false;
                });
            }
        }

        /// <summary>
        /// Goes back to a new sign-in page. It prefills from App.savedEmail, which returning does
        /// not change.
        /// </summary>
        static void Return_Clicked(object sender, System.EventArgs e)
        {
            Application.Current.MainPage = new FormSignIn();
        }
    }
}
