// Unity エンジンの代役(stand-in)。本物のエンジンではない。
// スクリプトが使う Object / GameObject / Component / Transform だけを、呼び出し側から書いたもの。
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        //Unity と同じく、破棄したものは null と等しく、偽になる
        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;

        public static void Destroy(Object obj)
        {
            if (obj != null) Engine.destroy.Add(obj);
        }

        //階層ごと複製し、元の中を指していた参照は複製を指すようにする
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            // The original must be a GameObject. A component fails this cast, while Unity copies
            // that component's GameObject and returns the copied component.
            Clone((GameObject)(Object)original, map);
            foreach (var o in map.Values)
            {
                for (var t = o.GetType(); t != null; t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(o) is Object v && map.TryGetValue(v, out var c)) f.SetValue(o, c);
                if (o is GameObject g) g.components = g.components.Select(c => (Component)map[c]).ToList();
                if (o is Transform tr) tr.children = tr.children.Select(c => (Transform)map[c]).ToList();
                if (o is MonoBehaviour m) m.started = false;
            }
            var copy = (GameObject)map[original];
            copy.name = original.name + "(Clone)";
            copy.transform.parentT = null;
            copy.transform.localPosition = position;
            return (T)(Object)copy;
        }

        static void Clone(GameObject g, Dictionary<Object, Object> map)
        {
            map[g] = (Object)g.MemberwiseClone();
            Engine.objects.Add((GameObject)map[g]);
            foreach (var c in g.components) map[c] = (Object)c.MemberwiseClone();
            foreach (var c in g.transform.children) Clone(c.gameObject, map);
        }

        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// This only flips the flag; Unity also sends OnEnable or OnDisable to scripts when
        /// activity changes.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public static GameObject Find(string name) => Engine.Scene().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;

        public Transform parent => parentT;

        //位置はワールド座標(親の位置 + ローカル)
        public Vector3 position
        {
            // Parent rotation and scale play no part here; Unity's world position applies them
            // too.
            get => parentT == null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT == null ? value : value - parentT.position;
        }

        //ワールド座標を保ったまま親を変える
        public void SetParent(Transform p)
        {
            var w = position;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            position = w;
        }

        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }
}
