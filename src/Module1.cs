/*
 * Exposes static entry points, taking raw ANSI strings and pointers, that a native trading
 * terminal calls to compute price-based indicators, manage shared library state, authenticate a
 * licence and talk over WCF to a separate helper application. The indicator functions count bars
 * back from the end of a RateInfo array and pass each bar through a GetPrice overload, which picks
 * a price kind and may return its reciprocal. fxiInitializeLibrary and fxiDeinitializeLibrary keep
 * a load counter in FXILibrary, so the first caller builds the shared objects and the last caller
 * releases them. Almost every remote wrapper first checks FXILibrary.fxiChannelOpen, clears that
 * flag when a CommunicationException shows the channel has failed, and leaves text in
 * FXILibrary.fxiLastErrorMessage for the caller to read. Order traffic follows start, add and
 * complete calls, and the counts returned by the get methods size the pointer buffers that the
 * fill methods write into.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Diagnostics;

using AlraRa;
using System.Windows.Forms;
using System.ServiceModel;
using System.Collections;

using System.Security.Permissions;
using System.IO;

using System.Net;
using System.Runtime.Serialization.Formatters.Soap;

using System.Runtime.Serialization.Formatters.Binary;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Security;

internal unsafe partial class Module1
{
	/// <summary>
	/// Price selectors accepted by all three GetPrice overloads; any other value makes GetPrice
	/// return 0, and so makes every indicator here treat that bar as a zero price.
	/// </summary>
	private const int PRICE_CLOSE = 0;
	private const int PRICE_OPEN = 1;
	private const int PRICE_HIGH = 2;
	private const int PRICE_LOW = 3;
	private const int PRICE_MEDIAN = 4;
	private const int PRICE_TYPICAL = 5;
	private const int PRICE_WEIGHTED = 6;
	private const int PRICE_AVERAGE = 7;
	private const int PRICE_TDAVERAGE = 8;

	/// <summary>
	/// Native C-runtime string copy. fxi_OrderReadNew uses it so that each string handed back
	/// through an MqlStr field is a separate heap copy made by the C runtime, and this method never
	/// frees those copies.
	/// </summary>
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_strdup", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern sbyte* _strdup(sbyte* p0);

/// <summary>
/// Handles debugging of FX Internals Library internal functions .
/// </summary>
/// <param name="mes">Mes displayed in the debug window</param>
internal static void fxiDebug(String mes)
{
	// Debug.WriteLine is conditional on the DEBUG symbol, so the trace text written by every fxi
	// method reaches listeners only when this assembly is built with that symbol defined.
	System.Diagnostics.Debug.WriteLine(mes);
}

/// <summary>
/// Tests an indicator value .
/// </summary>
/// <param name="Rates">Rates.</param>
/// <param name="MaximumRecords">MaximumRecords</param>
/// <param name="Shift">Shift</param>
/// <param name="PriceType">Price Type</param>
/// <param name="Invert">Invert</param>
internal static double fxiTestIndicator(RateInfo* Rates, int MaximumRecords, int Shift, int PriceType, int Invert)
{
	// Shift counts back from the newest bar, which sits at index MaximumRecords - 1. With
	// MaximumRecords 100, Shift 0 reads index 99 and Shift 5 reads index 94; a Shift at or past
	// MaximumRecords returns 0 without touching the array.
	int		pos;
	double	fprice;

	// Do some testing
	if(Shift >= MaximumRecords)
		return(0);
	
	// Reverse the rates, until we find the Rates array index of interest.
	pos = MaximumRecords - Shift - 1;
	// The price kind and the reciprocal rule both come from GetPrice, so a near-zero price and an
	// unknown PriceType both come back as 0.
	fprice = GetPrice(Rates[pos].high,Rates[ pos].low, Rates[pos].open, Rates[pos].close, PriceType, Invert);

	return(fprice);						// return test value
}

/// <summary>
/// FX Internals SMA (Simple Moving Average) indicator - returns the indicator result on the bar with shift=shift.
/// </summary>
/// <param name="Rates">Rates.</param>
/// <param name="MaximumRecords">MaximumRecords</param>
/// <param name="MAShift">MA Shift</param>
/// <param name="Period">Period</param>
/// <param name="pricetype">Price Type</param>
/// <param name="invert">Invert</param>
internal static double fxiSMA(RateInfo* Rates, int MaximumRecords, int MAShift, int Period, int pricetype, int invert)
{
	// Averages Period prices, starting at the bar MAShift back from the newest and walking to
	// older bars, then dividing by Period. Example: MaximumRecords 10, MAShift 0 and Period 3 read
	// indices 9, 8 and 7 and return their mean.
	int		a, i;
	double	result = 0;
	double	v1;

	// Do some testing
	if(Period+MAShift >= MaximumRecords)
		return(0);

	// The guard above requires Period + MAShift < MaximumRecords, so the oldest index read,
	// MaximumRecords - MAShift - Period, is at least 1 and the loop stays inside the array.
	for(i=0;i<Period;i++)
	{
		// Reverse the rates, until we find the Rates array index of interest.
		a=MaximumRecords - MAShift - i - 1;

		v1 = GetPrice(Rates[a].high,Rates[ a].low, Rates[a].open, Rates[a].close, pricetype, invert);

		result = result + v1;
	}
	// Bars whose price GetPrice maps to 0 are still counted and pull the average down. A Period of
	// 0 skips the loop and returns 0.0 / 0, which is NaN.
	return(result/Period);
}

/// <summary>
/// FX Internals EMA (Exponential Moving Average) indicator - returns the indicator result on the bar with shift=shift.
/// </summary>
/// <param name="Rates">Rates.</param>
/// <param name="MaximumRecords">MaximumRecords</param>
/// <param name="MAShift">MA Shift</param>
/// <param name="LastVal">LastVal</param>
internal static double fxiEMA(RateInfo* Rates, int MaximumRecords, int MAShift, double LastVal, int Period, int pricetype, int invert)
{
	// Computes a single exponential-smoothing step for one bar. The previous result comes in as
	// LastVal, so a full series is built only by feeding each result back as LastVal for the next
	// newer bar, starting from a seed value chosen by the caller.
	int		a;
	double	result, weight;

	// Do some testing
	if(Period+MAShift >= MaximumRecords)
		return(0);

	// Reverse the rates, until we find the Rates array index of interest.
	a = MaximumRecords - MAShift - 1;
	// Smoothing weight 2 / (Period + 1). Period 9 gives 0.2, so the result is 0.2 times this bar's
	// price plus 0.8 times LastVal; Period 1 gives weight 1 and returns the bar's price alone.
	weight = 2.0 / (1 + Period);

	// Only the bar at MAShift is read, yet the guard above still demands Period + MAShift <
	// MaximumRecords, so a small array returns 0 even though that bar exists.
	double v1 = GetPrice(Rates[a].high,Rates[ a].low, Rates[a].open, Rates[a].close, pricetype, invert);

	result = weight*v1 + (1-weight)*LastVal;

	return(result);
}

/// <summary>
/// FX Internals Momentum indicator - returns the indicator result on the bar with shift=shift
/// </summary>
/// <param name="Rates">Rates.</param>
/// <param name="MaximumRecords">MaximumRecords</param>
/// <param name="MAShift">MA Shift</param>
/// <param name="Period">Period</param>
/// <param name="pricetype">Price Type</param>
/// <param name="invert">Invert</param>
internal static double fxiMomentum(RateInfo* Rates, int MaximumRecords, int MAShift, int Period, int pricetype, int invert)
{
	// Expresses the price MAShift bars back (index b) as a percentage of the price Period bars
	// older still (index a). Example: MaximumRecords 50, MAShift 0 and Period 10 read indices 49
	// and 39; raw prices 1.10 and 1.00, fetched with a nonzero invert, give 110.
	int	    a,b;
	double  result;	
	
	// Do some testing
	if(Period+MAShift >=MaximumRecords)
		return(0);
	
	// Reverse the rates, until we find the Rates array index of interest.
	b = MaximumRecords - MAShift - 1;
	// The guard keeps a at 0 or more: Period + MAShift < MaximumRecords means MaximumRecords -
	// MAShift - Period - 1 >= 0.
	a = MaximumRecords - MAShift - Period - 1;

	double v1 = GetPrice(Rates[b].high,Rates[ b].low, Rates[b].open, Rates[b].close, pricetype, invert);
	double v2 = GetPrice(Rates[a].high,Rates[ a].low, Rates[a].open, Rates[a].close, pricetype, invert);

	// Both prices must exceed 0.0001. Because GetPrice maps missing or tiny prices to 0, the
	// result falls back to the neutral 100 instead of dividing by zero.
	if (v1 > 0.0001 && v2 > 0.0001)
	{
  		result = v1*100 / v2;
	} else {
		result= 100;
	}
	return(result);
}


/// <summary>
/// FX Internals FIR (Finite Impulse Response) indicator - returns the indicator result on the bar with shift=shift.
/// </summary>
/// <param name="Rates">Rates.</param>
/// <param name="MaximumRecords">MaximumRecords</param>
/// <param name="MAShift">MA Shift</param>
/// <param name="Coeff">Coeff</param>
/// <param name="FIRLen">FIR Length</param>
/// <param name="pricetype">Price Type</param>
/// <param name="invert">Invert</param>
internal static double fxiFIRFilter(RateInfo* Rates, int MaximumRecords, int MAShift, double* Coeff, int FIRLen, int pricetype, int invert)
{
	// Forms a weighted sum over FIRLen bars, newest first: Coeff[0] multiplies the bar MAShift
	// back from the newest, Coeff[1] the bar before it, and so on. Coeff must point to at least
	// FIRLen doubles, and the sum is not divided by anything, so the scale of the output depends
	// entirely on the coefficients.
	int	a;
	double	sum=0;
	double	lv;


	// Traces the invert flag only for shifts 0, 1 and 2, which limits debug output when the filter
	// is evaluated for every bar.
	if(MAShift<3){fxiDebug("Invert = "+invert);}

	// Do some testing
	if(FIRLen+MAShift >= MaximumRecords)
		return(0);

	// The guard requires FIRLen + MAShift < MaximumRecords, so the oldest bar read, MaximumRecords
	// - MAShift - FIRLen, is at least 1.
	for(a=0;a<FIRLen;a++)
	{
		// Reverse the rates, until we find the Rates array index of interest.
		int sh = MaximumRecords - MAShift - a - 1;

		// Uses the pointer overload of GetPrice; Rates + sh advances by whole RateInfo elements,
		// so sh is a bar index, not a byte offset.
		lv = Coeff[a]* GetPrice(Rates + sh, pricetype, invert);
		sum += lv;
	}
	return(sum);
}

/// <summary>
/// Adds the two arguments and echoes the sum to the trace, giving the caller a round-trip check
/// that calls into the library arrive with their arguments intact.
/// </summary>
internal static int fxi_SimpleTest(int A, int B)
{
  fxiDebug("FXI) A + B = " + A + " + "+B + " = " + (A+B));

  return A+B;
}

/// <summary>
/// Reference-counts library users. Only a call that finds LibraryLoaded at 0 or below resets the
/// channel flag, the client and the helper-process fields, loads the version and builds a new
/// licence object; later calls only increment the count. It returns 0, or -1 after a message box
/// when a SystemException escapes.
/// </summary>
internal static int fxiInitializeLibrary()
{
	int	retval = 0;
	try {
	fxiDebug("FX Internals Library - fxiInitializeLibrary START");

	// A negative count, which surplus deinitialise calls can leave, is normalised to 0 before the
	// shared state is rebuilt.
	if (FXILibrary.LibraryLoaded <= 0) {
		FXILibrary.LibraryLoaded = 0;

		FXILibrary.fxiChannelOpen = false;
		FXILibrary.fxiClient = null;
		FXILibrary.fxiClientProcess = null;
		FXILibrary.LoadLibVersion() ;

		/* Create License File */
		FXILibrary.fxiLicense = new fxiLicenseFile();
		fxiDebug("FX Internals Library - License File Object Created");

		
		// The count is raised only after the licence object exists, so an exception during setup
		// leaves the counter where it was and the next call retries the full setup.
		FXILibrary.LibraryLoaded ++;
	} else {

		// Later users share the objects already built; each of these calls must be matched by one
		// fxiDeinitializeLibrary call for teardown to happen.
		FXILibrary.LibraryLoaded ++;
	}

	fxiDebug("FX Internals Library Init Count: " + FXILibrary.LibraryLoaded);
	} catch (SystemException e) {
		System.Windows.Forms.MessageBox.Show(e.Message, "FX Internals Library - fxiInitializeLibrary Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
		retval = -1;
	}

	return (retval);
}

/// <summary>
/// Decrements before anything else, so the shared objects are torn down only by the call that
/// brings the count to 0 or below.
/// </summary>
internal static void fxiDeinitializeLibrary()
{
	FXILibrary.LibraryLoaded --;
	try {
		if (FXILibrary.LibraryLoaded <= 0) {
			// The channel flag is cleared before any disposal, so remote wrappers refuse to use
			// the client from this point even if a Dispose below throws.
			FXILibrary.fxiChannelOpen = false;

			/* Destroy Client */
			if (FXILibrary.fxiClient != null)
			{
				((IDisposable)FXILibrary.fxiClient).Dispose();
				fxiDebug("FX Internals Library - fxiClient Destroyed");
			}

			if (FXILibrary.fxiClientProcess != null) 
			{
				// Dispose releases the Process object only; the helper program keeps running
				// unless fxi_StopProcess has already ended it.
				FXILibrary.fxiClientProcess.Dispose();
				fxiDebug("FX Internals Library - fxiClientProcess Destroyed");
			}

			/* Destroy License File */
			if (FXILibrary.fxiLicense != null)
			{
				// The licence object is disposed only if it implements IDisposable. The field is
				// then set to null either way, so fxiCheckAuthentication builds a fresh one on its
				// next call and fxiRunAuthentication reports it as missing.
				IDisposable license = FXILibrary.fxiLicense as IDisposable;
				if (license != null) {
					license.Dispose();
				}
				fxiDebug("FX Internals Library - License File Object Destroyed");
			}
			// Cleared outside the null test so the field is null after teardown whatever state it
			// was in.
			FXILibrary.fxiLicense = null;

			// Pins the count at 0 so surplus deinitialise calls do not drive it further negative.
			FXILibrary.LibraryLoaded = 0;
		}
	} catch (SystemException e) {
		fxiDebug("FX Internals Library DeInit Error: " + e.Message);
	} finally {
		fxiDebug("FX Internals Library DeInit Count: " + FXILibrary.LibraryLoaded);
	}
}

