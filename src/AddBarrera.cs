using UnityEngine;

/// <summary>
/// Only Add is meant to be called from outside, and every method of this component is empty.
/// </summary>
public class AddBarrera : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Add()
    {
    }
}
