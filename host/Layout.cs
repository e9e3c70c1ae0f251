// The Unity project's scenes and prefabs, built in code: the plainest hierarchy that each script looks up
// by child index and by name, blank placeholder sprites and clips, the inspector's values and the buttons' wiring.
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;

static class Layout
{
    /// <summary>
    /// Each array holds sprites named by prefix and index: nails gives nail0 to nail2, and numbers
    /// gives n0 to n10. Index 10 of numbers is the rocket target, and 1 to 10 label the rockets.
    /// </summary>
    static readonly Sprite[] nails = Sprites("nail", 3), cakes = Sprites("cake", 7), skewers = Sprites("skewer", 7), chickens = Sprites("chicken", 7), numbers = Sprites("n", 11);
    static readonly Sprite rocket = new Sprite("rocket");

    public static void Register()
    {
        // This sets the listed price for the "noads" product id that Purchaser adds.
        Store.listing["noads"] = "$0.99";
        // Each scene builder is registered under its name, so Host.Start must call Register before
        // it loads "LoadScene", and later scene changes by name find their builder.
        Engine.Register("LoadScene", LoadScene);
        Engine.Register("MenuScene", MenuScene);
        Engine.Register("GameScene", GameScene);
    }

    static void LoadScene()
    {
        Camera();
        Obj("LoadSc").AddComponent<LoadSc>();
        Img("splash", Obj("Canvas"));
        GameObject player = Obj("sound");
        player.AddComponent<AudioSource>();
        sound sd = player.AddComponent<sound>();
        // One blank clip a sound, named after its field: click, start, win, over and so on.
        foreach (FieldInfo f in typeof(sound).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
        {
            // Every clip field but click ends in "sd", which is cut off, so startsd gets a clip
            // named "start" and winsd one named "win".
            f.SetValue(sd, new AudioClip(f.Name == "click" ? "click" : f.Name.Substring(0, f.Name.Length - 2)));
        }
        promoads ads = Obj("promoads").AddComponent<promoads>();
        // The ad unit ids reach promoads before any of its messages run.
        ads.UnityAdId = "1000000";
        ads.AdmobInterstitialID = "ca-app-pub-0000000000000000/0000000000";
    }

    static void MenuScene()
    {
        Camera();
        MenuSc menu = Obj("MenuSc").AddComponent<MenuSc>();
        // The Purchaser lives on its own object, and MenuSc reaches it through the purchase field;
        // the buy button also calls it directly.
        menu.purchase = Obj("Purchaser").AddComponent<Purchaser>();
        GameObject canvas = Obj("Canvas");
        Text("title", canvas, "New Year Party");
        // The start button and startBack call the same method, with false and true.
        menu.startBtn = Btn("start", canvas, () => menu.ShowCloseStartUI(false));
        menu.achiveBtn = Btn("achive", canvas, () => menu.ShowCloseAchiveUI(false));
        menu.moreBtn = Btn("more", canvas, menu.ShowSettingUI);
        // The panel starts hidden, so "play" and "startBack" can't be clicked until the start
        // button shows it.
        menu.startUI = Off(Obj("startUI", canvas));
        Btn("play", menu.startUI, menu.StartGame);
        Btn("startBack", menu.startUI, () => menu.ShowCloseStartUI(true));
        menu.achiveUI = Off(Obj("achiveUI", canvas));
        Btn("achiveBack", menu.achiveUI, () => menu.ShowCloseAchiveUI(true));
        GameObject rows = Obj("rows", menu.achiveUI);
        // The four rows are named by the first column, and the label takes the second.
        string[,] achievements = { { "dance", "Dance while the boss looks on" }, { "count", "Launch the rockets within 10 seconds" }, { "complete", "Finish every task" }, { "cake", "Clear the plates four times" } };
        for (int i = 0; i < 4; i++)
        {
            // The children of each row keep a fixed order: icon (with frame, picture, lock), then
            // label, line and marker.
            GameObject row = Obj(achievements[i, 0], rows);
            GameObject icon = Obj("icon", row);
            Img("frame", icon);
            Img("picture", icon);
            Img("lock", icon);
            Text("label", row, achievements[i, 1]);
            Img("line", row);
            Img("marker", row);
        }
        menu.setUI = Off(Obj("setUI", canvas));
        // The price text starts empty.
        menu.adprice = Text("price", menu.setUI, "");
        Btn("buy", menu.setUI, menu.purchase.BuyNoAds);
        Btn("setBack", menu.setUI, menu.ShowSettingUI);
        menu.exitUI = Off(Obj("exitUI", canvas));
        Text("question", menu.exitUI, "Quit the game?");
        Btn("yes", menu.exitUI, menu.QuitGame);
        Btn("no", menu.exitUI, menu.ShowCloseExitUI);
    }

    static void GameScene()
    {
        Camera();
        GameManager game = Obj("GameManager").AddComponent<GameManager>();
        // Gametime is the round length in seconds, so the clock text begins at "90" to match it.
        game.dscore = 1000;
        game.gametime = 90;
        GameObject canvas = Obj("Canvas");
        game.itemPanel = Obj("itemPanel", canvas);
        string[] tasks = { "nails", "cake", "deco", "photo", "dance", "fire", "pour" };
        // The two arrays are parallel: the button tasks[i] calls shows[i], so "photo" opens
        // ShowFotoUI. Both hold seven entries.
        UnityAction[] shows = { game.ShowNailUI, game.ShowCakeUI, game.ShowDecoUI, game.ShowFotoUI, game.ShowDanceUI, game.ShowFireUI, game.ShowPourUI };
        for (int i = 0; i < tasks.Length; i++)
        {
            GameObject task = Btn(tasks[i], game.itemPanel, shows[i]);
            Img("todo", task);
            Off(Img("done", task));
        }
        game.scoreText = Text("score", canvas, "0");
        // The timer on the clock text counts gametime down, and its Start sets timetick, so the
        // round clock starts on the first frame after the scene loads.
        Text("clock", canvas, "90").gameObject.AddComponent<timer>();
        Btn("pause", canvas, game.PauseGame);
        // The sound toggle has no listener here; a tap flips its isOn.
        game.soundBtn = Obj("soundBtn", canvas).AddComponent<Toggle>();
        GameObject girl = Obj("girl", canvas);
        game.GirlAnimate = girl.AddComponent<girlAni>();
        game.GirlAnimate.anim = girl.AddComponent<Animator>();
        // He walks from x 6 to his desk at -3.5, through the dance achievement's window from -1 to -3.
        bossAni boss = Obj("Boss", canvas, 6, 0).AddComponent<bossAni>();
        // At speed 1 the walk from 6 to -3.5 takes 9.5 seconds after each random wait.
        boss.speed = 1;
        boss.deskX = -3.5f;
        game.pauseUI = Off(Obj("pauseUI", canvas));
        Text("paused", game.pauseUI, "Paused");
        Btn("resume", game.pauseUI, game.PauseGame);
        game.exitUI = Off(Obj("exitUI", canvas));
        Text("question", game.exitUI, "Back to the menu?");
        Btn("quit", game.exitUI, game.QuitPlay);
        Btn("stay", game.exitUI, game.ExitGame);
        // The out parameters assign the panel's three texts straight into GameManager's fields,
        // once for the game-over panel and once for the win panel.
        game.overUI = End("overUI", canvas, game, out game.overText, out game.ovscoreText, out game.bestovText);
        game.winUI = End("winUI", canvas, game, out game.winText, out game.winscoreText, out game.bestwinscoreText);
        game.canvas2 = Obj("Canvas2");
        // A prefab keeps its builder, which runs again for each Instantiate, so every opening of a
        // task gets a fresh copy.
        game.nailUI = Engine.Prefab("nailUI", NailUI);
        game.cakeUI = Engine.Prefab("cakeUI", CakeUI);
        game.decoUI = Engine.Prefab("decoUI", DecoUI);
        game.fotoUI = Engine.Prefab("fotoUI", FotoUI);
        game.danceUI = Engine.Prefab("danceUI", DanceUI);
        game.fireUI = Engine.Prefab("fireUI", FireUI);
        game.pourUI = Engine.Prefab("pourUI", PourUI);
    }

    static GameObject End(string name, GameObject canvas, GameManager game, out TextMeshProUGUI message, out TextMeshProUGUI points, out TextMeshProUGUI best)
    {
        // An end panel starts hidden and holds three empty texts, plus more, rate and home
        // buttons.
        GameObject end = Off(Obj(name, canvas));
        message = Text("message", end, "");
        points = Text("points", end, "");
        best = Text("best", end, "");
        Btn("more", end, game.MoreGame);
        Btn("rate", end, game.RateGame);
        Btn("home", end, game.QuitPlay);
        return end;
    }

    // Children 1 to 4 of every task panel: its title, the clear text, the close button and the achievement.
    static GameObject Task(GameObject root, string title)
    {
        // The panel is made first, so it is child 0 of the task root, and each task's content goes
        // under it.
        GameObject panel = Obj("panel", root);
        Text("title", root, title);
        Off(Text("clear", root, "Clear!").gameObject);
        // The close button gets no listener here, only an Animator.
        Btn("close", root, null).AddComponent<Animator>();
        Off(Text("achive", root, "Achievement unlocked!").gameObject);
        return panel;
    }

    static void NailUI(GameObject root)
    {
        nailsc task = root.AddComponent<nailsc>();
        task.nails = nails;
        task.nailef = Effect("nailef");
        GameObject panel = Task(root, "Paint the ten nails");
        GameObject hands = Obj("hands", panel);
        for (int i = 1; i <= 10; i++)
        {
            // Ten nails sit at x = i - 5.5, from -4.5 for nail1 to 4.5 for nail10, at y 1. Each
            // starts on nails[0] with a 0.6 box.
            Box(Img("nail" + i, hands, nails[0], i - 5.5f, 1), 0.6f);
        }
        Img("bottle", panel);
        Img("table", panel);
        GameObject polish = Img("polish", panel, null, 0, -3);
        polish.AddComponent<drag>();
        // The polish is dragged by its own script. Its tip carries a 0.4 box and the nail script,
        // so dropping the polish on a nail makes the two boxes overlap.
        Box(Obj("tip", polish), 0.4f).AddComponent<nail>();
        Img("hint", panel);
    }

    static void CakeUI(GameObject root)
    {
        cakesc task = root.AddComponent<cakesc>();
        task.eatef = Effect("eatef");
        task.cakeImgs = cakes;
        task.stickImgs = skewers;
        task.chickImgs = chickens;
        GameObject panel = Task(root, "Eat everything on the four plates");
        Img("table", panel);
        // The counter starts at 4, one for each plate.
        Text("left", Obj("counter", panel), "4");
        GameObject plate1 = Obj("plate1", panel, -3, 0);
        for (int i = 1; i <= 6; i++)
        {
            // The six cookies have no sprite and no box; they are eaten only by clicking.
            Food("cookie" + i, plate1, null, task);
        }
        Food("slice", Obj("plate2", panel, -1, 0), cakes[6], task);
        Food("chicken", Obj("plate3", panel, 1, 0), chickens[6], task);
        Food("skewer", Obj("plate4", panel, 3, 0), skewers[6], task);
    }

    static void Food(string name, GameObject plate, Sprite sprite, cakesc task)
    {
        // food is declared before the button exists so the listener can capture it. Once Btn
        // returns, a click passes this very button to EatFood.
        GameObject food = null;
        food = Btn(name, plate, () => task.EatFood(food));
        food.GetComponent<Image>().sprite = sprite;
        // Only foods with a sprite get a 0.5 box.
        if (sprite) Box(food, 0.5f);
    }

    static void DecoUI(GameObject root)
    {
        root.AddComponent<decosc>();
        GameObject panel = Task(root, "Paint the boards blue, green, red and yellow");
        GameObject boards = Obj("boards", Obj("wall", panel));
        for (int i = 1; i <= 4; i++)
        {
            // The boards stand at x = 2i - 5, that is -3, -1, 1 and 3, at y 2. The 0.8 box sits on
            // their child p1 to p4, not on the board itself.
            Box(Obj("p" + i, Img("board" + i, boards, null, 2 * i - 5, 2)), 0.8f);
        }
        GameObject pots = Obj("pots", panel);
        Color32[] colours = { new Color32(255, 49, 49, 255), new Color32(109, 188, 255, 255), new Color32(150, 255, 109, 255), new Color32(255, 203, 109, 255) };
        for (int i = 1; i <= 4; i++)
        {
            // Pot ci gets colours[i - 1] and stands at the same x as board i, at y -2.
            Box(Img("c" + i, pots, null, 2 * i - 5, -2), 0.8f).GetComponent<Image>().color = colours[i - 1];
        }
        Img("table", panel);
        GameObject brush = Img("brush", panel, null, 0, -4);
        brush.AddComponent<brushsc>();
        // The brush tip has the paint script and a 0.4 box. Touching a board part sets brushsc's
        // ready, p and pc, which the release then uses.
        Box(Img("tip", brush), 0.4f).AddComponent<paint>();
        Img("hint", panel);
    }

    static void FotoUI(GameObject root)
    {
        root.AddComponent<fotosc>();
        GameObject panel = Task(root, "Send the party photo with a greeting");
        Img("phone", panel);
        GameObject step1 = Obj("step1", panel);
        Img("camera", step1);
        // The next and send buttons get no listeners here. Steps 2 and 3 and the send button start
        // hidden.
        Btn("next1", step1, null);
        GameObject step2 = Off(Obj("step2", panel));
        Img("photo", step2);
        Btn("next2", step2, null);
        GameObject step3 = Off(Obj("step3", panel));
        Img("preview", step3);
        // The greeting field is the target of the host's type command once step 3 is shown.
        Obj("greeting", step3).AddComponent<TMP_InputField>();
        Off(Text("sent", step3, "Sent!").gameObject);
        Off(Btn("send", step3, null));
        Text("keyboard", step3, "Type the greeting: Happy New Year All!");
    }

    static void DanceUI(GameObject root)
    {
        dancesc task = root.AddComponent<dancesc>();
        task.fallArrow = Engine.Prefab("arrow", a =>
        {
            a.AddComponent<Image>();
            // Each arrow copy falls by itself through Fall, at 185 units a second.
            a.AddComponent<Fall>();
        });
        GameObject panel = Task(root, "Press the arrow that falls");
        GameObject stage = Obj("stage", panel);
        for (int i = 1; i <= 8; i++)
        {
            Img("light" + i, stage);
        }
        Obj("lane", stage);
        Obj("dancer", panel).AddComponent<Animator>();
        GameObject bar = Obj("bar", panel);
        Clip fill = bar.AddComponent<Clip>();
        fill.anim = bar.AddComponent<Animator>();
        // The bar's fill starts at 0 and follows the animator's normalized time through Clip, with
        // a clip of 4.8 seconds.
        fill.anim.clipLength = 4.8f;
        fill.image = Img("fill", Img("frame", bar)).GetComponent<Image>();
        fill.image.fillAmount = 0;
        GameObject buttons = Obj("buttons", panel);
        foreach (string arrow in new[] { "up", "down", "left", "right" })
        {
            Btn(arrow, buttons, null);
        }
        Img("speaker", panel);
        Off(Img("fireworks", panel));
    }

    static void FireUI(GameObject root)
    {
        firesc task = root.AddComponent<firesc>();
        // The countdown sprites are n0 to n9. n10 is used only for the target image.
        task.countImgs = numbers.Take(10).ToArray();
        task.fireef = Engine.Prefab("fireef", f =>
        {
            f.AddComponent<Image>();
            Img("spark", f);
        });
        GameObject panel = Task(root, "Launch the rockets from 10 down to 1");
        GameObject sky = Obj("sky", panel);
        Img("moon", sky);
        Img("number", Obj("target", sky), numbers[10]);
        GameObject rockets = Obj("rockets", panel);
        for (int i = 1; i <= 10; i++)
        {
            GameObject r = null;
            // r is captured the same way as the food buttons, so each rocket passes itself to
            // FireUp.
            r = Btn("rocket" + i, rockets, () => task.FireUp(r));
            r.GetComponent<Image>().sprite = rocket;
            Img("label", r, numbers[i]);
        }
    }

    static void PourUI(GameObject root)
    {
        // The pour sound has its own AudioSource on the task root, not the shared player.
        root.AddComponent<AudioSource>().clip = new AudioClip("pour");
        root.AddComponent<poursc>();
        GameObject panel = Task(root, "Pour each bottle into its glass");
        Img("bar", panel);
        GameObject bottles = Obj("bottles", panel);
        GameObject glasses = Obj("glasses", panel);
        for (int i = 1; i <= 3; i++)
        {
            // The bottles stand at x = 2i - 4, that is -2, 0 and 2, at y -3, under glasses at y 1.
            // Each has a 1-unit box, and the bottles carry dragb.
            Box(Img("bottle" + i, bottles, null, 2 * i - 4, -3), 1).AddComponent<dragb>();
            GameObject glass = Box(Img("glass" + i, glasses, null, 2 * i - 4, 1), 1);
            Img("shine", glass);
            Clip level = glass.AddComponent<Clip>();
            level.image = Img("liquid", glass).GetComponent<Image>();
            level.image.fillAmount = 0;
            // The Animator sits on the liquid while Clip sits on the glass, with a 1.5-second
            // clip; the level starts empty.
            level.anim = level.image.gameObject.AddComponent<Animator>();
            level.anim.clipLength = 1.5f;
            // The stream starts hidden in every glass.
            Off(Img("stream", glass));
        }
    }

    static void Camera()
    {
        GameObject cam = Obj("Main Camera");
        cam.AddComponent<Camera>();
        // The camera sits 10 units back, the distance that brushsc measures to place the brush
        // along the pointer's ray.
        cam.transform.localPosition = new Vector3(0, 0, -10);
    }

    static GameObject Effect(string name)
    {
        // An effect prefab is a bare Image.
        return Engine.Prefab(name, e => e.AddComponent<Image>());
    }

    static Sprite[] Sprites(string name, int count)
    {
        return Enumerable.Range(0, count).Select(i => new Sprite(name + i)).ToArray();
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject g = new GameObject(name);
        if (parent) g.transform.parent = parent.transform;
        // Positions are local to the parent, with z always 0.
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static GameObject Img(string name, GameObject parent, Sprite sprite = null, float x = 0, float y = 0)
    {
        GameObject g = Obj(name, parent, x, y);
        g.AddComponent<Image>().sprite = sprite;
        return g;
    }

    static GameObject Btn(string name, GameObject parent, UnityAction call)
    {
        GameObject g = Img(name, parent);
        Button b = g.AddComponent<Button>();
        // A null call leaves a button with no listener, for the buttons that their task scripts
        // wire up.
        if (call != null) b.onClick.AddListener(call);
        return g;
    }

    static TextMeshProUGUI Text(string name, GameObject parent, string text)
    {
        TextMeshProUGUI t = Obj(name, parent).AddComponent<TextMeshProUGUI>();
        t.text = text;
        return t;
    }

    static GameObject Box(GameObject g, float size)
    {
        // Every box is square, with sides of the given size.
        g.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
        return g;
    }

    static GameObject Off(GameObject g)
    {
        // A hidden object is passed over by Find, Show and the frame loop until it is set active.
        g.SetActive(false);
        return g;
    }
}

// What a Unity animation clip drives: the animator's normalized time as an image's fill.
class Clip : MonoBehaviour
{
    public Animator anim;
    public Image image;

    void Update()
    {
        image.fillAmount = anim.GetCurrentAnimatorStateInfo(0).normalizedTime;
    }
}

// The falling arrow's animation: it drops at a steady speed from where dancesc places it.
class Fall : MonoBehaviour
{
    void Update()
    {
        Vector3 p = transform.localPosition;
        // With the 0.02 s step, an arrow drops 3.7 units each frame.
        p.y -= 185 * Time.deltaTime;
        transform.localPosition = p;
    }
}
