// The build settings and the scenes that Unity's editor would hold, laid out in code: scene 0 the
// menu, scenes 1 to 3 levels from one builder. Tags, names and paths are as the scripts spell them.
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Register lists one builder per build index. Host calls the builder on each load, so every object
/// is created fresh, and only the materials held in static fields outlive a load.
/// </summary>
public static class Scenes
{
    // Shared assets, kept across scenes as in the project's asset folder.
    static readonly Material brick = new Material { name = "Brick" }, brickDark = new Material { name = "BrickDark" };
    static readonly Vector3 zero = Vector3.zero;
    /// <summary>
    /// The player's lane is at x -0.36 and the opponent's at x 3. Obstacles centred on Middle, at x
    /// 1.3, are about 1.7 from each lane, so one rotating arm 3.2 long can reach both.
    /// </summary>
    const float PlayerX = -0.36f, OpponentX = 3f, LaneZ = -0.4f, Middle = 1.3f;

    public static void Register()
    {
        Host.scenes.Clear();
        Host.scenes.Add(Menu);
        // All three levels use the same builder, so their layouts are identical.
        for (int i = 1; i <= 3; i++) Host.scenes.Add(Level);
    }

    static void Menu()
    {
        var canvas = Make("Canvas", null, zero, typeof(RectTransform)).transform;
        // This is the object that Program reports as "notice" through the path Canvas/jiankang.
        Label(Make("jiankang", canvas, zero), "健康游戏忠告");
        Make("Icon", canvas, zero, typeof(RectTransform), typeof(Image), typeof(ShowInGameIcon));
        Make("MainMenu", null, zero, typeof(MainMenu));
        var tower = Make("Tower", null, new Vector3(Middle, -40, 0));
        // The menu camera is pointed at the tower's centre, 40 units below it.
        Make("Main Camera", null, new Vector3(Middle, 0, -20), typeof(CFX_Demo_RotateCamera)).GetComponent<CFX_Demo_RotateCamera>().rotationCenter = tower.transform;
    }

