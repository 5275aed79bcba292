// Stands in for the EasySprite clipping plugin: the share of the sprite hidden on each side.
using UnityEngine;

public class EasySprite_Clip : MonoBehaviour {
	public float _ClipLeft;
	public float _ClipRight;
}
