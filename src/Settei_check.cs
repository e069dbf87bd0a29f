using UnityEngine;
using UnityEngine.UI;         //UIに対して操作する用

public class Settei_check : MonoBehaviour {
    public GameObject oya;
    Settei_button oya_sc;
    Image image;
    // Use this for initialization
    void Start () {
        oya_sc = oya.GetComponent<Settei_button>();
        image = GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
        if (oya_sc.on) { image.enabled = true; }
        if (!oya_sc.on) { image.enabled = false; }
	}
}
