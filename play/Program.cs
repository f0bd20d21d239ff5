// The start: builds the scenes in code and runs the game on typed commands (README lists them).
using System;

Play.Start();
string line;
while ((line = Console.ReadLine()) != null && Play.Do(line)) { }
