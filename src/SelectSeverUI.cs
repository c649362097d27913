using UnityEngine;
using LitJson;
public class SelectSeverUI : MonoBehaviour
{

    public GameObject[] serverList;

    // Use this for initialization
    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {
    }
   
}
