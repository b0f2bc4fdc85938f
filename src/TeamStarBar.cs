/*
 * Shows a rating from 0 to 10 as five star images worth two points each, using the full, half and
 * empty sprites on the first five children.
 */
using UnityEngine;
using UnityEngine.UI;


public class TeamStarBar : MonoBehaviour {
    public Sprite fullStar;
    public Sprite halfStar;
    public Sprite emptyStar;

    public int star {
        set {

            value=Mathf.Clamp( value,0,10);

            int halfStarNum = 0;
            int fullStarNum = (int)value /2;

            // An odd value leaves one point over, which adds a half star; for example, 7 gives
            // three full stars, one half star and one empty star.
            if(value - fullStarNum*2 >0){
                halfStarNum = 1;
            }



            for (var i = 0; i < 5; i++)
            {
                if(i<fullStarNum){
                    this.transform.GetChild(i).GetComponent<Image>().sprite = fullStar;
                }else if(i < fullStarNum + halfStarNum){
                    this.transform.GetChild(i).GetComponent<Image>().sprite = halfStar;
                }else {
                    this.transform.GetChild(i).GetComponent<Image>().sprite = emptyStar;
                }
            }
        }
    }
	
	
}
