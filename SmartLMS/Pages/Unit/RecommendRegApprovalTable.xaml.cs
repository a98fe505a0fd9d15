/*
 * Lists the regularization records waiting for the signed-in employee's recommendation and lets
 * them approve or reject each one. On construction the page writes two shared settings, warns
 * admin user types, then loads the pending list through AppComLogic behind a busy overlay. Tapping
 * a row opens an action sheet: Approve sends "Sanction" at once, while Reject opens a reason
 * overlay and holds the record and employee ids in two properties until the reason is submitted or
 * cancelled. After a non-null service result the list is reloaded.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SmartLMS.Helper;
using SmartMISDAL.jsonobjects;

namespace SmartLMS.Pages.Unit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecommendRegApprovalTable : ContentPage
    {
        /// <summary>
        /// Carry the tapped row's ids from the Reject choice to the reason submission; reset to
        /// empty after a successful reject or a cancel.
        /// </summary>
        public string RejectReason_RecordEntryId { get; set; }
        public string RejectReason_empid { get; set; }

        SharedPreferenceHelperClass sharedPref = new SharedPreferenceHelperClass();
        AppComLogic apl = new AppComLogic();
        private ObservableCollection<objGetEmployeeReturn> listRecREGApprovalList = new ObservableCollection<objGetEmployeeReturn>();

        public RecommendRegApprovalTable()
        {
            InitializeComponent();
            sharedPref.gvRefresh = "0";
            sharedPref.ModuleName = "RA1";

            if (sharedPref.USERTYPE == "SUPERADMIN" || sharedPref.USERTYPE == "ADMIN")
            {
                // Only an alert: loading still runs for these user types, and because DisplayError
                // is async void the constructor does not wait for it.
                DisplayError("This form is for Recommend purpose only", true);
            }
            InitializeControlsForRecommendRegApproval();
        }
        /// <summary>
        /// Being async void, callers cannot await this, so the list reload runs alongside whatever
        /// the caller does next; either outcome just hides the overlay.
        /// </summary>
        private async void InitializeControlsForRecommendRegApproval()
        {
            StartProgressDialog
             ("Please wait", true);
            if (await GetPendingRecREGApproval())
            {
                StartProgressDialog("Please wait", false);
            }
            else
            {
                StartProgressDialog("Please wait", false);
            }
        }  
        private async Task<bool> GetPendingRecREGApproval()
        {
            var pendingList = await apl.GetPendingRecREGApproval(sharedPref.EMPID);
            if (pendingList != null && pendingList.Count() > 0)
            {
                // Dates are rewritten in place before binding, so the rows show the formatted
                // strings.
                GenerateRA1PendingRegApproval(pendingList);
                HeaderLabel.Text = "Select to Approve/Reject Leave";

                listviewRecREGApprovalList.ItemsSource = pendingList;
                listviewRecREGApprovalList.IsVisible = true;
                StackLayout_listviewRecREGApprovalList.IsVisible = true;
                // Height is the row count times RowHeight, e.g. 4 rows at a RowHeight of 60 gives
                // 240, so the list is sized to its rows.
                listviewRecREGApprovalList.HeightRequest = (pendingList.Count()* listviewRecREGApprovalList.RowHeight);
                return true;
            }
            else
            {
                // Reached for both a null and an empty result; the list and its container are
                // hidden.
                HeaderLabel.Text = "No items left to Approve";
                listviewRecREGApprovalList.IsVisible = false;
                StackLayout_listviewRecREGApprovalList.IsVisible = false;
                return false;
            }
        }
        private void GenerateRA1PendingRegApproval(List<objGetEmployeeReturn> listPendingRECREGApproval)
        {
            foreach (var item in listPendingRECREGApproval)
            {
                // Convert.ToDateTime parses with the current culture; a null string becomes
                // DateTime.MinValue instead of failing.
                item.FromDate = Convert.ToDateTime(item.FromDate).ToString("dd-MMM-yyyy");
                item.CreatedDate = Convert.ToDateTime(item.CreatedDate).ToString("dd-MMM-yyyy");
            }
        }
        private void StartProgressDialog(String Message, Boolean Start)
        {
            // True shows and runs the spinner plus overlay; false hides both.
            if (Start != false)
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
                await this.DisplayAlert("Alert", text, "OK");
            }
        }

        private async void listviewRecREGApprovalList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var selecteditem = e.Item as objGetEmployeeReturn;
            // FromDate already holds the dd-MMM-yyyy text from the list load, so it is parsed
            // again and shown as dd-MM-yyyy. Dismissing the sheet returns no button text, so
            // neither branch runs.
            var options = await this.DisplayActionSheet("Approve " + selecteditem.Name + " Regularized data for (" + Convert.ToDateTime(selecteditem.FromDate).ToString("dd-MM-yyyy") + ")", null, null, "Approve", "Reject", "Cancel");
            if (options == "Approve")
            {
                StartProgressDialog("Please Wait", true);
                // Approval passes "Sanction" with an empty reason.
                var result = await apl.RegApprovalREC_ApproveReject(selecteditem.RecordId, selecteditem.empid, "Sanction", sharedPref.USERID, "");
                StartProgressDialog("Please Wait", false);
                // When the call returns null, the list is not reloaded.
                if (result != null)
                {

                    // Not awaited, so the reload starts while the result alert is shown.
                    InitializeControlsForRecommendRegApproval();
                    await this.DisplayAlert("Sanction Update", result, "OK");
                }
            }
            else if (options == "Reject")
            {
                // Reject makes no service call here; it opens the reason overlay and stores the
                // ids for ButtonRejectReason_Clicked.
                overlayRejectReason.IsVisible = true;
                LabelRejectReason.Text = selecteditem.Name + " Reg from (" + Convert.ToDateTime(selecteditem.FromDate).ToString("dd-MM-yyyy") + ") ";
                TextBoxRejectReason.Placeholder = "Please enter reason for Rejection";
                TextBoxRejectReason.Text = string.Empty;
                RejectReason_RecordEntryId = selecteditem.RecordId;
                RejectReason_empid = selecteditem.empid;
            }
        }

        private async void ButtonRejectReason_Clicked(object sender, EventArgs e)
        {
            // A null or empty reason is refused with an alert; text of only spaces passes this
            // check.
            if (!String.IsNullOrEmpty(TextBoxRejectReason.Text))
            {
                StartProgressDialog("Please Wait", true);
                var result = await apl.RegApprovalREC_ApproveReject(RejectReason_RecordEntryId, RejectReason_empid, "Reject", sharedPref.USERID, TextBoxRejectReason.Text);
                StartProgressDialog("Please Wait", false);
                if (result != null)
                {
                    InitializeControlsForRecommendRegApproval();

                    await this.DisplayAlert("Reject Update", result, "OK");
                    // The overlay closes and the ids clear only on a non-null result, so otherwise
                    // the entered reason stays for another try.
                    overlayRejectReason.IsVisible = false;
                    RejectReason_RecordEntryId = String.Empty;
                    RejectReason_empid = String.Empty;
                }
            }
            else
            {
                await this.DisplayAlert("Alert", "Please enter Reason for rejection", "OK");
            }
        }

        private void ButtonRejectCancel_Clicked(object sender, EventArgs e)
        {
            // Cancelling discards the stored ids without contacting the service.
            overlayRejectReason.IsVisible = false;
            RejectReason_RecordEntryId = String.Empty;
            RejectReason_empid = String.Empty;
        }
    }
}
