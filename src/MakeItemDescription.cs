/*
 * Empty MonoBehaviour with no fields or methods; attaching it changes nothing.
 */
using UnityEngine;

public class MakeItemDescription : MonoBehaviour {
}
