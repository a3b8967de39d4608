using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: loads the scene, then plays it at 60 frames a second of simulated time from the
/// commands typed on standard input until `quit` or the end of the input.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Scene.Load(args.Length > 0 ? args[0] : "playerprefs.json");
		Host.Run(0.5f);
		Console.Write(Commands.Screen());

		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			Commands.Execute(line);
		}
	}
}

/// <summary>
/// The player's inputs: click, tap, key, wait and show.
/// </summary>
public static class Commands
{
	public static void Execute(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;

		string rest = string.Join(" ", words.Skip(1));
		if (words[0] == "click" && words.Length > 1)
		{
			Click(rest);
		}
		else if (words[0] == "tap" && words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
			&& float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
		{
			Input.Touch(x, y);
			Host.Tick();
		}
		else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], true, out KeyCode key))
		{
			Input.PressKey(key);
			Host.Tick();
		}
		else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
		{
			Host.Run(seconds);
		}
		else if (words[0] == "show" && words.Length == 1)
		{
			Console.Write(Screen());
		}
		else
		{
			Console.WriteLine("Unknown command: " + line.Trim() + " (click NAME, tap X Y, key K, wait S, show, quit)");
		}
	}

	/// <summary>
	/// Clicks the visible button of that name, as a tap on it would: a panel that is fading in
	/// or out takes no clicks.
	/// </summary>
	static void Click(string name)
	{
		var button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(o => o.name == name && Interactable(o.transform));
		if (button == null)
		{
			Console.WriteLine("No visible button " + name);
			return;
		}
		button.onClick.Invoke();
	}

	static bool Interactable(Transform t)
	{
		for (; t != null; t = t.parent)
		{
			var group = t.GetComponent<CanvasGroup>();
			if (group != null && !group.interactable)
				return false;
		}
		return true;
	}

	/// <summary>
	/// The current panel with its visible labels, bars, buttons and overlays, then the world.
	/// </summary>
	public static string Screen()
	{
		var text = new StringBuilder();
		var ui = UnityEngine.Object.FindObjectOfType<UiManager>();
		text.AppendLine("== " + (ui.CurrentView != null ? ui.CurrentView.name : "no panel") + " ==");
		foreach (var label in UnityEngine.Object.FindObjectsOfType<Text>().Where(o => o.enabled))
			text.AppendLine("  " + label.name + ": " + label.text);
		foreach (var bar in UnityEngine.Object.FindObjectsOfType<Image>().Where(o => o.name.EndsWith("Bar")))
			text.AppendLine("  " + bar.name + ": " + bar.fillAmount.ToString("P0", CultureInfo.InvariantCulture));
		var buttons = UnityEngine.Object.FindObjectsOfType<Button>().Where(o => Interactable(o.transform))
			.Select(o => o.name + (o.GetComponent<Image>().sprite != null ? " [" + o.GetComponent<Image>().sprite.name + "]" : ""));
		text.AppendLine("  buttons: " + string.Join(", ", buttons));
		var overlays = UnityEngine.Object.FindObjectsOfType<Transform>()
			.Where(o => new[] { "ShopPopup", "WaitingScreen", "NewSkinDot" }.Contains(o.name)
				|| o.parent != null && (o.parent.name == "Tooltips" || o.parent.name == "Popups"))
			.Select(o => o.name);
		text.AppendLine("  overlays: " + string.Join(", ", overlays));
		foreach (var box in UnityEngine.Object.FindObjectsOfType<PlayerBox>())
		{
			var skin = box.skins.Select(o => o.skin).FirstOrDefault(o => o.gameObject.activeSelf);
			string look = skin is SkinBell bell && bell.renderer.material != null ? " (" + bell.renderer.material.name + ")" : "";
			text.AppendLine(string.Format(CultureInfo.InvariantCulture, "  box at {0:F1} skin {1}{2}{3}", box.transform.position.y,
				skin != null ? skin.name : "none", look, box.isActivated ? "" : " spare"));
		}
		text.AppendLine(string.Format(CultureInfo.InvariantCulture, "  top {0:F1}  level {1}  score {2}",
			PlayerController.maxY, GameManager.Instance.currentLevel, GameManager.Instance.score));
		return text.ToString();
	}
}
