/*
 * Hides every listed object while this component is enabled, then gives each object back its
 * earlier active state when the component is disabled. It keeps one saved flag per object, matched
 * by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class AutoHide : MonoBehaviour
{
    public GameObject[] Objects;
    public List<bool> states = new List<bool>();

    void Awake()
    {
        // Awake fills states with one false per object, so OnEnable can index it in step with
        // Objects.
        states.Clear();
        foreach (var t in Objects)
        {
            states.Add(false);
        }
    }

    void OnEnable()
    {
        for (int i = 0; i < Objects.Length; i++)
        {
            states[i] = Objects[i].activeSelf;
            NGUITools.SetActive(Objects[i],false);
        }
    }
    public void OnDisable()
    {
        for (int i = 0; i < Objects.Length; i++)
        {
            NGUITools.SetActive(Objects[i], states[i]);
        }
    }

}
