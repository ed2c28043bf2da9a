/*
 * Drives Program.Command as a player would and checks the scripts' state afterwards. Start zeroes
 * the static fields the scripts share, and Time.time, which Load leaves running, then clears the
 * recorded score tables and builds scene 1 (game) or 0 (menu). The helpers look components up
 * across the whole scene, and Aim sets the pencil straight into aiming. Expected numbers follow
 * from 0.02 seconds a frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// One class: the scripts share static state, so xunit runs these one at a time.
public class GameTests {
	Pencil pencil;

	void Start(int level)
	{
		// Static fields outlive a test, so each is zeroed; Time.time too, since destroy times are
		// compared against it.
		Pencil.pencilState = Pencil.counter = HandControl.tool = MenuText.selectedTextIndex = Customization.selectedOptionID = 0;
		HandControl.drillCharge = PointControl.pointCounter = Time.time = PointControl.pencilCounter = 0;
		GJAPI.Scores.tables.Clear();
		Program.Load(level);
		pencil = level == 1 ? One<Pencil>() : null;
	}

	/// <summary>
	/// One takes the first found and throws if there is none; Named requires exactly one object
	/// with that name.
	/// </summary>
	static T One<T>() where T : Object { return Object.FindObjectsOfType<T>()[0]; }
	static T Named<T>(string name) where T : Component { return Object.FindObjectsOfType<T>().Single(c => c.gameObject.name == name); }
	static int Count<T>() where T : Object { return Object.FindObjectsOfType<T>().Length; }
	static void Run(string command) { Program.Command(command); }

	// Aiming, on a target that stays for 39 frames, x from the sharpener's centre.
	void Aim(float x)
	{
		Pencil.pencilState = 2;
		Pencil.counter = 1;
		pencil.lastValueX = x;
		pencil.lastValueY = pencil.rightPoint = 0;
		pencil.transform.position = new Vector3(-1.875733f + x, -1.539936f, -5);
	}

	[Fact]
	public void HandSharpensWhileAButtonIsHeld()
	{
		Start(1);
		Run("hold 0 46");
		Animator hand = One<HandControl>().hand.GetComponent<Animator>();
		// 46 held frames at 0.0003 each leave 1 - 0.0138 = 0.9862 of the pencil.
		Assert.Equal(1 - 46 * 0.0003f, pencil.length, 4);
		Assert.Equal(2.3f, PointControl.pointCounter, 3);
		Assert.Equal(1, Count<copDestroy>());
		Assert.Single(pencil.soundEffects, s => s.isPlaying);
		Assert.True(pencil.particleSys.GetComponent<ParticleSystem>().enableEmission && hand.GetBool("PencilRun"));
		Run("hold 1 45");
		Assert.Equal(-120, pencil.mouse);
		Assert.Equal(2, Count<copDestroy>());
		Run("wait 1");
		Assert.False(pencil.particleSys.GetComponent<ParticleSystem>().enableEmission || hand.GetBool("PencilRun"));
	}

	[Fact]
	public void DrillSharpensFastAndDrainsItsCharge()
	{
		Start(1);
		HandControl.drillCharge = 10;
		Run("press Jump");
		Run("hold 0 10");
		Assert.Equal(0.95f, pencil.length, 4);
		Assert.Equal(8.02f, HandControl.drillCharge, 3);
		Assert.Equal(1, pencil.drillEffect.volume);
		Assert.NotEqual(Quaternion.identity, One<HandControl>().matkapUc.rotation);
		Assert.True(Camera.main.transform.position.x > 1);
		Run("press Jump");
		Assert.Equal(0, HandControl.tool);
	}

	[Fact]
	public void DrillIsRefusedWithoutChargeOrPencilAndPutDownWhenSpent()
	{
		Start(1);
		// 3.9 is too little to take the drill, and a pencil in aiming refuses it even with 10.
		HandControl.drillCharge = 3.9f;
		Run("press Jump");
		Assert.Equal(0, HandControl.tool);
		HandControl.drillCharge = 10;
		Pencil.pencilState = 2;
		Run("press Jump");
		Assert.Equal(0, HandControl.tool);
		Start(1);
		HandControl.drillCharge = 5;
		Run("press Jump");
		Run("hold 0 27");
		Assert.Equal(0, HandControl.tool);
		HandControl.drillCharge = 10;
		Run("press Jump");
		pencil.length = 0.001f;
		Run("hold 0 2");
		Assert.Equal(0, HandControl.tool);
	}

	[Fact]
	public void ChargeBarGrowsTurnsBlueFromFourAndStopsAtAHundred()
	{
		Start(1);
		Renderer bar = One<HandControl>().drilChargeGUI.renderer;
		Run("wait 199");
		// A charge of 3.96 after 199 frames scales the bar to 3.96 / 8.33 while it is still red;
		// three more frames pass 4 and it turns blue.
		Assert.Equal(3.96f / 8.33f, bar.transform.localScale.z, 3);
		Assert.True(bar.material.color.r > bar.material.color.b);
		Run("wait 3");
		Assert.True(bar.material.color.r < bar.material.color.b);
		HandControl.drillCharge = 100.5f;
		Run("wait 1");
		Assert.Equal(100, HandControl.drillCharge);
	}

	[Fact]
	public void FinishedPencilsAreScoredAndReplaced()
	{
		Start(1);
		// 0.0002 is used up within two held frames of 0.0003; 60 frames later a fresh pencil of
		// length 1 is aiming.
		pencil.length = 0.0002f;
		Run("hold 0 2");
		Run("wait 60");
		Assert.Equal(2, Pencil.pencilState);
		Assert.Equal(1, pencil.length);
		Pencil.pencilState = 0;
		pencil.length = 0;
		Run("wait 1");
		Assert.Equal(new[] { "1 Pencil:1", "2 Pencils:2" }, GJAPI.Scores.tables[49779].Select(s => s.Key + ":" + s.Value));
	}

	[Fact]
	public void AimingFollowsTheMouseAndAPushInsideEarnsCharge()
	{
		Start(1);
		Aim(0);
		Run("move 0.3 0");
		// One frame of Mouse X 0.3 moves the pencil from -1.875733 to about -1.575733.
		Assert.Equal(-1.5757f, pencil.transform.position.x, 3);
		Run("move 0.6 0");
		Assert.True(pencil.transform.position.x < -1.58f);
		Assert.True(pencil.pointer.renderer.material.color.g > 0.5f);
		Run("hold 0 1");
		Assert.Equal(0, Pencil.pencilState);
		// 6.06 is the +6 reward plus 0.02 for each of the three frames since Aim.
		Assert.Equal(6.06f, HandControl.drillCharge, 3);
		Assert.Equal("+6 Drill Charge", Named<TextMesh>("FloatingText").text);
		Run("wait 100");
		Assert.Equal(2, Count<TextMesh>());
	}

	[Fact]
	public void RewardFallsWithEachAttemptAndAMissBouncesBack()
	{
		Start(1);
		int[] rewards = { 6, 4, 2, 0, -3, -6 };
		for (int attempt = 0; attempt < rewards.Length; attempt++)
		{
			Aim(0);
			pencil.rightPoint = attempt;
			HandControl.drillCharge = 50;
			Run("hold 0 1");
			// One frame adds 0.02, so the first attempt expects 50.02 + 6 and the sixth 50.02 - 6.
			Assert.Equal(50.02f + rewards[attempt], HandControl.drillCharge, 3);
		}
		Assert.Contains(Object.FindObjectsOfType<TextMesh>(), t => t.text == "-6 Drill Charge");
		// Two off the centre misses: the pointer turns red and the pencil returns to aiming with
		// rightPoint 1.
		Aim(2);
		Run("hold 0 1");
		Assert.True(pencil.pointer.renderer.material.color.g < 0.5f);
		Run("wait 20");
		Assert.Equal(2, Pencil.pencilState);
		Assert.Equal(1, pencil.rightPoint);
	}

	[Fact]
	public void ScoreTextsShowTheCountersInTheirSortingOrder()
	{
		Start(1);
		PointControl.pointCounter = 3.7f;
		PointControl.pencilCounter = 2;
		Run("wait 1");
		// 3.7 points show as 3, cut rather than rounded.
		Assert.Equal("2 3", Named<TextMesh>("Pencils").text + " " + Named<TextMesh>("Points").text);
		Assert.Equal(5, Named<MeshRenderer>("Points").sortingOrder);
	}

	[Fact]
	public void MenuEntryShowsItsPageAndMovesTheSelector()
	{
		Start(0);
		Run("wait 1");
		Run("click Entry2");
		MenuText menu = One<MenuText>();
		Assert.Equal(new[] { false, false, true }, menu.pages.Select(p => p.gameObject.activeSelf));
		Assert.Equal(menu.texts[2].position.y, menu.selector.position.y);
	}

	[Fact]
	public void ShownOptionsFollowTheMouseAndHiddenOnesIgnoreIt()
	{
		Start(0);
		Run("over OptionA");
		Assert.Equal(1, Named<customizeOptions>("OptionA").currentState);
		Run("click OptionB");
		Assert.Equal(0, Named<customizeOptions>("OptionA").currentState);
		Assert.Equal(1, Named<custumizeOptions>("OptionB").currentState);
		Assert.Equal(2, Customization.selectedOptionID);
		Run("click OptionC");
		// OptionC, on page 1, stays hidden: its sprite is off and its click leaves the selection
		// at 2.
		Assert.False(Named<SpriteRenderer>("OptionC").enabled);
		Assert.Equal(2, Customization.selectedOptionID);
	}

	[Fact]
	public void SwatchesPaintTheirSpritesAndAClickPicksOne()
	{
		Start(0);
		Run("click Swatch2");
		// The sprite takes the swatch's blue at full alpha, though the swatch holds alpha 0.5.
		Assert.Equal(new Color(0, 0, 1, 1), Named<SpriteRenderer>("Sprite2").color);
		Assert.Equal(2, One<ColorParent>().currentColorIndex);
	}

	[Fact]
	public void RGoesBackToTheMenu()
	{
		Start(1);
		Run("press R");
		Assert.Equal(1, Count<MenuText>());
	}

	[Fact]
	public void ShavingsLeaveAfterFourSeconds()
	{
		Start(1);
		Run("hold 0 46");
		// At 0.02 s a frame, four seconds are 200 frames: the shaving is still there 195 frames
		// after the hold and gone 10 later.
		Run("wait 195");
		Assert.Equal(1, Count<copDestroy>());
		Run("wait 10");
		Assert.Equal(0, Count<copDestroy>());
	}
}
