// Stand-in host: reads commands from standard input and prints what the app shows.
using HeadlessHost;

var app = new HeadlessApp();
app.Start();
while (Console.ReadLine() is { } line)
{
    var parts = line.Trim().Split(' ', 3);
    try
    {
        switch (parts[0])
        {
            case "": break;
            case "show": Console.Write(app.Show()); break;
            case "tap": app.Tap(line.Trim()[4..]); break;
            case "type": app.Type(parts[1], parts.Length > 2 ? parts[2] : ""); break;
            case "pick": app.Pick(parts[1], parts[2]); break;
            case "toggle": app.Toggle(parts[1]); break;
            case "go": app.Go(parts[1]); break;
            case "back": app.Back(); break;
            case "quit": return;
            default: Console.WriteLine("commands: show, tap N|text, type N text, pick N item, toggle N, go ROUTE, back, quit"); break;
        }
    }
    catch (Exception e)
    {
        Console.WriteLine("! " + e.GetBaseException().Message);
    }
}
