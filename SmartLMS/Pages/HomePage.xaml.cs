/*
 * Shows a home screen that fills in the signed-in user's name and designation from stored
 * preferences and, for three user types, loads dashboard counts and descriptions from a service
 * call. The constructor creates the preference and logic helpers before InitializeComponent and
 * then calls OnAppearing itself, so the load runs at construction and again each time the page
 * appears.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using SmartMISDAL.jsonobjects;
using SmartLMS.Helper;

namespace SmartLMS.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {
        public HomePage()
        {
            sharedPref = new SharedPreferenceHelperClass();
            apl = new AppComLogic();
            InitializeComponent();
            OnAppearing();
        }

        private SharedPreferenceHelperClass sharedPref;
        private AppComLogic apl;
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            LabelEmpName.Text = sharedPref.EMPNAME;
            // For example, designation "Manager" and login "E12" give "Manager ( E12 )".
            LabelEmpDesc.Text = sharedPref.DESIGNATION + " ( " + sharedPref.LOGINID + " )";

            // Only EMPLOYEE, HOD and RECOMMEND users trigger the widget request; other user types
            // see just their name and designation.
            if (sharedPref.USERTYPE.ToString() == "EMPLOYEE" || sharedPref.USERTYPE.ToString() == "HOD" || sharedPref.USERTYPE.ToString() == "RECOMMEND")
            {
                objGetEmployeeReturn objEmp = await apl.Dashboard_WidgetData(sharedPref.EMPID, sharedPref.USERTYPE);
                if (objEmp != null)
                {
                    // Each of the four widgets is checked separately: a count of "-1" leaves that
                    // widget's labels as they were.
                    if (objEmp.InfoHLCount != "-1")
                    {
                        TextViewInfoHLCount.Text = objEmp.InfoHLCount;
                        TextViewInfoHLDescription.Text = objEmp.InfoHLDescription;
                    }

                    if (objEmp.InfoTCCount != "-1")
                    {
                        TextViewInfoTCCount.Text = objEmp.InfoTCCount;
                        TextViewInfoTCDescription.Text = objEmp.InfoTCDescription;
                    }

                    if (objEmp.InfoPLCount != "-1")
                    {
                        TextViewInfoPLCount.Text = objEmp.InfoPLCount;
                        TextViewInfoPLDescription.Text = objEmp.InfoPLDescription;
                    }

                    if (objEmp.InfoRegCount != "-1")
                    {
                        TextViewInfoRegCount.Text = objEmp.InfoRegCount;
                        TextViewInfoRegDescription.Text = objEmp.InfoRegDescription;
                    }
                }
            }
        }
    }
}
