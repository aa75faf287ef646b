// The same MT4 bar, passed by value.
global using RatesStruct = RateInfo;

using System;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// MT4's bar as MT4 lays it out in memory (packed, oldest bar first in the array MT4 hands over).
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct RateInfo
{
	public uint ctm;
	public double open;
	public double low;
	public double high;
	public double close;
	public double vol;
}

/// <summary>
/// MT4's string as it is passed by reference to a library.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal unsafe struct MqlStr
{
	public int len;
	public sbyte* ptr;
}

internal unsafe partial class Module1
{
	/// <summary>
	/// Managed string from MT4's ANSI C string.
	/// </summary>
	internal static String AnsiToString(sbyte* str)
	{
		return Marshal.PtrToStringAnsi((IntPtr)str);
	}

	/// <summary>
	/// Unmanaged ANSI copy of a managed string, handed back to MT4.
	/// </summary>
	internal static sbyte* StringToAnsi(String str)
	{
		return (sbyte*)Marshal.StringToHGlobalAnsi(str);
	}

	/// <summary>
	/// Managed string from a UTF-8 encoded C string.
	/// </summary>
	internal static String Utf8ToString(sbyte* str)
	{
		int len = 0;
		while (str[len] != 0) {
			len++;
		}
		return new String(str, 0, len, Encoding.UTF8);
	}
}