[return: MarshalAs(UnmanagedType.U1)]
internal static bool fxiRunAuthentication(sbyte* filepath, sbyte* accountcompany, sbyte* accountname, int accountnumber, sbyte* indpath, sbyte* fxiversion, sbyte* fxiguid, sbyte* libpath, int isdemo, int last_trade_date, double accountbalance)
{
	// Authenticates the terminal account. It finds an encrypted credentials file, decrypts the
	// user name and password, traces the environment and file checksums, refreshes the licence
	// table from the database when needed, and finally returns the licence check for the caller's
	// GUID. It returns false when no credentials file exists, when reading it fails, or when a
	// required licence refresh reports a negative status.
	String		path;
	String		indname;
	String		accompany;
	String		accname;
	int			acnumber;
	String		fxi_version;
	String		guid;
	String		fxilibpath;
	String		fxilibversion;
	String		fxiLibraryID;
	String		username = null;
	String		password = null;
	String		subfolder = null;
	bool		demo;

	username = null;
	password = null;
	fxilibversion = null;
	fxilibpath = null;
	guid = null;
	fxi_version = null;
	indname = null;
	accompany = null;
	BinaryFormatter         rdyformatter = null;
	FileStream              myfilestream1 = null;
	fxiFileCRC32			checkCRC32	    = null;
	fxiLicenseInfo			mylicinfo		= null;
	fxiLicenseInfo			mylicinfo2		= null;
	fxiUpdateHandler		fxiupdater		= null;
	fxiLicenseInfo			mylicinfo3		= null;
	System.Reflection.Assembly Assemb	= null;
	Object			 		obj			= null;
	fxiFileCRC32			mycrc32		= null;
	IDisposable				oldlicense		= null;
	DateTime				temptime		=   new DateTime(1970,1,1,0,0,0);

	// Paths arrive as ANSI strings and may carry a "file:\" prefix, which is stripped before the
	// path is used for file checks.
	path =  AnsiToString(filepath);
	path = path.Replace("file:\\", "");

	accompany = AnsiToString(accountcompany);
	accname = AnsiToString(accountname);
	acnumber = accountnumber;
	indname = AnsiToString(indpath);
	indname = indname.Replace("file:\\", "");
	fxi_version = AnsiToString(fxiversion);
	guid = AnsiToString(fxiguid);
	fxilibpath = AnsiToString(libpath);
	fxilibpath = fxilibpath.Replace("file:\\", "");
	// Also refreshes the library version; the value is only traced here.
	fxilibversion = FXILibrary.LoadLibVersion();
	fxiLibraryID = FXILibrary.fxiLibraryID;

	// Only isdemo equal to 1 counts as a demo account; every other value, including 2 or -1, is
	// treated as live.
	if (isdemo == 1 ) 
	    demo = true;
	else
	    demo = false;

	// Placeholder values. They are replaced by the decrypted credentials, and any failure before
	// that returns false, so they never reach the licence refresh.
	username = "NULL";
	password = "NULL";

	fxiDebug ("---> FXI Internals Library: Begin Authentication Session <---\n");

	// The checks below run in order and the last match wins: the libraries folder overrides the
	// dlls folder, which overrides the terminal root. The first test applies only when the account
	// company text matches one specific name, and it sets the same empty subfolder as this
	// default.
	subfolder = String.Empty;

	// An empty subfolder means the credentials file and the creator executable are looked for
	// directly in path.
	if (accompany.Contains("TradeStation") == true && System.IO.File.Exists(path + "\\password.txt") == true) { 
		subfolder = ""; 
	}
	// Chosen when experts\dlls holds the file, unless experts\libraries also holds one.
	if (System.IO.File.Exists(path + "\\experts\\dlls\\password.txt") == true) { 
		subfolder = "\\experts\\dlls"; 
	}
	// Checked last, so it takes precedence whenever this folder holds the file.
	if (System.IO.File.Exists(path + "\\experts\\libraries\\password.txt") == true) { 
		subfolder = "\\experts\\libraries"; 
	}


	// Traces the location chosen by the tests above; this is the path opened below.
	fxiDebug("Password.txt Path = " + path + subfolder + "\\password.txt");

	// Any one of four locations satisfies this test; the last, with no separator, matches a path
	// that already ends in a backslash.
	if (System.IO.File.Exists(path + "\\experts\\dlls\\password.txt") != true && System.IO.File.Exists(path + "\\experts\\libraries\\password.txt") != true && 
		System.IO.File.Exists(path + "\\password.txt") != true && System.IO.File.Exists(path+ "password.txt") != true )
	{
		fxiDebug("No password.txt file");
		FXILibrary.fxiLastErrorMessage = "No password.txt file";
		return(false);
	}else
	{
		try {
			// The file holds a binary-serialised fxiUserPass object whose type is defined in a
			// separate creator executable.
			myfilestream1 = System.IO.File.OpenRead(path + subfolder + "\\password.txt");
			rdyformatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

			// Dependency:
			//		- FXIPasswordCreator executable assembly

			rdyformatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple; 

			fxiDebug("Looking For FXIPasswordCreator.exe @ " + path + subfolder + "\\FXIPasswordCreator.exe") ;
			// The creator executable is loaded from the same folder as the credentials file, which
			// puts its assembly into the current domain before deserialisation.
			Assemb = System.Reflection.Assembly.LoadFrom(path + subfolder + "\\FXIPasswordCreator.exe");
			// The binder is given every assembly loaded in the current domain at this moment,
			// which now includes the creator executable loaded just above.
			rdyformatter.Binder = new AssemblySerializationBinder(AppDomain.CurrentDomain.GetAssemblies());

			obj = rdyformatter.Deserialize(myfilestream1);

			// The deserialised object is cast to fxiUserPass and both fields are decrypted. Any
			// SystemException in this block, such as a missing creator executable, an object of
			// another type or a decryption failure, is traced and ends authentication with false.
			username = fxiEncryption.DecryptString(((fxiUserPass)obj).encuser);
			password = fxiEncryption.DecryptString(((fxiUserPass)obj).encpass);
			fxiDebug("Decrypted: " + username);
			fxiDebug("Decrypted: ********");
			myfilestream1.Close();
		} catch (SystemException e) {
			fxiDebug(e.Message + ", " + e.StackTrace);
			return (false);
		}

		// last_trade_date is a count of seconds since the Unix epoch; 0 or a negative value leaves
		// the epoch itself. Example: 86400 gives the epoch plus one day.
		DateTime last_trade = new DateTime(1970,1,1,0,0,0);
		if (last_trade_date > 0) {
			last_trade = temptime.AddSeconds(last_trade_date);
		} else {
			last_trade = temptime;
		}

		fxiDebug("Registration Information From MT4:");
		fxiDebug("\tUser Name:         " + username);
		fxiDebug("\tPassword:          ********");
		fxiDebug("\tAccount Company:   " + accompany);
		fxiDebug("\tAccount Name:      " + accname);
		fxiDebug("\tAccount Number:    " + acnumber);
		fxiDebug("\tLast Trade    :    " + last_trade.Month + "-"+ last_trade.Day + "-" + last_trade.Year);
		fxiDebug("\tAccount Balance:   " + accountbalance.ToString());
		fxiDebug("\tRegister Software: " + indname);
		fxiDebug("\tVersion Number:    " + fxi_version);
		fxiDebug("\tGUID Number:       " + guid);
		fxiDebug("\tFXI Library:       " + fxilibpath);
		fxiDebug("\tFXI Lib. Version:  " + fxilibversion);
		fxiDebug("\tFXI Lib GUID:      " + fxiLibraryID + "\n");

		// Checksums of the indicator file and of this library are computed and written to the
		// trace only; they do not affect the result.
		checkCRC32 = new fxiFileCRC32();
		try {
		mycrc32 = checkCRC32;
		uint temp2 = 0;
		uint temp1 = 0;
		// FileCRC writes the checksum through its ref argument; both start at 0, so 0 is what gets
		// traced if the method leaves them unchanged.
		mycrc32.FileCRC(indname, ref temp2);	
		mycrc32.FileCRC(fxilibpath, ref temp1);
		fxiDebug ("Software CRC32 Information:");
		fxiDebug("Indicator CRC32:   " + temp2);
		fxiDebug("FXI Library CRC32: " + temp1 + "\n\n");


		// RENEW LICENSE AND DOWNLAOD FXI UPDATE FILE()

		if (FXILibrary.firstTimeDLL_Loaded == true) {
			// Download new License File
			fxiDebug("fxiRunAuthentication) FIRST TIME DLL LOADED - D/L'ing new License File");

			// On the first authentication after the library loads, the licence table is refreshed
			// from the database unconditionally. A negative status replaces the licence object
			// with a fresh one and returns false, so firstTimeDLL_Loaded stays true and the next
			// attempt repeats this refresh.
			fxiDebug("fxiRunAuthentication) Renew License From Database");
			// Renew License
			mylicinfo = new fxiLicenseInfo();
			mylicinfo.AccountBalance = accountbalance;
			mylicinfo.AccountCompany = accompany;
			mylicinfo.AccountName = accname;
			mylicinfo.AccountNumber = (uint)acnumber;
			mylicinfo.isdemo = demo ? 1 : 0;
			mylicinfo.lastTrade = last_trade;
			mylicinfo.UserName = username;
			mylicinfo.PassWord = password;

			int return_status;
			// A negative status means failure; 0 or above is treated as success.
			return_status = FXILibrary.fxiLicense.updateLicenseTableFromDatabase(mylicinfo);
			if (return_status < 0) {
				fxiDebug("Update License Table From Database ERROR: "+return_status);

				oldlicense = (object)FXILibrary.fxiLicense as IDisposable;
				if (oldlicense != null) {
					oldlicense.Dispose();
				}
				FXILibrary.fxiLicense = new fxiLicenseFile();
				return (false);
			} else {
				fxiDebug("fxiRunAuthentication) Save New License To Disk");
				FXILibrary.fxiLicense.DisplayLicenseFile();
			}

			// Runs only after a successful refresh, and only on this first pass.
			fxiDebug("fxiUpdate) Checking for new Version ...");
			fxiupdater = new fxiUpdateHandler();
			fxiupdater.updateAlert("ftp://ftp.updates.example/", "ftpaccount", "<FTP_PASSWORD>");

			// Cleared only after the refresh and update check succeed, so the first-pass work is
			// skipped on later calls.
			FXILibrary.firstTimeDLL_Loaded = false;
		}

		// Catches the case where fxiDeinitializeLibrary has cleared the licence and no new
		// fxiInitializeLibrary has rebuilt it.
		if (FXILibrary.fxiLicense == null) {
			fxiDebug("fxiRunAuthentication) Error: fxiLicense == nullptr");
			return (false);
		}

		// When no licence is loaded a refresh is tried. Unlike the other two refresh blocks, a
		// failure here does not end the method: a fresh licence object replaces the old one and
		// the final checkLicense call decides.
		if (FXILibrary.fxiLicense.isLicenseLoaded == false) {
			// Renew License
			mylicinfo3 = new fxiLicenseInfo();
			mylicinfo3.AccountBalance = accountbalance;
			mylicinfo3.AccountCompany = accompany;
			mylicinfo3.AccountName = accname;
			mylicinfo3.AccountNumber = (uint)acnumber;
			mylicinfo3.isdemo = demo ? 1 : 0;
			mylicinfo3.lastTrade = last_trade;
			mylicinfo3.UserName = username;
			mylicinfo3.PassWord = password;

			int return_status;
			return_status = FXILibrary.fxiLicense.updateLicenseTableFromDatabase(mylicinfo3);
			if (return_status < 0) {
				oldlicense = (object)FXILibrary.fxiLicense as IDisposable;
				if (oldlicense != null) {
					oldlicense.Dispose();
				}
				FXILibrary.fxiLicense = new fxiLicenseFile();
			}

			// Runs whether or not the refresh above succeeded, on whichever licence object is now
			// current.
			FXILibrary.fxiLicense.DisplayLicenseFile();
		}

		/* Check License */
		if (FXILibrary.fxiLicense.renewLicense(accname, ""+acnumber) == true) {
			// Entered when renewLicense returns true for this account name and number, the number
			// passed as text. The refresh uses the same account fields as the blocks above, and a
			// negative status replaces the licence object and returns false.
			fxiDebug("fxiRunAuthentication) Renew License From Database");
			// Renew License
			mylicinfo2 = new fxiLicenseInfo();
			mylicinfo2.AccountBalance = accountbalance;
			mylicinfo2.AccountCompany = accompany;
			mylicinfo2.AccountName = accname;
			mylicinfo2.AccountNumber = (uint)acnumber;
			mylicinfo2.isdemo = demo ? 1 : 0;
			mylicinfo2.lastTrade = last_trade;
			mylicinfo2.UserName = username;
			mylicinfo2.PassWord = password;

			int return_status;
			return_status = FXILibrary.fxiLicense.updateLicenseTableFromDatabase(mylicinfo2);
			if (return_status < 0) {
				oldlicense = (object)FXILibrary.fxiLicense as IDisposable;
				if (oldlicense != null) {
					oldlicense.Dispose();
				}
				FXILibrary.fxiLicense = new fxiLicenseFile();
				return (false);
			} else {
				fxiDebug("fxiRunAuthentication) Save New License To Disk");
				FXILibrary.fxiLicense.DisplayLicenseFile();

			}

		} else {
			// Whichever branch ran, the result is the licence check for the caller's GUID, and the
			// finally disposes the checksum object whatever path leaves the try.
			fxiDebug("fxiRunAuthentication) License is Current");

		}

		/* Check License */
		return (FXILibrary.fxiLicense.checkLicense(guid));

		} finally {
			((IDisposable)checkCRC32).Dispose();
		}

	}
}

