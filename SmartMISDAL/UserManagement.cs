/*
 * Holds one user account's fields as independent settable properties: login, password and
 * one-time-code strings, email, employee code, device and per-platform version strings. Nothing
 * validates or links them, and Active is false until set.
 */
using System;

namespace SmartMISDAL
{
    public class UserManagement
    {
        public int UserId { get; set; }
        public string LoginId { get; set; }
        public string PWord { get; set; }
        public Boolean Active { get; set; }
        public string UserType { get; set; }
        public String NewPword { get; set; }
        public string Empcode { get; set; }
        public string AndroidDevice { get; set; }
        public string Email { get; set; }
        public string OTP {get;set;}
        public string DeviceSerial { get; set; }
        public string VersionCodeForAndroid { get; set; }
        public string VersionCodeForIOS { get; set; }
        public string sOTP { get; set; }
    };
}
