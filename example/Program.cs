// Example: does Unity's part for the scripts in src/: builds the two scenes in code, runs the frames, takes typed input, prints what the player would see.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// level copies Application.loadedLevel at each Load; mouseOver keeps the object last pointed at,
/// to be sent OnMouseExit when another is pointed at.
/// </summary>
public static class Program {
	public static int level;
	static GameObject mouseOver;

	/// <summary>
	/// Starts scene 1, the game, unless an index is given; then prints the status after each input
	/// line.
	/// </summary>
	public static void Main(string[] args)
	{
		Load(args.Length > 0 ? int.Parse(args[0]) : 1);
		string line;
		while ((line = Console.ReadLine()) != null)
			Console.WriteLine(Command(line));
	}

	public static string Command(string line)
	{
		// Runs of spaces are dropped, so an empty line leaves w empty and w[0] throws
		// IndexOutOfRangeException, caught below as unreadable.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (w[0])
			{
			case "hold":
				// Set before every frame since Frame resets it: "hold 0 46" holds button 0 for 46
				// frames; a count of zero or less runs none.
				for (int i = int.Parse(w[2]); i > 0; i--) { Input.mouseButton = int.Parse(w[1]); Frame(); }
				break;
			case "wait":
				for (int i = int.Parse(w[1]); i > 0; i--) Frame();
				break;
			case "move":
				Input.axes["Mouse X"] = float.Parse(w[1]);
				Input.axes["Mouse Y"] = float.Parse(w[2]);
				Frame();
				break;
			case "press":
				Input.pressed = w[1];
				Frame();
				break;
			case "over":
			case "click":
				// The first Transform whose object has that name is taken; an unknown name returns
				// at once, with no frame run.
				Transform t = Object.FindObjectsOfType<Transform>().FirstOrDefault(o => o.gameObject.name == w[1]);
				if (t == null)
					return "no object named " + w[1];
				if (mouseOver != null && mouseOver != t.gameObject)
					Send(mouseOver, "OnMouseExit");
				mouseOver = t.gameObject;
				Send(mouseOver, "OnMouseOver");
				if (w[0] == "click")
					Send(mouseOver, "OnMouseDown");
				Frame();
				break;
			default:
				return "can't read: " + line;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			return "can't read: " + line;
		}
		return level == 0 ? MenuStatus() : GameStatus();
	}