[return: MarshalAs(UnmanagedType.U1)]
internal static bool fxiCheckAuthentication(sbyte* fxiguid)
{
	// Reuses the licence loaded by an earlier fxiRunAuthentication; if none exists, a new licence
	// object is created and asked about the GUID. A SystemException is stored in
	// fxiLastErrorMessage, traced, shown in a message box, and gives false.
	bool					retval = false;
	String					guid = null;

	try {
		guid = AnsiToString(fxiguid);
		// The new object is stored in FXILibrary, so later checks, and fxiDeinitializeLibrary, see
		// it.
		if (FXILibrary.fxiLicense == null) {
			FXILibrary.fxiLicense = new fxiLicenseFile();
			if (FXILibrary.fxiLicense == null) {
				throw new SystemException("fxiLicense Object Not Created");
			}
		}
		retval = FXILibrary.fxiLicense.checkLicense(guid);

	} catch (SystemException e) {
		FXILibrary.fxiLastErrorMessage = e.ToString();
		fxiDebug("---> fxiCheckAuthentication) System Error: " + e.ToString());
		System.Windows.Forms.MessageBox.Show(e.Message, "---> fxiCheckAuthentication) System Error: ", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

	}

	return(retval);
}

/// <summary>
/// Any nonzero state enables sounds and 0 disables them; fxi_PlaySound reads this flag before doing
/// anything.
/// </summary>
internal static void fxi_SetPlaySound(int state)
{
	if (state == 0) {
		FXILibrary.bPlaySound = false;
	} else {
		FXILibrary.bPlaySound = true;
	}

}

/// <summary>
/// Returns at once when sounds are disabled. Otherwise it loads and plays the named file, and a
/// missing or unreadable file raises an exception that is traced rather than passed to the caller.
/// </summary>
internal static void fxi_PlaySound(sbyte* soundfile)
{
	System.Media.SoundPlayer		playsound = null;
	String							snd;

	if (!FXILibrary.bPlaySound) {
		return;
	}

	// Application.StartupPath is the folder of the executable hosting this library, so the sound
	// file is expected in experts\dlls under the terminal's folder.
	snd = System.Windows.Forms.Application.StartupPath + "\\experts\\dlls\\" + AnsiToString(soundfile);

	try {
		playsound = new System.Media.SoundPlayer(snd);
		try {
			playsound.Load();
			playsound.Play();
		} finally {
			playsound.Dispose();
		}
	} catch (SystemException e) {
		fxiDebug("System Message: " + e.Message);
	}
}

/// <summary>
/// Compares this library's version with version directories listed on the given FTP server. The
/// first name that sorts after the current version is shown in an information box and makes the
/// method return 1; otherwise it returns 0.
/// </summary>
internal static int fxiCheckForUpdate(sbyte* ftpsite, sbyte* username, sbyte* password)
{
	String		server;
	String		user;
	String		pw;
	String		s_val;
	String		r_val;
	String		num2test;
	int			retval;
	System.Collections.IEnumerator myEnum;

	server = AnsiToString(ftpsite);
	user = AnsiToString(username);
	pw = AnsiToString(password);
	fxiUpdateHandler	fxiupdater = null;

	fxiupdater = new fxiUpdateHandler();

	// Fills versionDirectories; the loop below only reads that list.
	fxiupdater.getFTPDirectories(server, user, pw);	
	num2test =  FXILibrary.LoadLibVersion();
	s_val = String.Empty;

	// String.Compare orders by text, character by character, so "1.10" sorts before "1.9".
	myEnum = fxiupdater.versionDirectories.GetEnumerator();
	while ( myEnum.MoveNext() )
	{
		r_val = (String)myEnum.Current;
		// Stops at the first qualifying name in listing order, which need not be the highest
		// version available.
		if (String.Compare(r_val, num2test) > 0) {
			s_val = r_val;
			break;
		}
	}

	// Comparing with String.Empty works because s_val keeps its initial empty value when nothing
	// qualified.
	if (s_val != String.Empty) {
		r_val = String.Concat("Cur. Ver: ", num2test) +"\n" +
				String.Concat("New Ver: ", s_val) + "\nPlease close MT4 and run Start->Programs->FX Internals->FX Internals Updater\n"+
				String.Concat("to download and install new version.");

		fxiDebug(r_val);
		System.Windows.Forms.MessageBox.Show(r_val, "FX Internals - Update Available", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

		retval = (1);
	} else {
		retval = 0;
	}


	return(retval);
}

/// <summary>
/// Uploads trade history gathered by fxi_AddHistory. It finds the user id from the licence
/// credentials, then the account id, then the highest ticket already stored, and inserts only
/// trades with a higher ticket number. If the user or account lookup finds no row, the method
/// returns early and keeps the local trade table; otherwise the table is replaced after the
/// attempt, even when the upload throws.
/// </summary>
internal static void fxi_SendTradeHistory()
{
	String							query;

	SqlConnection					sqlConn;
	SqlCommand						sqlCmd;
	SqlDataReader					sqlReader;

	fxiTradeInfo					trade;
	String							selectstr;
	int								iUserID;
	int								iAccountID;
	int								iSequenceNumber;
	System.Collections.IEnumerator myEnum;

	// -1 marks ids not resolved yet. A sequence number of 0 makes every trade count as new when
	// the account has no stored trades.
	iUserID = (-1);
	iAccountID = (-1);
	iSequenceNumber = 0;

	query = "Data Source=tcp:sql.tradehistory.example;" + 
		    "Initial Catalog=<DATABASE_NAME>;" + 
	        "User ID=<DATABASE_USER>;" + 
	        "Password=<DATABASE_PASSWORD>;";

	fxiDebug("Transmitting Trade History...");

	sqlConn = new SqlConnection();
	sqlConn.ConnectionString = query;
	sqlCmd = sqlConn.CreateCommand();
	// Allows each command up to 120 seconds instead of the SqlCommand default of 30.
	sqlCmd.CommandTimeout = 120;
	sqlReader = null;

	

	try {
		sqlConn.Open();	

		fxiDebug("Trade History) SQL SERVER = " + sqlConn.Database + "\n");

		// The case-sensitive collation makes user name and password match only with exactly the
		// same letter case. Both values are passed as parameters, with an empty string when the
		// licence field is null.
		selectstr = "SELECT * FROM fxiUsers WHERE strUserName = @UserName COLLATE SQL_LATIN1_General_CP1_CS_AS" + 
					" AND strPassword = @Password COLLATE SQL_LATIN1_General_CP1_CS_AS";

        sqlCmd.CommandText = selectstr;
		sqlCmd.Parameters.Clear();
		sqlCmd.Parameters.AddWithValue("@UserName", FXILibrary.fxiLicense.username ?? String.Empty);
		sqlCmd.Parameters.AddWithValue("@Password", FXILibrary.fxiLicense.password ?? String.Empty);
		sqlReader = sqlCmd.ExecuteReader();
		if (sqlReader == null) {
		    fxiDebug("Trade History) sqlCmd->ExecuteReader returned NULL");	
		} else {

			if( sqlReader.HasRows == false )
			{
				fxiDebug("Trade History) (UserID) Invalid User Name or Password");
				sqlReader.Close();				
				sqlConn.Close();				
				return;      
			}
			fxiDebug("Trade History) (UserID) sqlReader Has Rows = " + sqlReader.HasRows);         

			// Only the first matching user row is read.
			sqlReader.Read();
			iUserID = (int)(sqlReader["iUserID"]);
			sqlReader.Close();
		}

		// iUserID is an int produced by this method, so it is concatenated into the SQL text,
		// while the account number goes in as a parameter.
		selectstr = "SELECT * FROM fxiAccounts WHERE iUserID = "+ iUserID + 
					" AND strAccountNumber = @AccountNumber";

        sqlCmd.CommandText = selectstr;
		sqlCmd.Parameters.Clear();
		sqlCmd.Parameters.AddWithValue("@AccountNumber", FXILibrary.fxiLicense.accountnumber.ToString());
		sqlReader = sqlCmd.ExecuteReader();
		if (sqlReader == null) {
		    fxiDebug("Trade History) sqlCmd->ExecuteReader returned NULL");	
		} else {

			if( sqlReader.HasRows == false )
			{
				fxiDebug("Trade History) invalid iUserID or strAccountNumber");
				sqlReader.Close();				
				sqlConn.Close();				
				return;      
			}
			fxiDebug("Trade History) (iAccountID) sqlReader Has Rows = " + sqlReader.HasRows);         

			sqlReader.Read();
			iAccountID = (int)(sqlReader["iAccountID"]);
			sqlReader.Close();
		}

		// An aggregate with no GROUP BY always returns one row, holding DBNull when the account
		// has no trades, so the DBNull test leaves iSequenceNumber at 0 in that case.
		selectstr = "SELECT MAX(strTicketNumber) AS \"BigTicket\" FROM fxiTrades WHERE iUserID = "+ iUserID + 
					" AND iAccountID = "+ iAccountID ;

        sqlCmd.CommandText = selectstr;
		sqlCmd.Parameters.Clear();
		sqlReader = sqlCmd.ExecuteReader();
		if (sqlReader == null) {
		    fxiDebug("Trade History) sqlCmd->ExecuteReader returned NULL");	
		} else {

			if( sqlReader.HasRows == true )
			{
				sqlReader.Read();
				// A non-null maximum is converted to an int; text that is not a number throws,
				// which aborts the whole upload in the handler below.
				if (!System.DBNull.Value.Equals(sqlReader["BigTicket"])) {
					iSequenceNumber = Convert.ToInt32(sqlReader["BigTicket"]);
				}
			 }
			sqlReader.Close();
		}

		// Each trade's ticket text is parsed as an int; a ticket that is not numeric throws a
		// FormatException, which the SystemException handler catches, ending the loop at that
		// trade.
		myEnum = FXILibrary.fxiTradeTable.GetEnumerator();
	    while ( myEnum.MoveNext() ) {
			trade = (fxiTradeInfo)myEnum.Current;
			// Make sure the strTicketNumber > iSequenceNumber
			if (Convert.ToInt32(trade.strTicketNumber) > iSequenceNumber) {
				trade.iUserID = iUserID;
				trade.iAccountID = iAccountID;
				// The user and account ids are set on the trade first, and MakeDatabaseEntry
				// receives the command and returns the SQL text that ExecuteNonQuery then runs.
				sqlCmd.CommandText = trade.MakeDatabaseEntry(sqlCmd);
				fxiDebug("Transmitting Trade: " + trade.strTicketNumber);
				fxiDebug("Trade History) Returned Result: Rows Affected = "+ sqlCmd.ExecuteNonQuery());
			}
		}		
	} catch (SystemException e) {
		fxiDebug("Trade History) ERROR: " + e.Message);
	}
	if (sqlConn != null)	
	{
		sqlConn.Close();
	}

	// The table is emptied and replaced with a new list sized for 32 entries, so fxi_AddHistory
	// starts a fresh batch; this also runs after a failed upload.
	FXILibrary.fxiTradeTable.Clear();
	IDisposable tradeTable = FXILibrary.fxiTradeTable as IDisposable;
	if (tradeTable != null) {
		tradeTable.Dispose();
	}
	FXILibrary.fxiTradeTable = null;

	// Trades not yet uploaded are discarded along with the rest, whether or not the insert loop
	// reached them.
	FXILibrary.fxiTradeTable = new System.Collections.ArrayList(32);

	fxiDebug("... Transmitting Trade History Finished");
}

/// <summary>
/// Returns the stored OEM flag as is; nothing in this class sets it.
/// </summary>
internal static int  fxi_IsUserOEM()
{
	return(FXILibrary.userIsOEM);
}

/// <summary>
/// Returns this assembly's folder as an ANSI string for native callers.
/// </summary>
internal static sbyte* fxiGetAppDirectory()
{
	String		path;

	// CodeBase is a file URI; GetDirectoryName turns its forward slashes into backslashes and
	// leaves a "file:\" prefix, which the Replace calls strip off.
	path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetAssembly(typeof(Module1)).CodeBase);
	path = path.Replace("file:\\", "").Replace("file:", "");
	return(StringToAnsi(path));
}

/// <summary>
/// Picks one price from a bar: close, open, high, low, median (H+L)/2, typical (H+L+C)/3, weighted
/// (H+L+2C)/4, the open-close average, or the four-price average. Example: high 1.3, low 1.1 and
/// close 1.2 give a typical price of 1.2.
/// </summary>
internal static double GetPrice(RateInfo* Rates, int pricetype, int invert)
{
	double		rprice = 0.0;

	switch (pricetype) {
		case PRICE_CLOSE:
			rprice = Rates->close;
			break;
		case PRICE_OPEN:	
			rprice = Rates->open;
			break;
		case PRICE_HIGH:
			rprice = Rates->high;
			break;
		case PRICE_LOW:
			rprice = Rates->low;
			break;
		case PRICE_MEDIAN:	
			rprice = (Rates->high + Rates->low) / 2.0;
			break;
		case PRICE_TYPICAL:
			rprice = (Rates->high + Rates->low + Rates->close)/ 3.0;
			break;
		case PRICE_WEIGHTED:
			rprice = (Rates->high + Rates->low + Rates->close + Rates->close)/ 4.0;
			break;
		case PRICE_AVERAGE:
			rprice = (Rates->open + Rates->close)/ 2.0;
			break;
		case PRICE_TDAVERAGE:
			rprice = (Rates->high + Rates->low + Rates->open + Rates->close)/ 4.0;
			break;
		default:
			return(0.0);
	}
	// Prices at or below 0.00001 count as missing and come back as 0, which also keeps the
	// reciprocal below from dividing by zero.
	if (rprice <=  0.00001) {
		return(0);
	}

	// invert equal to 0 returns the reciprocal, so 1.25 comes back as 0.8; any other value returns
	// the price unchanged.
	if (invert == 0) {
		return (1/rprice);
	} else {
		return (rprice);
	}
}

/// <summary>
/// Applies the same selection and reciprocal rule as the pointer overload to a RatesStruct
/// argument. All three overloads must change together when a price kind is added.
/// </summary>
internal static double GetPrice(RatesStruct Rates, int pricetype, int invert)
{
	double		rprice = 0.0;

	switch (pricetype) {
		case PRICE_CLOSE:
			rprice = Rates.close;
			break;
		case PRICE_OPEN:	
			rprice = Rates.open;
			break;
		case PRICE_HIGH:
			rprice = Rates.high;
			break;
		case PRICE_LOW:
			rprice = Rates.low;
			break;
		case PRICE_MEDIAN:	
			rprice = (Rates.high + Rates.low) / 2.0;
			break;
		case PRICE_TYPICAL:
			rprice = (Rates.high + Rates.low + Rates.close)/ 3.0;
			break;
		case PRICE_WEIGHTED:
			rprice = (Rates.high + Rates.low + Rates.close + Rates.close)/ 4.0;
			break;
		case PRICE_AVERAGE:
			rprice = (Rates.open + Rates.close)/ 2.0;
			break;
		case PRICE_TDAVERAGE:
			rprice = (Rates.high + Rates.low + Rates.open + Rates.close)/ 4.0;
			break;
		default:
			return(0.0);
	}
	if (rprice <=  0.00001) {
		return(0);
	}

	if (invert == 0) {
		return (1/rprice);
	} else {
		return (rprice);
	}
}

/// <summary>
/// Takes the four prices directly. fxiTestIndicator, fxiSMA, fxiEMA and fxiMomentum call this
/// overload with fields read from the RateInfo array.
/// </summary>
internal static double GetPrice(double high, double low, double open, double close, int pricetype, int invert)
{
	double		rprice = 0.0;

	switch (pricetype) {
		case PRICE_CLOSE:
			rprice = close;
			break;
		case PRICE_OPEN:	
			rprice = open;
			break;
		case PRICE_HIGH:
			rprice = high;
			break;
		case PRICE_LOW:
			rprice = low;
			break;
		case PRICE_MEDIAN:	
			rprice = (high + low) / 2.0;
			break;
		case PRICE_TYPICAL:
			rprice = (high + low + close)/ 3.0;
			break;
		case PRICE_WEIGHTED:
			rprice = (high + low + close + close)/ 4.0;
			break;
		case PRICE_AVERAGE:
			rprice = (open + close)/ 2.0;
			break;
		case PRICE_TDAVERAGE:
			rprice = (high + low + open + close)/ 4.0;
			break;
		default:
			return(0.0);
	}
	if (rprice <=  0.00001) {
		return(0);
	}

	if (invert == 0) {
		return (1/rprice);
	} else {
		return (rprice);
	}
}

/// <summary>
/// Turns a null-terminated UTF-8 byte string into a .NET string, which is UTF-16 internally, by
/// delegating to Utf8ToString.
/// </summary>
internal static String UTF8toUTF16(sbyte* input)
{
	return(Utf8ToString(input));
}

/// <summary>
/// Converts a distance in points into pip units: points * pointsize divided by the pip size chosen
/// from digits (1 for 0, 0.1 for 1, 0.01 for 2 or 3, 0.0001 for 4 or more). Example: 50 points,
/// pointsize 0.00001 and digits 5 give 50 * 0.00001 / 0.0001 = 5.
/// </summary>
internal static double AdjustTPSLSize(double points, double pointsize, int digits)
{
  double  cpoints;

  if (digits == 0) {
  	cpoints = points * pointsize;
  } else if (digits == 1) {
  	cpoints = points * pointsize / 0.1;
  } else if (digits == 2 || digits == 3) {
  	cpoints = points * pointsize / 0.01;
  } else if (digits >= 4) {
	// Every precision of four digits or more uses the same 0.0001 pip size.
	cpoints = points * pointsize / 0.0001;
  } else {
    // Reached only for negative digits; -1000000 is a sentinel the caller must test for.
    cpoints = -1000000;
  }
  return(cpoints);
}

/// <summary>
/// The inverse of AdjustTPSLSize: pips times the same pip size, divided by pointsize. Example: 5
/// pips, pointsize 0.00001 and digits 5 give 0.0001 * 5 / 0.00001 = 50 points. A pointsize of 0
/// gives infinity, or NaN when pips is also 0; negative digits return -1000000.
/// </summary>
internal static double AdjustPointSize(double pips, double pointsize, int digits)
{
  double  cpoints;
	
  if (digits == 0) {
  	cpoints = pips / pointsize;
  } else if (digits == 1) {
  	cpoints = .1 * pips / pointsize;
  } else if (digits == 2 || digits == 3) {
  	cpoints = .01 * pips / pointsize;
  } else if (digits >= 4) {
	cpoints = .0001 * pips / pointsize;
  } else {
    cpoints = -1000000;
  }
  return(cpoints);  
}

/// <summary>
/// Profit is tick value times lots times points. Example: tick value 1, 0.5 lots and 50 points give
/// 25.
/// </summary>
internal static double CalculatePossibleProfit(double mPoints, double tickvalue, double numlots)
{
  return(tickvalue * numlots * mPoints);
}

/// <summary>
/// Turns pips into points with AdjustPointSize before the same product, so negative digits feed the
/// -1000000 sentinel into the result.
/// </summary>
internal static double CalculatePossibleProfit(int dPlaces, double minpoint, double pips, double tickvalue, double numlots)
{
  return(tickvalue * numlots * AdjustPointSize(pips, minpoint, dPlaces));
}

/// <summary>
///  Creates the MT4 Interface Client
/// </summary>
internal static sbyte* fxi_CreateClient(int* errnum)
{
	// Builds the WCF client for the helper application and opens its channel, with up to three
	// attempts. The port and service name come from the helper's configuration file. It returns
	// ANSI text, "No Error" on success, and sets *errnum to 0, to -1 after a communication failure
	// or to -2 after another system error.
	String					retstr = null;
	System.Configuration.Configuration mylibconfig = null;
	String					path;
	String					remoteaddress;
	String					endpointaddress;
	fxiAccountInfo			accountinfo = null;
	int						portnum;
	int						i;

	fxiDebug("*** BELLAREL THB WCF Create Client START ***\n");

	retstr = "No Error";
	*errnum = 0;

	FXILibrary.fxiLastErrorMessage = retstr;

	try {

		accountinfo = new fxiAccountInfo();
		path = System.Reflection.Assembly.GetAssembly(accountinfo.GetType()).Location;
		// Cuts the last 22 characters from this assembly's full path and appends the helper's file
		// name, so it works only while this assembly's file name is exactly 22 characters long and
		// the helper sits in the same folder.
		path = path.Substring(0,path.Length-22);
		path = path + "Trader Helper.exe";
		System.Diagnostics.Debug.WriteLine("Path : " + path);

		mylibconfig = System.Configuration.ConfigurationManager.OpenExeConfiguration(path);
		// TryParse leaves portnum at 0 when the setting is not a number. A missing key makes the
		// indexer return null, and reading Value then throws, which the SystemException handler
		// reports as -2.
		Int32.TryParse(mylibconfig.AppSettings.Settings["THB_PortNumber"].Value, out portnum);

		// Both addresses are built from the same parts and are identical; only endpointaddress is
		// given to the client, and remoteaddress is only traced.
		remoteaddress = "net.tcp://localhost:"+ portnum + "/FXI-TraderHelperBasic/Service/" + (mylibconfig.AppSettings.Settings["THB_ServerName"].Value);	
		endpointaddress = "net.tcp://localhost:"+ portnum + "/FXI-TraderHelperBasic/Service/" + (mylibconfig.AppSettings.Settings["THB_ServerName"].Value);	
		mylibconfig = null;

		System.Diagnostics.Debug.WriteLine("Endpoint Address : " + endpointaddress);
		System.Diagnostics.Debug.WriteLine("Remote Address : " + remoteaddress);

		// Any existing client is disposed before a replacement is built. Both branches create the
		// client from the "TraderHelperTCPServerEndpoint" configuration with the computed address
		// and leave the channel marked closed until Open succeeds.
		if ((FXILibrary.fxiClient != null) || (FXILibrary.fxiChannelOpen == true)) {
			fxiDebug("fxi_CreateClient - Allocating Dynamic memory (gcnew1) ...");
			if (FXILibrary.fxiClient != null) {
				((IDisposable)FXILibrary.fxiClient).Dispose();			
			}
			fxiDebug("fxi_CreateClient - Allocating Dynamic memory (gcnew2) ...");
			FXILibrary.fxiClient = new FXITraderHelperServerInterfaceContractClient("TraderHelperTCPServerEndpoint", new EndpointAddress(endpointaddress));
			FXILibrary.fxiChannelOpen = false;
		} else {
			fxiDebug("fxi_CreateClient - Allocating Dynamic memory (gcnew3) ...");
			FXILibrary.fxiClient = new FXITraderHelperServerInterfaceContractClient("TraderHelperTCPServerEndpoint", new EndpointAddress(endpointaddress));
			FXILibrary.fxiChannelOpen = false;
		} 
	
		fxiDebug("fxi_CreateClient - Opening Channel ...");		

		// Up to three attempts; an attempt that returns without reaching Opened simply moves on to
		// the next one.
		for ( i = 0; i < 3; i++) {
			try
			{
				FXILibrary.fxiClient.Open();
				if (FXILibrary.fxiClient.State == CommunicationState.Opened) { break; }
			} catch (SystemException e) {
				fxiDebug("Connect Attempt: " + i);
				fxiDebug("Connect Error: " + e.Message);
				// A channel that failed to open is faulted and cannot be opened again, so it is
				// aborted and a new client is built for the next attempt.
				FXILibrary.fxiClient.Abort();
				// After the third failure the exception is rethrown to the outer handlers, which
				// set *errnum and the error text.
				if (i == 2) { throw; }
				FXILibrary.fxiClient = new FXITraderHelperServerInterfaceContractClient("TraderHelperTCPServerEndpoint", new EndpointAddress(endpointaddress));
				continue;
			}
		}

		// The shared flag follows the client's actual state, so an Open that returned without
		// reaching Opened leaves the channel marked closed.
		if(FXILibrary.fxiClient.State == CommunicationState.Opened) {
			FXILibrary.fxiChannelOpen = true;
		} else {
			FXILibrary.fxiChannelOpen = false;
		}

	} catch (CommunicationException e2) {
		// CommunicationException derives from SystemException, so it is caught first to give -1
		// and a cleared channel flag; other errors give -2 and leave the flag as set above.
		retstr = "fxi_CreateClient - " + e2.Message;
		fxiDebug(retstr);
		*errnum = -1;
		FXILibrary.fxiLastErrorMessage = retstr;
		FXILibrary.fxiChannelOpen = false;
	} catch (SystemException e) {
		retstr = "fxi_CreateClient - " + e.Message;
		fxiDebug(retstr);
		*errnum = -2;
		FXILibrary.fxiLastErrorMessage = retstr;
	}

	fxiDebug("*** BELLAREL THB WCF Create Client END ***\n");

	return (StringToAnsi(retstr));
}	



/// <summary>
///  Starts a process (used to start Trader Helper)
/// </summary>
internal static void fxi_StartProcess(sbyte* process, sbyte* args)
{
	// Starts the given executable with the argument string and keeps the Process in
	// FXILibrary.fxiClientProcess for fxi_isProcessLoaded and fxi_StopProcess.
	System.Diagnostics.ProcessStartInfo myproc = null;
	
	myproc = new System.Diagnostics.ProcessStartInfo(AnsiToString(process));
	myproc.Arguments = AnsiToString(args);

	// The field is cleared before the start, so after a failed start it stays null and
	// fxi_isProcessLoaded reports -1.
	FXILibrary.fxiClientProcess = null;
	fxiDebug("fxi_StartProcess - " + myproc.FileName);
	try {
		FXILibrary.fxiClientProcess = System.Diagnostics.Process.Start(myproc);
	} catch (System.ComponentModel.Win32Exception e2) {
		fxiDebug("fxi_StartProcess Error - " + e2.Message);
	} catch (SystemException e) {
		fxiDebug("fxi_StartProcess Error - " + e.Message);
	}
	
}

/// <summary>
/// checks to see if a process is loaded.
/// </summary>
internal static int fxi_isProcessLoaded(int iDebugMode)
{
	// Returns 1 when the helper is ready, 0 while it is loading and -1 when there is no process or
	// it has exited.
	fxiDebug("fxi_isProcessLoaded");
	// Debug mode 1 reports ready without any checks, even when no process was started.
	if (iDebugMode == 1) {
		return(1);	// Process is ready
	}

	if (FXILibrary.fxiClientProcess == null) {
		fxiDebug("fxi_isProcessLoaded - PROCESS HAS EXITED - NULL");
		return(-1);
	}

	try {

		if (FXILibrary.fxiClientProcess != null && FXILibrary.fxiClientProcess.HasExited == false)
		{
			FXILibrary.fxiClientProcess.Refresh();
			// WaitForInputIdle waits at most 100 ms for the helper's message loop to go idle. For
			// a process without a graphical interface it throws, which the handlers turn into 0.
			if (FXILibrary.fxiClientProcess.WaitForInputIdle(100) == true) {
				fxiDebug("fxi_isProcessLoaded - PROCESS IS IDLE");
				return(1);	// Process is ready
			} else {
				fxiDebug("fxi_isProcessLoaded - PROCESS IS LOADING");
				return(0);
			}
			


		}
		if (FXILibrary.fxiClientProcess == null) {
			fxiDebug("fxi_isProcessLoaded - PROCESS HAS EXITED - NULL");
			return(-1);	// Process HAS EXITED
		}

		if (FXILibrary.fxiClientProcess.HasExited == true) {		
				fxiDebug("fxi_isProcessLoaded - PROCESS HAS EXITED");
				return(-1);	// Process HAS EXITED
		}

		if (FXILibrary.fxiChannelOpen == false) {
			fxiDebug("fxi_isProcessLoaded(CCOMM) - PROCESS IS LOADING");
			return(0);
		}
	} catch (System.ComponentModel.Win32Exception e2) {
		fxiDebug("fxi_isProcessLoaded Error - " + e2.Message);
	} catch (SystemException e) {
		fxiDebug("fxi_isProcessLoaded Error - " + e.Message);
	}

	// Exceptions raised while querying the process count as still loading.
	return(0);
}

/// <summary>
///  Stops the started process (Trader Helper)
/// </summary>
internal static void fxi_StopProcess()
{
	// Asks the helper to close its main window, waits up to one second, kills it if it is still
	// running, then releases the Process object and clears the field. A process that has already
	// exited returns early and leaves the field set.
	fxiDebug("fxi_StopProcess");
	try {
		if (FXILibrary.fxiClientProcess != null) {
			if (FXILibrary.fxiClientProcess.HasExited == true) {
				return;
			}
			// CloseMainWindow only posts a close request; the one-second wait gives the helper
			// time to shut down before Kill is used.
			FXILibrary.fxiClientProcess.CloseMainWindow();
			FXILibrary.fxiClientProcess.WaitForExit(1000);
			if (FXILibrary.fxiClientProcess.HasExited == false) {
				FXILibrary.fxiClientProcess.Kill();
			}
			FXILibrary.fxiClientProcess.Dispose();
			FXILibrary.fxiClientProcess = null;
		}
	} catch (System.ComponentModel.Win32Exception e2) {
		fxiDebug("fxi_StopProcess Error - " + e2.Message);
	} catch (SystemException e) {
		fxiDebug("fxi_StopProcess Error - " + e.Message);
	}
}

/// <summary>
///  Recreates the WCF client and opens its channel again.
/// </summary>
internal static void fxi_ReopenChannel()
{
	// Replaces the client with one built from the default endpoint configuration, not from the
	// port and service address that fxi_CreateClient reads, and opens it once without retries.
	String					retstr = null;

	retstr = "No Error";

	fxiDebug("*** BELLAREL THB WCF Reopen Channel Start ***\n");

	try {
		fxiDebug("fxi_ReopenChannel - Opening Channel ...");
		if (FXILibrary.fxiClient != null) {
			((IDisposable)FXILibrary.fxiClient).Dispose();
		}
		// The old client is disposed first, so after this point only the new instance is
		// referenced.
		FXILibrary.fxiClient = new FXITraderHelperServerInterfaceContractClient();
		FXILibrary.fxiClient.Open();
		FXILibrary.fxiChannelOpen = true;
		fxiDebug("fxi_ReopenChannel - Opening Channel ... DONE !");
	} catch (CommunicationException e2) {
		retstr = "fxi_ReopenChannel - " + e2.Message;
		fxiDebug(retstr);
		FXILibrary.fxiLastErrorMessage = retstr;
		FXILibrary.fxiChannelOpen = false;
	} catch (SystemException e) {
		retstr = "fxi_ReopenChannel - " + e.Message;
		fxiDebug(retstr);
		FXILibrary.fxiLastErrorMessage = retstr;
	}

	fxiDebug("*** BELLAREL THB WCF Reopen Channel END ***\n");
}

/// <summary>
///  Reports the channel state: 1 when the channel is not open, 0 when it is open.
/// </summary>
internal static int fxi_isChannelOpen()
{
	// Callers must treat 0 as open and 1 as closed.
	int	retval;

	if (FXILibrary.fxiChannelOpen == false) {
		retval = 1;
	} else {
		retval = 0;
	}
	return(retval);
}

/// <summary>
///  Destroys the MT4 WCF Client.
/// </summary>
internal static sbyte* fxi_DestroyClient(int* errnum)
{
	// Closes the open channel and sets *errnum to 0, -1 after a communication failure or -2 after
	// another error, with the matching text returned.
	String					retstr = null;

	fxiDebug("*** BELLAREL THB WCF Destroy Client START ***\n");

	retstr = "No Error";
	*errnum = 0;

	try {
		// With no client, or a channel already marked closed, the reference is dropped without
		// calling Close and "No Error" is returned.
		if (FXILibrary.fxiClient == null || FXILibrary.fxiChannelOpen == false ) { 
			FXILibrary.fxiChannelOpen = false;
			FXILibrary.fxiClient = null;
			return(StringToAnsi(retstr));
		}

		fxiDebug("fxi_DestroyClient - Closing Channel ...");	

		FXILibrary.fxiClient.Close();

		FXILibrary.fxiChannelOpen = false;

	} catch (CommunicationException e2) {
		*errnum = -1;
		retstr = "fxi_DestroyClient - " + e2.Message;
		fxiDebug(retstr);
		FXILibrary.fxiChannelOpen = false;
	} catch (SystemException e) {
		*errnum = -2;
		retstr = "fxi_DestroyClient - " + e.Message;
		fxiDebug(retstr);
	}

	fxiDebug("*** BELLAREL THB WCF Destroy Client END ***\n");

	return(StringToAnsi(retstr));
}



/// <summary>
///  Updates the Client GUI via remote call
/// </summary>
internal static sbyte* fxi_UpdateGUI(int* errnum)
{
	// Asks the helper to refresh its window. On success *errnum is left untouched, so callers must
	// initialise it before the call.
	String					retstr = null;

	fxiDebug("*** fxi_UpdateGUI START ***\n");

	retstr = "No Error";
	FXILibrary.fxiLastErrorMessage = retstr;

	// A closed channel sets *errnum to -1 but returns "No Error" text; the reason is left only in
	// fxiLastErrorMessage.
	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_UpdateGUI - Channel Not Open";
	    *errnum = -1;
		return(StringToAnsi(retstr));
	}

	try {

		FXILibrary.fxiClient.UpdateGUI();
	} catch (CommunicationException e2) {
		*errnum = -1;
		retstr = "fxi_UpdateGUI - " + e2.Message;
		fxiDebug(retstr);
		FXILibrary.fxiLastErrorMessage = retstr;
		FXILibrary.fxiChannelOpen = false;
	} catch (SystemException e) {
		*errnum = -2;
		retstr = "fxi_UpdateGUI - " + e.Message;
		fxiDebug(retstr);
		FXILibrary.fxiLastErrorMessage = retstr;
	}

	fxiDebug("*** fxi_UpdateGUI END ***\n");


	FXILibrary.fxiLastErrorMessage = retstr;
	return(StringToAnsi(retstr));
}

