/*
 * Builds the game scene in code. A UI root holds the managers, three panels with their menus, the
 * HUD and the board, and a separate holder keeps the prefabs that the pools copy. Build creates
 * objects through small helpers that parent and place each one, and then wires the components'
 * public fields to one another. Every field a component reads on waking is set before the root is
 * finally activated. The static root, prefabs and play fields carry objects between the Build
 * steps, so BuildMainMenu has to run before BuildOptionMenu.
 */
using UnityEngine;
using AnimationOrTween;

/// <summary>
/// Does Unity's scene part: builds every object the scripts need under an inactive root scaled so
/// that one local unit is one screen pixel (centre of the screen at the origin), sets their
/// inspector fields, then activates the root so Awake runs in creation order. Art and sound are
/// blank placeholders.
/// </summary>
public static class Scene
{
	/// <summary>
	/// This is public so that Program.Show can search under it for labels and sprites.
	/// </summary>
	public static GameObject root;
	/// <summary>
	/// Holds the templates for blocks, effects and leaderboard rows that the pools copy.
	/// </summary>
	static GameObject prefabs;
	/// <summary>
	/// The main menu's Play button, kept so that BuildOptionMenu can hand the same object to
	/// MenuUI.
	/// </summary>
	static GameObject play;

	// index = EBlockColor: Black, Blue, Green, Yellow, Pink
	static Color[] colors = { new Color(0.2f, 0.2f, 0.2f), new Color(0.2f, 0.4f, 1f), new Color(0.2f, 0.8f, 0.2f), new Color(1f, 0.9f, 0.1f), new Color(1f, 0.4f, 0.7f) };

	public static void Build()
	{
		root = new GameObject("UI Root");
		// The root stays inactive while it fills, so no child wakes before its fields are set.
		root.active = false;
		// At this scale, 400 local units span one world unit.
		root.transform.localScale = new Vector3(2f / 800, 2f / 800, 1);
		// Prefabs sit under an inactive holder outside the root, so they never wake or show.
		prefabs = new GameObject("Prefabs");
		prefabs.active = false;

		// GameWorld is created first, so it comes first in creation order.
		Make("GameWorld", root).AddComponent<GameWorld>();
		GameObject cam = Make("Camera", root);
		cam.AddComponent<Camera>();
		UICamera uiCamera = cam.AddComponent<UICamera>();
		GameObject gmObj = Make("GM", root);
		GameManager gm = gmObj.AddComponent<GameManager>();
		Make("GameInfo", root).AddComponent<GameInfo>();
		GameObject fb = Make("Facebook", root);
		fb.AddComponent<MyFacebook>();
		GameObject hudObj = Make("HUD", root);
		GameHud hud = hudObj.AddComponent<GameHud>();

		GameObject panels = Make("Panels", root);
		GameObject panMain = Make("MainPanel", panels);
		// The play and result panels sit at x 1200 and 2000, which keeps the three panels apart
		// horizontally.
		GameObject panPlay = Make("PlayPanel", panels, 1200);
		GameObject panResult = Make("ResultPanel", panels, 2000);
		// GameManager receives the camera, the three panels, the HUD and the root panel, which is
		// the UIPanel on the Panels parent.
		gm.camera = uiCamera;
		gm.rootPanel = panels.AddComponent<UIPanel>();
		gm.panMainMenu = panMain;
		gm.panGamePlay = panPlay;
		gm.panGameResult = panResult;
		gm.hud = hud;
		panMain.AddComponent<UIPanel>();
		panPlay.AddComponent<UIPanel>();
		panResult.AddComponent<UIPanel>();

		// the title, shared by the main menu and the result
		GameObject title = Make("Title", root, 0, 200);
		hud.gameLogo = Sprite("Logo", title).gameObject;
		// The logo's scale sync is given a unit scale.
		hud.gameLogo.AddComponent<SpriteScaleSync>().scale = Vector3.one;
		hud.resultScore = Make("ResultScore", title);
		Anim(hud.resultScore, 1);
		hud.resultScoreLabel = Label("ResultScoreValue", hud.resultScore, 0, 0, "");
		// The title fades have no receiver, so nothing is called when they finish. Both start
		// disabled.
		hud.gtFadeOut = Fade<myFadeOut>(title, null, null);
		hud.gtFadeIn = Fade<myFadeIn>(title, null, null);

		// BuildMainMenu stores the Play button in the static play field, and BuildOptionMenu reads
		// it later.
		BuildMainMenu(panMain, gmObj, hudObj, fb, hud);
		BuildPlay(panPlay, gm, hud);
		BuildResult(panResult, hud);
		BuildOptionMenu(hud);

		GameObject levelObj = Make("LevelMgr", root);
		LevelMgr level = levelObj.AddComponent<LevelMgr>();
		// The three thresholds pair with the three emblems. For example, a best score of 12000
		// passes 3000 and 10000, so LevelMgr sets level 2 and shows emblems[1].
		level.levelScores = new long[] { 3000, 10000, 30000 };
		level.emblems = new GameObject[3];
		for (int i = 0; i < 3; ++i)
		{
			// All emblems share one position, and LevelMgr keeps at most one of them active.
			level.emblems[i] = Sprite("Emblem" + (i + 1), panMain, 0, 40).gameObject;
			Anim(level.emblems[i], 1);
		}
		hud.teamLogo = Sprite("TeamLogo", panMain, 0, 40).gameObject;

		GameObject bgm = Make("Bgm", root);
		// Music and sound effects each get their own AudioSource, on their own object.
		bgm.AddComponent<BgmMgr>().audioSrc = bgm.AddComponent<AudioSource>();
		GameObject sfx = Make("Sfx", root);
		sfx.AddComponent<SfxMgr>().audioSrc = sfx.AddComponent<AudioSource>();

		Comment comment = Make("Comment", root).AddComponent<Comment>();
		comment.conditions = new CommentConditions[]
		{
			new CommentConditions { minScore = 0, maxScore = 2000 },
			new CommentConditions { minScore = 2001, maxScore = 10000 },
			new CommentConditions { minScore = 10001, maxScore = 0 },
			new CommentConditions { minScore = 0, maxScore = 0 },
		};
		// The comment label sits low on the result panel and is localised through UILocalize.
		comment.localComment = Label("CommentLabel", panResult, 0, -250, "").gameObject.AddComponent<UILocalize>();

		Make("DeviceInput", root).AddComponent<DeviceInputMgr>();
		GameState gameState = Make("GameState", root).AddComponent<GameState>();
		gameState.Panel0 = panMain;
		gameState.Panel1 = panPlay;

		// Activating the root now lets every component wake with its fields already in place.
		root.active = true;
	}