	static void Send(GameObject o, string method)
	{
		foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>())
			Call(b, method);
	}

	static void Call(MonoBehaviour b, string method)
	{
		// Finds the method by name among public and non-public instance methods and calls it
		// without arguments; a script lacking it is skipped silently.
		b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.Invoke(b, null);
	}

	public static void Frame()
	{
		// All FixedUpdates run before any Update; the scene is fetched anew for each pass, so
		// objects made in FixedUpdate get Update the same frame and expired ones are dropped.
		foreach (string method in new[] { "FixedUpdate", "Update" })
			foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
				if (b.gameObject.activeInHierarchy)
					Call(b, method);
		// Time moves on after the updates by Time.deltaTime, 0.02 unless changed, so 50 frames
		// make one second.
		Time.time += Time.deltaTime;
		// Input lasts exactly one frame: a press or held button is gone before the next.
		Input.pressed = null;
		Input.mouseButton = -1;
		Input.axes.Clear();
		// LoadLevel only changes loadedLevel; the new scene is built here and run one frame, so
		// the command's status already shows it.
		if (Application.loadedLevel != level)
		{
			Load(Application.loadedLevel);
			Frame();
		}
	}

	public static void Load(int index)
	{
		// Invariant culture makes float.Parse read "0.3" and the status print numbers with a dot,
		// whatever the machine's settings.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		GameObject.scene.Clear();
		mouseOver = null;
		// Set together so Frame sees no change until a script loads another level; 0 is the menu,
		// any other index the game.
		level = Application.loadedLevel = index;
		if (index == 0)
			Menu();
		else
			Game();
	}

	static Transform Obj(string name, float x = 0, float y = 0, float z = 0)
	{
		Transform t = new GameObject(name).transform;
		t.position = new Vector3(x, y, z);
		return t;
	}

	/// <summary>
	/// Returns the same Transform, so With&lt;A&gt;(With&lt;B&gt;(t)) adds B and then A to one
	/// object.
	/// </summary>
	static Transform With<T>(Transform t) where T : Component, new()
	{
		t.gameObject.AddComponent<T>();
		return t;
	}

	static void Game()
	{
		Camera.main = Obj("Camera", 0, 1, -10).gameObject.AddComponent<Camera>();
		Camera.main.gameObject.AddComponent<MainCameraScript>();
		HandControl h = Obj("Hand").gameObject.AddComponent<HandControl>();
		h.hand = With<Animator>(Obj("HandModel"));
		h.drillMesh = Obj("Drill");
		h.matkapUc = Obj("DrillTip");
		h.pencilPivot = Obj("PencilPivot");
		h.matkapPivot = Obj("DrillPivot");
		h.handMadeCamPos = Obj("HandCamPos", 0, 1, -10);
		h.drillCamPos = Obj("DrillCamPos", 2, 1, -8);
		h.drillChargePos = Obj("DrillChargePos");
		h.drillUsePos = Obj("DrillUsePos");
		h.drilChargeGUI = With<MeshRenderer>(Obj("ChargeBar"));
		Pencil p = Obj("Pencil", -1.88f, -1.54f, -5).gameObject.AddComponent<Pencil>();
		h.pencil = p.transform;
		p.body = Obj("PencilBody");
		p.bodyEnd = Obj("PencilEnd");
		p.eraser = Obj("Eraser");
		p.copPoint = Obj("ShavingPoint", -2.5f, -1.5f, -5);
		p.copPoint2 = Obj("ShavingPoint2", -2.5f, -1.8f, -5);
		p.particleSys = With<ParticleSystem>(Obj("Particles"));
		p.pencilUsePoint = Obj("UsePoint", -1.88f, -1.54f, -5);
		p.pencilChangePoint = Obj("ChangePoint", 3.5f, 2.5f, -5.5f);
		p.pencilToSharpenerPoint = Obj("SharpenerPoint", -1.88f, -1.54f, -5);
		p.pointer = With<MeshRenderer>(Obj("Pointer"));
		p.soundEffects = new AudioSource[3];
		for (int i = 0; i < 3; i++)
			p.soundEffects[i] = Obj("Sound" + i).gameObject.AddComponent<AudioSource>();
		p.drillEffect = Obj("DrillSound").gameObject.AddComponent<AudioSource>();
		p.cop = With<copDestroy>(Obj("Shaving"));
		p.earnDrillCharge = With<TextMesh>(Obj("FloatingText"));
		// Kept only as originals for Instantiate: destroyed now, they leave the scene at the next
		// lookup while the Pencil still holds their components.
		Object.Destroy(p.cop.gameObject);
		Object.Destroy(p.earnDrillCharge.gameObject);
		PointControl c = Obj("Score").gameObject.AddComponent<PointControl>();
		c.pencilGUI = With<TextMeshSort>(With<MeshRenderer>(With<TextMesh>(Obj("Pencils"))));
		c.pointGUI = With<TextMeshSort>(With<MeshRenderer>(With<TextMesh>(Obj("Points"))));
		c.pencilGUI.GetComponent<TextMeshSort>().sortingOrder = c.pointGUI.GetComponent<TextMeshSort>().sortingOrder = 5;
		With<returnMenu>(Obj("Return"));
	}

	static void Menu()
	{
		MenuText m = Obj("Menu").gameObject.AddComponent<MenuText>();
		m.texts = new Transform[3];
		m.pages = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			m.texts[i] = Obj("Entry" + i, -3, 2 - i);
			m.texts[i].gameObject.AddComponent<MenuTextMexh>().index = i;
			m.pages[i] = Obj("Page" + i);
		}
		m.selector = Obj("Selector", -4, 2);
		With<Customization>(Obj("Customization"));
		customizeOptions a = With<SpriteRenderer>(Obj("OptionA")).gameObject.AddComponent<customizeOptions>();
		// OptionB gets custumizeOptions, a different type from A and C, so MenuStatus finds
		// options by type-name suffix.
		custumizeOptions b = With<SpriteRenderer>(Obj("OptionB")).gameObject.AddComponent<custumizeOptions>();
		customizeOptions c = With<SpriteRenderer>(Obj("OptionC")).gameObject.AddComponent<customizeOptions>();
		a.ID = 1;
		b.ID = 2;
		c.ID = 3;
		a.currentPage = b.currentPage = 0;
		c.currentPage = 1;
		Transform palette = With<ColorParent>(Obj("Palette"));
		for (int i = 0; i < 3; i++)
		{
			OpColor s = Obj("Swatch" + i).gameObject.AddComponent<OpColor>();
			s.transform.parent = palette;
			s.index = i;
			// Swatch i is pure red, green or blue at half alpha: i = 2 gives (0, 0, 1, 0.5).
			s.color = new Color(i == 0 ? 1 : 0, i == 1 ? 1 : 0, i == 2 ? 1 : 0, 0.5f);
			// Each sprite becomes its swatch's first child, which MenuStatus reads through
			// GetChild(0).
			With<SpriteRenderer>(Obj("Sprite" + i)).parent = s.transform;
		}
	}

	static string GameStatus()
	{
		Pencil p = Object.FindObjectsOfType<Pencil>()[0];
		HandControl h = Object.FindObjectsOfType<HandControl>()[0];
		// pencilState picks the state name; tool 1 reads as drill, else hand, marked sharpening
		// while PencilRun is set.
		string s = new[] { "in hand", "to the change point", "aiming", "pushing" }[Pencil.pencilState]
			+ (HandControl.tool == 1 ? ", drill" : h.hand.GetComponent<Animator>().GetBool("PencilRun") ? ", hand sharpening" : ", hand")
			+ ", length " + p.length.ToString("F4") + ", charge " + HandControl.drillCharge.ToString("F2")
			+ (h.drilChargeGUI.renderer.material.color.b > 0.5f ? " (blue bar)" : " (red bar)") + ", texts";
		foreach (TextMesh t in Object.FindObjectsOfType<TextMesh>())
			s += " " + t.gameObject.name + " \"" + t.text + "\"";
		s += ", shavings " + Object.FindObjectsOfType<copDestroy>().Length + (p.particleSys.GetComponent<ParticleSystem>().enableEmission ? " flying" : "");
		s += ", sound " + (p.drillEffect.volume > 0 ? "drill" : p.soundEffects.Any(a => a.isPlaying) ? "sharpening" : "none");
		if (p.pointer.gameObject.activeSelf)
			s += ", pointer " + (p.pointer.renderer.material.color.g > 0.5f ? "green" : "red") + ", pencil at " + p.transform.position;
		return s + ", camera " + Camera.main.transform.position;
	}

	static string MenuStatus()
	{
		MenuText m = Object.FindObjectsOfType<MenuText>()[0];
		string s = "page " + Array.FindIndex(m.pages, p => p.gameObject.activeSelf) + ", selector y " + m.selector.position.y + ", options";
		// Both option types match the suffix, so currentState is read by reflection; options with
		// a disabled sprite are skipped.
		foreach (MonoBehaviour o in Object.FindObjectsOfType<MonoBehaviour>())
			if (o.GetType().Name.EndsWith("Options") && o.GetComponent<SpriteRenderer>().enabled)
				s += " " + o.gameObject.name + ":" + o.GetType().GetField("currentState").GetValue(o);
		s += ", selected option " + Customization.selectedOptionID + ", colour " + Object.FindObjectsOfType<ColorParent>()[0].currentColorIndex + ", swatches";
		foreach (OpColor o in Object.FindObjectsOfType<OpColor>())
		{
			Color c = o.transform.GetChild(0).GetComponent<SpriteRenderer>().color;
			s += " " + o.gameObject.name + " (" + c.r + ", " + c.g + ", " + c.b + ", " + c.a + ")";
		}
		return s;
	}
}