/// <summary>
///   Executes the StopLoss and TakeProfit Check reamote call to THB, returns number of positions for closing, or -1 on error
/// </summary>
internal static int fxi_StopLossAndTakeProfitCheck(int usestoponclose)
{

	// Returns the helper's count unchanged, -1 when the channel is closed or communication fails,
	// and -2 for other errors.
	String					retstr = null;
	int						retval;

	fxiDebug("*** fxi_ExecuteStopLossAndTakeProfitCheck START ***\n");

	retstr = "No Error";
	FXILibrary.fxiLastErrorMessage = retstr;
	retval = 0;

	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_ExecuteStopLossAndTakeProfitCheck - Channel Not Open";
		return(-1);
	}

	try {

		// usestoponclose is forwarded unchanged; its meaning is decided by the helper.
		retval = FXILibrary.fxiClient.fxi_ExecuteStopLossAndTakeProfitCheck(usestoponclose);

	} catch (CommunicationException e2) {
		retstr = "fxi_ExecuteStopLossAndTakeProfitCheck - " + e2.Message;
		fxiDebug(retstr);
		FXILibrary.fxiLastErrorMessage = retstr;
		FXILibrary.fxiChannelOpen = false;
		retval = -1;
	} catch (SystemException e) {
		retstr = "fxi_ExecuteStopLossAndTakeProfitCheck - " + e.Message;
		fxiDebug(retstr);
		FXILibrary.fxiLastErrorMessage = retstr;
		retval = -2;
	}

	fxiDebug("*** fxi_ExecuteStopLossAndTakeProfitCheck END ***\n");

	return(retval);
}

