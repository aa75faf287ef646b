/*
 * Reads a user's licence from a SQL Server database in one call and then answers questions about
 * it from memory. updateLicenseTableFromDatabase must succeed first, because it alone sets
 * isLicenseLoaded. The other methods read user, account and software only after checking that
 * flag. renewLicense tells the caller when to reload, and checkLicense combines the user's state,
 * the subscription and product expiry, and the machine's network adapters. All expiry tests go
 * through hasExpired against local time.
 */
using System;
using System.Collections;
using System.Data.SqlClient;

namespace AlraRa
{
    /// <summary>
    /// The user's licence held in memory: the user, account and software rows that the licence
    /// database (the FXI SQL Server that also receives the trade history) holds for them.
    /// </summary>
    internal class fxiLicenseFile
    {
        /// <summary>
        /// Each load opens a new connection with this string and closes it when the load ends.
        /// </summary>
        private const String connectionString = "Data Source=tcp:sql.tradehistory.example;" +
            "Initial Catalog=<DATABASE_NAME>;" +
            "User ID=<DATABASE_USER>;" +
            "Password=<DATABASE_PASSWORD>;";

        /// <summary>
        /// These are set only after a full load. After a failed load they keep earlier values, so
        /// isLicenseLoaded tells whether they are current.
        /// </summary>
        public String username = null;
        public String password = null;
        public uint accountnumber = 0;
        public bool isLicenseLoaded = false;

        protected fxiUserInfo user = null;
        protected fxiAccountInfo account = null;
        /// <summary>
        /// Emptied at the start of every load, so rows never pile up across reloads.
        /// </summary>
        protected ArrayList software = new ArrayList();

        /// <summary>
        /// Reads the licence of the user and account from the database.
        /// Returns 0, -1 when the database can't be read, -2 for an unknown user or password,
        /// -3 for an account that isn't the user's.
        /// </summary>
        public int updateLicenseTableFromDatabase(fxiLicenseInfo info)
        {
            // Reset first, so every early return (-1, -2 or -3) leaves no licence loaded.
            isLicenseLoaded = false;
            software.Clear();
            try {
                using (SqlConnection sqlConn = new SqlConnection(connectionString)) {
                    sqlConn.Open();
                    SqlCommand sqlCmd = sqlConn.CreateCommand();

                    // The case-sensitive collation makes "Bob" and "bob" different users, whatever
                    // the collation of the columns.
                    sqlCmd.CommandText = "SELECT * FROM fxiUsers WHERE strUserName = @UserName COLLATE SQL_LATIN1_General_CP1_CS_AS" +
                                         " AND strPassword = @Password COLLATE SQL_LATIN1_General_CP1_CS_AS";
                    sqlCmd.Parameters.AddWithValue("@UserName", info.UserName);
                    sqlCmd.Parameters.AddWithValue("@Password", info.PassWord);
                    using (SqlDataReader sqlReader = sqlCmd.ExecuteReader()) {
                        if (!sqlReader.Read()) {
                            return (-2);
                        }
                        user = new fxiUserInfo();
                        // A NULL id throws InvalidCastException here. That is a SystemException,
                        // so the load returns -1.
                        user.iUserID = (int)sqlReader["iUserID"];
                        // A bit column reads as bool, so this stores "True" or "False", the text
                        // checkLicense compares. NULL gives "".
                        user.bUserActive = sqlReader["bUserActive"].ToString();
                        user.strUserName = sqlReader["strUserName"].ToString();
                        user.strMACID1 = sqlReader["strMACID1"].ToString();
                        user.strMACID2 = sqlReader["strMACID2"].ToString();
                        user.strMACID3 = sqlReader["strMACID3"].ToString();
                        user.strMACID4 = sqlReader["strMACID4"].ToString();
                        // NULL becomes null, which hasExpired treats as expired.
                        user.dSubscriptionExpiry = sqlReader["dSubscriptionExpiry"] as DateTime?;
                    }

                    sqlCmd.CommandText = "SELECT * FROM fxiAccounts WHERE iUserID = @UserID AND strAccountNumber = @AccountNumber";
                    // The command is reused, so the user query's parameters are cleared first. The
                    // account number is matched as the text of the uint.
                    sqlCmd.Parameters.Clear();
                    sqlCmd.Parameters.AddWithValue("@UserID", user.iUserID);
                    sqlCmd.Parameters.AddWithValue("@AccountNumber", info.AccountNumber.ToString());
                    using (SqlDataReader sqlReader = sqlCmd.ExecuteReader()) {
                        if (!sqlReader.Read()) {
                            // A failure here has already replaced user while account still holds
                            // an earlier read, so isLicenseLoaded must stay false.
                            return (-3);
                        }
                        account = new fxiAccountInfo();
                        account.iUserID = user.iUserID;
                        account.iAccountID = (int)sqlReader["iAccountID"];
                        account.strAccountName = sqlReader["strAccountName"].ToString();
                        account.strAccountNumber = sqlReader["strAccountNumber"].ToString();
                    }

                    // Every software row is loaded, with no filter by user or account.
                    sqlCmd.CommandText = "SELECT * FROM fxiSoftware";
                    sqlCmd.Parameters.Clear();
                    using (SqlDataReader sqlReader = sqlCmd.ExecuteReader()) {
                        while (sqlReader.Read()) {
                            fxiSoftwareInfo sw = new fxiSoftwareInfo();
                            sw.strSoftwareName = sqlReader["strSoftwareName"].ToString();
                            sw.strGUID = sqlReader["strGUID"].ToString();
                            sw.dExpirationDate = sqlReader["dExpirationDate"] as DateTime?;
                            software.Add(sw);
                        }
                    }
                }
            } catch (SystemException e) {
                Module1.fxiDebug("fxiLicenseFile) License Database ERROR: " + e.Message);
                // Connection, query and cast errors all end here. Earlier returns pass through the
                // using blocks, which close the reader and the connection.
                return (-1);
            }

            username = info.UserName;
            password = info.PassWord;
            accountnumber = info.AccountNumber;
            isLicenseLoaded = true;
            return (0);
        }

