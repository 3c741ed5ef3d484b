using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Holder for UI text references assigned in the Inspector; nothing here reads them.
/// </summary>
public class ComponentBundle : MonoBehaviour
{
    public Text[] texts;


    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