/// <summary>
///  Reconfigures Trader Helper Basic with default Lot Size and Lot Increment.
/// </summary>
internal static void fxi_SetDefLotSizeAndInc(double lotsize, int increment, double minlotsize)
{
	// Lot increment codes 0, 1 and 2 map to steps of 1.0, 0.1 and 0.01; any other code makes no
	// remote call.
	String					retstr = null;

	fxiDebug("*** fxi_SetDefLotSizeAndInc START ***\n");

	retstr = "No Error";
	FXILibrary.fxiLastErrorMessage = retstr;

	// A closed channel only records a message here: the remote call below is still attempted, and
	// its failure is caught and reported.
	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_SetDefLotSizeAndInc - Channel Not Open";
	}

	try {

		// The three tests are independent, but since the codes differ at most one call is made.
		if (increment == 0) {
			FXILibrary.fxiClient.fxi_SetDefLotSizeAndInc(lotsize, 1.0, minlotsize);
			fxiDebug("*** fxi_SetDefLotSizeAndInc: FULL LOT ***\n");
		}
		if (increment == 1) {
			FXILibrary.fxiClient.fxi_SetDefLotSizeAndInc(lotsize, 0.1, minlotsize);
			fxiDebug("*** fxi_SetDefLotSizeAndInc: MINI LOT ***\n");
		}
		if (increment == 2) {
			FXILibrary.fxiClient.fxi_SetDefLotSizeAndInc(lotsize, 0.01, minlotsize);
			fxiDebug("*** fxi_SetDefLotSizeAndInc: MICRO LOT ***\n");
		}

	} catch (CommunicationException e2) {
		retstr = "fxi_SetDefLotSizeAndInc - " + e2.Message;
		fxiDebug(retstr);
		FXILibrary.fxiLastErrorMessage = retstr;
		FXILibrary.fxiChannelOpen = false;
	} catch (SystemException e) {
		retstr = "fxi_SetDefLotSizeAndInc - " + e.Message;
		fxiDebug(retstr);
		FXILibrary.fxiLastErrorMessage = retstr;
	}

	fxiDebug("*** fxi_SetDefLotSizeAndInc END ***\n");

	// The final assignment replaces the channel-not-open message with "No Error" when the call
	// itself does not throw.
	FXILibrary.fxiLastErrorMessage = retstr;
}

/// <summary>
///  Sets the MT4 account user name.
/// </summary>
internal static int fxi_SetAccountUserName(sbyte* username)
{
	// Sends the converted account user name. Returns 0, -1 when the channel is closed or
	// communication fails, and -2 for other errors.
	String					retstr = null;
	int						retval;
	String					uname = null;

	fxiDebug("*** fxi_SetAccountUserName START ***\n");

	retstr = "No Error";
	uname = String.Empty;
	retval = 0;
	FXILibrary.fxiLastErrorMessage = retstr;

	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_SetAccountUserName - Channel Not Open";
		retval = -1;
		return(retval);
	}

	try {
		uname = AnsiToString(username);

		fxiDebug("*** fxi_SetAccountUserName = " + uname + " ***\n");

		FXILibrary.fxiClient.SetAccountUserName(uname);

	} catch (CommunicationException e2) {
		retval = -1;
		retstr = "fxi_SetAccountUserName - " + e2.Message;
		fxiDebug(retstr);
		FXILibrary.fxiLastErrorMessage = retstr;
		FXILibrary.fxiChannelOpen = false;
	} catch (SystemException e) {
		retval = -2;
		retstr = "fxi_SetAccountUserName - " + e.Message;
		fxiDebug(retstr);
		FXILibrary.fxiLastErrorMessage = retstr;
	}

	fxiDebug("*** fxi_SetAccountUserName END ***\n");

	FXILibrary.fxiLastErrorMessage = retstr;
	return(retval);
}

/// <summary>
///  Sets the MT4 account information to communicate to THB
/// </summary>
/// <param name="balance">The balance of the account that this Interface resides.</param>
/// <param name="company">The account company name.</param>
/// <param name="credit">The amount of assets that are secured as leverage for the investor to access</param>
/// <param name="currency">The currency been tracking e.g. EURUSD</param>
/// <param name="demo"> 1 = Demo, 0 = Real</param>
/// <param name="equity">EQUITY(PRICE * QTY) - CREDIT = POSITIONS</param>
/// <param name="freemarginmode">Determines the free margin usage mode when opening a new order<BR>
/// 0 = USE BALANCE<BR>
/// 1 = USE INVESTMENTS<BR>
/// 2 = USE LESSER OF BALANCE AND INVESTMENTS</param>
/// <param name="leverage">The amount of leverage the account owner has available for investments</param>
/// <param name="margin">the margin</param>
/// <param name="name">The account owner name</param>
/// <param name="number">The account number</param>
/// <param name="profit">POSITION (PRICE * QTY) x CURRENT PRICE</param>
/// <param name="server">The account server</param>
/// <param name="stopoutlevel">AUTOMATIC LOSS CUTOFF VALUE<BR>
/// Set by account owner - No current use</param>
/// <param name="stopoutmode">AUTOMATIC LOSS CUTOFF TYPE<BR>
/// Set by account owner - No current use</param>
/// <param name="terminalcompany">The name of the FX Trading Terminal Software</param>
/// <param name="terminalname">The name of the FX Trading terminal instance</param>
/// <param name="terminalpath">The terminal's path</param>
/// <returns>Returns 0 on Successful Execution, -1 on WCF Transactional Failure, -2 on DotNet Error</returns>
///
internal static int	fxi_SetAccountInformation(	double balance,
								sbyte* company,
								double credit,
								sbyte* currency,
								int demo,
								double equity,
								double freemargin,
								double freemarginmode,
								int leverage,
								double margin,
								sbyte* name,
								int number,
								double profit,
								sbyte* server,
								int stopoutlevel,
								int stopoutmode,
								sbyte* terminalcompany,
								sbyte* terminalname,
								sbyte* terminalpath
)
{
	// Sends every account value in a single remote call, converting each ANSI string first.
	String					retstr = null;
	int						retval;
	bool					isdemo;

	fxiDebug("*** fxi_SetAccountInformation START ***\n");

	retstr = "No Error";
	retval = 0;
	FXILibrary.fxiLastErrorMessage = retstr;

	// Only demo equal to 1 is sent as true.
	if (demo == 1) {
		isdemo = true;
	} else {
		isdemo = false;
	}

	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_SetAccountInformation - Channel Not Open";
		retval = -1;
		return(retval);
	}

	try {

		FXILibrary.fxiClient.SetAccountInformation(	balance,
														AnsiToString(company),
														credit,
														AnsiToString(currency),
														isdemo,
														equity,
														freemargin,
														freemarginmode,
														leverage,
														margin,
														AnsiToString(name),
														number,
														profit,
														AnsiToString(server),
														stopoutlevel,
														stopoutmode,
														AnsiToString(terminalcompany),
														AnsiToString(terminalname),
														AnsiToString(terminalpath)
													);
		

	} catch (CommunicationException e2) {
		retval = -1;
		retstr = "fxi_SetAccountInformation - " + e2.Message;
		fxiDebug(retstr);
		FXILibrary.fxiLastErrorMessage = retstr;
		FXILibrary.fxiChannelOpen = false;
	} catch (SystemException e) {
		retval = -2;
		retstr = "fxi_SetAccountInformation - " + e.Message;
		fxiDebug(retstr);
		FXILibrary.fxiLastErrorMessage = retstr;
	}

	fxiDebug("*** fxi_SetAccountInformation END ***\n");

	FXILibrary.fxiLastErrorMessage = retstr;
	return(retval);
}

/// <summary>
///  Adds Symbol From MT4 to TraderHelperBasic SymbolList Array on WCF Server.
/// </summary>
/// <param name="symbol">Symobl name e.g. EURUSD</param>
/// <returns>
///  Returns 0 on Successful Execution, -1 on WCF Transactional Failure, -2 on DotNet Error
/// </returns>
internal static int fxi_AddSymbolList(sbyte* symbol)
{
	// Each call adds one symbol on the helper; showing the list is the separate
	// fxi_WriteSymbolListToGUI call.
	String					retstr = null;
	int						retval;

	fxiDebug("*** fxi_AddSymbolList START ***\n");

	retstr = "No Error";
	retval = 0;
	FXILibrary.fxiLastErrorMessage = retstr;

	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_AddSymbolList - Channel Not Open";
		retval = -1;
		return(retval);
	}

	try {

		FXILibrary.fxiClient.AddSymbolList(AnsiToString(symbol));

	} catch (CommunicationException e2) {
		retval = -1;
		retstr = "fxi_AddSymbolList - " + e2.Message;
		fxiDebug(retstr);
		FXILibrary.fxiLastErrorMessage = retstr;
		FXILibrary.fxiChannelOpen = false;
	} catch (SystemException e) {
		retval = -2;
		retstr = "fxi_AddSymbolList - " + e.Message;
		fxiDebug(retstr);
		FXILibrary.fxiLastErrorMessage = retstr;
	}


	fxiDebug("*** fxi_AddSymbolList END ***\n");

	FXILibrary.fxiLastErrorMessage = retstr;
	return(retval);
}

/// <summary>
///  Remote call to just write the symbol list to the GUI.
/// </summary>
internal static int fxi_WriteSymbolListToGUI()
{
	// Returns 0, -1 when the channel is closed or communication fails, and -2 for other errors.
	String					retstr = null;
	int						retval;

	fxiDebug("*** fxi_WriteSymbolListToGUI START ***\n");

	retstr = "No Error";
	retval = 0;
	FXILibrary.fxiLastErrorMessage = retstr;

	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_WriteSymbolListToGUI - Channel Not Open";
		retval = -1;
		return(retval);
	}

	try {

		FXILibrary.fxiClient.WriteSymbolListToGUI();

	} catch (CommunicationException e2) {
		retval = -1;
		retstr = "fxi_WriteSymbolListToGUI - " + e2.Message;
		fxiDebug(retstr);
		FXILibrary.fxiLastErrorMessage = retstr;
		FXILibrary.fxiChannelOpen = false;
	} catch (SystemException e) {
		retval = -2;
		retstr = "fxi_WriteSymbolListToGUI - " + e.Message;
		fxiDebug(retstr);
		FXILibrary.fxiLastErrorMessage = retstr;
	}


	fxiDebug("*** fxi_WriteSymbolListToGUI END ***\n");

	FXILibrary.fxiLastErrorMessage = retstr;
	return(retval);
}

/// <summary>
///  Sends MT4 symbol information to THB
/// </summary>
/// <param name="ask">Best SELL price</param>
/// <param name="atr">ATR value</param>
/// <param name="atrper">ATR Period</param>
/// <param name="bid">Best BUY price</param>
/// <param name="digits">number of symbol digits</param>
/// <param name="expiration">expiration of symbol</param>
/// <param name="high">The high price</param>
/// <param name="lotsize">Lot Size</param>
/// <param name="lotstep">The lot increment/decrement for the symbol</param>
/// <param name="low">The low price</param>
/// <param name="margin_freeze">Macket Order Margin from account</param>
/// <param name="margin_hedge">The margin required for a hedged position.</param>
/// <param name="margin_initial">The margin required for a 1-lot position. If this value is set to 0, the account leverage is used for calculation</param>
/// <param name="margin_maintain">The margin required for a one-lot position with the volume of all open positions for this symbol taken into account. 
/// If this value equals zero, calculation of the margin is performed on the base of this symbol's initial margin. </param>
/// <param name="margin_require">Required margin for the symbol</param>
/// <param name="margincalcmode">COntract Type</param>
/// <param name="maxlot">Maximum lot size allowed.</param>
/// <param name="minlot">Minimum lot size allowed.</param>
/// <param name="point">Smallest increment value for symbol, e.g. .0001, .00001, etc</param>
/// <param name="profitcalcmode">Profit calculation method</param>
/// <param name="spread">Point difference between the current bid and ask prices</param>
/// <param name="starting">Starting date of futures contract.</param>
/// <param name="stoplevel">STOPLOSS / TAKEPROFIT are placed AT LEAST stoplevel points away from the current closing price </param>
/// <param name="swaplong">Long swap value</param>
/// <param name="swapshort">Short swap value</param>
/// <param name="swaptype">Swap type</param>
/// <param name="symbol">Symbol name</param>
/// <param name="ticksize">Tick size for valuation per point.</param>
/// <param name="tickvalue">Tick value for contract value per point.</param>
/// <param name="time">Server time</param>
/// <param name="timeframe">Chart timeframe being viewed</param>
/// <returns>
///  Returns 0 on Successful Execution, -1 on WCF Transactional Failure, -2 on DotNet Error
/// </returns>
internal static int fxi_SymbolInformation(		double ask,
								double atr,
								int atrper,
								double bid,
								double digits,
								double expiration,
								double high,
								double lotsize,
								double lotstep,
								double low,
								double margin_freeze,
								double margin_hedge,
								double margin_initial,
								double margin_maintain,
								double margin_require,
								double margincalcmode,
								double maxlot,
								double minlot,
								double point,
								double profitcalcmode,
								double spread,
								double starting,
								double stoplevel,
								double swaplong,
								double swapshort,
								double swaptype,
								sbyte* symbol,
								double ticksize,
								double tickvalue,
								double time,
								int timeframe,
								double tradeallowed
						)
{
	// Forwards every market value unchanged in one remote call, converting only the symbol name.
	// Unlike most wrappers it writes trace text only on errors.
	String					retstr = null;
	int						retval;


	retstr = "No Error";
	retval = 0;
	FXILibrary.fxiLastErrorMessage = retstr;

	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_SymbolInformation - Channel Not Open";
		retval = -1;
		return(retval);
	}

	try {


		// Arguments are passed by position, so their order must match the helper's
		// AddSymbolInformation contract exactly.
		FXILibrary.fxiClient.AddSymbolInformation(ask, atr, atrper, bid, digits, expiration, high, lotsize, lotstep, low,
												  margin_freeze, margin_hedge, margin_initial, margin_maintain, margin_require,
												  margincalcmode, maxlot, minlot, point, profitcalcmode, spread, starting,
												  stoplevel, swaplong, swapshort, swaptype, AnsiToString(symbol), ticksize, tickvalue,
												  time, timeframe, tradeallowed
												);

	} catch (CommunicationException e2) {
		retval = -1;
		retstr = "fxi_SymbolInformation - " + e2.Message;
		fxiDebug(retstr);
		FXILibrary.fxiLastErrorMessage = retstr;
		FXILibrary.fxiChannelOpen = false;
	} catch (SystemException e) {
		retval = -2;
		retstr = "fxi_SymbolInformation - " + e.Message;
		fxiDebug(retstr);
		FXILibrary.fxiLastErrorMessage = retstr;
	}

	FXILibrary.fxiLastErrorMessage = retstr;
	return(retval);
}

