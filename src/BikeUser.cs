using UnityEngine;

/// <summary>
/// The motorcycle's drive component; PedFriend switches it off while the passenger gets in or out.
/// </summary>
public class BikeUser : MonoBehaviour
{
}
