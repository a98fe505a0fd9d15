/*
 * Wraps each call the app makes to its web API. Every method copies its arguments into a request
 * object (UserManagement, objGetTimeCard, objGetBindLeaveCode or objGetEmployeeReturn), serializes
 * it with Json.NET and POSTs it to url plus an "api/" route; a few methods use GET with an id in
 * the path instead. The server's replies arrive as JSON text wrapped inside a JSON string, so most
 * methods strip backslashes and outer quotes before deserializing. Inside their try blocks,
 * failures become fallback values such as null, an empty string, false, status text or the device
 * clock. The login call and the HOD/recommend name lookup write into sharedPref, and the cancel
 * and HOD approval calls read ids from it.
 */
#region packages
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using SmartMISDAL;
using System.Threading.Tasks;
using SmartMISDAL.jsonobjects;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
#endregion

namespace SmartLMS.Helper
{
    /// <summary>
    /// Each method stands alone: it builds its own HttpClient, request body and response handling.
    /// The only state methods share is the instance field sharedPref and the static base address
    /// url.
    /// </summary>
    public class AppComLogic
    {
        #region Variables
        /// <summary>
        /// Written by ValidateLogin after a reply without "error", and by
        /// GetLeaveHodandRecommendName after a parsed reply. Read by CancelLeaveRequest for the
        /// employee id and by HODApproveRejectLeave for the user id. A new helper object is created
        /// with each AppComLogic instance.
        /// </summary>
        SharedPreferenceHelperClass sharedPref = new SharedPreferenceHelperClass();

        /// <summary>
        /// A static field initializer runs once, when the type is initialized, so url keeps the
        /// App.apiAddress value from that moment; later changes to App.apiAddress are not seen
        /// here. Every route is appended with plain concatenation, as in url + "api/GetParams", so
        /// the base must already end in a slash for the routes to join correctly.
        /// </summary>
        private static string url = App.apiAddress;
        #endregion


        #region  Login And Version      

        // --POST Login
        public async Task<string> ValidateLogin(UserManagement um)
        {
            // The final return is reached only through the catch. So result is either the "Error :
            // " message or, on the success path, the body that is returned through loginResponse
            // instead.
            string result = string.Empty;
            HttpResponseMessage httpResponse = null;
            // This client keeps the default response buffer limit; the other methods lower it to
            // 256000 bytes.
            HttpClient httpClient = new HttpClient();
            try
            {


                var requestUri = url + "api/ValidateLogin";

                // The whole UserManagement object is serialized, including PWord. Under Json.NET's
                // default settings, properties the caller left unset are written as null rather
                // than left out.
                var postdata = JsonConvert.SerializeObject(um);

                httpResponse = await httpClient.PostAsync(requestUri, new StringContent(postdata, Encoding.UTF8, "application/json"));

                if (httpResponse.IsSuccessStatusCode)
                {
                    result = await httpResponse.Content.ReadAsStringAsync();
                    // The body is parsed before the error check. A body that is not a JSON object
                    // therefore throws here, and the catch returns "Error : " followed by the
                    // parser's message, without storing anything.
                    Newtonsoft.Json.Linq.JObject loginResponse = JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject>(result);

                    // This is a case-insensitive substring test over the whole raw body, not a
                    // status field check. {"Msg":"ERROR: invalid user"} skips storing, and so
                    // would any ordinary field value that happens to contain "error". A body
                    // without the word is treated as a successful login.
                    if (!result.ToLower().Contains("error"))
                    {
                        // Passes the parsed reply and the password exactly as typed into the
                        // request to sharedPref. This runs only on a 2xx status with no "error"
                        // text.
                        sharedPref.SetSharedPreferences(loginResponse,um.PWord);
                    }

                    // The caller receives the JObject re-serialized, not the raw body.
                    // JObject.ToString() writes indented JSON, so the text can differ in
                    // whitespace from what the server sent even though the content is the same.
                    return loginResponse.ToString();
                }
                else
                {
                    // On a non-success status the caller gets the reason phrase, "::" and
                    // HttpResponseMessage.ToString(), which lists the status code, reason and
                    // headers, for example "Not Found::StatusCode: 404, ReasonPhrase: 'Not Found',
                    // ...". sharedPref is not touched on this path.
                    return httpResponse.ReasonPhrase + "::" + httpResponse;
                }
            }
            catch (Exception ex)
            {
                // Network failures, timeouts and parse errors all end up here. The message is
                // prefixed with "Error : ", so a caller looking for "error" in the result catches
                // these as well.
                result = "Error : " + ex.Message.ToString();
            }

            return result;

        }

