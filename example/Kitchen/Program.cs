using System;

// Starts the game as the engine would, then reads the README's typed commands from standard input.
KitchenScene.Start();
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    Commands.Run(line);
}
