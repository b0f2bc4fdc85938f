using UnityEngine;

public class StartView : MonoBehaviour
{
    void Start()
    {
        // The frame cap is global, so it holds for every scene after the start menu.
        Application.targetFrameRate = GameConfig.FRAME_RATE;
    }

    public void goChallenge()
    {
        ChooseMissionView.create();
    }

    public void goAcademy()
    {
        new StartAcademyCommand().excute();
        
    }
	
}
