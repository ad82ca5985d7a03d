/*
 * Defines a MonoBehaviour with no Unity message methods, so no per-frame callbacks run.
 */
using UnityEngine;

public class Demo : MonoBehaviour {
}
