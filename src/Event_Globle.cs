/*
 * An empty state for GuidEventControl; all behaviour comes from State.
 */
using UnityEngine;

public  class Event_Globle :State<GuidEventControl> {
}
