using System;

namespace AlraRa
{
    /// <summary>
    /// What MT4 reports of the account and what password.txt holds, for a licence request.
    /// </summary>
    internal class fxiLicenseInfo
    {
        public double AccountBalance = 0;
        public String AccountCompany = "";
        public String AccountName = "";
        public uint AccountNumber = 0;
        public int isdemo = 0;
        public DateTime lastTrade;
        public String UserName = "";
        public String PassWord = "";
    }
}