/// <summary>
///  Sets the symbol to be traded - Used only for the Trader Helper Basic UI
/// </summary>
/// <param name="symbol">Symbol name e.g. EURUSD</param>
/// <returns>
///  Returns 0 on Successful Execution, -1 on WCF Transactional Failure, -2 on DotNet Error
/// </returns>
internal static int fxi_SetCurrentSymbol(sbyte* symbol)
{
	// Returns 0, -1 when the channel is closed or communication fails, and -2 for other errors.
	String					retstr = null;
	int						retval;

	fxiDebug("*** fxi_SetCurrentSymbol START ***\n");

	retstr = "No Error";
	retval = 0;
	FXILibrary.fxiLastErrorMessage = retstr;

	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_SetCurrentSymbol - Channel Not Open";
		retval = -1;
		return(retval);
	}

	try {

		FXILibrary.fxiClient.SetCurrentSymbol(AnsiToString(symbol));

	} catch (CommunicationException e2) {
		retval = -1;
		retstr = "fxi_SetCurrentSymbol - " + e2.Message;
		fxiDebug(retstr);
		FXILibrary.fxiLastErrorMessage = retstr;
		FXILibrary.fxiChannelOpen = false;
	} catch (SystemException e) {
		retval = -2;
		retstr = "fxi_SetCurrentSymbol - " + e.Message;
		fxiDebug(retstr);
		FXILibrary.fxiLastErrorMessage = retstr;
	}

	fxiDebug("*** fxi_SetCurrentSymbol END ***\n");

	FXILibrary.fxiLastErrorMessage = retstr;
	return(retval);
}

/// <summary>
///  Retrieves the current Number of Orders from THB.
/// </summary>
/// <returns>
///  Returns Number of Orders on Successful Execution, -1 on WCF Transactional Failure, -2 on DotNet Error
/// </returns>
internal static int fxi_GetNewOrders()
{
	// Every failure, communication or other, returns -1 here, unlike the wrappers that use -2 for
	// other errors; the end trace is written only on success.
	int						retval = -1;

	fxiDebug("*** fxi_GetNewOrders START ***\n");

	retval = -1;

	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_GetNewOrders - Channel Not Open";
		return(-1);
	}

	try {

		retval = FXILibrary.fxiClient.fxi_GetNewOrderCount();

	} catch (CommunicationException e2) {
		FXILibrary.fxiChannelOpen = false;
		FXILibrary.fxiLastErrorMessage =  e2.Message;
		return (-1);
	} catch (SystemException e) {
		FXILibrary.fxiLastErrorMessage =  e.Message;
		return(-1);
	}

	fxiDebug("*** fxi_GetNewOrders END ***\n");

	return (retval);

}

/// <summary>
///  Retrieves Order Information for New Market Orders.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static bool fxi_OrderReadNew(	int ordernumber, 
						MqlStr* symbol, 
						int* cmd, 
						double* volume, 
						double* price, 
						int* slippage, 
						double* stoploss, 
						double* takeprofit,
						MqlStr* comment, 
						int* magic, 
						MqlStr* expiration, 
						bool* reltp,
						bool* relsl)
{
	// Copies the new order at index ordernumber into the caller's buffers, and returns true only
	// after every output has been written.
	TraderHelperBasic.MT4_Order	myorder = null;
	int								norder;

	fxiDebug("*** fxi_OrderReadNew START ***\n");

	norder = -1;

	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_OrderReadNew - Channel Not Open";
		fxiDebug("*** fxi_OrderReadNew - ERROR: " + FXILibrary.fxiLastErrorMessage);
		return(false);
	}

	try {

		norder = FXILibrary.fxiClient.fxi_GetNewOrderCount();
		// The count is fetched again here, so a reader gets false once the helper reports no
		// pending orders, whatever index is asked for.
		if (norder <= 0) {
			fxiDebug("*** fxi_OrderReadNew - ERROR - Number of Orders <= 0, returning false ***\n");
			return(false);
		}

		fxiDebug("*** fxi_OrderReadNew - Number of Orders = " + norder );
		// The index is passed to the helper without a range check; a null order gives false.
		myorder = FXILibrary.fxiClient.fxi_GetNewOrder(ordernumber);

		if (myorder != null) {
			fxiDebug("*** fxi_OrderReadNew - Sent MT4 Order to Meta Trader Software ***");
			fxiDebug("*** fxi_OrderReadNew - " + myorder.description + " ***");			

			// Each string goes back as a _strdup copy of the StringToAnsi text, stored in the ptr
			// field of the MqlStr; this method does not free those copies.
			symbol->ptr = _strdup(StringToAnsi(myorder.symbol));
			*cmd = (int)myorder.ordertype;

			*volume = myorder.volume;
			*price = myorder.price;
			*slippage = myorder.slippage;
			*stoploss = myorder.stoploss;
			*takeprofit = myorder.takeprofit;
			comment->ptr = _strdup(StringToAnsi(myorder.comment));
			*magic = myorder.magicnumber;
			expiration->ptr = _strdup(StringToAnsi(myorder.expirationdate));
			// The flags are written explicitly as true or false through the bool pointers.
			if (myorder.relative_tp == true) {
				*reltp = true;
			} else {
				*reltp = false;
			}
			if (myorder.relative_sl == true) {
				*relsl = true;
			} else {
				*relsl = false;
			}
		} else {
			fxiDebug("*** fxi_OrderReadNew - ERROR - Order Returned NULLPTR ***\n");
			return(false);
		}



	} catch (CommunicationException e2) {
		FXILibrary.fxiChannelOpen = false;
		FXILibrary.fxiLastErrorMessage =  e2.Message;
		fxiDebug("*** fxi_OrderReadNew - ERROR - " + e2.Message);
		return(false);
	} catch (SystemException e) {
		FXILibrary.fxiLastErrorMessage =  e.Message;
		fxiDebug("*** fxi_OrderReadNew - ERROR - " + e.Message);
		return(false);
	} finally {
		fxiDebug("*** fxi_OrderReadNew END ***\n");
	}

	// Reached only after all outputs are filled; every failure path returns false earlier.
	return (true);
}

/// <summary>
///  Sends an order to SendOrderComplete processing  
/// </summary>
internal static void fxi_SendOrderComplete()
{
	// Tells the helper the send step is finished. The method returns nothing, so failures can be
	// seen only in fxiLastErrorMessage.
	fxiDebug("*** fxi_SendOrderComplete START ***\n");
	
	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_SendOrderComplete - Channel Not Open";
		fxiDebug("*** fxi_SendOrderComplete - ERROR: " + FXILibrary.fxiLastErrorMessage);
		return;
	}

	try {
		fxiDebug("*** fxi_SendOrderComplete - Making Remote Call() ***\n");

		FXILibrary.fxiClient.fxi_SendOrderComplete();

		fxiDebug("*** fxi_SendOrderComplete - Complete Remote Call() ***\n");

	} catch (CommunicationException e2) {
		FXILibrary.fxiChannelOpen = false;
		FXILibrary.fxiLastErrorMessage =  e2.Message;
		fxiDebug("*** fxi_SendOrderComplete - ERROR: " + e2.Message);

	} catch (SystemException e) {
		FXILibrary.fxiLastErrorMessage =  e.Message;
		fxiDebug("*** fxi_SendOrderComplete - ERROR: " + e.Message);

	} finally {
			fxiDebug("*** fxi_SendOrderComplete END ***\n");
	}

}

/// <summary>
///  Signify the command is ready to start processing an ORDER - Clears ORDER Command Queue
/// </summary>
internal static void  fxi_AddOrderStart()
{
	// Opens a batch: call before a series of fxi_AddOrder calls and end it with
	// fxi_AddOrderComplete. Failures are only recorded.
	fxiDebug("*** fxi_AddOrderStart START ***\n");
	
	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_AddOrderStart - Channel Not Open";
		fxiDebug("*** fxi_AddOrderStart - ERROR: " + FXILibrary.fxiLastErrorMessage);
		return;
	}

	try {
		fxiDebug("*** fxi_AddOrderStart - Making Remote Call() ***\n");

		FXILibrary.fxiClient.fxi_AddOrderStart();

		fxiDebug("*** fxi_AddOrderStart - Complete Remote Call() ***\n");

	} catch (CommunicationException e2) {
		FXILibrary.fxiChannelOpen = false;
		FXILibrary.fxiLastErrorMessage =  e2.Message;
		fxiDebug("*** fxi_AddOrderStart - ERROR: " + e2.Message);

	} catch (SystemException e) {
		FXILibrary.fxiLastErrorMessage =  e.Message;
		fxiDebug("*** fxi_AddOrderStart - ERROR: " + e.Message);

	} finally {
			fxiDebug("*** fxi_AddOrderStart END ***\n");
	}
}

/// <summary>
/// Adds an order to the Order Queue for processing
/// </summary>
internal static void fxi_AddOrder(	int orderticket, 
					sbyte* sym, 
					int type, 
					double lots, 
					double entryprice,
					double sl, 
					double tp, 
					double orderprice, 
					double profit,
					int magicnumber, 
					sbyte* comment, 
					double swap, 
					double commission,
					double bid, 
					double ask, 
					double tickval, 
					double pointval, 
					int digits,
					uint opentime,
					uint curtime)
{
	// Packs one order from the terminal into an MT4Position and sends it to the helper. The exit
	// time is set to 0 and curtime is stored as the modify time.
	TraderHelperBasic.MT4Position		myorder = null;


	fxiDebug("*** fxi_AddOrder START ***\n");
	
	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_AddOrder - Channel Not Open";
		fxiDebug("*** fxi_AddOrder - ERROR: " + FXILibrary.fxiLastErrorMessage);
		return;
	}

	try {
		myorder =  new TraderHelperBasic.MT4Position();

		myorder.ask = ask;
		myorder.bid = bid;
		myorder.comment = AnsiToString(comment);
		myorder.commission = commission;
		myorder.digits = digits;
		myorder.entryprice = entryprice;		
		myorder.magicnumber = magicnumber;
		// The type is cast straight to MT4_OrderType, so the terminal's numeric order types must
		// match that enumeration's values.
		myorder.ordertype = (TraderHelperBasic.MT4_OrderType)type;
		myorder.orderprice = orderprice;
		// OP_BUY and OP_SELL are marked as positions; every other type is marked pending.
		if (myorder.ordertype == TraderHelperBasic.MT4_OrderType.OP_BUY
			|| myorder.ordertype == TraderHelperBasic.MT4_OrderType.OP_SELL) {
			myorder.ordermode = TraderHelperBasic.MT4_OrderMode.OP_POSITION;
		} else {
			myorder.ordermode = TraderHelperBasic.MT4_OrderMode.OP_PENDING;
		}
		myorder.pointval = pointval;
		myorder.profit = profit;
		myorder.stoploss = sl;
		myorder.swap = swap;
		myorder.symbol = AnsiToString(sym);
		myorder.takeprofit = tp;
		myorder.ticketnumber = orderticket;
		myorder.tickvalue = tickval;
		myorder.volume = lots;

		// Times are passed through as unsigned integers from the terminal.
		myorder.l_timeentered = opentime;
		myorder.l_timeexited = 0;
		myorder.l_timemodify = curtime;

		fxiDebug("*** fxi_AddOrder - Making Remote Call() ***\n");

		FXILibrary.fxiClient.fxi_AddOrder(myorder);

		fxiDebug("*** fxi_AddOrder - Complete Remote Call() ***\n");

	} catch (CommunicationException e2) {
		FXILibrary.fxiChannelOpen = false;
		FXILibrary.fxiLastErrorMessage =  e2.Message;
		fxiDebug("*** fxi_AddOrder - ERROR: " + e2.Message);

	} catch (SystemException e) {
		FXILibrary.fxiLastErrorMessage =  e.Message;
		fxiDebug("*** fxi_AddOrder - ERROR: " + e.Message);

	} finally {
		fxiDebug("*** fxi_AddOrder END ***\n");
	}
}

/// <summary>
/// Retrieves the total history count. 
/// </summary>
internal static int fxi_GetHistoryCount()
{
	// Returns the helper's history count. Every failure returns 0, which callers cannot tell apart
	// from an empty history.
	int						rv = 0;

	fxiDebug("*** fxi_GetHistoryCount START ***\n");

	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_GetHistoryCount - Channel Not Open";
		fxiDebug("*** fxi_GetHistoryCount - ERROR: " + FXILibrary.fxiLastErrorMessage);
		return (0);
	}

	try {
		fxiDebug("*** fxi_GetHistoryCount - Making Remote Call() ***\n");

		rv = FXILibrary.fxiClient.fxi_GetHistoryCount();

		fxiDebug("*** fxi_GetHistoryCount - Complete Remote Call() ***\n");

	} catch (CommunicationException e2) {
		FXILibrary.fxiChannelOpen = false;
		FXILibrary.fxiLastErrorMessage =  e2.Message;
		fxiDebug("*** fxi_GetHistoryCount - ERROR: " + e2.Message);
		return(0);
	} catch (SystemException e) {
		FXILibrary.fxiLastErrorMessage =  e.Message;
		fxiDebug("*** fxi_GetHistoryCount - ERROR: " + e.Message);
		return(0);
	} finally {
		fxiDebug("*** fxi_GetHistoryCount END ***\n");
	}

	return(rv);
}

