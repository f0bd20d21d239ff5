using UnityEngine;

public class AutoDestroy : MonoBehaviour {

    // Use this for initialization
    void Start() {
        // Removes whatever object carries this two seconds after it starts.
        Destroy(this.gameObject, 2);
    }

    // Update is called once per frame
    void Update() {

    }
}
