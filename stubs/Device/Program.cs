// The device's console: boots the app head (FenvoMex.Droid) on the Android stand-in, prints its screen as text and reads commands from stdin.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using Android.StandIn;

var data = Path.Combine(Path.GetTempPath(), "fenvomex-device");
string strings = null;
for (int i = 0; i + 1 < args.Length; i++)
{
    if (args[i] == "--data") data = args[i + 1];
    if (args[i] == "--strings") strings = args[i + 1];
}
for (var dir = new DirectoryInfo(AppContext.BaseDirectory); strings == null && dir != null; dir = dir.Parent)
{
    var candidate = Path.Combine(dir.FullName, "FenvoMex.Droid", "Resources", "values", "strings.xml");
    if (File.Exists(candidate)) strings = candidate;
}

var phone = Phone.Boot(data, strings, Assembly.Load("FenvoMex.Droid"));
if (Array.IndexOf(args, "--example") >= 0)
{
    MainThread.Run(() => Xamarin.Forms.Application.Current.MainPage.Navigation.PushAsync(new ControlsExample()));
    MainThread.Settle();
}
// The screen is printed after each command, and again (for a few seconds) whenever a later answer changes it and it then holds still.
var printing = new object();
string shown = null;
var watchUntil = DateTime.MinValue;
void Print()
{
    lock (printing)
    {
        shown = phone.Screen();
        Console.WriteLine(shown);
        watchUntil = DateTime.UtcNow.AddSeconds(5);
    }
}
new Thread(() =>
{
    string last = null;
    while (true)
    {
        Thread.Sleep(250);
        if (DateTime.UtcNow > watchUntil) continue;
        var now = phone.Screen();
        lock (printing) if (now == last && now != shown) Console.WriteLine(shown = now);
        last = now;
    }
}) { IsBackground = true }.Start();
Print();
Console.WriteLine("commands: tap N | type N TEXT | toggle N | back | <alert button> | network wifi|cellular|none | sleep | resume | seek SECONDS | screen | quit");
string line;
while ((line = Console.ReadLine()) != null)
{
    line = line.Trim();
    var parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
    try
    {
        switch (parts.Length == 0 ? "" : parts[0])
        {
            case "tap": phone.Tap(int.Parse(parts[1])); break;
            case "type": phone.Type(int.Parse(parts[1]), parts.Length > 2 ? parts[2] : ""); break;
            case "toggle": phone.Toggle(int.Parse(parts[1])); break;
            case "back": phone.Back(); break;
            case "network": phone.Network(parts[1]); break;
            case "sleep": phone.Sleep(); break;
            case "resume": phone.Resume(); break;
            case "seek": phone.Seek(double.Parse(parts[1], CultureInfo.InvariantCulture)); break;
            case "screen": case "": break;
            case "quit": phone.Quit(); return;
            default: phone.Answer(line); break;
        }
    }
    catch (Exception e)
    {
        Console.WriteLine("! " + e.Message);
    }
    Print();
}