/// <summary>
/// Adds history to the history queue
/// </summary>
internal static void fxi_AddHistory(	int orderticket, 
						sbyte* sym, 
						int type,
						double lots, 
						double entryprice,
						double exitprice, 
						double sl, 
						double tp, 
						double profit,
						sbyte* enterdate, 
						uint uienterdate, 
						sbyte* exitdate, 
						uint uiexitdate, 
						double swap,
						double commission, 
						int digits)
{
	// Records one closed trade both locally, in FXILibrary.fxiTradeTable for a later
	// fxi_SendTradeHistory upload, and on the helper.
	TraderHelperBasic.MT4Position		mytrade = null;

	// A closed channel returns before the local add, so that trade is missing from the next upload
	// as well.
	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_AddHistory - Channel Not Open";
		fxiDebug("*** fxi_AddHistory - ERROR: " + FXILibrary.fxiLastErrorMessage);
		return;
	}

	try {
		mytrade =  new TraderHelperBasic.MT4Position();
		mytrade.ticketnumber = orderticket;
		mytrade.symbol = AnsiToString(sym);
		mytrade.ordertype = (TraderHelperBasic.MT4_OrderType)type;
		mytrade.volume = lots;
		mytrade.entryprice = entryprice;
		// The exit price is stored in the orderprice field.
		mytrade.orderprice = exitprice;
		mytrade.stoploss = sl;
		mytrade.takeprofit = tp;
		mytrade.profit = profit;
		mytrade.timeentered = AnsiToString(enterdate);
		mytrade.l_timeentered = uienterdate;
		mytrade.timeexited = AnsiToString(exitdate);
		mytrade.l_timeexited = uiexitdate;
		// Dots in the date text become slashes, so a text like yyyy.mm.dd becomes yyyy/mm/dd.
		mytrade.timeentered = mytrade.timeentered.Replace('.', '/');
		mytrade.timeexited = mytrade.timeexited.Replace('.', '/');

		mytrade.swap = swap;
		mytrade.commission = commission;
		mytrade.digits = digits;

		// The local add runs first, so the trade is kept for upload even when the remote call
		// fails.
		FXILibrary.fxiTradeTable.Add(new fxiTradeInfo(mytrade));
		FXILibrary.fxiClient.fxi_AddHistory(mytrade);

	} catch (CommunicationException e2) {
		FXILibrary.fxiChannelOpen = false;
		FXILibrary.fxiLastErrorMessage =  e2.Message;
		fxiDebug("*** fxi_AddHistory - ERROR: " + e2.Message);
	} catch (SystemException e) {
		FXILibrary.fxiLastErrorMessage =  e.Message;
		fxiDebug("*** fxi_AddHistory - ERROR: " + e.Message);
	}
}

/// <summary>
///  signifies that the order queue is complete
/// </summary>
internal static void fxi_AddOrderComplete()
{
	// Closes the batch opened by fxi_AddOrderStart; failures are only recorded.
	fxiDebug("*** fxi_AddOrderComplete START ***\n");
	
	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_AddOrderComplete - Channel Not Open";
		fxiDebug("*** fxi_AddOrderComplete - ERROR: " + FXILibrary.fxiLastErrorMessage);
		return;
	}

	try {
		fxiDebug("*** fxi_AddOrderComplete - Making Remote Call() ***\n");

		FXILibrary.fxiClient.fxi_AddOrderComplete();

		fxiDebug("*** fxi_AddOrderComplete - Complete Remote Call() ***\n");

	} catch (CommunicationException e2) {
		FXILibrary.fxiChannelOpen = false;
		FXILibrary.fxiLastErrorMessage =  e2.Message;
		fxiDebug("*** fxi_AddOrderComplete - ERROR: " + e2.Message);

	} catch (SystemException e) {
		FXILibrary.fxiLastErrorMessage =  e.Message;
		fxiDebug("*** fxi_AddOrderComplete - ERROR: " + e.Message);

	} finally {
			fxiDebug("*** fxi_AddOrderComplete END ***\n");
	}
}

/// <summary>
///  Retrieves order information for orders to modify
/// </summary>
internal static int fxi_GetOrderModify()
{
  // Returns the number of orders waiting to be modified, which sizes the arrays passed to
  // fxi_OrderModify; every failure returns 0.
  int								count = 0;

  fxiDebug("*** fxi_GetOrderModify START ***\n");

  if (FXILibrary.fxiChannelOpen == false) {
	  FXILibrary.fxiLastErrorMessage = "fxi_GetOrderModify - Channel Not Open";
	  fxiDebug("*** fxi_GetOrderModify - ERROR: " + FXILibrary.fxiLastErrorMessage);
	  return(0);
  }

  try {
	fxiDebug("*** fxi_GetOrderModify - Making Remote Call() ***\n");

	count = FXILibrary.fxiClient.fxi_GetNumOrderModify();
	fxiDebug("*** fxi_GetOrderModify - Count = " + count + " ***\n");
	fxiDebug("*** fxi_GetOrderModify - Complete Remote Call() ***\n");
	return(count);

  } catch (CommunicationException e2) {
	FXILibrary.fxiChannelOpen = false;
	FXILibrary.fxiLastErrorMessage =  e2.Message;
	fxiDebug("*** fxi_GetOrderModify - ERROR: " + e2.Message);

  } catch (SystemException e) {
	FXILibrary.fxiLastErrorMessage =  e.Message;
	fxiDebug("*** fxi_GetOrderModify - ERROR: " + e.Message);

  } finally {
	fxiDebug("*** fxi_GetOrderModify END ***\n");
  }
 return(0);
}

/// <summary>
///  ORDER Modify
/// </summary>
internal static void 
fxi_OrderModify(int* ticketnumbers, double* price, double* stoploss, double* takeprofit, int* playsound)
{
	// Fills the caller's parallel arrays with one entry per ticket the helper lists. No length is
	// passed in, so each array must hold at least that many entries, as reported by
	// fxi_GetOrderModify.
	int								ncount = 0;

	TraderHelperBasic.MT4ModifyPosition  mod = null;
	int[]							modarr = null;


	fxiDebug("*** fxi_OrderModify START ***\n");

	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_OrderModify - Channel Not Open";
		fxiDebug("*** fxi_OrderModify - ERROR: " + FXILibrary.fxiLastErrorMessage);
		return;
	}

	try {
		fxiDebug("*** fxi_OrderModify - Making Remote Call() ***\n");

		ncount = 0;
		modarr = FXILibrary.fxiClient.fxi_GetModifyPositionTicketNumbers();
		mod = null;
		// The ticket list is fetched again here, so a list that grew since fxi_GetOrderModify
		// needs more room than that count.
		for( int i=0; i<modarr.Length; i++ )
		{
			mod = FXILibrary.fxiClient.fxi_GetModifyPosition(modarr[i]);

			if (mod != null) {
				fxiDebug("*** fxi_OrderModify - Ticket Numer = " + mod.ticketnumber + " ***\n");

				*(ticketnumbers+ncount) = mod.ticketnumber;
				*(stoploss+ncount) = mod.stoploss;
				*(takeprofit+ncount) = mod.takeprofit;

				// Open positions get price 0, while pending orders carry their entry price.
				if (mod.ordermode == TraderHelperBasic.MT4_OrderMode.OP_POSITION) {
					*(price+ncount) = 0;
				} else {
					*(price+ncount) = mod.entryprice;
				}

				*(playsound+ncount) = (int)mod.playsound;
				
			} else {
				// A ticket the helper cannot resolve still takes a slot, filled with zeros and
				// playsound 2, so every slot lines up with the ticket list.
				fxiDebug("*** fxi_OrderModify - INVALID TICKET NUMBER ***\n");

				*(ticketnumbers+ncount) = 0;
				*(price+ncount) = 0;
				*(stoploss+ncount) = 0;
				*(takeprofit+ncount) = 0;
				*(playsound+ncount) = 2;				// No sound - but there was a modify
			}
			ncount++;
		}

		fxiDebug("*** fxi_OrderModify - Complete Remote Call() ***\n");

	} catch (CommunicationException e2) {
		FXILibrary.fxiChannelOpen = false;
		FXILibrary.fxiLastErrorMessage =  e2.Message;
		fxiDebug("*** fxi_OrderModify - ERROR: " + e2.Message);
		return;

	} catch (SystemException e) {
		FXILibrary.fxiLastErrorMessage =  e.Message;
		fxiDebug("*** fxi_OrderModify - ERROR: " + e.Message);
		return;

	} finally {
		fxiDebug("*** fxi_OrderModify END ***\n");
	}
}

/// <summary>
/// Tells the helper that the modify batch has been processed; failures are only recorded.
/// </summary>
internal static void fxi_ModifyOrdersComplete()
{
	fxiDebug("*** fxi_ModifyOrdersComplete START ***\n");
	
	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_ModifyOrdersComplete - Channel Not Open";
		fxiDebug("*** fxi_ModifyOrdersComplete - ERROR: " + FXILibrary.fxiLastErrorMessage);
		return;
	}

	try {
		fxiDebug("*** fxi_ModifyOrdersComplete - Making Remote Call() ***\n");

		FXILibrary.fxiClient.fxi_ModifyOrdersComplete();

		fxiDebug("*** fxi_ModifyOrdersComplete - Complete Remote Call() ***\n");

	} catch (CommunicationException e2) {
		FXILibrary.fxiChannelOpen = false;
		FXILibrary.fxiLastErrorMessage =  e2.Message;
		fxiDebug("*** fxi_ModifyOrdersComplete - ERROR: " + e2.Message);

	} catch (SystemException e) {
		FXILibrary.fxiLastErrorMessage =  e.Message;
		fxiDebug("*** fxi_ModifyOrdersComplete - ERROR: " + e.Message);

	} finally {
			fxiDebug("*** fxi_ModifyOrdersComplete END ***\n");
	}
}

/// <summary>
/// Returns the number of orders to close, which sizes the array passed to fxi_CloseOrders; every
/// failure returns 0.
/// </summary>
internal static int fxi_GetOrderClose()
{
	int					numorders = 0;

	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_GetOrderClose - Channel Not Open";
		fxiDebug("*** fxi_GetOrderClose - ERROR: " + FXILibrary.fxiLastErrorMessage);
		return(0);
	}

	try {
		numorders = FXILibrary.fxiClient.fxi_GetNumCloseOrders();

	} catch (CommunicationException e2) {
		FXILibrary.fxiChannelOpen = false;
		FXILibrary.fxiLastErrorMessage =  e2.Message;
		fxiDebug("*** fxi_GetOrderClose - ERROR: " + e2.Message);
		return(0);

	} catch (SystemException e) {
		FXILibrary.fxiLastErrorMessage =  e.Message;
		fxiDebug("*** fxi_GetOrderClose - ERROR: " + e.Message);
		return(0);

	}
	return numorders;
	
}

[return: MarshalAs(UnmanagedType.U1)]
internal static bool fxi_CloseOrders(int *ticketarray)
{
	// Copies the tickets to close into ticketarray, which must hold as many entries as the
	// helper's count.
	int							numorders = 0;
	int[]						iOrders;

	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_CloseOrders - Channel Not Open";
		fxiDebug("*** fxi_CloseOrders - ERROR: " + FXILibrary.fxiLastErrorMessage);
		return(false);
	}

	try {
		fxiDebug("*** fxi_CloseOrders - Making Remote Call() ***\n");
		numorders = FXILibrary.fxiClient.fxi_GetNumCloseOrders();

		if (numorders == 0) {
			return(false);	// No positions to close - yet false is returned so the THB will not show 0 on Market Order Queues
		}

		iOrders = FXILibrary.fxiClient.fxi_GetOrdersToClose();

		// The loop trusts the count from the first call; a ticket list shorter than that throws
		// IndexOutOfRangeException, reported as a system error and returning false.
		for (int i = 0; i < numorders; i++) {
			fxiDebug("fxi_CloseOrders - Close Ticket # = " + iOrders[i]);
			*(ticketarray+i) = iOrders[i];
		}

		fxiDebug("*** fxi_CloseOrders - Complete Remote Call() ***\n");

	} catch (CommunicationException e2) {
		FXILibrary.fxiChannelOpen = false;
		FXILibrary.fxiLastErrorMessage =  e2.Message;
		fxiDebug("*** fxi_CloseOrders - ERROR: " + e2.Message);
		return(false);

	} catch (SystemException e) {
		FXILibrary.fxiLastErrorMessage =  e.Message;
		fxiDebug("*** fxi_CloseOrders - ERROR: " + e.Message);
		return(false);

	}
	return(true);
}

/// <summary>
/// Tells the helper the close batch is finished; failures are only recorded.
/// </summary>
internal static void fxi_CloseOrdersComplete()
{
	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_CloseOrdersComplete - Channel Not Open";
		fxiDebug("*** fxi_CloseOrdersComplete - ERROR: " + FXILibrary.fxiLastErrorMessage);
		return;
	}

	try {
		FXILibrary.fxiClient.fxi_OrderCloseComplete();
	} catch (CommunicationException e2) {
		FXILibrary.fxiChannelOpen = false;
		FXILibrary.fxiLastErrorMessage =  e2.Message;
		fxiDebug("*** fxi_CloseOrdersComplete - ERROR: " + e2.Message);

	} catch (SystemException e) {
		FXILibrary.fxiLastErrorMessage =  e.Message;
		fxiDebug("*** fxi_CloseOrdersComplete - ERROR: " + e.Message);

	}
}

/// <summary>
/// Returns 1 after filling trigger, the trailing distance taken from stoplevel, and the current
/// stop loss. It returns -1 when the channel is closed, when there is no trailing stop for the
/// ticket, or on error, and leaves the outputs unchanged in those cases.
/// </summary>
internal static int fxi_GetTrailingStop(int ticketnumber, double* trigger, double* trailingstop, double* stoploss)
{
	TraderHelperBasic.MT4_TrailingStop		tstop = null;

	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_GetTrailingStop - Channel Not Open";
		fxiDebug("*** fxi_GetTrailingStop - ERROR: " + FXILibrary.fxiLastErrorMessage);
		return(-1);
	}

	try {
		tstop =  FXILibrary.fxiClient.fxi_GetTrailingStop(ticketnumber);
		if (tstop == null) {
			return(-1);
		}
		*trigger = tstop.trigger;
		*trailingstop = tstop.stoplevel;

		*stoploss = tstop.cur_stoploss;

		return(1);
	} catch (CommunicationException e2) {
		FXILibrary.fxiChannelOpen = false;
		FXILibrary.fxiLastErrorMessage =  e2.Message;
		fxiDebug("*** fxi_GetTrailingStop - ERROR: " + e2.Message);
		return(-1);

	} catch (SystemException e) {
		FXILibrary.fxiLastErrorMessage =  e.Message;
		fxiDebug("*** fxi_GetTrailingStop - ERROR: " + e.Message);
		return(-1);
	}
}

/// <summary>
/// Returns the helper's value unchanged, or -1 when the channel is closed or a call fails.
/// </summary>
internal static int fxi_GetATRTimeFrame()
{
	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_GetATRTimeFrame - Channel Not Open";
		fxiDebug("*** fxi_GetATRTimeFrame - ERROR: " + FXILibrary.fxiLastErrorMessage);
		return(-1);
	}

	try {
		return(FXILibrary.fxiClient.fxi_ReadATRTimeFrame());
	} catch (CommunicationException e2) {
		FXILibrary.fxiChannelOpen = false;
		FXILibrary.fxiLastErrorMessage =  e2.Message;
		fxiDebug("*** fxi_GetATRTimeFrame - ERROR: " + e2.Message);
		return(-1);

	} catch (SystemException e) {
		FXILibrary.fxiLastErrorMessage =  e.Message;
		fxiDebug("*** fxi_GetATRTimeFrame - ERROR: " + e.Message);
		return(-1);
	}
}

