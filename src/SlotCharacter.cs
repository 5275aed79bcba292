/*
 * Unity component holding a single integer id on a slot character object.
 */
using UnityEngine;

public class SlotCharacter : MonoBehaviour
{
    public int id;
}
