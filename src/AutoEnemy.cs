using UnityEngine;

/// <summary>
/// Traffic car's overtake flag: Drive counts an overtake while givePoint is 1 and then clears it.
/// </summary>
public class AutoEnemy : MonoBehaviour {

	public int givePoint = 1;
}
