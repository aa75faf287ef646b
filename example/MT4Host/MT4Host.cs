// MT4's part, and no more: loads FXInternalsLibrary.dll and calls its exports by name, one line of
// standard input a call, e.g.  fxiSMA rates.csv 20 0 5 0 1
// Each argument is converted to its parameter's type: text to sbyte*, numbers to int/uint/double,
// a CSV file of bars (oldest first; a header naming the fields: ctm,open,high,low,close,vol) to
// RateInfo*, a comma list of numbers to double*/int*, and _ / _N to an out-buffer of 1 / N elements,
// printed after the call with the return value. Text with spaces goes in double quotes.
// The library's debug output goes to standard error.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

/// <summary>
/// Each input line is one call: the export is found by name and argument count, Call turns every
/// argument into a converted value or unmanaged memory, and the results are printed before the next
/// line is read.
/// </summary>
static unsafe class MT4Host
{
    static int Main()
    {
        // Debug output from any code in the process goes to standard error, so standard output
        // holds only call results and error lines.
        Debug.Listeners.Add(new TextWriterTraceListener(Console.Error));
        Type library = Assembly.Load("FXInternalsLibrary").GetType("Module1", true);
        String line;
        while ((line = Console.ReadLine()) != null) {
            // A quoted run becomes one word without its quotes, and anything else splits on
            // whitespace: fxiA "x y" 3 gives fxiA, x y and 3.
            List<String> words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Cast<Match>()
                .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToList();
            if (words.Count == 0 || words[0].StartsWith("#")) {
                continue;
            }
            // Exports are Module1's non-public static methods. Overloads are told apart only by
            // parameter count, and the first method with the right count is used.
            MethodInfo export = library.GetMethods(BindingFlags.Static | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == words[0] && m.GetParameters().Length == words.Count - 1);
            if (export == null) {
                Console.WriteLine(words[0] + ": no such export with " + (words.Count - 1) + " arguments");
                continue;
            }
            try {
                Call(export, words.Skip(1).ToArray());
            } catch (Exception e) {
                // Invoke wraps what the export throws in TargetInvocationException, so the inner
                // exception is shown. Conversion errors from Call are shown as they are, and the
                // loop goes on.
                Console.WriteLine(words[0] + ": " + (e is TargetInvocationException ? e.InnerException : e));
            }
        }
        return 0;
    }

    static void Call(MethodInfo export, String[] words)
    {
        ParameterInfo[] parameters = export.GetParameters();
        object[] args = new object[words.Length];
        List<String> outputs = new List<String>();
        // These actions print the out-buffers only after the export has run, so they show what it
        // wrote.
        List<Action> printers = new List<Action>();

        for (int i = 0; i < words.Length; i++) {
            Type type = parameters[i].ParameterType;
            if (!type.IsPointer) {
                // Invariant culture makes 1.5 parse with a dot on any locale. A word that doesn't
                // convert throws before the export is called.
                args[i] = Convert.ChangeType(words[i], type, CultureInfo.InvariantCulture);
                continue;
            }
            Type element = type.GetElementType();
            IntPtr buffer;
            if (Regex.IsMatch(words[i], "^_\\d*$")) {
                // For a double*, _5 gives 5 × 8 = 40 bytes printed as five values; a bare _ means
                // one element.
                int count = words[i].Length > 1 ? int.Parse(words[i].Substring(1)) : 1;
                int size = SizeOf(element);
                buffer = Marshal.AllocHGlobal(size * count);
                // AllocHGlobal doesn't clear memory, so it is zeroed here to make untouched
                // elements print as 0, False or "".
                for (int b = 0; b < size * count; b++) {
                    Marshal.WriteByte(buffer, b, 0);
                }
                String name = parameters[i].Name;
                printers.Add(() => Console.WriteLine("  " + name + " = " + String.Join(" ",
                    Enumerable.Range(0, count).Select(n => Format(buffer + n * size, element)))));
            } else if (element == typeof(sbyte)) {
                buffer = Marshal.StringToHGlobalAnsi(words[i]);
            } else if (element.IsPrimitive) {
                // Numbers are parsed as double and then converted per element, so "1,2.5" for an
                // int* stores 1 and 2 (Convert rounds half to even).
                double[] numbers = words[i].Split(',').Select(n => double.Parse(n, CultureInfo.InvariantCulture)).ToArray();
                buffer = Marshal.AllocHGlobal(SizeOf(element) * numbers.Length);
                for (int n = 0; n < numbers.Length; n++) {
                    Write(buffer + n * SizeOf(element), Convert.ChangeType(numbers[n], element));
                }
            } else {
                buffer = ReadBars(words[i], element);
            }
            args[i] = buffer;
        }

        object result = export.Invoke(null, args);
        if (export.ReturnType == typeof(void)) {
            Console.WriteLine(export.Name + " done");
        } else if (export.ReturnType == typeof(sbyte*)) {
            // Reflection boxes a pointer return as System.Reflection.Pointer; unboxing it gives
            // the address of the ANSI text.
            Console.WriteLine(export.Name + " = " + Marshal.PtrToStringAnsi((IntPtr)Pointer.Unbox(result)));
        } else {
            Console.WriteLine(export.Name + " = " + Convert.ToString(result, CultureInfo.InvariantCulture));
        }
        // The return line comes first, then one indented line for each out-buffer, in parameter
        // order.
        printers.ForEach(p => p());
    }

