// Unity の代わりに Main シーンを動かすホスト。シーンはコードで組み立て、フレームを回し、
// 打ち込まれたマウス操作をして、画面に出ているものを文字で返す。絵と音は名前と長さだけの空の代役。
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    //data: Assets の入ったフォルダ
    public Host(string data)
    {
        // Build reads mondai.txt from this folder, so dataPath must be set before it runs; it
        // becomes the full path of data plus "/Assets".
        Application.dataPath = Path.GetFullPath(data) + "/Assets";
        Build();
        // One second is about 20 frames at the fixed 0.05 step, so every script has run Start and
        // its first Updates before the first screen report.
        Run(1f);
    }

    static GameObject Obj(string name, GameObject parent)
    {
        var g = new GameObject(name);
        // A null parent leaves the object at the root. New objects sit at the origin and SetParent
        // keeps world position, so everything built here starts at y 0, inside OnScreen's range.
        if (parent) g.transform.SetParent(parent.transform);
        return g;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        var t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    //Image と Mouse_on と子の "Text" を持つボタン
    static GameObject Button(string name, GameObject parent, string label)
    {
        var g = Obj(name, parent);
        g.AddComponent<Image>();
        g.AddComponent<Mouse_on>();
        // The child must be named "Text", because Target and the Panel prefab's text_obj both look
        // it up by that name.
        Label("Text", g, label);
        return g;
    }

    static GameObject Sys(int number, string label, GameObject parent)
    {
        var g = Button("Sys" + number, parent, label);
        // The number tells Sys_Button which button this is; the same number can appear twice, as 8
        // does on the game and result screens.
        g.AddComponent<Sys_Button>().number = number;
        return g;
    }

    static Toggle Tog(string name, GameObject parent, string label, ToggleGroup group)
    {
        var g = Obj(name, parent);
        Label("Text", g, label);
        var t = g.AddComponent<Toggle>();
        t.group = group;
        return t;
    }

    static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

    void Build()
    {
        // Main is the first root created, so Engine.Scene lists it first and its Main, Settei and
        // Current components get Start and Update ahead of every other object in each frame.
        var obj = new GameObject("Main");
        var main = obj.AddComponent<Main>();
        var settei = obj.AddComponent<Settei>();
        var current = obj.AddComponent<Current>();
        main.textfile = new TextAsset(File.ReadAllText(Application.dataPath + "/mondai.txt"));

        main.title_oya = Obj("title_oya", null);
        main.file_oya = Obj("file_oya", null);
        main.game_oya = Obj("game_oya", null);
        main.view_oya = Obj("view_oya", null);
        main.okini_oya = Obj("okini_oya", null);
        main.info_oya = Obj("info_oya", null);
        main.hukidasi_oya = Obj("hukidasi_oya", null);
        main.result_oya = Obj("result_oya", null);

        //常に出ているもの
        main.mondai_sousu = Label("mondai_sousu", null);
        main.seikaisu = Label("seikaisu", null);
        main.michiko = Obj("michiko", null).AddComponent<SpriteRenderer>();
        // Index 0 is normal, 1 is wrong and 2 is right.
        main.chara = new[] { "normal", "wrong", "right" }.Select(n => new Sprite { name = "michiko_" + n }).ToArray();
        var slider = Obj("Slider", null).AddComponent<Slider>();
        // Settei, Current and Bgm share one slider, and the volume command sets this same object,
        // found by the name "Slider".
        settei.slider = current.slider = slider;
        var bgm = Obj("Bgm", null);
        bgm.AddComponent<AudioSource>();
        var b = bgm.AddComponent<Bgm>();
        b.slider = slider;
        b.intro = Clip("intro", 1.5f);
        b.bgm = Clip("bgm", 3f);
        var se = Obj("Se", null);
        se.AddComponent<AudioSource>();
        main.se = se.AddComponent<Se>();
        // The eight clips are indexed 0 to 7, and vol holds one volume per index.
        main.se.clip = new[] { "hallo", "gu1", "gu2", "oh", "kettei", "cancel", "seikai", "huseikai" }.Select(n => Clip(n, 0.5f)).ToArray();
        main.se.vol = new float[8] { 1, 1, 1, 1, 1, 1, 1, 1 };

        //タイトル
        Sys(1, "最初から", main.title_oya);
        main.cont = Sys(2, "つづきから", main.title_oya);
        Sys(11, "問題集", main.title_oya);

        //ゲーム
        main.player = Label("player", main.game_oya);
        main.nihongo = Label("nihongo", main.game_oya);
        main.kotae = Label("kotae", main.game_oya);
        // Slots 0 and 1 hold the two hint toggles, which have no group; the loop below fills slots
        // 2 to 7.
        settei.toggle = new Toggle[8];
        main.hint1 = Label("hint1", main.game_oya);
        main.hint2 = Label("hint2", main.game_oya);
        for (int i = 0; i < 2; i++)
        {
            settei.toggle[i] = Tog("hint_toggle" + (i + 1), main.game_oya, "ヒント" + (i + 1), null);
            settei.toggle[i].gameObject.AddComponent<hint_coll>();
            (i == 0 ? main.hint1 : main.hint2).gameObject.AddComponent<Hint>().toggle = settei.toggle[i];
        }
        Sys(6, "お気に入り登録", main.game_oya);
        Sys(7, "セーブ", main.game_oya);
        Sys(8, "タイトルへ", main.game_oya);

        //問題集の設定
        var labels = new[] { "順番に", "ランダムに", "全問", "指定数", "問題集", "お気に入り" };
        for (int i = 2; i < 8; i++)
        {
            // An even i starts a new group under file_oya, and an odd i joins the group of the
            // toggle before it. So 2 and 3 share group1, 4 and 5 share group2, and 6 and 7 share
            // group3, and labels[i - 2] gives toggle2 "順番に" and toggle7 "お気に入り".
            var group = i % 2 == 0 ? Obj("group" + i / 2, main.file_oya).AddComponent<ToggleGroup>() : settei.toggle[i - 1].group;
            settei.toggle[i] = Tog("toggle" + i, group.gameObject, labels[i - 2], group);
            settei.toggle[i].gameObject.AddComponent<Settei_button>().number = i;
            var check = Obj("Check", settei.toggle[i].gameObject);
            check.AddComponent<Image>();
            check.AddComponent<Settei_check>().oya = settei.toggle[i].gameObject;
        }
        settei.kurai_obj = new GameObject[4];
        main.kurai_sc = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            main.kurai_sc[i] = Label("kurai" + i, main.file_oya);
            main.kurai_sc[i].gameObject.AddComponent<Kurai>().number = i;
            // Both arrays hold the same four label objects, indexed 0 to 3 like their Kurai
            // numbers.
            settei.kurai_obj[i] = main.kurai_sc[i].gameObject;
        }
        Sys(3, "全選択", main.file_oya);
        Sys(4, "全解除", main.file_oya);
        Sys(5, "スタート", main.file_oya);

        Obj("Content", main.view_oya);

        //お気に入り登録
        var input = Obj("InputField", main.okini_oya).AddComponent<InputField>();
        // The field keeps its text in this child label, which is also main.sinki, so the type
        // command writes straight into main.sinki.text.
        input.textComponent = main.sinki = Label("Text", input.gameObject);
        main.touroku_group = Obj("touroku_group", main.okini_oya);
        main.touroku_group.AddComponent<ToggleGroup>();
        Sys(9, "登録", main.okini_oya);
        Sys(10, "戻る", main.okini_oya);
        Sys(12, "新規作成", main.okini_oya);
        Sys(13, "削除", main.okini_oya);

        main.info = Label("info", main.info_oya);
        main.hukidasi = Label("hukidasi", main.hukidasi_oya);
        main.result = Label("result", main.result_oya);
        Sys(8, "タイトルへ", main.result_oya);

        //プレハブ
        main.panel_pre = Button("Panel", null, "");
        var panel = main.panel_pre.AddComponent<Panel>();
        panel.toggle = main.panel_pre.AddComponent<Toggle>();
        panel.text_obj = main.panel_pre.transform.Find("Text").gameObject;
        panel.mondai_count_obj = Label("Count", main.panel_pre).gameObject;
        main.button_pre = Button("Button", null, "");
        main.button_pre.AddComponent<Tango_Button>();
        // Both prefabs leave the scene list, so they are never drawn or updated; only the copies
        // that Instantiate makes join the scene.
        Engine.Prefab(main.panel_pre);
        Engine.Prefab(main.button_pre);
    }

    public void Run(float seconds)
    {
        // A zero or negative length runs no frame; any other length runs whole frames until the
        // 0.05 steps reach it.
        for (float t = 0; t < seconds; t += Time.deltaTime) Engine.Frame();
    }

    //表示中: アクティブで、自分と親の y が 125 より下
    static bool OnScreen(GameObject g)
    {
        // Positions are world positions. An ancestor at y 125 or more hides its whole subtree,
        // even if a child's own offset puts it lower.
        for (var t = g.transform; t != null; t = t.parent)
            if (t.position.y >= 125) return false;
        return g.activeInHierarchy;
    }

    //名前か、自分か子の "Text" の文字が x の、表示中のもの
    static GameObject Target(string x) => Engine.Scene().Where(OnScreen).FirstOrDefault(g => g.name == x
        || g.GetComponent<Text>()?.text == x || g.transform.Find("Text")?.GetComponent<Text>().text == x);

    public string Command(string line)
    {
        // Splitting at the first space only keeps any spaces inside the argument, so "type a b"
        // sets the text "a b".
        var part = line.Split(' ', 2);
        string arg = part.Length > 1 ? part[1] : "", error = "";
        // When several objects match, the first in Scene order wins. An empty argument gives a
        // null target.
        var target = arg == "" ? null : Target(arg);
        // type and volume carry text or a number, not an object name, so they skip this check. An
        // unknown command whose argument matches nothing reports not found instead of the usage
        // line.
        if (target == null && arg != "" && part[0] != "type" && part[0] != "volume")
            error = "見つかりません: " + arg + "\n";
        else if (part[0] == "click" || part[0] == "rclick")
        {
            // OnMouseExit and OnMouseEnter are sent only when the target changes; a click with no
            // argument moves the mouse off every object.
            Engine.MouseTo(target);
            var toggle = target ? target.GetComponent<Toggle>() : null;
            // A grouped toggle only turns on, like a radio button, while a lone one flips.
            // Clicking an on hint toggle turns it off, but clicking "全問" when it is already on
            // keeps it on. rclick leaves toggles alone.
            if (part[0] == "click" && toggle) toggle.isOn = toggle.group != null || !toggle.isOn;
            // Frame clears Input.down at its end, so GetMouseButtonDown is true only in the first
            // frame of the Run below; 0 is left and 1 is right.
            Engine.Press(part[0] == "click" ? 0 : 1);
        }
        else if (part[0] == "hover") Engine.MouseTo(target);
        else if (part[0] == "type") GameObject.Find("InputField").GetComponent<InputField>().text = arg;
        else if (part[0] == "volume") GameObject.Find("Slider").GetComponent<Slider>().value = float.Parse(arg);
        else error = "コマンド: click X, rclick X, hover X, type TEXT, volume V\n";
        Run(1f);
        return error + Screen();
    }

    //表示中のものを階層順に、文字・トグル・色・スライダー・絵、そのあと前のコマンドから鳴った音
    public string Screen()
    {
        var sb = new StringBuilder();
        foreach (var g in Engine.Scene().Where(OnScreen))
        {
            var s = new List<string>();
            var text = g.GetComponent<Text>();
            // Text is listed only when it is enabled and not fully transparent. Line breaks print
            // as \n, so each object stays on one line.
            if (text && text.enabled && text.color.a > 0) s.Add("\"" + text.text.Replace("\n", "\\n") + "\"");
            var toggle = g.GetComponent<Toggle>();
            if (toggle) s.Add(toggle.isOn ? "[on]" : "[off]");
            var image = g.GetComponent<Image>();
            if (image && image.enabled) s.Add("image " + Hex(image.color));
            var slider = g.GetComponent<Slider>();
            if (slider) s.Add("value " + slider.value);
            var sprite = g.GetComponent<SpriteRenderer>();
            if (sprite && sprite.sprite) s.Add("sprite " + sprite.sprite.name);
            int depth = 0;
            for (var t = g.transform.parent; t != null; t = t.parent) depth++;
            sb.AppendLine(new string(' ', depth * 2) + g.name + (s.Count > 0 ? ": " + string.Join(" ", s) : ""));
        }
        sb.AppendLine("sounds: " + string.Join(", ", Engine.played));
        // Clearing here makes each report show only the sounds played since the previous Screen
        // call; the first report also holds those from the constructor's first second.
        Engine.played.Clear();
        return sb.ToString();
    }

    /// <summary>
    /// Alpha is dropped, and each channel is rounded to two hex digits, so Color(1, 0.5, 0) gives
    /// 255, 128, 0, that is "#FF8000".
    /// </summary>
    static string Hex(Color c) => "#" + string.Concat(new[] { c.r, c.g, c.b }.Select(v => ((int)(v * 255 + 0.5f)).ToString("X2")));
}
