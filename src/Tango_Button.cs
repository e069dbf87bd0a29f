/*
 * Shares the hovered word button's number and label through Main's static fields, and clears them
 * to -1 and empty text when the pointer leaves.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tango_Button : MonoBehaviour {

    public int number;
    public Text text;
    public Vector3 pos;

    void Start()
    {
        // Needs a child object named Text that has a Text component.
        text = transform.Find("Text").gameObject.GetComponent<Text>();
        pos = transform.position;
    }
    
    void Update()
    {
        
    }

    void OnMouseEnter()
    {
        Main.on_mouse =  number;
        Main.get_text = text.text;
    }

    void OnMouseExit()
    {
        Main.on_mouse = -1;
        Main.get_text = "";
    }
}
