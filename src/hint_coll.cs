using UnityEngine;
using UnityEngine.UI;         //UIに対して操作する用
using UnityEngine.EventSystems;


public class hint_coll : MonoBehaviour {
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseEnter()
    {
        Main.on_hint = 1;
    }

    void OnMouseExit()
    {
        Main.on_hint = -1;
    }
}
