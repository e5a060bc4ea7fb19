/*
 * Puts the string passed on each language change into a UI Text, which Awake finds on the same
 * GameObject when none is assigned.
 */
using UnityEngine.UI;
using UnityEngine;
public class UITextObserver : Observer
{
    public Text textHolder;
    string _txt;

    void Awake()
    {
        if (textHolder == null)
        {
            textHolder = gameObject.GetComponent<UnityEngine.UI.Text>();
        }
    }
    public override void OnLanguageChanged(string value)
    {
       

        textHolder.text = value;
    }
}
