/*
 * Builds and runs a sign-in page. The page is laid out proportionally with an email entry, a
 * password entry, register and sign-in buttons, reset-password and resend-verification links, a
 * bound status label and an activity indicator. Typing copies the text into the static credentials
 * and rechecks whether sign-in is enabled. Sign-in sends the credentials to EoRestController. On
 * success it loads user info, runs the pay-method and region calls, then replaces the app's main
 * page according to the session check. Failures write a message to statusText, and an unverified
 * account reveals the resend link. Both links act on the typed email after a yes/no popup.
 */
using Xamarin.Forms;

namespace elbeNia
{
    class FormSignIn : ContentPage
    {
        AbsoluteLayout formLayout;
        ActivityIndicator loadingIndicator;
        /// <summary>
        /// Static, so whatever was typed outlives this page instance and is read by any later
        /// FormSignIn. The default struct value holds a null username and a null password until an
        /// entry changes them.
        /// </summary>
        public static Credentials credentials;
        /// <summary>
        /// Static and replaced by each constructor, so any handler writing a status always reaches
        /// the binder of the newest page's label.
        /// </summary>
        static StringBinder statusText;
        Label forgotPass;
        Label resendVerification;

        /// <summary>
        /// Static because the static text handlers enable and disable these buttons. Each
        /// construction replaces them with the new page's buttons.
        /// </summary>
        private static ImageButton signUp;
        private static ImageButton signIn;

