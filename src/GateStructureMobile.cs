/*
 * Gate structure that, after the base setup, slides back and forth along x by moveDistance, taking
 * moveTime seconds per leg, linearly and endlessly.
 */
using UnityEngine;

public class GateStructureMobile : GateStructure
{
    public float moveDistance;
    public float moveTime;
    // Use this for initialization
    protected override void Start ()
    {
        base.Start();
        
        iTween.MoveBy(gameObject,
                      iTween.Hash("x", moveDistance,
                                  "easetype", "linear",
                                  "time", moveTime,
                                  "looptype",  "pingPong"));
    }

}
