/*
 * Each frame writes the screen width and height into the SpriteText children named textWidth and
 * textHeight.
 */
using UnityEngine;

public class TestScript : MonoBehaviour 
{
	void Update () 
    {
        Transform textWidth = Util.findRecursive(this.transform, "textWidth");
        textWidth.GetComponent<SpriteText>().Text = string.Format("{0:0.#}", Screen.width);

        Transform textHeight = Util.findRecursive(this.transform, "textHeight");
        textHeight.GetComponent<SpriteText>().Text = string.Format("{0:0.#}", Screen.height);
	}

}