	static void BuildMainMenu(GameObject panMain, GameObject gmObj, GameObject hudObj, GameObject fb, GameHud hud)
	{
		MainMenu menu = panMain.AddComponent<MainMenu>();
		// When the main menu's fade-out finishes, it calls PlayGame on the GameManager's object.
		hud.mmFadeOut = Fade<myFadeOut>(panMain, gmObj, "PlayGame");
		hud.mmFadeIn = Fade<myFadeIn>(panMain, null, null);
		menu.youtubeURL = "https://www.youtube.com/";

		menu.pages = Make("Pages", panMain);
		TweenTransform pageTween = menu.pages.AddComponent<TweenTransform>();
		// The page markers are empty transforms at x 0 and -480. Page 1 sits at x 480, so playing
		// the tween forward slides page 1 to the centre and playing it in reverse returns page 0.
		pageTween.from = Make("Page0Pos", panMain).transform;
		pageTween.to = Make("Page1Pos", panMain, -480).transform;
		pageTween.duration = 0.3f;
		pageTween.enabled = false;
		// The left arrow plays the page tween in reverse and the right arrow plays it forward.
		// Both report to the main panel when the tween finishes.
		menu.btnArrowLeft = TweenButton("ArrowLeft", panMain, -210, 0, menu.pages, Direction.Reverse, panMain, "onNtfChangingMenuPageCompleted", "onNtfClickArrowLeft");
		menu.btnArrowRight = TweenButton("ArrowRight", panMain, 210, 0, menu.pages, Direction.Forward, panMain, "onNtfChangingMenuPageCompleted", "onNtfClickArrowRight");
		// Play sends onNtfPlayButtonClicked to the HUD's object, not to the main menu.
		play = Button("Play", panMain, 0, -200, hudObj, "onNtfPlayButtonClicked");
		Button("YouTube", panMain, -180, -340, panMain, "onNtfYouTubeBtnClicked");

		// page 0: high score, login and own rank
		GameObject page0 = Make("Page0", menu.pages);
		hud.highScoreLabel = Label("HighScore", page0, 0, -80, "");
		menu.btnLogin = Button("Login", page0, 0, -300, fb, "Login");
		menu.myRanking = Make("MyRanking", page0, 150, -300);
		menu.myRankingLabel = Label("MyRank", menu.myRanking, 0, 0, "");
		menu.myRankingCircle = Sprite("RankCircle", menu.myRanking).gameObject;
		// The own-rank display starts hidden.
		menu.myRanking.active = false;

		// page 1: the friends' leaderboard
		GameObject page1 = Make("Page1", menu.pages, 480);
		Button("Logout", page1, 0, -340, fb, "Logout");
		menu.loadingIcon = Sprite("Loading", page1).gameObject;
		// The loading icon is given an angular speed of 360 and starts hidden.
		menu.loadingIcon.AddComponent<TweenRot>().angularSpeed = 360;
		menu.loadingIcon.active = false;
		// The table, its drag camera and the camera's start marker share one position.
		GameObject table = Make("Leaderboard", page1, 42, 3930.648f);
		table.AddComponent<UITable>();
		menu.leaderBoard = table.AddComponent<Leaderboard>();
		menu.leaderBoard.draggableCam = Make("LeaderboardCam", page1, 42, 3930.648f).AddComponent<UIDraggableCamera>();
		menu.leaderBoard.camInitPos = Make("LeaderboardCamPos", page1, 42, 3930.648f).transform;

		// The row template lives under the inactive prefab holder, and the leaderboard copies it
		// for each row.
		GameObject item = Make("Item", prefabs);
		ScoreRow(item, "Item");
		item.AddComponent<UIDragCamera>();
		menu.leaderBoard.prefabItem = item;

		// The invite row is a real child of the table rather than a copy of the template. Its rank
		// and score labels are hidden below.
		GameObject invite = Make("InviteItem", table);
		menu.leaderBoard.inviteItem = ScoreRow(invite, "Invite");
		menu.leaderBoard.inviteItem.playerName.text = "Invite friends";
		// the invite row shows no rank or score
		menu.leaderBoard.inviteItem.rank.gameObject.active = false;
		menu.leaderBoard.inviteItem.score.gameObject.active = false;
		Button("Invite", invite, 150, 0, fb, "Invite");
	}

