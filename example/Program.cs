// Plays the game from typed lines: the keys held (up, down, left, right, space), then how many frames
// (1 when left out). After each line it prints what the screen shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Scenes.Register();
Engine.Load(args.Length > 0 ? args[0] : "StartScreen");
for(string line; (line = Console.ReadLine()) != null;) {
	var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	int frames = words.Length > 0 && int.TryParse(words[^1], out int n) ? n : 1;
	var keys = words.Where(w => !int.TryParse(w, out _)).ToArray();
	for(int i = 0; i < frames; i++) {
		Engine.Frame(keys);
	}
	var shown = Engine.objects.Select(o => o.GetComponent<Text>()).Where(t => t != null && t.enabled).Select(t => t.text);
	var places = new[] { "PlayerCharacter", "AntLion" }.Select(GameObject.Find).Where(o => o != null)
		.Select(o => $"{o.name} ({o.transform.position.x:0.##}, {o.transform.position.y:0.##})");
	var tags = Engine.objects.Where(o => o.tag != "Untagged").GroupBy(o => o.tag).Select(g => $"{g.Key} {g.Count()}");
	Console.WriteLine(string.Join(" | ", new[] { Engine.scene }.Concat(shown).Concat(places).Concat(tags)));
}
