// Example host's command line: one command a line from standard input, each result printed.
// Usage: dotnet run --project example -- DATA_FOLDER [--web]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Soneta.Business.UI;

namespace BadaniaLekarskieKonfiguracja.Example
{
    /// <summary>
    /// Reads commands from standard input one line at a time, runs each on a single Host, and
    /// prints what it returns, so a state such as an open form or a loaded action list carries over
    /// from one line to the next.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Returns 2 when no data folder is given, and 0 once input runs out; a command that throws
        /// prints its message and the loop goes on.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("Usage: DATA_FOLDER [--web]");
                return 2;
            }
            var host = new Host(args[0], args.Contains("--web"));
            // Holds the captions and runs from the latest employee command; run picks from this
            // list.
            List<(string Caption, Func<object> Run)> actions = null;
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "" || line.StartsWith("#"))
                    continue;
                Console.WriteLine("> " + line);
                // Splits into at most three words, so the third keeps the rest of the line with
                // its spaces: "set a b c" gives "set", "a" and "b c".
                string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                string arg = words.Length > 1 ? words[1] : null;
                // Everything after the command word, for arguments that may hold spaces: "add a b"
                // gives arg "a" but rest "a b".
                string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : null;
                try
                {
                    switch (words[0])
                    {
                        case "show": Print(host.Rows(arg)); break;
                        case "new": Print(host.New(arg)); break;
                        // Row numbers are as printed, starting at 1; Host subtracts one before
                        // indexing.
                        case "open": Print(host.Open(arg, int.Parse(words[2]))); break;
                        case "delete": host.Delete(arg, int.Parse(words[2])); Print(host.Rows(arg)); break;
                        case "set": Host.SetField(host.FormRow, arg, words[2]); Print(host.FormRow); break;
                        case "rows": Print(host.SubRows()); break;
                        case "add": Print(host.Add(rest)); break;
                        case "remove": host.Remove(int.Parse(arg)); Print(host.SubRows()); break;
                        // A null result from Commit means the form was accepted with nothing to
                        // report.
                        case "ok": Print(host.Commit() ?? "Zapisano."); break;
                        case "default": host.Page.DefaultMapping(); Print("Zapisano mapowanie domyślne."); break;
                        case "settings": Print(host.Settings); break;
                        case "setting": Host.SetField(host.Settings, arg, words[2]); Print(host.Settings); break;
                        case "export": Print(host.Export(arg, words.Length > 2 ? words[2] : "")); break;
                        case "import": Print(host.Import(rest ?? "")); break;
                        case "upload": Print(host.Upload(rest)); break;
                        case "download": Print(host.Download(rest ?? ".")); break;
                        case "employee":
                            actions = host.OpenEmployee();
                            // The captions are numbered here as strings, so Print writes them as
                            // they are and run takes the same numbers.
                            Print(actions.Select((a, i) => (object)$"{i + 1}. {a.Caption}").ToArray());
                            break;
                        case "run": Print(actions[int.Parse(arg) - 1].Run()); break;
                        default: Console.WriteLine("Unknown command: " + words[0]); break;
                    }
                }
                catch (Exception e)
                {
                    // Calls made through reflection, as in Add and the employee actions, wrap the
                    // thrown exception, so it is unwrapped to print the message that was actually
                    // raised.
                    while (e is TargetInvocationException && e.InnerException != null)
                        e = e.InnerException;
                    Console.WriteLine(e.Message);
                }
            }
            return 0;
        }

        static void Print(object result)
        {
            // Cases are tried in order; anything that is not a message box, an array or a string
            // is printed as its plain-typed fields.
            switch (result)
            {
                case MessageBoxInformation box: Console.WriteLine(box.Caption + ": " + box.Text); break;
                case object[] rows:
                    if (rows.Length == 0) Console.WriteLine("(none)");
                    for (int i = 0; i < rows.Length; i++)
                        Console.WriteLine(rows[i] is string ? rows[i] : $"{i + 1}. {Fields(rows[i])}");
                    break;
                case string text: Console.WriteLine(text); break;
                default: Console.WriteLine(Fields(result)); break;
            }
        }

        /// <summary>A row's columns: its public fields of plain types.</summary>
        static string Fields(object row) => string.Join(", ", row.GetType().GetProperties()
            .Where(p => p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string))
            .Select(p => p.Name + "=" + p.GetValue(row)));
    }
}
