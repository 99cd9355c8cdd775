using System;

// Starts the game as the engine would, then reads the typed commands of shared/KITCHEN.md from standard input.
KitchenScene.Start();
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    Commands.Run(line);
}
