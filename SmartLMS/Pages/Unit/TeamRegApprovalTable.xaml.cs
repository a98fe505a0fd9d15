/*
 * Loads the pending regularization requests for the signed-in employee as approver, shows them in
 * a list, and lets the user approve or reject each one. The constructor sets shared values and
 * starts an async load that shows a busy overlay around the service call and fills the list.
 * Tapping a row opens an action sheet. Approve calls the service at once, while reject opens a
 * second overlay and keeps the row's ids in properties for the reject button handler. After an
 * update returns a result, a reload is started and then the result alert is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SmartLMS.Helper;
using SmartMISDAL.jsonobjects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SmartLMS.Pages.Unit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeamRegApprovalTable : ContentPage
    {
        /// <summary>
        /// Carry the record id and employee id of the row chosen for rejection from the tap handler
        /// to the reject button handler. Both are set to empty after a rejection returns a result,
        /// or on cancel.
        /// </summary>
        public string RejectReason_RecordId { get; set; }
        public string RejectReason_empid { get; set; }

        SharedPreferenceHelperClass sharedPref = new SharedPreferenceHelperClass();
        AppComLogic apl = new AppComLogic();

        public TeamRegApprovalTable()
        {
            InitializeComponent();
            sharedPref.gvRefresh = "0";
            sharedPref.ModuleName = "HODLeaveApproval";
            InitializeControlsForHODRegApproval();
        }

        /// <summary>
        /// This is async void, so the constructor does not wait for it. The overlay is hidden after
        /// the fetch whether or not any items came back.
        /// </summary>
        private async void InitializeControlsForHODRegApproval()
        {
            StartProgressDialog("Please wait", true);
            if (await GetHodRegApprovalList())
            {
                StartProgressDialog("Please wait", false);
            }
            else
            {
                StartProgressDialog("Please wait", false);
            }
        }

        private async Task<bool> GetHodRegApprovalList()
        {
            // Requests are fetched for the employee id held in shared preferences.
            List<objGetEmployeeReturn> listPending = await apl.Reg_GetHodRegApprovalList(sharedPref.EMPID);
            if (listPending != null && listPending.Count() > 0)
            {
                GeneratePendingTeamApprovalList(listPending);
                HeaderLabel.Text = "Select to Approve/Reject Leave";
                listviewTeamApprovalList.ItemsSource = listPending;
                listviewTeamApprovalList.IsVisible = true;
                StackLayout_listviewTeamApprovalList.IsVisible = true;
                // The height is set to the row count times the row height, so the list is sized to
                // its rows; for example, 4 items with a row height of 60 gives 240.
                listviewTeamApprovalList.HeightRequest = listPending.Count() * listviewTeamApprovalList.RowHeight;
                return true;
            }
            // A null or empty result hides both the list and its container.
            HeaderLabel.Text = "No items left to Approve";
            StackLayout_listviewTeamApprovalList.IsVisible = false;
            listviewTeamApprovalList.IsVisible = false;
            return false;
        }

        /// <summary>
        /// Rewrites FromDate and CreatedDate in place as day-abbreviated month-year text.
        /// Convert.ToDateTime throws on text it cannot parse.
        /// </summary>
        private void GeneratePendingTeamApprovalList(List<objGetEmployeeReturn> listPendingTeamApproval)
        {
            foreach (objGetEmployeeReturn item in listPendingTeamApproval)
            {
                item.FromDate = Convert.ToDateTime(item.FromDate).ToString("dd-MMM-yyyy");
                item.CreatedDate = Convert.ToDateTime(item.CreatedDate).ToString("dd-MMM-yyyy");
            }
        }

        /// <summary>
        /// When Start is true, the indicator and overlay are shown; when it is false, both are
        /// hidden.
        /// </summary>
        private void StartProgressDialog(string Message, bool Start)
        {
            if (Start)
            {
                ActivityIndicator.IsEnabled = true;
                ActivityIndicator.IsRunning = true;
                ActivityIndicator.IsVisible = true;
                overlay.IsVisible = true;
                return;
            }
            ActivityIndicator.IsEnabled = false;
            ActivityIndicator.IsRunning = false;
            ActivityIndicator.IsVisible = false;
            overlay.IsVisible = false;
        }

        private async void DisplayError(string text, bool isVisible)
        {
            if (isVisible)
            {
                await DisplayAlert("Alert", text, "OK");
            }
        }

        private async void ListviewPendingHODApprovalList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            objGetEmployeeReturn selecteditem = e.Item as objGetEmployeeReturn;
            // FromDate was already reformatted when loaded and is parsed again here as dd-MM-yyyy.
            // Cancel or any other answer matches neither branch, so nothing happens.
            string action = await DisplayActionSheet("Approve " + selecteditem.Name + ", From  : " + Convert.ToDateTime(selecteditem.FromDate).ToString("dd-MM-yyyy") + ", OprType : " + selecteditem.OprType, null, null, "Approve", "Reject", "Cancel");
            if (action == "Approve")
            {
                StartProgressDialog("Please Wait", true);
                // Approval sends "Sanction" with an empty reason. A null result leaves the list as
                // it is and shows no alert.
                string result = await apl.Reg_HODApproveRejectRegularization(selecteditem.RecordId, selecteditem.empid, sharedPref.USERID, "Sanction", "");
                StartProgressDialog("Please Wait", false);
                if (result != null)
                {
                    InitializeControlsForHODRegApproval();
                    await DisplayAlert("Sanction Update", result, "OK");
                }
            }
            else if (action == "Reject")
            {
                // Reject makes no service call yet. It opens the reason overlay with a cleared
                // text box and stores the row's ids.
                overlayRejectReason.IsVisible = true;
                LabelRejectReason.Text = selecteditem.Name + " From : " + Convert.ToDateTime(selecteditem.FromDate).ToString("dd-MM-yyyy") + ", OprType : " + selecteditem.OprType;
                TextBoxRejectReason.Placeholder = "Enter Reject Reason";
                TextBoxRejectReason.Text = string.Empty;
                RejectReason_RecordId = selecteditem.RecordId;
                RejectReason_empid = selecteditem.empid;
            }
        }

        private async void ButtonRejectReason_Clicked(object sender, EventArgs e)
        {
            // A null or empty reason only shows an alert and keeps the overlay open.
            if (!string.IsNullOrEmpty(TextBoxRejectReason.Text))
            {
                StartProgressDialog("Please Wait", true);
                string result = await apl.Reg_HODApproveRejectRegularization(RejectReason_RecordId, RejectReason_empid, sharedPref.USERID, "Reject", TextBoxRejectReason.Text);
                StartProgressDialog("Please Wait", false);
                // A null result leaves the overlay open and the ids kept, so the user can press
                // the button again.
                if (result != null)
                {
                    InitializeControlsForHODRegApproval();
                    await DisplayAlert("Reject Update", result, "OK");
                    overlayRejectReason.IsVisible = false;
                    RejectReason_RecordId = string.Empty;
                    RejectReason_empid = string.Empty;
                }
            }
            else
            {
                await DisplayAlert("Alert", "Please enter Reason for rejection", "OK");
            }
        }

        /// <summary>
        /// Closes the reason overlay and clears the stored ids without calling the service.
        /// </summary>
        private void ButtonRejectCancel_Clicked(object sender, EventArgs e)
        {
            overlayRejectReason.IsVisible = false;
            RejectReason_RecordId = string.Empty;
            RejectReason_empid = string.Empty;
        }
    }
}
