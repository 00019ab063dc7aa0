/*
 * Has no members; the scene adds it only as an empty component.
 */
using UnityEngine;

public class MessagePanel : MonoBehaviour{
}
