using System;
using System.Text;

/// <summary>
/// Starts the host and runs the commands read from standard input, one a line, printing what
/// each printed. `--id &lt;identifier&gt;` sets Application.identifier; '#' lines are comments.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        string identifier = null;
        for (int i = 0; i < args.Length - 1; i++)
        {
            if (args[i] == "--id")
            {
                identifier = args[i + 1];
            }
        }
        var host = new Host();
        host.Start(identifier);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine(host.Execute(line));
        }
    }
}
