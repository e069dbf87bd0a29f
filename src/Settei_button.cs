using UnityEngine;
using UnityEngine.UI;         //UIに対して操作する用
using UnityEngine.EventSystems;

public class Settei_button : MonoBehaviour {
    public int number;      //何個目か
    public bool on;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnMouseEnter()
    {
        Main.on_settei_button = number;
    }

    void OnMouseExit()
    {
        Main.on_settei_button = -1;
    }
}
