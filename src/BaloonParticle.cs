/*
 * Floats its game object linearly up to y 25.8 over three seconds on start.
 */
using UnityEngine;

public class BaloonParticle : MonoBehaviour
{
    void Start()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("y", 25.8f, "time", 3f, "easetype", iTween.EaseType.linear));
    }

    void Update()
    {

    }
}
