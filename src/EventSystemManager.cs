/*
 * Does nothing when attached: Start and Update both have empty bodies.
 */
using UnityEngine;

public class EventSystemManager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
