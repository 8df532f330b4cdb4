using UnityEngine;

public class SwitchController : CmnBase
{
	// Update is called once per frame
	void Update ()
    {
        // Runs on the first frame, so this scene is only a relay to the scene named in the config.
        Application.LoadLevel( MonoSingleton<CmnConfig>.GetInstance().switchSceneName );
	}
}
