/*
 * Reads saved settings from text files into public fields and mirrors them onto paired UI toggles,
 * then every frame copies the toggles and the slider back into the same fields. Settei_save and
 * Hint_save write those fields back one value per line, in the order Settei_load and Hint_load
 * read them. Start has to fetch the four Kurai components before calling Settei_load, because
 * loading writes into each one's bangou. kousin is true only during the Update in which okini
 * changed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settei : MonoBehaviour {

    public int junban;
    public int all;

    public string sitei_count;
    public bool hint1;
    public bool hint2;
    public Slider slider;
    public int okini;
    public int okini_zenkai;
    public bool kousin;

    public float bgm_vol = 1f;

    public Toggle[] toggle;
    public GameObject[] kurai_obj;
    public Kurai[] kurai_sc;//4 指定した難易度の判定

    public int file_count;

    void Start()
    {
        // The array is rebuilt from kurai_obj, so kurai_obj needs at least four entries.
        kurai_sc = new Kurai[4];

        for (int i = 0; i < 4; i++)
        {
            kurai_sc[i] = kurai_obj[i].GetComponent<Kurai>();
        }

        Settei_load();

        //設定の読み込みに応じて、設定画面のボタンの真偽も調整
        if (junban == 0)
        {
            toggle[2].isOn = true;
            toggle[3].isOn = false;
        }
        if (junban == 1)
        {
            toggle[2].isOn = false;
            toggle[3].isOn = true;
        }

        // A loaded value other than 0 or 1 leaves both toggles of that pair as they were set in
        // the scene.
        if (all == 0)
        {
            toggle[4].isOn = true;
            toggle[5].isOn = false;
        }
        if (all == 1)
        {
            toggle[4].isOn = false;
            toggle[5].isOn = true;
        }

        if (okini == 0)
        {
            toggle[6].isOn = true;
            toggle[7].isOn = false;
        }
        if (okini == 1)
        {
            toggle[6].isOn = false;
            toggle[7].isOn = true;
        }
    }

    void Update()
    {
        bgm_vol = slider.value;

        if (!toggle[0].isOn)
        {
            hint1 = false;
        }
        if (toggle[0].isOn)//ヒント１
        {
            hint1 = true;
        }

        if (!toggle[1].isOn)
        {
            hint2 = false;
        }
        if (toggle[1].isOn)//ヒント2
        {
            hint2 = true;
        }

        // If both toggles of a pair are on, the later check wins, so junban becomes 1; if neither
        // is on, the field keeps its last value.
        if (toggle[2].isOn)//順番に
        {
            junban = 0;
        }
        if (toggle[3].isOn)//ランダムに
        {
            junban = 1;
        }

        if (toggle[4].isOn)//指定難易度
        {
            all = 0;
        }
        if (toggle[5].isOn)//全問
        {
            all = 1;
        }

        // kousin is cleared every frame, so an okini change from 0 to 1 makes it true for one
        // Update, and false again on the next.
        kousin = false;
        if (toggle[6].isOn)
        {
            okini = 0;
        }
        if (toggle[7].isOn)
        {
            okini = 1;
        }

        if (okini_zenkai != okini)
        {
            kousin = true;
        }
        okini_zenkai = okini;
    }

    void Settei_load()
    {
        // setting.txt lives in a Setting folder beside the data folder and holds junban, all and a
        // four-digit string, in that order.
        System.IO.StreamReader sr = new System.IO.StreamReader(Application.dataPath + "/../Setting/setting.txt");
        junban = int.Parse(sr.ReadLine());
        all = int.Parse(sr.ReadLine());
        sitei_count = sr.ReadLine();

        for (int i = 0; i < 4; i++)
        {
            // Each character is one Kurai's bangou, so "2013" gives 2, 0, 1, 3; a shorter line or
            // a non-digit makes this throw.
            kurai_sc[i].bangou = int.Parse(sitei_count.Substring(i, 1));
        }

        // Counts only the top-level files in the 問題集 folder.
        string[] filePaths = System.IO.Directory.GetFiles(Application.dataPath + "/../問題集", "*", System.IO.SearchOption.TopDirectoryOnly);
        sr.Close();
        file_count = filePaths.Length;
    }

    public void Settei_save()
    {
        System.IO.StreamWriter sw = new System.IO.StreamWriter(Application.dataPath + "/../Setting/setting.txt", false);
        sw.WriteLine(junban.ToString());
        sw.WriteLine(all.ToString());
        sitei_count = "";
        for (int i = 0; i < 4; i++)
        {
            // Concatenating keeps the four-character form Settei_load reads only while every
            // bangou is a single digit.
            sitei_count = sitei_count + kurai_sc[i].bangou;
        }
        sw.WriteLine(sitei_count);

        sw.Flush();
        sw.Close();
    }

    public void Hint_load()
    {
        System.IO.StreamReader sr = new System.IO.StreamReader(Application.dataPath + "/../Setting/tips.txt");
        hint1 = System.Convert.ToBoolean(sr.ReadLine());
        hint2 = System.Convert.ToBoolean(sr.ReadLine());
        bgm_vol = float.Parse(sr.ReadLine());

        // bgm_vol is not pushed to the slider, so the next Update replaces it with slider.value.
        toggle[0].isOn = hint1;
        toggle[1].isOn = hint2;
        sr.Close();
    }

    public void Hint_save()
    {
        System.IO.StreamWriter sw = new System.IO.StreamWriter(Application.dataPath + "/../Setting/tips.txt", false);
        sw.WriteLine(hint1.ToString());
        sw.WriteLine(hint2.ToString());
        sw.WriteLine(bgm_vol.ToString());

        sw.Flush();
        sw.Close();
    }
}
