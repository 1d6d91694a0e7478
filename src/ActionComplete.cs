/*
 * Contract for objects notified with the GameObject whose action has finished.
 */
using UnityEngine;

public interface ActionComplete {
    void OnComplete(GameObject go);
}
