/*
 * Collects the MAC addresses of IP-enabled network adapters through the WMI class
 * Win32_NetworkAdapterConfiguration into a hashtable, so callers can test an address with
 * ContainsMAC or count them. The constructor creates the table empty, and FillMACTable clears and
 * refills it, so lookups reflect only the latest fill.
 */
using System;
using System.Linq;
using System.Management;					// Used by MAC Address import from network adapter
using System.Collections;					// Needed to Handle the hashtable

namespace AlraRa
{ 
    internal class fxiMAC
    {
	    /// <summary>
	    /// Each MAC string is both key and value, so an address shared by several adapters is
	    /// stored once.
	    /// </summary>
	    protected Hashtable macTable ;
	
        public bool ContainsMAC(string mac) { return macTable.Contains(mac); }
        public int Count() { return macTable.Count; }
        public void ClearMACTable() { macTable.Clear(); }

        public void FillMACTable()
        {
            ManagementClass mc = null;
            ManagementObjectCollection moc = null;
            ManagementObjectCollection.ManagementObjectEnumerator moc_en=null;
			ManagementObject mo=null;
			string MAC=null;
			System.SystemException se=null;
            
            try{
                mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                moc= mc.GetInstances();
                int HowMany = 0 ;
                // Clearing before the loop keeps addresses from an earlier fill from lingering.
                macTable.Clear();

                moc_en= moc.GetEnumerator();
                while(moc_en.MoveNext()) {		
                    mo=(ManagementObject)moc_en.Current;
                    if ((bool)mo.Properties["IPEnabled"].Value)
                    {
                        MAC = mo.Properties["MACAddress"].Value.ToString();
                        Module1.fxiDebug("MAC Address " + HowMany + ": " + MAC); 
                        if ( !(macTable.Contains(MAC)) )
                        {
                            macTable.Add(MAC, MAC);
                        }
                        // HowMany counts every IP-enabled adapter, duplicates included, and only
                        // numbers the debug lines.
                        HowMany++;
                    } // if
                } // while
            }
            catch(SystemException ex)
            {
                se=ex;
                Module1.fxiDebug("ERROR (MAC): "+ se.Message );
                // The error is logged and passed to the caller, and the table may be left partly
                // filled.
                throw se;
            }
            finally
            {
                // The enumerator is disposed even when the exception was rethrown.
                if (moc_en != null)
                {
                    moc_en.Dispose();
                }
            }
        }


        // ---------- MAIN ------------
        public fxiMAC() {
		    // Starts with capacity 8 and load factor 1.0, and grows if more addresses are added.
		    macTable = new Hashtable(8, 1.0f); 
        }
    } // class
}  // ns
