/*
 * Shows the leave requests waiting for the signed-in employee's recommendation and lets them
 * approve or reject each one. The constructor sets shared preference values and starts an async
 * load. That load fetches the pending list, rewrites its dates for display and binds it to the
 * list view, with a busy overlay shown meanwhile. Tapping a row opens an action sheet: approving
 * sends the decision at once, while rejecting opens a reason overlay and keeps the entry and
 * employee ids in two properties until the reason is submitted or cancelled. Each decision that
 * returns a result reloads the list.
 */
using Newtonsoft.Json.Linq;
using SmartLMS.Helper;
using SmartMISDAL.jsonobjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SmartLMS.Pages.Unit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecommendLeaveApprovalTable : ContentPage
    {
        /// <summary>
        /// Holds session values read throughout the page, such as the employee id, user id and user
        /// type.
        /// </summary>
        SharedPreferenceHelperClass sharedPref = new SharedPreferenceHelperClass();
        AppComLogic apl = new AppComLogic();

        /// <summary>
        /// Set when Reject is chosen and read by the reason submit handler, since the tapped item
        /// is no longer at hand once the overlay is open.
        /// </summary>
        public string RejectReason_LeaveEntryId { get; set; }
        public string RejectReason_empid { get; set; }

        public RecommendLeaveApprovalTable()
        {
            InitializeComponent();

            sharedPref.gvRefresh = "0";
            sharedPref.ModuleName = "RA1";

            // Admin users see an alert, but loading still goes ahead below.
            if (sharedPref.USERTYPE == "SUPERADMIN" || sharedPref.USERTYPE == "ADMIN")
            {
                DisplayError("This form is for Recommend purpose only", true);
            }
            InitializeControlsForRecommendLeaveApproval();
        }
        /// <summary>
        /// Called from the constructor and again after each decision, so the list shows what the
        /// server still returns as pending.
        /// </summary>
        private async void InitializeControlsForRecommendLeaveApproval()
        {
            StartProgressDialog("Please wait", true);

            if (await GetRA1PendingLeaveApproval())
            {
                StartProgressDialog("Please wait", false);
            }
            else
            {
                StartProgressDialog("Please wait", false);
            }
        }
        #region GetData
        /// <summary>
        /// Returns true only when the server gives back at least one item; otherwise it hides the
        /// list and sets the header to say nothing is left.
        /// </summary>
        private async Task<bool> GetRA1PendingLeaveApproval()
        {
            List<objGetEmployeeReturn> listRA1PendingLeaveApproval = await apl.GetRA1PendingLeaveApproval(sharedPref.EMPID);

            if (listRA1PendingLeaveApproval != null && listRA1PendingLeaveApproval.Count() > 0)
            {
                // Dates are rewritten before binding so the list shows them as day, short month
                // name and year.
                GenerateRA1PendingLeaveApproval(listRA1PendingLeaveApproval);
                HeaderLabel.Text = "Select to Approve/Reject Leave";
                listviewRecommendApprovalList.ItemsSource = listRA1PendingLeaveApproval;
                listviewRecommendApprovalList.IsVisible = true;
                StackLayout_ListviewRecommendApprovalList.IsVisible = true;
                // Sizes the list to fit every row without scrolling of its own: four items at a
                // row height of 60 give a height of 240.
                listviewRecommendApprovalList.HeightRequest = listRA1PendingLeaveApproval.Count() * listviewRecommendApprovalList.RowHeight;
                return true;
            }
            else
            {
                HeaderLabel.Text = "No items left to Approve";
                listviewRecommendApprovalList.IsVisible = false;
                StackLayout_ListviewRecommendApprovalList.IsVisible = false;
            }
            return false;
        }
        #endregion

        #region Generate_Data
        /// <summary>
        /// Changes the items in place, so later code that reads FromDate and ToDate gets the
        /// formatted strings, not the server values.
        /// </summary>
        private void GenerateRA1PendingLeaveApproval(List<objGetEmployeeReturn> listRA1PendingLeaveApproval)
        {
            foreach (objGetEmployeeReturn item in listRA1PendingLeaveApproval)
            {
                item.Appdate = Convert.ToDateTime(item.Appdate).ToString("dd-MMM-yyyy");
                item.FromDate = Convert.ToDateTime(item.FromDate).ToString("dd-MMM-yyyy");
                item.ToDate = Convert.ToDateTime(item.ToDate).ToString("dd-MMM-yyyy");
            }
        }
        #endregion

        #region StartProgressDialog_Method
        /// <summary>
        /// Shows or hides the indicator and the overlay together; the overlay covers the page while
        /// a call is running.
        /// </summary>
        private void StartProgressDialog(string Message, bool Start)
        {
            if (Start)
            {
                ActivityIndicator.IsEnabled = true;
                ActivityIndicator.IsRunning = true;
                ActivityIndicator.IsVisible = true;
                overlay.IsVisible = true;
            }
            else
            {
                ActivityIndicator.IsEnabled = false;
                ActivityIndicator.IsRunning = false;
                ActivityIndicator.IsVisible = false;
                overlay.IsVisible = false;
            }
        }
        #endregion

        #region Error_Message
        /// <summary>
        /// The alert is awaited here, but callers do not wait for it to be closed.
        /// </summary>
        private async void DisplayError(string text, bool isVisible)
        {
            if (isVisible)
            {
                await DisplayAlert("Alert", text, "OK");
            }
        }
        #endregion

        #region Items_Tapped_Method
        private async void ListviewRecommendApprovalList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            objGetEmployeeReturn selecteditem = e.Item as objGetEmployeeReturn;

            // FromDate and ToDate hold the strings formatted during loading; they are parsed back
            // and printed with a numeric month for the prompt. Choosing Cancel or dismissing the
            // sheet matches neither branch below and does nothing.
            string ApproveResult = await DisplayActionSheet("Approve " + selecteditem.Name + " Leave from (" + Convert.ToDateTime(selecteditem.FromDate).ToString("dd-MM-yyyy") + ") To (" + Convert.ToDateTime(selecteditem.ToDate).ToString("dd-MM-yyyy") + ")", null, null, "Approve", "Reject", "Cancel");

            if (ApproveResult == "Approve")
            {
                StartProgressDialog("Please Wait", true);

                // The busy overlay is hidden whether or not a result comes back.
                string result = await apl.LeaveApproval_Approvereject(selecteditem.LeaveEntryId, selecteditem.empid, "Sanction", sharedPref.USERID,"");
                StartProgressDialog("Please Wait", false);
                if (result != null)
                {
                    //Reassign
                    InitializeControlsForRecommendLeaveApproval();
                    // The reload runs without being awaited, so this alert may appear while the
                    // list is being fetched again.
                    await DisplayAlert("Sanction Update", result, "OK");
                }
            }
            else if (ApproveResult == "Reject")
            {
                // A rejection needs a reason, so it is collected in a separate overlay rather than
                // sent from here.
                overlayRejectReason.IsVisible = true;
                LabelRejectReason.Text = selecteditem.Name + " Leave from (" + Convert.ToDateTime(selecteditem.FromDate).ToString("dd-MM-yyyy") + ") To (" + Convert.ToDateTime(selecteditem.ToDate).ToString("dd-MM-yyyy") + ")";
                TextBoxRejectReason.Placeholder = "Enter Reject Reason";
                TextBoxRejectReason.Text = string.Empty;
                RejectReason_LeaveEntryId = selecteditem.LeaveEntryId;
                RejectReason_empid = selecteditem.empid;
            }
        }
        private async void ButtonRejectReason_Clicked(object sender, EventArgs e)
        {
            // An empty reason is refused with an alert and nothing is sent.
            if (!string.IsNullOrEmpty(TextBoxRejectReason.Text))
            {
                StartProgressDialog("Please Wait", true);

                string result = await apl.LeaveApproval_Approvereject(RejectReason_LeaveEntryId, RejectReason_empid, "Reject", sharedPref.USERID, TextBoxRejectReason.Text);
                StartProgressDialog("Please Wait", false);
                // On a null result the overlay stays open and the stored ids are kept, so the same
                // reason can be submitted again.
                if (result != null)
                {
                    //Reassign
                    InitializeControlsForRecommendLeaveApproval();
                    await DisplayAlert("Reject Update", result, "OK");
                    overlayRejectReason.IsVisible = false;
                    // Clearing the ids after a reject keeps a later submit from acting on the old
                    // entry.
                    RejectReason_LeaveEntryId = string.Empty;
                    RejectReason_empid = string.Empty;
                }
            }
            else
            {
                await DisplayAlert("Alert", "Please enter Reason for rejection", "OK");
            }
        }

        /// <summary>
        /// Closing without submitting drops the stored ids, so the next Reject tap starts fresh.
        /// </summary>
        private void ButtonRejectCancel_Clicked(object sender, EventArgs e)
        {
            overlayRejectReason.IsVisible = false;
            RejectReason_LeaveEntryId = string.Empty;
            RejectReason_empid = string.Empty;
        }

        #endregion
    }
}
