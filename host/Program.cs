// The game's start: builds the main menu and reads commands from standard input (see the README).
using System;

Console.OutputEncoding = System.Text.Encoding.UTF8;
Console.InputEncoding = System.Text.Encoding.UTF8;
string scene = args.Length > 0 ? args[0] : Scenes.主界面;
Game.Start(scene);
Console.WriteLine($"{scene} loaded. Commands: wait <s>, click <x> <y>, press <control> [arg], set <control> <value>, show, quit");
string line;
while ((line = Console.ReadLine()) != null)
{
    if (line.Trim() != "") Console.WriteLine("> " + line.Trim());
    string output = Game.Command(line);
    if (output == null) break;
    Console.WriteLine(output);
}
