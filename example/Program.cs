using System;
using UnityEngine;

// One frame a line: moveX moveY lookX lookY, then the held keys by KeyCode name.
var scene = new Scene();
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    var axes = Array.ConvertAll(words[..4], float.Parse);
    scene.Frame(axes[0], axes[1], axes[2], axes[3], Array.ConvertAll(words[4..], Enum.Parse<KeyCode>));
    var up = scene.camRotater.transform.up;
    Console.WriteLine($"position {scene.controller.transform.position} height {scene.controller.height:F2} " +
        $"look {scene.cam.forward} sway {MathF.Atan2(-up.x, up.y) * 180 / MathF.PI:F2}");
}
scene.bootstraper.OnDisable();
