using UnityEngine;
using UnityEngine.UI;         //UIに対して操作する用
using UnityEngine.EventSystems;


public class Kurai : MonoBehaviour {
    public int number;      //何桁目か
    public int bangou;      //何番目のkuraiか
    private Text text;

    // Use this for initialization
    void Start () {
        text = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
        if (bangou <= -1) { bangou = 9; }
        if (bangou >= 10) { bangou = 0; }
        text.text = bangou.ToString();
	}

    void OnMouseEnter()
    {
        Main.on_kurai_button = number;
    }

    void OnMouseExit()
    {
        Main.on_kurai_button = -1;
    }
}
