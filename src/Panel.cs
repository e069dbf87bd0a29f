/*
 * Each frame, copies the toggle state into on and sets Main.file_kousin when on differs from last
 * frame's value. on_zenkai starts false, so a toggle that is already on also sets the flag on the
 * first frame.
 */
using UnityEngine;
using UnityEngine.UI;         //UIに対して操作する用

public class Panel : MonoBehaviour {
    public int number; //問題番号
    public bool on;
    bool on_zenkai;
    public GameObject text_obj;
    public string text;
    public GameObject mondai_count_obj;
    public Text mondai_count_text;

    public Toggle toggle;

    // Use this for initialization
    void Start()
    {
        text = text_obj.GetComponent<Text>().text;
        mondai_count_text = mondai_count_obj.GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        if (toggle.isOn) { on = true; }
        if (!toggle.isOn) { on = false; }

        if (on != on_zenkai)
        {
            Main.file_kousin = true;
        }

        on_zenkai = on;
    }
}
