// The host's part, and no more: builds what the engine's scene would hold for the game's scripts,
// turns typed commands into touches, clicks, the plugin's events and the system's pauses, runs frames, and prints what the
// screen shows. The textures are blank placeholders named after their TextureManager field.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.iOS;
using AndroidPlugin.GameServices;
using AndroidPlugin.GameServices.Achievements;

public class Scene {
	public GameScript game;
	public AudioSource audio;
	public GameObject handSprite;
	public string opening;
	/// <summary>
	/// The tile that got OnPress(true) on the last "down", kept so that "up" releases that same
	/// tile even after moves have hovered others; null while nothing is held.
	/// </summary>
	private GameObject pressed;
	/// <summary>
	/// How many entries of audio.played have been printed, so each screen() call lists only the
	/// sounds played since the previous one.
	/// </summary>
	private int soundsShown;

	public Scene() {
		// Both are reset first so a new Scene, as each test builds, starts without what an earlier
		// one left behind.
		EngineLoop.Clear();
		Spawner.DestroyAllPrefab();

		TextureManager textures = new GameObject("textures").AddComponent<TextureManager>();
		// Every Texture2D field gets a blank texture named after the field, and every array field
		// gets six blanks named index plus field name, so a field apples holds 0apples through
		// 5apples; these names are what the screen prints.
		foreach (FieldInfo f in typeof(TextureManager).GetFields()) {
			if (f.FieldType == typeof(Texture2D)) {
				f.SetValue(textures, texture(f.Name));
			} else if (f.FieldType.IsArray) {
				Array array = Array.CreateInstance(f.FieldType.GetElementType(), 6);
				for (int i = 0; i < array.Length; i++) array.SetValue(texture(i + f.Name), i);
				f.SetValue(textures, array);
			}
		}

		GameObject sound = new GameObject("sound");
		audio = sound.AddComponent<AudioSource>();
		// The clip is named because screen() prints played clips by name.
		sound.AddComponent<SoundManager>().snakeHiss = new AudioClip { name = "snakeHiss" };
		GameObject camera = new GameObject("camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraRatio>();
		new GameObject("progress").AddComponent<ManagerVars>();
		PluginScript plugin = new GameObject("plugin").AddComponent<PluginScript>();
		// One achievement per pack, with ids built from the pack name, such as and_pack1 and
		// ios_pack1.
		foreach (string level in new string[] { "pack1", "pack2" }) {
			PluginProps.Achievement achievement = new PluginProps.Achievement();
			achievement.idAndroid = "and_" + level;
			achievement.idIOS = "ios_" + level;
			plugin.listAchievements.Add(achievement);
		}
		new GameObject("appOfTheDay").AddComponent<AppOfTheDayU5>();
		new GameObject("notifications").AddComponent<IOSLocalNotif>();

		GameObject casePrefab = new GameObject("case");
		CaseScript square = casePrefab.AddComponent<CaseScript>();
		square.SpriteCase = child(casePrefab, "SpriteCase").AddComponent<UITexture>();
		square.SpriteSnake = child(casePrefab, "SpriteSnake").AddComponent<UITexture>();
		square.SpriteOver = child(casePrefab, "SpriteOver").AddComponent<UITexture>();
		square.SpriteSnakeUnder = child(casePrefab, "SpriteSnakeUnder").AddComponent<UITexture>();
		square.LabelCase = child(casePrefab, "LabelCase").AddComponent<UILabel>();
		square.SpriteFlower = child(casePrefab, "SpriteFlower").AddComponent<UITexture>();
		// Inactive, so the template itself never shows; GameScript receives it as casePrefab.
		casePrefab.active = false;

		GameObject back = new GameObject("back");
		ButtonScript backButton = back.AddComponent<ButtonScript>();
		backButton.background_on = child(back, "background").AddComponent<UISprite>();
		// Starts on the off sprite; the back command prints the sprite while the button is held,
		// so a press shows whether it changed.
		backButton.background_on.spriteName = "Btn_Back_Off";

		GameObject hand = new GameObject("hand");
		HandScript handScript = hand.AddComponent<HandScript>();
		handSprite = child(hand, "handSprite");
		handScript.hand = handSprite.AddComponent<UISprite>();
		handSprite.AddComponent<TweenPosition>().enabled = false;

		game = new GameObject("game").AddComponent<GameScript>();
		game.casePrefab = casePrefab;
		// Values.NB_PACKS and Values.NB_LEVELS set each menu's size; buttons are named with their
		// index, pack0, pack1 and so on.
		game.packButtons = buttons("pack", Values.NB_PACKS);
		game.levelButtons = buttons("level", Values.NB_LEVELS);
		game.backButton = backButton;
		game.hand = handScript;

		// One frame lets the scripts start before opening captures the camera aspect, any
		// reminders already scheduled and the first screen.
		EngineLoop.RunFrame();
		opening = "camera aspect " + camera.GetComponent<Camera>().aspect + "\n" + reminders() + screen();
	}

	/// <summary>
	/// Each scheduled notification prints its days from now to its fire date, formatted as a whole
	/// number, and its text; empty when none are scheduled.
	/// </summary>
	private static string reminders() {
		StringBuilder shown = new StringBuilder();
		foreach (LocalNotification notification in NotificationServices.scheduledLocalNotifications) {
			shown.Append(string.Format("reminder in {0:0} days: {1}\n", (notification.fireDate - DateTime.Now).TotalDays, notification.alertBody));
		}
		return shown.ToString();
	}

	private static Texture2D texture(string name) {
		Texture2D blank = new Texture2D(1, 1);
		blank.name = name;
		return blank;
	}

	/// <summary>
	/// Widgets get their own child object so each one's active flag can be read separately.
	/// </summary>
	private static GameObject child(GameObject parent, string name) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Builds count buttons, each with sprite, snake and label widgets that menu() reads back.
	/// </summary>
	private static ButtonSelectorScript[] buttons(string name, int count) {
		ButtonSelectorScript[] list = new ButtonSelectorScript[count];
		for (int i = 0; i < count; i++) {
			GameObject go = new GameObject(name + i);
			list[i] = go.AddComponent<ButtonSelectorScript>();
			list[i].sprite = child(go, "sprite").AddComponent<UISprite>();
			list[i].snake = child(go, "snake").AddComponent<UISprite>();
			list[i].label = child(go, "label").AddComponent<UILabel>();
		}
		return list;
	}

	/// <summary>
	/// Runs one command, then a frame (or the frames asked for), and returns what the screen shows.
	/// </summary>
	public string Run(string line) {
		// Splitting on spaces with empty entries removed turns "  down 1  2 " into down, 1, 2; a
		// blank line gives no words and reaches the default case.
		string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		StringBuilder said = new StringBuilder();
		// Every command except frames runs exactly one frame afterwards.
		int frames = 1;
		try {
			switch (words.Length == 0 ? "" : words[0]) {
			case "pack":
				said.Append(click(game.packButtons, words));
				break;
			case "level":
				said.Append(click(game.levelButtons, words));
				break;
			case "down":
			case "move":
				CaseScript square = tile(words);
				// Returns early, so no frame runs and no screen is appended.
				if (square == null) return "no tile at " + string.Join(" ", words, 1, words.Length - 1) + "\n";
				// Hovering stands for the finger being over the tile; move only changes the hover,
				// while down also presses.
				UICamera.hoveredObject = square.gameObject;
				if (words[0] == "down") {
					pressed = square.gameObject;
					pressed.SendMessage("OnPress", true);
				}
				break;
			case "up":
				// A release with nothing held does nothing.
				if (pressed != null) pressed.SendMessage("OnPress", false);
				pressed = null;
				break;
			case "back":
				GameObject back = game.backButton.gameObject;
				// Returns without running a frame or printing the screen.
				if (!back.active) return "the back button is not shown\n";
				back.SendMessage("OnPress", true);
				// Read between press and release, so it shows the pressed look.
				said.Append("back button pressed: " + game.backButton.background_on.spriteName + "\n");
				back.SendMessage("OnPress", false);
				// After the button's own press and release, GameScript's back handler is called
				// directly.
				game.gameObject.SendMessage("back");
				break;
			case "hint":
				game.gameObject.SendMessage("hint");
				break;
			case "signin":
				// Numbers after signin become the saved state in slot 0, so "signin 3 1" saves the
				// bytes 3 and 1; a value over 255 throws and prints as an error. With no numbers
				// the slot is removed, and the sign-in event then fires either way.
				if (words.Length > 1) {
					byte[] state = new byte[words.Length - 1];
					for (int i = 1; i < words.Length; i++) state[i - 1] = byte.Parse(words[i]);
					GameServices.AppState.saved[0] = state;
				} else {
					GameServices.AppState.saved.Remove(0);
				}
				PluginScript.Instance.eventHandler.GameServices_onSignInSucceeded();
				break;
			case "achievements":
				List<Achievement> loaded = new List<Achievement>();
				// Each word is id:steps, such as and_pack1:2; a word without a colon throws on the
				// index and is reported by the catch.
				for (int i = 1; i < words.Length; i++) {
					Achievement achievement = new Achievement();
					achievement.id = words[i].Split(':')[0];
					achievement.currentSteps = int.Parse(words[i].Split(':')[1]);
					loaded.Add(achievement);
				}
				PluginScript.Instance.eventHandler.GameServices_onAchievementsLoaded(0, loaded);
				List<string> steps = new List<string>();
				// Sorted so the printed steps do not depend on the table's enumeration order.
				foreach (KeyValuePair<string, int> step in MyEventHandler.achievements_step) steps.Add(step.Key + "=" + step.Value);
				steps.Sort();
				said.Append("achievements steps: " + string.Join(" ", steps) + "\n");
				break;
			case "appoftheday":
				// Passes everything after the command word, inner spaces kept, as the payload.
				PluginScript.Instance.eventHandler.Mmusia_AppOfTheDayReady(line.Trim().Substring(words[0].Length).Trim());
				said.Append("app of the day: " + AppOfTheDayU5.Instance.appOfTheDay + "\n");
				break;
			case "pause":
			case "resume":
				// Both broadcast OnApplicationPause, true only for pause; the reminders printed
				// after show what is scheduled at that point.
				EngineLoop.SendToAll("OnApplicationPause", words[0] == "pause");
				said.Append(reminders());
				break;
			case "frames":
				// With no count words[1] throws; a count of zero or less runs no frame.
				frames = int.Parse(words[1]);
				break;
			default:
				return "unknown command: " + line.Trim() + "\n";
			}
			for (int i = 0; i < frames; i++) EngineLoop.RunFrame();
		} catch (Exception e) {
			said.Append("error: " + e.Message + "\n");
		}
		return said + screen();
	}

	/// <summary>
	/// Buttons are numbered from 1 but indexed from 0, so "level 2" clicks levelButtons[1]; a
	/// missing, non-numeric or out-of-range number, or a hidden button, gives the message instead
	/// of a click, though Run still runs its frame.
	/// </summary>
	private static string click(ButtonSelectorScript[] buttons, string[] words) {
		int n;
		if (words.Length < 2 || !int.TryParse(words[1], out n) || n < 1 || n > buttons.Length || !buttons[n - 1].gameObject.active) {
			return "no " + words[0] + " button " + (words.Length < 2 ? "" : words[1]) + " shown\n";
		}
		buttons[n - 1].gameObject.SendMessage("OnClick");
		return "";
	}

	/// <summary>
	/// Takes x then y but indexes cases[y, x], rows first: "down 3 1" is row 1, column 3. Null when
	/// the board is hidden or the point lies outside it.
	/// </summary>
	private CaseScript tile(string[] words) {
		int x, y;
		if (words.Length < 3 || !int.TryParse(words[1], out x) || !int.TryParse(words[2], out y) || !boardShown()) return null;
		if (y < 0 || y >= game.cases.GetLength(0) || x < 0 || x >= game.cases.GetLength(1)) return null;
		return game.cases[y, x];
	}

	private bool boardShown() {
		// The board counts as shown when it exists and its first tile is active.
		return game.cases != null && game.cases[0, 0].gameObject.active;
	}

	/// <summary>
	/// The menu's buttons or the board, the hand while it shows, and the sounds played since last time.
	/// </summary>
	public string screen() {
		StringBuilder shown = new StringBuilder();
		shown.Append(menu("packs", game.packButtons));
		// The title counts packs from 1, while PACK_SELECTED counts from 0.
		shown.Append(menu("levels of pack " + (Values.PACK_SELECTED + 1), game.levelButtons));
		if (game.backButton.gameObject.active) shown.Append("back button: " + game.backButton.background_on.spriteName + "\n");
		if (boardShown()) {
			for (int i = 0; i < game.cases.GetLength(0); i++) {
				// Each tile is padded to 17 characters so columns line up; a longer name is not
				// cut.
				for (int j = 0; j < game.cases.GetLength(1); j++) shown.Append(topmost(game.cases[i, j]).PadRight(17));
				shown.Append("\n");
			}
			if (game.level.Won) shown.Append("won\n");
		}
		if (handSprite.active) {
			Vector3 at = handSprite.transform.localPosition;
			shown.Append(string.Format("hand at ({0:0}, {1:0})\n", at.x, at.y));
		}
		// Prints each clip played since the previous call and moves soundsShown past it.
		for (; soundsShown < audio.played.Count; soundsShown++) shown.Append("sound: " + audio.played[soundsShown].name + "\n");
		return shown.ToString();
	}

	private static string menu(string title, ButtonSelectorScript[] buttons) {
		// A menu prints only while its first button is active.
		if (!buttons[0].gameObject.active) return "";
		StringBuilder shown = new StringBuilder(title + ":");
		foreach (ButtonSelectorScript button in buttons) {
			string sprite = button.sprite.spriteName;
			shown.Append("  " + button.label.text + " " + sprite);
			// The snake sprite follows a plus only while its widget shows.
			if (button.snake.gameObject.active) shown.Append("+" + button.snake.spriteName);
			if (sprite == "Hole2" || sprite == "Apple_03") shown.Append(" (locked)");
		}
		return shown + "\n";
	}

	/// <summary>
	/// The name of the topmost texture shown, the snake over what lies on the tile over the tile, and
	/// the label's text where it shows.
	/// </summary>
	private static string topmost(CaseScript square) {
		string name = "";
		// Checks from the top layer down and stops at the first active widget that has a texture;
		// when none qualifies the name stays empty, leaving just ":text" if the label shows.
		foreach (UITexture widget in new UITexture[] { square.SpriteSnake, square.SpriteOver, square.SpriteCase }) {
			if (widget.gameObject.active && widget.mainTexture != null) {
				name = widget.mainTexture.name;
				break;
			}
		}
		return square.LabelCase.gameObject.active ? name + ":" + square.LabelCase.text : name;
	}
}
