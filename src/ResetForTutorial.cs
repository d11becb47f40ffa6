using UnityEngine;

/// <summary>
/// Marker component with no behaviour; ResetTutorial finds objects by this type.
/// </summary>
public class ResetForTutorial : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
