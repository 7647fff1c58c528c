/*
 * Builds every scene's object tree in code and registers each builder with SceneManager under its
 * build index and name. Each builder creates objects with Make, which parents, positions and shows
 * or hides them. It then fills the scripts' public fields with the objects, sprites, clips and
 * peer scripts they use. Sprites and clips carry only a name, so Describe or a "Play" line reveals
 * which one was chosen. Scripts that work in pairs, such as a manager and its animation
 * controller, receive references to each other.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The build settings and the scene files: each scene's objects with the fields the scene wires.
/// The art is blank sprites that only carry a name.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Index and name must match the strings scenes are loaded by; Boot loads "MainMenu", index
        // 0.
        SceneManager.Register(0, "MainMenu", Menu);
        SceneManager.Register(1, "Settings", Settings);
        SceneManager.Register(2, "AboutUs", AboutUs);
        SceneManager.Register(3, "Tutorial", Tutorial);
        SceneManager.Register(4, "Gameboard", Gameboard);
        SceneManager.Register(5, "PauseMenu", Pause);
    }

    /// <summary>
    /// A null parent leaves the object at the root, where the GameObject constructor gives it the
    /// scene being built, or else the active one. The position is set before the visibility, and
    /// shown: false makes the object start inactive.
    /// </summary>
    static GameObject Make(string name, Component parent = null, float x = 0, float y = 0, bool shown = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.transform.anchoredPosition = new Vector2(x, y);
        go.SetActive(shown);
        return go;
    }

    /// <summary>
    /// The component goes on a fresh object, so each Make&lt;T&gt; call yields one new named
    /// object.
    /// </summary>
    static T Make<T>(string name, Component parent = null, float x = 0, float y = 0) where T : Component, new()
    {
        return Make(name, parent, x, y).AddComponent<T>();
    }

    static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>
    /// The two sprites end in " 0" and " 1", one per theme index.
    /// </summary>
    static Sprite[] Themed(string name) => new[] { Art(name + " 0"), Art(name + " 1") };

    /// <summary>
    /// Yields 28 sprites in the order 0-0 … 0-6, 1-1 … 6-6, the order in which
    /// PlayGameController.NewGame lists the set. Index k therefore names the face of tile set[k];
    /// for example, index 20 is 3-5, after 7 tiles from 0, 6 from 1, 5 from 2, and 3-3 and 3-4.
    /// </summary>
    static List<Sprite> Faces(string theme)
    {
        List<Sprite> faces = new List<Sprite>();
        for (int a = 0; a <= 6; a++)
        {
            for (int b = a; b <= 6; b++)
            {
                faces.Add(Art(theme + a + "-" + b));
            }
        }
        return faces;
    }

    /// <summary>
    /// The source sits on a child of parent named after its clip, and the clip carries the same
    /// name, so playing it prints that name.
    /// </summary>
    static AudioSource Source(string clip, Component parent)
    {
        AudioSource source = Make<AudioSource>(clip, parent);
        source.clip = new AudioClip { name = clip };
        return source;
    }

    static void Menu()
    {
        SoundsManager sounds = Make<SoundsManager>("Sounds");
        sounds.gameObject.AddComponent<PersistentObject>();
        sounds.musicClips = new List<AudioSource> { Source("music", sounds) };
        // Order matters: SoundsManager.SoundOn indexes soundsClips by SoundIngame, so Click (0)
        // plays "click", and "tile" sits at index 1.
        sounds.soundsClips = new List<AudioSource> { Source("click", sounds), Source("tile", sounds) };

        CanvasGroup main = Make<CanvasGroup>("MainMenu");
        MainMenuManager menu = main.gameObject.AddComponent<MainMenuManager>();
        menu.main = main;
        MainMenu.AnimationController animation = main.gameObject.AddComponent<MainMenu.AnimationController>();
        animation.logo = Make("Logo", main, 0, 500).transform;
        animation.soundButton = Make("SoundButton", main, -300, 800).transform;
        // OffIcon is nested under SoundButton, so hiding the button also hides the icon.
        menu.offIcon = Make("OffIcon", animation.soundButton);
        animation.settingsButton = Make("SettingsButton", main, 300, 800).transform;
        animation.moreGamebutton = Make("MoreGamesButton", main, 0, -500).transform;
        animation.tutorialButton = Make("TutorialButton", main, 0, -300).transform;
        animation.startButton = Make("StartButton", main, 0, -100).transform;
        animation.characters = Make<Image>("Characters", main, 0, 200).transform;
        animation.crossPromo = Make("CrossPromo", main, 0, -700).transform;
    }

    static void Settings()
    {
        settings.SettingsManager manager = Make<settings.SettingsManager>("Settings");
        settings.AnimationController animation = manager.gameObject.AddComponent<settings.AnimationController>();
        // Manager and animation controller share one object and are given each other as peers.
        manager.ac = animation;
        animation.sm = manager;
        animation.background = Make<Image>("SettingsBackground", manager);
        animation.sounds = Make("SoundsPanel", manager, -200, 300).transform;
        animation.music = Make("MusicPanel", manager, -200, 100).transform;
        animation.haptics = Make("HapticsPanel", manager, -200, -100).transform;
        animation.langauge = Make("LanguagePanel", manager, 200, 300).transform;
        animation.aboutUs = Make("AboutUsPanel", manager, 200, 100).transform;
        animation.backButton = Make("SettingsBackButton", manager, 0, -600).transform;
        // Each slider and its hidden off marker sit inside their own panel, so the panel's
        // visibility covers both.
        manager.soundEffect = Make<Slider>("SoundSlider", animation.sounds);
        manager.soundEffectOff = Make("SoundOff", animation.sounds, shown: false);
        manager.music = Make<Slider>("MusicSlider", animation.music);
        manager.musicOff = Make("MusicOff", animation.music, shown: false);
        manager.hapticsText = Make<Text>("HapticsText", animation.haptics);
        manager.hapticsOff = Make("HapticsOff", animation.haptics, shown: false);
        manager.languageText = Make<Text>("LanguageText", animation.langauge);
        // Both sliders reach 1 before their handlers are added, so these first values cannot call
        // OnMusicChanged or OnSoundEffectsChanged.
        manager.music.value = manager.soundEffect.value = 1;
        manager.music.onValueChanged += value => manager.OnMusicChanged();
        manager.soundEffect.onValueChanged += value => manager.OnSoundEffectsChanged();
    }

    static void AboutUs()
    {
        aboutus.AboutUsManager manager = Make<aboutus.AboutUsManager>("AboutUs");
        aboutus.AnimationController animation = manager.gameObject.AddComponent<aboutus.AnimationController>();
        // The same pairing as in Settings: manager and animation controller share one object and
        // reference each other.
        manager.ac = animation;
        animation.ab = manager;
        animation.background = Make<Image>("AboutBackground", manager);
        animation.logo = Make("AboutLogo", manager, 0, 400).transform;
        animation.moregamesButton = Make("AboutMoreGamesButton", manager, -150, 0).transform;
        animation.link = Make("Link", manager, 150, -200).transform;
        animation.backButton = Make("AboutBackButton", manager, 0, -600).transform;
    }

    static void Tutorial()
    {
        FourthTutorialManager tutorial = Make<FourthTutorialManager>("Tutorial");
        // The score text is the only field this scene sets.
        tutorial.scoreText = Make<Text>("ScoreText", tutorial);
    }

    static void Gameboard()
    {
        // Board is the root most gameboard objects hang under; the manager scripts themselves sit
        // at the root.
        Transform board = Make("Board").transform;
        GameManager game = Make<GameManager>("GameManager");
        game.playerScoreText = Make<Text>("PlayerScore", board, -300, -800);
        game.otherScoreText = Make<Text>("OtherScore", board, -300, 800);
        game.timeLeftText = Make<Text>("Timer", board, 300, 800);
        game.meRoundScoreText = Make<Text>("MyRoundScore", board, -300, -700);
        game.himRoundScoreText = Make<Text>("HisRoundScore", board, -300, 700);
        game.timeLeftObject = Make<Text>("TimeWarning", board, 0, 0);
        game.timeLeftObject.gameObject.SetActive(false);
        // gotoText and timeLeftText are the same Text, so writing either changes the one Timer
        // line.
        game.gotoText = game.timeLeftText;
        game.currentRoundText = Make<Text>("CurrentRound", board, 300, 700);
        game.roundsTotal = Make<Text>("RoundsTotal", board, 350, 700);
        // PlusScore lives under the hidden Prefabs object, so it stays out of view as a template.
        // A copy made with Object.Instantiate has no parent and keeps its own active flag, so the
        // copy shows.
        game.plusScore = Make<Text>("PlusScore", Make("Prefabs", shown: false).transform).gameObject;
        game.plusParent = board;
        game.mainPlayer = Make("MainPlayer", board, 0, -600).transform;
        game.topPlayer = Make("TopPlayer", board, 0, 600).transform;

        Gameplay_UIManager ui = Make<Gameplay_UIManager>("UI");
        ui.pasueButton = Make<Button>("PauseButton", ui, 400, 900);
        ui.offMusic = Make("MusicOffIcon", ui, -400, 900);
        ui.ExtraBones = Make("ExtraBones", ui, 116, 0).transform;
        ui.arrow = Make("ExtraArrow", ui.ExtraBones);

        // PlayerRack is rack 0: NewGame deals tiles 0 to 6 to it face up, and ShowEnd treats it as
        // the player's side. Its tiles sit 75 × (n + 1) from the rack, at 75 up to 525 for n = 0 …
        // 6.
        PlayersBonesManager player = Make<PlayersBonesManager>("PlayerRack", board, -300, -600);
        player.playerIndex = 0;
        // Both arrows start hidden, so the click command refuses them until something shows them.
        player.rightArrow = Make("RightArrow", board, 450, -600, false);
        player.rightArrow.AddComponent<Button>();
        player.leftArrow = Make("LeftArrow", board, -450, -600, false);
        player.leftArrow.AddComponent<Button>();
        player.continuePanel = Make("ContinuePanel", board, shown: false);
        // OpponentRack receives tiles 7 to 13 as backs, through the FixBoneRotation added below.
        PlayersBonesManager opponent = Make<PlayersBonesManager>("OpponentRack", board, -300, 600);
        opponent.playerIndex = 1;
        opponent.bonesCountContainer = Make("BonesCount", board, 450, 600, false);
        opponent.bonesCountText = Make<Text>("BonesCountText", opponent.bonesCountContainer.transform);

        ThemesManager themes = Make<ThemesManager>("Themes");
        themes.background = Make<Image>("Background", board);
        themes.mainPlayer = Make<Image>("MainPlayerBar", board, 0, -600);
        themes.topPlayer = Make<Image>("TopPlayerBar", board, 0, 600);
        themes.boneYard = Make<Image>("BoneYard", board, 400, 0);
        themes.mainPSeperator = Make<Image>("MainSeparator", board, 0, -500);
        themes.topPSep = Make<Image>("TopSeparator", board, 0, 500);
        // Each of the six images starts with a sprite named after its own object, which tells this
        // first art apart from the Themed pairs.
        foreach (Image image in new[] { themes.background, themes.mainPlayer, themes.topPlayer, themes.boneYard, themes.mainPSeperator, themes.topPSep })
        {
            image.sprite = Art(image.gameObject.name);
        }
        themes.backgrounds = Themed("background");
        themes.mainPlayerSprites = Themed("main player");
        themes.topPlayerSprites = Themed("top player");
        themes.boneYardSprites = Themed("bone yard");
        themes.mainPSeperatorSprites = Themed("main separator");
        themes.topPSepSprites = Themed("top separator");
        themes.bgExtend = new[] { Make("BgExtend0", board, shown: false), Make("BgExtend1", board, shown: false) };
        // Two tile themes, each with 28 faces in Faces order and one back sprite.
        themes.bonesSprites = new[]
        {
            new BonesSprites { bonesSprites = Faces("theme 0 tile "), backBone = Art("theme 0 back") },
            new BonesSprites { bonesSprites = Faces("theme 1 tile "), backBone = Art("theme 1 back") }
        };

        ModeController mode = Make<ModeController>("ModeController");
        // These are the faces NewGame deals. Their sprite names start with "tile ", while the tile
        // objects are named only "3-5" and so on, which is what ShowEnd parses.
        mode.DominosSprites3 = Faces("tile ");
        PlayGameController play = Make<PlayGameController>("PlayGameController");
        play.White = Art("back");
        // ThemesManager and PlayGameController share this one ModeController.
        play.modeController = themes.modeController = mode;
        themes.playGameController = play;
        Make<SceneManagerD>("SceneManagerD").PlayGameController = play;

        // FixBoneRotation sits on the opponent rack, so its own transform is NewGame's second rack
        // and playerObject is the first. Both must be set before PlayGameController's Start calls
        // NewGame.
        FixBoneRotation fix = opponent.gameObject.AddComponent<FixBoneRotation>();
        fix.playerObject = player.transform;
        fix.playGameController = play;
        play.fixBoneRotation = fix;
        DominoePointManager point = Make<DominoePointManager>("PointTile", board);
        point.gameObject.AddComponent<Image>().sprite = Art("point tile");
        // The point tile starts hidden; ShowEnd shows it and NewGame hides it again. Through
        // playersBonesManager it also reaches the player's continue panel, which NewGame hides.
        point.gameObject.SetActive(false);
        point.playersBonesManager = player;
        play.dominoePointManager = point;
    }

    static void Pause()
    {
        pause.PauseMenuManager manager = Make<pause.PauseMenuManager>("PauseMenu");
        pause.AnimationController animation = manager.gameObject.AddComponent<pause.AnimationController>();
        // The same pairing as in Settings; the haptics row further down is a plain object not
        // given to the animation controller.
        manager.ac = animation;
        animation.pmm = manager;
        animation.background = Make<Image>("PauseBackground", manager);
        animation.sounds = Make("PauseSounds", manager, -200, 300).transform;
        animation.music = Make("PauseMusic", manager, -200, 100).transform;
        animation.cuurentScore = Make("CurrentScore", manager, -200, 500).transform;
        animation.exitbutton = Make("ExitButton", manager, 200, -300).transform;
        animation.continueButton = Make("ContinueButton", manager, 200, -100).transform;
        animation.backButton = Make("PauseBackButton", manager, 0, -600).transform;
        manager.playerScoreText = Make<Text>("PausePlayerScore", animation.cuurentScore);
        manager.otherScoreText = Make<Text>("PauseOtherScore", animation.cuurentScore);
        manager.soundEffect = Make<Slider>("PauseSoundSlider", animation.sounds);
        manager.soundEffectOff = Make("PauseSoundOff", animation.sounds, shown: false);
        manager.music = Make<Slider>("PauseMusicSlider", animation.music);
        manager.musicOff = Make("PauseMusicOff", animation.music, shown: false);
        GameObject haptics = Make("PauseHaptics", manager, -200, -100);
        manager.hapticsText = Make<Text>("PauseHapticsText", haptics.transform);
        manager.hapticsOff = Make("PauseHapticsOff", haptics.transform, shown: false);
        // Set before the handlers are added, as in Settings.
        manager.music.value = manager.soundEffect.value = 1;
        manager.music.onValueChanged += value => manager.OnMusicChanged();
        manager.soundEffect.onValueChanged += value => manager.OnSoundChanged();
    }
}