        /// <summary>
        /// Writes the licence to the debug output.
        /// </summary>
        public void DisplayLicenseFile()
        {
            // The early return is needed because user and account may be null, or left from an
            // earlier load.
            Module1.fxiDebug("License Loaded:  " + isLicenseLoaded);
            if (!isLicenseLoaded) {
                return;
            }
            Module1.fxiDebug("\tUser Name:      " + user.strUserName + " (Active: " + user.bUserActive + ", Expires: " + user.dSubscriptionExpiry + ")");
            Module1.fxiDebug("\tAccount:        " + account.strAccountName + " #" + account.strAccountNumber);
            foreach (fxiSoftwareInfo sw in software) {
                Module1.fxiDebug("\tSoftware:       " + sw.strSoftwareName + " {" + sw.strGUID + "} Expires: " + sw.dExpirationDate);
            }
        }

        /// <summary>
        /// True when the licence must be read again: none is loaded, it is another account's, or it expired.
        /// </summary>
        public bool renewLicense(String name, String number)
        {
            if (!isLicenseLoaded) {
                return (true);
            }
            // Both values are compared as exact strings against the loaded account.
            if (account.strAccountName != name || account.strAccountNumber != number) {
                return (true);
            }
            // A null subscription expiry counts as expired, so such a licence always asks to be
            // renewed.
            return (hasExpired(user.dSubscriptionExpiry));
        }

        /// <summary>
        /// True for a loaded licence of an active user, holding the software with that GUID unexpired,
        /// on a machine with a network adapter whose MAC address the user registered.
        /// </summary>
        public bool checkLicense(String guid)
        {
            bool licensed = false;

            // The active flag must be exactly "True", the text the load stored for a true bit.
            if (!isLicenseLoaded || user.bUserActive != "True" || hasExpired(user.dSubscriptionExpiry)) {
                return (false);
            }
            foreach (fxiSoftwareInfo sw in software) {
                // Any row with this GUID that has not expired is enough, even if other rows with
                // the same GUID have expired.
                if (sw.strGUID == guid && !hasExpired(sw.dExpirationDate)) {
                    licensed = true;
                }
            }
            if (!licensed) {
                return (false);
            }

            // The adapter check runs last, only for licences that passed everything else. A match
            // with any of the four stored ids passes.
            fxiMAC mac = new fxiMAC();
            mac.FillMACTable();
            return (mac.ContainsMAC(user.strMACID1) || mac.ContainsMAC(user.strMACID2) ||
                    mac.ContainsMAC(user.strMACID3) || mac.ContainsMAC(user.strMACID4));
        }

        private static bool hasExpired(System.ValueType date)
        {
            // A DateTime? boxes to null when it has no value, which counts as expired. Otherwise
            // an expiry one second before now is expired.
            return (date == null || (DateTime)date < DateTime.Now);
        }
    }
}
