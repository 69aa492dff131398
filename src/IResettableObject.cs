using UnityEngine;

/*
    interface used for the gamecontroller script, to keep track on which objects need to be reset
*/

public interface IResettableObject
{
    /// <summary>
    /// Returns the object to its level-start state. The GameController calls it on both soft and
    /// hard resets.
    /// </summary>
    void resetObject();
}
