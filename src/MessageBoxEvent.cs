using UnityEngine;

/// <summary>
/// Receives the default "ExitClick" button message from boxes that were given no callback.
/// </summary>
public class MessageBoxEvent : MonoBehaviour
{

    MessageBoxCtr ctr;

    void Awake()
    {
        ctr = gameObject.GetComponent<MessageBoxCtr>();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void ExitClick()
    {
        if (ctr == null)
            return;
        ctr.SetMessageBoxActive(false);
    }
}
