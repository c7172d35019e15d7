// Stand-in for a person holding the phone: starts the app on a Handset, prints its screen, then
// reads commands from stdin, one a line, printing "> command" and the screen after each.
using System;
using System.IO;
using Phone;

string storage = Path.Combine(Path.GetTempPath(), "elbeNia-phone");
string language = null;
for (int i = 0; i + 1 < args.Length; i++)
{
    if (args[i] == "--storage")
        storage = args[++i];
    else if (args[i] == "--language")
        language = args[++i];
}

using (var phone = new Handset(storage, language))
{
    Console.WriteLine(phone.Start());
    string line;
    while ((line = Console.ReadLine()) != null)
    {
        line = line.Trim();
        if (line.Length == 0)
            continue;
        Console.WriteLine();
        Console.WriteLine("> " + line);
        if (line == "quit")
            break;
        Console.WriteLine(phone.Do(line));
    }
}
