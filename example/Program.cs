// Starts the app: the scene on the backend and save folder that the settings name, then the user's commands, one a line.
using System;

var scene = new Scene(Environment.GetEnvironmentVariable("ATTENDANCE_BACKEND") ?? "http://127.0.0.1:5080/unitybackend/",
    Environment.GetEnvironmentVariable("ATTENDANCE_SAVE") ?? "save");
Console.WriteLine(scene.Show());
for (string line; (line = Console.ReadLine()) != null;)
{
    if (line.Trim() == "") continue;
    try { scene.Run(line); }
    catch (Exception e) { Console.WriteLine("not a command of the scene: " + line + " (" + e.Message + ")"); }
    Console.WriteLine(scene.Show());
}
