using UnityEngine;

public class G1_Gmcontrol : MonoBehaviour {
    public G1_Gmani[]Allgmani;

    // Use this for initialization
    void Start () {}

    // Update is called once per frame
    void Update () {}
}
