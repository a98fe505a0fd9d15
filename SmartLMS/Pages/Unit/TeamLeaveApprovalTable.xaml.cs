/*
 * Lets a head of department review the team's pending leave requests and approve or reject each
 * one. The constructor loads the pending list from AppComLogic for the stored employee id,
 * reformats its dates and binds it to a list view, with an overlay and activity indicator covering
 * the load. Tapping a row opens an action sheet. Approve calls the service at once. Reject opens a
 * reason overlay and keeps the entry and employee ids in two properties until the reason button
 * submits them or cancel clears them. After a successful approve or reject, the list is reloaded.
 */
using SmartMISDAL.jsonobjects;
using SmartLMS.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SmartLMS.Pages.Unit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeamLeaveApprovalTable : ContentPage
    {
        /// <summary>
        /// Holds the leave entry id chosen for rejection between the Reject choice and the reason
        /// submission; it is emptied after a successful reject or a cancel.
        /// </summary>
        public string RejectReason_LeaveEntryId { get; set; }
        public string RejectReason_empid { get; set; }
        readonly SharedPreferenceHelperClass sharedPref = new SharedPreferenceHelperClass();
        readonly AppComLogic apl = new AppComLogic();
        public TeamLeaveApprovalTable()
        {
            InitializeComponent();
            sharedPref.ModuleName = "HODLeaveApproval";
            if(sharedPref.USERTYPE == "SUPERADMIN" ||
                sharedPref.USERTYPE == "ADMIN")
            {
                DisplayError("This form is for Hod purpose only", true);
            }
            InitializeControlsForHODLeaveApproval();
        }
        /// <summary>
        /// Shows the overlay, loads the list, and then hides the overlay whether or not any leaves
        /// came back. Being async void, its callers do not wait for the reload to finish.
        /// </summary>
        private async void InitializeControlsForHODLeaveApproval()
        {
            StartProgressDialog("Please wait", true);
            if (await GetLeaveHOD())
            {
                StartProgressDialog("Please wait", false);
            }
            else
            {
                StartProgressDialog("Please wait", false);
            }
        }
        private async System.Threading.Tasks.Task<bool> GetLeaveHOD()
        {
            var result = await apl.GetLeaveHOD(sharedPref.EMPID);
            // On a null or empty result, the header shows the no-leaves message, the list is
            // hidden and false is returned.
            if (result != null && result.Count() > 0)
            {
                GenerateTeamPendingLeaveApproval(result);
                HeaderLabel.Text = "Select to Approve/Reject Leave";
                listviewTeamApprovalList.ItemsSource = result;
                listviewTeamApprovalList.IsVisible = true;
                StackLayout_listviewTeamApprovalList.IsVisible = true;
                // Sizes the list to its rows so it does not scroll on its own; for example, 4
                // entries with a RowHeight of 60 request 240.
                listviewTeamApprovalList.HeightRequest = result.Count() * listviewTeamApprovalList.RowHeight;
                return true;
            }
            else
            {
                HeaderLabel.Text = "No leaves to be approved !!!";
                StackLayout_listviewTeamApprovalList.IsVisible = false;
                listviewTeamApprovalList.IsVisible = false;
                return false;
            }
        }
        private void GenerateTeamPendingLeaveApproval(List<objGetEmployeeReturn> listPendingLeaveApproval)
        {
            foreach (var item in listPendingLeaveApproval)
            {
                // Dates are rewritten in place as dd-MMM-yyyy before binding. The tap handler
                // parses these strings again with Convert.ToDateTime, so this format must stay
                // parseable by it.
                item.Appdate = Convert.ToDateTime(item.Appdate).ToString("dd-MMM-yyyy");
                item.FromDate = Convert.ToDateTime(item.FromDate).ToString("dd-MMM-yyyy");
                item.ToDate = Convert.ToDateTime(item.ToDate).ToString("dd-MMM-yyyy");
            }
        }
        void StartProgressDialog(string Message, bool Start)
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
        private async void DisplayError(string text, bool isVisible)
        {
            if (isVisible)
            {
                await DisplayAlert("Alert", text, "OK");
            }
        }
        private async void listviewTeamApprovalList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var selecteditem = e.Item as objGetEmployeeReturn;
            // The action sheet returns the text of the tapped button, so the comparisons below
            // must match "Approve" and "Reject" exactly; Cancel or a dismiss falls through and
            // does nothing.
            string action = await DisplayActionSheet("Approve " + selecteditem.Name + " Leave from (" + Convert.ToDateTime(selecteditem.FromDate).ToString("dd-MM-yyyy") + ") To (" + Convert.ToDateTime(selecteditem.ToDate).ToString("dd-MM-yyyy") + ")",
                null,null, "Approve", "Reject", "Cancel");
            if (action == "Approve")
            {
                StartProgressDialog("Please Wait", true);
                // Approval sends an empty reason with the "Sanction" action.
                var result = await apl.HODApproveRejectLeave(selecteditem.LeaveEntryId, selecteditem.empid, "", "Sanction");
                StartProgressDialog("Please Wait", false);
                // A null result leaves the list as it is and shows no message.
                if (result != null)
                {
                    // The reload is not awaited, so the alert appears while the list refreshes.
                    InitializeControlsForHODLeaveApproval();
                    await DisplayAlert("Sanction Update", result, "OK");
                }
            }
            else if (action == "Reject") // if calnceled not do anything
            {
                overlayRejectReason.IsVisible = true;
                LabelRejectReason.Text = selecteditem.Name + " Leave from (" + Convert.ToDateTime(selecteditem.FromDate).ToString("dd-MM-yyyy") + ") To (" + Convert.ToDateTime(selecteditem.ToDate).ToString("dd-MM-yyyy") + ")";
                TextBoxRejectReason.Placeholder = "Enter Reject Reason";
                TextBoxRejectReason.Text = string.Empty;
                // The ids are stored because the reason button's handler gets no tapped item.
                RejectReason_LeaveEntryId = selecteditem.LeaveEntryId;
                RejectReason_empid = selecteditem.empid;
            }
        }
        private async void ButtonRejectReason_Clicked(object sender, EventArgs e)
        {
            // Only null or empty text is blocked; a reason made only of spaces is still sent.
            if (!string.IsNullOrEmpty(TextBoxRejectReason.Text))
            {
                StartProgressDialog("Please Wait", true);
                var result = await apl.HODApproveRejectLeave(RejectReason_LeaveEntryId, RejectReason_empid, TextBoxRejectReason.Text, "Reject");
                StartProgressDialog("Please Wait", false);
                // On a null result, the overlay stays open and the ids are kept, so the user can
                // submit again.
                if (result != null)
                {
                    InitializeControlsForHODLeaveApproval();
                    await DisplayAlert("Reject Update", result, "OK");
                    overlayRejectReason.IsVisible = false;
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
        /// Closes the reason overlay without calling the service.
        /// </summary>
        private void ButtonRejectCancel_Clicked(object sender, EventArgs e)
        {
            overlayRejectReason.IsVisible = false;
            RejectReason_LeaveEntryId = string.Empty;
            RejectReason_empid = string.Empty;
        }
    }
}