/// <summary>
/// Returns the helper's value unchanged, or -1 when the channel is closed or a call fails.
/// </summary>
internal static int fxi_GetATRPeriod()
{
	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_GetATRPeriod - Channel Not Open";
		fxiDebug("*** fxi_GetATRPeriod - ERROR: " + FXILibrary.fxiLastErrorMessage);
		return(-1);
	}

	try {
		return(FXILibrary.fxiClient.fxi_ReadATRPeriod());
	} catch (CommunicationException e2) {
		FXILibrary.fxiChannelOpen = false;
		FXILibrary.fxiLastErrorMessage =  e2.Message;
		fxiDebug("*** fxi_GetATRPeriod - ERROR: " + e2.Message);
		return(-1);

	} catch (SystemException e) {
		FXILibrary.fxiLastErrorMessage =  e.Message;
		fxiDebug("*** fxi_GetATRPeriod - ERROR: " + e.Message);
		return(-1);
	}
}

/// <summary>
/// Returns the helper's state value unchanged, or -1 when the channel is closed or a call fails.
/// </summary>
internal static int fxi_ReadPlaySoundState()
{
	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_ReadPlaySoundState - Channel Not Open";
		fxiDebug("*** fxi_ReadPlaySoundState - ERROR: " + FXILibrary.fxiLastErrorMessage);
		return(-1);
	}

	try {
		return(FXILibrary.fxiClient.fxi_ReadPlaySoundState());
	} catch (CommunicationException e2) {
		FXILibrary.fxiChannelOpen = false;
		FXILibrary.fxiLastErrorMessage =  e2.Message;
		fxiDebug("*** fxi_ReadPlaySoundState - ERROR: " + e2.Message);
		return(-1);

	} catch (SystemException e) {
		FXILibrary.fxiLastErrorMessage =  e.Message;
		fxiDebug("*** fxi_ReadPlaySoundState - ERROR: " + e.Message);
		return(-1);
	}
}

/// <summary>
/// Returns the helper's state value unchanged, or -1 when the channel is closed or a call fails.
/// </summary>
internal static int fxi_ReadMarketOrderAlertsState()
{
	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_ReadMarketOrderAlertsState - Channel Not Open";
		fxiDebug("*** fxi_ReadMarketOrderAlertsState - ERROR: " + FXILibrary.fxiLastErrorMessage);
		return(-1);
	}

	try {
		return(FXILibrary.fxiClient.fxi_ReadMarketOrderAlertsState());
	} catch (CommunicationException e2) {
		FXILibrary.fxiChannelOpen = false;
		FXILibrary.fxiLastErrorMessage =  e2.Message;
		fxiDebug("*** fxi_ReadMarketOrderAlertsState - ERROR: " + e2.Message);
		return(-1);

	} catch (SystemException e) {
		FXILibrary.fxiLastErrorMessage =  e.Message;
		fxiDebug("*** fxi_ReadMarketOrderAlertsState - ERROR: " + e.Message);
		return(-1);
	}
}

/// <summary>
/// Returns the helper's state value unchanged, or -1 when the channel is closed or a call fails.
/// </summary>
internal static int fxi_ReadDrawTradeMarkersState()
{
	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_ReadDrawTradeMarkersState - Channel Not Open";
		fxiDebug("*** fxi_ReadDrawTradeMarkersState - ERROR: " + FXILibrary.fxiLastErrorMessage);
		return(-1);
	}

	try {
		return(FXILibrary.fxiClient.fxi_ReadDrawTradeMarkersState());
	} catch (CommunicationException e2) {
		FXILibrary.fxiChannelOpen = false;
		FXILibrary.fxiLastErrorMessage =  e2.Message;
		fxiDebug("*** fxi_ReadDrawTradeMarkersState - ERROR: " + e2.Message);
		return(-1);

	} catch (SystemException e) {
		FXILibrary.fxiLastErrorMessage =  e.Message;
		fxiDebug("*** fxi_ReadDrawTradeMarkersState - ERROR: " + e.Message);
		return(-1);
	}
}

/// <summary>
/// Returns 0, which is also black, when the channel is closed or a call fails.
/// </summary>
internal static uint fxi_ReadDrawColor(int color)
{
	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_ReadDrawColor - Channel Not Open";
		fxiDebug("*** fxi_ReadDrawColor - ERROR: " + FXILibrary.fxiLastErrorMessage);
		return(0);
	}

	try {
		uint		retval;

		retval =  FXILibrary.fxiClient.fxi_ReadDrawColor(color);

		// Drops the top byte so only the three colour bytes remain.
		retval &= 0x00FFFFFF;		// get rid of lost bits (transparency bits);

		// Swaps the low and high bytes and keeps the middle one: 0x00112233 becomes 0x00332211,
		// converting between 0xRRGGBB and 0xBBGGRR order.
		return(((retval & 0xFF) << 16) | (retval & 0x00FF00) | (retval & 0xFF0000) >> 16);

	} catch (CommunicationException e2) {
		FXILibrary.fxiChannelOpen = false;
		FXILibrary.fxiLastErrorMessage =  e2.Message;
		fxiDebug("*** fxi_ReadDrawColor - ERROR: " + e2.Message);
		return(0);

	} catch (SystemException e) {
		FXILibrary.fxiLastErrorMessage =  e.Message;
		fxiDebug("*** fxi_ReadDrawColor - ERROR: " + e.Message);
		return(0);
	}
}

/// <summary>
/// Sends the terminal's time text to the helper.
/// </summary>
internal static void
fxi_SendMT4Time(sbyte* time)
{
	String								retstr = null;
	int									retval;

	retstr = "No Error";
	retval = 0;
	FXILibrary.fxiLastErrorMessage = retstr;

	// Unlike most wrappers, a closed channel does not return early: the remote call is still
	// attempted, and the final fxiLastErrorMessage reflects only that attempt.
	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_SendMT4Time - Channel Not Open";
		fxiDebug(FXILibrary.fxiLastErrorMessage);
		retval = -1;
	}

	try {
		FXILibrary.fxiClient.fxi_SetMT4TimeDate(AnsiToString(time));

	} catch (CommunicationException e2) {
		retval = -1;
		retstr = "fxi_SendMT4Time - " + e2.Message;
		fxiDebug(retstr);
		FXILibrary.fxiLastErrorMessage = retstr;
		FXILibrary.fxiChannelOpen = false;
	} catch (SystemException e) {
		retval = -2;
		retstr = "fxi_SendMT4Time - " + e.Message;
		fxiDebug(retstr);
		FXILibrary.fxiLastErrorMessage = retstr;
	}


	FXILibrary.fxiLastErrorMessage = retstr;
	return;
}

/// <summary>
/// Fetches a quote over HTTP, splits the reply at its first comma and parses the part after it as a
/// double. Any failure gives 0, including a reply with no comma, where mystr[1] does not exist.
/// </summary>
internal static double fxi_GetQuote(sbyte* currencypair)
{
	String			s_result = null;
	String			s_url = null;
	String			symbol = null;
	System.IO.Stream				mystream = null;
	System.IO.StreamReader		myreader = null;
	double			retvalue = 0;
	String			separator = ",";
	char[]			separators = null;
	System.Net.WebClient  mwc = null;
	String[]		 mystr = null;

	symbol = AnsiToString(currencypair);
	s_url = "http://download.finance.yahoo.com/d/quotes.xml?s="+symbol+"&f=sl1";
	retvalue = 0;

	separators = separator.ToCharArray();

	mystr = null;
	try {
		mwc = new System.Net.WebClient();
		mwc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
		mystream = mwc.OpenRead(s_url);
		myreader = new System.IO.StreamReader(mystream);
		s_result = myreader.ReadToEnd();
		// Splitting into at most two parts keeps any further commas inside the second part, which
		// then fails to parse and gives 0.
		mystr = s_result.Split(separators, 2);
		retvalue = Double.Parse(mystr[1]);
	 } catch (SystemException e) {
		 fxiDebug("fxi_GetQuote("+symbol+") - ERROR - "+e.Message);
	 } finally {
		if (mystream != null) {
			mystream.Close();
		}
		if (myreader != null) {
			myreader.Close();
		}
	}
	return(retvalue);
}

/// <summary>
/// Works like fxi_GetQuote, but adds an "=X" suffix to the symbol in the query; its error trace
/// uses the fxi_GetQuote name.
/// </summary>
internal static double fxi_GetCurrencyQuote(sbyte* currencypair)
{
	String			s_result = null;
	String			s_url = null;
	String			symbol = null;
	System.IO.Stream				mystream = null;
	System.IO.StreamReader		myreader = null;
	double			retvalue = 0;
	String			separator = ",";
	char[]			separators = null;
	System.Net.WebClient  mwc = null;
	String[]					mystr = null;


	symbol = AnsiToString(currencypair);
	// Double.Parse uses the current culture, so the decimal separator in the reply must match it.
	s_url = "http://download.finance.yahoo.com/d/quotes.xml?s="+symbol+"=X&f=sl1";
	retvalue = 0;

	separators = separator.ToCharArray();

	mystr = null;
	try {
		mwc = new System.Net.WebClient();
		mwc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
		mystream = mwc.OpenRead(s_url);
		myreader = new System.IO.StreamReader(mystream);
		s_result = myreader.ReadToEnd();
		mystr = s_result.Split(separators, 2);
		retvalue = Double.Parse(mystr[1]);
	 } catch (SystemException e) {
		 fxiDebug("fxi_GetQuote("+symbol+") - ERROR - "+e.Message);
	 } finally {
		if (mystream != null) {
			mystream.Close();
		}
		if (myreader != null) {
			myreader.Close();
		}
	}
	return(retvalue);
}

/// <summary>
/// Returns the helper's count, or -1 when the channel is closed or a call fails.
/// </summary>
internal static int fxi_GetNumPartialOrderClose()
{
	int							result;

	fxiDebug("*** fxi_GetNumPartialOrderClose START ***\n");

	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_GetNumPartialOrderClose - Channel Not Open";
		fxiDebug("*** fxi_GetNumPartialOrderClose - ERROR: " + FXILibrary.fxiLastErrorMessage);
		return(-1);
	}

	try {
		result = FXILibrary.fxiClient.fxi_GetNumPartialCloseOrders();
		return(result);
	} catch (CommunicationException e2) {
		FXILibrary.fxiChannelOpen = false;
		FXILibrary.fxiLastErrorMessage =  e2.Message;
		fxiDebug("*** fxi_GetNumPartialOrderClose - ERROR: " + e2.Message);
		return(-1);

	} catch (SystemException e) {
		FXILibrary.fxiLastErrorMessage =  e.Message;
		fxiDebug("*** fxi_GetNumPartialOrderClose - ERROR: " + e.Message);
		return(-1);

	} finally {
		fxiDebug("*** fxi_GetNumPartialOrderClose END ***\n");
	}
}

/// <summary>
/// Both outputs are zeroed before any check, so every return leaves them defined.
/// </summary>
internal static int fxi_GetPartialOrderToClose(int index, int* ticketnumber, double* volume)
{
	TraderHelperBasic.MT4_PartialOrderClose	ptoclose  = new TraderHelperBasic.MT4_PartialOrderClose();
	fxiDebug("*** fxi_GetPartialOrderToClose START ***\n");

	*ticketnumber = 0;
	*volume = 0;

	if (index < 0) {
		return(-1);
	}

	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_GetPartialOrderToClose - Channel Not Open";
		fxiDebug("*** fxi_GetPartialOrderToClose - ERROR: " + FXILibrary.fxiLastErrorMessage);
		return (-1);
	}

	try {
		ptoclose  = FXILibrary.fxiClient.fxi_GetPartialOrderToClose(index);
		fxiDebug("*** fxi_GetPartialOrderToClose - #" + ptoclose.ticketnumber + ", Vol = "+ptoclose.volume);
		// Returns 1 with ticket and volume for a positive ticket number, 0 otherwise; a negative
		// index, a closed channel or an error gives -1.
		if (ptoclose.ticketnumber > 0) {
			*ticketnumber = ptoclose.ticketnumber;
			*volume = ptoclose.volume;
			return(1);
		} else {
			return(0);
		}
	} catch (CommunicationException e2) {
		FXILibrary.fxiChannelOpen = false;
		FXILibrary.fxiLastErrorMessage =  e2.Message;
		fxiDebug("*** fxi_GetPartialOrderToClose - ERROR: " + e2.Message);
		return(-1);

	} catch (SystemException e) {
		FXILibrary.fxiLastErrorMessage =  e.Message;
		fxiDebug("*** fxi_GetPartialOrderToClose - ERROR: " + e.Message);
		return(-1);

	} finally {
	fxiDebug("*** fxi_GetPartialOrderToClose END ***\n");
	}
}

/// <summary>
/// A closed channel only records a message; the remote call is still attempted and its failure is
/// caught below.
/// </summary>
internal static void fxi_ClosePartialOrdersComplete()
{
	fxiDebug("*** fxi_ClosePartialOrdersComplete START ***\n");

	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_ClosePartialOrdersComplete - Channel Not Open";
		fxiDebug("*** fxi_ClosePartialOrdersComplete - ERROR: " + FXILibrary.fxiLastErrorMessage);
	}

	try {
		FXILibrary.fxiClient.fxi_ClosePartialOrdersComplete();
	} catch (CommunicationException e2) {
		FXILibrary.fxiChannelOpen = false;
		FXILibrary.fxiLastErrorMessage =  e2.Message;
		fxiDebug("*** fxi_ClosePartialOrdersComplete - ERROR: " + e2.Message);
		return;

	} catch (SystemException e) {
		FXILibrary.fxiLastErrorMessage =  e.Message;
		fxiDebug("*** fxi_ClosePartialOrdersComplete - ERROR: " + e.Message);
		return;

	} finally {
		fxiDebug("*** fxi_ClosePartialOrdersComplete END ***\n");
	}

}


/// <summary>
///  Sends an order to be processed by the remote server 
/// </summary>
internal static int fxi_SendRemoteOrder(sbyte* symbol, int ordertype, double entryprice, double lots)
{
	// Forwards symbol, order type, entry price and lots to the helper. Returns 0 on success and -1
	// for a closed channel or any error.
	fxiDebug("*** fxi_SendRemoteOrder START ***\n");

	if (FXILibrary.fxiChannelOpen == false) {
		FXILibrary.fxiLastErrorMessage = "fxi_SendRemoteOrder - Channel Not Open";
		fxiDebug("*** fxi_SendRemoteOrder - ERROR: " + FXILibrary.fxiLastErrorMessage);
		return (-1);
	}

	try {
		fxiDebug("*** fxi_SendRemoteOrder: "+ordertype+" , "+entryprice.ToString());
		
		FXILibrary.fxiClient.fxi_ConfigureRemoteOrder(	AnsiToString(symbol),
															ordertype,
															entryprice,
															lots
													  );
	} catch (CommunicationException e2) {
		FXILibrary.fxiChannelOpen = false;
		FXILibrary.fxiLastErrorMessage =  e2.Message;
		fxiDebug("*** fxi_SendRemoteOrder - ERROR: " + e2.Message);
		return(-1);

	} catch (SystemException e) {
		FXILibrary.fxiLastErrorMessage =  e.Message;
		fxiDebug("*** fxi_SendRemoteOrder - ERROR: " + e.Message);
		return(-1);

	} finally {
		fxiDebug("*** fxi_SendRemoteOrder END ***\n");
	}
	return(0);
}



internal static sbyte* 
fxi_TestTraderHelperServer(int* errnum)
{
	// Makes no remote call: it only traces, sets *errnum to 0 and returns "No Error".
	String					retstr = null;

	fxiDebug("*** BELLAREL THB Windows Communication Foundation Client Test Platform START ***\n");

	retstr = "No Error";
	*errnum = 0;

	return(StringToAnsi(retstr));
}
}