    // A CSV file of bars, oldest first, as MT4 hands them over: an array of the parameter's records.
    static IntPtr ReadBars(String file, Type record)
    {
        String[] lines = File.ReadAllLines(file).Where(l => l.Trim().Length > 0).ToArray();
        // Columns map to fields by name, so their order is free: the header open,high,low,close
        // fills RateInfo even though it declares low before high. Fields the header doesn't name
        // stay 0.
        FieldInfo[] fields = lines[0].Split(',').Select(f => record.GetField(f.Trim())).ToArray();
        // Packed RateInfo is 4 + 5 × 8 = 44 bytes. The header row is not a bar, so 100 bars take
        // 4400 bytes.
        int size = Marshal.SizeOf(record);
        IntPtr bars = Marshal.AllocHGlobal(size * (lines.Length - 1));
        for (int row = 1; row < lines.Length; row++) {
            // A boxed instance, so SetValue changes this object rather than a copy.
            object bar = Activator.CreateInstance(record);
            String[] values = lines[row].Split(',');
            for (int f = 0; f < fields.Length; f++) {
                fields[f].SetValue(bar, Convert.ChangeType(values[f].Trim(), fields[f].FieldType, CultureInfo.InvariantCulture));
            }
            Marshal.StructureToPtr(bar, bars + (row - 1) * size, false);
        }
        return bars;
    }

    static int SizeOf(Type type)
    {
        // Marshal.SizeOf gives 4 for bool, the Win32 BOOL size, but a bool* element is one byte.
        return type == typeof(bool) ? 1 : Marshal.SizeOf(type);
    }

    static void Write(IntPtr at, object value)
    {
        // int and uint take 4 bytes. Any other value is unboxed as double and written as its 8 raw
        // bytes, so other element types throw InvalidCastException.
        if (value is int) Marshal.WriteInt32(at, (int)value);
        else if (value is uint) Marshal.WriteInt32(at, (int)(uint)value);
        else Marshal.WriteInt64(at, BitConverter.DoubleToInt64Bits((double)value));
    }

    static String Format(IntPtr at, Type type)
    {
        if (type == typeof(bool)) return (Marshal.ReadByte(at) != 0).ToString();
        if (type == typeof(int)) return Marshal.ReadInt32(at).ToString();
        if (type == typeof(uint)) return ((uint)Marshal.ReadInt32(at)).ToString();
        if (type == typeof(double)) return BitConverter.Int64BitsToDouble(Marshal.ReadInt64(at)).ToString(CultureInfo.InvariantCulture);
        // A record such as MqlStr: its string.
        FieldInfo text = type.GetFields().First(f => f.FieldType.IsPointer);
        // A null pointer, as in a zeroed out-buffer, reads as null and prints as "".
        return "\"" + Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(at, (int)Marshal.OffsetOf(type, text.Name))) + "\"";
    }
}