	static void BuildPlay(GameObject panPlay, GameManager gm, GameHud hud)
	{
		hud.bg = new tk2dBaseSprite[] { Sprite("Bg0", panPlay), Sprite("Bg1", panPlay), Sprite("Bg2", panPlay) };
		hud.sprPlayIntroBg = Sprite("IntroBg", panPlay);
		gm.shutter = Sprite("Shutter", panPlay).gameObject;
		// The shutter starts hidden.
		gm.shutter.active = false;

		hud.scoreValue = Label("ScoreValue", panPlay, 0, 340, "");
		hud.gameTime = Label("GameTime", panPlay, -170, 340, "");
		Anim(hud.gameTime.gameObject, 0.5f);
		hud.timeWarningFx = Sprite("TimeWarning", panPlay);
		Anim(hud.timeWarningFx.gameObject, 0.5f);
		hud.scoreRatioLabel = Label("Ratio", panPlay, 170, 340, "");
		hud.ratioUpFx = Sprite("RatioUp", panPlay, 170, 300).gameObject;
		Anim(hud.ratioUpFx, 0.5f);
		hud.ratioBarL = Make("RatioBarL", panPlay, -215, 150).AddComponent<UISlider>();
		hud.ratioBarR = Make("RatioBarR", panPlay, 215, 150).AddComponent<UISlider>();
		hud.musicSpeakerL = Sprite("SpeakerL", panPlay, -190, 60).gameObject;
		hud.musicSpeakerR = Sprite("SpeakerR", panPlay, 190, 60).gameObject;
		Anim(hud.musicSpeakerL, 0.3f);
		Anim(hud.musicSpeakerR, 0.3f);
		// Two note particle systems sit on each side at y 100. Only the first left one gets a
		// random-material picker.
		hud.MusicNotesL = new ParticleSystem[] { Notes("NotesL1", panPlay, -190), Notes("NotesL2", panPlay, -190) };
		hud.MusicNotesR = new ParticleSystem[] { Notes("NotesR1", panPlay, 190), Notes("NotesR2", panPlay, 190) };
		PSMaterialRandom random = hud.MusicNotesL[0].gameObject.AddComponent<PSMaterialRandom>();
		random.materials = new Material[] { new Material { name = "NoteRed" }, new Material { name = "NoteYellow" } };

		hud.lastScoreBox = Make("LastScoreBox", panPlay, 0, 250);
		hud.lastScoreLabel = Label("LastScore", hud.lastScoreBox, 0, 0, "");
		hud.playbg = Make("PlayBg", panPlay);
		Anim(hud.playbg, 1);
		// Each effect's clip fires its named events at the given times. For example, the
		// enter-play clip lasts 2 seconds and calls NtfEnterPlayAnimEnd0 at 0.2 and
		// NtfEnterPlayAnimEnd1 at 1.5.
		hud.enterPlayFx = Effect("EnterPlay", panPlay, 2, (0.2f, "NtfEnterPlayAnimEnd0"), (1.5f, "NtfEnterPlayAnimEnd1"));
		hud.exitPlayFx = Effect("ExitPlay", panPlay, 1.5f, (1f, "NtfExitPlayAnimEnd"));
		hud.readyGo = Effect("ReadyGo", panPlay, 2, (0.3f, "NtfGameStarted"));
		// Ready-go and time-out start hidden.
		hud.readyGo.active = false;
		hud.timeout = Sprite("TimeOut", panPlay).gameObject;
		Anim(hud.timeout, 2);
		hud.timeout.active = false;

		Mass mass = Make("Mass", panPlay, 0, 90).AddComponent<Mass>();
		mass.sprite = mass.gameObject.AddComponent<tk2dSprite>();
		// Mass, the blocks and the effect manager all use this one colour array, so a given
		// EBlockColor index gives the same tint everywhere.
		mass.colors = colors;
		Anim(mass.gameObject, 1);

		GameObject boardObj = Make("Board", panPlay);
		boardObj.AddComponent<Board>();
		Tutorial tuto = boardObj.AddComponent<Tutorial>();
		// Points reads the ints as x,y pairs, so this call gives cells (1,5), (6,4) and (6,0). The
		// three touch signs below sit on the same cells.
		tuto.touchPoints = Points(1, 5, 6, 4, 6, 0);
		tuto.swipe1Points = Points(3, 6, 4, 6);
		tuto.swipe2Points = Points(2, 1, 2, 2, 2, 3);
		// For example, cell (1,5) puts its sign at x -175 + 50 = -125 and y -356 + 250 = -106.
		tuto.touchSigns = new GameObject[] { Sign("TouchSign1", boardObj, 1, 5), Sign("TouchSign2", boardObj, 6, 4), Sign("TouchSign3", boardObj, 6, 0) };
		// A swipe sign at m 3.5 sits at x 0, between the swipe's cells (3,6) and (4,6). The second
		// swipe sign sits on the middle cell of its three.
		tuto.swipeSigns = new GameObject[] { Sign("SwipeSign1", boardObj, 3.5f, 6), Sign("SwipeSign2", boardObj, 2, 2) };
		tuto.indicSign = Sign("IndicSign", boardObj, 3.5f, 8.5f);

		GameObject[] blocks = new GameObject[5];
		for (int i = 0; i < 5; ++i)
		{
			// Prefab i is named after colour i, for example "BlockBlack", and carries colour i. It
			// stays inactive under the holder.
			blocks[i] = Make("Block" + (EBlockColor)i, prefabs);
			blocks[i].active = false;
			blocks[i].AddComponent<Block>().blockColor = (EBlockColor)i;
			blocks[i].AddComponent<tk2dSprite>().color = colors[i];
		}
		// ColorBlockMgr indexes its pools by EBlockColor, so this array must keep the enum's
		// order.
		Make("ColorBlocks", boardObj).AddComponent<ColorBlockMgr>().blockPrefabs = blocks;
		// The effect names CrossLaser and CrossBar match the names of the effect prefabs below,
		// which EffectMgr uses as pool keys.
		Make("SpecialBlocks", boardObj).AddComponent<SpecialBlockMgr>().specialBlockPrefabs = new GameObject[] { Special("LaserBlock", "CrossLaser"), Special("BarBlock", "CrossBar") };

		EffectMgr effects = Make("Effects", boardObj).AddComponent<EffectMgr>();
		// This is the score prefab's name, which is its pool key in EffectMgr.
		effects.blockScoreEffect = "BlockScore";
		effects.blockColors = colors;
		GameObject score = Make("BlockScore", prefabs);
		score.active = false;
		TweenEffect pop = score.AddComponent<TweenEffect>();
		pop.duration = 0.6f;
		pop.resetOnPlay = true;
		myTweenPosition move = score.AddComponent<myTweenPosition>();
		// Over 0.5 seconds, the pop-up rises from y 190 to y 250 at a fixed z, fades to
		// transparent white and shrinks from 1.5 to 1. The whole effect lasts 0.6 seconds.
		move.from = new Vector3(0, 190, -210);
		move.to = new Vector3(0, 250, -210);
		myTweenColor fade = score.AddComponent<myTweenColor>();
		fade.to = new Color(1, 1, 1, 0);
		myTweenScale grow = score.AddComponent<myTweenScale>();
		grow.from = new Vector3(1.5f, 1.5f, 1);
		grow.to = Vector3.one;
		move.duration = fade.duration = grow.duration = 0.5f;
		// The score tweens start disabled, and these effect prefabs start inactive.
		move.enabled = fade.enabled = grow.enabled = false;
		score.AddComponent<UILabel>();
		score.AddComponent<tk2dSprite>();
		GameObject laser = Make("CrossLaser", prefabs);
		laser.active = false;
		// The laser's AnimEffect lasts 0.8 seconds, while its animation clip is 0.5 seconds long.
		laser.AddComponent<AnimEffect>().duration = 0.8f;
		Anim(laser, 0.5f);
		Laser(laser);
		// the cross bar fires the same laser; its bars grow from the cell over the row and the column while a flash turns half round
		GameObject bar = Make("CrossBar", prefabs);
		bar.active = false;
		TweenEffect sweep = bar.AddComponent<TweenEffect>();
		sweep.duration = 0.8f;
		sweep.includeChildren = sweep.resetOnPlay = true;
		Laser(bar);
		tk2dBaseSprite[] bars = bar.AddComponent<CrossBar>().bars = new tk2dBaseSprite[] { Sprite("BarH", bar), Sprite("BarV", bar) };
		myTweenTransform barH = bars[0].gameObject.AddComponent<myTweenTransform>();
		// The horizontal bar tweens between two marker transforms whose x scale goes from 0 to 8.
		// The vertical bar tweens its y scale directly from 0 to 8.
		barH.from = Make("BarHFrom", bar).transform;
		barH.from.localScale = new Vector3(0, 1, 1);
		barH.to = Make("BarHTo", bar).transform;
		barH.to.localScale = new Vector3(8, 1, 1);
		myTweenScale barV = bars[1].gameObject.AddComponent<myTweenScale>();
		barV.from = new Vector3(1, 0, 1);
		barV.to = new Vector3(1, 8, 1);
		myTweenRotation spin = Sprite("Flash", bar).gameObject.AddComponent<myTweenRotation>();
		spin.to = new Vector3(0, 0, -180);
		barH.duration = barV.duration = spin.duration = 0.5f;
		barH.enabled = barV.enabled = spin.enabled = false;
		// EffectMgr keys these prefabs by name, so their order does not matter but each name must
		// be different.
		effects.effectPrefabs = new GameObject[] { score, laser, bar };
	}