    static void Level()
    {
        var prefabs = Make("Prefabs", null, zero);
        // The templates under Prefabs stay asleep, because Host.Flush wakes only components whose
        // object is active in the hierarchy.
        prefabs.SetActive(false);

        var player = Body("Player", "Player", PlayerX, typeof(PlayerMovement), typeof(PlayerController));
        // The player's axe hangs 0.6 below and 0.4 ahead of the body's centre, and its tag is
        // "axe".
        var axe = Make("Axe", player.transform, new Vector3(0.4f, -0.6f, 0), typeof(AxeScript));
        Box(axe, "axe", new Vector3(0.5f, 0.5f, 0.5f));
        var movement = player.GetComponent<PlayerMovement>();
        movement.axe = axe;
        movement.blendSpeed = 2;
        var controller = player.GetComponent<PlayerController>();
        controller.fire = Effect("Fire", player.transform, true);
        controller.coinEffect = Effect("CoinEffect", player.transform, false);
        controller.hitEffect = Effect("HitEffect", player.transform, false);
        controller.axeEffect = Effect("AxeEffect", axe.transform, true);
        controller.axeDragEffect = Effect("AxeDragEffect", axe.transform, true);
        controller.axeDragEffect.gameObject.AddComponent<CFX_AutoStopLoopedEffect>();
        controller.axeDragEffect.gameObject.AddComponent<CFX_Demo_Translate>();

        var opponent = Body("Opponent", "opponent", OpponentX, typeof(OpponentMovement), typeof(OpponentController));
        // Only the height changes here: the opponent starts 5 units above the player, who is at y
        // 0.
        opponent.transform.localPosition = new Vector3(OpponentX, 5, LaneZ);
        var opponentMovement = opponent.GetComponent<OpponentMovement>();
        // The ray origin sits at -1.1, just under the opponent's 2-high collider, whose bottom is
        // at -1.
        opponentMovement.rayOrigin = Make("RayOrigin", opponent.transform, new Vector3(0, -1.1f, 0)).transform;
        // Unlike the player's axe, this one sits 0.6 above the centre and carries no "axe" tag.
        opponentMovement.axe = Box(Make("Axe", opponent.transform, new Vector3(0.4f, 0.6f, 0)), "Untagged", new Vector3(0.5f, 0.5f, 0.5f));
        opponentMovement.speed = 2;

        var game = Make("InGameManager", null, zero, typeof(InGameManager)).GetComponent<InGameManager>();
        game.defaultBrickMat = brick;
        game.defaultBrickDarkMat = brickDark;
        // There are five textures of each kind, named brick0 to brick4 and brickDark0 to
        // brickDark4. Program prints the name of the texture currently set on defaultBrickMat.
        game.newBrickText = Enumerable.Range(0, 5).Select(i => new Texture2D { name = "brick" + i }).ToArray();
        game.newBrickDarkText = Enumerable.Range(0, 5).Select(i => new Texture2D { name = "brickDark" + i }).ToArray();
        game.player = player;
        game.opponent = opponent;
        var levels = Make("LevelManager", null, zero, typeof(LevelManager)).GetComponent<LevelManager>();
        var sound = Make("SoundManager", null, zero, typeof(AudioSource), typeof(SoundManager)).GetComponent<SoundManager>();
        sound.AS = sound.GetComponent<AudioSource>();
        // Every public AudioClip field of SoundManager gets a clip named after the field. Each
        // sound played is then printed with that field name.
        foreach (var clip in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            clip.SetValue(sound, new AudioClip { name = clip.Name });
        Make("Main Camera", null, new Vector3(0, 0, -12), typeof(CameraFollow)).GetComponent<CameraFollow>().offset = new Vector3(1.5f, 0, -12);

        var particles = Make("ParticleManager", null, zero, typeof(ParticleManager)).GetComponent<ParticleManager>();
        // Each breakable holds six shards in a 2 by 3 grid. For example, i = 5 gives x 5 % 2 - 0.5
        // = 0.5 and y 5 / 2 - 1 = 1 (integer division), so x is ±0.5 and y runs -1, 0, 1.
        particles.playeBreakable = Breakable("PlayerBreakable", prefabs.transform, typeof(Merge));
        var dust = Effect("Dust", particles.playeBreakable.transform, false);
        // The dust plays when its object becomes active, instead of waiting for a Play call.
        dust.playOnAwake = true;
        dust.gameObject.AddComponent<CFX_AutoDestructShuriken>();
        particles.opponentBreakable = Breakable("OpponentBreakable", prefabs.transform, typeof(MergeOpponent));
        particles.bloodSplashEffect = Make("Splash", prefabs.transform, zero, typeof(SpriteRenderer));
        Make("Flat", particles.bloodSplashEffect.transform, zero, typeof(SpriteRenderer));
        particles.playerFlat = new Sprite { name = "playerFlat" };
        particles.opponentFlat = new Sprite { name = "opponentFlat" };
        particles.celebrationParticle = Effect("Celebration", null, false);

        var ui = Make("UI", null, zero, typeof(UIManager)).GetComponent<UIManager>();
        var canvas = Make("Canvas", ui.transform, zero, typeof(RectTransform)).transform;
        var play = Button(canvas, "Play Button", game.StartGame);
        // Listeners run in the order they were added, so StartGame runs before the button hides
        // itself.
        play.GetComponent<Button>().onClick.AddListener(() => play.gameObject.SetActive(false));
        ui.holdToSlowText = Make("Hold to Slow Down", canvas, zero, typeof(RectTransform));
        Label(Make("text", ui.holdToSlowText.transform, zero), "Hold to Slow Down");
        ui.loseCanvas = Make("Lose Panel", canvas, zero, typeof(RectTransform));
        Label(Make("Text (TMP)", ui.loseCanvas.transform, zero), "You Lose");
        Label(Make("Text (TMP)", Button(ui.loseCanvas.transform, "Retry  Button", levels.Retry), zero), "Retry");
        ui.winCanvas = Make("WinPanel", canvas, zero, typeof(RectTransform));
        Label(Make("Text (TMP) (1)", ui.winCanvas.transform, zero), "You Win");
        // This button and the two before it are Button's only arguments, so each is given exactly
        // the listeners passed here.
        Button(ui.winCanvas.transform, "PP", ui.pp);
        Button(ui.winCanvas.transform, "Next", levels.LoadNextLevel);
        Label(Make("wow", Make("TextEffects", canvas, zero).transform, zero), "Wow");
        ui.coinText = Label(Make("Coins", canvas, zero), "0");
        ui.levelNumber = Label(Make("Level", canvas, zero), "Level 1");
        ui.playerSlider = Make("PlayerSlider", canvas, zero, typeof(Slider)).GetComponent<Slider>();
        ui.opponentSlider = Make("OpponentSlider", canvas, zero, typeof(Slider)).GetComponent<Slider>();
        var other = Make("Other", canvas, zero, typeof(OtherButton)).transform;
        // These buttons get no listeners from the scene; any behaviour must come from OtherButton.
        foreach (var name in new[] { "YinSiBtn", "KeFuBtn", "More" }) Button(other, name);
        // This builds Other/KeFu and Other/YinSi, the paths Program reports, each holding
        // Panel/Button.
        foreach (var name in new[] { "KeFu", "YinSi" }) Button(Make("Panel", Make(name, other, zero).transform, zero).transform, "Button");

        // Down the tower: coins, a spinning blade with a jumper opposite, a swinging press, a booster
        // and a breakable wall, each on a stage whose first child is its base.
        var gamePlay = Make("GamePlay", null, zero).transform;
        // All coins sit in the player's lane. Three lie above the blade stage at -12, and two lie
        // between the wall at -42 and the finish area.
        foreach (var y in new[] { -5f, -7f, -9f, -46f, -48f })
            Box(Make("Coin", gamePlay, new Vector3(PlayerX, y, LaneZ), typeof(CFX_AutoRotate)), "coin", Vector3.one * 0.6f)
                .GetComponent<CFX_AutoRotate>().rotation = new Vector3(0, 180, 0);
        var circle = Make("Circle", Stage(gamePlay, -12), new Vector3(Middle, 0, LaneZ), typeof(Rotation));
        circle.GetComponent<Rotation>().axis = Vector3.up;
        circle.GetComponent<Rotation>().speed = 140;
        // The blade starts at the circle's centre and extends 3.2 along x, so as it turns it
        // sweeps a circle of radius 3.2. That covers the player at 1.66 from the centre and the
        // opponent at 1.7.
        Box(Make("Blade", circle.transform, new Vector3(1.6f, 0, 0)), "obstacle", new Vector3(3.2f, 0.4f, 0.4f));
        // A press swings into each lane and rests out of it for a second.
        var pressStage = Stage(gamePlay, -18);
        foreach (var x in new[] { -2f, 1f })
        {
            var press = Box(Make("Press", pressStage, new Vector3(x, 0, LaneZ), typeof(RepeatRotation)), "pressObstacle", new Vector3(3.2f, 0.4f, 0.8f));
            // Moving the collider's centre 1.6 along local x makes each press reach 3.2 out from
            // its pivot. The press at -2 spans -2 to 1.2, covering the player at -0.36, and the
            // press at 1 spans 1 to 4.2, covering the opponent at 3. Turning 90° about y lays that
            // length along z instead.
            press.GetComponent<BoxCollider>().center = new Vector3(1.6f, 0, 0);
            press.GetComponent<RepeatRotation>().duration = 0.3f;
            press.GetComponent<RepeatRotation>().toAngle = new Vector3(0, 90, 0);
        }
        // The jumper turns half a round while a thrown player rises and falls back, so it throws once.
        var spinner = Make("Spinner", gamePlay, new Vector3(Middle, -32, LaneZ), typeof(Rotation));
        spinner.GetComponent<Rotation>().axis = Vector3.up;
        spinner.GetComponent<Rotation>().speed = 43;
        // The jumper extends from Middle back to -1.9. It starts across the player's lane but not
        // the opponent's.
        var jumper = Box(Make("Jumper", spinner.transform, new Vector3(-1.6f, 0, 0), typeof(Animator), typeof(AnimationCall)), "jumper", new Vector3(3.2f, 0.4f, 0.4f));
        jumper.GetComponent<AnimationCall>().delay = 1;
        // The booster's mouth stands above its pivot, so turning it takes the mouth out of the lane.
        var booster = Box(Make("Booster", gamePlay, new Vector3(PlayerX, -37, LaneZ)), "booster", new Vector3(1.2f, 0.4f, 1.2f));
        // With the 0.4-high box centred 1 above the pivot, the mouth spans y -36.2 to -35.8 in the
        // world.
        booster.GetComponent<BoxCollider>().center = Vector3.up;
        // The wall stage is made directly rather than through Stage, so its first child is Broken,
        // not a base.
        var wallStage = Make("WallStage", gamePlay, new Vector3(0, -42, 0)).transform;
        var broken = Make("Broken", wallStage, new Vector3(PlayerX, 0, LaneZ));
        for (int i = 0; i < 6; i++)
            Box(Make("Piece", broken.transform, new Vector3(i % 3 * 0.5f - 0.5f, i / 3 * 0.4f - 0.2f, 0), typeof(Rigidbody), typeof(CollisionDetection)), "Untagged", Vector3.one * 0.4f)
                .GetComponent<Rigidbody>().isKinematic = true;
        // Broken starts inactive, so its pieces' components are not woken until it is activated.
        broken.SetActive(false);
        Box(Make("Wall", wallStage, new Vector3(PlayerX, 0, LaneZ)), "breakable", new Vector3(2, 0.5f, 2));

        // The opponent's finish line and the stop below it are both 6 wide around x 1.5. They span
        // -1.5 to 4.5 and so cover both lanes.
        Box(Make("OpponentFinishLine", gamePlay, new Vector3(1.5f, -55, LaneZ)), "opponentFinishLine", new Vector3(6, 0.4f, 2));
        Box(Make("Stop", gamePlay, new Vector3(1.5f, -58, LaneZ), typeof(MeshRenderer)), "stop", new Vector3(6, 0.4f, 2));
        var finishLines = Make("Finish_Lines", gamePlay, new Vector3(PlayerX, -62, LaneZ)).transform;
        // The costs mirror around the 200 jackpot. Zone i is placed 2·i below the Finish_Lines
        // origin at -62, so Loser is at -62, Jackpot at -70 and Loser (1) at -78.
        var zones = new[] { ("Loser", 10), ("Noob", 20), ("Wow", 50), ("Pro", 100), ("Jackpot", 200), ("Pro (1)", 100), ("Wow (1)", 50), ("Noob (1)", 20), ("Loser (1)", 10) };
        for (int i = 0; i < zones.Length; i++)
        {
            var zone = Box(Make(zones[i].Item1, finishLines, new Vector3(0, -2 * i, 0), typeof(FinishRect), typeof(MoveForward)), "finishLine", new Vector3(2, 2, 2));
            // The cost field is not public, so it is set through reflection. If FinishRect has no
            // such instance field, GetField returns null and SetValue throws.
            typeof(FinishRect).GetField("cost", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(zone.GetComponent<FinishRect>(), zones[i].Item2);
            Label(Make("text", zone.transform, zero), zones[i].Item1);
        }
        // The floor's centre is at -62 - 18.5 = -80.5, so it spans -81 to -80, just under the last
        // zone, which ends at -79.
        Box(Make("Floor", finishLines, new Vector3(0, -18.5f, 0)), "floor", new Vector3(6, 1, 2));
    }

    static GameObject Make(string name, Transform parent, Vector3 localPosition, params Type[] components)
    {
        var go = new GameObject(name, components);
        // The false argument keeps local values while parenting. With a null parent the local
        // position becomes the world position.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = localPosition;
        return go;
    }

    static GameObject Box(GameObject go, string tag, Vector3 size)
    {
        // The tag is set before the collider is added, and the same object is returned so calls
        // can be chained.
        go.tag = tag;
        go.AddComponent<BoxCollider>().size = size;
        return go;
    }

    static GameObject Body(string name, string tag, float x, params Type[] scripts)
    {
        // Each body is a 1×2×1 box on a kinematic Rigidbody with an Animator. The scripts are
        // added only after these components.
        var go = Box(Make(name, null, new Vector3(x, 0, LaneZ), typeof(Rigidbody), typeof(Animator)), tag, new Vector3(1, 2, 1));
        go.GetComponent<Rigidbody>().isKinematic = true;
        foreach (var script in scripts) go.AddComponent(script);
        return go;
    }

    // A stage of the tower: its first child is the base that respawns are measured from.
    static Transform Stage(Transform gamePlay, float y)
    {
        var stage = Make("Stage", gamePlay, new Vector3(0, y, 0)).transform;
        // The base is placed at z 2, behind the lanes at z -0.4, and is centred on the tower.
        Make("Base", stage, new Vector3(Middle, 0, 2), typeof(MeshRenderer));
        return stage;
    }

    static ParticleSystem Effect(string name, Transform parent, bool loop)
    {
        var effect = Make(name, parent, zero, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        effect.loop = loop;
        // Effects stay idle until a script calls Play. Whether one loops is up to the caller.
        effect.playOnAwake = false;
        return effect;
    }

    static GameObject Breakable(string name, Transform prefabs, Type shard)
    {
        var breakable = Make(name, prefabs, zero);
        for (int i = 0; i < 6; i++)
            Make("Shard", breakable.transform, new Vector3(i % 2 - 0.5f, i / 2 - 1, 0.2f), typeof(Rigidbody), shard);
        return breakable;
    }

    static Transform Button(Transform parent, string name, params UnityAction[] onClick)
    {
        var button = Make(name, parent, zero, typeof(RectTransform), typeof(Button));
        // With no actions given, the button has no listeners.
        foreach (var action in onClick) button.GetComponent<Button>().onClick.AddListener(action);
        return button.transform;
    }

    static TextMeshProUGUI Label(GameObject go, string text)
    {
        // The label is added to the given object and also returned, so callers can store the text
        // component.
        var label = go.AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }
}
