using UnityEngine;

/// <summary>
/// The car's drive component; PedFriend switches it off while the passenger gets in or out.
/// </summary>
public class CarUser : MonoBehaviour
{
}
