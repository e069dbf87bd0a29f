/*
 * Writes this button's number to Main.on_sys_button while the pointer is over it, and -1 when it
 * leaves.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sys_Button : MonoBehaviour {

    public int number;
    public bool on;

    void Start()
    {
        
    }
    
    void Update()
    {
        
    }

    void OnMouseEnter()
    {
        Main.on_sys_button = number;
    }

    void OnMouseExit()
    {
        Main.on_sys_button = -1;
    }
}
