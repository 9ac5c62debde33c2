/*
 * Empty MonoBehaviour that can be attached as a component but has no behaviour.
 */
using UnityEngine;

public class Lottery : MonoBehaviour {
}
