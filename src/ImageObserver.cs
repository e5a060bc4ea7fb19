/*
 * On each language change, swaps the image or sprite renderer to the sourceSprites entry at
 * LanguageHandler.currentLanguageIndex, ignoring the passed string.
 */
using UnityEngine.UI;
using UnityEngine;

public class ImageObserver : Observer
{
    public Image targetImg;
    public Sprite[] sourceSprites;

    public override void OnLanguageChanged(string val)
    {
        // sourceSprites must hold one sprite per language index, in the same order.
        targetImg.sprite = sourceSprites[LanguageHandler.currentLanguageIndex];
    }
}
public class SpriteeObserver : Observer
{
    public SpriteRenderer targetImg;
    public Sprite[] sourceSprites;

    public override void OnLanguageChanged(string val)
    {
        targetImg.sprite = sourceSprites[LanguageHandler.currentLanguageIndex];
    }
}
