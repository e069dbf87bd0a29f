/*
 * Each Game copies the build output's data folder into a new temp directory and lets an optional
 * callback edit that copy. It then puts Main's public statics back to their first values and
 * starts a Host there. Do sends commands and keeps the last screen, and Read returns a file the
 * game wrote.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

//ゲームのデータを一時フォルダに写し、ホストと同じシーンで起動する
public class Game
{
    public readonly string dir = Directory.CreateTempSubdirectory().FullName;
    public string screen;
    readonly Host host;
    //起動したばかりのプログラムの Main の static の値
    static readonly FieldInfo[] statics = typeof(Main).GetFields(BindingFlags.Static | BindingFlags.Public);
    /// <summary>
    /// Read once, before any Host exists; objects are kept by reference, so only reassignment of a
    /// field is undone.
    /// </summary>
    static readonly object[] fresh = statics.Select(f => f.GetValue(null)).ToArray();

    public Game(Action<string> setup = null)
    {
        var data = Path.Combine(AppContext.BaseDirectory, "data");
        foreach (var f in Directory.GetFiles(data, "*", SearchOption.AllDirectories))
        {
            var to = Path.Combine(dir, Path.GetRelativePath(data, f));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(f, to);
        }
        // Runs after the copy so it can overwrite data files, and before the host starts reading
        // them.
        setup?.Invoke(dir);
        //起動したばかりのプログラムと同じ static の状態にする
        Engine.Reset(1);
        for (int i = 0; i < statics.Length; i++) statics[i].SetValue(null, fresh[i]);
        host = new Host(dir);
        screen = host.Screen();
    }

    //コマンドを順に打ち、最後の画面を返す
    public string Do(params string[] commands)
    {
        foreach (var c in commands) screen = host.Command(c);
        return screen;
    }

    public string Read(string path) => File.ReadAllText(Path.Combine(dir, path));
}
