// Stand-in for a card payment terminal (Concert protocol over TCP, see ConcertTerminalServer):
// runs the stand-in on 127.0.0.1 until Enter is pressed.
// Usage: mono ConcertTerminal.exe [port]   (default 8888, the port 023 uses when none is set)
using System;

namespace ConcertTerminal
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8888;
            using (var server = new ConcertTerminalServer(port))
            {
                Console.WriteLine("Concert terminal stand-in listening on 127.0.0.1:{0}; amounts ending in .99 are refused. Enter stops it.", server.Port);
                Console.ReadLine();
            }
        }
    }
}
