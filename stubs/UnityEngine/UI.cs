// Unity エンジンの代役(stand-in)。本物のエンジンではない。
// スクリプトが使う UI 部品だけ。
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = new Color(1, 1, 1);
    }

    public class Image : Behaviour
    {
        public Color color { get; set; } = new Color(1, 1, 1);
    }

    public class ToggleGroup : Behaviour
    {
        internal List<Toggle> toggles = new List<Toggle>();
    }

    public class Toggle : Behaviour
    {
        bool on;
        ToggleGroup g;

        //グループの一つをオンにすると、ほかはオフになる
        public bool isOn
        {
            get => on;
            set
            {
                // Assigning isOn calls no onValueChanged listeners, unlike Unity's Toggle.
                on = value;
                if (value && g != null) g.toggles.ForEach(t => { if (t != this) t.on = false; });
            }
        }

        public ToggleGroup group
        {
            get => g;
            set { g = value; g?.toggles.Add(this); }
        }
    }

    public class Slider : Behaviour
    {
        public float value { get; set; }
    }

    public class InputField : Behaviour
    {
        public Text textComponent { get; set; }

        //入力した文字は textComponent にも出る
        public string text
        {
            // With no textComponent this throws; Unity's InputField keeps its own text.
            get => textComponent.text;
            set => textComponent.text = value;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}

namespace UnityEngine.SceneManagement
{
    public class SceneManager { }
}
