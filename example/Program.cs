// Does the game engine's part: sets the host's variables and civs, runs the map script's Main()
// on the engine stand-in in stubs/, and prints what the map built.
//   dotnet run --project example -- <scenario file> [civ of player 1] [civ of player 2] ...
using RTSEngine;
using RTSLoader;
using System;
using System.Collections.Generic;

RandomMap.Reset(Environment.TickCount);
if (args.Length > 0) {
    RandomMap.Variables["scenarioFile"] = args[0];
}
for (int i = 1; i < args.Length; i++) {
    RandomMap.PlayerCivs[i] = int.Parse(args[i]);
}

new RMScript().Main();

Console.WriteLine("Replacements:");
foreach (KeyValuePair<string, string> replacement in RandomMap.Replacements) {
    Console.WriteLine("  " + replacement.Key + " -> " + replacement.Value);
}
Console.WriteLine("Areas:");
foreach (Area area in RandomMap.Areas) {
    Console.WriteLine($"  {area.Name} at ({area.X:0.#}, {area.Z:0.#}) radius {area.Radius:0.#} mix {area.Mix}");
}
Console.WriteLine("Objects:");
for (int i = 0; i < RandomMap.Units.Count; i++) {
    Unit unit = RandomMap.Units[i];
    Console.WriteLine($"  {i} {unit.Type} of player {unit.Player} at ({unit.X:0.#}, {unit.Z:0.#}) class {unit.ClassName}");
}
Console.WriteLine("Triggers:");
foreach (Trigger trigger in RandomMap.Triggers) {
    Console.WriteLine($"  {trigger.ID} {trigger.Name}{(trigger.Active ? " active" : "")}{(trigger.RunImmediately ? " run-immediately" : "")}{(trigger.Priority != 0 ? " priority " + trigger.Priority : "")}");
    foreach (TriggerItem condition in trigger.Conditions) {
        Console.WriteLine("    if " + Describe(condition));
    }
    foreach (TriggerItem effect in trigger.Effects) {
        Console.WriteLine("    do " + Describe(effect));
    }
}

static string Describe(TriggerItem item) {
    List<string> parameters = new List<string>();
    foreach (KeyValuePair<string, string> parameter in item.Params) {
        parameters.Add(parameter.Key + "=" + parameter.Value);
    }
    return item.Name + "(" + string.Join(", ", parameters) + ")";
}
