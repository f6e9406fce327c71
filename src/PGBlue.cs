/*
 * An empty component with no members, adding no behavior of its own.
 */
using UnityEngine;

public class PGBlue : MonoBehaviour {

}
