/*
 * Shows a difficulty level as a row of child images: the first value children get the good sprite,
 * the rest the bad one.
 */
using UnityEngine;
using UnityEngine.UI;

public class DifficultyBar : MonoBehaviour {
    public Sprite good;
    public Sprite bad;

	void Start () {
	
	}
    public int difficulty{
        set{
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).GetComponent<Image>().sprite = i + 1 <= value ? good : bad;
            }
        }
    }
}