        // --POST 
        internal async Task<string> CheckLatestAppVersionOnServer(string versionCode, string deviceType)
        {
            var requestUri = url + "api/CheckLatestAppVersionOnServer";
            UserManagement objUserManagement = new UserManagement();

            // deviceType is read before the try block, so a null value throws
            // NullReferenceException out of the returned task instead of producing a fallback
            // string. Both checks are case-sensitive substring tests: "Android 13" sets the
            // Android field, "iOS" sets the iOS field, and any other text posts an object with
            // neither version set.
            if (deviceType.Contains("Android"))
            {
                objUserManagement.VersionCodeForAndroid = versionCode;
            }
            else if (deviceType.Contains("iOS"))
            {
                objUserManagement.VersionCodeForIOS = versionCode;
            }
            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            // Caps how much response content the client will buffer. A larger reply makes the read
            // throw, and the catch below turns that into the exception message.
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objUserManagement);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    // The server returns its answer as a JSON string literal. For example, the raw
                    // body "\"Update required\"" becomes ""Update required"" once every backslash
                    // is removed. Backslashes that belonged to the message text itself are removed
                    // as well.
                    result = result.Replace("\\", string.Empty);
                    // Substring drops the first and last character, turning ""Update required""
                    // (17 characters) into "Update required" (15), which Json.NET then decodes to
                    // Update required. A body shorter than two characters makes Substring throw,
                    // and the catch returns that exception's message.
                    return JsonConvert.DeserializeObject<string>(result.Substring(1, result.Length - 2));
                }
                else
                {
                    // A non-success status returns the status-and-headers text of the response
                    // rather than a server message, so callers can tell it apart only by its
                    // content.
                    return httpResponse.ToString();
                }
            }
            catch (Exception ex)
            {
                // Exceptions return only their message, with no prefix. This differs from
                // ValidateLogin, which adds "Error : ".
                return ex.Message;
            }
        }
        #endregion


        #region PASSWORD AREA

        //--POST Change Password 
        internal async Task<string> ChangePassword(string UserType, string Empcode, string oldpword, string newpword, string loginid)
        {

            var requestUri = url + "api/ChangePassword";
            // The old password goes in PWord and the new one in NewPword, in the same body as
            // UserType, Empcode and LoginId; every other UserManagement property is serialized as
            // null.
            UserManagement objUserManagement = new UserManagement();
            objUserManagement.UserType = UserType;
            objUserManagement.Empcode = Empcode;
            objUserManagement.PWord = oldpword;
            objUserManagement.NewPword = newpword;
            objUserManagement.LoginId = loginid;

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objUserManagement);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    // This is the same unwrapping as in CheckLatestAppVersionOnServer: remove
                    // every backslash, cut off the outer quote pair, then decode the remaining
                    // JSON string.
                    result = result.Replace("\\", string.Empty);
                    return JsonConvert.DeserializeObject<string>(result.Substring(1, result.Length - 2));
                }
                else
                {
                    // Callers can receive three kinds of string: the server's decoded message,
                    // this status-and-headers dump, or an exception message.
                    return httpResponse.ToString();
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        //--POST Send Otp To Email
        internal async Task<string> RegisterMobileSendEmail(string EmailId, string sotp)
        {

            var requestUri = url + "api/RegisterMobileSendEmail";
            // The code in sotp is supplied by the caller. This method only forwards it in the sOTP
            // property, together with the address in Email.
            UserManagement ObjSendEmailIdOTP = new UserManagement();
            ObjSendEmailIdOTP.Email = EmailId;
            ObjSendEmailIdOTP.sOTP = sotp;
            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(ObjSendEmailIdOTP);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\\", string.Empty);
                    // Decodes a string reply in the same way as the password calls above; a reply
                    // shorter than two characters ends in the catch.
                    return JsonConvert.DeserializeObject<string>(result.Substring(1, result.Length - 2));
                }
                else
                {
                    // A non-success status returns the response's ToString() text instead of a
                    // server message.
                    return httpResponse.ToString();
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        //--POST Verify OTP
        internal async Task<string> RegisterMobileVerifyOTP(string EmailId, string Otp)
        {
            var requestUri = url + "api/RegisterMobileVerifyOTP";
            // The code being checked travels in OTP, a different property from the sOTP that
            // RegisterMobileSendEmail fills, so the two requests do not share a field.
            UserManagement ObjVerifyOTP = new UserManagement();
            ObjVerifyOTP.Email = EmailId;
            ObjVerifyOTP.OTP = Otp;
            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {

                var postdata = JsonConvert.SerializeObject(ObjVerifyOTP);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\\", string.Empty);
                    // The decoded string is returned unchanged, so callers compare it directly
                    // against the server's wording.
                    return JsonConvert.DeserializeObject<string>(result.Substring(1, result.Length - 2));
                }
                else
                {
                    return httpResponse.ToString();
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        //--POST Reset Password
        internal async Task<string> ResetPassword(string newpword, string email)
        {

            var requestUri = url + "api/ResetPassword";
            // Only NewPword and Email are set, so the request identifies the account by its email
            // address alone.
            UserManagement objUserManagement = new UserManagement();
            objUserManagement.NewPword = newpword;
            objUserManagement.Email = email;

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objUserManagement);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\\", string.Empty);
                    // The unwrapping is the same as in the other password calls; a
                    // status-and-headers text or an exception message comes back instead when the
                    // call fails.
                    return JsonConvert.DeserializeObject<string>(result.Substring(1, result.Length - 2));
                }
                else
                {
                    return httpResponse.ToString();
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }



        #endregion


        #region Dashboard

        //--Widget Data HOD & Recommend
        public async Task<SmartMISDAL.jsonobjects.objGetEmployeeReturn> Dashboard_WidgetData(string _employeeId, string _usertype)
        {
            // The response type is reused as the request body: only empid and UserType are filled
            // in before it is posted.
            SmartMISDAL.jsonobjects.objGetEmployeeReturn objgetposts = new SmartMISDAL.jsonobjects.objGetEmployeeReturn();
            objgetposts.empid = _employeeId;
            objgetposts.UserType = _usertype;

            var requestUri = url + "api/Dashboard_WidgetData";

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            // A reply larger than this buffer limit throws while being read, and the catch returns
            // null.
            httpClient.MaxResponseContentBufferSize = 256000;

            try
            {
                var postdata = JsonConvert.SerializeObject(objgetposts);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);
                string responseDescription = httpResponse.ToString();

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    // Object replies are unwrapped by removing the quotes around the braces and
                    // then the escapes. For example, "{\"Total\":\"5\"}" becomes
                    // {\"Total\":\"5\"}, then {"Total":"5"}. The replacements apply anywhere in
                    // the text, including inside nested string values.
                    result = result.Replace("\"{", "{");
                    result = result.Replace("}\"", "}");
                    result = result.Replace("\\", string.Empty);
                    // DeserializeObject(string, Type) returns object. The "as" cast gives null if
                    // the result is not an objGetEmployeeReturn, for example when the body decodes
                    // to the JSON literal null.
                    return JsonConvert.DeserializeObject(result, typeof(SmartMISDAL.jsonobjects.objGetEmployeeReturn)) as SmartMISDAL.jsonobjects.objGetEmployeeReturn;
                }
            }
            catch (Exception e)
            {
                // Network, buffer and parse failures all return null, the same value as a
                // non-success status, so a null result says nothing about which case happened.
                return null;
            }
            return null;
        }

        //--POST year list
        public async Task<ObservableCollection<string>> GetHolidayYears(string _employeeId, string _usertype)
        {
            // objGetTimeCard serves as the request body here and in the other holiday and time
            // card calls, with only the fields each route needs filled in.
            SmartMISDAL.jsonobjects.objGetTimeCard objgetposts = new SmartMISDAL.jsonobjects.objGetTimeCard();
            objgetposts.empid = _employeeId;
            objgetposts.usertype = _usertype;

            var requestUri = url + "api/GetHolidayYears";

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;

            try
            {
                var postdata = JsonConvert.SerializeObject(objgetposts);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);
                string responseDescription = httpResponse.ToString();

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    // Array replies are unwrapped in three passes. For example,
                    // "[\"2023\",\"2024\"]" loses the quote before "[" and then the quote after
                    // "]", giving [\"2023\",\"2024\"]. Removing the backslashes then gives
                    // ["2023","2024"], which is a plain JSON array.
                    result = result.Replace("\"[", "[");
                    result = result.Replace("]\"", "]");
                    result = result.Replace("\\", string.Empty);
                    // The cast yields null if the decoded value is not an array of strings.
                    // Together with the catch and the fall-through, null is the only failure
                    // signal.
                    return JsonConvert.DeserializeObject(result, typeof(ObservableCollection<string>))
                        as ObservableCollection<string>;
                }
            }
            catch (Exception e)
            {
                return null;
            }
            return null;
        }

        //-- Holiday List
        public async Task<ObservableCollection<objHolidayList>> GetHolidayList(string _employeeId, string _usertype, string userid, string yearselected)
        {

            // The request shape is that of GetHolidayYears plus userid and the chosen year, which
            // is sent as the text the caller passes in.
            SmartMISDAL.jsonobjects.objGetTimeCard objgetposts = new SmartMISDAL.jsonobjects.objGetTimeCard();
            objgetposts.empid = _employeeId;
            objgetposts.usertype = _usertype;
            objgetposts.userid = userid;
            objgetposts.year = yearselected;

            var requestUri = url + "api/GetHolidayList";

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;

            try
            {
                var postdata = JsonConvert.SerializeObject(objgetposts);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);
                string responseDescription = httpResponse.ToString();

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\"[", "[");
                    result = result.Replace("]\"", "]");
                    result = result.Replace("\\", string.Empty);
                    // The elements are mapped to objHolidayList by property name, Json.NET's
                    // default matching.
                    return JsonConvert.DeserializeObject(result, typeof(ObservableCollection<objHolidayList>))
                        as ObservableCollection<objHolidayList>;
                }
            }
            catch (Exception e)
            {
                return null;
            }
            return null;
        }

        //--Holiday Note
        public async Task<string> GetHolidayNote()
        {
            var requestUri = url + "api/GetHolidayNote";

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;

            try
            {
                // Serializing string.Empty produces the two-character JSON text "", so the route
                // receives an empty JSON string as its body.
                var postdata = JsonConvert.SerializeObject(string.Empty);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);
                string responseDescription = httpResponse.ToString();

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\\", string.Empty);
                    // If the reply decodes to a JSON null, DeserializeObject<string> returns null
                    // and ToString() throws. The catch then returns an empty string, the same
                    // value as any other failure.
                    return JsonConvert.DeserializeObject<string>(result.Substring(1, result.Length - 2)).ToString();
                }
            }
            catch (Exception e)
            {
                // An empty string is the fallback for every failure, so callers cannot distinguish
                // an empty note from a failed call.
                return string.Empty;
            }
            return string.Empty;
        }

        //--POST Time Card
        public async Task<ObservableCollection<objGetTimeCardreturn>> GetTimecard(string _employeeId, string _usertype, DateTime _startOfMonth, DateTime _endOfMonth)
        {
            SmartMISDAL.jsonobjects.objGetTimeCard objgetposts = new SmartMISDAL.jsonobjects.objGetTimeCard();
            objgetposts.empid = _employeeId;
            objgetposts.usertype = _usertype;
            // Both DateTime values are written in Json.NET's default ISO 8601 format, including
            // the time part and whatever DateTimeKind they carry. Callers passing dates with a
            // time of day send that time as well.
            objgetposts.startOfMonth = _startOfMonth;
            objgetposts.endOfMonth = _endOfMonth;

            var requestUri = url + "api/GetTimeCard";

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;

            try
            {
                var postdata = JsonConvert.SerializeObject(objgetposts);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);
                string responseDescription = httpResponse.ToString();

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    // The array reply is unwrapped the same way as in GetHolidayYears;
                    // objGetTimeCardreturn elements are then mapped by property name.
                    result = result.Replace("\"[", "[");
                    result = result.Replace("]\"", "]");
                    result = result.Replace("\\", string.Empty);
                    return JsonConvert.DeserializeObject(result, typeof(ObservableCollection<objGetTimeCardreturn>))
                        as ObservableCollection<objGetTimeCardreturn>;
                }
            }
            catch (Exception e)
            {
                return null;
            }
            return null;
        }

        //--GET employees - Location, search
        internal async Task<ObservableCollection<objGetEmployeeReturn>> GetEmployeesList(string _empid, string _usertype, string _userId, DateTime startOfMonth, DateTime endOfMonth)
        {
            // The route is chosen by an exact, case-sensitive comparison of the user type.
            string employeeListUri = "";
            if (_usertype == "SUPERADMIN")
            {
                employeeListUri = url + "api/GetAllEmployees";
            }

            else if (_usertype == "ADMIN")
            {
                // ADMIN is the only type keyed by the user id rather than the employee id. For
                // example, _userId "7" gives api/GetEmployeesADMIN/7, while HOD with _empid "15"
                // gives api/GetEmpUnderHOD/15.
                employeeListUri = url + "api/GetEmployeesADMIN/" + _userId; ;
            }
            else if (_usertype == "HOD")
            {
                employeeListUri = url + "api/GetEmpUnderHOD/" + _empid;
            }
            else if (_usertype == "RECOMMEND")
            {
                employeeListUri = url + "api/GetEmpUnderRec/" + _empid;
            }
            else if (_usertype == "EMPLOYEE")
            {

            }

            // EMPLOYEE, any other value and differently cased text such as "hod" all leave the
            // address empty. In those cases no request is made and null is returned straight away.
            if (!string.IsNullOrEmpty(employeeListUri))
            {
                var requestUri = employeeListUri;

                HttpResponseMessage httpResponse = null;
                HttpClient httpClient = new HttpClient();
                httpClient.MaxResponseContentBufferSize = 256000;

                try
                {
                    // The id is carried in the path, so the method sends a GET with no body. The
                    // id is appended as given, without URL encoding.
                    httpResponse = await httpClient.GetAsync(requestUri);
                    if (httpResponse.IsSuccessStatusCode)
                    {
                        string responseFromServer = await httpResponse.Content.ReadAsStringAsync();
                        responseFromServer = responseFromServer.Replace("\"[", "[");
                        responseFromServer = responseFromServer.Replace("]\"", "]");
                        responseFromServer = responseFromServer.Replace("\\", string.Empty);

                        // The cast yields null for a reply that is not an array of employee
                        // objects.
                        return JsonConvert.DeserializeObject(responseFromServer,
                            typeof(ObservableCollection<objGetEmployeeReturn>)) as ObservableCollection<objGetEmployeeReturn>;
                    }
                }
                catch (Exception e)
                {
                    return null;
                }
            }
            return null;
        }
        #endregion



        #region Leave


        //--POST  Bind HOD And Recommend Name For Leave
        internal async Task<objGetBindLeaveCode> GetLeaveHodandRecommendName(string _loginId)
        {
            var requestUri = url + "api/GetLeaveHodandRecommendName";

            // Only Loginid is set; the remaining objGetBindLeaveCode properties are serialized as
            // null.
            SmartMISDAL.jsonobjects.objGetBindLeaveCode objBindLeaveCode = new SmartMISDAL.jsonobjects.objGetBindLeaveCode()
            {
                Loginid = _loginId
            };

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objBindLeaveCode);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\"[", "[");
                    result = result.Replace("]\"", "]");
                    result = result.Replace("\\", string.Empty);
                    // The bracket replacements do not touch an object reply, so the outer quotes
                    // are removed with Substring instead. For example, "{\"Hodname\":\"A\"}"
                    // becomes "{"Hodname":"A"}" and then {"Hodname":"A"}.
                    objGetBindLeaveCode newresult = JsonConvert.DeserializeObject<objGetBindLeaveCode>(result.Substring(1, result.Length - 2));
                    // Both names are stored before the object is returned, and only after a
                    // successful parse. A failed call leaves whatever sharedPref already held.
                    sharedPref.SetLeaveRecommendName(newresult.Recommendname);
                    sharedPref.SetLeaveHodName(newresult.Hodname);
                    // Task.FromResult wraps the value in a task that has already completed, and
                    // the await unwraps it immediately, so the effect is the same as returning
                    // newresult.
                    return await Task.FromResult(newresult);
                }
            }
            catch (Exception e)
            {

                return null;
            }
            return null;
        }


        //--GET  Select Top Month From Param 
        internal async Task<string> Selecttopmonthfromparam()
        {
            var requestUri = url + "api/SelectTopmonthfromparam";

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;

            try
            {
                // This route takes no argument, so the method sends a plain GET with no body.
                httpResponse = await httpClient.GetAsync(requestUri);
                if (httpResponse.IsSuccessStatusCode)
                {
                    string responseFromServer = await httpResponse.Content.ReadAsStringAsync();
                    responseFromServer = responseFromServer.Replace("\\", string.Empty);
                    // The reply is a JSON string literal, unwrapped by removing backslashes and
                    // the outer quote pair. ToString() on a null decode throws, and the catch then
                    // returns null.
                    return JsonConvert.DeserializeObject<string>(responseFromServer.Substring(1, responseFromServer.Length - 2)).ToString();
                }
            }
            catch (Exception e)
            {
                return null;
            }
            return null;
        }


        //--POST  Leave Reasons
        internal async Task<string> GetLeaveReasons(string _userid)
        {
            var requestUri = url + "api/GetLeaveReasons";

            // The request carries Userid only.
            SmartMISDAL.jsonobjects.objGetBindLeaveCode objBindLeaveCode = new SmartMISDAL.jsonobjects.objGetBindLeaveCode()
            {
                Userid = _userid
            };

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objBindLeaveCode);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\"[", "[");
                    result = result.Replace("]\"", "]");
                    result = result.Replace("\\", string.Empty);
                    objGetBindLeaveCode newresult = JsonConvert.DeserializeObject<objGetBindLeaveCode>(result.Substring(1, result.Length - 2));

                    // Every path returns an empty string, success included, so the reply affects
                    // only whether an exception is thrown and caught.
                    return "";

                }
            }
            catch (Exception e)
            {

                return "";
            }
            return "";
        }


        //--POST LEAVE  EMPLOYEE
        internal async Task<List<objGetEmpLeaveData>> GetLeaveEmployees(string _userid)
        {
            var requestUri = url + "api/GetLeaveEmployees";

            // The request carries only Userid; the other objGetBindLeaveCode properties are
            // serialized as null.
            SmartMISDAL.jsonobjects.objGetBindLeaveCode objBindLeaveCode = new SmartMISDAL.jsonobjects.objGetBindLeaveCode()
            {
                Userid = _userid
            };

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {


                var postdata = JsonConvert.SerializeObject(objBindLeaveCode);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    // The replacements already remove the quotes around the array, so no Substring
                    // step is needed here. For example, "[{\"LeaveId\":\"1\"}]" becomes
                    // [{"LeaveId":"1"}].
                    result = result.Replace("\"[", "[");
                    result = result.Replace("]\"", "]");
                    result = result.Replace("\\", string.Empty);
                    return JsonConvert.DeserializeObject<List<objGetEmpLeaveData>>(result);
                }
            }
            catch (Exception e)
            {
                return null;
            }
            return null;
        }

        //--POST  GET BIND LEAVE CODE
        internal async Task<List<objGetEmpLeaveData>> GetBindLeaveCode(string _userid, string _empId)
        {
            var requestUri = url + "api/GetBindLeaveCode";

            // Both the user id and the employee id are sent, so the leave codes returned can
            // depend on the pair.
            SmartMISDAL.jsonobjects.objGetBindLeaveCode objBindLeaveCode = new SmartMISDAL.jsonobjects.objGetBindLeaveCode()
            {
                Userid = _userid,
                Empid = _empId
            };

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objBindLeaveCode);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\"[", "[");
                    result = result.Replace("]\"", "]");
                    result = result.Replace("\\", string.Empty);
                    // A reply of "[]" decodes to an empty list, which is distinct from the null
                    // returned on failure.
                    return JsonConvert.DeserializeObject<List<objGetEmpLeaveData>>(result);
                }
            }
            catch (Exception e)
            {
                return null;
            }
            return null;
        }

        //--POST  Optional Holiday
        internal async Task<List<objOptionalHoliday>> GetOptionalHoliday(string _empId, string _loginId, string _userid)
        {
            var requestUri = url + "api/GetOptionalHoliday";

            // All three ids go in one objGetBindLeaveCode body.
            SmartMISDAL.jsonobjects.objGetBindLeaveCode objBindLeaveCode = new SmartMISDAL.jsonobjects.objGetBindLeaveCode()
            {
                Userid = _userid,
                Empid = _empId,
                Loginid = _loginId
            };

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objBindLeaveCode);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\"[", "[");
                    result = result.Replace("]\"", "]");
                    result = result.Replace("\\", string.Empty);
                    // The array is unwrapped and mapped to objOptionalHoliday by property name.
                    return JsonConvert.DeserializeObject<List<objOptionalHoliday>>(result);
                }
            }
            catch (Exception e)
            {
                return null;
            }
            return null;
        }

        //--GET  Regularize Master Data
        internal async Task<ObservableCollection<objRegMasterShift>> GetMasterDataRegularize(string _userid)
        {
            // _userid is appended to the path without encoding. For example, "42" gives
            // api/GetMasterDataRegularize/42, and a value containing "/" or "?" would alter the
            // route or add a query.
            var requestUri = url + "api/GetMasterDataRegularize/" + _userid;

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {


                httpResponse = await httpClient.GetAsync(requestUri);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\"[", "[");
                    result = result.Replace("]\"", "]");
                    result = result.Replace("\\", string.Empty);
                    // Returns an ObservableCollection directly, so a caller can bind the result
                    // without copying it.
                    return JsonConvert.DeserializeObject<ObservableCollection<objRegMasterShift>>(result);
                }
            }
            catch (Exception e)
            {
                return null;
            }
            return null;
        }
        //--GET  CHECK FOR LOCATION EMPLOYEE BY EMP ID
        internal async Task<string> CheckForLocationTwentyThreeByEmpId(string eMPID)
        {
            // eMPID is appended to the path as given, in the same way as the other GET routes.
            var requestUri = url + "api/CheckForLocationTwentyThreeByEmpId/" + eMPID;

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                httpResponse = await httpClient.GetAsync(requestUri);
                if (httpResponse.IsSuccessStatusCode)
                {
                    string responseFromServer = await httpResponse.Content.ReadAsStringAsync();
                    responseFromServer = responseFromServer.Replace("\\", string.Empty);
                    // The reply is decoded as a JSON string. Whatever text the server sends comes
                    // back unchanged, and null is returned on failure.
                    return JsonConvert.DeserializeObject<string>(responseFromServer.Substring(1, responseFromServer.Length - 2)).ToString();
                }
            }
            catch (Exception e)
            {
                return null;
            }
            return null;
        }


        //--POST  EMP EXIST MUSTER 
        internal async Task<bool> EmpExistInMuster(string fyear, string empid)
        {
            var requestUri = url + "api/GetEmpExistinMuster";

            SmartMISDAL.jsonobjects.objGetBindLeaveCode objBindLeaveCode = new SmartMISDAL.jsonobjects.objGetBindLeaveCode();
            // Fyear and Empid are the only fields sent; the request reuses the leave-code body
            // type.
            objBindLeaveCode.Fyear = fyear;
            objBindLeaveCode.Empid = empid;

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objBindLeaveCode);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\"[", "[");
                    result = result.Replace("]\"", "]");
                    result = result.Replace("\\", string.Empty);
                    // Only the count of the decoded list is used. A reply of "[]" gives an empty
                    // list and so false.
                    var resobject = JsonConvert.DeserializeObject<List<objGetEmpLeaveData>>(result);
                    // The result is true only on a 2xx reply that decodes to a non-empty list. If
                    // the body decodes to null, reading Count throws, and the catch returns false.
                    if (resobject.Count > 0)
                    {
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                // Failure and "not in muster" both return false, so a network error looks the same
                // to callers as an employee with no rows.
                return false;
            }
            return false;
        }

        //--POST  Get Emp Year Leave Data
        internal async Task<List<objGetEmployeeReturn>> GetEmpYearLeaveData(string _empId, string fyear)
        {
            var requestUri = url + "api/GetEmpYearLeaveList";

            // The response type is reused as the request body, carrying empid and Fyear.
            SmartMISDAL.jsonobjects.objGetEmployeeReturn objGetEmployeeReturn = new SmartMISDAL.jsonobjects.objGetEmployeeReturn()
            {

                empid = _empId,
                Fyear = fyear
            };

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objGetEmployeeReturn);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\"[", "[");
                    result = result.Replace("]\"", "]");
                    result = result.Replace("\\", string.Empty);
                    // Returns one objGetEmployeeReturn per leave row. applyleaverequest1 takes a
                    // list of this type and checks LeaveId against it.
                    return JsonConvert.DeserializeObject<List<objGetEmployeeReturn>>(result);
                }
            }
            catch (Exception e)
            {
                return null;
            }
            return null;
        }



        //--POST  Get COFF  List
        internal async Task<List<objGetEmployeeReturn>> GetEmpCooffList(string _empId, string fyear)
        {
            var requestUri = url + "api/GetEmpCooffList";

            // The request body carries the employee id in empid.
            SmartMISDAL.jsonobjects.objGetEmployeeReturn objGetEmployeeReturn = new SmartMISDAL.jsonobjects.objGetEmployeeReturn()
            {

                empid = _empId,
            };

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objGetEmployeeReturn);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\"[", "[");
                    result = result.Replace("]\"", "]");
                    result = result.Replace("\\", string.Empty);
                    // The array is unwrapped and decoded in the same way as GetEmpYearLeaveData.
                    return JsonConvert.DeserializeObject<List<objGetEmployeeReturn>>(result);
                }
            }
            catch (Exception e)
            {
                return null;
            }
            return null;
        }

        //--POST  Get Leave Entry List
        internal async Task<ObservableCollection<objGetEmployeeReturn>> GetLeaveEntry(string _empId, string fyear)
        {
            var requestUri = url + "api/GetLeaveEntry";

            // empid and Fyear select the leave entries returned.
            SmartMISDAL.jsonobjects.objGetEmployeeReturn objGetEmployeeReturn = new SmartMISDAL.jsonobjects.objGetEmployeeReturn()
            {

                empid = _empId,
                Fyear = fyear
            };

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objGetEmployeeReturn);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\"[", "[");
                    result = result.Replace("]\"", "]");
                    result = result.Replace("\\", string.Empty);
                    // The result is an ObservableCollection rather than a List, unlike the
                    // neighbouring leave calls.
                    return JsonConvert.DeserializeObject<ObservableCollection<objGetEmployeeReturn>>(result);
                }
            }
            catch (Exception e)
            {
                return null;
            }
            return null;
        }

        //--POST  GET WOHL COUNT
        internal async Task<string> WOHL_Count(string empid, string leavedatefrom, string leavedateto, string leavecode)
        {
            var requestUri = url + "api/WOHL_Count";

            // The two dates and the leave code are sent as strings exactly as the caller formatted
            // them; no date parsing happens here.
            SmartMISDAL.jsonobjects.objGetEmployeeReturn objGetEmployeeReturn = new SmartMISDAL.jsonobjects.objGetEmployeeReturn();
            objGetEmployeeReturn.empid = empid;
            objGetEmployeeReturn.leavedatefrom = leavedatefrom;
            objGetEmployeeReturn.leavedateto = leavedateto;
            objGetEmployeeReturn.LeaveCode = leavecode;

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objGetEmployeeReturn);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\\", string.Empty);
                    // The reply is decoded as a JSON string. Callers receive the count as text, or
                    // "" when the call fails.
                    return JsonConvert.DeserializeObject<string>(result.Substring(1, result.Length - 2));
                }
            }
            catch (Exception e)
            {
                return "";
            }
            return "";
        }

        //--POST Apply Leave Request Chk
        internal async Task<string> applyleaverequest1(string ddleavetypeslecteditemval, List<objGetEmployeeReturn> empYearLeaveList)
        {

            // Both pre-checks run before the try block, so a null list throws out of the returned
            // task instead of producing a message.
            if (empYearLeaveList.Count == 0)
            {
                return "No Leave Balance For Selected Leave " + "";
            }

            // This counts entries whose LeaveId contains the selected value as a substring. For
            // example, a selected value of "1" matches LeaveIds "1", "12" and "21", so the balance
            // is non-zero if any of them is present. An entry with a null LeaveId throws here,
            // outside the try.
            int balance = (from x in empYearLeaveList where x.LeaveId.Contains(ddleavetypeslecteditemval) select x.LeaveId).Count();

            // The same message is returned for an empty list and for a list with no matching
            // entry, without calling the server.
            if (balance == 0)
            {
                return "No Leave Balance For Selected Leave " + "";
            }
            var requestUri = url + "api/applyleaverequest1";

            // Only the selected leave value is sent to the server, not the balance list.
            SmartMISDAL.jsonobjects.objGetEmployeeReturn objGetEmployeeReturn = new SmartMISDAL.jsonobjects.objGetEmployeeReturn()
            {
                ddleavetypeslecteditemval = ddleavetypeslecteditemval,
            };

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objGetEmployeeReturn);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    string result = await httpResponse.Content.ReadAsStringAsync();

                    // The raw body is searched for the text "true" with no unwrapping, so any
                    // reply containing that word counts as allowed. Allowed returns "" and
                    // anything else returns the refusal message.
                    if (result.Contains("true"))
                    {
                        return "";
                    }
                    return "Selected Leave Is Not Allowed";
                }
            }
            catch (Exception e)
            {
                // An exception and a non-success status also return "", the same value this method
                // uses for an allowed leave.
                return "";
            }
            return "";
        }

        //--POST Leave Entry SendMail On Success
        internal async Task<string> LeaveEntry_SendMailOnSuccess(string MailTo)
        {

            var requestUri = url + "api/LeaveEntry_SendMailOnSuccess";
            // MailTo is the only field set; the recipient text is forwarded exactly as the caller
            // passed it.
            objGetEmployeeReturn objGetEmployeeReturn = new objGetEmployeeReturn();
            objGetEmployeeReturn.MailTo = MailTo;

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objGetEmployeeReturn);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\\", string.Empty);
                    // The reply is decoded as a JSON string; "" is returned on any failure.
                    return JsonConvert.DeserializeObject<string>(result.Substring(1, result.Length - 2));
                }
            }
            catch (Exception e)
            {
                return "";
            }
            return "";
        }

        //--POST Leave Rule 
        internal async Task<string> LeaveRuleChk(string empId, string sYear, int leaveId, string sFromDate, string sTodate, double days, int halfDay1, int halfDay2, string userId, string appliedDate)
        {
            var requestUri = url + "api/LeaveRulesCheck";

            // Numbers are turned into strings with Convert.ToString, which follows the current
            // culture. For example, days 1.5 becomes "1.5" under cultures that use a period and
            // "1,5" under cultures that use a comma. halfDay1 set to 0 becomes "0".
            SmartMISDAL.jsonobjects.objGetEmployeeReturn objGetEmployeeReturn = new SmartMISDAL.jsonobjects.objGetEmployeeReturn()
            {
                empid = empId,
                sYear = sYear,
                LeaveId = Convert.ToString(leaveId),
                sFromDate = sFromDate,
                sTodate = sTodate,
                Days = Convert.ToString(days),
                HalfDay1 = Convert.ToString(halfDay1),
                HalfDay2 = Convert.ToString(halfDay2),
                UserId = userId,
                AppliedDate = appliedDate
            };

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objGetEmployeeReturn);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\\", string.Empty);
                    // The decoded string is the server's rule-check result. "" is returned when
                    // the request or the decoding fails.
                    return JsonConvert.DeserializeObject<string>(result.Substring(1, result.Length - 2));
                }
            }
            catch (Exception e)
            {
                return "";
            }
            return "";
        }

        //--POST Leave Entry COFF
        internal async Task<string> LeaveEntry_COFFAvail(int empId, int leaveId, string sFromDate, string sTodate, string scodate, double caldays, string userId)
        {
            var requestUri = url + "api/LeaveEntry_COFFAvail";

            // The int and double arguments are converted with Convert.ToString, so the decimal
            // separator in Caldays follows the current culture. Scodate and both date strings pass
            // through unchanged.
            SmartMISDAL.jsonobjects.objGetEmployeeReturn objGetEmployeeReturn = new SmartMISDAL.jsonobjects.objGetEmployeeReturn()
            {
                empid = Convert.ToString(empId),
                LeaveId = Convert.ToString(leaveId),
                sFromDate = sFromDate,
                sTodate = sTodate,
                Scodate = scodate,
                Caldays = Convert.ToString(caldays),
                UserId = userId
            };

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objGetEmployeeReturn);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\\", string.Empty);
                    // The decoded string is returned as is; any failure yields "".
                    return JsonConvert.DeserializeObject<string>(result.Substring(1, result.Length - 2));
                }
            }
            catch (Exception e)
            {
                return "";
            }
            return "";
        }

        //--POST Leave Entry 
        internal async Task<string> LeaveEntry_IULeaveEntry(int empId, string sYear, int leaveId, string sFromDate, string sTodate, double days, int halfDay1, int halfDay2, string appliedDate, string loginID, string reason, string sInTime, string sOutTime)
        {
            var requestUri = url + "api/LeaveEntry_IULeaveEntry";

            // Here the days value goes into Caldays, while LeaveRuleChk sends its days value in
            // Days. The server reads the two routes' bodies through different property names.
            SmartMISDAL.jsonobjects.objGetEmployeeReturn objGetEmployeeReturn = new SmartMISDAL.jsonobjects.objGetEmployeeReturn()
            {
                empid = Convert.ToString(empId),
                sYear = sYear,
                LeaveId = Convert.ToString(leaveId),
                sFromDate = sFromDate,
                sTodate = sTodate,
                Caldays = Convert.ToString(days),
                HalfDay1 = Convert.ToString(halfDay1),
                HalfDay2 = Convert.ToString(halfDay2),
                AppliedDate = appliedDate,
                LoginId = loginID,
                Reason = reason,
                sInTime = sInTime,
                sOutTime = sOutTime
            };

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objGetEmployeeReturn);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\\", string.Empty);
                    // The decoded server reply is returned, or "" when the request or the decoding
                    // fails.
                    return JsonConvert.DeserializeObject<string>(result.Substring(1, result.Length - 2));
                }
            }
            catch (Exception e)
            {
                return "";
            }
            return "";
        }

        //--POST Cancel Leave Request
        internal async Task<string> CancelLeaveRequest(string leaveEntryId, string userId, string status, string leaveCode, string HREmailid)
        {
            var requestUri = url + "api/LeaveEntry_CancelLeaveRequest";

            // The employee id is read from sharedPref.EMPID at the moment of the call rather than
            // taken as a parameter, so it reflects whatever sharedPref holds then.
            SmartMISDAL.jsonobjects.objGetEmployeeReturn objGetEmployeeReturn = new SmartMISDAL.jsonobjects.objGetEmployeeReturn()
            {
                LeaveEntryId = leaveEntryId,
                UserId = userId,
                Status = status,
                LeaveCode = leaveCode,
                empid = sharedPref.EMPID,
                HREmailId = HREmailid
            };

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objGetEmployeeReturn);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\\", string.Empty);
                    // The reply is decoded as a JSON string; "" is returned on failure.
                    return JsonConvert.DeserializeObject<string>(result.Substring(1, result.Length - 2));
                }
            }
            catch (Exception e)
            {
                return "";
            }
            return "";
        }

        //--POST Bind Recommend Leave Approval List
        internal async Task<List<objGetEmployeeReturn>> GetRA1PendingLeaveApproval(string empid)
        {
            var requestUri = url + "api/LeaveApprovalREC_GetRA1PendingLeaveApproval";

            SmartMISDAL.jsonobjects.objGetEmployeeReturn objGetEmployeeReturn = new SmartMISDAL.jsonobjects.objGetEmployeeReturn()
            {
                empid = empid
            };

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objGetEmployeeReturn);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    // Here the array is unwrapped with Substring rather than bracket replacement.
                    // For example, "[{\"empid\":\"3\"}]" becomes "[{"empid":"3"}]" after the
                    // backslashes go, and then [{"empid":"3"}].
                    result = result.Replace("\\", string.Empty);
                    return JsonConvert.DeserializeObject<List<objGetEmployeeReturn>>(result.Substring(1, result.Length - 2));
                }
            }
            catch (Exception e)
            {
                return null;
            }
            return null;
        }


        //--POST Recommend Leave Approval
        internal async Task<string> LeaveApproval_Approvereject(string leaveEntryId, string empid, string command, string userId, string Reason)
        {
            var requestUri = url + "api/LeaveApprovalRec_ApproveReject";

            // Command carries the approve-or-reject choice, and Reason carries the text typed by
            // the approver.
            SmartMISDAL.jsonobjects.objGetEmployeeReturn objGetEmployeeReturn = new SmartMISDAL.jsonobjects.objGetEmployeeReturn()
            {
                empid = empid,
                LeaveEntryId = leaveEntryId,
                Command = command,
                UserId = userId,
                Reason = Reason
            };

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objGetEmployeeReturn);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\\", string.Empty);
                    // The reply is decoded as an objGetEmployeeReturn, not a string, so the
                    // outcome is read from its ErrorReason property.
                    var resultnew = JsonConvert.DeserializeObject<objGetEmployeeReturn>(result.Substring(1, result.Length - 2));
                    // A non-empty ErrorReason is returned to the caller as the message. An empty
                    // or missing one means the fixed success text below is returned.
                    if (!string.IsNullOrEmpty(resultnew.ErrorReason))
                    {
                        return resultnew.ErrorReason;
                    }
                    // This text is fixed in the client; the server's own wording is not shown to
                    // the user on success.
                    return "Leave Approval processed";
                }
            }
            catch (Exception e)
            {
                // On failure this method returns null, while the other approval calls return a
                // string, so callers must check for null here.
                return null;
            }
            return null;
        }

        //--POST Bind HOD Leave Approval List
        internal async Task<List<objGetEmployeeReturn>> GetLeaveHOD(string empid)
        {
            var requestUri = url + "api/HODLeaveApproval_GetLeaveHOD";

            SmartMISDAL.jsonobjects.objGetEmployeeReturn objGetEmployeeReturn = new SmartMISDAL.jsonobjects.objGetEmployeeReturn()
            {
                empid = empid
            };

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objGetEmployeeReturn);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    // The array is unwrapped with the bracket replacements, unlike
                    // GetRA1PendingLeaveApproval, which strips the outer quotes with Substring.
                    result = result.Replace("\"[", "[");
                    result = result.Replace("]\"", "]");
                    result = result.Replace("\\", string.Empty);
                    return JsonConvert.DeserializeObject<List<objGetEmployeeReturn>>(result);
                }
            }
            catch (Exception e)
            {
                return null;
            }
            return null;
        }

        //-- POST HOD Approve Reject Leave
        internal async Task<string> HODApproveRejectLeave(string leaveEntryId, string empId, string Rejreason, string command)
        {
            var requestUri = url + "api/HODApproveRejectLeave";

            // UserId comes from sharedPref.USERID at call time; the rejection text goes in
            // RejHODReason.
            SmartMISDAL.jsonobjects.objGetEmployeeReturn objGetEmployeeReturn = new SmartMISDAL.jsonobjects.objGetEmployeeReturn()
            {
                LeaveEntryId = leaveEntryId,
                empid = empId,
                RejHODReason = Rejreason,
                Command = command,
                UserId = sharedPref.USERID
            };

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;

            // finalcontent keeps the unquoted reply text so the catch can still return it if
            // decoding fails afterwards.
            string finalcontent = "";

            try
            {
                var postdata = JsonConvert.SerializeObject(objGetEmployeeReturn);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\\", string.Empty);
                    // For example, the body "\"Approved\"" becomes ""Approved"" without
                    // backslashes, and then "Approved" once the outer pair is removed, which
                    // decodes to Approved.
                    var unquotedResult = result.Substring(1, result.Length - 2);
                    finalcontent = unquotedResult;
                    // If the unquoted text is not a JSON string, for example a plain body
                    // "Approved" that unquotes to Approved, Json.NET throws. The catch then
                    // returns that raw text instead.
                    return JsonConvert.DeserializeObject<string>(unquotedResult);
                }
            }
            catch (Exception e)
            {
                // If the failure happened before the reply was read, for example a network error,
                // finalcontent is still "" and that is what is returned.
                return finalcontent;
            }
            return "";
        }

        //--POST HOD AND RECOMMEND Consolidated Leave View  
        internal async Task<ObservableCollection<objConsolidatedLeaveView>> GetEmpUnderHOD_Recommend_ConsolidatedLeaveView(string empid, string date)
        {
            var requestUri = url + "api/GetEmpUnderHOD_Recommend_ConsolidatedLeaveView";

            // FromDate carries the date text as the caller formatted it; empid selects the HOD or
            // recommender.
            SmartMISDAL.jsonobjects.objGetEmployeeReturn objGetEmployeeReturn = new SmartMISDAL.jsonobjects.objGetEmployeeReturn()
            {
                empid = empid,
                FromDate = date
            };

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objGetEmployeeReturn);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\\", string.Empty);
                    // The array is unwrapped with Substring after backslash removal and mapped to
                    // objConsolidatedLeaveView.
                    return JsonConvert.DeserializeObject<ObservableCollection<objConsolidatedLeaveView>>(result.Substring(1, result.Length - 2));
                }
            }
            catch (Exception e)
            {
                return null;
            }
            return null;
        }



        //--POST Regularize Apply  
        internal async Task<string> Reg_IUManualSanctionEntry(string empid, string sfromdate, string stodate, string sOperation, string sreason, string sintime, string souttime, int iShiftId, string userid)
        {
            var requestUri = url + "api/Reg_IUManualSanctionEntry";

            // iShiftId is the only numeric field. Json.NET writes it as a JSON number, while every
            // other value is sent as a string.
            SmartMISDAL.jsonobjects.objGetEmployeeReturn objGetEmployeeReturn = new SmartMISDAL.jsonobjects.objGetEmployeeReturn()
            {
                empid = empid,
                sFromDate = sfromdate,
                sTodate = stodate,
                sOperation = sOperation,
                sReason = sreason,
                sInTime = sintime,
                sOutTime = souttime,
                iShiftId = iShiftId,
                UserId = userid
            };

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            // This keeps the same raw-text fallback as HODApproveRejectLeave: the unquoted reply
            // survives a failed decode.
            string finalcontent = "";
            try
            {
                var postdata = JsonConvert.SerializeObject(objGetEmployeeReturn);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\\", string.Empty);
                    var unquotedResult = result.Substring(1, result.Length - 2);
                    finalcontent = unquotedResult;
                    return JsonConvert.DeserializeObject<string>(unquotedResult);
                }
            }
            catch (Exception e)
            {
                // Returns the unquoted text if decoding failed, or "" if the request itself
                // failed.
                return finalcontent;
            }
            return "";
        }

        //--POST GET  Regularize List
        internal async Task<ObservableCollection<objGetEmployeeReturn>> Reg_GetManualSanctionEntry(string empid)
        {
            var requestUri = url + "api/Reg_GetManualSanctionEntry";

            SmartMISDAL.jsonobjects.objGetEmployeeReturn objGetEmployeeReturn = new SmartMISDAL.jsonobjects.objGetEmployeeReturn()
            {
                empid = empid
            };

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objGetEmployeeReturn);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\\", string.Empty);
                    // The array is unwrapped with Substring and decoded to an ObservableCollection
                    // of entries.
                    return JsonConvert.DeserializeObject<ObservableCollection<objGetEmployeeReturn>>(result.Substring(1, result.Length - 2));
                }
            }
            catch (Exception e)
            {
                return null;
            }
            return null;
        }

        //--POST Regularize Inform By Mail
        internal async Task<string> Reg_InformByMail(string mailTo, string proceedFlag, string empid)
        {
            var requestUri = url + "api/Reg_InformByMail";

            // ProceedFlag is forwarded as text; the server decides from it what the mail says.
            SmartMISDAL.jsonobjects.objGetEmployeeReturn objGetEmployeeReturn = new SmartMISDAL.jsonobjects.objGetEmployeeReturn()
            {
                MailTo = mailTo,
                ProceedFlag = proceedFlag,
                empid = empid,
            };

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objGetEmployeeReturn);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\\", string.Empty);
                    // The reply is decoded as a JSON string; "" is returned on failure.
                    return JsonConvert.DeserializeObject<string>(result.Substring(1, result.Length - 2));
                }
            }
            catch (Exception e)
            {
                return "";
            }
            return "";
        }

        //-- POST Regularize Cancel 
        internal async Task<string> RegularizeCancelSanctionRequest(string recordId)
        {
            var requestUri = url + "api/Regularize_CancelManualSanctionRequest";

            // Only RecordId is set, so the record id alone identifies the request to cancel.
            SmartMISDAL.jsonobjects.objGetEmployeeReturn objGetEmployeeReturn = new SmartMISDAL.jsonobjects.objGetEmployeeReturn()
            {
                RecordId = recordId,
            };

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objGetEmployeeReturn);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\\", string.Empty);
                    return JsonConvert.DeserializeObject<string>(result.Substring(1, result.Length - 2));
                }
            }
            catch (Exception e)
            {
                // string.Empty and "" are the same value, so every failure path returns an empty
                // string.
                return string.Empty;
            }
            return "";
        }


        //-- POST HOD Regularize Approval
        internal async Task<List<objGetEmployeeReturn>> Reg_GetHodRegApprovalList(string empid)
        {
            var requestUri = url + "api/Reg_GetHodRegApprovalList";

            SmartMISDAL.jsonobjects.objGetEmployeeReturn objGetEmployeeReturn = new SmartMISDAL.jsonobjects.objGetEmployeeReturn()
            {
                empid = empid,
            };

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objGetEmployeeReturn);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\\", string.Empty);
                    // The array reply is unwrapped with Substring, as in
                    // GetRA1PendingLeaveApproval.
                    return JsonConvert.DeserializeObject<List<objGetEmployeeReturn>>(result.Substring(1, result.Length - 2));
                }
            }
            catch (Exception e)
            {
                return null;
            }
            return null;
        }


        //--POST HOD Regularize Approval/Reject
        internal async Task<string> Reg_HODApproveRejectRegularization(string mRecordId, string empid, string userid, string command, string RejectionReason)
        {
            var requestUri = url + "api/Reg_HODApproveRejectRegularization";

            // RecordId identifies the regularization. The reason goes in RejHODReason, the same
            // property the leave HOD call uses.
            SmartMISDAL.jsonobjects.objGetEmployeeReturn objGetEmployeeReturn = new SmartMISDAL.jsonobjects.objGetEmployeeReturn()
            {
                RecordId = mRecordId,
                empid = empid,
                RejHODReason = RejectionReason,
                Command = command,
                UserId = userid
            };

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            // If decoding fails, the catch returns the unquoted reply text held here; a failure
            // before the reply was read returns "".
            string finalcontent = "";
            try
            {
                var postdata = JsonConvert.SerializeObject(objGetEmployeeReturn);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\\", string.Empty);
                    var unquotedResult = result.Substring(1, result.Length - 2);
                    finalcontent = unquotedResult;
                    return JsonConvert.DeserializeObject<string>(unquotedResult);
                }
            }
            catch (Exception e)
            {
                // Same fallback rule as HODApproveRejectLeave: raw unquoted text after a decode
                // error, otherwise an empty string.
                return finalcontent;
            }
            return "";
        }


        //--POST HOD AND RECOMMEND Consolidated REGULARIZE View

        internal async Task<ObservableCollection<objConsolidatedLeaveView>> GetEmpUnderHOD_ConsolidatedRegularizationView(string empid, string date)
        {
            var requestUri = url + "api/GetEmpUnderHOD_ConsolidatedRegularizationView";

            // The view is returned as objConsolidatedLeaveView even though this route reports
            // regularizations.
            SmartMISDAL.jsonobjects.objGetEmployeeReturn objGetEmployeeReturn = new SmartMISDAL.jsonobjects.objGetEmployeeReturn()
            {
                empid = empid,
                FromDate = date
            };

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objGetEmployeeReturn);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\\", string.Empty);
                    // The reply is unwrapped with Substring and decoded into the shared
                    // consolidated view type.
                    return JsonConvert.DeserializeObject<ObservableCollection<objConsolidatedLeaveView>>(result.Substring(1, result.Length - 2));
                }
            }
            catch (Exception e)
            {
                return null;
            }
            return null;
        }

        //-- POST Recommend Regularize Approval

        internal async Task<List<objGetEmployeeReturn>> GetPendingRecREGApproval(string empid)
        {
            var requestUri = url + "api/RegApprovalREC_GetPendingRecREGApproval";

            SmartMISDAL.jsonobjects.objGetEmployeeReturn objGetEmployeeReturn = new SmartMISDAL.jsonobjects.objGetEmployeeReturn()
            {
                empid = empid
            };

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objGetEmployeeReturn);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\\", string.Empty);
                    // The array is unwrapped with Substring after removing backslashes.
                    return JsonConvert.DeserializeObject<List<objGetEmployeeReturn>>(result.Substring(1, result.Length - 2));
                }
            }
            catch (Exception e)
            {
                return null;
            }
            return null;
        }

        //-- POST Recommend Regularize Approval/Reject
        internal async Task<string> RegApprovalREC_ApproveReject(string RecordId, string empid, string Command, string userid, string reason)
        {
            var requestUri = url + "api/RegApprovalREC_ApproveReject";

            SmartMISDAL.jsonobjects.objGetEmployeeReturn objGetEmployeeReturn = new SmartMISDAL.jsonobjects.objGetEmployeeReturn()
            {
                empid = empid,
                RecordId = RecordId,
                Command = Command,
                UserId = userid,
                Reason = reason
            };

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                var postdata = JsonConvert.SerializeObject(objGetEmployeeReturn);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\\", string.Empty);
                    // The reply is unquoted but not decoded, so embedded quotes stay. For example,
                    // "\"Done\"" becomes ""Done"" and then returns "Done" with its quote marks,
                    // while the other approval calls would return Done.
                    return result.Substring(1, result.Length - 2);
                }
            }
            catch (Exception e)
            {
                return null;
            }
            return null;
        }
        #endregion

        #region Download



        //--POST FOR DOWNLOADING 
        public async Task<string> GF_IUDataDownload(string Userid, string Status, string FenceId, string sdate, string sTime)
        {

            var requestUri = url + "api/GF_IUDataDownload";
            // The date and time are sent as the caller formatted them; FenceId and Status travel
            // with them in a single record.
            objGetEmployeeReturn objGetEmployeeReturn = new objGetEmployeeReturn();
            objGetEmployeeReturn.UserId = Userid;
            objGetEmployeeReturn.Date = sdate;
            objGetEmployeeReturn.time = sTime;
            objGetEmployeeReturn.Status = Status;
            objGetEmployeeReturn.FenceId = FenceId;

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            // finalcontent is set only on success, so the catch always returns "".
            string finalcontent = "";
            try
            {
                var postdata = JsonConvert.SerializeObject(objGetEmployeeReturn);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\\", string.Empty);
                    // Any 2xx status yields "Success" whatever the body says; the body is read but
                    // its content does not affect the result.
                    finalcontent = "Success";
                    return finalcontent;
                }
            }
            catch (Exception e)
            {
                // Network and buffer failures, like a non-success status, return "".
                return finalcontent;
            }
            return "";
        }
        #endregion
        #region Geo Fence Area

        //--GET DATE TIME
        public async Task<string> GetDateTime()
        {

            var requestUri = url + "api/GetDateTime";

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                httpResponse = await httpClient.GetAsync(requestUri);
                string responseDescription = httpResponse.ToString();

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\\", string.Empty);
                    // On success the server's date-time text is returned exactly as the server
                    // formatted it, after unquoting and decoding.
                    return JsonConvert.DeserializeObject<string>(result.Substring(1, result.Length - 2)).ToString();
                }
            }
            catch (Exception e)
            {
                // On failure the device clock is used, formatted with DateTime.ToString() in the
                // current culture. Callers may therefore receive text in either the server's
                // format or the device's format.
                return DateTime.Now.ToString();
            }
            return DateTime.Now.ToString();
        }

        //--GET GEO FENCE PARAMS
        public async Task<List<objGeoParamsReturn>> GetGeoFenceParameters()
        {
            var requestUri = url + "api/GetGeoFenceParameters";

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                httpResponse = await httpClient.GetAsync(requestUri);
                string responseDescription = httpResponse.ToString();

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    // The array is unwrapped with the bracket replacements; a null cast result
                    // means the reply was not an array of parameter objects.
                    result = result.Replace("\"[", "[");
                    result = result.Replace("]\"", "]");
                    result = result.Replace("\\", string.Empty);
                    return JsonConvert.DeserializeObject(result, typeof(List<objGeoParamsReturn>))
                        as List<objGeoParamsReturn>;
                }
            }
            catch (Exception e)
            {
                return null;
            }
            return null;
        }

        //--GET PARAMS 
        public async Task<List<objParamsReturn>> GetParams()
        {

            var requestUri = url + "api/GetParams";

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            try
            {
                httpResponse = await httpClient.GetAsync(requestUri);
                string responseDescription = httpResponse.ToString();

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\"[", "[");
                    result = result.Replace("]\"", "]");
                    result = result.Replace("\\", string.Empty);
                    // Parameters are decoded in the same way as GetGeoFenceParameters but into
                    // objParamsReturn; null is returned on any failure.
                    return JsonConvert.DeserializeObject(result, typeof(List<objParamsReturn>))
                        as List<objParamsReturn>;
                }
            }
            catch (Exception e)
            {
                return null;
            }
            return null;
        }


        //--POST Geo Tag Record
        public async Task<string> SetGeoTagRecord(string Userid, string LocationName, string Latitude, string Longitude, string Status, string createdDate)
        {

            var requestUri = url + "api/SetGeoTagRecord";
            // The coordinates and the created date are sent as strings exactly as the caller
            // formatted them.
            objGetEmployeeReturn objGetEmployeeReturn = new objGetEmployeeReturn();
            objGetEmployeeReturn.UserId = Userid;
            objGetEmployeeReturn.LocationName = LocationName;
            objGetEmployeeReturn.Latitude = Latitude;
            objGetEmployeeReturn.Longitude = Longitude;
            objGetEmployeeReturn.Status = Status;
            objGetEmployeeReturn.CreatedDate = createdDate;

            HttpResponseMessage httpResponse = null;
            HttpClient httpClient = new HttpClient();
            httpClient.MaxResponseContentBufferSize = 256000;
            string finalcontent = "";
            try
            {
                var postdata = JsonConvert.SerializeObject(objGetEmployeeReturn);
                StringContent httpContent = new StringContent(postdata, Encoding.UTF8, "application/json");
                httpResponse = await httpClient.PostAsync(requestUri, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var result = await httpResponse.Content.ReadAsStringAsync();
                    result = result.Replace("\\", string.Empty);
                    // As in GF_IUDataDownload, any 2xx status returns "Success" without inspecting
                    // the body, and every failure returns "".
                    finalcontent = "Success";
                    return finalcontent;
                }
            }
            catch (Exception e)
            {
                return finalcontent;
            }
            return "";
        }
        #endregion
    }
}
