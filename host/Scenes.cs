/*
 * Builds each scene's objects in code for the Engine. Register maps five scene names to builder
 * methods, and each builder creates objects through Make, Add, Icon and MakeButton. The builders
 * also set the script fields and onClick listeners that the controllers read. Sprites are fresh
 * Sprite objects named for their role. Prefab takes an object and its children out of
 * Engine.objects, so only Instantiate's copies appear in the scene. The Game builder links the
 * controller, camera, blocks, player, obstacles and GUI to each other.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using NendUnityPlugin.AD;
using NekoKaidan;

namespace Host
{
	/// <summary>
	/// Builds each scene's objects in code, as the scene files would hold them: only the objects
	/// the scripts look up or bind, with placeholder sprites named for their role, and each
	/// button's onClick joined to its GUI controller.
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// Blocks sit on layer 8, and Player.groundLayer is the mask 1 &lt;&lt; 8 = 256 built from
		/// it.
		/// </summary>
		const int GroundLayer = 8;
		/// <summary>
		/// A block is 1 wide and 0.5 high. This size is used for the block sprite, its collider and
		/// the player's starting height.
		/// </summary>
		static readonly Vector3 BlockSize = new Vector3(1, 0.5f, 0);

		public static void Register()
		{
			// Registers only while Engine has no scenes, so a second Start does not register the
			// names twice.
			if (Engine.scenes.Count == 0) {
				Engine.Register("Home", Home);
				Engine.Register("ModeSelect", ModeSelect);
				Engine.Register("StageSelect", StageSelect);
				Engine.Register("Tutorial", Tutorial);
				Engine.Register("Game", Game);
			}
		}

		static GameObject Make(string name, Transform parent)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent;
			// Each new object sits at its parent's origin, or at the world origin for a root.
			go.transform.localPosition = Vector3.zero;
			return go;
		}

		static T Add<T>(string name, Transform parent) where T : Component, new()
		{
			return Make(name, parent).AddComponent<T>();
		}

		static Sprite[] Sprites(params string[] names)
		{
			// One Sprite per name, in the given order, since the receiving arrays are read by
			// index.
			return Array.ConvertAll(names, n => new Sprite(n));
		}

		static Image Icon(string name, Component parent)
		{
			// A null parent makes the image a root object.
			Image image = Add<Image>(name, parent == null ? null : parent.transform);
			image.sprite = new Sprite(name);
			return image;
		}

		static Button MakeButton(string name, Transform parent, Action onClick)
		{
			Button button = Icon(name, parent).gameObject.AddComponent<Button>();
			// Stage buttons pass null and get no listener here.
			if (onClick != null) {
				button.onClick.AddListener(onClick);
			}
			return button;
		}

		// A prefab lives outside the scene; Instantiate puts its copies in.
		static GameObject Prefab(GameObject go)
		{
			// Removing the object keeps Find and Show from seeing it. The recursion removes each
			// child as well.
			Engine.objects.Remove(go);
			foreach (Transform child in go.transform) {
				Prefab(child.gameObject);
			}
			return go;
		}

		static void Home()
		{
			// The banner survives scene loads through DontDestroyOnLoad. The tag check keeps a
			// second visit to Home from making another banner.
			if (GameObject.FindGameObjectWithTag("BannerAd") == null) {
				GameObject banner = Add<NendAdBanner>("BannerAd", null).gameObject;
				banner.tag = "BannerAd";
				UnityEngine.Object.DontDestroyOnLoad(banner);
			}
			HomeGUIController gui = Add<HomeGUIController>("HomeGUIController", null);
			gui.soundButtonSprite = Sprites("sound_off", "sound_on");
			gui.soundButton = MakeButton("SoundButton", null, gui.OnClickSoundButton).gameObject;
			gui.campaignButton = MakeButton("CampaignButton", null, gui.OnClickCampaignButton).gameObject;
			// Hidden until the campaign data has arrived.
			gui.campaignButton.GetComponent<Image>().enabled = false;
			gui.tutorialButton = MakeButton("HelpButton", null, gui.OnClickHelpButton).gameObject;
			MakeButton("StartButton", null, gui.OnClickStartButton);
			MakeButton("TwitterButton", null, gui.OnClickTwitterButton);
			MakeButton("FacebookButton", null, gui.OnClickFacebookButton);
			MakeButton("RankButton", null, gui.OnClickRankButton);
			MakeButton("SeriesButton", null, gui.OnClickNyampooButton);
			Icon("BlinkImage", null).gameObject.AddComponent<BlinkImage>();
			Icon("CampaignBalloon", null).gameObject.AddComponent<CampaignBalloon>();
			Add<HomeInputController>("HomeInputController", null);
			Add<HomeNativeCallback>("NativeCallback", null);
		}

		static void ModeSelect()
		{
			ModeSelectController controller = Add<ModeSelectController>("ModeSelectController", null);
			ModeSelectGUIController gui = Add<ModeSelectGUIController>("ModeSelectGUIController", null);
			gui.modeSelectController = controller;
			Button normal = MakeButton("NormalButton", null, gui.OnClickNormalButton);
			Button hard = MakeButton("HardButton", null, gui.OnClickHardButton);
			// Each LockIcon or NewIcon is a child of its button. Several share a name, so Find
			// returns the first active one.
			Icon("LockIcon", hard);
			Button veryHard = MakeButton("VeryHardButton", null, gui.OnClickVeryHardButton);
			Icon("LockIcon", veryHard);
			Button easy = MakeButton("EasyButton", null, gui.OnClickEasyButton);
			Icon("NewIcon", easy);
			Button ultraHard = MakeButton("UltraHardButton", null, gui.OnClickUltraHardButton);
			Icon("LockIcon", ultraHard);
			Icon("NewIcon", ultraHard);
			// The order Normal, Hard, VeryHard, Easy, UltraHard follows the Mode enum, which
			// indexes this array.
			controller.buttons = new GameObject[] { normal.gameObject, hard.gameObject, veryHard.gameObject, easy.gameObject, ultraHard.gameObject };
			MakeButton("BackButton", null, gui.OnClickBackButton);
			Add<ModeSelectInputController>("ModeSelectInputController", null).GUIController = gui;
			Add<ModeSelectNativeCallback>("NativeCallback", null).modeSelect = controller;
		}

		static void StageSelect()
		{
			StageSelectController controller = Add<StageSelectController>("StageSelectController", null);
			controller.buttonBG = Sprites("stage_locked", "stage_opened", "stage_cleared");
			controller.iconNormal = Sprites("normal_locked", "normal_opened", "normal_cleared");
			controller.iconMovie = Sprites("movie_locked", "movie_opened", "movie_cleared");
			controller.iconCampaign = Sprites("campaign_locked", "campaign_opened", "campaign_cleared");
			// The colours line up with the locked, opened and cleared sprites above: grey, black
			// and white.
			controller.textColor = new Color[] { new Color(0.5f, 0.5f, 0.5f, 1), new Color(0, 0, 0, 1), Color.white };
			controller.stageLayout = Make("StageLayout", null);
			// Five rows of five make 25 buttons, StageButton1 to StageButton25. For example, row 2
			// and column 3 give 2 × 5 + 3 + 1 = 14.
			for (int row = 0; row < 5; row++) {
				Transform rowTransform = Make("Row" + (row + 1), controller.stageLayout.transform).transform;
				for (int col = 0; col < 5; col++) {
					Button button = MakeButton("StageButton" + (row * 5 + col + 1), rowTransform, null);
					Add<Text>("StageNoText", button.transform);
					Icon("StateIcon", button);
					Icon("LockIcon", button);
				}
			}
			PagerController pager = Add<PagerController>("Pager", null);
			controller.pageController = pager;
			StageSelectGUIController gui = Add<StageSelectGUIController>("StageSelectGUIController", null);
			gui.pager = pager;
			pager.leftButtonObject = MakeButton("PageLeftButton", null, gui.OnClickPageLeft).gameObject;
			pager.rightButtonObject = MakeButton("PageRightButton", null, gui.OnClickPageRight).gameObject;
			// Four page dots, with the two sprites for the plain and selected dot.
			pager.dots = new GameObject[4];
			for (int i = 0; i < 4; i++) {
				pager.dots[i] = Icon("Dot" + (i + 1), null).gameObject;
			}
			pager.dotSprites = Sprites("dot", "dot_selected");
			MakeButton("BackButton", null, gui.OnClickBackButton);
			Add<StageSelectInputController>("StageSelectInputController", null).GUIController = gui;
		}

		static void Tutorial()
		{
			TutorialGUIController gui = Add<TutorialGUIController>("TutorialGUIController", null);
			gui.gameStartSprite = new Sprite("game_start");
			gui.closeButton = MakeButton("CloseButton", null, gui.OnClickCloseButton);
		}

		// A block: sprite, box on the ground layer, and a body that stays until it drops.
		static Block MakeBlock(string name, Transform parent)
		{
			SpriteRenderer renderer = Add<SpriteRenderer>(name, parent);
			// BlockCreator reads the prefab sprite's bounds as its step spacing, so this size
			// makes each step 1 across and 0.5 up.
			renderer.sprite = new Sprite("block") { size = BlockSize };
			renderer.gameObject.layer = GroundLayer;
			renderer.gameObject.AddComponent<BoxCollider2D>().size = BlockSize;
			// The block is kinematic, so it stays in place until Block.Drop clears isKinematic.
			renderer.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
			return renderer.gameObject.AddComponent<Block>();
		}

		static void Game()
		{
			GameController game = Add<GameController>("GameController", null);
			game.fallEffectPositionY = 0.3f;
			// The fall effect is built as a root object and then pulled out as a prefab.
			game.fallEffect = Prefab(Add<SpriteRenderer>("FallEffect", null).gameObject);
			game.fallEffect.GetComponent<SpriteRenderer>().sprite = new Sprite("fall_effect");
			Block blockPrefab = MakeBlock("Block", null);
			// The block prefab leaves the scene; BlockCreator and the player receive it as the
			// template.
			Prefab(blockPrefab.gameObject);

			CameraController cameraController = Add<CameraController>("MainCamera", null);
			// The camera sits at z = -10, and CameraController.SetTargetPosition keeps that z
			// while it follows.
			cameraController.transform.position = new Vector3(0, 0.5f, -10);
			cameraController.gameController = game;
			BackgroundController background = Add<SpriteRenderer>("Background", cameraController.transform).gameObject.AddComponent<BackgroundController>();
			background.background = background.GetComponent<SpriteRenderer>();
			background.areaSprites = Sprites("area0", "area1", "area2", "area3", "area4", "area5", "area6", "area7");
			game.backgroundController = background;

			BlockCreator blockCreator = Add<BlockCreator>("BlockCreator", null);
			blockCreator.block = blockPrefab;
			blockCreator.blockSprites = Sprites("block", "block_goal", "block_blind", "block_front", "block_fire");
			blockCreator.gameController = game;
			blockCreator.cameraController = cameraController;
			game.blockCreator = blockCreator;
			// The start block is a child of BlockCreator and stays in the scene.
			// BlockCreator.Setup lays the stair from this block's position.
			game.startBlock = MakeBlock("StartBlock", blockCreator.transform);
			game.startBlock.gameController = game;
			game.startBlock.cameraController = cameraController;

			Player player = Add<Player>("Player", null);
			// At the origin, the start block's top is BlockSize.y = 0.5, which is where the player
			// starts.
			player.transform.position = new Vector3(0, BlockSize.y, 0);
			player.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite("cat");
			player.gameObject.AddComponent<Animator>();
			player.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
			player.gameObject.AddComponent<BoxCollider2D>().size = new Vector3(0.6f, 0.6f, 0);
			player.groundLayer = 1 << GroundLayer;
			player.block = blockPrefab;
			player.gameController = game;
			player.backgroundController = background;
			player.cameraController = cameraController;
			Make("LinecastStart", player.transform);
			// LinecastStart sits at the player's origin and LinecastEnd 0.4 below it.
			Make("LinecastEnd", player.transform).transform.localPosition = new Vector3(0, -0.4f, 0);
			player.fastEffect = Add<FastEffect>("FastEffect", player.transform);
			player.fastEffect.effect = Icon("FastLine", player.fastEffect).gameObject;
			// The speed lines stay hidden until FastEffect.ShowEffect turns them on.
			player.fastEffect.effect.SetActive(false);
			game.player = player;

			game.blindController = Add<BlindController>("BlindController", null);
			game.blindController.blind = Icon("Blind", null).gameObject;
			// The blind cover stays hidden until BlindController.StartBlind.
			game.blindController.blind.SetActive(false);

			ObstacleController obstacles = Add<ObstacleController>("ObstacleController", null);
			obstacles.obstacle = Add<SpriteRenderer>("Obstacle", null).gameObject.AddComponent<Obstacle>();
			obstacles.obstacle.startPosition = new Vector3(4, 2, 0);
			obstacles.obstacle.destroyXPos = -2;
			// The obstacle's start position and destroy x are set before it is removed from the
			// scene.
			Prefab(obstacles.obstacle.gameObject);
			obstacles.block = blockPrefab.gameObject;
			obstacles.area1 = Sprites("bird1", "bird2");
			obstacles.area4 = Sprites("plane1", "plane2");
			obstacles.area5 = Sprites("balloon1", "balloon2");
			obstacles.area6 = Sprites("satellite1", "satellite2");
			obstacles.area7 = Sprites("ufo1", "ufo2");
			obstacles.cameraController = cameraController;
			game.obstacleController = obstacles;

			GameGUIController gui = Add<GameGUIController>("GameGUIController", null);
			gui.gameController = game;
			game.guiController = gui;
			gui.stepCountText = Add<Text>("StepCountText", null);
			gui.stageText = Add<Text>("StageText", null);
			MakeButton("ClimbButton", null, gui.OnClickClimbButton);
			MakeButton("TurnButton", null, gui.OnClickTurnButton);
			MakeButton("PauseButton", null, gui.OnClickPauseButton);
			gui.pauseMenu = Make("PauseMenu", null);
			// The pause buttons are children of PauseMenu, so SetActive(false) below hides all of
			// them.
			MakeButton("ResumeButton", gui.pauseMenu.transform, gui.OnClickResumeButton);
			MakeButton("HomeButton", gui.pauseMenu.transform, gui.OnClickHomeButton);
			MakeButton("RestartButton", gui.pauseMenu.transform, gui.OnClickRestartButton);
			gui.pauseMenu.SetActive(false);
			gui.gameOverMenu = Make("GameOverMenu", null);
			MakeButton("TweetButton", gui.gameOverMenu.transform, gui.OnClickTweetButtonLose);
			MakeButton("FacebookButton", gui.gameOverMenu.transform, gui.OnClickFacebookButtonLose);
			MakeButton("RestartButton", gui.gameOverMenu.transform, gui.OnClickRestartButton);
			MakeButton("HomeButton", gui.gameOverMenu.transform, gui.OnClickHomeButton);
			gui.gameOverMenu.SetActive(false);
			gui.gameClearMenu = Make("GameClearMenu", null);
			// The clear menu has no children here.
			gui.gameClearMenu.SetActive(false);
			Add<GameInputController>("GameInputController", null).GUIController = gui;
			Add<GameNativeCallback>("NativeCallback", null).guiController = gui;
		}
	}
}
