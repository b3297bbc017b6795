// The start on the stand-in phone: the platform, handyCubes.App with its MainPage shown, then
// one typed line after another until stdin closes.
using System;
using PhoneHost;

Phone.Init();
Phone.Start(new handyCubes.App());
string line;
while ((line = Console.ReadLine()) != null)
    Phone.Input(line);