	static void BuildResult(GameObject panResult, GameHud hud)
	{
		hud.resultBg = Sprite("ResultBg", panResult).gameObject;
		hud.resultOut = Make("ResultOut", panResult);
		Anim(hud.resultOut, 0.5f);
		hud.drCube = Sprite("DrCube", panResult, 0, -120).gameObject;
		// The high-score mark and the try-again message each fire one event at 0.5 seconds of
		// their 1-second clips.
		hud.highScoreMark = Effect("HighScoreMark", panResult, 1, (0.5f, "NtfHighScoreMarkShown"));
		hud.tryAgainMessage = Effect("TryAgain", panResult, 1, (0.5f, "NtfTryNextMessageShown"));
		hud.levelupMark = Make("LevelUpMark", panResult, 0, 100);
		hud.levelupMark.AddComponent<UISprite>();
		Anim(hud.levelupMark, 1);
		// All four result marks start hidden.
		hud.drCube.active = hud.highScoreMark.active = hud.tryAgainMessage.active = hud.levelupMark.active = false;
	}

	static void BuildOptionMenu(GameHud hud)
	{
		// The option menu and its closed marker both sit at y 800, and the open marker sits at the
		// origin. Playing forward brings the menu in, and playing in reverse sends it back.
		GameObject obj = Make("OptionMenu", root, 0, 800);
		MenuUI menu = obj.AddComponent<MenuUI>();
		TweenTransform tween = obj.AddComponent<TweenTransform>();
		tween.from = Make("MenuClosed", root, 0, 800).transform;
		tween.to = Make("MenuOpen", root).transform;
		tween.duration = 0.3f;
		tween.enabled = false;

		// The option button plays forward and so opens the menu. Continue, Restart, MainMenu and
		// Close play in reverse and close it. Every one of these tween buttons calls onSwitchMenu
		// on the menu when its tween finishes.
		menu.btnOptionMenu = hud.btnOption = TweenButton("Option", root, 200, 370, obj, Direction.Forward, obj, "onSwitchMenu", "onOptionMenuClick");
		hud.optionFadeOut = Fade<myFadeOut>(hud.btnOption, null, null);
		hud.optionFadeIn = Fade<myFadeIn>(hud.btnOption, null, null);
		// MenuUI is given the same Play button that the main menu uses.
		menu.btnPlay = play;
		menu.btnContinue = TweenButton("Continue", obj, 0, 100, obj, Direction.Reverse, obj, "onSwitchMenu", "onCloseMenu");
		menu.btnRestart = TweenButton("Restart", obj, 0, 0, obj, Direction.Reverse, obj, "onSwitchMenu", "onCloseMenu");
		menu.btnMainMenu = TweenButton("MainMenu", obj, 0, -100, obj, Direction.Reverse, obj, "onSwitchMenu", "onCloseMenu");
		menu.btnClose = TweenButton("Close", obj, 0, -300, obj, Direction.Reverse, obj, "onSwitchMenu", "onCloseMenu");
		menu.btnTutorial = Make("Tuto", obj, 0, 100);
		// The on and off tutorial buttons share a position and a handler.
		menu.btnTutoOn = Button("TutoOn", menu.btnTutorial, 100, 0, obj, "onNtfTutorialSwitched");
		menu.btnTutoOff = Button("TutoOff", menu.btnTutorial, 100, 0, obj, "onNtfTutorialSwitched");
		menu.btnCredit = Button("Credit", obj, 0, -200, obj, "onEnterCredit");
		menu.creditPage = Make("CreditPage", obj);
		Label("CreditText", menu.creditPage, 0, 100, "Credits");
		menu.btnBackInCredit = Button("BackInCredit", menu.creditPage, 0, -300, obj, "onBackToOption");
		// The credit page starts hidden.
		menu.creditPage.active = false;
		menu.gameVersion = Label("Version", obj, 150, -360, "1.0").gameObject;
		menu.staticItems = Make("StaticItems", obj);
		// Both sliders sit under StaticItems at x 0, at y 250 and 180, and report their changes to
		// the option menu.
		menu.sliderBgm = Slider("BgmSlider", menu.staticItems, 250, obj, "onNtfBgmSliderChanged");
		menu.sliderSfx = Slider("SfxSlider", menu.staticItems, 180, obj, "onNtfSfxSliderChanged");
	}

