using UnityEngine;

/// <summary>
/// Plays a named clip of an Animation forward or backward. A speed of -1 runs the clip backward.
/// </summary>
public class ReverseAnimationPlay : MonoBehaviour
{
    public Animation animationToPlayReversed;
    public string animationName;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void setPlaySpeedReversed()
    {
        // animationName must match a clip on the Animation. Otherwise the indexer returns null.
        animationToPlayReversed[animationName].speed = -1;
    }

    public void setPlaySpeedNormal()
    {
        animationToPlayReversed[animationName].speed = 1;
    }

    public void playReversed()
    {
        animationToPlayReversed[animationName].speed = -1;
        // From the rewound state, the clip runs back from its end.
        if(animationToPlayReversed[animationName].time == 0)
            animationToPlayReversed[animationName].time = animationToPlayReversed[animationName].length;
        animationToPlayReversed.Play(animationName);
    }

    public void playNormal()
    {
        animationToPlayReversed[animationName].speed = 1;
        animationToPlayReversed.Play(animationName);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
