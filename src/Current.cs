/*
 * Holds quiz progress counters and the question list, and saves them as text files in the folder
 * above Application.dataPath. Syokika zeroes the counters. Current_Save writes seven counters, one
 * per line, to Setting/current.txt, and Current_load reads them back in the same order.
 * Mondai_Save writes list to Setting/list.txt, and Okini_Save writes Main's okini_list to a file
 * under お気に入り named by main.okini_path. main is only set in Start, so Okini_Save needs Start to
 * have run first.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.UI;         //UIに対して操作する用
using UnityEngine.EventSystems;

public class Current : MonoBehaviour {
    Main main;
    public List<string> list;
    public int number;          //現在問題数
    public int all_mondai;      //回答エントリー数
    public int max_mondai;      //現在使ってる問題数
    public int play_mondai;     //回答に使ってる問題数
    public int seikai;          //正解数
    public int kaitou_sumi;     //回答済み
    public int okini_pos = -1;      //お気に入りページに飛んだ時の場所
    public Slider slider;
    public List<string> list_copy;
    public int all_mondai_copy;
    // Use this for initialization
    void Start() {
        main = GetComponent<Main>();
        //ここではMondai_Saveを使わないこと(Mainが使う)
    }

    // Update is called once per frame
    void Update() {

    }

    public void Syokika()
    {                                     //現在の　問題ファイルを読み込んでからの処理
        //各数字を0に戻す
        number = 0;
        all_mondai = 0;
        max_mondai = 0;         //各初期化処理
        play_mondai = 0;
        seikai = 0;
        kaitou_sumi = 0;
        // okini_pos resets to -1 rather than 0, matching its initializer, so no favourites
        // position is recorded.
        okini_pos = -1;
    }

    public void Okini_Save()
    {                           //お気に入りのリストをtxtに記入
        // false overwrites the whole file, so the text always holds exactly the current okini_list
        // entries.
        StreamWriter sw = new StreamWriter(Application.dataPath + "/../"+"お気に入り/"+main.okini_path+".txt", false);
        for (int i = 0; i < main.okini_list.Count; i++)
        {
            sw.WriteLine(main.okini_list[i]);       //Writeだと改行しない
        }
        sw.Flush();//バッファに残留するデータを書き出す
        sw.Close();
    }

    public void Mondai_Save()
    {                           //問題リスト更新情報をtxtに記入
        StreamWriter sw = new StreamWriter(Application.dataPath + "/../" + "Setting/" + "list.txt", false);
        for (int i = 0; i < list.Count; i++)
        {
            sw.WriteLine(list[i]);       //Writeだと改行しない
        }
        sw.Flush();//バッファに残留するデータを書き出す
        sw.Close();
    }

    public void Current_Save()
    {
        StreamWriter sw = new StreamWriter(Application.dataPath + "/../" + "Setting/" + "current.txt", false);
        // These seven writes must stay in the same order as the reads in Current_load, because
        // each value is identified only by its line.
        sw.WriteLine(number);
        sw.WriteLine(all_mondai);
        sw.WriteLine(max_mondai);
        sw.WriteLine(play_mondai);
        sw.WriteLine(seikai);
        sw.WriteLine(kaitou_sumi);
        sw.WriteLine(okini_pos);

        sw.Flush();//バッファに残留するデータを書き出す
        sw.Close();
    }

    public void Current_load()
    {//各情報をcurrentから読み込む
        StreamReader sr = new StreamReader(Application.dataPath + "/../" + "Setting/" + "current.txt");

        // If a line is missing, ReadLine returns null and int.Parse throws, so a shorter file
        // stops the load partway with some counters already replaced.
        number = int.Parse(sr.ReadLine());
        all_mondai = int.Parse(sr.ReadLine());
        max_mondai = int.Parse(sr.ReadLine());
        play_mondai = int.Parse(sr.ReadLine());
        seikai = int.Parse(sr.ReadLine());
        kaitou_sumi = int.Parse(sr.ReadLine());
        okini_pos = int.Parse(sr.ReadLine());

        sr.Close();
        //list使わんから
    }

}
