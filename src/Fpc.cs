using UnityEngine;

/// <summary>
/// Marks the city's first-person camera ("Main Camera"); newBuybuild keeps a reference to it and
/// uses no member, the following itself being CitySmoothFollow's.
/// </summary>
[System.Serializable]
public class Fpc : MonoBehaviour
{
}