        public FormSignIn()
        {
            statusText = new StringBinder();

            formLayout = new AbsoluteLayout
            {
                BackgroundColor = Color.White,
                Padding = 2
            };

            // Add logo
            Image logo = new Image
            {
                Source = "logo.png"
            };
            // With AbsoluteLayoutFlags.All every value is proportional. Width and height are
            // fractions of the layout, and x and y place the child within the leftover space. Here
            // the logo is 0.3W by 0.2H, centred horizontally, with its top at 0.04 × 0.8H =
            // 0.032H.
            AbsoluteLayout.SetLayoutBounds(logo, new Rectangle(0.5, 0.04, 0.3, 0.2));
            AbsoluteLayout.SetLayoutFlags(logo, AbsoluteLayoutFlags.All);
            formLayout.Children.Add(logo);

            // If building the configured entry below throws, the catch swallows it and this plain
            // Entry is the one laid out.
            Entry userEntry = new Entry();

            try
            {
                userEntry = new Entry
                {
                    Placeholder = T.translate("Driver Email"),
                    FontFamily = App.ralewayLight,
                    Keyboard = Keyboard.Email,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };
                // The handler is attached before the prefill. Setting the saved email therefore
                // runs Username_TextChanged and copies it into credentials.username.
                userEntry.TextChanged += Username_TextChanged;

                // App.savedEmail is set by FormSignUp after a successful registration and by
                // SignUp_Clicked.
                if (App.savedEmail != "")
                {
                    userEntry.Text = App.savedEmail;
                }

            }
            catch (System.Exception)
            {                
            }                

            // Driver email input
            if (Device.OS == TargetPlatform.iOS)
            {
                AbsoluteLayout.SetLayoutBounds(userEntry, new Rectangle(0.5, 0.275, 0.86, 0.08));
                AbsoluteLayout.SetLayoutFlags(userEntry, AbsoluteLayoutFlags.All);
                formLayout.Children.Add(userEntry);
            }
            else
            {
                // Outside iOS the entry is wrapped in a zero-padding Frame. The frame, not the
                // entry, receives the bounds and joins the layout. The iOS branch gives the bare
                // entry the same rectangle.
                var userEntryFrame = new Frame
                {
                    Content = userEntry,
                    Padding = 0
                };
                AbsoluteLayout.SetLayoutBounds(userEntryFrame, new Rectangle(0.5, 0.275, 0.86, 0.08));
                AbsoluteLayout.SetLayoutFlags(userEntryFrame, AbsoluteLayoutFlags.All);
                formLayout.Children.Add(userEntryFrame);
            }

            // Driver password input
            var passEntry = new Entry
            {
                Placeholder = T.translate("Password"),
                FontFamily = App.ralewayLight,
                IsPassword = true,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            // The password field follows the email field's platform split exactly, one row lower
            // at y 0.395.
            passEntry.TextChanged += Password_TextChanged;
            if (Device.OS == TargetPlatform.iOS)
            {
                AbsoluteLayout.SetLayoutBounds(passEntry, new Rectangle(0.5, 0.395, 0.86, 0.08));
                AbsoluteLayout.SetLayoutFlags(passEntry, AbsoluteLayoutFlags.All);
                formLayout.Children.Add(passEntry);
            }
            else
            {
                var passEntryFrame = new Frame
                {
                    Content = passEntry,
                    Padding = 0
                };
                AbsoluteLayout.SetLayoutBounds(passEntryFrame, new Rectangle(0.5, 0.395, 0.86, 0.08));
                AbsoluteLayout.SetLayoutFlags(passEntryFrame, AbsoluteLayoutFlags.All);
                formLayout.Children.Add(passEntryFrame);
            }

            // Add buttons            
            signUp = new ImageButton("button_frame.png", T.translate("Register"), new Rectangle(0.94, 0.9, 0.48, 0.14), formLayout);
            signUp.Clicked += SignUp_Clicked;

            signIn = new ImageButton("button_frame.png", T.translate("Sign In"), new Rectangle(0.06, 0.9, 0.48, 0.14), formLayout);
            signIn.Clicked += SignIn_Clicked;            

            // Runs once both buttons exist, so sign-in starts enabled only when credentials,
            // possibly left by an earlier page instance, already hold a non-empty username and
            // password.
            enableButtonsCheck();

            forgotPass = new Label
            {
                TextColor = new Color(0.4, 0.44, 1, 1),
                Text = T.translate("Reset Password"),
                FontSize = 16,
                FontFamily = App.ralewayLight,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };

            // Add Reset Password 
            AbsoluteLayout.SetLayoutBounds(forgotPass, new Rectangle(0.5, 0.985, 0.8, 0.1));
            // With height 0.1 and y 0.985, the link's top is 0.985 × 0.9H ≈ 0.887H, which puts it
            // just under the buttons.
            AbsoluteLayout.SetLayoutFlags(forgotPass, AbsoluteLayoutFlags.All);
            formLayout.Children.Add(forgotPass);
            // A Label has no click event, so a tap gesture runs the reset flow.
            forgotPass.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => { ForgotPass_Clicked(); })
            });

            resendVerification = new Label
            {
                TextColor = new Color(0.4, 0.44, 1, 1),
                Text = T.translate("Tap here to resend your verification email."),
                FontSize = 16,
                FontFamily = App.ralewayLight,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };

