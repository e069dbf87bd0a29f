/*
 * Gives the attached Image a hover highlight: beige at start, white while the pointer is over it,
 * and beige again on exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mouse_on : MonoBehaviour
{
    private Image image;
    private void Start()
    {
        image = GetComponent<Image>();
        image.color = new Color(0.915f, 0.8587f, 0.7563f);
    }
    /// <summary>
    /// Unity calls this only if the object has a collider for the pointer to enter.
    /// </summary>
    private void OnMouseEnter()
    {
        image.color = new Color(1.0f, 1.0f, 1.0f);
    }
    private void OnMouseExit()
    {
        image.color = new Color(0.915f, 0.8587f, 0.7563f);
    }
}
