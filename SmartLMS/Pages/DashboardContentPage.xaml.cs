/*
 * Acts as a dashboard shell: a PlaceHolder view holds the current section, and five labels act as
 * a tab strip. Each tap handler either builds a page and moves its Content into PlaceHolder, or
 * pushes a page onto the navigation stack. It then marks one label bold in #2980B9 and sets the
 * other four to normal black. Every handler rewrites all five labels, so the highlight does not
 * depend on which label was highlighted before.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SmartLMS.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardContentPage : ContentPage
    {
        public DashboardContentPage()
        {
            InitializeComponent();
            // Hides the navigation bar for this page when it is hosted in a NavigationPage.
            NavigationPage.SetHasNavigationBar(this, false);
            // Only the page's Content view is reused inside this page. The HomePage itself is
            // never navigated to.
            HomePage homePage = new HomePage();
            PlaceHolder.Content = homePage.Content;

            // Sets the starting selection: lblHome is highlighted and the other labels are black.
            // Only colours are set for the other labels, so their FontAttributes keep whatever the
            // XAML gives them.
            lblHome.FontAttributes = FontAttributes.Bold;
            lblHome.TextColor = Color.FromHex("#2980B9");

            lblTimecard.TextColor = Color.FromHex("#000000");
            lblLeave.TextColor = Color.FromHex("#000000");
            lblRegularize.TextColor = Color.FromHex("#000000");
            lblSettings.TextColor = Color.FromHex("#000000");
        }

        /// <summary>
        /// Shows the home content again. A new HomePage is built on every tap, so nothing entered
        /// in an earlier instance of its view is carried over.
        /// </summary>
        private void TapGestureRecognizer_Tapped_4(object sender, EventArgs e)
        {
            HomePage homePage = new HomePage();
            PlaceHolder.Content = homePage.Content;

            // The bold state is set first and the colours after, and both cover all five labels. A
            // label added to the strip would need lines in every handler.
            lblHome.FontAttributes = FontAttributes.Bold;
            lblTimecard.FontAttributes = FontAttributes.None;
            lblLeave.FontAttributes = FontAttributes.None;
            lblRegularize.FontAttributes = FontAttributes.None;
            lblSettings.FontAttributes = FontAttributes.None;

            lblHome.TextColor = Color.FromHex("#2980B9");
            lblTimecard.TextColor = Color.FromHex("#000000");
            lblLeave.TextColor = Color.FromHex("#000000");
            lblRegularize.TextColor = Color.FromHex("#000000");
            lblSettings.TextColor = Color.FromHex("#000000");
        }



        /// <summary>
        /// Swaps PlaceHolder to a fresh TimeCardPage's content and highlights lblTimecard, using
        /// the same pattern as the home handler.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            TimeCardPage timeCardPage = new TimeCardPage();
            PlaceHolder.Content = timeCardPage.Content;

            lblHome.FontAttributes = FontAttributes.None;
            lblTimecard.FontAttributes = FontAttributes.Bold;
            lblLeave.FontAttributes = FontAttributes.None;
            lblRegularize.FontAttributes = FontAttributes.None;
            lblSettings.FontAttributes = FontAttributes.None;

            lblHome.TextColor = Color.FromHex("#000000");
            lblTimecard.TextColor = Color.FromHex("#2980B9");
            lblLeave.TextColor = Color.FromHex("#000000");
            lblRegularize.TextColor = Color.FromHex("#000000");
            lblSettings.TextColor = Color.FromHex("#000000");
        }

        /// <summary>
        /// Instead of swapping PlaceHolder, this handler pushes DashboardPage onto the navigation
        /// stack. The label styling runs only after PushAsync completes, so lblLeave is highlighted
        /// while the pushed page is on top.
        /// </summary>
        private async void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new DashboardPage());

            lblHome.FontAttributes = FontAttributes.None;
            lblTimecard.FontAttributes = FontAttributes.None;
            lblLeave.FontAttributes = FontAttributes.Bold;
            lblRegularize.FontAttributes = FontAttributes.None;
            lblSettings.FontAttributes = FontAttributes.None;

            lblHome.TextColor = Color.FromHex("#000000");
            lblTimecard.TextColor = Color.FromHex("#000000");
            lblLeave.TextColor = Color.FromHex("#2980B9");
            lblRegularize.TextColor = Color.FromHex("#000000");
            lblSettings.TextColor = Color.FromHex("#000000");
        }

        private void TapGestureRecognizer_Tapped_2(object sender, EventArgs e)
        {
            // Reuses a new RegularizePage's content in PlaceHolder, the same way the home and time
            // card handlers do.
            RegularizePage regularizePage = new RegularizePage();
            PlaceHolder.Content = regularizePage.Content;

            lblHome.FontAttributes = FontAttributes.None;
            lblTimecard.FontAttributes = FontAttributes.None;
            lblLeave.FontAttributes = FontAttributes.None;
            lblRegularize.FontAttributes = FontAttributes.Bold;
            lblSettings.FontAttributes = FontAttributes.None;

            lblHome.TextColor = Color.FromHex("#000000");
            lblTimecard.TextColor = Color.FromHex("#000000");
            lblLeave.TextColor = Color.FromHex("#000000");
            lblRegularize.TextColor = Color.FromHex("#2980B9");
            lblSettings.TextColor = Color.FromHex("#000000");
        }

        /// <summary>
        /// Pushes SettingsPage the same way the lblLeave handler pushes DashboardPage, then
        /// highlights lblSettings once the push has completed.
        /// </summary>
        private async void TapGestureRecognizer_Tapped_3(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new SettingsPage()); 

            lblHome.FontAttributes = FontAttributes.None;
            lblTimecard.FontAttributes = FontAttributes.None;
            lblLeave.FontAttributes = FontAttributes.None;
            lblRegularize.FontAttributes = FontAttributes.None;
            lblSettings.FontAttributes = FontAttributes.Bold;

            lblHome.TextColor = Color.FromHex("#000000");
            lblTimecard.TextColor = Color.FromHex("#000000");
            lblLeave.TextColor = Color.FromHex("#000000");
            lblRegularize.TextColor = Color.FromHex("#000000");
            lblSettings.TextColor = Color.FromHex("#2980B9");
        }
    }
}
