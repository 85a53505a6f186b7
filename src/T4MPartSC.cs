/*
 * Declares an empty MonoBehaviour component with no members of its own.
 */
using UnityEngine;

#pragma warning disable 219,168

public class T4MPartSC : MonoBehaviour {
}