	static GameObject Make(string name, GameObject parent, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		// The parent is set before the local position, so x and y are measured from the parent.
		go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static UILabel Label(string name, GameObject parent, float x, float y, string text)
	{
		UILabel label = Make(name, parent, x, y).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static tk2dSprite Sprite(string name, GameObject parent, float x = 0, float y = 0)
	{
		return Make(name, parent, x, y).AddComponent<tk2dSprite>();
	}

	static Animation Anim(GameObject go, float length, params (float time, string function)[] events)
	{
		Animation anim = go.AddComponent<Animation>();
		// The clip is named after its object. Each event tuple becomes one AnimationEvent at that
		// time calling that function.
		anim.clip = new AnimationClip { name = go.name, length = length };
		foreach (var e in events)
			anim.clip.AddEvent(new AnimationEvent { time = e.time, functionName = e.function });
		return anim;
	}

	// An animated sprite whose clip events go to a GameFXEHandler.
	static GameObject Effect(string name, GameObject parent, float length, params (float, string)[] events)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<UISprite>();
		Anim(go, length, events);
		go.AddComponent<GameFXEHandler>();
		return go;
	}

	static GameObject Button(string name, GameObject parent, float x, float y, GameObject target, string function)
	{
		GameObject go = Make(name, parent, x, y);
		// The collider is what Program's click command checks for the enabled state.
		go.AddComponent<Collider>();
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = function;
		return go;
	}

	// The tween acts before the message (MenuUI.onOptionMenuClick flips the direction after it).
	static GameObject TweenButton(string name, GameObject parent, float x, float y, GameObject tweenTarget, Direction direction, GameObject receiver, string whenFinished, string function)
	{
		GameObject go = Make(name, parent, x, y);
		go.AddComponent<Collider>();
		UIButtonTween tween = go.AddComponent<UIButtonTween>();
		tween.tweenTarget = tweenTarget;
		tween.playDirection = direction;
		tween.eventReceiver = receiver;
		tween.callWhenFinished = whenFinished;
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = receiver;
		message.functionName = function;
		return go;
	}

	/// <summary>
	/// The constraint lets one helper build both fades, since myFadeIn must derive from myFadeOut.
	/// Every fade lasts 0.5 seconds and starts disabled.
	/// </summary>
	static T Fade<T>(GameObject go, GameObject receiver, string whenFinished) where T : myFadeOut
	{
		T fade = go.AddComponent<T>();
		fade.duration = 0.5f;
		fade.eventReceiver = receiver;
		fade.callWhenFinished = whenFinished;
		fade.enabled = false;
		return fade;
	}

	static UISlider Slider(string name, GameObject parent, float y, GameObject receiver, string function)
	{
		UISlider slider = Make(name, parent, 0, y).AddComponent<UISlider>();
		slider.eventReceiver = receiver;
		slider.functionName = function;
		return slider;
	}

	static ParticleSystem Notes(string name, GameObject parent, float x)
	{
		GameObject go = Make(name, parent, x, 100);
		// A Renderer is added first, and then the ParticleSystem.
		go.AddComponent<Renderer>();
		return go.AddComponent<ParticleSystem>();
	}

	static ScoreItem ScoreRow(GameObject go, string prefix)
	{
		ScoreItem item = go.AddComponent<ScoreItem>();
		// Every row places its rank, name and score labels at x -150, -50 and 100.
		item.rank = Label(prefix + "Rank", go, -150, 0, "");
		item.playerName = Label(prefix + "Name", go, -50, 0, "");
		item.score = Label(prefix + "Score", go, 100, 0, "");
		return item;
	}

	static void Laser(GameObject effect)
	{
		CrossLaser cross = effect.AddComponent<CrossLaser>();
		// The laser part waits 0.05 seconds and starts disabled.
		cross.delay = 0.05f;
		cross.enabled = false;
	}

	static GameObject Special(string name, string effectName)
	{
		GameObject go = Make(name, prefabs);
		go.active = false;
		SpecialBlock block = go.AddComponent<SpecialBlock>();
		block.effectName = effectName;
		// A special block has type Special and colour Extra, and it names the effect it fires.
		block.type = EBlockType.Special;
		block.blockColor = EBlockColor.Extra;
		go.AddComponent<tk2dSprite>();
		return go;
	}

	static myPoint[] Points(params int[] xy)
	{
		// An odd trailing int has no partner and is dropped. For example, Points(3, 6, 4) gives
		// only (3,6).
		myPoint[] points = new myPoint[xy.Length / 2];
		for (int i = 0; i < points.Length; ++i)
			points[i] = new myPoint { x = xy[2 * i], y = xy[2 * i + 1] };
		return points;
	}

	// A hidden sign over cell (m, n), in the board's space (Board.GetBoardLocalPos).
	static GameObject Sign(string name, GameObject board, float m, float n)
	{
		// For example, m 3.5 and n 8.5 give x 0 and y 69.
		GameObject go = Sprite(name, board, -175 + 50 * m, -356 + 50 * n).gameObject;
		go.active = false;
		return go;
	}
}
