using System;
using System.Collections;
using System.Diagnostics;

namespace AlraRa
{
    /// <summary>
    /// The library's static state, shared by every call that MT4 makes into it.
    /// </summary>
    internal static class FXILibrary
    {
        public static int LibraryLoaded = 0;
        public static bool firstTimeDLL_Loaded = true;
        public static bool fxiChannelOpen = false;
        public static FXITraderHelperServerInterfaceContractClient fxiClient = null;
        public static Process fxiClientProcess = null;
        public static fxiLicenseFile fxiLicense = null;
        public static String fxiLastErrorMessage = "No Error";
        public static bool bPlaySound = true;
        public static ArrayList fxiTradeTable = new ArrayList(32);
        public static int userIsOEM = 0;
        public static String fxiLibraryID = "5c1f4b1e-8a47-4f0e-9d3a-2b6f0c7e91d4";

        /// <summary>
        /// Loads the library's version, named as the update server names its version directories.
        /// </summary>
        public static String LoadLibVersion()
        {
            return typeof(FXILibrary).Assembly.GetName().Version.ToString();
        }
    }
}