            // Add Resend Verification Email 
            AbsoluteLayout.SetLayoutBounds(resendVerification, new Rectangle(0.5, 0.7, 0.9, 0.1));
            AbsoluteLayout.SetLayoutFlags(resendVerification, AbsoluteLayoutFlags.All);
            formLayout.Children.Add(resendVerification);
            // Stays hidden until a sign-in attempt returns UNVERIFIED.
            resendVerification.IsVisible = false;
            resendVerification.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => { ResendVerification_Clicked(); })
            });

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
            // The label's Text is bound to statusText.BoundString. This is why every handler
            // writes messages to that property rather than to the label.
            statusTextLabel.SetBinding(Label.TextProperty, "BoundString");
            AbsoluteLayout.SetLayoutBounds(statusTextLabel, new Rectangle(0.5, 0.5, 0.9, 0.16));
            AbsoluteLayout.SetLayoutFlags(statusTextLabel, AbsoluteLayoutFlags.All);
            formLayout.Children.Add(statusTextLabel);

            loadingIndicator = new ActivityIndicator();
            loadingIndicator.Color = new Color(0.36, 0.437, 0.835, 1);
            AbsoluteLayout.SetLayoutBounds(loadingIndicator, new Rectangle(0.5, 0.6, 0.15, 0.15));
            AbsoluteLayout.SetLayoutFlags(loadingIndicator, AbsoluteLayoutFlags.All);
            formLayout.Children.Add(loadingIndicator);

            // Passed by ref, so the page content is whatever formLayout holds after the call.
            Utility.AddGradientBar(ref formLayout);

            this.Content = formLayout;

            T.TestTranslation();
        }

        /// <summary>
        /// Register is always enabled; only sign-in depends on the credentials.
        /// </summary>
        private static void enableButtonsCheck()
        {
            signUp.enable();
            updateSignIn();
        }

        /// <summary>
        /// Sign-in is enabled only when username and password are both non-null and non-empty. For
        /// example, "a@b" with an empty password keeps it disabled.
        /// </summary>
        private static void updateSignIn() {
            if (credentials.username != null && credentials.username != "" &&
                credentials.password != null && credentials.password != "")
            {
                signIn.enable();
            }
            else
            {
                signIn.disable();
            }
        }

        /// <summary>
        /// A mutable struct held in a static field. Assignments such as credentials.username change
        /// the stored value in place.
        /// </summary>
        public struct Credentials
        {
            public string username;
            public string password;
        }
        
        /// <summary>
        /// Each keystroke overwrites the stored text and re-evaluates the buttons.
        /// </summary>
        static void Username_TextChanged(object sender, System.EventArgs e)
        {            
            credentials.username = ((Entry)sender).Text;
            enableButtonsCheck();
        }

        static void Password_TextChanged(object sender, System.EventArgs e)
        {
            credentials.password = ((Entry)sender).Text;
            enableButtonsCheck();
        }

        /// <summary>
        /// Starts the indicator, hides the resend link and shows a progress message. It then
        /// branches on the token result. Every path that ends on this page stops the indicator.
        /// Success with an accepted host leaves the page entirely.
        /// </summary>
        private async void SignIn_Clicked(object sender, System.EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                loadingIndicator.IsRunning = true;
            });

            resendVerification.IsVisible = false;

            statusText.BoundString = T.translate("Signing in...");
            // The result is compared against the strings "SUCCESS", "UNVERIFIED" and "ERROR". Any
            // other value is treated as a credential failure.
            string result = await EoRestController.tokenRequest(credentials.username, credentials.password);

            if (result == "SUCCESS")
            {
                // Get user info
                App.userInfo = await EoRestController.getUserInfo();

                // Accounts whose userInfo.host equals this literal value are refused. The page
                // stays put and shows a status message.
                if (App.userInfo.host != "1028")
                {
                    // Clearing the shared credentials means a later FormSignIn starts with sign-in
                    // disabled.
                    credentials.username = "";
                    credentials.password = "";                                        

                    // These calls run in sequence before the session check, so the pay-method
                    // check and the region update finish before the page changes.
                    await Utility.CheckUserPayMethods(this.Navigation); // Check pay methods
                    await EoRestController.updateRegion(Utility.GetLanguageCode()); // Update region
                    EoSession mySesh = await EoRestController.mySession(); // Check for active sessions                

                    // A null session or a "SESSION404" type opens the QR scanning page. Any other
                    // session is handed to the active-charging page.
                    if (mySesh == null || mySesh.type == "SESSION404") // No active session                
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            loadingIndicator.IsRunning = false;
                            // Replacing MainPage discards the sign-in page rather than pushing
                            // onto its navigation stack.
                            Application.Current.MainPage = new FormScanQR();
                            Utility.initialCheckPayMethod(false);
                            Utility.pushRegister();
                        });
                    }
                    else // Active session        
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            loadingIndicator.IsRunning = false;
                            Application.Current.MainPage = new FormActiveCharging(mySesh);
                        });
                    }
                }
                else
                {
                    statusText.BoundString = "This is not a valid Voltaro user account";
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        loadingIndicator.IsRunning = false;
                    });
                }       
            }
            else
            {
                // The link is hidden again so that only the UNVERIFIED branch below can show it.
                resendVerification.IsVisible = false;

                if (result == "UNVERIFIED")
                {
                    resendVerification.IsVisible = true;
                    statusText.BoundString = T.translate("Error signing in - please verify your email");
                }
                else if (result == "ERROR")
                {
                    statusText.BoundString = T.translate("Error signing in - unable to reach login server");
                }
                else
                {
                    // Only a null username counts as missing. A field that was typed in and then
                    // cleared holds "" and gets the unknown-combination message.
                    if(credentials.username != null)
                    {
                        statusText.BoundString = T.translate("Error signing in - unknown username and password combination");
                    }
                    else
                    {
                        statusText.BoundString = T.translate("Error signing in - please enter your username and password");
                    }
                }

                Device.BeginInvokeOnMainThread(() =>
                {
                    loadingIndicator.IsRunning = false;
                });
            }            
        }

        /// <summary>
        /// Requires a username containing "@". After a popup it asks EoRestController to resend the
        /// confirmation and reports the outcome. The whole flow runs on the main thread.
        /// </summary>
        void ResendVerification_Clicked()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (credentials.username == null || credentials.username == "" || !credentials.username.Contains("@"))
                {
                    await Utility.PopupAlert("Invalid Username", "Please enter the email address associated with your account.", "Ok", true);
                }
                else
                {
                    // The request is sent only when PopupYesNo returns false. The button texts are
                    // passed as No then Yes.
                    if (!await Utility.PopupYesNo(T.translate("Resend Verification Email"), string.Format(T.translate("Would you like to request a new verification email to the address {0}?"), credentials.username), T.translate("No"), T.translate("Yes"), false))
                    {                        
                        bool result = await EoRestController.resendConfirmation(credentials.username);

                        if (result)
                        {
                            await Utility.PopupAlert(T.translate("Resend Verification Email"), string.Format(T.translate("A new verification code has been sent to {0}."), credentials.username), T.translate("Ok"), false);
                        }
                        else
                        {
                            await Utility.PopupAlert("Resend Verification Email", "Unable to resend verification email. Are you connected to the internet?", "Ok", true);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Same validation and popup pattern as the resend flow, but calls forgotPass for the typed
        /// email.
        /// </summary>
        void ForgotPass_Clicked()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (credentials.username == null || credentials.username == "" || !credentials.username.Contains("@"))
                {
                    await Utility.PopupAlert("Invalid Username", "Please enter the email address associated with your account before resetting your password.", "Ok", true);
                }
                else
                {
                    if (!await Utility.PopupYesNo(T.translate("Reset Password"), string.Format(T.translate("Would you like to request a password reset email to the address {0}?"), credentials.username), T.translate("No"), T.translate("Yes"), false))
                    {

                        bool result = await EoRestController.forgotPass(credentials.username);

                        if (result)
                        {
                            await Utility.PopupAlert(T.translate("Password Reset"), string.Format(T.translate("An email has been sent to {0} containing instructions on how to reset your password."), credentials.username), T.translate("Ok"), false);
                        }
                        else
                        {
                            await Utility.PopupAlert("Password Reset", "Unable to reset password at this time. Are you connected to the internet?", "Ok", true);
                        }
                    }
                }
            });
        }
        
        /// <summary>
        /// The typed username replaces App.savedEmail only when a saved email already exists.
        /// FormSignUp then prefills its email entry from App.savedEmail.
        /// </summary>
        static void SignUp_Clicked(object sender, System.EventArgs e)
        {
            if (App.savedEmail != "")
            {
                App.savedEmail = credentials.username;
            }

            Application.Current.MainPage = new FormSignUp();
        }
    }
}
