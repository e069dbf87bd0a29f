// Unity エンジンの代役(stand-in)。本物のエンジンではない。
// エンジンがスクリプトを動かす部分(フレーム、マウス、Invoke、破棄)。ホスト(play/)が呼ぶもので、スクリプトの API ではない。
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroy = new List<Object>();
        internal static List<(MonoBehaviour b, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        //鳴らした音(クリップ名と音量)
        public static List<string> played = new List<string>();
        static GameObject mouse;

        //プログラムを新しく起動したときの状態に戻す
        public static void Reset(int seed)
        {
            objects.Clear(); destroy.Clear(); invokes.Clear(); played.Clear();
            mouse = null;
            Time.time = 0;
            Input.down = new bool[2];
            Random.rng = new System.Random(seed);
        }

        //シーンの全オブジェクトを階層順に
        public static IEnumerable<GameObject> Scene()
        {
            return objects.Where(g => g.transform.parent == null).SelectMany(Walk).ToList();
        }

        //プレハブはシーンの外に置く
        public static void Prefab(GameObject g)
        {
            foreach (var o in Walk(g)) objects.Remove(o);
        }

        static IEnumerable<GameObject> Walk(GameObject g) => new[] { g }.Concat(g.transform.children.SelectMany(c => Walk(c.gameObject)));

        //マウスを g の上に移す(null なら何もない所)
        public static void MouseTo(GameObject g)
        {
            if (mouse == g) return;
            // These reach any object the host points at, with no collider needed, unlike Unity's
            // OnMouseEnter and OnMouseExit.
            if (mouse != null) Send(mouse.components, "OnMouseExit");
            mouse = g;
            if (g != null) Send(g.components, "OnMouseEnter");
        }

        public static void Press(int button) => Input.down[button] = true;

        public static void Frame()
        {
            // Only Start and Update are sent here; Awake, OnEnable and LateUpdate, which Unity
            // also calls on scripts, are never sent.
            var all = Scene().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in all.Where(b => !b.started && b.enabled))
            {
                Defaults(b);
                b.started = true;
                Send(new[] { b }, "Start");
            }
            foreach (var b in all.Where(b => b.started && b.enabled && b.gameObject.activeInHierarchy))
                Send(new[] { b }, "Update");
            foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(i);
                Send(new[] { i.b }, i.method);
            }
            // Only destroyed GameObjects are removed. Destroy on a component is dropped here,
            // whereas Unity removes that component.
            foreach (var g in destroy.OfType<GameObject>()) Remove(g);
            destroy.Clear();
            Time.time += Time.deltaTime;
            Input.down = new bool[2];
        }

        static void Remove(GameObject g)
        {
            foreach (var c in g.transform.children.ToList()) Remove(c.gameObject);
            g.transform.SetParent(null);
            objects.Remove(g);
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
        }

        //インスペクタの既定値: null の文字列は ""、配列とリストは空
        static void Defaults(MonoBehaviour b)
        {
            foreach (var f in b.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.GetValue(b) == null)
                {
                    if (f.FieldType == typeof(string)) f.SetValue(b, "");
                    else if (f.FieldType.IsArray) f.SetValue(b, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (typeof(IList).IsAssignableFrom(f.FieldType)) f.SetValue(b, Activator.CreateInstance(f.FieldType));
                }
        }

        //名前でメソッドを呼ぶ(private も)。例外は Unity と同じくログに出して続ける
        static void Send(IEnumerable<Component> to, string method)
        {
            foreach (var c in to)
                try { c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(c, null); }
                catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }
    }
}
