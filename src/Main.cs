/*
 * Runs a word-ordering quiz as a state machine driven each frame. Update tests the state field in
 * a fixed sequence of if blocks, so a block that changes the state can let a later block run in
 * the same frame. Problems live in the Current component's list as consecutive triples of
 * sentence, hint line and explanation. They come from the bundled text asset, or through Syutoku
 * from the text files behind the panels that File_read creates for the folder in cur_path. For
 * each problem, mondai_create runs a fixed chain (Hankaku, Space, Search, Search2, Split, Split2,
 * Kotae, Set, Seisei) that turns the sentence into part tokens, their set flags and shuffled word
 * buttons. Left_push and Right_push fill and undo blanks, Check scores the finished answer, and
 * Oya shows screens by moving their parent objects.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Main : MonoBehaviour
{
    public TextAsset textfile;
    /// <summary>
    /// Lines of textfile split on '\n' in Start. The title state rebuilds current.list from them
    /// every frame, so each three consecutive lines form one problem.
    /// </summary>
    private string[] list_trial;
    Settei settei;
    Current current;

    //状態設定
    public enum states
    {
        file_check,
        title,
        file,
        file_wait,
        touroku,
        touroku_wait,
        touroku_chose,
        touroku_wait2,
        touroku_return,
        file_chose,
        mondai_create,
        game_play,
        save_wait,
        click_wait,
        game_end
    }
    /// <summary>
    /// Current screen or step. Update tests it in the order of its if blocks, not as a switch. When
    /// a block sets a state whose block comes later (title to file, file to file_wait, touroku to
    /// touroku_wait, mondai_create to game_play), that block also runs in the same frame.
    /// </summary>
    public states state;

    //ゲーム内ボタンOn判定
    public static int on_sys_button = 0;

    public GameObject cont;
    /// <summary>
    /// Set in file_check from current.number after Current_load. A value of 0 or more counts as
    /// saved progress and turns on the continue button on the title screen.
    /// </summary>
    public bool file_sonzai;

    //再生するSE
    public Se se;

    //効果音のON OFF設定
    public static bool bgm = false;

    //再読込判定
    public static bool file_kousin = false;

    //チェックした問題集を判別
    public static int on_file = -1;

    //どの設定ボタンをクリックしたか
    public static int on_settei_button = -1;

    //クリックしたクライの場所判定
    public static int on_kurai_button = -1;

    //マウスが重なったかボタンを判別
    public static int on_mouse = -1;

    //ヒントを判別
    public static int on_hint = -1;

    //配列を判別
    public string[] cur_string;

    #region ゲームオブジェクト
    /// <summary>
    /// Parent objects of each screen. Oya shows one or two of them by moving them to the origin and
    /// parks the rest at y 250 rather than deactivating them.
    /// </summary>
    public GameObject title_oya;
    public GameObject file_oya;
    public GameObject game_oya;
    public GameObject view_oya;
    public GameObject okini_oya;
    public GameObject info_oya;
    public GameObject hukidasi_oya;
    public GameObject result_oya;
    #endregion

    //ミチコさんの画像を表示する
    public SpriteRenderer michiko;
    public Sprite[] chara;
    public Text hukidasi;
    public Text result;

    #region Fileパネル系
    //問題集ファイルの中の問題集名を記録しておくリスト
    public List<string> syutudai_list;

    public int select;

    //レート
    public Text[] kurai_sc;
    #endregion

    #region 登録系
    //登録グループ
    public GameObject touroku_group;

    //お気に入りファイルの中の問題集名を記録しておくリスト
    public List<string> okini_list;

    //登録モードに応じて仕様を変更する
    public bool okini_mode;

    public Text sinki;

    //テキストフィールドに記入した文字を取得
    public string sinki_st;

    //文字を受け取るチャンネル
    public static string get_text;
    #endregion

    #region Gameパネル系

    //Toggleを一気に取得するやつ
    public UnityEngine.UI.Toggle[] toggle;

    //答えを表示させるかどうか
    public Text kotae;
    //答えを表示するかどうかを切り替えるフラグ
    public bool kotae_on;

    //チェック用日本語を表示させるかどうか
    public Text player;
    public Text nihongo;
    public Text mondai_sousu;
    public Text seikaisu;
    public Text info;
    public Text hint1;
    public Text hint2;


    //ファイル?問
    public int list_count;

    //作成パネル１
    public GameObject panel_pre;

    /// <summary>
    /// Toggle panels, one per file in the folder at cur_path, rebuilt by File_read. Their indices
    /// double as current.okini_pos and as the order in which Syutoku reads files.
    /// </summary>
    public GameObject[] panel;

    public int panel_count;

    //傾聴にオンオフボタンを判別する
    public GameObject[] settei_button;

    //出題対象リスト
    public List<string> kotai_list;

    //答え用カッコ判別フラグ
    bool kakko_on;

    //答え用半角やつ判別フラグ
    bool kagi_on;

    //答え半角やつ表示
    public string kagi;

    //問題リスト
    public List<string> mondai_list;
    //出題用ダミー単語リスト
    public string dummy;

    //出題用ダミー単語配列
    public string[] dummy_part;
    //出題用ダミー単語数
    public int dummy_count;

    //問題
    private string mondai;
    //問題用リスト
    private char[] mondai_char;

    //手動用問題単語配列
    public string[] tango;

    //出題用問題
    public string[] part;

    //トータル単語数
    public int all_count;

    //問題用単語数
    public int part_count;

    //問題の状態判別用
    public int[] set;

    //ボタン
    public GameObject button_pre;

    /// <summary>
    /// Word buttons indexed by part position. Entries for fixed tokens (set 1) stay null, which is
    /// why loops check for null before SetActive and Seisei skips them when laying out.
    /// </summary>
    public GameObject[] button;

    //ボタン数
    public int button_count;

    //制作ボタン字列数
    public int retsu;

    /// <summary>
    /// Slot index last chosen by Left_push or Right_push. If no matching slot is found, the
    /// previous value is kept.
    /// </summary>
    public int pos;

    #endregion

    #region ここから↑まで省略してるー

    //ファイル、またはお気に入りの中身が知りたい
    public string[] read_path;
    /// <summary>
    /// Folder, relative to the parent of Application.dataPath, that File_read lists and Syutoku
    /// reads from. It is always one of the two read_path entries.
    /// </summary>
    public string cur_path;

    #endregion

    #region Okiniパネル系

    /// <summary>
    /// Label of the last selected panel in the registration view. It serves as the favourites file
    /// name for Delete and appears in the confirmation message.
    /// </summary>
    public string okini_path;

    #endregion

    /// <summary>
    /// Stack of button indices in the order the player placed them. Right_push pops the last one to
    /// undo.
    /// </summary>
    public List<int> input;
    public int input_pos;

    /// <summary>
    /// Shared timer for the short delays in file_wait, touroku_wait, touroku_wait2, touroku_return
    /// and save_wait. Each of these resets it on leaving, so the next delay starts from zero.
    /// </summary>
    float wait = 0f;
    // Start is called before the first frame update
    void Start()
    {
        michiko.sprite = chara[0];
        //最初はチェックを行う
        state = states.file_check;

        // The question-book folder at index 0 and the favourites folder at index 1. cur_path
        // switches between them according to settei.okini.
        read_path = new string[2] { "/問題集", "/お気に入り" };

        settei = GetComponent<Settei>();
        current = GetComponent<Current>();

        settei.Hint_load();
        // Splitting on '\n' alone leaves a trailing '\r' on lines from CRLF text, which is why
        // mondai_create trims the sentence line.
        list_trial = textfile.text.Split('\n');
    }

    // Update is called once per frame
    void Update()
    {

        // Copies the name typed for a new favourites file every frame. touroku_chose only creates
        // a file when this is non-empty.
        sinki_st = sinki.text;
        //答えをオンオフで切り替える
        if (kotae_on)
        {
            kotae.enabled = true;
        }
        else
        {
            kotae.enabled = false;
        }


        #region ファイルチェック
        // Runs once per entry. It loads saved progress, records whether a save exists and calls
        // current.Syokika, then moves to the title.
        if (state == states.file_check)
        {
            //情報を引っ張る
            current.Current_load();
            //最後にやっていた問題数が０以上ならセーブファイルが存在している
            if (current.number >= 0)
            {
                file_sonzai = true;
            }
            else
            {
                file_sonzai = false;
            }
            current.Syokika();

            //ヒントを引っ張る
            settei.Hint_load();

            //BGMのボリュームをSettingの物に合わせる
            GameObject.Find("Slider").GetComponent<Slider>().value = settei.bgm_vol;

            state = states.title;
        }
        #endregion

        #region タイトル
        // This block runs every frame while the title screen is up, so current.list is rebuilt
        // from the bundled lines on each of those frames.
        if (state == states.title)
        {
            //リストをリセットする
            current.list = new List<string>();
            #region リスト作成
            //androidだとテキストをiniやスプレットで読み込もうとするが対象がないのでthis.cs用いて入力したテキストを適応
            for (int i = 0; i < list_trial.Length; i++)
            {
                current.list.Add(list_trial[i]);
            }
            // Integer division drops a trailing partial problem, e.g. 31 lines give 10 problems.
            current.all_mondai = current.list.Count / 3;
            mondai_sousu.text = "問題数 " + current.all_mondai;
            current.max_mondai = current.all_mondai;
            #endregion

            //セーブファイルがないなら、つづきからをオフにする
            if (file_sonzai == false)
            {
                cont.SetActive(false);
            }
            //セーブファイルがあるなら、つづきからをオンにする
            if (file_sonzai == true)
            {
                cont.SetActive(true);
            }

            //答えを表示しない
            kotae_on = false;

            //ミチコさんの画像をデフォルトに戻す
            michiko.sprite = chara[0];

            bgm = false;
            // Clears the count set a few lines above, so the title shows no totals.
            mondai_sousu.text = "";
            seikaisu.text = "";

            Oya(title_oya, null);

            //最初から始めるボタン
            if (Input.GetMouseButtonDown(0) && on_sys_button == 1)
            {
                se.Kettei();
                //問題作成
                state = states.mondai_create;
            }
            //つづきからボタン。つづきからボタンを押したとき、情報を更新して問題作成に進む
            if (Input.GetMouseButtonDown(0) && on_sys_button == 2)
            {
                se.Kettei();
                //現在の情報をスクリプタブルから引っ張る
                current.Current_load();
                //問題作成に進む
                state = states.mondai_create;
                // kaitou_sumi 1 means the saved problem was already answered, so continuing moves
                // on. number wraps to 0 past the last problem, and when play_mondai passes
                // max_mondai - 1 the game ends instead. For example, with max_mondai 10 and
                // play_mondai 9 saved, play_mondai becomes 10 and the result screen shows.
                if (current.kaitou_sumi == 1)
                {
                    current.kaitou_sumi = 0;
                    //次の問題へ
                    current.number++;
                    //プレイした問題数を一つ増やす
                    current.play_mondai++;
                    //全問正解になるまで繰り返す
                    if (current.number > current.all_mondai - 1)
                    {
                        current.number = 0;
                    }
                    if (current.play_mondai > current.max_mondai - 1)
                    {
                        state = states.game_end;
                    }
                }
            }
            //問題集ボタン。問題集の選択に進む
            if (Input.GetMouseButtonDown(0) && on_sys_button == 11)
            {
                se.Kettei();
                state = states.file;
            }
            // Chosen on every title frame, so cur_path already matches the setting when the file
            // block runs later in the same frame.
            if (settei.okini == 0)
            {
                cur_path = read_path[0];
            }
            else
            {
                cur_path = read_path[1];
            }
        }
        #endregion

        #region ファイルを見る

        // File_read and the state change happen in one frame, and the file_wait block below starts
        // counting in that same frame.
        if (state == states.file)
        {
            Oya(file_oya, null);
            File_read();
            state = states.file_wait;
            wait = 0;
        }

        if (state == states.file_wait)
        {

            wait += Time.deltaTime;
            // Syutoku is deferred by 0.2 seconds after File_read creates the panels, instead of
            // running in the same frame.
            if (wait > 0.2f)
            {
                wait = 0;
                Syutoku();
                state = states.file_chose;
            }

        }
        #endregion

        #region お気に入り登録を開く
        //お気に入りを開く
        if (state == states.touroku)
        {
            //空白にする
            GameObject.Find("InputField").GetComponent<InputField>().text = "";
            seikaisu.text = "";
            // okini_mode makes Syutoku treat every file as favourites data: counts are divided by
            // 3, and no file name is inserted after each pair.
            okini_mode = true;

            // Only the reference is kept. Syutoku later assigns a new list to current.list, so
            // list_copy still holds the running quiz's problems and is put back after each
            // registration action.
            current.list_copy = current.list;
            current.all_mondai_copy = current.all_mondai;

            Oya(view_oya, okini_oya);
            File_read();

            //全てのトグルを問題集フォルダ内にある問題集ファイルの名前の入ったトグルグループに入れる
            for (int i = 0; i < panel.Length; i++)
            {
                // Putting every panel into one ToggleGroup lets only one favourites file be chosen
                // at a time.
                panel[i].GetComponent<Panel>().toggle.group = touroku_group.GetComponent<ToggleGroup>();
            }

            //お気に入りの登録が不正な値になってる場合は、ありえない値のため、-1に変更
            if (current.okini_pos >= panel.Length)
            {
                // An okini_pos at or past the panel count can't index a panel, so it becomes -1,
                // meaning none selected. A value from 0 up re-selects the previous panel.
                current.okini_pos = -1;
            }
            else if (current.okini_pos >= 0)
            {
                //前回のお気に入りの位置をgroupに反映させる
                panel[current.okini_pos].GetComponent<Panel>().toggle.isOn = true;
            }

            state = states.touroku_wait;
            wait = 0f;
        }

        if (state == states.touroku_wait)
        {

            wait += Time.deltaTime;
            if (wait > 0.2f)
            {
                wait = 0;
                Syutoku();
                state = states.touroku_chose;
            }

        }
        //お気に入り
        if (state == states.touroku_chose)
        {
            // If several panels report on, the last one wins.
            for (int i = 0; i < panel.Length; i++)
            {
                if (panel[i].GetComponent<Panel>().on == true)
                {
                    current.okini_pos = i;
                }
            }


            //もし問題集に修正があったら再更新
            if (file_kousin)
            {
                Syutoku();
            }

            for (int i = 0; i < panel.Length; i++)
            {
                if (panel[i].GetComponent<Panel>().on == true)
                {
                    okini_path = panel[i].GetComponent<Panel>().text;
                }
            }

            mondai_sousu.text = "お気に入り登録";
            //お気に入りファイルを作成
            if (Input.GetMouseButtonDown(0) && on_sys_button == 12 && sinki_st.Length > 0)
            {
                se.Kettei();
                // Creates an empty favourites file named after the text field and restores the
                // quiz list. It then returns to touroku so the panel list is rebuilt to include
                // the new file.
                Sinki_Save();
                current.list = current.list_copy;
                current.all_mondai = current.all_mondai_copy;

                state = states.touroku;
            }
            //フォルダを削除
            if (Input.GetMouseButtonDown(0) && on_sys_button == 13 && okini_path.Length > 0)
            {
                se.Kettei();
                // Deletes the selected panel's favourites file and rebuilds the list the same way.
                Delete();
                current.list = current.list_copy;
                current.all_mondai = current.all_mondai_copy;
                state = states.touroku;
            }

            //チェックファイルにファイルを入れる
            if (Input.GetMouseButtonDown(0) && on_sys_button == 9 && current.okini_pos >= 0)
            {
                se.Kettei();

                // okini_list aliases current.list, which after Syutoku holds the selected
                // favourites file's triples. Three entries are removed where the current sentence
                // is found, then the current problem's three entries are appended.
                okini_list = current.list;

                //お気に入りに同じ項目が無いか判定
                for (int i = 0; i < okini_list.Count; i++)
                {
                    if (okini_list[i] == cur_string[0])
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            okini_list.RemoveAt(i);
                        }
                    }
                }

                //追加する
                for (int j = 0; j < 3; j++)
                {
                    okini_list.Add(cur_string[j]);
                }
                //全部の問題を取得
                current.Okini_Save();
                // The quiz's own problems come back from list_copy only after Okini_Save, while
                // current.list still refers to the edited favourites list.
                okini_list = new List<string>();
                current.list = current.list_copy;
                current.all_mondai = current.all_mondai_copy;

                state = states.touroku_wait2;
            }
            //戻る
            if (Input.GetMouseButtonDown(0) && on_sys_button == 10)
            {
                se.Kettei();
                state = states.touroku_return;
            }
        }

        //お気に入りに登録しましたウインドウ
        if (state == states.touroku_wait2)
        {
            wait += Time.deltaTime;
            Oya(info_oya, null);
            // Sentences longer than 40 characters are cut to their first 40 and marked with '～' in
            // the confirmation.
            if (cur_string[0].Length > 40)
            {
                info.text = okini_path + " に\n" + cur_string[0].Substring(0, 40) + "～" + "\nを追加登録しました。";
            }
            else
            {
                info.text = okini_path + " に\n" + cur_string[0] + "\nを追加登録しました。";
            }
            // Needs both 0.2 seconds on screen and a new left click.
            if (Input.GetMouseButtonDown(0) && wait > 0.2f)
            {
                wait = 0;
                state = states.touroku_return;

            }
        }

        //お気に入りファイルから抜ける
        if (state == states.touroku_return)
        {
            // Restores the quiz list on every frame of this short state, whichever path led here.
            current.list = current.list_copy;
            current.all_mondai = current.all_mondai_copy;

            //少し待ってから次に遷移させる
            wait += Time.deltaTime;
            if (wait > 0.1f)
            {
                wait = 0;
                state = states.game_play;
            }
        }
        #endregion

        //問題集の選択
        if (state == states.file_chose)
        {
            // Shows the panel list together with the file screen.
            Oya(view_oya, file_oya);

            //もし問題集に修正があったら再更新
            if (settei.kousin == true)
            {
                // settei.kousin sends the flow back through the file state, which rebuilds the
                // panels from the folder matching the favourites setting. Otherwise file_kousin
                // only rereads the existing panels once and is then cleared.
                if (settei.okini == 0)
                {
                    cur_path = read_path[0];
                }
                else
                {
                    cur_path = read_path[1];
                }
                state = states.file;
            }
            else
            {
                if (file_kousin == true)
                {
                    Syutoku();
                    file_kousin = false;
                }
            }



            // all 0 plays every loaded problem. Otherwise the limit is read from four Kurai digits
            // as thousands, hundreds, tens and units, e.g. bangou 0, 1, 2, 5 gives 125.
            if (settei.all == 0)
            {
                current.max_mondai = current.all_mondai;
            }
            else
            {
                current.max_mondai = kurai_sc[0].GetComponent<Kurai>().bangou * 1000 + kurai_sc[1].GetComponent<Kurai>().bangou * 100 + kurai_sc[2].GetComponent<Kurai>().bangou * 10 + kurai_sc[3].GetComponent<Kurai>().bangou;
            }

            //1問以上の問題が割り当てられていたら遷移を有効にする
            bool a = false;
            // Start is allowed only with problems loaded and, in limited mode, a limit above zero.
            if (settei.all == 0 && current.all_mondai > 0)
            {
                a = true;
            }
            if (settei.all == 1 && current.max_mondai > 0 && current.all_mondai > 0)
            {
                a = true;
            }
            //ゲームスタート
            if (Input.GetMouseButtonDown(0) && on_sys_button == 5 && a == true)
            {
                se.Kettei();

                // Syutoku reruns at start so the list reflects the final toggle states. Shuffle
                // then reorders whole triples only.
                settei.Settei_save();
                Syutoku();

                if (settei.junban == 1)
                {
                    Shuffle();
                }

                state = states.mondai_create;
            }
            //全てのパネルをオンにする
            if (Input.GetMouseButtonDown(0) && on_sys_button == 3)
            {
                se.Kettei();

                for (int i = 0; i < panel.Length; i++)
                {
                    panel[i].GetComponent<Panel>().toggle.isOn = true;
                }
                Syutoku();
            }
            //全てのパネルのチェックを外す
            if (Input.GetMouseButtonDown(0) && on_sys_button == 4)
            {
                se.Kettei();

                for (int i = 0; i < panel.Length; i++)
                {
                    panel[i].GetComponent<Panel>().toggle.isOn = false;
                }
                Syutoku();
            }

            //各レート値を+にできる
            if (Input.GetMouseButtonDown(0) && on_kurai_button > -1)
            {
                // A left click adds one to the digit whose index on_kurai_button holds, and a
                // right click subtracts one.
                kurai_sc[on_kurai_button].GetComponent<Kurai>().bangou++;
            }
            //レート値を-にできる
            if (Input.GetMouseButtonDown(1) && on_kurai_button > -1)
            {
                kurai_sc[on_kurai_button].GetComponent<Kurai>().bangou--;
            }
        }

        if (state == states.mondai_create)
        {
            // A fresh placement stack for each problem, so undo can't reach the previous problem's
            // buttons.
            input = new List<int>();

            // Problem number n occupies list entries 3n, 3n+1 and 3n+2: sentence, hint line and
            // explanation.
            mondai = current.list[current.number * 3];
            mondai = mondai.TrimEnd('\r');
            // Only the explanation text before its first '.' is shown, as one bullet in hint1. For
            // question-book files, Syutoku stores the file name in this slot.
            string[] kaisetsu = current.list[current.number * 3 + 2].Split(new char[] { '.' }, System.StringSplitOptions.RemoveEmptyEntries);
            kaisetsu[0] = kaisetsu[0].Replace(" ", "\u00A0");
            hint1.text = "・" + kaisetsu[0];
            hint2.text = "";
            // Full-width '＃' counts as '#'. The first field becomes the nihongo text and each
            // later field a bullet line in hint2, e.g. 'A#B#C' shows A plus two bullets.
            string[] hint = current.list[current.number * 3 + 1].Replace("＃", "#").Split(new char[] { '#' }, System.StringSplitOptions.RemoveEmptyEntries);
            //途中で改行されないようにスペースをノーブレークスペースに置き換える
            for (int i = 0; i < hint.Length; i++)
            {
                hint[i] = hint[i].Replace(" ", "\u00A0");
            }
            if (hint.Length >= 2)
            {
                nihongo.text = hint[0];
                for (int i = 1; i < hint.Length; i++)
                {
                    hint2.text += "・" + hint[i] + "\n";
                }
            }
            else
            {
                nihongo.text = hint[0];
                hint2.text = "";
            }

            // The order matters. Punctuation must be half-width before Space pads it, and
            // parenthesis spaces must become '*' before Split cuts on spaces. Bracketed dummies
            // must be pulled out before Split, Set needs the part array built by Kotae, and Seisei
            // needs Set's flags.
            Hankaku();
            Space();
            Search();
            Search2();

            Split();

            Split2();
            Kotae();
            Set();
            Seisei();

            state = states.game_play;

            //今の問題を記録しておく
            cur_string = new string[3];
            for (int i = 0; i < 3; i++)
            {
                cur_string[i] = current.list[current.number * 3 + i];
            }
        }

        //ゲームプレイ中のUIを表示
        if (state == states.game_play)
        {
            bgm = true;
            michiko.sprite = chara[0];
            okini_mode = false;
            // play_mondai counts from 0, so the first problem shows as 1.
            mondai_sousu.text = "問題数 " + (current.play_mondai + 1) + " / " + current.max_mondai;
            seikaisu.text = "正解数 " + current.seikai + " / " + (current.play_mondai + 1);

            Oya(game_oya, null);

            Hyouji();

            // on_mouse holds the index of the word button under the pointer, or -1. A right click
            // undoes only when something has been placed.
            if (Input.GetMouseButtonDown(0) && on_mouse >= 0)
            {
                Left_push();
            }
            if (Input.GetMouseButtonDown(1) && input.Count > 0)
            {
                se.Cancel();
                Right_push();
            }

            Sys_button();
            // Check runs after the input in the same frame, so placing the last word is judged at
            // once.
            Check();

        }

        if (state == states.save_wait)
        {
            Oya(info_oya, null);
            info.text = "進行状況を保存しました。";
            wait += Time.deltaTime;

            // The message stays at least one second before a click returns to play.
            if (wait > 1f && Input.GetMouseButtonDown(0))
            {
                wait = 0;
                state = states.game_play;
            }
        }

        //クリック待機状態
        if (state == states.click_wait)
        {
            //マウスの右クリックで問題に戻る
            if (Input.GetMouseButtonDown(1) && input.Count > 0)
            {
                // Check hid every button when the answer was complete. Undo shows them again and
                // returns to game_play. kaitou_sumi stays 1, so completing the answer again is not
                // scored a second time.
                for (int i = 0; i < button.Length; i++)
                {
                    if (button[i] != null)
                    {
                        button[i].SetActive(true);
                    }
                }
                Right_push();
                state = states.game_play;
            }

            // Advancing ignores clicks on system buttons and hints. It destroys this problem's
            // buttons and applies the same wrap and end rules as continuing from the title.
            if (Input.GetMouseButtonDown(0) && on_sys_button <= 0 && on_hint < 0)
            {
                //次の問題
                kotae_on = false;

                for (int i = 0; i < button.Length; i++)
                {
                    Destroy(button[i]);
                }
                state = states.mondai_create;
                current.kaitou_sumi = 0;
                //次の問題へ
                current.number++;
                //プレイした問題数を一つ増やす
                current.play_mondai++;
                //全問正解になるまで繰り返す
                if (current.number > current.all_mondai - 1)
                {
                    current.number = 0;
                }
                if (current.play_mondai > current.max_mondai - 1)
                {
                    state = states.game_end;
                }
            }
            Sys_button();
        }

        //ゲーム終了時の結果表示
        if (state == states.game_end)
        {
            michiko.sprite = chara[0];
            Oya(result_oya, null);
            float a = current.seikai;
            float b = current.max_mondai;
            // Accuracy is floored to a whole percent of max_mondai. For example, 7 correct out of
            // 8 gives 87.5, floored to 87, which is rank A. Values 1 to 69 give C, and only 0
            // gives D.
            double c = Mathf.Floor((a / b) * 100);
            result.text = "結果発表" + "\n\n";
            result.text += "正解率 " + c + "%" + "\n\n";

            string rank = "";
            string hyouka = "";
            if (c == 100)
            {
                rank = "SSS";
                hyouka = "あなたの英語力は完璧です。";
            }
            if (c < 100 && c >= 95)
            {
                rank = "S";
                hyouka = "あなたは英語の上級者です。";
            }
            if (c < 95 && c >= 85)
            {
                rank = "A";
                hyouka = "あなたの英語は十分通じるレベルです。";
            }
            if (c < 85 && c >= 70)
            {
                rank = "B";
                hyouka = "あなたの英語力は中級者レベルです。";
            }
            if (c < 70 && c >= 1)
            {
                rank = "C";
                hyouka = "あなたの英語力は初心者レベルです。";
            }
            if (c < 1)
            {
                rank = "D";
                hyouka = "あなたの英語力は未熟です。";
            }

            result.text += "ランク　" + rank + "\n\n";
            result.text += "　" + hyouka + "\n\n";
            result.text += "　おつかれさまでした。" + "\n　またチャレンジしてね！";
            Sys_button();
        }
    }

    /// <summary>
    /// Parks all eight screen parents at y 250, then places ga1, and ga2 when given, at the origin.
    /// Calling it every frame keeps just those screens in view.
    /// </summary>
    void Oya(GameObject ga1, GameObject ga2)
    {
        title_oya.transform.position = new Vector3(0f, 250f, 0f);
        file_oya.transform.position = new Vector3(0f, 250f, 0f);
        game_oya.transform.position = new Vector3(0f, 250f, 0f);
        view_oya.transform.position = new Vector3(0f, 250f, 0f);
        okini_oya.transform.position = new Vector3(0f, 250f, 0f);
        info_oya.transform.position = new Vector3(0f, 250f, 0f);
        result_oya.transform.position = new Vector3(0f, 250f, 0f);
        hukidasi_oya.transform.position = new Vector3(0f, 250f, 0f);

        ga1.transform.position = new Vector3(0f, 0f, 0f);
        if (ga2 != null)
        {
            ga2.transform.position = new Vector3(0f, 0f, 0f);
        }
    }

    //システムボタン
    void Sys_button()
    {
        //ヒントを最後にクリックした場所を記憶する
        if (Input.GetMouseButtonDown(0))
        {
            // Every left click in the states that call this reaches settei.Hint_save, whether or
            // not it hit a system button.
            settei.Hint_save();
        }

        // Code 6 opens favourites registration from the favourites folder. Code 7 saves problems
        // and progress. Code 8 discards the buttons, zeroes the counters and restarts from
        // file_check.
        if (Input.GetMouseButtonDown(0) && on_sys_button == 6)
        {
            cur_path = read_path[1];
            state = states.touroku;
        }
        if (Input.GetMouseButtonDown(0) && on_sys_button == 7)
        {
            current.Mondai_Save();
            current.Current_Save();
            state = states.save_wait;
        }
        if (Input.GetMouseButtonDown(0) && on_sys_button == 8)
        {
            for (int i = 0; i < button.Length; i++)
            {
                Destroy(button[i]);
            }

            current.number = 0;
            current.all_mondai = 0;
            current.max_mondai = 0;
            current.play_mondai = 0;
            current.seikai = 0;
            current.kaitou_sumi = 0;

            state = states.file_check;
        }
    }

    public void Sinki_Save()
    {
        // With append false the file is created or emptied, so an existing favourites file of the
        // same name ends up empty. The file sits in the favourites folder beside the data folder.
        StreamWriter sw = new StreamWriter(Application.dataPath + "/../お気に入り/" + sinki_st + ".txt", false);

        sw.Flush();
        sw.Close();
    }

    void Delete()
    {
        // File.Delete doesn't throw when the file doesn't exist.
        File.Delete(Application.dataPath + "/../お気に入り/" + okini_path + ".txt");
    }

    void File_read()
    {
        // Old panels are destroyed before the array is replaced. Unity carries out Destroy at the
        // end of the frame.
        if (panel.Length != 0)
        {
            for (int i = 0; i < panel.Length; i++)
            {
                Destroy(panel[i]);

            }
        }

        // Every file in the folder, whatever its extension, gets a panel.
        string[] filePaths = Directory.GetFiles(Application.dataPath + "/.." + cur_path, "*", SearchOption.TopDirectoryOnly);
        panel_count = filePaths.Length;
        panel = new GameObject[panel_count];
        for (int i = 0; i < panel_count; i++)
        {
            panel[i] = Instantiate(panel_pre, new Vector3(0f, 0f, 0f), Quaternion.identity);
            panel[i].transform.SetParent(GameObject.Find("Content").transform);
            panel[i].GetComponent<Panel>().number = i;
            // The label is the file name up to its first '.', e.g. 'basic.v2.txt' shows 'basic'.
            string[] filename = Path.GetFileName(filePaths[i]).Split(new char[] { '.' }, System.StringSplitOptions.RemoveEmptyEntries);

            panel[i].transform.Find("Text").gameObject.GetComponent<Text>().text = filename[0];
        }

    }

    void Syutoku()
    {
        // current.list is rebuilt from scratch from every panel whose on flag is set. All panels
        // are still read so their count labels update.
        current.list = new List<string>();

        syutudai_list = new List<string>();
        for (int i = 0; i < panel.Length; i++)
        {
            syutudai_list.Add(panel[i].GetComponent<Panel>().text);
        }

        for (int i = 0; i < panel.Length; i++)
        {
            StreamReader sr = new StreamReader(Application.dataPath + "/.." + cur_path + "/" + syutudai_list[i] + ".txt");

            kotai_list = new List<string>();
            while (sr.EndOfStream == false)
            {

                // Removing "" right after each read drops blank lines, so entries keep their
                // sentence and hint order.
                kotai_list.Add(sr.ReadLine());
                kotai_list.Remove("");
            }
            if (kotai_list.Count > 0)
            {
                for (int j = 0; j < kotai_list.Count; j++)
                {
                    if (j % 2 == 0)
                    {
                        // A sentence line starting with a half- or full-width space removes itself
                        // and the line after it, skipping that pair.
                        if (kotai_list[j].Substring(0, 1) == " " || kotai_list[j].Substring(0, 1) == "　")
                        {
                            kotai_list.RemoveAt(j);
                            kotai_list.RemoveAt(j);
                        }
                    }
                }

                // Question-book files hold pairs and favourites files hold triples, so the count
                // divides by 2 or 3. In registration mode the second check overwrites the first.
                if (settei.okini == 0)
                {
                    panel[i].GetComponent<Panel>().mondai_count_text.text = ((kotai_list.Count / 2) + " 問");
                }
                if (settei.okini == 1 || okini_mode == true)
                {
                    panel[i].GetComponent<Panel>().mondai_count_text.text = ((kotai_list.Count / 3) + " 問");
                }
            }
            sr.Close();

            if (panel[i].GetComponent<Panel>().on == true)
            {
                for (int j = 0; j < kotai_list.Count; j++)
                {
                    current.list.Add(kotai_list[j]);

                    //ファイルを開いている時
                    if (settei.okini == 0 && okini_mode == false)
                    {
                        // After each pair's second line, the file name is added as the third
                        // entry. For example, lines A, a, B, b in file x become A, a, x, B, b, x,
                        // which is two problems.
                        if (j % 2 == 1)
                        {
                            current.list.Add(syutudai_list[i]);
                        }
                    }
                }
            }
        }

        // Integer division drops any incomplete trailing triple.
        current.all_mondai = current.list.Count / 3;
        mondai_sousu.text = "問題数 " + current.all_mondai;
    }

    //問題の順番をシャッフル
    void Shuffle()
    {
        // Moves a random whole problem to the end all_mondai times 10, e.g. 30 moves for 3
        // problems. Copying the three entries before removing them at a*3 keeps every triple
        // together.
        for (int i = 0; i < current.all_mondai * 10; i++)
        {
            //無作為に選ばれる1～総数までの数を問題番号に設定
            int a = Random.Range(0, current.all_mondai);

            string[] b = new string[3];
            for (int j = 0; j < 3; j++)
            {
                b[j] = current.list[a * 3 + j];
            }

            for (int j = 0; j < 3; j++)
            {
                current.list.RemoveAt(a * 3);
            }

            for (int j = 0; j < 3; j++)
            {
                current.list.Add(b[j]);
            }
        }
    }

    void Check()
    {
        // Counts characters other than '_'. When that count equals the length, no '___' blank
        // remains and the answer is complete. Split2 turns underscores inside words into spaces,
        // so only blanks contain '_'.
        int a = 0;
        for (int i = 0; i < player.text.Length; i++)
        {
            if (player.text.Substring(i, 1) != "_")
            {
                a++;
            }
        }
        if (a == player.text.Length)
        {
            for (int i = 0; i < button.Length; i++)
            {
                if (button[i] != null)
                {
                    button[i].SetActive(false);
                }
            }
            // kaitou_sumi makes the answer get judged once, even though Check runs every frame in
            // game_play. The comparison is exact, including the trailing space that Kotae and
            // Hyouji both add after each token.
            if (current.kaitou_sumi == 0)
            {
                current.kaitou_sumi = 1;
                if (mondai == player.text)
                {
                    hukidasi_oya.transform.position = new Vector3(0f, 0f, 0f);
                    hukidasi.text = "正解";
                    se.Seikai();
                    michiko.sprite = chara[2];
                    current.seikai++;
                }
                else
                {

                    se.Huseikai();
                    hukidasi_oya.transform.position = new Vector3(0f, 0f, 0f);
                    hukidasi.text = "不正解";
                    michiko.sprite = chara[1];
                    // A wrong answer shows the kotae text, which Update enables from kotae_on.
                    kotae_on = true;
                }
                int c = current.play_mondai + 1;
                seikaisu.text = "正解数 " + current.seikai + " / " + c;
            }
            state = states.click_wait;
        }
    }

    void Left_push()
    {
        se.Kettei();
        // The chosen button moves to a fixed position. Its text, received through get_text, fills
        // the leftmost blank slot, which is then marked 2.
        button[on_mouse].transform.position = new Vector3(-4, 262f, 0f);
        for (int i = 0; i < part_count; i++)
        {
            if (set[i] == 0)
            {
                pos = i;
                break;
            }
        }
        input.Add(on_mouse);
        part[pos] = get_text;
        set[pos] = 2;

        settei.Hint_save();
    }

    void Right_push()
    {
        // Returns the most recently placed button to the position stored on its Tango_Button and
        // clears the rightmost slot marked 2. Left_push always fills the leftmost blank, so that
        // slot is the one filled last.
        int a = input.Count - 1;
        button[input[a]].transform.position = button[input[a]].GetComponent<Tango_Button>().pos;
        input.RemoveAt(a);
        for (int i = part_count - 1; i >= 0; i--)
        {
            if (set[i] == 2)
            {
                pos = i;
                break;
            }

        }
        set[pos] = 0;
    }

    //固定の字を半角に変換する
    void Hankaku()
    {
        // Full-width symbols become half-width, so the later steps, which look for '(', '[', '_',
        // '?' and '!', also handle sentences typed with full-width characters.
        mondai = mondai.Replace("　", " ");
        mondai = mondai.Replace("（", "(");
        mondai = mondai.Replace("）", ")");
        mondai = mondai.Replace("「", "[");
        mondai = mondai.Replace("」", "]");
        mondai = mondai.Replace("？", "?");
        mondai = mondai.Replace("＿", "_");
        mondai = mondai.Replace("！", "!");
    }

    //特定の文字の前後にスペースを足す
    void Space()
    {
        mondai = mondai.Replace(".", " . ");
        mondai = mondai.Replace(",", " , ");
        mondai = mondai.Replace("?", " ? ");
        mondai = mondai.Replace("!", " ! ");
    }

    //カッコ内の単語の間にある半角スペースを*に置き換える
    void Search()
    {
        // Turns each space inside parentheses into '*' so a bracketed phrase stays one token, e.g.
        // 'I (have been) here' becomes 'I (have*been) here'.
        mondai_char = mondai.ToCharArray();
        int max = mondai_char.Length;

        for (int i = 0; i < max; i++)
        {
            if (mondai_char[i] == '(')
            {
                kakko_on = true;
            }
            if (mondai_char[i] == ')')
            {
                kakko_on = false;
            }
            if (kakko_on == true && mondai_char[i] == ' ')
            {
                mondai_char[i] = '*';
            }
        }
        mondai = new string(mondai_char);
    }

    //問題文を出題用ダミー単語と問題に分割する
    void Search2()
    {
        // Characters between '[' and ']' go to the dummy string, with '[' itself turned into a
        // space separator. They are left out of mondai, along with ']'. For example, 'I like [dog
        // cat] apples' gives dummy ' dog cat' and mondai 'I like  apples'.
        dummy = "";
        mondai_list = new List<string>();
        for (int i = 0; i < mondai.Length; i++)
        {
            if (mondai.Substring(i, 1) == "[")
            {
                kagi_on = true;
            }
            if (mondai.Substring(i, 1) == "]")
            {
                kagi_on = false;
            }

            if (kagi_on == true && mondai.Substring(i, 1) != "[")
            {
                dummy += mondai.Substring(i, 1);
            }

            if (kagi_on == true && mondai.Substring(i, 1) == "[")
            {
                dummy += " ";
            }

            if (kagi_on == false && mondai.Substring(i, 1) != "]")
            {
                mondai_list.Add(mondai.Substring(i, 1));
            }
        }
        mondai = "";

        for (int i = 0; i < mondai_list.Count; i++)
        {
            mondai += mondai_list[i];
        }

    }

    //問題の単語を分割
    void Split()
    {
        // Real words and dummies are split separately. set covers both, real words first, and
        // every entry starts at 0, meaning blank.
        tango = mondai.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
        part_count = tango.Length;

        dummy_part = dummy.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
        dummy_count = dummy_part.Length;

        set = new int[part_count + dummy_count];

        for (int i = 0; i < part_count + dummy_count; i++)
        {
            set[i] = 0;
        }
    }

    //カッコと_を取り除く
    void Split2()
    {
        for (int i = 0; i < part_count; i++)
        {
            // A parenthesised token is shown as given. Its '*' separators turn back into spaces
            // and set 1 fixes it, e.g. '(have*been)' becomes 'have been'.
            if (tango[i].Substring(0, 1) == "(")
            {
                tango[i] = tango[i].Replace("(", "*");
                tango[i] = tango[i].Replace(")", "*");
                string[] unite = tango[i].Split(new char[] { '*' }, System.StringSplitOptions.RemoveEmptyEntries);
                tango[i] = string.Join(" ", unite);
                set[i] = 1;

            }
            int max2 = tango[i].Length;
            for (int j = 0; j < max2; j++)
            {
                // '_' joins words that must move as one button, e.g. 'New_York' becomes the single
                // token 'New York'.
                if (tango[i].Substring(j, 1) == "_")
                {
                    tango[i] = tango[i].Replace("_", " ");
                }
            }
        }
        for (int i = 0; i < dummy_count; i++)
        {
            int max3 = dummy_part[i].Length;
            for (int j = 0; j < max3; j++)
            {
                if (dummy_part[i].Substring(j, 1) == "_")
                {
                    dummy_part[i] = dummy_part[i].Replace("_", " ");
                }
            }
        }


    }
    //答えを表示
    void Kotae()
    {

        // Rebuilds mondai as the correct answer, each real token followed by a space. This is the
        // same form in which Hyouji builds player.text, so Check can compare them directly.
        mondai = "";
        for (int i = 0; i < part_count; i++)
        {
            if (set[i] >= 0)
            {
                mondai += tango[i];
                mondai += " ";
            }
        }

        //全ての問題の数を記録しておく
        all_count = part_count + dummy_count;
        // part holds the real tokens at 0 to part_count - 1 and the dummies after them. Left_push
        // overwrites entries with the placed words.
        part = new string[all_count];
        for (int i = 0; i < part_count; i++)
        {
            part[i] = tango[i];
        }
        for (int i = 0; i < dummy_count; i++)
        {
            part[i + part_count] = dummy_part[i];
        }
    }

    void Set()
    {
        // Punctuation tokens are fixed (set 1), so they show in place and get no button.
        for (int i = 0; i < all_count; i++)
        {
            if (part[i] == ".")
            {
                set[i] = 1;
            }
            if (part[i] == "?")
            {
                set[i] = 1;
            }
            if (part[i] == ",")
            {
                set[i] = 1;
            }
            if (part[i] == "!")
            {
                set[i] = 1;
            }
            if (part[i].Substring(0, 1) == "(")
            {
                set[i] = 1;
            }

        }
    }

    void Hyouji()
    {
        // Only the first part_count slots form the sentence. Fixed and filled slots show their
        // word, and blanks show '___'.
        kotae.text = mondai;
        player.text = "";
        for (int i = 0; i < part_count; i++)
        {

            if (set[i] >= 1)
            {
                player.text += part[i];
                player.text += " ";
            }
            else if (set[i] == 0)
            {
                player.text += "___";
                player.text += " ";
            }

        }
    }

    //ボタンを作成
    void Seisei()
    {
        // Only slots with set 0 or less get a button, so blank real words and dummies do. Each
        // button starts at game_oya's position and is offset from there below.
        button = new GameObject[all_count];
        button_count = 0;
        for (int i = 0; i < all_count; i++)
        {
            if (set[i] <= 0)
            {
                button[i] = Instantiate(button_pre, new Vector3(0f, 0f, 0f), Quaternion.identity);
                button[i].GetComponent<Tango_Button>().number = i;
                button[i].transform.SetParent(game_oya.transform);
                button[i].transform.Find("Text").gameObject.GetComponent<Text>().text = part[i];
                button[i].transform.position = game_oya.transform.position;
                button_count++;
            }
        }

        // Moves a random index to the end all_count times. This gives a shuffled placement order
        // without changing which buttons exist.
        List<int> s = new List<int>();
        for (int i = 0; i < all_count; i++)
        {
            s.Add(i);
        }

        for (int i = 0; i < all_count; i++)
        {
            int k = Random.Range(0, all_count);
            s.Add(s[k]);
            s.RemoveAt(k);
        }

        // retsu picks the layout from the button count: 1 to 5 buttons give 0, 6 to 10 give 1, and
        // 11 or more give 2 and up.
        retsu = (button_count - 1) / 5;
        // The starting x is -50 per retsu. Rows start 34 units below game_oya, and each row sits
        // 15 units below the previous one.
        int b = 0 - 50 * retsu;
        int c = -34;


        // A single column at x 0.
        if (retsu == 0)
        {
            for (int i = 0; i < all_count; i++)
            {
                if (button[s[i]])
                {
                    button[s[i]].transform.position += new Vector3(b, c, 0f);
                    c -= 15;
                }
            }
        }
        // Two columns at x -50 and 50.
        if (retsu == 1)
        {
            for (int i = 0; i < all_count; i++)
            {
                if (button[s[i]])
                {
                    button[s[i]].transform.position += new Vector3(b, c, 0f);
                    b += 100;
                    if (b >= 150)
                    {
                        b = -50;
                        c -= 15;
                    }
                }
            }
        }
        // With retsu 2 the columns sit at -100, 0 and 100. With a larger retsu the first row
        // starts further left and holds more buttons, and later rows restart at -100.
        if (retsu >= 2)
        {
            for (int i = 0; i < all_count; i++)
            {
                if (button[s[i]])
                {
                    button[s[i]].transform.position += new Vector3(b, c, 0f);
                    b += 100;
                    if (b >= 200)
                    {
                        b = -100;
                        c -= 15;
                    }
                }
            }
        }
    }
}
