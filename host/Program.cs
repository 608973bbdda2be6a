// Runs the game from the start; commands on stdin, one a line: tap NAME, wait SECONDS, look, quit.
using System;
using System.Globalization;
using Host;

Game game = Game.Start();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 2);
    switch (words[0])
    {
        case "tap":
            if (words.Length < 2 || !game.Tap(words[1].Trim()))
                Console.WriteLine("nothing to tap named " + (words.Length < 2 ? string.Empty : words[1]));
            break;
        case "wait":
            game.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
            break;
        case "look":
            Console.Write(game.Look());
            break;
        case "quit":
            game.Quit();
            return;
        case "":
            break;
        default:
            Console.WriteLine("commands: tap NAME, wait SECONDS, look, quit");
            break;
    }
}
game.Quit();
