using UnityEngine;

public class BackGroundMove : MonoBehaviour {
    public MeshRenderer renderer;
    private float position;
    public float speedMove = 1;

    protected BackGroundMove() {
    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // speedMove is in texture widths per frame, not per second. For example, 0.01 loops the
        // image every 100 frames.
        position += speedMove;
        if (position > 1)
            position--;
        renderer.material.mainTextureOffset = new Vector2(position, 0);
    }
}
