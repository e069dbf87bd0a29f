/*
 * Each frame, shows this object's Text in opaque white while the toggle is on, and makes it fully
 * transparent otherwise.
 */
using UnityEngine;
using UnityEngine.UI;         //UIに対して操作する用
using UnityEngine.EventSystems;

public class Hint : MonoBehaviour {
    public Toggle toggle;

    void Start () {
		
	}
	
	void Update () {
        if (toggle.isOn) {
            GetComponent<Text>().color = new Color(1, 1, 1, 1);
            return;
                }
        GetComponent<Text>().color = new Color(0, 0, 0, 0);

    }
}
