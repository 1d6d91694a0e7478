/*
 * On a click, records each listed object's active state and hides the object, and puts the clicked
 * instance in the static Current slot. The static Reactive call later restores those states and
 * empties the slot. Clicks less than one second after the last accepted click are ignored.
 */
using UnityEngine;
using System.Collections.Generic;
public class ButtonHideGameObjects : MonoBehaviour
{
    public GameObject[] Objects;
    public List<bool> states = new List<bool>();
    private float LastClickTime;
    private float CoolDownTime = 1f;

    public static ButtonHideGameObjects Current;

    void Awake()
    {
        states.Clear();
        foreach (var t in Objects)
        {
            states.Add(false);
        }
    }

    void OnClick()
    {
        if (Time.time - LastClickTime < CoolDownTime)
        {
            return;
        }
        Current = this;
        // Awake is reused here to reset states to one false per object before the states are
        // recorded.
        Awake();
        for (int i = 0; i < Objects.Length; i++)
        {
            if (Objects[i] != null)
            {
                states[i] = Objects[i].activeSelf;
                NGUITools.SetActive(Objects[i], false);
            }
        }
        LastClickTime=Time.time;

    }

    public static void Reactive()
    {
        if (Current == null) return;

        // If states is already empty, it is refilled with false so the indexing below works; every
        // object is then set inactive.
        if (Current.states.Count==0)
        {
            Current.Awake();
        }
        for (int i = 0; i < Current.Objects.Length; i++)
        {
            NGUITools.SetActive(Current.Objects[i], Current.states[i]);
        }
        Current.states.Clear();
        Current = null;
    }
}
