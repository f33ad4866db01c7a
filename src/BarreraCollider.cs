using UnityEngine;

/// <summary>
/// Every method of this component is empty, so its Start and Update do nothing.
/// </summary>
public class BarreraCollider : MonoBehaviour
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
