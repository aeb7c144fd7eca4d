// Command line of the handheld stand-in:
//   HandheldTerminal HOST PORT [WIDTH HEIGHT]
// connects to a till's terminal server, then reads commands from standard input:
//   key N | barcode TEXT | touch X Y | save FILE.png | wait MS | quit
// and prints what the till sends (bitmaps received, XML commands).
using System;
using System.Drawing.Imaging;

namespace HandheldTerminal
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: HandheldTerminal HOST PORT [WIDTH HEIGHT]");
                return 2;
            }
            int width = args.Length > 3 ? int.Parse(args[2]) : 240;
            int height = args.Length > 3 ? int.Parse(args[3]) : 320;
            using (var terminal = new HandheldTerminalClient(width, height))
            {
                terminal.Connect(args[0], int.Parse(args[1]));
                Drain(terminal, 1000);
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    string[] words = line.Trim().Split(new[] { ' ' }, 2);
                    switch (words[0].ToLowerInvariant())
                    {
                        case "key": terminal.SendKey(int.Parse(words[1])); break;
                        case "barcode": terminal.SendBarcode(words[1]); break;
                        case "touch":
                            string[] xy = words[1].Split(' ');
                            terminal.SendTouch(int.Parse(xy[0]), int.Parse(xy[1]), true);
                            terminal.SendTouch(int.Parse(xy[0]), int.Parse(xy[1]), false);
                            break;
                        case "save": terminal.Screen.Save(words[1], ImageFormat.Png); break;
                        case "wait": Drain(terminal, int.Parse(words[1])); break;
                        case "quit": return 0;
                    }
                    Drain(terminal, 300);
                }
            }
            return 0;
        }

        private static void Drain(HandheldTerminalClient terminal, int timeoutMs)
        {
            int commands = terminal.Commands.Count;
            while (terminal.Receive(timeoutMs))
            {
            }
            for (int i = commands; i < terminal.Commands.Count; i++)
            {
                Console.WriteLine("till: " + terminal.Commands[i]);
            }
            Console.WriteLine("bitmaps received: " + terminal.BitmapsReceived);
        }
    }
}
