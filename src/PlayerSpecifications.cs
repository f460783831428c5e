using UnityEngine;

// Its transform is the level's start pose for the player.
public class PlayerSpecifications : MonoBehaviour {
}
