using UnityEngine;

// This class defines control interface of a prop's move, and is extended and instantiated
//   by concrete prop subclasses.
public abstract class PropMoveControl : MonoBehaviour {

    public abstract void RestartMove();
    public abstract void Pause();
    public abstract void Resume();
}
